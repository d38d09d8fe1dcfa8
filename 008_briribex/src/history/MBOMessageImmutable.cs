/*
 * Gives a read-only view of an MBOMessage protobuf message: the public constructor keeps a deep
 * copy, and size, serialization, equality, hashing and text all come from that copy. The sequence
 * number passes straight through. The timestamp and nested-message fields each pair a Has… check
 * with a getter that throws NullReferenceException when the field is unset, and the nested ones
 * are returned as their immutable wrapper types. with assembles a new MBOMessage from its
 * arguments and the current values and wraps a copy of it, and CloneToMutable returns an editable
 * copy.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 618, 612, 1591
namespace briribex.history {
    public readonly struct MBOMessageImmutable : briribex.api.IImmutableMessage
    {
        /// <summary>
        /// The wrapped message: it is only read here, and with builds a separate message instead of
        /// changing this one.
        /// </summary>
        private readonly MBOMessage _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => MBOMessage.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor => MBOMessage.Descriptor;
        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }
        
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }
        
        /// <summary>
        /// Copies src, so later edits by the caller do not change this wrapper; null throws
        /// NullReferenceException.
        /// </summary>
        public MBOMessageImmutable(MBOMessage src)
        {
            if (src is null) throw new System.NullReferenceException(nameof(MBOMessage));
            _impl = src.Clone();
        }
        
        /// <summary>
        /// Used by the conversion operator (clone false) and by with (clone true) to choose whether
        /// the given message is copied.
        /// </summary>
        private MBOMessageImmutable(MBOMessage src, bool clone)
        {
            if (src is null) throw new System.NullReferenceException(nameof(MBOMessage));
            _impl = clone ? src.Clone() : src;
        }
        
        public MBOMessage CloneToMutable()
        {
            return _impl.Clone();
        }
        
        /// <summary>
        /// Null becomes an empty Nullable; any other message is wrapped as the same object, without
        /// a copy.
        /// </summary>
        public static implicit operator MBOMessageImmutable?(MBOMessage other)
        {
            if (other is null) return null;
            return new MBOMessageImmutable(other, clone: false);
        }
        
        public override bool Equals(object other) => 
            other is MBOMessageImmutable imm && Equals(imm);
        
        /// <summary>
        /// Uses protobuf value equality, so wrappers around separate messages with identical fields
        /// are equal.
        /// </summary>
        public bool Equals(MBOMessageImmutable other) => 
            _impl.Equals(other._impl);
        
        public bool Equals(MBOMessageImmutable? other)
        {
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }
        
        public override int GetHashCode() => 
            _impl.GetHashCode();
        
        public override string ToString() => 
            _impl.ToString();
        
        /// <summary>
        /// Boxes both sides through object.Equals, which then reaches the Equals(object) override.
        /// </summary>
        public static bool operator ==(MBOMessageImmutable left, MBOMessageImmutable right) => 
            object.Equals(left, right);
        
        public static bool operator !=(MBOMessageImmutable left, MBOMessageImmutable right) => 
            !(left == right);
        
        public Google.Protobuf.WellKnownTypes.Timestamp TradeDate
        {
            get
            {
                // Throws instead of returning null when the field is unset, so check HasTradeDate
                // first if it may be absent.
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
        
        public MDEntryImmutable MdEntry
        {
            get
            {
                if (_impl.MdEntry is null) throw new System.NullReferenceException(nameof(MdEntry));
                // Once the null check has passed, the field is converted through the MDEntry
                // wrapper's implicit operator and unwrapped from the Nullable.
                var tmp = (MDEntryImmutable?)_impl.MdEntry;
                return tmp.Value;
            }
        }
        
        public bool HasMdEntry => _impl.MdEntry is not null;
        
        public OrderIDEntryImmutable OrderEntry
        {
            get
            {
                if (_impl.OrderEntry is null) throw new System.NullReferenceException(nameof(OrderEntry));
                var tmp = (OrderIDEntryImmutable?)_impl.OrderEntry;
                return tmp.Value;
            }
        }
        
        public bool HasOrderEntry => _impl.OrderEntry is not null;
        
        /// <summary>
        /// A null argument keeps the current field value, so fields can be replaced but not cleared
        /// here; for example, with(msg_seq_num: 12) changes only MsgSeqNum to 12.
        /// </summary>
        public MBOMessageImmutable with(Google.Protobuf.WellKnownTypes.Timestamp trade_date = null, uint? msg_seq_num = null, Google.Protobuf.WellKnownTypes.Timestamp sending_time = null, Google.Protobuf.WellKnownTypes.Timestamp transact_time = null, MDEntry md_entry = null, OrderIDEntry order_entry = null)
        {
            var mutable = new MBOMessage();
            // If both the argument and the stored value are null, TradeDate stays unset in the new
            // message.
            mutable.TradeDate = trade_date ?? _impl.TradeDate;
            mutable.MsgSeqNum = msg_seq_num ?? _impl.MsgSeqNum;
            mutable.SendingTime = sending_time ?? _impl.SendingTime;
            mutable.TransactTime = transact_time ?? _impl.TransactTime;
            mutable.MdEntry = md_entry ?? _impl.MdEntry;
            mutable.OrderEntry = order_entry ?? _impl.OrderEntry;
            // The message may hold the caller's sub-messages, so it is cloned when wrapped.
            return new MBOMessageImmutable(mutable, clone: true);
        }
    }
}
#pragma warning restore 618, 612, 1591
