/*
 * Wraps a BasePosition protobuf message in a read-only struct. The public constructor clones its
 * source, the getters read straight from that private copy, and the only way to change a value is
 * @with, which builds a new message and wraps it without a second copy. Serialization, equality,
 * hashing and text output all come from the wrapped message, so two wrappers are equal exactly
 * when their messages are.
 */
using System;
using Google.Protobuf;
using ProtoBuf;
using Google.Protobuf.Reflection;

namespace briribex.api.orderman {
  public readonly struct BasePositionImmutable : IImmutableMessage {
    /// <summary>
    /// This is null only in default(BasePositionImmutable), and any member called on such a value
    /// throws NullReferenceException.
    /// </summary>
    private readonly BasePosition _impl;
    public static MessageDescriptor Descriptor {
      get { return BasePosition.Descriptor; }
    }
    MessageDescriptor IImmutableMessage.Descriptor {
      get { return BasePosition.Descriptor; }
    }
    /// <summary>
    /// The size and the bytes written come from the wrapped message, so the wrapper serializes just
    /// as the message itself would.
    /// </summary>
    public int CalculateSize() {
      return _impl.CalculateSize();
    }
    public void WriteTo(CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    /// <summary>
    /// The clone means that later edits to src do not reach this wrapper.
    /// </summary>
    public BasePositionImmutable(BasePosition src) {
      if (src == null) {
        throw new NullReferenceException(nameof(BasePosition));
      }
      _impl = src.Clone();
    }

    private BasePositionImmutable(BasePosition src, bool clone) {
      if (src == null) {
        throw new NullReferenceException(nameof(BasePosition));
      }
      _impl = clone ? src.Clone() : src;
    }

    public BasePosition CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>
    /// Null converts to a null wrapper; anything else is cloned, the same as with the public
    /// constructor.
    /// </summary>
    public static implicit operator BasePositionImmutable?(BasePosition other) {
      if (other == null) {
        return null;
      } else {
        return new BasePositionImmutable(other, true);
      }
    }

    public override bool Equals(object other) {
      return (other is BasePositionImmutable) && Equals((BasePositionImmutable) other);
    }

    public bool Equals(BasePositionImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(BasePositionImmutable? other) {
      return _impl.Equals(other?._impl);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    /// <summary>
    /// Object.Equals boxes both sides and ends in Equals(BasePositionImmutable), so this compares
    /// the wrapped messages by value.
    /// </summary>
    public static bool operator ==(BasePositionImmutable left, BasePositionImmutable right) {
      return Object.Equals(left, right);
    }

    public static bool operator !=(BasePositionImmutable left, BasePositionImmutable right) {
      return !(left == right);
    }



    public string Key => _impl.Key;
    public uint AccountId => _impl.AccountId;
    public uint SecurityKey => _impl.SecurityKey;
    public long Quantity => _impl.Quantity;
    public double Price => _impl.Price;
    public double AccumulatedPl => _impl.AccumulatedPl;
    /// <summary>
    /// This throws when the timestamp is unset, so check HasAsOf first.
    /// </summary>
    public Google.Protobuf.WellKnownTypes.Timestamp AsOf {
      get {
        if (_impl.AsOf == null) {
          throw new NullReferenceException(nameof(AsOf));
        }
        return _impl.AsOf;
      }
    }

    public bool HasAsOf => _impl.AsOf != null;

    /// <summary>
    /// A null argument keeps the current value and any other argument replaces it. For example,
    /// with(quantity: 0) sets Quantity to 0 and copies Key, Price and the other fields unchanged.
    /// It also means AsOf cannot be cleared through this method.
    /// </summary>
    public BasePositionImmutable @with(string key = null,
      uint? account_id = null,
      uint? security_key = null,
      long? quantity = null,
      double? price = null,
      double? accumulated_pl = null,
      Google.Protobuf.WellKnownTypes.Timestamp as_of = null) {
      var inst = new BasePosition();
      inst.Key = key ?? _impl.Key;
      inst.AccountId = account_id ?? _impl.AccountId;
      inst.SecurityKey = security_key ?? _impl.SecurityKey;
      inst.Quantity = quantity ?? _impl.Quantity;
      inst.Price = price ?? _impl.Price;
      inst.AccumulatedPl = accumulated_pl ?? _impl.AccumulatedPl;
      inst.AsOf = as_of ?? _impl.AsOf;
      return new BasePositionImmutable(inst, false);
    }
  }
}
