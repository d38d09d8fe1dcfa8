using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.md
{
	/// <summary>
	/// Immutable version of the associated message type.
	/// Wrapping a mutable message in an immutable message doesn't offer any performance benefit and is intended only
	/// for situations where an existing mutable message should be made immutable.
	/// </summary>
	public readonly struct OrderPIQImmutable: briribex.api.IImmutableMessage
	{
		/// <summary>
		/// This is a read-only view over a private OrderPIQ. Equality, hashing and text delegate to
		/// it.
		/// </summary>
		private readonly OrderPIQ _impl;

		public static pbr::MessageDescriptor Descriptor {
			get { return OrderPIQ.Descriptor; }
		}

		pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
			get { return OrderPIQ.Descriptor; }
		}

		public int CalculateSize() {
			return _impl.CalculateSize();
		}

		public void WriteTo(pb::CodedOutputStream output) {
			_impl.WriteTo(output);
		}

		public OrderPIQImmutable(OrderPIQ src) {
			//copy construct the mutable contents to ensure thread safety, and to preserve immutability guarantees with ill-behaved users holding onto mutable references
			if(src == null) {
				throw new global::System.NullReferenceException("OrderPIQ");
			}
			_impl = src.Clone();
		}

		private OrderPIQImmutable(OrderPIQ src, bool clone) {
			if(src == null) {
				throw new global::System.NullReferenceException("OrderPIQ");
			}
			// With clone false the wrapper shares src, so any later change to src shows through.
			_impl = clone ? src.Clone() : src;
		}

		/// <summary> /// Produces a new mutable copy of this message. /// </summary>
		public OrderPIQ CloneToMutable() {
			return _impl.Clone();
		}

		public static implicit operator OrderPIQImmutable?(OrderPIQ other) {
			// A null message maps to a null wrapper. A non-null message is wrapped without a copy.
			return other == null ? (OrderPIQImmutable?)null : new OrderPIQImmutable(other, false);
		}

		public override bool Equals(object other) {
			return other is OrderPIQImmutable && Equals((OrderPIQImmutable)other);
		}

		public bool Equals(OrderPIQImmutable other) {
			return _impl.Equals(other._impl);
		}

		public bool Equals(OrderPIQImmutable? other) {
			if(!other.HasValue) {
				return false;
			}
			return _impl.Equals(other.Value._impl);
		}

		public override int GetHashCode() {
			return _impl.GetHashCode();
		}

		public override string ToString() {
			return _impl.ToString();
		}

		public static bool operator ==(OrderPIQImmutable left, OrderPIQImmutable right) {
			// object.Equals boxes both sides and ends in Equals(object), comparing message
			// contents.
			return object.Equals(left, right);
		}

		public static bool operator !=(OrderPIQImmutable left, OrderPIQImmutable right) {
			return !(left == right);
		}

		public uint OrderId {
			get { return _impl.OrderId; }
		}

		public uint Position {
			get { return _impl.Position; }
		}

		public OrderPIQImmutable with(uint? order_id=null, uint? position=null) {
			// A null argument keeps the current value. Only OrderId and Position are copied, and x
			// is referenced nowhere else, so it is wrapped without cloning.
			var x = new OrderPIQ();
			x.OrderId = order_id ?? _impl.OrderId;
			x.Position = position ?? _impl.Position;
			return new OrderPIQImmutable(x, false);
		}
	}
}
