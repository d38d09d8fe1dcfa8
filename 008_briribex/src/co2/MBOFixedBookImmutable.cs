/*
 * Wraps a mutable MBOFixedBook message in a read-only struct that exposes its four counts and its
 * bid and ask price levels. Sizing, serialization, equality, hashing and text are all forwarded to
 * the wrapped message. The public constructor copies its argument, while the implicit conversion
 * and with() wrap an instance without copying. with() builds a new message from the current values
 * plus any overrides, so every change yields a new struct and leaves this one as it was.
 */
using briribex.api;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;
using System.Linq;
using System.Collections.Generic;

namespace briribex.co2
{
  public readonly struct MBOFixedBookImmutable
    : IImmutableMessage
  {
    /// <summary>
    /// Null only in a default-initialized struct, and then every member that reads it throws
    /// NullReferenceException.
    /// </summary>
    private readonly MBOFixedBook _impl;

    public static MessageDescriptor Descriptor { get { return MBOFixedBook.Descriptor; } }

    MessageDescriptor IImmutableMessage.Descriptor => MBOFixedBook.Descriptor;

    public int CalculateSize()
    {
      return _impl.CalculateSize();
    }

    public void WriteTo(CodedOutputStream output)
    {
      _impl.WriteTo(output);
    }

    public MBOFixedBookImmutable(MBOFixedBook src)
    {
      // Cloning means later edits to src by the caller cannot change this value; a null src throws
      // NullReferenceException.
      _impl = src?.Clone()
        ?? throw new NullReferenceException(nameof(MBOFixedBook));
    }

    private MBOFixedBookImmutable(MBOFixedBook src, bool clone)
    {
      _impl = src == null
        ? throw new NullReferenceException(nameof(MBOFixedBook))
        : clone ? src.Clone() : src;
    }

    public MBOFixedBook CloneToMutable() => _impl.Clone();

    /// <summary>
    /// Wraps other without copying, so the struct shares the caller's instance; a null message
    /// converts to a null struct instead of throwing.
    /// </summary>
    public static implicit operator MBOFixedBookImmutable?(MBOFixedBook other)
    {
      return other != null
        ? new MBOFixedBookImmutable(other, clone: false)
        : (MBOFixedBookImmutable?)null;
    }

    public override bool Equals(object other) { return other is MBOFixedBookImmutable ? Equals((MBOFixedBookImmutable)other) : false; }

    public bool Equals(MBOFixedBookImmutable other)
    {
      return _impl.Equals(other._impl);
    }

    public bool Equals(MBOFixedBookImmutable? other)
    {
      if (other == null) return false;
      return _impl.Equals(((MBOFixedBookImmutable)other)._impl);
    }

    public override int GetHashCode() => _impl.GetHashCode();

    public override string ToString() => _impl.ToString();

    /// <summary>
    /// Static object.Equals boxes both operands and reaches the Equals(object) override, so ==
    /// compares the wrapped messages.
    /// </summary>
    public static bool operator ==(MBOFixedBookImmutable left, MBOFixedBookImmutable right)
    {
      return Equals(left, right);
    }

    public static bool operator !=(MBOFixedBookImmutable left, MBOFixedBookImmutable right)
    {
      return !(left == right);
    }

    public UInt32 BidsCount
    {
      get { return _impl.BidsCount; }
    }

    public UInt32 AsksCount
    {
      get { return _impl.AsksCount; }
    }

    public UInt32 BidsPricelevelCount
    {
      get { return _impl.BidsPricelevelCount; }
    }

    public UInt32 AsksPricelevelCount
    {
      get { return _impl.AsksPricelevelCount; }
    }

    public IEnumerable<MBOPriceLevelImmutable> Bids
    {
      // Lazy: each enumeration reads _impl.Bids again and wraps every level through the
      // non-copying implicit conversion.
      get { return _impl.Bids.AsEnumerable().Select(t => (MBOPriceLevelImmutable)t); }
    }

    public IEnumerable<MBOPriceLevelImmutable> Asks
    {
      get { return _impl.Asks.AsEnumerable().Select(t => (MBOPriceLevelImmutable)t); }
    }

    /// <summary>
    /// A null argument keeps the current value, so pass 0 to set a count to zero; with(bids_count:
    /// 5) gives BidsCount 5 and copies the other counts, bids and asks.
    /// </summary>
    public MBOFixedBookImmutable with
    (
      UInt32? bids_count = default(UInt32?),
      UInt32? asks_count = default(UInt32?),
      UInt32? bids_pricelevel_count = default(UInt32?),
      UInt32? asks_pricelevel_count = default(UInt32?),
      IEnumerable<MBOPriceLevel> bids = null,
      IEnumerable<MBOPriceLevel> asks = null
    )
    {
      MBOFixedBook value = new MBOFixedBook();
      value.BidsCount = bids_count != null ? bids_count ?? default(UInt32) : _impl.BidsCount;
      value.AsksCount = asks_count != null ? asks_count ?? default(UInt32) : _impl.AsksCount;
      value.BidsPricelevelCount = bids_pricelevel_count != null ? bids_pricelevel_count ?? default(UInt32) : _impl.BidsPricelevelCount;
      value.AsksPricelevelCount = asks_pricelevel_count != null ? asks_pricelevel_count ?? default(UInt32) : _impl.AsksPricelevelCount;
      // A null bids re-adds the current level objects as they are; an empty sequence leaves the
      // new book with no bids.
      value.Bids.AddRange(bids ?? _impl.Bids);
      value.Asks.AddRange(asks ?? _impl.Asks);
      // value is new and held by no caller, so a second clone is skipped.
      return new MBOFixedBookImmutable(value, clone: false);
    }
  }
}
