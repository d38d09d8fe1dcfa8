/*
 * Wraps four protobuf message types in read-only structs and defines the server side of a
 * historical data service. Each wrapper holds one message instance and exposes its fields through
 * getters. Its with() method builds a fresh message and wraps it without copying it again. The
 * service base publishes itself on a ServiceContext channel and decodes each request by the method
 * number in its header. It runs the matching abstract handler and passes the result to respond
 * once the returned task finishes. HistoricalDataServiceBase narrows that contract for subclasses
 * that do not use the auth token.
 */
using briribex.api;
using briribex.api.core;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using Google.Protobuf.WellKnownTypes;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace briribex.history
{
    /// <summary>
    /// Read-only view over one MDEntry. A default value, such as default(MDEntryImmutable) or a
    /// fresh array slot, has a null _impl, so every member that touches it throws
    /// NullReferenceException. Only the constructors, the implicit conversion and with() produce
    /// usable values.
    /// </summary>
    public readonly struct MDEntryImmutable : IImmutableMessage
    {
        /// <summary>
        /// The only state. No member returns this reference, so it can change only through a
        /// reference the creator kept when wrapping it via the implicit conversion.
        /// </summary>
        private readonly MDEntry _impl;

        /// <summary>
        /// Serves the message schema without needing an instance. The explicit interface property
        /// below returns the same descriptor to code that holds an IImmutableMessage.
        /// </summary>
        static public MessageDescriptor Descriptor
        {
            get
            {
                return MDEntry.Descriptor;
            }
        }

        MessageDescriptor IImmutableMessage.Descriptor { get { return MDEntry.Descriptor; } }

        /// <summary>
        /// Delegates sizing, and WriteTo below delegates writing, so the wrapper serializes exactly
        /// as the wrapped MDEntry would.
        /// </summary>
        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Clones src so that later edits the caller makes to its own MDEntry do not reach this
        /// wrapper. A null src throws NullReferenceException rather than ArgumentNullException.
        /// </summary>
        public MDEntryImmutable(MDEntry src)
        {
            if (src == null)
                throw new NullReferenceException("MDEntry");
            else
                _impl = src.Clone();
        }

        /// <summary>
        /// Used with clone false by with() and by the implicit conversion, which adopt an instance
        /// as it is instead of paying for a second copy.
        /// </summary>
        private MDEntryImmutable(MDEntry src, bool clone)
        {
            if (src == null)
                throw new NullReferenceException("MDEntry");
            else
                _impl = (clone ? src.Clone() : src);
        }

        /// <summary>
        /// Returns a deep protobuf Clone, so the caller can edit the result freely and wrap it
        /// again with the public constructor.
        /// </summary>
        public MDEntry CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// A null MDEntry becomes a null wrapper instead of throwing. Unlike the public
        /// constructor, this wraps the given instance itself, so changes made later through the
        /// original reference show through this wrapper.
        /// </summary>
        public static implicit operator MDEntryImmutable?(MDEntry other)
        {
            if (other == null)
                return null;
            else
                return new MDEntryImmutable(other, false);
        }
        
        /// <summary>
        /// Equality goes by message content, because protobuf message Equals compares field values.
        /// Two wrappers over separate but equal messages are therefore equal, and GetHashCode
        /// agrees with that.
        /// </summary>
        override public bool Equals(object other)
        {
            return other is MDEntryImmutable && Equals((MDEntryImmutable)other);
        }

        public bool Equals(MDEntryImmutable other)
        {
            return this._impl.Equals(other._impl);
        }

        /// <summary>
        /// A null nullable is unequal to any value. Otherwise the contents are compared as in the
        /// overload above.
        /// </summary>
        public bool Equals(MDEntryImmutable? other)
        {
            if (other == null)
            return false;
                return this._impl.Equals(other.Value._impl);
        }


        override public int GetHashCode()
        {
            return this._impl.GetHashCode();
        }

        public override string ToString()
        {
            return this._impl.ToString();
        }

        /// <summary>
        /// Object.Equals boxes both structs and ends in Equals(object), so this is a content
        /// comparison. If the left operand is a default value, its null _impl makes the call throw.
        /// </summary>
        public static bool operator ==(MDEntryImmutable left, MDEntryImmutable right)
        {
            return Object.Equals(left, right);
        }

        public static bool operator !=(MDEntryImmutable left, MDEntryImmutable right)
        {
                return !(left == right);
        }

        /// <summary>
        /// This getter and the ones that follow read straight through to the message, with no null
        /// check and no copying of scalar values.
        /// </summary>
        public MDUpdateAction MdUpdateAction
        {
            get
            {
                return _impl.MdUpdateAction;
            }
        }

        public MDEntryType MdEntryType
        {
            get
            {
                return _impl.MdEntryType;
            }
        }

        public uint SecurityId
        {
            get
            {
                return _impl.SecurityId;
            }
        }

        public String Symbol
        {
            get
            {
                return _impl.Symbol;
            }
        }

        public uint Rptseq
        {
            get
            {
                return _impl.Rptseq;
            }
        }

        public Double MdEntryPx
        {
            get
            {
                return _impl.MdEntryPx;
            }
        }

        public Int64 MdEntrySize
        {
            get
            {
                return _impl.MdEntrySize;
            }
        }

        public uint NumberOfOrders
        {
            get
            {
                return _impl.NumberOfOrders;
            }
        }

        public uint MdPriceLevel
        {
            get
            {
                return _impl.MdPriceLevel;
            }
        }

        public uint OpenCloseSettleFlag
        {
            get
            {
                return _impl.OpenCloseSettleFlag;
            }
        }

        public String SettlePriceType
        {
            get
            {
                return _impl.SettlePriceType;
            }
        }

        public uint AggressorSide
        {
            get
            {
                return _impl.AggressorSide;
            }
        }

        public String MdTradeEntryId
        {
            get
            {
                return _impl.MdTradeEntryId;
            }
        }

        public uint ReferenceId
        {
            get
            {
                return _impl.ReferenceId;
            }
        }

        public Int64 LastQty
        {
            get
            {
                return _impl.LastQty;
            }
        }

        public ulong OrderId
        {
            get
            {
                return _impl.OrderId;
            }
        }

        public ulong MdOrderPriority
        {
            get
            {
                return _impl.MdOrderPriority;
            }
        }

        public Int64 MdDisplayQty
        {
            get
            {
                return _impl.MdDisplayQty;
            }
        }

        /// <summary>
        /// Each parameter left null keeps the current value, and each non-null one replaces it. The
        /// result is a new MDEntry, so this wrapper stays unchanged. For example, e.with(rptseq: 7,
        /// md_entry_px: 101.5) yields a copy with Rptseq 7 and MdEntryPx 101.5, and the other 16
        /// fields are taken from e. Because null means keep, passing null cannot clear a string;
        /// passing "" replaces it with an empty string.
        /// </summary>
        public MDEntryImmutable with(MDUpdateAction? md_update_action = null, MDEntryType? md_entry_type = null, uint? security_id = null, String symbol = null, uint? rptseq = null, Double? md_entry_px = null, Int64? md_entry_size = null, uint? number_of_orders = null, uint? md_price_level = null, uint? open_close_settle_flag = null, String settle_price_type = null, uint? aggressor_side = null, String md_trade_entry_id = null, uint? reference_id = null, Int64? last_qty = null, ulong? order_id = null, ulong? md_order_priority = null, Int64? md_display_qty = null)
        {
            var temp = new MDEntry();

            temp.MdUpdateAction = md_update_action ?? _impl.MdUpdateAction;
            temp.MdEntryType = md_entry_type ?? _impl.MdEntryType;
            temp.SecurityId = security_id ?? _impl.SecurityId;
            temp.Symbol = symbol ?? _impl.Symbol;
            temp.Rptseq = rptseq ?? _impl.Rptseq;
            temp.MdEntryPx = md_entry_px ?? _impl.MdEntryPx;
            temp.MdEntrySize = md_entry_size ?? _impl.MdEntrySize;
            temp.NumberOfOrders = number_of_orders ?? _impl.NumberOfOrders;
            temp.MdPriceLevel = md_price_level ?? _impl.MdPriceLevel;
            temp.OpenCloseSettleFlag = open_close_settle_flag ?? _impl.OpenCloseSettleFlag;
            temp.SettlePriceType = settle_price_type ?? _impl.SettlePriceType;
            temp.AggressorSide = aggressor_side ?? _impl.AggressorSide;
            temp.MdTradeEntryId = md_trade_entry_id ?? _impl.MdTradeEntryId;
            temp.ReferenceId = reference_id ?? _impl.ReferenceId;
            temp.LastQty = last_qty ?? _impl.LastQty;
            temp.OrderId = order_id ?? _impl.OrderId;
            temp.MdOrderPriority = md_order_priority ?? _impl.MdOrderPriority;
            temp.MdDisplayQty = md_display_qty ?? _impl.MdDisplayQty;

            // temp is local to this call and reachable from nowhere else, so wrapping it without a
            // clone still leaves the result isolated.
            return new MDEntryImmutable(temp, false);
        }
    }

    
    /// <summary>
    /// Same wrapper pattern over OrderIDEntry, which has six scalar fields and no sub-messages.
    /// </summary>
    public readonly struct OrderIDEntryImmutable : IImmutableMessage
    {
        private readonly OrderIDEntry _impl;

        static public MessageDescriptor Descriptor
        {
            get
            {
                return OrderIDEntry.Descriptor;
            }
        }

        MessageDescriptor IImmutableMessage.Descriptor { get { return OrderIDEntry.Descriptor; } }

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Copies src for the same isolation as the MDEntry wrapper. A null src throws
        /// NullReferenceException.
        /// </summary>
        public OrderIDEntryImmutable(OrderIDEntry src)
        {
            if (src == null)
                throw new NullReferenceException("OrderIDEntry");
            else
                _impl = src.Clone();
        }

        /// <summary>
        /// Adopts an instance as it is when clone is false. with() and the implicit conversion
        /// below use it that way.
        /// </summary>
        private OrderIDEntryImmutable(OrderIDEntry src, bool clone)
        {
            if (src == null)
                throw new NullReferenceException("OrderIDEntry");
            else
                _impl = (clone ? src.Clone() : src);
        }

        public OrderIDEntry CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// The OrderIdEntries getter of the refresh wrapper uses this conversion. The result shares
        /// the given OrderIDEntry instead of copying it.
        /// </summary>
        public static implicit operator OrderIDEntryImmutable?(OrderIDEntry other)
        {
            if (other == null)
                return null;
            else
                return new OrderIDEntryImmutable(other, false);
        }
        
        /// <summary>
        /// Compares message contents, as in MDEntryImmutable.
        /// </summary>
        override public bool Equals(object other)
        {
            return other is OrderIDEntryImmutable && Equals((OrderIDEntryImmutable)other);
        }

        public bool Equals(OrderIDEntryImmutable other)
        {
            return this._impl.Equals(other._impl);
        }

        public bool Equals(OrderIDEntryImmutable? other)
        {
            if (other == null)
            return false;
                return this._impl.Equals(other.Value._impl);
        }


        override public int GetHashCode()
        {
            return this._impl.GetHashCode();
        }

        public override string ToString()
        {
            return this._impl.ToString();
        }

        /// <summary>
        /// Boxes both operands and compares contents. A default left operand throws because its
        /// _impl is null.
        /// </summary>
        public static bool operator ==(OrderIDEntryImmutable left, OrderIDEntryImmutable right)
        {
            return Object.Equals(left, right);
        }

        public static bool operator !=(OrderIDEntryImmutable left, OrderIDEntryImmutable right)
        {
                return !(left == right);
        }

        public ulong OrderId
        {
            get
            {
                return _impl.OrderId;
            }
        }

        public Int64 MdDisplayQty
        {
            get
            {
                return _impl.MdDisplayQty;
            }
        }

        public ulong MdOrderPriority
        {
            get
            {
                return _impl.MdOrderPriority;
            }
        }

        /// <summary>
        /// Uses the same MDUpdateAction enum type as MDEntryImmutable.MdUpdateAction.
        /// </summary>
        public MDUpdateAction OrderUpdateAction
        {
            get
            {
                return _impl.OrderUpdateAction;
            }
        }

        public uint ReferenceId
        {
            get
            {
                return _impl.ReferenceId;
            }
        }

        public Int64 LastQty
        {
            get
            {
                return _impl.LastQty;
            }
        }

        /// <summary>
        /// Only null keeps a field. For example, o.with(last_qty: 0) sets LastQty to 0 and copies
        /// OrderId, MdDisplayQty, MdOrderPriority, OrderUpdateAction and ReferenceId from o.
        /// </summary>
        public OrderIDEntryImmutable with(ulong? order_id = null, Int64? md_display_qty = null, ulong? md_order_priority = null, MDUpdateAction? order_update_action = null, uint? reference_id = null, Int64? last_qty = null)
        {
            var temp = new OrderIDEntry();

            temp.OrderId = order_id ?? _impl.OrderId;
            temp.MdDisplayQty = md_display_qty ?? _impl.MdDisplayQty;
            temp.MdOrderPriority = md_order_priority ?? _impl.MdOrderPriority;
            temp.OrderUpdateAction = order_update_action ?? _impl.OrderUpdateAction;
            temp.ReferenceId = reference_id ?? _impl.ReferenceId;
            temp.LastQty = last_qty ?? _impl.LastQty;

            return new OrderIDEntryImmutable(temp, false);
        }
    }

    
    /// <summary>
    /// Wrapper over MarketDataIncrementalRefresh. It adds Has* checks for the three Timestamp
    /// sub-messages and exposes both repeated fields as sequences of wrappers.
    /// </summary>
    public readonly struct MarketDataIncrementalRefreshImmutable : IImmutableMessage
    {
        private readonly MarketDataIncrementalRefresh _impl;

        static public MessageDescriptor Descriptor
        {
            get
            {
                return MarketDataIncrementalRefresh.Descriptor;
            }
        }

        MessageDescriptor IImmutableMessage.Descriptor { get { return MarketDataIncrementalRefresh.Descriptor; } }

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Clones src, including its entry lists, so later edits to the caller's message do not
        /// reach this wrapper.
        /// </summary>
        public MarketDataIncrementalRefreshImmutable(MarketDataIncrementalRefresh src)
        {
            if (src == null)
                throw new NullReferenceException("MarketDataIncrementalRefresh");
            else
                _impl = src.Clone();
        }

        private MarketDataIncrementalRefreshImmutable(MarketDataIncrementalRefresh src, bool clone)
        {
            if (src == null)
                throw new NullReferenceException("MarketDataIncrementalRefresh");
            else
                _impl = (clone ? src.Clone() : src);
        }

        public MarketDataIncrementalRefresh CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// Wraps the given refresh itself, so the wrapper shares its Timestamps and entry lists
        /// with that instance.
        /// </summary>
        public static implicit operator MarketDataIncrementalRefreshImmutable?(MarketDataIncrementalRefresh other)
        {
            if (other == null)
                return null;
            else
                return new MarketDataIncrementalRefreshImmutable(other, false);
        }
        
        override public bool Equals(object other)
        {
            return other is MarketDataIncrementalRefreshImmutable && Equals((MarketDataIncrementalRefreshImmutable)other);
        }

        public bool Equals(MarketDataIncrementalRefreshImmutable other)
        {
            return this._impl.Equals(other._impl);
        }

        public bool Equals(MarketDataIncrementalRefreshImmutable? other)
        {
            if (other == null)
            return false;
                return this._impl.Equals(other.Value._impl);
        }


        override public int GetHashCode()
        {
            return this._impl.GetHashCode();
        }

        public override string ToString()
        {
            return this._impl.ToString();
        }

        public static bool operator ==(MarketDataIncrementalRefreshImmutable left, MarketDataIncrementalRefreshImmutable right)
        {
            return Object.Equals(left, right);
        }

        public static bool operator !=(MarketDataIncrementalRefreshImmutable left, MarketDataIncrementalRefreshImmutable right)
        {
                return !(left == right);
        }

        /// <summary>
        /// Throws NullReferenceException when the field is unset, so callers check HasTradeDate
        /// first. The returned Timestamp is the message's own object, not a copy.
        /// </summary>
        public Timestamp TradeDate
        {
            get
            {
                if (_impl.TradeDate == null)
                    throw new NullReferenceException("TradeDate");
                else
                    return _impl.TradeDate;
            }
        }

        public bool HasTradeDate
        {
            get {
                return _impl.TradeDate != null;
            }
        }

        public uint MsgSeqNum
        {
            get
            {
                return _impl.MsgSeqNum;
            }
        }

        /// <summary>
        /// Guarded the same way as TradeDate. HasSendingTime tells whether this getter can return a
        /// value.
        /// </summary>
        public Timestamp SendingTime
        {
            get
            {
                if (_impl.SendingTime == null)
                    throw new NullReferenceException("SendingTime");
                else
                    return _impl.SendingTime;
            }
        }

        public bool HasSendingTime
        {
            get {
                return _impl.SendingTime != null;
            }
        }

        /// <summary>
        /// Guarded the same way as TradeDate. HasTransactTime tells whether this getter can return
        /// a value.
        /// </summary>
        public Timestamp TransactTime
        {
            get
            {
                if (_impl.TransactTime == null)
                    throw new NullReferenceException("TransactTime");
                else
                    return _impl.TransactTime;
            }
        }

        public bool HasTransactTime
        {
            get {
                return _impl.TransactTime != null;
            }
        }

        public String MatchEventIndicator
        {
            get
            {
                return _impl.MatchEventIndicator;
            }
        }

        /// <summary>
        /// Lazy: each enumeration reads the current list again and wraps each element through the
        /// implicit conversion, without cloning. .Value holds because that conversion returns null
        /// only for a null element.
        /// </summary>
        public IEnumerable<MDEntryImmutable> MdEntries
        {
            get
            {
                return _impl.MdEntries.Select(t => ((MDEntryImmutable?)t).Value);
            }
        }

        /// <summary>
        /// Works like MdEntries: lazy, no cloning, and one wrapper per OrderIDEntry.
        /// </summary>
        public IEnumerable<OrderIDEntryImmutable> OrderIdEntries
        {
            get
            {
                return _impl.OrderIdEntries.Select(t => ((OrderIDEntryImmutable?)t).Value);
            }
        }

        /// <summary>
        /// A Timestamp argument, or the current one, is handed to the setter as the same object. A
        /// null argument plus an unset field leaves the field unset. A non-null sequence replaces a
        /// whole list, and an empty one clears it; null copies the current elements. For example,
        /// r.with(msg_seq_num: 42, md_entries: new MDEntry[0]) has MsgSeqNum 42, no MD entries, and
        /// the OrderIdEntries of r.
        /// </summary>
        public MarketDataIncrementalRefreshImmutable with(Timestamp trade_date = null, uint? msg_seq_num = null, Timestamp sending_time = null, Timestamp transact_time = null, String match_event_indicator = null, IEnumerable<MDEntry> md_entries = null, IEnumerable<OrderIDEntry> order_id_entries = null)
        {
            var temp = new MarketDataIncrementalRefresh();

            temp.TradeDate = trade_date ?? _impl.TradeDate;
            temp.MsgSeqNum = msg_seq_num ?? _impl.MsgSeqNum;
            temp.SendingTime = sending_time ?? _impl.SendingTime;
            temp.TransactTime = transact_time ?? _impl.TransactTime;
            temp.MatchEventIndicator = match_event_indicator ?? _impl.MatchEventIndicator;
            // AddRange adds the element objects themselves, so the new refresh shares its entries
            // with this one or with the caller's sequence.
            temp.MdEntries.AddRange(md_entries ?? _impl.MdEntries);
            temp.OrderIdEntries.AddRange(order_id_entries ?? _impl.OrderIdEntries);

            return new MarketDataIncrementalRefreshImmutable(temp, false);
        }
    }

    
    /// <summary>
    /// Wrapper over Slice. It holds Begin and End timestamps plus volumes, average prices, means,
    /// variances and a sample count.
    /// </summary>
    public readonly struct SliceImmutable : IImmutableMessage
    {
        private readonly Slice _impl;

        static public MessageDescriptor Descriptor
        {
            get
            {
                return Slice.Descriptor;
            }
        }

        MessageDescriptor IImmutableMessage.Descriptor { get { return Slice.Descriptor; } }

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Clones src so the wrapper does not change when the caller's Slice does.
        /// </summary>
        public SliceImmutable(Slice src)
        {
            if (src == null)
                throw new NullReferenceException("Slice");
            else
                _impl = src.Clone();
        }

        private SliceImmutable(Slice src, bool clone)
        {
            if (src == null)
                throw new NullReferenceException("Slice");
            else
                _impl = (clone ? src.Clone() : src);
        }

        public Slice CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// Wraps the given Slice itself, so later edits to that instance show through.
        /// </summary>
        public static implicit operator SliceImmutable?(Slice other)
        {
            if (other == null)
                return null;
            else
                return new SliceImmutable(other, false);
        }
        
        override public bool Equals(object other)
        {
            return other is SliceImmutable && Equals((SliceImmutable)other);
        }

        public bool Equals(SliceImmutable other)
        {
            return this._impl.Equals(other._impl);
        }

        public bool Equals(SliceImmutable? other)
        {
            if (other == null)
            return false;
                return this._impl.Equals(other.Value._impl);
        }


        override public int GetHashCode()
        {
            return this._impl.GetHashCode();
        }

        public override string ToString()
        {
            return this._impl.ToString();
        }

        public static bool operator ==(SliceImmutable left, SliceImmutable right)
        {
            return Object.Equals(left, right);
        }

        public static bool operator !=(SliceImmutable left, SliceImmutable right)
        {
                return !(left == right);
        }

        /// <summary>
        /// Throws NullReferenceException when Begin is unset, so callers check HasBegin first. The
        /// returned Timestamp is the message's own object.
        /// </summary>
        public Timestamp Begin
        {
            get
            {
                if (_impl.Begin == null)
                    throw new NullReferenceException("Begin");
                else
                    return _impl.Begin;
            }
        }

        public bool HasBegin
        {
            get {
                return _impl.Begin != null;
            }
        }

        /// <summary>
        /// Guarded like Begin. HasEnd tells whether this getter can return a value.
        /// </summary>
        public Timestamp End
        {
            get
            {
                if (_impl.End == null)
                    throw new NullReferenceException("End");
                else
                    return _impl.End;
            }
        }

        public bool HasEnd
        {
            get {
                return _impl.End != null;
            }
        }

        public Int64 BuyVolume
        {
            get
            {
                return _impl.BuyVolume;
            }
        }

        public Double AvgBuyPrice
        {
            get
            {
                return _impl.AvgBuyPrice;
            }
        }

        public Int64 SellVolume
        {
            get
            {
                return _impl.SellVolume;
            }
        }

        public Double AvgSellPrice
        {
            get
            {
                return _impl.AvgSellPrice;
            }
        }

        public Int64 TotalVolume
        {
            get
            {
                return _impl.TotalVolume;
            }
        }

        public Double PriceMean
        {
            get
            {
                return _impl.PriceMean;
            }
        }

        public Double PriceVariance
        {
            get
            {
                return _impl.PriceVariance;
            }
        }

        public Double SizeMean
        {
            get
            {
                return _impl.SizeMean;
            }
        }

        public Double SizeVariance
        {
            get
            {
                return _impl.SizeVariance;
            }
        }

        public Double ReturnMean
        {
            get
            {
                return _impl.ReturnMean;
            }
        }

        public Double ReturnVariance
        {
            get
            {
                return _impl.ReturnVariance;
            }
        }

        public uint Nsamples
        {
            get
            {
                return _impl.Nsamples;
            }
        }

        /// <summary>
        /// Works like the other with methods. For example, s.with(nsamples: 0u) sets Nsamples to 0
        /// and keeps everything else, and s.with(begin: t) makes the new slice hold t itself as
        /// Begin.
        /// </summary>
        public SliceImmutable with(Timestamp begin = null, Timestamp end = null, Int64? buy_volume = null, Double? avg_buy_price = null, Int64? sell_volume = null, Double? avg_sell_price = null, Int64? total_volume = null, Double? price_mean = null, Double? price_variance = null, Double? size_mean = null, Double? size_variance = null, Double? return_mean = null, Double? return_variance = null, uint? nsamples = null)
        {
            var temp = new Slice();

            temp.Begin = begin ?? _impl.Begin;
            temp.End = end ?? _impl.End;
            temp.BuyVolume = buy_volume ?? _impl.BuyVolume;
            temp.AvgBuyPrice = avg_buy_price ?? _impl.AvgBuyPrice;
            temp.SellVolume = sell_volume ?? _impl.SellVolume;
            temp.AvgSellPrice = avg_sell_price ?? _impl.AvgSellPrice;
            temp.TotalVolume = total_volume ?? _impl.TotalVolume;
            temp.PriceMean = price_mean ?? _impl.PriceMean;
            temp.PriceVariance = price_variance ?? _impl.PriceVariance;
            temp.SizeMean = size_mean ?? _impl.SizeMean;
            temp.SizeVariance = size_variance ?? _impl.SizeVariance;
            temp.ReturnMean = return_mean ?? _impl.ReturnMean;
            temp.ReturnVariance = return_variance ?? _impl.ReturnVariance;
            temp.Nsamples = nsamples ?? _impl.Nsamples;

            return new SliceImmutable(temp, false);
        }
    }

    
    /// <summary>
    /// Server base class. Subclasses implement the three handlers, and dispatch routes each decoded
    /// request to one of them.
    /// </summary>
    abstract class AuthenticatedHistoricalDataServiceBase : ApiServer, IDisposable
    {
        /// <summary>
        /// Channel returned by publish. This object owns it and releases it in Dispose.
        /// </summary>
        private readonly ServerChannel _channel;
        
        public AuthenticatedHistoricalDataServiceBase(ServiceContext context, String qualifier = "")
        {
            // Passes this to publish while the base constructor is still running, before any
            // derived constructor body has run.
            _channel = context.publish(this, "HistoricalDataService", qualifier);
        }

        /// <summary>
        /// An override that does not call base.Dispose leaves the channel open.
        /// </summary>
        public virtual void Dispose()
        {
            _channel.Dispose();
        }
        
        /// <summary>
        /// SYS_PING is -1, and C# numbers the rest 0, 1 and 2 in order, so header.Method must use
        /// these values. Inserting or reordering members would renumber the later ones.
        /// </summary>
        enum ServiceMethods
        {
            SYS_PING = -1, GET_TRADING_SLICES, GET_TRADING_DISTRIBUTION, GET_MD_STREAM
        }
        
        /// <summary>
        /// Returns right after starting a handler. The reply reaches on_response later, from the
        /// task continuation, except for ping and unknown methods, which reply before dispatch
        /// returns.
        /// </summary>
        public override void dispatch(RequestHeader header, Stream request_stream, Action<byte[]> on_response)
        {
            switch ((ServiceMethods)header.Method)
            {
                case ServiceMethods.SYS_PING:
                {
                    // Ping echoes the parsed request back as an already completed task.
                    var request = PingPong.Parser.ParseFrom(request_stream);
                    respond(header.RequestId, Task.FromResult(request), on_response);
                    break;
                }
                case ServiceMethods.GET_TRADING_SLICES:
                {
                    // ParseFrom throws on malformed bytes. That exception leaves dispatch, and no
                    // response is sent from here.
                    var request = SlicesQuery.Parser.ParseFrom(request_stream);
                    // The continuation captures only this id, not the header.
                    var id = header.RequestId;
                    // If a handler throws instead of returning a faulted task, the exception
                    // leaves dispatch and the continuation is never attached.
                    var task = this.get_trading_slices(header.Token, request);
                    // ContinueWith without options runs whether the task succeeded, faulted or was
                    // cancelled, so respond receives t in any of those states. The continuation
                    // task is not awaited here.
                    task.ContinueWith(t => respond(id, t, on_response));
                    break;
                }
                case ServiceMethods.GET_TRADING_DISTRIBUTION:
                {
                    var request = TradingDistributionQuery.Parser.ParseFrom(request_stream);
                    var id = header.RequestId;
                    var task = this.get_trading_distribution(header.Token, request);
                    task.ContinueWith(t => respond(id, t, on_response));
                    break;
                }
                case ServiceMethods.GET_MD_STREAM:
                {
                    var request = MDQuery.Parser.ParseFrom(request_stream);
                    var id = header.RequestId;
                    var task = this.get_md_stream(header.Token, request);
                    task.ContinueWith(t => respond(id, t, on_response));
                    break;
                }
                default:
                {
                    // Unknown method numbers get an immediate reply carrying only a header with
                    // MissingMethod. The request stream is not read.
                    var response = new ResponseHeader { RequestId = header.RequestId, Code = ApiError.MissingMethod };
                    var data = ApiUtils.serialize(response);
                    on_response(data);
                    break;
                }
            }
        }
            
        /// <summary>
        /// The token comes from the request header as a nullable value and may be null.
        /// </summary>
        public abstract Task<Slices> get_trading_slices(AuthTokenImmutable? token, SlicesQuery request);
        public abstract Task<TradingDistribution> get_trading_distribution(AuthTokenImmutable? token, TradingDistributionQuery request);
        public abstract Task<MDStream> get_md_stream(AuthTokenImmutable? token, MDQuery request);
    }

    
    /// <summary>
    /// Base for services that ignore authentication. It discards the token before calling the
    /// handler.
    /// </summary>
    abstract class HistoricalDataServiceBase : AuthenticatedHistoricalDataServiceBase, IDisposable
    {
        public HistoricalDataServiceBase(ServiceContext context, String qualifier = "")
            : base(context, qualifier)
        {
        }
            
        /// <summary>
        /// Forwards without the token, so any token, including null, is accepted. The one-argument
        /// call resolves to the abstract overload below.
        /// </summary>
        public override Task<Slices> get_trading_slices(AuthTokenImmutable? token, SlicesQuery request)
        {
            return get_trading_slices(request);
        }
        public override Task<TradingDistribution> get_trading_distribution(AuthTokenImmutable? token, TradingDistributionQuery request)
        {
            return get_trading_distribution(request);
        }
        public override Task<MDStream> get_md_stream(AuthTokenImmutable? token, MDQuery request)
        {
            return get_md_stream(request);
        }
        
        /// <summary>
        /// Token-free handlers that concrete subclasses implement.
        /// </summary>
        public abstract Task<Slices> get_trading_slices(SlicesQuery request);
        public abstract Task<TradingDistribution> get_trading_distribution(TradingDistributionQuery request);
        public abstract Task<MDStream> get_md_stream(MDQuery request);
    }
}
