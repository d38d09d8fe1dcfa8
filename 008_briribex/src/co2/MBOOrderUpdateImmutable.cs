/*
 * Wraps a protobuf MBOOrderUpdate message in a read-only struct that exposes its seven fields as
 * getters. It forwards sizing, serialization, equality, hashing and text output to the wrapped
 * message. The public constructor stores a clone, and CloneToMutable returns a fresh clone, so
 * callers get no reference to the stored message through either. The implicit conversion and
 * with() go through the private constructor and store the message without cloning it.
 */
namespace briribex.co2 {

  public readonly struct MBOOrderUpdateImmutable : briribex.api.IImmutableMessage {
    /// <summary>
    /// Set only by the constructors; in a default value of the struct it is null, and every member
    /// that reads it throws NullReferenceException.
    /// </summary>
    private readonly MBOOrderUpdate _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      get { return MBOOrderUpdate.Descriptor; }
    }

    Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      get { return MBOOrderUpdate.Descriptor; }
    }

    public int CalculateSize() { return _impl.CalculateSize(); }

    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public MBOOrderUpdateImmutable(MBOOrderUpdate src) {
      if (src == null) {
        throw new System.NullReferenceException("MBOOrderUpdate");
      }
      _impl = src.Clone();
    }

    /// <summary>
    /// When clone is false, src itself is stored, so later changes made through other references to
    /// src show through the getters.
    /// </summary>
    private MBOOrderUpdateImmutable(MBOOrderUpdate src, bool clone) {
      if (src == null) {
        throw new System.NullReferenceException("MBOOrderUpdate");
      }
      _impl = clone ? src.Clone() : src;
    }

    public MBOOrderUpdate CloneToMutable() { return _impl.Clone(); }

    // Implicit cast operators are here to make it easier to use immutable
    // objects with Google.Protobuf.Collections.RepeatedField<>'s IndexOf() and
    // Contains() methods.
    public static implicit operator System.Nullable<MBOOrderUpdateImmutable> (MBOOrderUpdate other) {
      if (other == null) {
        return null;
      }
      // No copy is made, so the wrapper follows later changes to other; a null message maps to a
      // null Nullable rather than the exception the public constructor throws.
      return new MBOOrderUpdateImmutable(other, false);
    }

    public override bool Equals(object other) {
      return other is MBOOrderUpdateImmutable && Equals((MBOOrderUpdateImmutable) other);
    }

    public bool Equals(MBOOrderUpdateImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(System.Nullable<MBOOrderUpdateImmutable> other) {
      if (other == null) {
        return false;
      }
      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode() { return _impl.GetHashCode(); }

    public override string ToString() { return _impl.ToString(); }

    public static bool operator == (MBOOrderUpdateImmutable left, MBOOrderUpdateImmutable right) {
      // object.Equals boxes both operands and reaches Equals(object), so == compares message
      // contents, not references.
      return object.Equals(left, right);
    }

    public static bool operator != (MBOOrderUpdateImmutable left, MBOOrderUpdateImmutable right) {
      return !(left == right);
    }

    public ulong OrderId {
      get { return _impl.OrderId; }
    }

    public ulong Priority {
      get { return _impl.Priority; }
    }

    public long Price {
      get { return _impl.Price; }
    }

    public int Exponent {
      get { return _impl.Exponent; }
    }

    public long Size {
      get { return _impl.Size; }
    }

    public MBOOrderUpdate.Types.EntryType Type {
      get { return _impl.Type; }
    }

    public MBOOrderUpdate.Types.ActionType Action {
      get { return _impl.Action; }
    }

    /// Returns an immutable copy, where only non-null parameters override the corresponding
    /// stored value from the current instance.
    public MBOOrderUpdateImmutable @with(ulong? order_id = null, ulong? priority = null, long? price = null, int? exponent = null, long? size = null, MBOOrderUpdate.Types.EntryType? type = null, MBOOrderUpdate.Types.ActionType? action = null) {
      // Example: u.with(size: 5) gives Size 5 with the other six fields copied from u; an omitted
      // or null argument keeps the stored value.
      var impl = new MBOOrderUpdate();
      impl.OrderId = order_id ?? _impl.OrderId;
      impl.Priority = priority ?? _impl.Priority;
      impl.Price = price ?? _impl.Price;
      impl.Exponent = exponent ?? _impl.Exponent;
      impl.Size = size ?? _impl.Size;
      impl.Type = type ?? _impl.Type;
      impl.Action = action ?? _impl.Action;
      // impl was created above and is held nowhere else, so a second clone is skipped.
      return new MBOOrderUpdateImmutable(impl, false);
    }
  }
}
