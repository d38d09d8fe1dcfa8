/*
 * Wraps a LegFill protobuf message in a read-only struct. The getters read through, serialization
 * and equality come from the wrapped message, and @with returns a new wrapper around a freshly
 * built LegFill. The public constructor clones its source, but the implicit conversion, which
 * FillImmutable.LegFill uses for each leg, wraps the given instance without a copy.
 */
using System;
using Google.Protobuf;
using ProtoBuf;
using Google.Protobuf.Reflection;

namespace briribex.api.orderman {
  public readonly struct LegFillImmutable : IImmutableMessage {
    /// <summary>
    /// This is null only in default(LegFillImmutable), and every member then throws
    /// NullReferenceException.
    /// </summary>
    private readonly LegFill _impl;
    public static MessageDescriptor Descriptor {
      get { return LegFill.Descriptor; }
    }
    MessageDescriptor IImmutableMessage.Descriptor {
      get { return LegFill.Descriptor; }
    }
    public int CalculateSize() {
      return _impl.CalculateSize();
    }
    public void WriteTo(CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    /// <summary>
    /// Cloning keeps later changes to src out of this wrapper.
    /// </summary>
    public LegFillImmutable(LegFill src) {
      if (src == null) {
        throw new NullReferenceException(nameof(LegFill));
      }
      _impl = src.Clone();
    }

    private LegFillImmutable(LegFill src, bool clone) {
      if (src == null) {
        throw new NullReferenceException(nameof(LegFill));
      }
      _impl = clone ? src.Clone() : src;
    }

    public LegFill CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>
    /// No clone is made, so the wrapper holds the same LegFill object it was given. Null converts
    /// to a null wrapper.
    /// </summary>
    public static implicit operator LegFillImmutable?(LegFill other) {
      if (other == null) {
        return null;
      } else {
        return new LegFillImmutable(other, false);
      }
    }

    public override bool Equals(object other) {
      return (other is LegFillImmutable) && Equals((LegFillImmutable) other);
    }

    public bool Equals(LegFillImmutable other) {
      return _impl.Equals(other._impl);
    }

    /// <summary>
    /// When the argument is null, null is passed to the wrapped message's Equals.
    /// </summary>
    public bool Equals(LegFillImmutable? other) {
      return _impl.Equals(other?._impl);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    /// <summary>
    /// Object.Equals boxes both operands and ends in Equals(LegFillImmutable), which compares the
    /// messages by value.
    /// </summary>
    public static bool operator ==(LegFillImmutable left, LegFillImmutable right) {
      return Object.Equals(left, right);
    }

    public static bool operator !=(LegFillImmutable left, LegFillImmutable right) {
      return !(left == right);
    }



    public uint SecurityKey => _impl.SecurityKey;
    public string FillKey => _impl.FillKey;
    public double Price => _impl.Price;
    public long Quantity => _impl.Quantity;
    public AggressorIndicator AggressorIndicator => _impl.AggressorIndicator;
    public Side Side => _impl.Side;
    public PositionEffect PositionEffect => _impl.PositionEffect;
    public SpeculationType SpeculationType => _impl.SpeculationType;

    /// <summary>
    /// Only a null argument keeps a field. For example, with(quantity: 0, price: 0) sets both
    /// fields to zero and copies the other six unchanged.
    /// </summary>
    public LegFillImmutable @with(uint? security_key = null,
      string fill_key = null,
      double? price = null,
      long? quantity = null,
      AggressorIndicator? aggressor_indicator = null,
      Side? side = null,
      PositionEffect? position_effect = null,
      SpeculationType? speculation_type = null) {
      var inst = new LegFill();
      inst.SecurityKey = security_key ?? _impl.SecurityKey;
      inst.FillKey = fill_key ?? _impl.FillKey;
      inst.Price = price ?? _impl.Price;
      inst.Quantity = quantity ?? _impl.Quantity;
      inst.AggressorIndicator = aggressor_indicator ?? _impl.AggressorIndicator;
      inst.Side = side ?? _impl.Side;
      inst.PositionEffect = position_effect ?? _impl.PositionEffect;
      inst.SpeculationType = speculation_type ?? _impl.SpeculationType;
      // inst was built here and is not shared, so no clone is needed.
      return new LegFillImmutable(inst, false);
    }
  }
}
