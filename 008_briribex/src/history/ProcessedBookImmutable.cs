/*
 * Wraps a ProcessedBook protobuf message as a read-only struct: the public constructor stores a
 * copy, and size, serialization, equality, hashing and text are forwarded to it. The two sequence
 * numbers and the security string are returned directly. The two timestamps and the book each have
 * a Has… check and a getter that throws NullReferenceException when the field is unset, and the
 * book is returned as its immutable wrapper type. with builds a new ProcessedBook, taking each
 * field from its argument or from the current value when the argument is null.
 */
using System;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 618, 612, 1591
namespace briribex.history {
    public readonly struct ProcessedBookImmutable : briribex.api.IImmutableMessage
    {
        /// <summary>
        /// The wrapped book message: it is only read here, and with creates a separate message.
        /// </summary>
        private readonly ProcessedBook _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => ProcessedBook.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor => ProcessedBook.Descriptor;
        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }
        
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }
        
        /// <summary>
        /// Stores a deep copy, so the caller's later changes to src do not reach this wrapper; null
        /// throws NullReferenceException.
        /// </summary>
        public ProcessedBookImmutable(ProcessedBook src)
        {
            if (src is null) throw new System.NullReferenceException(nameof(ProcessedBook));
            _impl = src.Clone();
        }
        
        private ProcessedBookImmutable(ProcessedBook src, bool clone)
        {
            if (src is null) throw new System.NullReferenceException(nameof(ProcessedBook));
            _impl = clone ? src.Clone() : src;
        }
        
        public ProcessedBook CloneToMutable()
        {
            return _impl.Clone();
        }
        
        /// <summary>
        /// Null maps to an empty Nullable; any other message is wrapped as the same object, without
        /// a copy.
        /// </summary>
        public static implicit operator ProcessedBookImmutable?(ProcessedBook other)
        {
            if (other is null) return null;
            return new ProcessedBookImmutable(other, clone: false);
        }
        
        public override bool Equals(object other) => 
            other is ProcessedBookImmutable imm && Equals(imm);
        
        /// <summary>
        /// Protobuf value equality: two wrappers are equal when every field of their messages
        /// matches.
        /// </summary>
        public bool Equals(ProcessedBookImmutable other) => 
            _impl.Equals(other._impl);
        
        public bool Equals(ProcessedBookImmutable? other)
        {
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }
        
        public override int GetHashCode() => 
            _impl.GetHashCode();
        
        public override string ToString() => 
            _impl.ToString();
        
        /// <summary>
        /// object.Equals boxes both operands and then calls the Equals(object) override.
        /// </summary>
        public static bool operator ==(ProcessedBookImmutable left, ProcessedBookImmutable right) => 
            object.Equals(left, right);
        
        public static bool operator !=(ProcessedBookImmutable left, ProcessedBookImmutable right) => 
            !(left == right);
        
        public uint BookSeqNum => _impl.BookSeqNum;
        
        public uint MsgSeqNum => _impl.MsgSeqNum;
        
        public Google.Protobuf.WellKnownTypes.Timestamp SendingTime
        {
            get
            {
                // Throws instead of returning null when SendingTime is unset, so check
                // HasSendingTime first.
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
        
        public string Security => _impl.Security;
        
        public briribex.co2.BookMessageImmutable Book
        {
            get
            {
                if (_impl.Book is null) throw new System.NullReferenceException(nameof(Book));
                // After the null check, the conversion to the book wrapper yields a value that is
                // then unwrapped from the Nullable.
                var tmp = (briribex.co2.BookMessageImmutable?)_impl.Book;
                return tmp.Value;
            }
        }
        
        public bool HasBook => _impl.Book is not null;
        
        /// <summary>
        /// Each null argument keeps the current value, so a field can be replaced but not cleared
        /// here; for example, with(book_seq_num: 3) copies everything else and sets BookSeqNum to
        /// 3.
        /// </summary>
        public ProcessedBookImmutable with(uint? book_seq_num = null, uint? msg_seq_num = null, Google.Protobuf.WellKnownTypes.Timestamp sending_time = null, Google.Protobuf.WellKnownTypes.Timestamp transact_time = null, string security = null, briribex.co2.BookMessage book = null)
        {
            var mutable = new ProcessedBook();
            mutable.BookSeqNum = book_seq_num ?? _impl.BookSeqNum;
            mutable.MsgSeqNum = msg_seq_num ?? _impl.MsgSeqNum;
            mutable.SendingTime = sending_time ?? _impl.SendingTime;
            mutable.TransactTime = transact_time ?? _impl.TransactTime;
            mutable.Security = security ?? _impl.Security;
            mutable.Book = book ?? _impl.Book;
            // The newly built message is wrapped as is, without a further copy.
            return new ProcessedBookImmutable(mutable, clone: false);
        }
    }
}
#pragma warning restore 618, 612, 1591
