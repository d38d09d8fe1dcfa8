/*
 * Wraps a HistoryRow protobuf message in a read-only struct: the public constructor stores a deep
 * copy, and every size, serialization, equality, hash and text call is forwarded to that stored
 * message. Scalar and string fields pass straight through. Each message-typed field gets a Has…
 * check and a getter that throws NullReferenceException when the field is unset, and nested
 * messages are returned as their own immutable wrapper types. The two repeated fields are exposed
 * as lazy projections that convert each element during enumeration. with builds a fresh HistoryRow
 * from its arguments and the current values and returns a new wrapper around a copy of it, leaving
 * this instance unchanged, while CloneToMutable returns an editable copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 618, 612, 1591
namespace briribex.history {
    /// <summary>
    /// Both constructors reject null, so every instance built through them or through the
    /// conversion operator holds a message.
    /// </summary>
    public readonly struct HistoryRowImmutable : briribex.api.IImmutableMessage
    {
        /// <summary>
        /// The wrapped message: the members below read it but never assign to it, and with builds a
        /// separate message instead of editing this one.
        /// </summary>
        private readonly HistoryRow _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => HistoryRow.Descriptor;
        /// <summary>
        /// This explicit interface implementation makes the descriptor required by
        /// IImmutableMessage return the same descriptor as the static property above.
        /// </summary>
        Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor => HistoryRow.Descriptor;
        /// <summary>
        /// Size and serialization come from the wrapped message, so the wrapper writes exactly the
        /// bytes that a HistoryRow with the same fields would write.
        /// </summary>
        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }
        
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }
        
        /// <summary>
        /// Stores a deep copy, so later changes the caller makes to src do not show through this
        /// wrapper.
        /// </summary>
        public HistoryRowImmutable(HistoryRow src)
        {
            // Null is rejected with a NullReferenceException whose message is the type name, not
            // with an ArgumentNullException.
            if (src is null) throw new System.NullReferenceException(nameof(HistoryRow));
            _impl = src.Clone();
        }
        
        /// <summary>
        /// Used by the conversion operator and by with to choose whether to copy; passing clone as
        /// false keeps the given reference.
        /// </summary>
        private HistoryRowImmutable(HistoryRow src, bool clone)
        {
            if (src is null) throw new System.NullReferenceException(nameof(HistoryRow));
            _impl = clone ? src.Clone() : src;
        }
        
        /// <summary>
        /// Returns a new copy on each call, so edits to the result never reach this wrapper.
        /// </summary>
        public HistoryRow CloneToMutable()
        {
            return _impl.Clone();
        }
        
        /// <summary>
        /// A null message maps to an empty Nullable. Otherwise the message is wrapped without a
        /// copy, so, unlike with the public constructor, the wrapper holds the caller's own object.
        /// </summary>
        public static implicit operator HistoryRowImmutable?(HistoryRow other)
        {
            if (other is null) return null;
            return new HistoryRowImmutable(other, clone: false);
        }
        
        /// <summary>
        /// Any object that is not a boxed HistoryRowImmutable, including null, compares unequal.
        /// </summary>
        public override bool Equals(object other) => 
            other is HistoryRowImmutable imm && Equals(imm);
        
        /// <summary>
        /// Equality is the protobuf message's field-by-field comparison, so two wrappers around
        /// separate but identical rows are equal.
        /// </summary>
        public bool Equals(HistoryRowImmutable other) => 
            _impl.Equals(other._impl);
        
        public bool Equals(HistoryRowImmutable? other)
        {
            // An empty Nullable never equals a wrapped value.
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }
        
        /// <summary>
        /// Hashes the wrapped message, so wrappers that are equal by the rules above get equal hash
        /// codes.
        /// </summary>
        public override int GetHashCode() => 
            _impl.GetHashCode();
        
        public override string ToString() => 
            _impl.ToString();
        
        /// <summary>
        /// object.Equals boxes both operands, and a boxed struct is never null, so the call ends in
        /// the Equals(object) override above.
        /// </summary>
        public static bool operator ==(HistoryRowImmutable left, HistoryRowImmutable right) => 
            object.Equals(left, right);
        
        public static bool operator !=(HistoryRowImmutable left, HistoryRowImmutable right) => 
            !(left == right);
        
        public Google.Protobuf.WellKnownTypes.Timestamp TradeDate
        {
            get
            {
                // An unset message field throws here instead of returning null; check HasTradeDate
                // first when the field may be absent.
                if (_impl.TradeDate is null) throw new System.NullReferenceException(nameof(TradeDate));
                return _impl.TradeDate;
            }
        }
        
        public bool HasTradeDate => _impl.TradeDate is not null;
        
        public uint MsgSeqNum => _impl.MsgSeqNum;
        
        public Google.Protobuf.WellKnownTypes.Timestamp SendingTime
        {
            get
            {
                if (_impl.SendingTime is null) throw new System.NullReferenceException(nameof(SendingTime));
                return _impl.SendingTime;
            }
        }
        
        public bool HasSendingTime => _impl.SendingTime is not null;
        
        public Google.Protobuf.WellKnownTypes.Timestamp TransactTime
        {
            get
            {
                if (_impl.TransactTime is null) throw new System.NullReferenceException(nameof(TransactTime));
                return _impl.TransactTime;
            }
        }
        
        public bool HasTransactTime => _impl.TransactTime is not null;
        
        public briribex.api.SecurityImmutable Security
        {
            get
            {
                if (_impl.Security is null) throw new System.NullReferenceException(nameof(Security));
                // After the null check, the field is converted to its wrapper through the nested
                // type's implicit operator and then unwrapped from the Nullable.
                var tmp = (briribex.api.SecurityImmutable?)_impl.Security;
                return tmp.Value;
            }
        }
        
        public bool HasSecurity => _impl.Security is not null;
        
        public string SecurityDesc => _impl.SecurityDesc;
        
        public briribex.co2.BookMessageImmutable Book
        {
            get
            {
                if (_impl.Book is null) throw new System.NullReferenceException(nameof(Book));
                var tmp = (briribex.co2.BookMessageImmutable?)_impl.Book;
                return tmp.Value;
            }
        }
        
        public bool HasBook => _impl.Book is not null;
        
        public briribex.co2.TopBookMessageImmutable TopBook
        {
            get
            {
                if (_impl.TopBook is null) throw new System.NullReferenceException(nameof(TopBook));
                var tmp = (briribex.co2.TopBookMessageImmutable?)_impl.TopBook;
                return tmp.Value;
            }
        }
        
        public bool HasTopBook => _impl.TopBook is not null;
        
        public briribex.co2.TradeMessageImmutable Trade
        {
            get
            {
                if (_impl.Trade is null) throw new System.NullReferenceException(nameof(Trade));
                var tmp = (briribex.co2.TradeMessageImmutable?)_impl.Trade;
                return tmp.Value;
            }
        }
        
        public bool HasTrade => _impl.Trade is not null;
        
        public briribex.co2.MBOFixedBookImmutable MboFixedBook
        {
            get
            {
                if (_impl.MboFixedBook is null) throw new System.NullReferenceException(nameof(MboFixedBook));
                var tmp = (briribex.co2.MBOFixedBookImmutable?)_impl.MboFixedBook;
                return tmp.Value;
            }
        }
        
        public bool HasMboFixedBook => _impl.MboFixedBook is not null;
        
        /// <summary>
        /// This is lazy: each enumeration walks the current repeated field and converts every
        /// element to its wrapper, and nothing is cached.
        /// </summary>
        public scg::IEnumerable<briribex.co2.MBOOrderUpdateImmutable> MboUpdates => _impl.MboUpdates.Select(t => {
            var tmp = (briribex.co2.MBOOrderUpdateImmutable?)t;
            return tmp.Value;
        });
        
        public MarketDataIncrementalRefreshImmutable Md
        {
            get
            {
                if (_impl.Md is null) throw new System.NullReferenceException(nameof(Md));
                var tmp = (MarketDataIncrementalRefreshImmutable?)_impl.Md;
                return tmp.Value;
            }
        }
        
        public bool HasMd => _impl.Md is not null;
        
        public MDEntryImmutable MdEntry
        {
            get
            {
                if (_impl.MdEntry is null) throw new System.NullReferenceException(nameof(MdEntry));
                var tmp = (MDEntryImmutable?)_impl.MdEntry;
                return tmp.Value;
            }
        }
        
        public bool HasMdEntry => _impl.MdEntry is not null;
        
        public int EntryIndex => _impl.EntryIndex;
        
        public scg::IEnumerable<OrderIDEntryImmutable> Orders => _impl.Orders.Select(t => {
            var tmp = (OrderIDEntryImmutable?)t;
            return tmp.Value;
        });
        
        /// <summary>
        /// Each parameter left null keeps its current value, so this method can replace a field but
        /// cannot clear it; for example, with(msg_seq_num: 7) gives a row equal to this one except
        /// that MsgSeqNum is 7.
        /// </summary>
        public HistoryRowImmutable with(Google.Protobuf.WellKnownTypes.Timestamp trade_date = null, uint? msg_seq_num = null, Google.Protobuf.WellKnownTypes.Timestamp sending_time = null, Google.Protobuf.WellKnownTypes.Timestamp transact_time = null, briribex.api.Security security = null, string security_desc = null, briribex.co2.BookMessage book = null, briribex.co2.TopBookMessage top_book = null, briribex.co2.TradeMessage trade = null, briribex.co2.MBOFixedBook mbo_fixed_book = null, scg::IEnumerable<briribex.co2.MBOOrderUpdate> mbo_updates = null, MarketDataIncrementalRefresh md = null, MDEntry md_entry = null, int? entry_index = null, scg::IEnumerable<OrderIDEntry> orders = null)
        {
            var mutable = new HistoryRow();
            // When both the argument and the current value are null, the field stays unset in the
            // new message.
            mutable.TradeDate = trade_date ?? _impl.TradeDate;
            mutable.MsgSeqNum = msg_seq_num ?? _impl.MsgSeqNum;
            mutable.SendingTime = sending_time ?? _impl.SendingTime;
            mutable.TransactTime = transact_time ?? _impl.TransactTime;
            mutable.Security = security ?? _impl.Security;
            mutable.SecurityDesc = security_desc ?? _impl.SecurityDesc;
            mutable.Book = book ?? _impl.Book;
            mutable.TopBook = top_book ?? _impl.TopBook;
            mutable.Trade = trade ?? _impl.Trade;
            mutable.MboFixedBook = mbo_fixed_book ?? _impl.MboFixedBook;
            // A supplied sequence replaces the whole list instead of adding to it, so passing an
            // empty sequence, not null, is what leaves the new row with no updates.
            mutable.MboUpdates.AddRange(mbo_updates ?? _impl.MboUpdates);
            mutable.Md = md ?? _impl.Md;
            mutable.MdEntry = md_entry ?? _impl.MdEntry;
            mutable.EntryIndex = entry_index ?? _impl.EntryIndex;
            mutable.Orders.AddRange(orders ?? _impl.Orders);
            // The message may hold the caller's sub-messages, so it is cloned when wrapped.
            return new HistoryRowImmutable(mutable, clone: true);
        }
    }
}
#pragma warning restore 618, 612, 1591
