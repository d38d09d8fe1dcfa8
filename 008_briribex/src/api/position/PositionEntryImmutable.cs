/*
 * `PositionEntryImmutable` is a read-only struct wrapped around a `PositionEntry` protobuf
 * message. Reads go through getters, and `CloneToMutable` hands out a separate copy. The public
 * constructor clones its source, so later edits to that source do not show through. The implicit
 * conversion does not clone, so it shares the caller's message. Equality, hashing and text all
 * delegate to the wrapped message.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Google.Protobuf.Collections;


#pragma warning disable 1591, 219
namespace briribex.api.position{
	public readonly struct PositionEntryImmutable:IImmutableMessage {
		private readonly PositionEntry _impl;
		public static MessageDescriptor Descriptor { get { return PositionEntry.Descriptor; } }
		MessageDescriptor IImmutableMessage.Descriptor { get { return PositionEntry.Descriptor; } }
		public int CalculateSize(){ return _impl.CalculateSize();}
		public void WriteTo(CodedOutputStream output){ _impl.WriteTo(output); }

		/// <summary>
		/// A null source throws `NullReferenceException`. Otherwise the message is deep-cloned, so
		/// the caller can go on editing `src` freely.
		/// </summary>
		public PositionEntryImmutable(PositionEntry src) {
			if (src == null) {
				throw new NullReferenceException("PositionEntry");
			}
			_impl = src.Clone();
		}

		/// <summary>
		/// With `clone` false the wrapper shares `src`. Any later change to that object becomes
		/// visible through this struct.
		/// </summary>
		private PositionEntryImmutable(PositionEntry src, bool clone) {
			if (src == null) {
				throw new NullReferenceException("PositionEntry");
			}
			if (clone) {
				_impl = src.Clone();
			}
			else {
				_impl = src;
			}
		}

		public PositionEntry CloneToMutable() {
			return _impl.Clone();
		}

		/// <summary>
		/// A null message converts to a null wrapper. A non-null message is wrapped without
		/// cloning, so the wrapper stays tied to `other`.
		/// </summary>
		public static implicit operator PositionEntryImmutable?(PositionEntry other) {
			return other == null ? (PositionEntryImmutable?)null : new PositionEntryImmutable(other,false);
		}

		public override bool Equals(object other) {
			return other is PositionEntryImmutable && Equals((PositionEntryImmutable)other);
		}

		public bool Equals(PositionEntryImmutable other) {
			return _impl.Equals(other._impl);
		}
		public bool Equals(PositionEntryImmutable? other) {
			if (other == null) {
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

		/// <summary>
		/// `object.Equals` boxes both sides and ends in `Equals(PositionEntryImmutable)`, which
		/// compares the wrapped messages by value.
		/// </summary>
		public static bool operator ==(PositionEntryImmutable left, PositionEntryImmutable right) {
			return object.Equals(left, right);
		}

		public static bool operator !=(PositionEntryImmutable left, PositionEntryImmutable right) {
			return !(left == right);
		}

		public Double LongPos { get {return _impl.LongPos; }}
		public Double LongAvgPrice { get {return _impl.LongAvgPrice; }}
		public Double ShortPos { get {return _impl.ShortPos; }}
		public Double ShortAvgPrice { get {return _impl.ShortAvgPrice; }}

		/// <summary>
		/// Each null argument keeps the current value. For example, `with(long_pos: 5)` yields a
		/// `LongPos` of 5 and copies the other three fields. The copy starts as a new
		/// `PositionEntry`, and only these four fields are set on it.
		/// </summary>
		public PositionEntryImmutable with(double? long_pos = null, double? long_avg_price = null, double? short_pos = null, double? short_avg_price = null) {
			var copy = new PositionEntry();
			copy.LongPos = long_pos ?? _impl.LongPos;
			copy.LongAvgPrice = long_avg_price ?? _impl.LongAvgPrice;
			copy.ShortPos = short_pos ?? _impl.ShortPos;
			copy.ShortAvgPrice = short_avg_price ?? _impl.ShortAvgPrice;
			return new PositionEntryImmutable(copy, false);
		}
	}
}

#pragma warning restore 1591, 219
