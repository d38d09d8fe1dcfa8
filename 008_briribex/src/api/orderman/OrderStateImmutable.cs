/*
 * Wraps an OrderState protobuf message in a read-only value type, so order state can be passed
 * around without callers changing it. The public constructor deep-copies its argument. The
 * implicit conversion and with instead adopt the message they are given without copying it, so
 * that message must not be changed afterwards. Field reads, equality, hashing, text and
 * serialization all go straight to the wrapped message. with builds a fresh OrderState from the
 * current values plus any overrides.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Google.Protobuf.WellKnownTypes;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace briribex.api.orderman {
    public readonly struct OrderStateImmutable : IImmutableMessage
    {
        /// <summary>
        /// The only state. Only the constructors set it, so a default(OrderStateImmutable) value
        /// leaves it null, and every member that reads it then throws.
        /// </summary>
        readonly OrderState _impl;

        /// <summary>
        /// Describes the message type.
        /// </summary>
        public static MessageDescriptor Descriptor { get { return OrderState.Descriptor; } }
        MessageDescriptor IImmutableMessage.Descriptor { get { return OrderState.Descriptor; } }
        /// <summary>
        /// Serializing the wrapper writes exactly the bytes and size of the wrapped message, since
        /// both calls go straight to it.
        /// </summary>
        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(CodedOutputStream output) { _impl.WriteTo(output); }
        /// <summary>
        /// Deep-copies src, so later edits to the caller's message do not show through this value.
        /// A null src throws NullReferenceException.
        /// </summary>
        public OrderStateImmutable(OrderState src)
        {
            if (src == null)
                throw new NullReferenceException("OrderState");
            _impl = src.Clone();
        }

        /// <summary>
        /// Lets code in this struct choose whether to copy. Every call shown passes false and
        /// adopts src as it is.
        /// </summary>
        private OrderStateImmutable(OrderState src, bool clone)
        {
            if (src == null)
                throw new NullReferenceException("OrderState");
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Performs a deep copy of the immutable form to the underlying
        /// mutable message.
        /// </summary>
        public OrderState CloneToMutable() { return _impl.Clone(); }

        /// <summary>
        /// Convert from the mutable message to the immutable form provided
        /// it is not null.
        /// </summary>
        public static implicit operator OrderStateImmutable?(OrderState other)
        {
            if (other == null)
                return null;
            // Pass ownership without an additional Clone
            return new OrderStateImmutable(other, false);
        }
        /// <summary>
        /// Only a boxed OrderStateImmutable can match, so comparing with a raw OrderState gives
        /// false. Matching values compare their wrapped messages by content, not by reference.
        /// </summary>
        public override bool Equals(object other) { return other is OrderStateImmutable && Equals((OrderStateImmutable)other); }
        public bool Equals(OrderStateImmutable other) { return _impl.Equals(other._impl); }
        /// <summary>
        /// The nullable overload treats a missing value as unequal, even though this instance
        /// exists.
        /// </summary>
        public bool Equals(OrderStateImmutable? other)
        {
            if (other == null)
                return false;
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() { return _impl.GetHashCode(); }
        public override string ToString()
        {
            return _impl.ToString();
        }

        /// <summary>
        /// object.Equals boxes both operands and ends in Equals(object) above, so == compares
        /// message contents.
        /// </summary>
        public static bool operator ==(OrderStateImmutable left, OrderStateImmutable right) { return object.Equals(left, right); }
        public static bool operator !=(OrderStateImmutable left, OrderStateImmutable right) { return !(left == right); }
        public OrderStatus Status
        { get { return _impl.Status; } }
        public double Price
        { get { return _impl.Price; } }
        public long Quantity
        { get { return _impl.Quantity; } }
        public long FilledQuantity
        { get { return _impl.FilledQuantity; } }
        public double LastPrice
        { get { return _impl.LastPrice; } }
        public double AvgPrice
        { get { return _impl.AvgPrice; } }
        public string LastMsg
        { get { return _impl.LastMsg; } }
        public OrderState.Types.DisplayStatus DisplayStatus
        { get { return _impl.DisplayStatus; } }
        /// <summary>
        /// Converts the nested message to its wrapper. When the field is unset it throws
        /// NullReferenceException, so test HasNativeState first. CustomState and InfoMessage below
        /// follow the same rule.
        /// </summary>
        public NativeOrderStateImmutable NativeState { get { return _impl.NativeState == null ? throw new NullReferenceException("NativeState") : (NativeOrderStateImmutable)_impl.NativeState; } }
        public bool HasNativeState { get { return _impl.NativeState != null; } }
        public DynamicOrderStateImmutable CustomState { get { return _impl.CustomState == null ? throw new NullReferenceException("CustomState") : (DynamicOrderStateImmutable)_impl.CustomState; } }
        public bool HasCustomState { get { return _impl.CustomState != null; } }
        public bool Throttled
        { get { return _impl.Throttled; } }
        public bool TerminateParent
        { get { return _impl.TerminateParent; } }
        public InformationMessageImmutable InfoMessage { get { return _impl.InfoMessage == null ? throw new NullReferenceException("InfoMessage") : (InformationMessageImmutable)_impl.InfoMessage; } }
        public bool HasInfoMessage { get { return _impl.InfoMessage != null; } }
        /// <summary>
        /// Builds a new OrderState field by field, and each argument left null keeps the current
        /// value, so no field can be cleared through this method. For example, with(price: 10.5,
        /// filled_quantity: 3) gives a state equal to this one except Price 10.5 and FilledQuantity
        /// 3. The three message fields are assigned by reference, so the result and this value
        /// point at the same sub-message objects.
        /// </summary>
        public OrderStateImmutable with(OrderStatus? status = null, double? price = null, long? quantity = null, long? filled_quantity = null, double? last_price = null, double? avg_price = null, string last_msg = null, OrderState.Types.DisplayStatus? display_status = null, NativeOrderState native_state = null, DynamicOrderState custom_state = null, bool? throttled = null, bool? terminate_parent = null, InformationMessage info_message = null)
        {
            var res = new OrderState();
            res.Status = status ?? _impl.Status;
            res.Price = price ?? _impl.Price;
            res.Quantity = quantity ?? _impl.Quantity;
            res.FilledQuantity = filled_quantity ?? _impl.FilledQuantity;
            res.LastPrice = last_price ?? _impl.LastPrice;
            res.AvgPrice = avg_price ?? _impl.AvgPrice;
            res.LastMsg = last_msg ?? _impl.LastMsg;
            res.DisplayStatus = display_status ?? _impl.DisplayStatus;
            res.NativeState = native_state ?? _impl.NativeState;
            res.CustomState = custom_state ?? _impl.CustomState;
            res.Throttled = throttled ?? _impl.Throttled;
            res.TerminateParent = terminate_parent ?? _impl.TerminateParent;
            res.InfoMessage = info_message ?? _impl.InfoMessage;
            // res was created in this method and is held nowhere else, so it is adopted without a
            // second copy.
            return new OrderStateImmutable(res, false);
        }
    }
}
