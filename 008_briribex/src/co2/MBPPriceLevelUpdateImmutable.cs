/*
 * Wraps a mutable MBPPriceLevelUpdate in a read-only struct exposing price, exponent, size,
 * sequence number, order count, level index, action and entry type. Size calculation,
 * serialization, equality, hashing and text all delegate to the wrapped message. The public
 * constructor copies its argument, whereas the implicit conversion and with() keep the given
 * instance. A change is made by calling with(), which copies every field not overridden into a new
 * message and wraps that message in a new struct.
 */
using briribex.api;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;

namespace briribex.co2
{
  public readonly struct MBPPriceLevelUpdateImmutable
    : IImmutableMessage
  {
    /// <summary>
    /// Null only for a default-initialized struct; every member then throws NullReferenceException.
    /// </summary>
    private readonly MBPPriceLevelUpdate _impl;

    public static MessageDescriptor Descriptor { get { return MBPPriceLevelUpdate.Descriptor; } }

    MessageDescriptor IImmutableMessage.Descriptor => MBPPriceLevelUpdate.Descriptor;

    public int CalculateSize()
    {
      return _impl.CalculateSize();
    }

    public void WriteTo(CodedOutputStream output)
    {
      _impl.WriteTo(output);
    }

    public MBPPriceLevelUpdateImmutable(MBPPriceLevelUpdate src)
    {
      // Clones so that edits to src after construction do not reach this value; null throws
      // NullReferenceException.
      _impl = src?.Clone()
        ?? throw new NullReferenceException(nameof(MBPPriceLevelUpdate));
    }

    private MBPPriceLevelUpdateImmutable(MBPPriceLevelUpdate src, bool clone)
    {
      _impl = src == null
        ? throw new NullReferenceException(nameof(MBPPriceLevelUpdate))
        : clone ? src.Clone() : src;
    }

    public MBPPriceLevelUpdate CloneToMutable() => _impl.Clone();

    /// <summary>
    /// Wraps other by reference, so the struct sees later changes made to that message; null
    /// becomes a null struct.
    /// </summary>
    public static implicit operator MBPPriceLevelUpdateImmutable?(MBPPriceLevelUpdate other)
    {
      return other != null
        ? new MBPPriceLevelUpdateImmutable(other, clone: false)
        : (MBPPriceLevelUpdateImmutable?)null;
    }

    public override bool Equals(object other) { return other is MBPPriceLevelUpdateImmutable ? Equals((MBPPriceLevelUpdateImmutable)other) : false; }

    public bool Equals(MBPPriceLevelUpdateImmutable other)
    {
      return _impl.Equals(other._impl);
    }

    /// <summary>
    /// Returns false for a null nullable and otherwise compares the two wrapped messages.
    /// </summary>
    public bool Equals(MBPPriceLevelUpdateImmutable? other)
    {
      if (other == null) return false;
      return _impl.Equals(((MBPPriceLevelUpdateImmutable)other)._impl);
    }

    public override int GetHashCode() => _impl.GetHashCode();

    public override string ToString() => _impl.ToString();

    public static bool operator ==(MBPPriceLevelUpdateImmutable left, MBPPriceLevelUpdateImmutable right)
    {
      // object.Equals boxes both structs and calls the Equals(object) override, which compares the
      // wrapped messages.
      return Equals(left, right);
    }

    public static bool operator !=(MBPPriceLevelUpdateImmutable left, MBPPriceLevelUpdateImmutable right)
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

    public Int64 Size
    {
      get { return _impl.Size; }
    }

    public UInt32 RptSeq
    {
      get { return _impl.RptSeq; }
    }

    public Int32 NumOfOrders
    {
      get { return _impl.NumOfOrders; }
    }

    public UInt32 PriceLevel
    {
      get { return _impl.PriceLevel; }
    }

    public MBPPriceLevelUpdate.Types.ActionType UpdateAction
    {
      get { return _impl.UpdateAction; }
    }

    public MBPPriceLevelUpdate.Types.EntryType EntryType
    {
      get { return _impl.EntryType; }
    }

    /// <summary>
    /// Null means keep the current value; with(size: 0, update_action: x) zeroes Size, sets the
    /// action to x and copies price, exponent, sequence, order count, level and entry type.
    /// </summary>
    public MBPPriceLevelUpdateImmutable with
    (
      Int64? price = default(Int64?),
      Int32? exponent = default(Int32?),
      Int64? size = default(Int64?),
      UInt32? rpt_seq = default(UInt32?),
      Int32? num_of_orders = default(Int32?),
      UInt32? price_level = default(UInt32?),
      MBPPriceLevelUpdate.Types.ActionType? update_action = default(MBPPriceLevelUpdate.Types.ActionType?),
      MBPPriceLevelUpdate.Types.EntryType? entry_type = default(MBPPriceLevelUpdate.Types.EntryType?)
    )
    {
      MBPPriceLevelUpdate value = new MBPPriceLevelUpdate();
      // Only a non-null argument wins, so a zero-valued field must be passed explicitly to be set.
      value.Price = price != null ? price ?? default(Int64) : _impl.Price;
      value.Exponent = exponent != null ? exponent ?? default(Int32) : _impl.Exponent;
      value.Size = size != null ? size ?? default(Int64) : _impl.Size;
      value.RptSeq = rpt_seq != null ? rpt_seq ?? default(UInt32) : _impl.RptSeq;
      value.NumOfOrders = num_of_orders != null ? num_of_orders ?? default(Int32) : _impl.NumOfOrders;
      value.PriceLevel = price_level != null ? price_level ?? default(UInt32) : _impl.PriceLevel;
      // Enum fields follow the same rule: a null override keeps the current action rather than
      // resetting it to the enum's default.
      value.UpdateAction = update_action != null ? update_action ?? default(MBPPriceLevelUpdate.Types.ActionType) : _impl.UpdateAction;
      value.EntryType = entry_type != null ? entry_type ?? default(MBPPriceLevelUpdate.Types.EntryType) : _impl.EntryType;
      // The new message is reachable only through this struct, so no clone is taken.
      return new MBPPriceLevelUpdateImmutable(value, clone: false);
    }
  }
}
