/*
 * Adapts stored history rows, orders, fills and order-book messages into flat property views, most
 * of them read-only, made mainly of strings and nullable numbers. GetTopOfBook forwards every
 * member to one HistoryRow, so writes through it change that row. TopDisplay pairs a synthetic
 * instrument's top of book with its legs' and formats them. Display holds either an order view or
 * a fill view of one OrderOrFill. The nested views keep a reference to their source and read it on
 * each property access rather than copying values at construction.
 */
using System;
using System.Linq;
using pelvario.co2;
using briribex.api;
using briribex.api.orderman;
using briribex.co2;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using Newtonsoft.Json.Linq;

namespace briribex.history
{
    /// <summary>
    /// Lets a HistoryRow satisfy the top-of-book, market-data and timestamp interfaces; the row is
    /// shared rather than copied, and only Clone wraps a clone of it.
    /// </summary>
    public class GetTopOfBook : IHasTopBook, IHasMdEntry, IHasMdPacket, IDeepCloneable<GetTopOfBook>, IHasDateTimeStamp, IHasTimestamp, IHasMsgSeqNum
    {
        readonly  HistoryRow _row;

        public GetTopOfBook( HistoryRow row )
        {
            _row = row;
        }

        public TopBookMessage TopBook
        {
            // The stored TopBook is used when set; otherwise a null Book gives null sides and an empty Bids or Asks list throws.
            get => _row.TopBook ?? new TopBookMessage(){ Bid = _row.Book?.Bids[ 0 ], Ask = _row.Book?.Asks[ 0 ] };
            // Rebuilds the book as one level per side, so value.Bid and value.Ask become the only
            // entries; Book must already be set on the row.
            set
            {
                // Without clearing this, the getter would keep returning the stored TopBook
                // instead of reading the rebuilt Book.
                _row.TopBook = null;
                _row.Book.Bids.Clear();
                _row.Book.Asks.Clear();
                _row.Book.Bids.Add(value.Bid);
                _row.Book.Asks.Add(value.Ask);
            }
        }

        public GetTopOfBook Clone() => new GetTopOfBook( _row.Clone() );
        public MarketDataIncrementalRefresh Md => _row.Md;
        public MDEntry MdEntry => _row.MdEntry;
        public int     EntryIndex => _row.EntryIndex;
        /// <summary>
        /// Exposes the wrapped row itself, so changes made to it show through this wrapper.
        /// </summary>
        public HistoryRow value => _row;

        public DateTime trade_date
        {
            get => _row.trade_date;
            set { _row.trade_date = value; }
        }

        public DateTime sending_time
        {
            get => _row.sending_time;
            set { _row.sending_time = value; }
        }

        public DateTime transact_time
        {
            get => _row.transact_time;
            set { _row.transact_time = value; }
        }

        public uint MsgSeqNum => _row.MsgSeqNum;
        public Timestamp SendingTime
        {
            get => _row.SendingTime;
            set { _row.SendingTime = value; }
        }

        public Timestamp TransactTime
        {
            get => _row.TransactTime;
            set { _row.TransactTime = value; }
        }
    }

    /// <summary>
    /// The legs array is copied shallowly, so it holds the same element references, while the
    /// synthetic item is deep-cloned. Later changes to the synth source don't show here, but
    /// changes to leg objects of reference type do.
    /// </summary>
    public class TopDisplay<T>
        where T : IHasTopBook, IHasTimestamp, IHasMsgSeqNum, IHasDateTimeStamp, IDeepCloneable<T>
    {
        readonly T[] _legs;
        readonly T _synth;

        public TopDisplay(T[] legs, T synth )
        {
           _legs = (T[])legs.Clone();
            _synth = synth.Clone();
        }

        public uint seq_num => _synth.MsgSeqNum;
        public string trade_date => _synth.trade_date.ToString("yyyy-MM-dd");
        /// <summary>
        /// ffffff prints six fractional-second digits, giving microsecond resolution.
        /// </summary>
        public string sending_time => _synth.sending_time.ToString("yyyy-MM-dd HH:mm:ss.ffffff");
        public string transact_time => _synth.transact_time.ToString("yyyy-MM-dd HH:mm:ss.ffffff");
        public long   bidsize      => _synth.TopBook.Bid.Size;
        public double bid          => _synth.TopBook.Bid.price();
        public double ask          => _synth.TopBook.Ask.price();
        public long   asksize      => _synth.TopBook.Ask.Size;

        /// <summary>
        /// Each leg becomes "seq size price |", e.g. MsgSeqNum 17, size 5, price 1.5 gives "17 5
        /// 1.50 |"; the space and bar are literal characters in the custom number format.
        /// </summary>
        public string[] legbids => _legs.Select( x => x.MsgSeqNum.ToString() + " " + x.TopBook.Bid.Size.ToString() + " " + x.TopBook.Bid.price().ToString( "0.00 |" ) ).ToArray();
        public string[] legasks => _legs.Select( x => x.MsgSeqNum.ToString() + " " + x.TopBook.Ask.Size.ToString() + " " + x.TopBook.Ask.price().ToString( "0.00 |" ) ).ToArray();
    }

    /// <summary>
    /// Holds at most one view. When built from an OrderOrFill, the order wins if both are set, and
    /// both fields stay null if neither is.
    /// </summary>
    public class Display
    {
        private OrderOrFill _res;
            public OrderDisplay order;
            public FillDisplay fill;
        public Display( OrderOrFill res )
        {
            _res = res;
            if ( res.order != null )
            {
                order = new OrderDisplay(res);
            }
            else if ( res.fill != null )
            {
                fill = new FillDisplay(res);
            }
        }

        public Display(OrderRecord res )
        {
            order = new OrderDisplay(res);
        }

        public Display(Fill res )
        {
            fill = new FillDisplay(res);
        }

        /// <summary>
        /// Most members use ?. so a missing order gives null or empty values; external_id is the
        /// exception and requires order to be non-null.
        /// </summary>
        public class OrderDisplay
        {
            private OrderOrFill _res;

            public OrderDisplay( OrderOrFill res )
            {
                _res = res;
            }

            public OrderDisplay(OrderRecord res )
            {
                _res = new OrderOrFill(res);
            }

            public string    order_type      => get_order_type(_res.order?.Def.Algo);
            public ulong?    order_id        => _res.order?.Key  ;
            public string    external_id       => _res.order.Def.ExternalOrderId ;
            public string    create_time     => _res.order?.Created.ToString();
            public string    last_change     => _res.order?.LastChange.ToString();
            public string    side            => _res.order?.Def.Side.ToString();
            public string    status          => _res.order?.State.Status.ToString();
            public double?   price           => _res.order?.State.Price  ;
            public long?     size            => _res.order?.State.Quantity ;
            public long?     filled          => _res.order?.State.FilledQuantity;
            public ulong?    parent_id       => _res.order?.ParentKey  ;
            public string    last_msg        => _res.order?.State.LastMsg ;
            /// <summary>
            /// Formats CustomState with protobuf's JSON formatter, giving an empty string when
            /// order, State or CustomState is null.
            /// </summary>
            public string dynamic_state
            {
                get
                { 
                    if ( _res.order?.State?.CustomState != null )
                    return JsonFormatter.Default.Format( _res.order?.State?.CustomState );
                    return string.Empty;
                }
            } 

            private static string get_order_type(string json_def)
            {
                try
                {
                    var jsonDef = json_def;
                    var definition = JObject.Parse(jsonDef);
                    return definition["@type"]?.ToString() ?? "";
                }
                catch ( Exception )
                {
                    return string.Empty;
                } 
            }
        }

        /// <summary>
        /// sending_time and TRANSACT_time both show the fill's single Timestamp; every member
        /// yields null when fill is null.
        /// </summary>
        public class FillDisplay
        {
            private OrderOrFill _res;
            
            public FillDisplay( OrderOrFill res )
            {
                _res = res;
            }

            public FillDisplay(Fill res )
            {
                _res = new OrderOrFill(res);
            }

            public string    sending_time   => _res.fill?.Timestamp.ToString();
            public string    TRANSACT_time  => _res.fill?.Timestamp.ToString();
            public ulong?    order_id       => _res.fill?.OrderKey  ;
            public uint?     security_id   => _res.fill?.SecurityKey;
            public string    side            => _res.fill?.Side.ToString();
            public double?   price           => _res.fill?.LastPrice;
            public ulong?    size           => (ulong?)_res.fill?.LastShares;
            public string    id           => _res.fill?.FillKey;
        }

        /// <summary>
        /// Members read _res directly, so the message must not be null; enums and timestamps are
        /// converted to strings on each read.
        /// </summary>
        public class MBODisplay
        {
            private MBOMessage _res;

            public MBODisplay( MBOMessage res )
            {
                _res = res;
            }
             public string OrderUpdateAction => _res.OrderUpdateAction.ToString();
             public ulong  OrderId => _res.OrderId;
             public string SecurityDesc => _res.SecurityDesc;
             public ulong  MdOrderPriority => _res.MdOrderPriority;
             public double MdEntryPx => _res.MdEntryPx;
             public uint   MdPriceLevel => _res.MdPriceLevel;
             public long   MdDisplayQty => _res.MdDisplayQty;
             public long   LastQty => _res.LastQty;
             public string MdEntryType => _res.MdEntryType.ToString();
             public string TradeDate => _res.TradeDate.ToString();
             public uint   MsgSeqNum => _res.MsgSeqNum;
             public string SendingTime => _res.SendingTime.ToString();
             public string TransactTime => _res.TransactTime.ToString();
             public MDEntry MdEntry => _res.MdEntry;
             public OrderIDEntry OrderEntry => _res.OrderEntry;
        }

    }
}
