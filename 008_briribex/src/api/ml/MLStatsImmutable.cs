/*
 * Wraps one MLStats protobuf message in a read-only value type. Every member forwards to that
 * single message. Plain fields are returned directly. Message-typed fields are converted to their
 * own wrappers, throw when unset, and come with a Has property that reports presence.
 * Serialization, the schema descriptor, equality, hashing and text all delegate to the wrapped
 * message. Changes go through with, which builds a fresh MLStats from the supplied arguments plus
 * the current values and wraps it, or through CloneToMutable, which returns a separate editable
 * copy.
 */
namespace briribex.api.ml
{
  using ProtoBuf = global::ProtoBuf;
  using System;
  using System.Linq;
  using Pb = global::Google.Protobuf;
  using Pbc = global::Google.Protobuf.Collections;
  /// <summary>
  /// The struct holds only a reference, so copying a value copies that reference and all copies
  /// read the same MLStats. A default(MLStatsImmutable) holds null, and members that read _impl
  /// then throw NullReferenceException. Instances should come from a constructor, the implicit
  /// conversion or with.
  /// </summary>
  public readonly struct MLStatsImmutable : IImmutableMessage {
    /// <summary>
    /// The only state. It is set once in a constructor and never reassigned, which readonly struct
    /// enforces. Whether it is a private copy depends on which constructor set it.
    /// </summary>
    private readonly MLStats _impl;

    /// <summary>
    /// The static form gives callers the schema without an instance. It and the interface member
    /// below return the same MLStats descriptor, so reflection over the wrapper sees the fields of
    /// the mutable message.
    /// </summary>
    public static Pb::Reflection.MessageDescriptor Descriptor {
      get { return global::briribex.api.ml.MLStats.Descriptor; }
    }

    /// <summary>
    /// Explicit implementation so code holding an IImmutableMessage can reach the descriptor. It
    /// never reads _impl, so it works even on a default value.
    /// </summary>
    Pb::Reflection.MessageDescriptor IImmutableMessage.Descriptor {
      get { return global::briribex.api.ml.MLStats.Descriptor; }
    }

    /// <summary>
    /// Size and write both forward to _impl and add nothing around it, so the wrapper serializes
    /// exactly as the wrapped message does.
    /// </summary>
    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    /// <summary>
    /// Writes the wrapped message's fields into the stream the caller supplies and owns.
    /// </summary>
    public void WriteTo(Pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }



    /// <summary>
    /// Rejects null with a NullReferenceException whose message is the type name, then clones.
    /// After that, later edits the caller makes to src do not show through this wrapper.
    /// </summary>
    public MLStatsImmutable(MLStats src) {
      if (src == null) {
        throw new NullReferenceException("MLStats");
      }

      // The clone is what separates this public path from the implicit conversion, which wraps the
      // caller's own object.
      _impl = src.Clone();
    }

    /// <summary>
    /// With clone false, src is adopted as is. The implicit conversion and with both pass false,
    /// while the public constructor always clones.
    /// </summary>
    private MLStatsImmutable(MLStats src, bool clone) {
      if (src == null) {
        throw new NullReferenceException("MLStats");
      }

      // When clone is false, the wrapper and whoever else holds src share one object, so any
      // change to src is visible through every property here.
      _impl = clone ? src.Clone() : src;
    }

    /// <summary>
    /// Returns a new copy on each call, so the caller can edit it and wrap it again; those edits
    /// never reach this wrapper's message.
    /// </summary>
    public MLStats CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>
    /// Turns null into an empty nullable instead of throwing. A non-null message is wrapped without
    /// cloning, so after MLStatsImmutable? x = stats; stats.NBooks = 5; reading x.Value.NBooks
    /// gives 5.
    /// </summary>
    public static implicit operator MLStatsImmutable?(MLStats other) {
      return other != null ? new MLStatsImmutable(other, false) : (MLStatsImmutable?)null;
    }




    /// <summary>
    /// Matches only a boxed MLStatsImmutable. A boxed MLStatsImmutable? that has a value also
    /// matches, because boxing a nullable boxes its underlying struct. Null or any other type gives
    /// false.
    /// </summary>
    public override bool Equals(object other) {
      return other is MLStatsImmutable && Equals((MLStatsImmutable)other);
    }

    /// <summary>
    /// Equality is whatever MLStats.Equals decides for the two wrapped messages. This throws if
    /// this value is default, since _impl is then null.
    /// </summary>
    public bool Equals(MLStatsImmutable other) {
      return _impl.Equals(other._impl);
    }

    /// <summary>
    /// An empty nullable counts as unequal, so x.Equals((MLStatsImmutable?)null) returns false
    /// rather than throwing.
    /// </summary>
    public bool Equals(MLStatsImmutable? other) {
      if (!other.HasValue) {
        return false;
      }

      return _impl.Equals(other.Value._impl);
    }

    /// <summary>
    /// The hash comes from the wrapped message, which keeps it consistent with Equals. If a wrapper
    /// is used as a key, its message should not be changed while stored, because the hash is
    /// computed from that message's contents.
    /// </summary>
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    /// <summary>
    /// The text form is the wrapped message's own ToString output.
    /// </summary>
    public override string ToString() {
      return _impl.ToString();
    }

    /// <summary>
    /// object.Equals boxes both operands and, when neither is null, calls left.Equals(object),
    /// which reaches the typed Equals above. As a result, == and Equals give the same answer.
    /// </summary>
    public static bool operator ==(MLStatsImmutable left, MLStatsImmutable right) {
      return object.Equals(left, right);
    }

    /// <summary>
    /// Defined as the negation of ==, so the two operators cannot disagree.
    /// </summary>
    public static bool operator !=(MLStatsImmutable left, MLStatsImmutable right) {
      return !(left == right);
    }



    /// <summary>
    /// Plain fields are forwarded without checks and have no Has pair; only the message-typed
    /// fields below are guarded.
    /// </summary>
    public string Symbol {
      get {
        return _impl.Symbol;
      }
    }
    public uint StreamingKeySecurityKey {
      get {
        return _impl.StreamingKeySecurityKey;
      }
    }
    public string SecurityDesc {
      get {
        return _impl.SecurityDesc;
      }
    }
    /// <summary>
    /// Returns the Timestamp object held inside the wrapped message rather than a copy, so changing
    /// it changes the message behind this wrapper. Throws a NullReferenceException naming the field
    /// when the field is unset; test HasFirstUpdateTime first.
    /// </summary>
    public Pb::WellKnownTypes.Timestamp FirstUpdateTime {
      get {
        // Checking here reports a missing value under the field name instead of handing the caller
        // a null Timestamp.
        if (_impl.FirstUpdateTime == null) {
          throw new NullReferenceException("FirstUpdateTime");
        }

        return _impl.FirstUpdateTime;

      }
    }

    /// <summary>
    /// Presence test for the getter above; it is the only way to find an unset timestamp without
    /// catching an exception.
    /// </summary>
    public bool HasFirstUpdateTime {
      get {
        return _impl.FirstUpdateTime != null;
      }
    }
    /// <summary>
    /// Same contract as FirstUpdateTime: returns the shared Timestamp instance, and throws a named
    /// exception when the field is absent.
    /// </summary>
    public Pb::WellKnownTypes.Timestamp LastUpdateTime {
      get {
        if (_impl.LastUpdateTime == null) {
          throw new NullReferenceException("LastUpdateTime");
        }

        return _impl.LastUpdateTime;

      }
    }

    /// <summary>
    /// Presence test for LastUpdateTime, paired with it the same way as HasFirstUpdateTime.
    /// </summary>
    public bool HasLastUpdateTime {
      get {
        return _impl.LastUpdateTime != null;
      }
    }
    public uint NBooks {
      get {
        return _impl.NBooks;
      }
    }
    /// <summary>
    /// Every Digest getter from here down follows one pattern. It throws a NullReferenceException
    /// naming the field when the sub-message is missing. Otherwise it converts the mutable
    /// DigestHolder through the nullable cast and unwraps the result.
    /// </summary>
    public DigestHolderImmutable TradeCountDigest {
      get {
        if (_impl.TradeCountDigest == null) {
          throw new NullReferenceException("TradeCountDigest");
        }

        // The check above keeps null from reaching the cast. A missing field therefore surfaces as
        // the named exception rather than as whatever the conversion and .Value would do with
        // null.
        return ((DigestHolderImmutable?)_impl.TradeCountDigest).Value;

      }
    }

    /// <summary>
    /// Guards the getter above. No try-get form exists, so callers reading an optional digest test
    /// this first.
    /// </summary>
    public bool HasTradeCountDigest {
      get {
        return _impl.TradeCountDigest != null;
      }
    }
    public DigestHolderImmutable AvgTradePriceDigest {
      get {
        if (_impl.AvgTradePriceDigest == null) {
          throw new NullReferenceException("AvgTradePriceDigest");
        }

        return ((DigestHolderImmutable?)_impl.AvgTradePriceDigest).Value;

      }
    }

    public bool HasAvgTradePriceDigest {
      get {
        return _impl.AvgTradePriceDigest != null;
      }
    }
    public DigestHolderImmutable SumTradeSizeDigest {
      get {
        if (_impl.SumTradeSizeDigest == null) {
          throw new NullReferenceException("SumTradeSizeDigest");
        }

        return ((DigestHolderImmutable?)_impl.SumTradeSizeDigest).Value;

      }
    }

    public bool HasSumTradeSizeDigest {
      get {
        return _impl.SumTradeSizeDigest != null;
      }
    }
    public DigestHolderImmutable SumTradeNumberOfOrdersDigest {
      get {
        if (_impl.SumTradeNumberOfOrdersDigest == null) {
          throw new NullReferenceException("SumTradeNumberOfOrdersDigest");
        }

        return ((DigestHolderImmutable?)_impl.SumTradeNumberOfOrdersDigest).Value;

      }
    }

    public bool HasSumTradeNumberOfOrdersDigest {
      get {
        return _impl.SumTradeNumberOfOrdersDigest != null;
      }
    }
    public DigestHolderImmutable LastTradeSizeDigest {
      get {
        if (_impl.LastTradeSizeDigest == null) {
          throw new NullReferenceException("LastTradeSizeDigest");
        }

        return ((DigestHolderImmutable?)_impl.LastTradeSizeDigest).Value;

      }
    }

    public bool HasLastTradeSizeDigest {
      get {
        return _impl.LastTradeSizeDigest != null;
      }
    }
    public DigestHolderImmutable LastTradePriceDigest {
      get {
        if (_impl.LastTradePriceDigest == null) {
          throw new NullReferenceException("LastTradePriceDigest");
        }

        return ((DigestHolderImmutable?)_impl.LastTradePriceDigest).Value;

      }
    }

    public bool HasLastTradePriceDigest {
      get {
        return _impl.LastTradePriceDigest != null;
      }
    }
    public DigestHolderImmutable LastTradeNumberOfOrdersDigest {
      get {
        if (_impl.LastTradeNumberOfOrdersDigest == null) {
          throw new NullReferenceException("LastTradeNumberOfOrdersDigest");
        }

        return ((DigestHolderImmutable?)_impl.LastTradeNumberOfOrdersDigest).Value;

      }
    }

    public bool HasLastTradeNumberOfOrdersDigest {
      get {
        return _impl.LastTradeNumberOfOrdersDigest != null;
      }
    }
    /// <summary>
    /// Bid and ask digests come in size and price pairs per level. The levels are numbered 0
    /// through 4 here, and 0 through 1 for the Ibid and Iask groups further down. All of them use
    /// the same guarded getter.
    /// </summary>
    public DigestHolderImmutable BidSize0Digest {
      get {
        if (_impl.BidSize0Digest == null) {
          throw new NullReferenceException("BidSize0Digest");
        }

        return ((DigestHolderImmutable?)_impl.BidSize0Digest).Value;

      }
    }

    public bool HasBidSize0Digest {
      get {
        return _impl.BidSize0Digest != null;
      }
    }
    public DigestHolderImmutable BidPrice0Digest {
      get {
        if (_impl.BidPrice0Digest == null) {
          throw new NullReferenceException("BidPrice0Digest");
        }

        return ((DigestHolderImmutable?)_impl.BidPrice0Digest).Value;

      }
    }

    public bool HasBidPrice0Digest {
      get {
        return _impl.BidPrice0Digest != null;
      }
    }
    public DigestHolderImmutable BidSize1Digest {
      get {
        if (_impl.BidSize1Digest == null) {
          throw new NullReferenceException("BidSize1Digest");
        }

        return ((DigestHolderImmutable?)_impl.BidSize1Digest).Value;

      }
    }

    public bool HasBidSize1Digest {
      get {
        return _impl.BidSize1Digest != null;
      }
    }
    public DigestHolderImmutable BidPrice1Digest {
      get {
        if (_impl.BidPrice1Digest == null) {
          throw new NullReferenceException("BidPrice1Digest");
        }

        return ((DigestHolderImmutable?)_impl.BidPrice1Digest).Value;

      }
    }

    public bool HasBidPrice1Digest {
      get {
        return _impl.BidPrice1Digest != null;
      }
    }
    public DigestHolderImmutable BidSize2Digest {
      get {
        if (_impl.BidSize2Digest == null) {
          throw new NullReferenceException("BidSize2Digest");
        }

        return ((DigestHolderImmutable?)_impl.BidSize2Digest).Value;

      }
    }

    public bool HasBidSize2Digest {
      get {
        return _impl.BidSize2Digest != null;
      }
    }
    public DigestHolderImmutable BidPrice2Digest {
      get {
        if (_impl.BidPrice2Digest == null) {
          throw new NullReferenceException("BidPrice2Digest");
        }

        return ((DigestHolderImmutable?)_impl.BidPrice2Digest).Value;

      }
    }

    public bool HasBidPrice2Digest {
      get {
        return _impl.BidPrice2Digest != null;
      }
    }
    public DigestHolderImmutable BidSize3Digest {
      get {
        if (_impl.BidSize3Digest == null) {
          throw new NullReferenceException("BidSize3Digest");
        }

        return ((DigestHolderImmutable?)_impl.BidSize3Digest).Value;

      }
    }

    public bool HasBidSize3Digest {
      get {
        return _impl.BidSize3Digest != null;
      }
    }
    public DigestHolderImmutable BidPrice3Digest {
      get {
        if (_impl.BidPrice3Digest == null) {
          throw new NullReferenceException("BidPrice3Digest");
        }

        return ((DigestHolderImmutable?)_impl.BidPrice3Digest).Value;

      }
    }

    public bool HasBidPrice3Digest {
      get {
        return _impl.BidPrice3Digest != null;
      }
    }
    public DigestHolderImmutable BidSize4Digest {
      get {
        if (_impl.BidSize4Digest == null) {
          throw new NullReferenceException("BidSize4Digest");
        }

        return ((DigestHolderImmutable?)_impl.BidSize4Digest).Value;

      }
    }

    public bool HasBidSize4Digest {
      get {
        return _impl.BidSize4Digest != null;
      }
    }
    public DigestHolderImmutable BidPrice4Digest {
      get {
        if (_impl.BidPrice4Digest == null) {
          throw new NullReferenceException("BidPrice4Digest");
        }

        return ((DigestHolderImmutable?)_impl.BidPrice4Digest).Value;

      }
    }

    public bool HasBidPrice4Digest {
      get {
        return _impl.BidPrice4Digest != null;
      }
    }
    public DigestHolderImmutable AskSize0Digest {
      get {
        if (_impl.AskSize0Digest == null) {
          throw new NullReferenceException("AskSize0Digest");
        }

        return ((DigestHolderImmutable?)_impl.AskSize0Digest).Value;

      }
    }

    public bool HasAskSize0Digest {
      get {
        return _impl.AskSize0Digest != null;
      }
    }
    public DigestHolderImmutable AskPrice0Digest {
      get {
        if (_impl.AskPrice0Digest == null) {
          throw new NullReferenceException("AskPrice0Digest");
        }

        return ((DigestHolderImmutable?)_impl.AskPrice0Digest).Value;

      }
    }

    public bool HasAskPrice0Digest {
      get {
        return _impl.AskPrice0Digest != null;
      }
    }
    public DigestHolderImmutable AskSize1Digest {
      get {
        if (_impl.AskSize1Digest == null) {
          throw new NullReferenceException("AskSize1Digest");
        }

        return ((DigestHolderImmutable?)_impl.AskSize1Digest).Value;

      }
    }

    public bool HasAskSize1Digest {
      get {
        return _impl.AskSize1Digest != null;
      }
    }
    public DigestHolderImmutable AskPrice1Digest {
      get {
        if (_impl.AskPrice1Digest == null) {
          throw new NullReferenceException("AskPrice1Digest");
        }

        return ((DigestHolderImmutable?)_impl.AskPrice1Digest).Value;

      }
    }

    public bool HasAskPrice1Digest {
      get {
        return _impl.AskPrice1Digest != null;
      }
    }
    public DigestHolderImmutable AskSize2Digest {
      get {
        if (_impl.AskSize2Digest == null) {
          throw new NullReferenceException("AskSize2Digest");
        }

        return ((DigestHolderImmutable?)_impl.AskSize2Digest).Value;

      }
    }

    public bool HasAskSize2Digest {
      get {
        return _impl.AskSize2Digest != null;
      }
    }
    public DigestHolderImmutable AskPrice2Digest {
      get {
        if (_impl.AskPrice2Digest == null) {
          throw new NullReferenceException("AskPrice2Digest");
        }

        return ((DigestHolderImmutable?)_impl.AskPrice2Digest).Value;

      }
    }

    public bool HasAskPrice2Digest {
      get {
        return _impl.AskPrice2Digest != null;
      }
    }
    public DigestHolderImmutable AskSize3Digest {
      get {
        if (_impl.AskSize3Digest == null) {
          throw new NullReferenceException("AskSize3Digest");
        }

        return ((DigestHolderImmutable?)_impl.AskSize3Digest).Value;

      }
    }

    public bool HasAskSize3Digest {
      get {
        return _impl.AskSize3Digest != null;
      }
    }
    public DigestHolderImmutable AskPrice3Digest {
      get {
        if (_impl.AskPrice3Digest == null) {
          throw new NullReferenceException("AskPrice3Digest");
        }

        return ((DigestHolderImmutable?)_impl.AskPrice3Digest).Value;

      }
    }

    public bool HasAskPrice3Digest {
      get {
        return _impl.AskPrice3Digest != null;
      }
    }
    public DigestHolderImmutable AskSize4Digest {
      get {
        if (_impl.AskSize4Digest == null) {
          throw new NullReferenceException("AskSize4Digest");
        }

        return ((DigestHolderImmutable?)_impl.AskSize4Digest).Value;

      }
    }

    public bool HasAskSize4Digest {
      get {
        return _impl.AskSize4Digest != null;
      }
    }
    public DigestHolderImmutable AskPrice4Digest {
      get {
        if (_impl.AskPrice4Digest == null) {
          throw new NullReferenceException("AskPrice4Digest");
        }

        return ((DigestHolderImmutable?)_impl.AskPrice4Digest).Value;

      }
    }

    public bool HasAskPrice4Digest {
      get {
        return _impl.AskPrice4Digest != null;
      }
    }
    public DigestHolderImmutable IbidSize0Digest {
      get {
        if (_impl.IbidSize0Digest == null) {
          throw new NullReferenceException("IbidSize0Digest");
        }

        return ((DigestHolderImmutable?)_impl.IbidSize0Digest).Value;

      }
    }

    public bool HasIbidSize0Digest {
      get {
        return _impl.IbidSize0Digest != null;
      }
    }
    public DigestHolderImmutable IbidPrice0Digest {
      get {
        if (_impl.IbidPrice0Digest == null) {
          throw new NullReferenceException("IbidPrice0Digest");
        }

        return ((DigestHolderImmutable?)_impl.IbidPrice0Digest).Value;

      }
    }

    public bool HasIbidPrice0Digest {
      get {
        return _impl.IbidPrice0Digest != null;
      }
    }
    public DigestHolderImmutable IbidSize1Digest {
      get {
        if (_impl.IbidSize1Digest == null) {
          throw new NullReferenceException("IbidSize1Digest");
        }

        return ((DigestHolderImmutable?)_impl.IbidSize1Digest).Value;

      }
    }

    public bool HasIbidSize1Digest {
      get {
        return _impl.IbidSize1Digest != null;
      }
    }
    public DigestHolderImmutable IbidPrice1Digest {
      get {
        if (_impl.IbidPrice1Digest == null) {
          throw new NullReferenceException("IbidPrice1Digest");
        }

        return ((DigestHolderImmutable?)_impl.IbidPrice1Digest).Value;

      }
    }

    public bool HasIbidPrice1Digest {
      get {
        return _impl.IbidPrice1Digest != null;
      }
    }
    public DigestHolderImmutable IaskSize0Digest {
      get {
        if (_impl.IaskSize0Digest == null) {
          throw new NullReferenceException("IaskSize0Digest");
        }

        return ((DigestHolderImmutable?)_impl.IaskSize0Digest).Value;

      }
    }

    public bool HasIaskSize0Digest {
      get {
        return _impl.IaskSize0Digest != null;
      }
    }
    public DigestHolderImmutable IaskPrice0Digest {
      get {
        if (_impl.IaskPrice0Digest == null) {
          throw new NullReferenceException("IaskPrice0Digest");
        }

        return ((DigestHolderImmutable?)_impl.IaskPrice0Digest).Value;

      }
    }

    public bool HasIaskPrice0Digest {
      get {
        return _impl.IaskPrice0Digest != null;
      }
    }
    public DigestHolderImmutable IaskSize1Digest {
      get {
        if (_impl.IaskSize1Digest == null) {
          throw new NullReferenceException("IaskSize1Digest");
        }

        return ((DigestHolderImmutable?)_impl.IaskSize1Digest).Value;

      }
    }

    public bool HasIaskSize1Digest {
      get {
        return _impl.IaskSize1Digest != null;
      }
    }
    public DigestHolderImmutable IaskPrice1Digest {
      get {
        if (_impl.IaskPrice1Digest == null) {
          throw new NullReferenceException("IaskPrice1Digest");
        }

        return ((DigestHolderImmutable?)_impl.IaskPrice1Digest).Value;

      }
    }

    public bool HasIaskPrice1Digest {
      get {
        return _impl.IaskPrice1Digest != null;
      }
    }
    /// <summary>
    /// The Mbo group has four digests per side, each suffixed 0, with the same guard and conversion
    /// as above.
    /// </summary>
    public DigestHolderImmutable MboBidOrdcnt0Digest {
      get {
        if (_impl.MboBidOrdcnt0Digest == null) {
          throw new NullReferenceException("MboBidOrdcnt0Digest");
        }

        return ((DigestHolderImmutable?)_impl.MboBidOrdcnt0Digest).Value;

      }
    }

    public bool HasMboBidOrdcnt0Digest {
      get {
        return _impl.MboBidOrdcnt0Digest != null;
      }
    }
    public DigestHolderImmutable MboBidOrdmax0Digest {
      get {
        if (_impl.MboBidOrdmax0Digest == null) {
          throw new NullReferenceException("MboBidOrdmax0Digest");
        }

        return ((DigestHolderImmutable?)_impl.MboBidOrdmax0Digest).Value;

      }
    }

    public bool HasMboBidOrdmax0Digest {
      get {
        return _impl.MboBidOrdmax0Digest != null;
      }
    }
    public DigestHolderImmutable MboBidOrdstd0Digest {
      get {
        if (_impl.MboBidOrdstd0Digest == null) {
          throw new NullReferenceException("MboBidOrdstd0Digest");
        }

        return ((DigestHolderImmutable?)_impl.MboBidOrdstd0Digest).Value;

      }
    }

    public bool HasMboBidOrdstd0Digest {
      get {
        return _impl.MboBidOrdstd0Digest != null;
      }
    }
    public DigestHolderImmutable MboBidOrdavg0Digest {
      get {
        if (_impl.MboBidOrdavg0Digest == null) {
          throw new NullReferenceException("MboBidOrdavg0Digest");
        }

        return ((DigestHolderImmutable?)_impl.MboBidOrdavg0Digest).Value;

      }
    }

    public bool HasMboBidOrdavg0Digest {
      get {
        return _impl.MboBidOrdavg0Digest != null;
      }
    }
    public DigestHolderImmutable MboAskOrdcnt0Digest {
      get {
        if (_impl.MboAskOrdcnt0Digest == null) {
          throw new NullReferenceException("MboAskOrdcnt0Digest");
        }

        return ((DigestHolderImmutable?)_impl.MboAskOrdcnt0Digest).Value;

      }
    }

    public bool HasMboAskOrdcnt0Digest {
      get {
        return _impl.MboAskOrdcnt0Digest != null;
      }
    }
    public DigestHolderImmutable MboAskOrdmax0Digest {
      get {
        if (_impl.MboAskOrdmax0Digest == null) {
          throw new NullReferenceException("MboAskOrdmax0Digest");
        }

        return ((DigestHolderImmutable?)_impl.MboAskOrdmax0Digest).Value;

      }
    }

    public bool HasMboAskOrdmax0Digest {
      get {
        return _impl.MboAskOrdmax0Digest != null;
      }
    }
    public DigestHolderImmutable MboAskOrdstd0Digest {
      get {
        if (_impl.MboAskOrdstd0Digest == null) {
          throw new NullReferenceException("MboAskOrdstd0Digest");
        }

        return ((DigestHolderImmutable?)_impl.MboAskOrdstd0Digest).Value;

      }
    }

    public bool HasMboAskOrdstd0Digest {
      get {
        return _impl.MboAskOrdstd0Digest != null;
      }
    }
    public DigestHolderImmutable MboAskOrdavg0Digest {
      get {
        if (_impl.MboAskOrdavg0Digest == null) {
          throw new NullReferenceException("MboAskOrdavg0Digest");
        }

        return ((DigestHolderImmutable?)_impl.MboAskOrdavg0Digest).Value;

      }
    }

    public bool HasMboAskOrdavg0Digest {
      get {
        return _impl.MboAskOrdavg0Digest != null;
      }
    }
    /// <summary>
    /// This field holds a Digest rather than a DigestHolder and converts through DigestImmutable,
    /// but a missing value throws in the same way.
    /// </summary>
    public DigestImmutable PriceDigest {
      get {
        if (_impl.PriceDigest == null) {
          throw new NullReferenceException("PriceDigest");
        }

        return ((DigestImmutable?)_impl.PriceDigest).Value;

      }
    }

    public bool HasPriceDigest {
      get {
        return _impl.PriceDigest != null;
      }
    }
    /// <summary>
    /// Returned as is, with no presence check. Its with parameter is nullable only so that null can
    /// mean keep the current value.
    /// </summary>
    public global::briribex.api.ml.MLStatsPriceTarget PriceTarget {
      get {
        return _impl.PriceTarget;
      }
    }


    /// <summary>
    /// The projection is deferred: nothing is converted until the sequence is enumerated. Each
    /// enumeration re-reads the wrapped repeated field and converts every element again, so walking
    /// it several times repeats that work.
    /// </summary>
    public global::System.Collections.Generic.IEnumerable<WStatsImmutable> RollingP {
      get {
        return _impl.RollingP.Select(t => ((WStatsImmutable?)t).Value);
      }
    }

    /// <summary>
    /// Same deferred conversion as RollingP, over the RollingLtp list; an empty list yields an
    /// empty sequence.
    /// </summary>
    public global::System.Collections.Generic.IEnumerable<WStatsImmutable> RollingLtp {
      get {
        return _impl.RollingLtp.Select(t => ((WStatsImmutable?)t).Value);
      }
    }


    /// <summary>
    /// Nondestructive update: every argument left at null or default keeps the current value, and
    /// every supplied one replaces it. For example, with(n_books: 3) returns a new wrapper whose
    /// NBooks is 3 and whose other fields match this one, and this instance is unchanged. Because
    /// null means keep, this method cannot clear a field or set a string to null. Passing 0 for a
    /// uint? does set zero, since 0 is a non-null value.
    /// </summary>
    public MLStatsImmutable with(
        string symbol = null,
        uint? streaming_key_security_key = default,
        string security_desc = null,
        Pb::WellKnownTypes.Timestamp first_update_time = null,
        Pb::WellKnownTypes.Timestamp last_update_time = null,
        uint? n_books = default,
        DigestHolder trade_count_digest = null,
        DigestHolder avg_trade_price_digest = null,
        DigestHolder sum_trade_size_digest = null,
        DigestHolder sum_trade_number_of_orders_digest = null,
        DigestHolder last_trade_size_digest = null,
        DigestHolder last_trade_price_digest = null,
        DigestHolder last_trade_number_of_orders_digest = null,
        DigestHolder bid_size_0_digest = null,
        DigestHolder bid_price_0_digest = null,
        DigestHolder bid_size_1_digest = null,
        DigestHolder bid_price_1_digest = null,
        DigestHolder bid_size_2_digest = null,
        DigestHolder bid_price_2_digest = null,
        DigestHolder bid_size_3_digest = null,
        DigestHolder bid_price_3_digest = null,
        DigestHolder bid_size_4_digest = null,
        DigestHolder bid_price_4_digest = null,
        DigestHolder ask_size_0_digest = null,
        DigestHolder ask_price_0_digest = null,
        DigestHolder ask_size_1_digest = null,
        DigestHolder ask_price_1_digest = null,
        DigestHolder ask_size_2_digest = null,
        DigestHolder ask_price_2_digest = null,
        DigestHolder ask_size_3_digest = null,
        DigestHolder ask_price_3_digest = null,
        DigestHolder ask_size_4_digest = null,
        DigestHolder ask_price_4_digest = null,
        DigestHolder ibid_size_0_digest = null,
        DigestHolder ibid_price_0_digest = null,
        DigestHolder ibid_size_1_digest = null,
        DigestHolder ibid_price_1_digest = null,
        DigestHolder iask_size_0_digest = null,
        DigestHolder iask_price_0_digest = null,
        DigestHolder iask_size_1_digest = null,
        DigestHolder iask_price_1_digest = null,
        DigestHolder mbo_bid_ordcnt_0_digest = null,
        DigestHolder mbo_bid_ordmax_0_digest = null,
        DigestHolder mbo_bid_ordstd_0_digest = null,
        DigestHolder mbo_bid_ordavg_0_digest = null,
        DigestHolder mbo_ask_ordcnt_0_digest = null,
        DigestHolder mbo_ask_ordmax_0_digest = null,
        DigestHolder mbo_ask_ordstd_0_digest = null,
        DigestHolder mbo_ask_ordavg_0_digest = null,
        Digest price_digest = null,
        global::briribex.api.ml.MLStatsPriceTarget? price_target = default,
        global::System.Collections.Generic.IEnumerable<WStats> rolling_p = null,
        global::System.Collections.Generic.IEnumerable<WStats> rolling_ltp = null) {
      // Sub-messages are assigned by reference, not cloned. Fields that are not overridden point
      // at the same DigestHolder, Digest and Timestamp objects as this wrapper's message.
      var message = new MLStats {
        Symbol = symbol ?? _impl.Symbol,
        StreamingKeySecurityKey = streaming_key_security_key ?? _impl.StreamingKeySecurityKey,
        SecurityDesc = security_desc ?? _impl.SecurityDesc,
        FirstUpdateTime = first_update_time ?? _impl.FirstUpdateTime,
        LastUpdateTime = last_update_time ?? _impl.LastUpdateTime,
        NBooks = n_books ?? _impl.NBooks,
        TradeCountDigest = trade_count_digest ?? _impl.TradeCountDigest,
        AvgTradePriceDigest = avg_trade_price_digest ?? _impl.AvgTradePriceDigest,
        SumTradeSizeDigest = sum_trade_size_digest ?? _impl.SumTradeSizeDigest,
        SumTradeNumberOfOrdersDigest = sum_trade_number_of_orders_digest ?? _impl.SumTradeNumberOfOrdersDigest,
        LastTradeSizeDigest = last_trade_size_digest ?? _impl.LastTradeSizeDigest,
        LastTradePriceDigest = last_trade_price_digest ?? _impl.LastTradePriceDigest,
        LastTradeNumberOfOrdersDigest = last_trade_number_of_orders_digest ?? _impl.LastTradeNumberOfOrdersDigest,
        BidSize0Digest = bid_size_0_digest ?? _impl.BidSize0Digest,
        BidPrice0Digest = bid_price_0_digest ?? _impl.BidPrice0Digest,
        BidSize1Digest = bid_size_1_digest ?? _impl.BidSize1Digest,
        BidPrice1Digest = bid_price_1_digest ?? _impl.BidPrice1Digest,
        BidSize2Digest = bid_size_2_digest ?? _impl.BidSize2Digest,
        BidPrice2Digest = bid_price_2_digest ?? _impl.BidPrice2Digest,
        BidSize3Digest = bid_size_3_digest ?? _impl.BidSize3Digest,
        BidPrice3Digest = bid_price_3_digest ?? _impl.BidPrice3Digest,
        BidSize4Digest = bid_size_4_digest ?? _impl.BidSize4Digest,
        BidPrice4Digest = bid_price_4_digest ?? _impl.BidPrice4Digest,
        AskSize0Digest = ask_size_0_digest ?? _impl.AskSize0Digest,
        AskPrice0Digest = ask_price_0_digest ?? _impl.AskPrice0Digest,
        AskSize1Digest = ask_size_1_digest ?? _impl.AskSize1Digest,
        AskPrice1Digest = ask_price_1_digest ?? _impl.AskPrice1Digest,
        AskSize2Digest = ask_size_2_digest ?? _impl.AskSize2Digest,
        AskPrice2Digest = ask_price_2_digest ?? _impl.AskPrice2Digest,
        AskSize3Digest = ask_size_3_digest ?? _impl.AskSize3Digest,
        AskPrice3Digest = ask_price_3_digest ?? _impl.AskPrice3Digest,
        AskSize4Digest = ask_size_4_digest ?? _impl.AskSize4Digest,
        AskPrice4Digest = ask_price_4_digest ?? _impl.AskPrice4Digest,
        IbidSize0Digest = ibid_size_0_digest ?? _impl.IbidSize0Digest,
        IbidPrice0Digest = ibid_price_0_digest ?? _impl.IbidPrice0Digest,
        IbidSize1Digest = ibid_size_1_digest ?? _impl.IbidSize1Digest,
        IbidPrice1Digest = ibid_price_1_digest ?? _impl.IbidPrice1Digest,
        IaskSize0Digest = iask_size_0_digest ?? _impl.IaskSize0Digest,
        IaskPrice0Digest = iask_price_0_digest ?? _impl.IaskPrice0Digest,
        IaskSize1Digest = iask_size_1_digest ?? _impl.IaskSize1Digest,
        IaskPrice1Digest = iask_price_1_digest ?? _impl.IaskPrice1Digest,
        MboBidOrdcnt0Digest = mbo_bid_ordcnt_0_digest ?? _impl.MboBidOrdcnt0Digest,
        MboBidOrdmax0Digest = mbo_bid_ordmax_0_digest ?? _impl.MboBidOrdmax0Digest,
        MboBidOrdstd0Digest = mbo_bid_ordstd_0_digest ?? _impl.MboBidOrdstd0Digest,
        MboBidOrdavg0Digest = mbo_bid_ordavg_0_digest ?? _impl.MboBidOrdavg0Digest,
        MboAskOrdcnt0Digest = mbo_ask_ordcnt_0_digest ?? _impl.MboAskOrdcnt0Digest,
        MboAskOrdmax0Digest = mbo_ask_ordmax_0_digest ?? _impl.MboAskOrdmax0Digest,
        MboAskOrdstd0Digest = mbo_ask_ordstd_0_digest ?? _impl.MboAskOrdstd0Digest,
        MboAskOrdavg0Digest = mbo_ask_ordavg_0_digest ?? _impl.MboAskOrdavg0Digest,
        PriceDigest = price_digest ?? _impl.PriceDigest,
        PriceTarget = price_target ?? _impl.PriceTarget,
      };

      // A supplied sequence replaces the whole list rather than appending to it: a rolling_p of
      // two items gives exactly two, whatever this wrapper held. An empty sequence is non-null, so
      // it clears the list. An omitted list copies references to the existing elements.
      message.RollingP.AddRange(rolling_p ?? _impl.RollingP);
      message.RollingLtp.AddRange(rolling_ltp ?? _impl.RollingLtp);

      // The message was built in this method and is held nowhere else, so wrapping it without a
      // clone avoids a second copy. Only its shared sub-objects still link it to this instance.
      return new MLStatsImmutable(message, false);
    }
  }
}
