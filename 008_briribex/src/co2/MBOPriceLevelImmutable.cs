/*
 * Wraps a mutable MBOPriceLevel in a read-only struct exposing price, exponent, order statistics
 * and the top orders at the level. CalculateSize and WriteTo serialize through the wrapped
 * message, and equality, hashing and ToString delegate to it too. Instances come from the cloning
 * constructor, from the non-copying implicit conversion, or from with(). with() rebuilds a whole
 * message from this one's fields plus overrides. TopOrders wraps each MBOOrderEntry through
 * MBOOrderEntryImmutable's own conversion, so nested entries share objects with the wrapped list.
 */
using briribex.api;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;
using System.Linq;
using System.Collections.Generic;

namespace briribex.co2
{
  public readonly struct MBOPriceLevelImmutable
    : IImmutableMessage
  {
    /// <summary>
    /// Null in a default-initialized struct, where any member access throws NullReferenceException.
    /// </summary>
    private readonly MBOPriceLevel _impl;

    public static MessageDescriptor Descriptor { get { return MBOPriceLevel.Descriptor; } }

    MessageDescriptor IImmutableMessage.Descriptor => MBOPriceLevel.Descriptor;

    public int CalculateSize()
    {
      return _impl.CalculateSize();
    }

    public void WriteTo(CodedOutputStream output)
    {
      _impl.WriteTo(output);
    }

    public MBOPriceLevelImmutable(MBOPriceLevel src)
    {
      // A clone isolates this value from the caller's message; a null src throws
      // NullReferenceException.
      _impl = src?.Clone()
        ?? throw new NullReferenceException(nameof(MBOPriceLevel));
    }

    private MBOPriceLevelImmutable(MBOPriceLevel src, bool clone)
    {
      _impl = src == null
        ? throw new NullReferenceException(nameof(MBOPriceLevel))
        : clone ? src.Clone() : src;
    }

    public MBOPriceLevel CloneToMutable() => _impl.Clone();

    /// <summary>
    /// The struct keeps a reference to other rather than a copy; a null message gives a null
    /// struct.
    /// </summary>
    public static implicit operator MBOPriceLevelImmutable?(MBOPriceLevel other)
    {
      return other != null
        ? new MBOPriceLevelImmutable(other, clone: false)
        : (MBOPriceLevelImmutable?)null;
    }

    /// <summary>
    /// Only this struct type, or a boxed nullable holding one, can compare equal.
    /// </summary>
    public override bool Equals(object other) { return other is MBOPriceLevelImmutable ? Equals((MBOPriceLevelImmutable)other) : false; }

    public bool Equals(MBOPriceLevelImmutable other)
    {
      return _impl.Equals(other._impl);
    }

    public bool Equals(MBOPriceLevelImmutable? other)
    {
      if (other == null) return false;
      return _impl.Equals(((MBOPriceLevelImmutable)other)._impl);
    }

    public override int GetHashCode() => _impl.GetHashCode();

    public override string ToString() => _impl.ToString();

    public static bool operator ==(MBOPriceLevelImmutable left, MBOPriceLevelImmutable right)
    {
      // Boxes both operands into object.Equals, which dispatches to the override above and
      // compares _impl values.
      return Equals(left, right);
    }

    public static bool operator !=(MBOPriceLevelImmutable left, MBOPriceLevelImmutable right)
    {
      return !(left == right);
    }

    public Int64 Price
    {
      get { return _impl.Price; }
    }

    public Int32 Exponent
    {
      get { return _impl.Exponent; }
    }

    public UInt32 OrderCount
    {
      get { return _impl.OrderCount; }
    }

    public Int64 OrderSizeSum
    {
      get { return _impl.OrderSizeSum; }
    }

    public Int64 OrderSizeAvg
    {
      get { return _impl.OrderSizeAvg; }
    }

    public Int64 OrderSizeVariance
    {
      get { return _impl.OrderSizeVariance; }
    }

    public UInt64 OrderPriorityMin
    {
      get { return _impl.OrderPriorityMin; }
    }

    public UInt64 OrderPriorityMax
    {
      get { return _impl.OrderPriorityMax; }
    }

    public IEnumerable<MBOOrderEntryImmutable> TopOrders
    {
      // Each enumeration reads _impl.TopOrders afresh and casts every entry through
      // MBOOrderEntryImmutable's non-copying conversion.
      get { return _impl.TopOrders.AsEnumerable().Select(t => (MBOOrderEntryImmutable)t); }
    }

    /// <summary>
    /// Each null argument keeps the field from this level; with(price: 101, exponent: -2) sets
    /// those two and copies the other six fields and the top orders.
    /// </summary>
    public MBOPriceLevelImmutable with
    (
      Int64? price = default(Int64?),
      Int32? exponent = default(Int32?),
      UInt32? order_count = default(UInt32?),
      Int64? order_size_sum = default(Int64?),
      Int64? order_size_avg = default(Int64?),
      Int64? order_size_variance = default(Int64?),
      UInt64? order_priority_min = default(UInt64?),
      UInt64? order_priority_max = default(UInt64?),
      IEnumerable<MBOOrderEntry> top_orders = null
    )
    {
      MBOPriceLevel value = new MBOPriceLevel();
      // Only a non-null argument replaces the field, so a field can be zeroed only by passing 0
      // explicitly.
      value.Price = price != null ? price ?? default(Int64) : _impl.Price;
      value.Exponent = exponent != null ? exponent ?? default(Int32) : _impl.Exponent;
      value.OrderCount = order_count != null ? order_count ?? default(UInt32) : _impl.OrderCount;
      value.OrderSizeSum = order_size_sum != null ? order_size_sum ?? default(Int64) : _impl.OrderSizeSum;
      value.OrderSizeAvg = order_size_avg != null ? order_size_avg ?? default(Int64) : _impl.OrderSizeAvg;
      value.OrderSizeVariance = order_size_variance != null ? order_size_variance ?? default(Int64) : _impl.OrderSizeVariance;
      value.OrderPriorityMin = order_priority_min != null ? order_priority_min ?? default(UInt64) : _impl.OrderPriorityMin;
      value.OrderPriorityMax = order_priority_max != null ? order_priority_max ?? default(UInt64) : _impl.OrderPriorityMax;
      // A null top_orders re-adds the current entry objects uncloned, while an empty sequence
      // gives a level with no top orders.
      value.TopOrders.AddRange(top_orders ?? _impl.TopOrders);
      // value was built here and has no other owner, so it is wrapped without cloning.
      return new MBOPriceLevelImmutable(value, clone: false);
    }
  }
}
