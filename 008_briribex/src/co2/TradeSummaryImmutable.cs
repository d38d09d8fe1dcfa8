/*
 * Wraps a protobuf TradeSummary message in a read-only struct that exposes its scalar fields as
 * getters and its repeated order entries as a sequence of immutable wrappers. Sizing,
 * serialization, equality, hashing and text output are all forwarded to the wrapped message. The
 * public constructor and CloneToMutable copy the message, so callers get no reference to the
 * stored one through them. The implicit conversion and with() store a message without cloning it.
 */
namespace briribex.co2 {
  using System.Collections.Immutable;
  using System.Linq;

  public readonly struct TradeSummaryImmutable : briribex.api.IImmutableMessage {
    /// <summary>
    /// Set only by the constructors; in a default value of the struct it is null, and every member
    /// that reads it throws NullReferenceException.
    /// </summary>
    private readonly TradeSummary _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      get { return TradeSummary.Descriptor; }
    }

    Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      get { return TradeSummary.Descriptor; }
    }

    public int CalculateSize() { return _impl.CalculateSize(); }

    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public TradeSummaryImmutable(TradeSummary src) {
      if (src == null) {
        throw new System.NullReferenceException("TradeSummary");
      }
      _impl = src.Clone();
    }

    /// <summary>
    /// When clone is false, src itself is stored, so later changes made through other references to
    /// src show through the getters.
    /// </summary>
    private TradeSummaryImmutable(TradeSummary src, bool clone) {
      if (src == null) {
        throw new System.NullReferenceException("TradeSummary");
      }
      _impl = clone ? src.Clone() : src;
    }

    public TradeSummary CloneToMutable() { return _impl.Clone(); }

    // Implicit cast operators are here to make it easier to use immutable
    // objects with Google.Protobuf.Collections.RepeatedField<>'s IndexOf() and
    // Contains() methods.
    public static implicit operator System.Nullable<TradeSummaryImmutable> (TradeSummary other) {
      if (other == null) {
        return null;
      }
      // No copy is made, so the wrapper follows later changes to other; a null message maps to a
      // null Nullable instead of an exception.
      return new TradeSummaryImmutable(other, false);
    }

    public override bool Equals(object other) {
      return other is TradeSummaryImmutable && Equals((TradeSummaryImmutable) other);
    }

    public bool Equals(TradeSummaryImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(System.Nullable<TradeSummaryImmutable> other) {
      if (other == null) {
        return false;
      }
      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode() { return _impl.GetHashCode(); }

    public override string ToString() { return _impl.ToString(); }

    public static bool operator == (TradeSummaryImmutable left, TradeSummaryImmutable right) {
      // object.Equals boxes both operands and reaches Equals(object), so == compares message
      // contents, not references.
      return object.Equals(left, right);
    }

    public static bool operator != (TradeSummaryImmutable left, TradeSummaryImmutable right) {
      return !(left == right);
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

    public uint NumberOfOrders {
      get { return _impl.NumberOfOrders; }
    }

    public AggressorSide AggressorSide {
      get { return _impl.AggressorSide; }
    }

    public uint TradeEntryId {
      get { return _impl.TradeEntryId; }
    }

    public System.Collections.Generic.IEnumerable<TradeSummaryOrderIdWithQtyImmutable> OrderIds {
      // Nothing is cached: each enumeration reruns the projection, casting every stored element to
      // TradeSummaryOrderIdWithQtyImmutable, and an empty stored list gives an empty sequence.
      get { return _impl.OrderIds.Select(t => (TradeSummaryOrderIdWithQtyImmutable) t); }
    }

    /// Returns an immutable copy, where only non-null parameters override the corresponding
    /// stored value from the current instance.
    public TradeSummaryImmutable with(long? price = null, int? exponent = null, long? size = null, uint? number_of_orders = null, AggressorSide? aggressor_side = null, uint? trade_entry_id = null, System.Collections.Generic.IEnumerable<TradeSummaryOrderIdWithQty> order_ids = null) {
      // Example: t.with(price: 100) gives Price 100 with the other scalar fields and the order
      // list taken from t; an omitted or null argument keeps the stored value.
      var impl = new TradeSummary();
      impl.Price = price ?? _impl.Price;
      impl.Exponent = exponent ?? _impl.Exponent;
      impl.Size = size ?? _impl.Size;
      impl.NumberOfOrders = number_of_orders ?? _impl.NumberOfOrders;
      impl.AggressorSide = aggressor_side ?? _impl.AggressorSide;
      impl.TradeEntryId = trade_entry_id ?? _impl.TradeEntryId;
      // A non-null order_ids replaces the whole list with clones of its elements, so an empty
      // sequence empties it; null keeps the list but adds the very element objects the stored
      // message holds, not copies.
      impl.OrderIds.AddRange(order_ids != null ? order_ids.Select(o => o?.Clone()) : _impl.OrderIds);
      // impl was created above and is held nowhere else, so it is stored without another clone.
      return new TradeSummaryImmutable(impl, false);
    }
  }
}
