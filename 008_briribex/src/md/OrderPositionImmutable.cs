/*
 * Wraps an OrderPosition protobuf message in a readonly struct that exposes only getters,
 * serialization and equality; warning 612, use of an obsolete member, is silenced for the file.
 * The public constructor and CloneToMutable copy the message, so the wrapper and its callers do
 * not share an instance. The implicit conversion and with skip that copy. Equality, hashing and
 * ToString all delegate to the wrapped message.
 */
#pragma warning disable 612

using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;
using briribex.api;

namespace briribex.md
{
    public readonly struct OrderPositionImmutable : IImmutableMessage
    {
        /// <summary>
        /// Null only in a default struct value, and every member dereferences it.
        /// </summary>
        private readonly OrderPosition _impl;

        public static MessageDescriptor Descriptor { get { return OrderPosition.Descriptor; } }

        MessageDescriptor IImmutableMessage.Descriptor { get { return OrderPosition.Descriptor; } }
        
        public int CalculateSize()
        {
            return _impl.CalculateSize();        
        }
        
        public void WriteTo(CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }
        
        /// <summary>
        /// Copies the source so later edits to it do not reach this value; a null source throws
        /// NullReferenceException.
        /// </summary>
        public OrderPositionImmutable(OrderPosition src)
        {
            if(src == null)
            {
                throw new NullReferenceException("OrderPosition");
            }
            _impl = src.Clone();
        }

        /// <summary>
        /// With clone false the instance is adopted as is, for messages built inside this type or
        /// handed over by the conversion.
        /// </summary>
        private OrderPositionImmutable(OrderPosition src, bool clone)
        {
            if(src == null)
            {
                throw new NullReferenceException("OrderPosition");
            }
            _impl = clone ? src.Clone() : src;
        }

        public OrderPosition CloneToMutable()
        {
            return _impl.Clone();
        }
        
        #region Immutability-preserving implicit conversion operators
        
        /// <summary>
        /// A null message maps to a null nullable; otherwise the message is wrapped without a copy,
        /// so it stays shared with the caller.
        /// </summary>
        public static implicit operator OrderPositionImmutable? (OrderPosition other)
        {
            if(other == null)
            {
                return null;
            }
            return new OrderPositionImmutable(other, false);
        }

        #endregion

        #region Value type overrides

        /// <summary>
        /// Only another OrderPositionImmutable, boxed or not, can compare equal; an OrderPosition
        /// argument gives false.
        /// </summary>
        public override bool Equals(object other)
        {
            return other is OrderPositionImmutable && Equals((OrderPositionImmutable)other);
        }

        public bool Equals(OrderPositionImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        /// <summary>
        /// A null nullable is never equal; otherwise the wrapped messages are compared.
        /// </summary>
        public bool Equals(OrderPositionImmutable? other)
        {
            if(other == null)
            {
                return false;
            }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode()
        {
            return _impl.GetHashCode();
        }

        public override string ToString()
        {
            return _impl.ToString();
        }

        /// <summary>
        /// object.Equals boxes both sides and reaches the override above, so this compares message
        /// content, not identity.
        /// </summary>
        public static bool operator==(OrderPositionImmutable left, OrderPositionImmutable right)
        {
            return object.Equals(left, right);
        }

        public static bool operator!=(OrderPositionImmutable left, OrderPositionImmutable right)
        {
            return !(left == right);
        }

        #endregion

        #region Properties
        public ulong ExchangeId
        {
            get { return _impl.ExchangeId; }
        }

        public uint OrderId
        {
            get { return _impl.OrderId; }
        }

        public double Price => (double)_impl.Price;        

        public int Size
        {
            get { return _impl.Size; }
        }
        
        #endregion

        #region Methods


        /// Returns a new immutable instance with passed override values
        public OrderPositionImmutable @with(ulong? exchange_id = null, uint? order_id = null, double? price = null, int? size = null)
        {
            // Each null argument keeps the current field, so with(size: 5) on {OrderId 3, Size 1}
            // yields OrderId 3, Size 5; the message is new, so it is wrapped without a second
            // copy.
            var res = new OrderPosition
            {
                ExchangeId = exchange_id ?? this._impl.ExchangeId,
                OrderId = order_id ?? this._impl.OrderId,
                Price = price ?? this._impl.Price,
                Size = size ?? this._impl.Size,

            };
            return new OrderPositionImmutable(res, false);
        }
        #endregion
        
        
    }
}
