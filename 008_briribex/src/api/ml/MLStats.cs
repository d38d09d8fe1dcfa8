/*
 * Holds one snapshot of statistics for a single security as a protocol buffers message. It carries
 * identifying strings and counters, two Timestamp bounds and many DigestHolder sub-messages for
 * trade, book-level, implied-level and order-count figures. It also has one Digest, an enum target
 * and two repeated WStats lists. Data comes in through the static Parser (a fresh instance fed to
 * MergeFrom(CodedInputStream)), the setters or MergeFrom(MLStats), and goes out through WriteTo
 * (sized by CalculateSize) or immutable(). Copy, equality, hash, write, size and both merges each
 * walk the same field set, so a field added to one must be added to all with matching tags.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using Google.Protobuf.WellKnownTypes;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.ml {
  /// <summary>
  /// Sealed, mutable message type that also implements IImmutableMessage. Only the parser and the
  /// two list codecs are static and shared; they are read-only. Everything else is per instance.
  /// Scalar fields at their default (empty string, zero) are left off the wire and skipped by hash
  /// and merge. Sub-message fields are left off only when null.
  /// </summary>
  public sealed class MLStats : pb::IMessage<MLStats>, IImmutableMessage {
    /// <summary>
    /// Keeps every field whose tag matches no case in MergeFrom(CodedInputStream). It stays null
    /// until such a tag is read. Clone, Equals, GetHashCode, CalculateSize, WriteTo and both merges
    /// carry it along, so bytes this class does not understand survive a read, modify and write
    /// cycle.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// The factory lambda gives every parse its own empty MLStats, so parses started from Parser
    /// share no state with each other or with existing instances.
    /// </summary>
    private static readonly pb::MessageParser<MLStats> _parser = new pb::MessageParser<MLStats>(() => new MLStats());
    /// <summary>
    /// DebuggerNonUserCode tells the debugger to treat the member as non-user code, so with Just My
    /// Code enabled stepping passes over it; it has no effect on runtime behaviour.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<MLStats> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // Picks the fifth message type, at index 4, from the file descriptor that MLModelReflection
      // exposes. If message declarations in that file are reordered, this index must move with
      // them, or reflection and JSON formatting will describe the wrong type.
      get { return global::briribex.api.ml.MLModelReflection.Descriptor.MessageTypes[4]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MLStats() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MLStats(MLStats other) : this() {
      // Strings are immutable in .NET, so copying the reference is enough; uint and the enum are
      // value types and are copied outright.
      symbol_ = other.symbol_;
      streamingKeySecurityKey_ = other.streamingKeySecurityKey_;
      securityDesc_ = other.securityDesc_;
      // The null test keeps an absent timestamp absent in the copy. Calling Clone on null would
      // throw, and replacing null with an empty Timestamp would change Equals and WriteTo results.
      firstUpdateTime_ = other.firstUpdateTime_ != null ? other.firstUpdateTime_.Clone() : null;
      lastUpdateTime_ = other.lastUpdateTime_ != null ? other.lastUpdateTime_.Clone() : null;
      nBooks_ = other.nBooks_;
      tradeCountDigest_ = other.tradeCountDigest_ != null ? other.tradeCountDigest_.Clone() : null;
      avgTradePriceDigest_ = other.avgTradePriceDigest_ != null ? other.avgTradePriceDigest_.Clone() : null;
      sumTradeSizeDigest_ = other.sumTradeSizeDigest_ != null ? other.sumTradeSizeDigest_.Clone() : null;
      sumTradeNumberOfOrdersDigest_ = other.sumTradeNumberOfOrdersDigest_ != null ? other.sumTradeNumberOfOrdersDigest_.Clone() : null;
      lastTradeSizeDigest_ = other.lastTradeSizeDigest_ != null ? other.lastTradeSizeDigest_.Clone() : null;
      lastTradePriceDigest_ = other.lastTradePriceDigest_ != null ? other.lastTradePriceDigest_.Clone() : null;
      lastTradeNumberOfOrdersDigest_ = other.lastTradeNumberOfOrdersDigest_ != null ? other.lastTradeNumberOfOrdersDigest_.Clone() : null;
      bidSize0Digest_ = other.bidSize0Digest_ != null ? other.bidSize0Digest_.Clone() : null;
      bidPrice0Digest_ = other.bidPrice0Digest_ != null ? other.bidPrice0Digest_.Clone() : null;
      bidSize1Digest_ = other.bidSize1Digest_ != null ? other.bidSize1Digest_.Clone() : null;
      bidPrice1Digest_ = other.bidPrice1Digest_ != null ? other.bidPrice1Digest_.Clone() : null;
      bidSize2Digest_ = other.bidSize2Digest_ != null ? other.bidSize2Digest_.Clone() : null;
      bidPrice2Digest_ = other.bidPrice2Digest_ != null ? other.bidPrice2Digest_.Clone() : null;
      bidSize3Digest_ = other.bidSize3Digest_ != null ? other.bidSize3Digest_.Clone() : null;
      bidPrice3Digest_ = other.bidPrice3Digest_ != null ? other.bidPrice3Digest_.Clone() : null;
      bidSize4Digest_ = other.bidSize4Digest_ != null ? other.bidSize4Digest_.Clone() : null;
      bidPrice4Digest_ = other.bidPrice4Digest_ != null ? other.bidPrice4Digest_.Clone() : null;
      askSize0Digest_ = other.askSize0Digest_ != null ? other.askSize0Digest_.Clone() : null;
      askPrice0Digest_ = other.askPrice0Digest_ != null ? other.askPrice0Digest_.Clone() : null;
      askSize1Digest_ = other.askSize1Digest_ != null ? other.askSize1Digest_.Clone() : null;
      askPrice1Digest_ = other.askPrice1Digest_ != null ? other.askPrice1Digest_.Clone() : null;
      askSize2Digest_ = other.askSize2Digest_ != null ? other.askSize2Digest_.Clone() : null;
      askPrice2Digest_ = other.askPrice2Digest_ != null ? other.askPrice2Digest_.Clone() : null;
      askSize3Digest_ = other.askSize3Digest_ != null ? other.askSize3Digest_.Clone() : null;
      askPrice3Digest_ = other.askPrice3Digest_ != null ? other.askPrice3Digest_.Clone() : null;
      askSize4Digest_ = other.askSize4Digest_ != null ? other.askSize4Digest_.Clone() : null;
      askPrice4Digest_ = other.askPrice4Digest_ != null ? other.askPrice4Digest_.Clone() : null;
      ibidSize0Digest_ = other.ibidSize0Digest_ != null ? other.ibidSize0Digest_.Clone() : null;
      ibidPrice0Digest_ = other.ibidPrice0Digest_ != null ? other.ibidPrice0Digest_.Clone() : null;
      ibidSize1Digest_ = other.ibidSize1Digest_ != null ? other.ibidSize1Digest_.Clone() : null;
      ibidPrice1Digest_ = other.ibidPrice1Digest_ != null ? other.ibidPrice1Digest_.Clone() : null;
      iaskSize0Digest_ = other.iaskSize0Digest_ != null ? other.iaskSize0Digest_.Clone() : null;
      iaskPrice0Digest_ = other.iaskPrice0Digest_ != null ? other.iaskPrice0Digest_.Clone() : null;
      iaskSize1Digest_ = other.iaskSize1Digest_ != null ? other.iaskSize1Digest_.Clone() : null;
      iaskPrice1Digest_ = other.iaskPrice1Digest_ != null ? other.iaskPrice1Digest_.Clone() : null;
      mboBidOrdcnt0Digest_ = other.mboBidOrdcnt0Digest_ != null ? other.mboBidOrdcnt0Digest_.Clone() : null;
      mboBidOrdmax0Digest_ = other.mboBidOrdmax0Digest_ != null ? other.mboBidOrdmax0Digest_.Clone() : null;
      mboBidOrdstd0Digest_ = other.mboBidOrdstd0Digest_ != null ? other.mboBidOrdstd0Digest_.Clone() : null;
      mboBidOrdavg0Digest_ = other.mboBidOrdavg0Digest_ != null ? other.mboBidOrdavg0Digest_.Clone() : null;
      mboAskOrdcnt0Digest_ = other.mboAskOrdcnt0Digest_ != null ? other.mboAskOrdcnt0Digest_.Clone() : null;
      mboAskOrdmax0Digest_ = other.mboAskOrdmax0Digest_ != null ? other.mboAskOrdmax0Digest_.Clone() : null;
      mboAskOrdstd0Digest_ = other.mboAskOrdstd0Digest_ != null ? other.mboAskOrdstd0Digest_.Clone() : null;
      mboAskOrdavg0Digest_ = other.mboAskOrdavg0Digest_ != null ? other.mboAskOrdavg0Digest_.Clone() : null;
      // PriceDigest is a Digest, not a DigestHolder like its neighbours, so its Clone yields that
      // other type; the null rule is the same.
      priceDigest_ = other.priceDigest_ != null ? other.priceDigest_.Clone() : null;
      priceTarget_ = other.priceTarget_;
      // No null test here, because rollingP_ and rollingLtp_ are readonly and initialized at
      // declaration, so every instance has both lists.
      rollingP_ = other.rollingP_.Clone();
      rollingLtp_ = other.rollingLtp_.Clone();
      // Unknown fields are cloned too, so a copy re-serializes to the same bytes as its source,
      // including fields this class does not interpret.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MLStats Clone() {
      // Deep copy via the copy constructor: the result is Equals to this but shares no sub-message
      // or list instance with it.
      return new MLStats(this);
    }

    /// <summary>Field number for the "Symbol" field.</summary>
    public const int SymbolFieldNumber = 5;
    /// <summary>
    /// Starting at "" rather than null lets GetHashCode, WriteTo, CalculateSize and MergeFrom read
    /// Symbol.Length without a null check.
    /// </summary>
    private string symbol_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    public string Symbol {
      get { return symbol_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, so Symbol is never null. To clear
        // it, assign "". Empty is also what WriteTo treats as absent.
        symbol_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "StreamingKeySecurityKey" field.</summary>
    public const int StreamingKeySecurityKeyFieldNumber = 10;
    /// <summary>
    /// Field 10 is a varint, tag 10*8+0 = 80, one byte. Zero is both the default and the value
    /// WriteTo omits, so a stored zero and a missing field read back the same.
    /// </summary>
    private uint streamingKeySecurityKey_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public uint StreamingKeySecurityKey {
      get { return streamingKeySecurityKey_; }
      set {
        streamingKeySecurityKey_ = value;
      }
    }

    /// <summary>Field number for the "SecurityDesc" field.</summary>
    public const int SecurityDescFieldNumber = 20;
    /// <summary>
    /// Field 20 needs a two-byte tag because only field numbers 1 to 15 fit in one byte: 20*8+2 =
    /// 162, written as 162,1. The "" initializer and CheckNotNull keep it non-null as with Symbol.
    /// </summary>
    private string securityDesc_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    public string SecurityDesc {
      get { return securityDesc_; }
      set {
        securityDesc_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "FirstUpdateTime" field.</summary>
    public const int FirstUpdateTimeFieldNumber = 30;
    /// <summary>
    /// Null means the timestamp is absent; the setter accepts null to clear it. It does not copy
    /// the assigned object, so the caller and this message then share one Timestamp.
    /// </summary>
    private global::Google.Protobuf.WellKnownTypes.Timestamp firstUpdateTime_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::Google.Protobuf.WellKnownTypes.Timestamp FirstUpdateTime {
      get { return firstUpdateTime_; }
      set {
        firstUpdateTime_ = value;
      }
    }

    /// <summary>Field number for the "LastUpdateTime" field.</summary>
    public const int LastUpdateTimeFieldNumber = 40;
    /// <summary>
    /// Field 40, tag 40*8+2 = 322, written as bytes 194,2 (322 mod 128 = 66 plus the continuation
    /// bit, then 322/128 = 2).
    /// </summary>
    private global::Google.Protobuf.WellKnownTypes.Timestamp lastUpdateTime_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::Google.Protobuf.WellKnownTypes.Timestamp LastUpdateTime {
      get { return lastUpdateTime_; }
      set {
        lastUpdateTime_ = value;
      }
    }

    /// <summary>Field number for the "nBooks" field.</summary>
    public const int NBooksFieldNumber = 100;
    /// <summary>
    /// Field 100 as a varint gives tag 800, written as 160,6: 800 mod 128 = 32 plus 128 makes 160,
    /// and 800/128 = 6.
    /// </summary>
    private uint nBooks_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public uint NBooks {
      get { return nBooks_; }
      set {
        nBooks_ = value;
      }
    }

    /// <summary>Field number for the "TradeCountDigest" field.</summary>
    public const int TradeCountDigestFieldNumber = 201;
    /// <summary>
    /// Field 201 sits numerically between AskSize4Digest (200) and AskPrice4Digest (205). WriteTo
    /// follows field numbers, so this is written after the ask ladder's size 4 entry, not at its
    /// declaration position.
    /// </summary>
    private global::briribex.api.ml.DigestHolder tradeCountDigest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder TradeCountDigest {
      get { return tradeCountDigest_; }
      set {
        tradeCountDigest_ = value;
      }
    }

    /// <summary>Field number for the "AvgTradePriceDigest" field.</summary>
    public const int AvgTradePriceDigestFieldNumber = 202;
    private global::briribex.api.ml.DigestHolder avgTradePriceDigest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder AvgTradePriceDigest {
      get { return avgTradePriceDigest_; }
      set {
        avgTradePriceDigest_ = value;
      }
    }

    /// <summary>Field number for the "SumTradeSizeDigest" field.</summary>
    public const int SumTradeSizeDigestFieldNumber = 203;
    /// <summary>
    /// Like every DigestHolder property here, the setter stores the reference as given, null
    /// included. Null means absent, and any other value is written even if the sub-message is
    /// itself empty.
    /// </summary>
    private global::briribex.api.ml.DigestHolder sumTradeSizeDigest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder SumTradeSizeDigest {
      get { return sumTradeSizeDigest_; }
      set {
        sumTradeSizeDigest_ = value;
      }
    }

    /// <summary>Field number for the "SumTradeNumberOfOrdersDigest" field.</summary>
    public const int SumTradeNumberOfOrdersDigestFieldNumber = 204;
    private global::briribex.api.ml.DigestHolder sumTradeNumberOfOrdersDigest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder SumTradeNumberOfOrdersDigest {
      get { return sumTradeNumberOfOrdersDigest_; }
      set {
        sumTradeNumberOfOrdersDigest_ = value;
      }
    }

    /// <summary>Field number for the "LastTradeSizeDigest" field.</summary>
    public const int LastTradeSizeDigestFieldNumber = 210;
    /// <summary>
    /// The three last-trade fields use 210, 215 and 220, after the 200 to 205 block, giving tags
    /// 1682, 1722 and 1762.
    /// </summary>
    private global::briribex.api.ml.DigestHolder lastTradeSizeDigest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder LastTradeSizeDigest {
      get { return lastTradeSizeDigest_; }
      set {
        lastTradeSizeDigest_ = value;
      }
    }

    /// <summary>Field number for the "LastTradePriceDigest" field.</summary>
    public const int LastTradePriceDigestFieldNumber = 215;
    private global::briribex.api.ml.DigestHolder lastTradePriceDigest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder LastTradePriceDigest {
      get { return lastTradePriceDigest_; }
      set {
        lastTradePriceDigest_ = value;
      }
    }

    /// <summary>Field number for the "LastTradeNumberOfOrdersDigest" field.</summary>
    public const int LastTradeNumberOfOrdersDigestFieldNumber = 220;
    private global::briribex.api.ml.DigestHolder lastTradeNumberOfOrdersDigest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder LastTradeNumberOfOrdersDigest {
      get { return lastTradeNumberOfOrdersDigest_; }
      set {
        lastTradeNumberOfOrdersDigest_ = value;
      }
    }

    /// <summary>Field number for the "BidSize0Digest" field.</summary>
    public const int BidSize0DigestFieldNumber = 110;
    /// <summary>
    /// Bid and ask levels 0 to 4 use field numbers 110 to 205 in steps of 5, size then price per
    /// level. This one is 110, tag 110*8+2 = 882, written as 242,6.
    /// </summary>
    private global::briribex.api.ml.DigestHolder bidSize0Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder BidSize0Digest {
      get { return bidSize0Digest_; }
      set {
        bidSize0Digest_ = value;
      }
    }

    /// <summary>Field number for the "BidPrice0Digest" field.</summary>
    public const int BidPrice0DigestFieldNumber = 115;
    /// <summary>
    /// Field 115, tag 922, written as 154,7 (922 mod 128 = 26 plus 128, and 922/128 = 7).
    /// </summary>
    private global::briribex.api.ml.DigestHolder bidPrice0Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder BidPrice0Digest {
      get { return bidPrice0Digest_; }
      set {
        bidPrice0Digest_ = value;
      }
    }

    /// <summary>Field number for the "BidSize1Digest" field.</summary>
    public const int BidSize1DigestFieldNumber = 120;
    private global::briribex.api.ml.DigestHolder bidSize1Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder BidSize1Digest {
      get { return bidSize1Digest_; }
      set {
        bidSize1Digest_ = value;
      }
    }

    /// <summary>Field number for the "BidPrice1Digest" field.</summary>
    public const int BidPrice1DigestFieldNumber = 125;
    private global::briribex.api.ml.DigestHolder bidPrice1Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder BidPrice1Digest {
      get { return bidPrice1Digest_; }
      set {
        bidPrice1Digest_ = value;
      }
    }

    /// <summary>Field number for the "BidSize2Digest" field.</summary>
    public const int BidSize2DigestFieldNumber = 130;
    private global::briribex.api.ml.DigestHolder bidSize2Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder BidSize2Digest {
      get { return bidSize2Digest_; }
      set {
        bidSize2Digest_ = value;
      }
    }

    /// <summary>Field number for the "BidPrice2Digest" field.</summary>
    public const int BidPrice2DigestFieldNumber = 135;
    private global::briribex.api.ml.DigestHolder bidPrice2Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder BidPrice2Digest {
      get { return bidPrice2Digest_; }
      set {
        bidPrice2Digest_ = value;
      }
    }

    /// <summary>Field number for the "BidSize3Digest" field.</summary>
    public const int BidSize3DigestFieldNumber = 140;
    private global::briribex.api.ml.DigestHolder bidSize3Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder BidSize3Digest {
      get { return bidSize3Digest_; }
      set {
        bidSize3Digest_ = value;
      }
    }

    /// <summary>Field number for the "BidPrice3Digest" field.</summary>
    public const int BidPrice3DigestFieldNumber = 145;
    private global::briribex.api.ml.DigestHolder bidPrice3Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder BidPrice3Digest {
      get { return bidPrice3Digest_; }
      set {
        bidPrice3Digest_ = value;
      }
    }

    /// <summary>Field number for the "BidSize4Digest" field.</summary>
    public const int BidSize4DigestFieldNumber = 150;
    private global::briribex.api.ml.DigestHolder bidSize4Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder BidSize4Digest {
      get { return bidSize4Digest_; }
      set {
        bidSize4Digest_ = value;
      }
    }

    /// <summary>Field number for the "BidPrice4Digest" field.</summary>
    public const int BidPrice4DigestFieldNumber = 155;
    /// <summary>
    /// BidPrice4Digest, field 155, closes the bid ladder; the ask ladder begins at 160.
    /// </summary>
    private global::briribex.api.ml.DigestHolder bidPrice4Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder BidPrice4Digest {
      get { return bidPrice4Digest_; }
      set {
        bidPrice4Digest_ = value;
      }
    }

    /// <summary>Field number for the "AskSize0Digest" field.</summary>
    public const int AskSize0DigestFieldNumber = 160;
    /// <summary>
    /// Ask level 0 size, field 160, tag 1282, written as 130,10. Ask fields continue in steps of 5
    /// up to 205.
    /// </summary>
    private global::briribex.api.ml.DigestHolder askSize0Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder AskSize0Digest {
      get { return askSize0Digest_; }
      set {
        askSize0Digest_ = value;
      }
    }

    /// <summary>Field number for the "AskPrice0Digest" field.</summary>
    public const int AskPrice0DigestFieldNumber = 165;
    private global::briribex.api.ml.DigestHolder askPrice0Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder AskPrice0Digest {
      get { return askPrice0Digest_; }
      set {
        askPrice0Digest_ = value;
      }
    }

    /// <summary>Field number for the "AskSize1Digest" field.</summary>
    public const int AskSize1DigestFieldNumber = 170;
    private global::briribex.api.ml.DigestHolder askSize1Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder AskSize1Digest {
      get { return askSize1Digest_; }
      set {
        askSize1Digest_ = value;
      }
    }

    /// <summary>Field number for the "AskPrice1Digest" field.</summary>
    public const int AskPrice1DigestFieldNumber = 175;
    private global::briribex.api.ml.DigestHolder askPrice1Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder AskPrice1Digest {
      get { return askPrice1Digest_; }
      set {
        askPrice1Digest_ = value;
      }
    }

    /// <summary>Field number for the "AskSize2Digest" field.</summary>
    public const int AskSize2DigestFieldNumber = 180;
    private global::briribex.api.ml.DigestHolder askSize2Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder AskSize2Digest {
      get { return askSize2Digest_; }
      set {
        askSize2Digest_ = value;
      }
    }

    /// <summary>Field number for the "AskPrice2Digest" field.</summary>
    public const int AskPrice2DigestFieldNumber = 185;
    private global::briribex.api.ml.DigestHolder askPrice2Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder AskPrice2Digest {
      get { return askPrice2Digest_; }
      set {
        askPrice2Digest_ = value;
      }
    }

    /// <summary>Field number for the "AskSize3Digest" field.</summary>
    public const int AskSize3DigestFieldNumber = 190;
    private global::briribex.api.ml.DigestHolder askSize3Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder AskSize3Digest {
      get { return askSize3Digest_; }
      set {
        askSize3Digest_ = value;
      }
    }

    /// <summary>Field number for the "AskPrice3Digest" field.</summary>
    public const int AskPrice3DigestFieldNumber = 195;
    private global::briribex.api.ml.DigestHolder askPrice3Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder AskPrice3Digest {
      get { return askPrice3Digest_; }
      set {
        askPrice3Digest_ = value;
      }
    }

    /// <summary>Field number for the "AskSize4Digest" field.</summary>
    public const int AskSize4DigestFieldNumber = 200;
    private global::briribex.api.ml.DigestHolder askSize4Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder AskSize4Digest {
      get { return askSize4Digest_; }
      set {
        askSize4Digest_ = value;
      }
    }

    /// <summary>Field number for the "AskPrice4Digest" field.</summary>
    public const int AskPrice4DigestFieldNumber = 205;
    /// <summary>
    /// Field 205, the highest of the ask ladder. Because the trade fields take 201 to 204, this is
    /// written after SumTradeNumberOfOrdersDigest, not next to AskSize4Digest.
    /// </summary>
    private global::briribex.api.ml.DigestHolder askPrice4Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder AskPrice4Digest {
      get { return askPrice4Digest_; }
      set {
        askPrice4Digest_ = value;
      }
    }

    /// <summary>Field number for the "IbidSize0Digest" field.</summary>
    public const int IbidSize0DigestFieldNumber = 230;
    /// <summary>
    /// The Ibid and Iask families cover levels 0 and 1 only, fields 230 to 265 in steps of 5; this
    /// one is 230, tag 1842, written as 178,14.
    /// </summary>
    private global::briribex.api.ml.DigestHolder ibidSize0Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder IbidSize0Digest {
      get { return ibidSize0Digest_; }
      set {
        ibidSize0Digest_ = value;
      }
    }

    /// <summary>Field number for the "IbidPrice0Digest" field.</summary>
    public const int IbidPrice0DigestFieldNumber = 235;
    private global::briribex.api.ml.DigestHolder ibidPrice0Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder IbidPrice0Digest {
      get { return ibidPrice0Digest_; }
      set {
        ibidPrice0Digest_ = value;
      }
    }

    /// <summary>Field number for the "IbidSize1Digest" field.</summary>
    public const int IbidSize1DigestFieldNumber = 240;
    private global::briribex.api.ml.DigestHolder ibidSize1Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder IbidSize1Digest {
      get { return ibidSize1Digest_; }
      set {
        ibidSize1Digest_ = value;
      }
    }

    /// <summary>Field number for the "IbidPrice1Digest" field.</summary>
    public const int IbidPrice1DigestFieldNumber = 245;
    private global::briribex.api.ml.DigestHolder ibidPrice1Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder IbidPrice1Digest {
      get { return ibidPrice1Digest_; }
      set {
        ibidPrice1Digest_ = value;
      }
    }

    /// <summary>Field number for the "IaskSize0Digest" field.</summary>
    public const int IaskSize0DigestFieldNumber = 250;
    private global::briribex.api.ml.DigestHolder iaskSize0Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder IaskSize0Digest {
      get { return iaskSize0Digest_; }
      set {
        iaskSize0Digest_ = value;
      }
    }

    /// <summary>Field number for the "IaskPrice0Digest" field.</summary>
    public const int IaskPrice0DigestFieldNumber = 255;
    private global::briribex.api.ml.DigestHolder iaskPrice0Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder IaskPrice0Digest {
      get { return iaskPrice0Digest_; }
      set {
        iaskPrice0Digest_ = value;
      }
    }

    /// <summary>Field number for the "IaskSize1Digest" field.</summary>
    public const int IaskSize1DigestFieldNumber = 260;
    private global::briribex.api.ml.DigestHolder iaskSize1Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder IaskSize1Digest {
      get { return iaskSize1Digest_; }
      set {
        iaskSize1Digest_ = value;
      }
    }

    /// <summary>Field number for the "IaskPrice1Digest" field.</summary>
    public const int IaskPrice1DigestFieldNumber = 265;
    private global::briribex.api.ml.DigestHolder iaskPrice1Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder IaskPrice1Digest {
      get { return iaskPrice1Digest_; }
      set {
        iaskPrice1Digest_ = value;
      }
    }

    /// <summary>Field number for the "MboBidOrdcnt0Digest" field.</summary>
    public const int MboBidOrdcnt0DigestFieldNumber = 321;
    /// <summary>
    /// The Mbo fields do not run in declaration order: Ordcnt0 is 321, Ordmax0 422, Ordstd0 423 and
    /// Ordavg0 323, with the ask side at 331, 432, 433 and 333. Writing and reading follow these
    /// numbers, not this layout.
    /// </summary>
    private global::briribex.api.ml.DigestHolder mboBidOrdcnt0Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder MboBidOrdcnt0Digest {
      get { return mboBidOrdcnt0Digest_; }
      set {
        mboBidOrdcnt0Digest_ = value;
      }
    }

    /// <summary>Field number for the "MboBidOrdmax0Digest" field.</summary>
    public const int MboBidOrdmax0DigestFieldNumber = 422;
    /// <summary>
    /// Field 422 puts this after PriceTarget (401) on the wire, tag 3378, written as 178,26.
    /// </summary>
    private global::briribex.api.ml.DigestHolder mboBidOrdmax0Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder MboBidOrdmax0Digest {
      get { return mboBidOrdmax0Digest_; }
      set {
        mboBidOrdmax0Digest_ = value;
      }
    }

    /// <summary>Field number for the "MboBidOrdstd0Digest" field.</summary>
    public const int MboBidOrdstd0DigestFieldNumber = 423;
    private global::briribex.api.ml.DigestHolder mboBidOrdstd0Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder MboBidOrdstd0Digest {
      get { return mboBidOrdstd0Digest_; }
      set {
        mboBidOrdstd0Digest_ = value;
      }
    }

    /// <summary>Field number for the "MboBidOrdavg0Digest" field.</summary>
    public const int MboBidOrdavg0DigestFieldNumber = 323;
    private global::briribex.api.ml.DigestHolder mboBidOrdavg0Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder MboBidOrdavg0Digest {
      get { return mboBidOrdavg0Digest_; }
      set {
        mboBidOrdavg0Digest_ = value;
      }
    }

    /// <summary>Field number for the "MboAskOrdcnt0Digest" field.</summary>
    public const int MboAskOrdcnt0DigestFieldNumber = 331;
    private global::briribex.api.ml.DigestHolder mboAskOrdcnt0Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder MboAskOrdcnt0Digest {
      get { return mboAskOrdcnt0Digest_; }
      set {
        mboAskOrdcnt0Digest_ = value;
      }
    }

    /// <summary>Field number for the "MboAskOrdmax0Digest" field.</summary>
    public const int MboAskOrdmax0DigestFieldNumber = 432;
    private global::briribex.api.ml.DigestHolder mboAskOrdmax0Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder MboAskOrdmax0Digest {
      get { return mboAskOrdmax0Digest_; }
      set {
        mboAskOrdmax0Digest_ = value;
      }
    }

    /// <summary>Field number for the "MboAskOrdstd0Digest" field.</summary>
    public const int MboAskOrdstd0DigestFieldNumber = 433;
    private global::briribex.api.ml.DigestHolder mboAskOrdstd0Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder MboAskOrdstd0Digest {
      get { return mboAskOrdstd0Digest_; }
      set {
        mboAskOrdstd0Digest_ = value;
      }
    }

    /// <summary>Field number for the "MboAskOrdavg0Digest" field.</summary>
    public const int MboAskOrdavg0DigestFieldNumber = 333;
    private global::briribex.api.ml.DigestHolder mboAskOrdavg0Digest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.DigestHolder MboAskOrdavg0Digest {
      get { return mboAskOrdavg0Digest_; }
      set {
        mboAskOrdavg0Digest_ = value;
      }
    }

    /// <summary>Field number for the "PriceDigest" field.</summary>
    public const int PriceDigestFieldNumber = 400;
    /// <summary>
    /// The only field typed Digest rather than DigestHolder. Field 400, tag 3202, written as
    /// 130,25. MergeFrom and the stream reader create a Digest when it is absent.
    /// </summary>
    private global::briribex.api.ml.Digest priceDigest_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.Digest PriceDigest {
      get { return priceDigest_; }
      set {
        priceDigest_ = value;
      }
    }

    /// <summary>Field number for the "PriceTarget" field.</summary>
    public const int PriceTargetFieldNumber = 401;
    /// <summary>
    /// Enum default is zero. WriteTo skips zero, so the zero member of MLStatsPriceTarget is never
    /// written and reads back as absent. The setter takes any value of the enum type, named or not.
    /// </summary>
    private global::briribex.api.ml.MLStatsPriceTarget priceTarget_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.ml.MLStatsPriceTarget PriceTarget {
      get { return priceTarget_; }
      set {
        priceTarget_ = value;
      }
    }

    /// <summary>Field number for the "rollingP" field.</summary>
    public const int RollingPFieldNumber = 500;
    /// <summary>
    /// The codec's 4002 is 500*8+2, the tag each element is written with and the case label
    /// MergeFrom reads it under. Each element is a separate length-delimited entry parsed by
    /// WStats.Parser, so the codec and the case must change together.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.api.ml.WStats> _repeated_rollingP_codec
        = pb::FieldCodec.ForMessage(4002, global::briribex.api.ml.WStats.Parser);
    /// <summary>
    /// Readonly and created with the instance, so there is no setter and the list is never null.
    /// Callers change it through Add, Clear and the like, and Clone, Equals and merge rely on it
    /// existing.
    /// </summary>
    private readonly pbc::RepeatedField<global::briribex.api.ml.WStats> rollingP_ = new pbc::RepeatedField<global::briribex.api.ml.WStats>();
    [global::System.Diagnostics.DebuggerNonUserCode]
    public pbc::RepeatedField<global::briribex.api.ml.WStats> RollingP {
      get { return rollingP_; }
    }

    /// <summary>Field number for the "rollingLtp" field.</summary>
    public const int RollingLtpFieldNumber = 510;
    /// <summary>
    /// 4082 is 510*8+2. The same rules hold as for the rollingP codec: it must equal the case label
    /// in MergeFrom.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.api.ml.WStats> _repeated_rollingLtp_codec
        = pb::FieldCodec.ForMessage(4082, global::briribex.api.ml.WStats.Parser);
    private readonly pbc::RepeatedField<global::briribex.api.ml.WStats> rollingLtp_ = new pbc::RepeatedField<global::briribex.api.ml.WStats>();
    [global::System.Diagnostics.DebuggerNonUserCode]
    public pbc::RepeatedField<global::briribex.api.ml.WStats> RollingLtp {
      get { return rollingLtp_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as MLStats);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(MLStats other) {
      // A null argument is unequal. This comes before the field checks, which would otherwise
      // dereference it.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same reference short-circuits to true without comparing over fifty fields.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String != compares by ordinal value, not reference, so two separately parsed identical
      // symbols are equal.
      if (Symbol != other.Symbol) return false;
      if (StreamingKeySecurityKey != other.StreamingKeySecurityKey) return false;
      if (SecurityDesc != other.SecurityDesc) return false;
      // object.Equals treats two nulls as equal and one null as unequal, and otherwise calls the
      // sub-message's Equals. A set but empty sub-message is therefore unequal to a null one,
      // matching WriteTo, which writes the first as a zero-length entry and omits the second.
      if (!object.Equals(FirstUpdateTime, other.FirstUpdateTime)) return false;
      if (!object.Equals(LastUpdateTime, other.LastUpdateTime)) return false;
      if (NBooks != other.NBooks) return false;
      if (!object.Equals(TradeCountDigest, other.TradeCountDigest)) return false;
      if (!object.Equals(AvgTradePriceDigest, other.AvgTradePriceDigest)) return false;
      if (!object.Equals(SumTradeSizeDigest, other.SumTradeSizeDigest)) return false;
      if (!object.Equals(SumTradeNumberOfOrdersDigest, other.SumTradeNumberOfOrdersDigest)) return false;
      if (!object.Equals(LastTradeSizeDigest, other.LastTradeSizeDigest)) return false;
      if (!object.Equals(LastTradePriceDigest, other.LastTradePriceDigest)) return false;
      if (!object.Equals(LastTradeNumberOfOrdersDigest, other.LastTradeNumberOfOrdersDigest)) return false;
      if (!object.Equals(BidSize0Digest, other.BidSize0Digest)) return false;
      if (!object.Equals(BidPrice0Digest, other.BidPrice0Digest)) return false;
      if (!object.Equals(BidSize1Digest, other.BidSize1Digest)) return false;
      if (!object.Equals(BidPrice1Digest, other.BidPrice1Digest)) return false;
      if (!object.Equals(BidSize2Digest, other.BidSize2Digest)) return false;
      if (!object.Equals(BidPrice2Digest, other.BidPrice2Digest)) return false;
      if (!object.Equals(BidSize3Digest, other.BidSize3Digest)) return false;
      if (!object.Equals(BidPrice3Digest, other.BidPrice3Digest)) return false;
      if (!object.Equals(BidSize4Digest, other.BidSize4Digest)) return false;
      if (!object.Equals(BidPrice4Digest, other.BidPrice4Digest)) return false;
      if (!object.Equals(AskSize0Digest, other.AskSize0Digest)) return false;
      if (!object.Equals(AskPrice0Digest, other.AskPrice0Digest)) return false;
      if (!object.Equals(AskSize1Digest, other.AskSize1Digest)) return false;
      if (!object.Equals(AskPrice1Digest, other.AskPrice1Digest)) return false;
      if (!object.Equals(AskSize2Digest, other.AskSize2Digest)) return false;
      if (!object.Equals(AskPrice2Digest, other.AskPrice2Digest)) return false;
      if (!object.Equals(AskSize3Digest, other.AskSize3Digest)) return false;
      if (!object.Equals(AskPrice3Digest, other.AskPrice3Digest)) return false;
      if (!object.Equals(AskSize4Digest, other.AskSize4Digest)) return false;
      if (!object.Equals(AskPrice4Digest, other.AskPrice4Digest)) return false;
      if (!object.Equals(IbidSize0Digest, other.IbidSize0Digest)) return false;
      if (!object.Equals(IbidPrice0Digest, other.IbidPrice0Digest)) return false;
      if (!object.Equals(IbidSize1Digest, other.IbidSize1Digest)) return false;
      if (!object.Equals(IbidPrice1Digest, other.IbidPrice1Digest)) return false;
      if (!object.Equals(IaskSize0Digest, other.IaskSize0Digest)) return false;
      if (!object.Equals(IaskPrice0Digest, other.IaskPrice0Digest)) return false;
      if (!object.Equals(IaskSize1Digest, other.IaskSize1Digest)) return false;
      if (!object.Equals(IaskPrice1Digest, other.IaskPrice1Digest)) return false;
      if (!object.Equals(MboBidOrdcnt0Digest, other.MboBidOrdcnt0Digest)) return false;
      if (!object.Equals(MboBidOrdmax0Digest, other.MboBidOrdmax0Digest)) return false;
      if (!object.Equals(MboBidOrdstd0Digest, other.MboBidOrdstd0Digest)) return false;
      if (!object.Equals(MboBidOrdavg0Digest, other.MboBidOrdavg0Digest)) return false;
      if (!object.Equals(MboAskOrdcnt0Digest, other.MboAskOrdcnt0Digest)) return false;
      if (!object.Equals(MboAskOrdmax0Digest, other.MboAskOrdmax0Digest)) return false;
      if (!object.Equals(MboAskOrdstd0Digest, other.MboAskOrdstd0Digest)) return false;
      if (!object.Equals(MboAskOrdavg0Digest, other.MboAskOrdavg0Digest)) return false;
      // PriceDigest compares through Digest's own equality; the DigestHolder fields above use
      // DigestHolder's.
      if (!object.Equals(PriceDigest, other.PriceDigest)) return false;
      // Enums compare by underlying value, so unnamed numbers read from the wire still compare
      // correctly.
      if (PriceTarget != other.PriceTarget) return false;
      // RepeatedField equality compares counts and then elements pairwise in order, so the same
      // WStats entries in a different order make the messages unequal.
      if(!rollingP_.Equals(other.rollingP_)) return false;
      if(!rollingLtp_.Equals(other.rollingLtp_)) return false;
      // Unknown fields count toward equality: two messages alike in every known field but holding
      // different unrecognized data are unequal. Two null sets are equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each field that is present. With only NBooks = 5 set,
      // uint.GetHashCode gives 5, the lists add their empty hashes, and 1 XOR 5 is 4 before those.
      // Equal messages share the same present fields, so their hashes match.
      int hash = 1;
      // Default scalars are skipped, the same test WriteTo uses, so a field left at its default
      // and one explicitly set to that default hash alike, just as they compare equal.
      if (Symbol.Length != 0) hash ^= Symbol.GetHashCode();
      if (StreamingKeySecurityKey != 0) hash ^= StreamingKeySecurityKey.GetHashCode();
      if (SecurityDesc.Length != 0) hash ^= SecurityDesc.GetHashCode();
      // The null test uses the backing field; the property only reads the same reference. A
      // non-null empty sub-message still contributes its hash, matching Equals, which tells it
      // apart from null.
      if (firstUpdateTime_ != null) hash ^= FirstUpdateTime.GetHashCode();
      if (lastUpdateTime_ != null) hash ^= LastUpdateTime.GetHashCode();
      if (NBooks != 0) hash ^= NBooks.GetHashCode();
      if (tradeCountDigest_ != null) hash ^= TradeCountDigest.GetHashCode();
      if (avgTradePriceDigest_ != null) hash ^= AvgTradePriceDigest.GetHashCode();
      if (sumTradeSizeDigest_ != null) hash ^= SumTradeSizeDigest.GetHashCode();
      if (sumTradeNumberOfOrdersDigest_ != null) hash ^= SumTradeNumberOfOrdersDigest.GetHashCode();
      if (lastTradeSizeDigest_ != null) hash ^= LastTradeSizeDigest.GetHashCode();
      if (lastTradePriceDigest_ != null) hash ^= LastTradePriceDigest.GetHashCode();
      if (lastTradeNumberOfOrdersDigest_ != null) hash ^= LastTradeNumberOfOrdersDigest.GetHashCode();
      if (bidSize0Digest_ != null) hash ^= BidSize0Digest.GetHashCode();
      if (bidPrice0Digest_ != null) hash ^= BidPrice0Digest.GetHashCode();
      if (bidSize1Digest_ != null) hash ^= BidSize1Digest.GetHashCode();
      if (bidPrice1Digest_ != null) hash ^= BidPrice1Digest.GetHashCode();
      if (bidSize2Digest_ != null) hash ^= BidSize2Digest.GetHashCode();
      if (bidPrice2Digest_ != null) hash ^= BidPrice2Digest.GetHashCode();
      if (bidSize3Digest_ != null) hash ^= BidSize3Digest.GetHashCode();
      if (bidPrice3Digest_ != null) hash ^= BidPrice3Digest.GetHashCode();
      if (bidSize4Digest_ != null) hash ^= BidSize4Digest.GetHashCode();
      if (bidPrice4Digest_ != null) hash ^= BidPrice4Digest.GetHashCode();
      if (askSize0Digest_ != null) hash ^= AskSize0Digest.GetHashCode();
      if (askPrice0Digest_ != null) hash ^= AskPrice0Digest.GetHashCode();
      if (askSize1Digest_ != null) hash ^= AskSize1Digest.GetHashCode();
      if (askPrice1Digest_ != null) hash ^= AskPrice1Digest.GetHashCode();
      if (askSize2Digest_ != null) hash ^= AskSize2Digest.GetHashCode();
      if (askPrice2Digest_ != null) hash ^= AskPrice2Digest.GetHashCode();
      if (askSize3Digest_ != null) hash ^= AskSize3Digest.GetHashCode();
      if (askPrice3Digest_ != null) hash ^= AskPrice3Digest.GetHashCode();
      if (askSize4Digest_ != null) hash ^= AskSize4Digest.GetHashCode();
      if (askPrice4Digest_ != null) hash ^= AskPrice4Digest.GetHashCode();
      if (ibidSize0Digest_ != null) hash ^= IbidSize0Digest.GetHashCode();
      if (ibidPrice0Digest_ != null) hash ^= IbidPrice0Digest.GetHashCode();
      if (ibidSize1Digest_ != null) hash ^= IbidSize1Digest.GetHashCode();
      if (ibidPrice1Digest_ != null) hash ^= IbidPrice1Digest.GetHashCode();
      if (iaskSize0Digest_ != null) hash ^= IaskSize0Digest.GetHashCode();
      if (iaskPrice0Digest_ != null) hash ^= IaskPrice0Digest.GetHashCode();
      if (iaskSize1Digest_ != null) hash ^= IaskSize1Digest.GetHashCode();
      if (iaskPrice1Digest_ != null) hash ^= IaskPrice1Digest.GetHashCode();
      if (mboBidOrdcnt0Digest_ != null) hash ^= MboBidOrdcnt0Digest.GetHashCode();
      if (mboBidOrdmax0Digest_ != null) hash ^= MboBidOrdmax0Digest.GetHashCode();
      if (mboBidOrdstd0Digest_ != null) hash ^= MboBidOrdstd0Digest.GetHashCode();
      if (mboBidOrdavg0Digest_ != null) hash ^= MboBidOrdavg0Digest.GetHashCode();
      if (mboAskOrdcnt0Digest_ != null) hash ^= MboAskOrdcnt0Digest.GetHashCode();
      if (mboAskOrdmax0Digest_ != null) hash ^= MboAskOrdmax0Digest.GetHashCode();
      if (mboAskOrdstd0Digest_ != null) hash ^= MboAskOrdstd0Digest.GetHashCode();
      if (mboAskOrdavg0Digest_ != null) hash ^= MboAskOrdavg0Digest.GetHashCode();
      if (priceDigest_ != null) hash ^= PriceDigest.GetHashCode();
      if (PriceTarget != 0) hash ^= PriceTarget.GetHashCode();
      // The lists are XORed in even when empty, with no presence test, because the readonly fields
      // are never null.
      hash ^= rollingP_.GetHashCode();
      hash ^= rollingLtp_.GetHashCode();
      // Unknown fields are hashed only when some were kept, which matches their part in Equals.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      // Renders the message as JSON text through the descriptor for logs and debugging. It is not
      // a wire format, so it is not used in serialization.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Symbol.Length != 0) {
        // 42 is 5*8+2: field 5, length-delimited, one byte because the field number is under 16.
        output.WriteRawTag(42);
        output.WriteString(Symbol);
      }
      if (StreamingKeySecurityKey != 0) {
        // 80 is 10*8+0, a varint field. WriteUInt32 then writes the value as a varint of 1 to 5
        // bytes.
        output.WriteRawTag(80);
        output.WriteUInt32(StreamingKeySecurityKey);
      }
      if (SecurityDesc.Length != 0) {
        // Tag 162 does not fit in seven bits, so it goes out as 162,1: low seven bits 34 plus the
        // continuation bit 128, then 1.
        output.WriteRawTag(162, 1);
        output.WriteString(SecurityDesc);
      }
      if (firstUpdateTime_ != null) {
        // Sub-messages are written as tag, length prefix and body. WriteMessage computes the
        // length from the Timestamp before writing its fields.
        output.WriteRawTag(242, 1);
        output.WriteMessage(FirstUpdateTime);
      }
      if (lastUpdateTime_ != null) {
        output.WriteRawTag(194, 2);
        output.WriteMessage(LastUpdateTime);
      }
      if (NBooks != 0) {
        // 160,6 is the varint for 800 = 100*8+0; trace: 160-128 = 32, and 32 + 6*128 = 800.
        output.WriteRawTag(160, 6);
        output.WriteUInt32(NBooks);
      }
      if (bidSize0Digest_ != null) {
        // From here the bid ladder goes out level by level, size before price, because the field
        // numbers 110, 115, 120 and on alternate that way.
        output.WriteRawTag(242, 6);
        output.WriteMessage(BidSize0Digest);
      }
      if (bidPrice0Digest_ != null) {
        output.WriteRawTag(154, 7);
        output.WriteMessage(BidPrice0Digest);
      }
      if (bidSize1Digest_ != null) {
        output.WriteRawTag(194, 7);
        output.WriteMessage(BidSize1Digest);
      }
      if (bidPrice1Digest_ != null) {
        output.WriteRawTag(234, 7);
        output.WriteMessage(BidPrice1Digest);
      }
      if (bidSize2Digest_ != null) {
        output.WriteRawTag(146, 8);
        output.WriteMessage(BidSize2Digest);
      }
      if (bidPrice2Digest_ != null) {
        output.WriteRawTag(186, 8);
        output.WriteMessage(BidPrice2Digest);
      }
      if (bidSize3Digest_ != null) {
        output.WriteRawTag(226, 8);
        output.WriteMessage(BidSize3Digest);
      }
      if (bidPrice3Digest_ != null) {
        output.WriteRawTag(138, 9);
        output.WriteMessage(BidPrice3Digest);
      }
      if (bidSize4Digest_ != null) {
        output.WriteRawTag(178, 9);
        output.WriteMessage(BidSize4Digest);
      }
      if (bidPrice4Digest_ != null) {
        output.WriteRawTag(218, 9);
        output.WriteMessage(BidPrice4Digest);
      }
      if (askSize0Digest_ != null) {
        output.WriteRawTag(130, 10);
        output.WriteMessage(AskSize0Digest);
      }
      if (askPrice0Digest_ != null) {
        output.WriteRawTag(170, 10);
        output.WriteMessage(AskPrice0Digest);
      }
      if (askSize1Digest_ != null) {
        output.WriteRawTag(210, 10);
        output.WriteMessage(AskSize1Digest);
      }
      if (askPrice1Digest_ != null) {
        output.WriteRawTag(250, 10);
        output.WriteMessage(AskPrice1Digest);
      }
      if (askSize2Digest_ != null) {
        output.WriteRawTag(162, 11);
        output.WriteMessage(AskSize2Digest);
      }
      if (askPrice2Digest_ != null) {
        output.WriteRawTag(202, 11);
        output.WriteMessage(AskPrice2Digest);
      }
      if (askSize3Digest_ != null) {
        output.WriteRawTag(242, 11);
        output.WriteMessage(AskSize3Digest);
      }
      if (askPrice3Digest_ != null) {
        output.WriteRawTag(154, 12);
        output.WriteMessage(AskPrice3Digest);
      }
      if (askSize4Digest_ != null) {
        output.WriteRawTag(194, 12);
        output.WriteMessage(AskSize4Digest);
      }
      if (tradeCountDigest_ != null) {
        // Tag 202,12 decodes to 74 + 12*128 = 1610 = 201*8+2. TradeCountDigest is written here,
        // after AskSize4Digest (200), because WriteTo follows field numbers.
        output.WriteRawTag(202, 12);
        output.WriteMessage(TradeCountDigest);
      }
      if (avgTradePriceDigest_ != null) {
        output.WriteRawTag(210, 12);
        output.WriteMessage(AvgTradePriceDigest);
      }
      if (sumTradeSizeDigest_ != null) {
        output.WriteRawTag(218, 12);
        output.WriteMessage(SumTradeSizeDigest);
      }
      if (sumTradeNumberOfOrdersDigest_ != null) {
        output.WriteRawTag(226, 12);
        output.WriteMessage(SumTradeNumberOfOrdersDigest);
      }
      if (askPrice4Digest_ != null) {
        // AskPrice4Digest (205) comes after the four trade digests numbered 201 to 204. Tag 234,12
        // decodes to 106 + 1536 = 1642.
        output.WriteRawTag(234, 12);
        output.WriteMessage(AskPrice4Digest);
      }
      if (lastTradeSizeDigest_ != null) {
        // The last-trade digests follow at 210, 215 and 220, then the implied levels from 230.
        output.WriteRawTag(146, 13);
        output.WriteMessage(LastTradeSizeDigest);
      }
      if (lastTradePriceDigest_ != null) {
        output.WriteRawTag(186, 13);
        output.WriteMessage(LastTradePriceDigest);
      }
      if (lastTradeNumberOfOrdersDigest_ != null) {
        output.WriteRawTag(226, 13);
        output.WriteMessage(LastTradeNumberOfOrdersDigest);
      }
      if (ibidSize0Digest_ != null) {
        output.WriteRawTag(178, 14);
        output.WriteMessage(IbidSize0Digest);
      }
      if (ibidPrice0Digest_ != null) {
        output.WriteRawTag(218, 14);
        output.WriteMessage(IbidPrice0Digest);
      }
      if (ibidSize1Digest_ != null) {
        output.WriteRawTag(130, 15);
        output.WriteMessage(IbidSize1Digest);
      }
      if (ibidPrice1Digest_ != null) {
        output.WriteRawTag(170, 15);
        output.WriteMessage(IbidPrice1Digest);
      }
      if (iaskSize0Digest_ != null) {
        output.WriteRawTag(210, 15);
        output.WriteMessage(IaskSize0Digest);
      }
      if (iaskPrice0Digest_ != null) {
        output.WriteRawTag(250, 15);
        output.WriteMessage(IaskPrice0Digest);
      }
      if (iaskSize1Digest_ != null) {
        output.WriteRawTag(162, 16);
        output.WriteMessage(IaskSize1Digest);
      }
      if (iaskPrice1Digest_ != null) {
        output.WriteRawTag(202, 16);
        output.WriteMessage(IaskPrice1Digest);
      }
      if (mboBidOrdcnt0Digest_ != null) {
        // Only the cnt and avg Mbo digests (321, 323, 331, 333) are written here. The max and std
        // ones (422 to 433) come later, after PriceDigest and PriceTarget.
        output.WriteRawTag(138, 20);
        output.WriteMessage(MboBidOrdcnt0Digest);
      }
      if (mboBidOrdavg0Digest_ != null) {
        output.WriteRawTag(154, 20);
        output.WriteMessage(MboBidOrdavg0Digest);
      }
      if (mboAskOrdcnt0Digest_ != null) {
        output.WriteRawTag(218, 20);
        output.WriteMessage(MboAskOrdcnt0Digest);
      }
      if (mboAskOrdavg0Digest_ != null) {
        output.WriteRawTag(234, 20);
        output.WriteMessage(MboAskOrdavg0Digest);
      }
      if (priceDigest_ != null) {
        // 130,25 decodes to 2 + 25*128 = 3202 = 400*8+2, the PriceDigest tag.
        output.WriteRawTag(130, 25);
        output.WriteMessage(PriceDigest);
      }
      if (PriceTarget != 0) {
        // 136,25 decodes to 8 + 3200 = 3208 = 401*8+0: the enum travels as a varint.
        output.WriteRawTag(136, 25);
        // The enum is written as its int value, so numbers without a named member still
        // round-trip.
        output.WriteEnum((int) PriceTarget);
      }
      if (mboBidOrdmax0Digest_ != null) {
        // 178,26 decodes to 50 + 3328 = 3378 = 422*8+2, the first of the four Mbo max and std
        // digests, which go out after PriceTarget.
        output.WriteRawTag(178, 26);
        output.WriteMessage(MboBidOrdmax0Digest);
      }
      if (mboBidOrdstd0Digest_ != null) {
        output.WriteRawTag(186, 26);
        output.WriteMessage(MboBidOrdstd0Digest);
      }
      if (mboAskOrdmax0Digest_ != null) {
        output.WriteRawTag(130, 27);
        output.WriteMessage(MboAskOrdmax0Digest);
      }
      if (mboAskOrdstd0Digest_ != null) {
        output.WriteRawTag(138, 27);
        output.WriteMessage(MboAskOrdstd0Digest);
      }
      // Each list element is written as its own tagged, length-prefixed entry through the codec;
      // an empty list writes nothing. Order within the list is kept.
      rollingP_.WriteTo(output, _repeated_rollingP_codec);
      rollingLtp_.WriteTo(output, _repeated_rollingLtp_codec);
      if (_unknownFields != null) {
        // Unknown fields go last, so fields this class could not interpret are written back
        // unchanged after the known ones.
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (Symbol.Length != 0) {
        // ComputeStringSize counts the UTF-8 bytes plus their length prefix, so non-ASCII symbols
        // take more bytes than characters.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Symbol);
      }
      if (StreamingKeySecurityKey != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(StreamingKeySecurityKey);
      }
      if (SecurityDesc.Length != 0) {
        // The 2 is the two tag bytes 162,1 that WriteTo emits for field 20.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(SecurityDesc);
      }
      if (firstUpdateTime_ != null) {
        // ComputeMessageSize includes the sub-message's length prefix as well as its body, so only
        // the tag bytes are added here.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(FirstUpdateTime);
      }
      if (lastUpdateTime_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastUpdateTime);
      }
      if (NBooks != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(NBooks);
      }
      if (tradeCountDigest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TradeCountDigest);
      }
      if (avgTradePriceDigest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AvgTradePriceDigest);
      }
      if (sumTradeSizeDigest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SumTradeSizeDigest);
      }
      if (sumTradeNumberOfOrdersDigest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SumTradeNumberOfOrdersDigest);
      }
      if (lastTradeSizeDigest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastTradeSizeDigest);
      }
      if (lastTradePriceDigest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastTradePriceDigest);
      }
      if (lastTradeNumberOfOrdersDigest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastTradeNumberOfOrdersDigest);
      }
      if (bidSize0Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(BidSize0Digest);
      }
      if (bidPrice0Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(BidPrice0Digest);
      }
      if (bidSize1Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(BidSize1Digest);
      }
      if (bidPrice1Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(BidPrice1Digest);
      }
      if (bidSize2Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(BidSize2Digest);
      }
      if (bidPrice2Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(BidPrice2Digest);
      }
      if (bidSize3Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(BidSize3Digest);
      }
      if (bidPrice3Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(BidPrice3Digest);
      }
      if (bidSize4Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(BidSize4Digest);
      }
      if (bidPrice4Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(BidPrice4Digest);
      }
      if (askSize0Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AskSize0Digest);
      }
      if (askPrice0Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AskPrice0Digest);
      }
      if (askSize1Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AskSize1Digest);
      }
      if (askPrice1Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AskPrice1Digest);
      }
      if (askSize2Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AskSize2Digest);
      }
      if (askPrice2Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AskPrice2Digest);
      }
      if (askSize3Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AskSize3Digest);
      }
      if (askPrice3Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AskPrice3Digest);
      }
      if (askSize4Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AskSize4Digest);
      }
      if (askPrice4Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AskPrice4Digest);
      }
      if (ibidSize0Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IbidSize0Digest);
      }
      if (ibidPrice0Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IbidPrice0Digest);
      }
      if (ibidSize1Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IbidSize1Digest);
      }
      if (ibidPrice1Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IbidPrice1Digest);
      }
      if (iaskSize0Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IaskSize0Digest);
      }
      if (iaskPrice0Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IaskPrice0Digest);
      }
      if (iaskSize1Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IaskSize1Digest);
      }
      if (iaskPrice1Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IaskPrice1Digest);
      }
      if (mboBidOrdcnt0Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MboBidOrdcnt0Digest);
      }
      if (mboBidOrdmax0Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MboBidOrdmax0Digest);
      }
      if (mboBidOrdstd0Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MboBidOrdstd0Digest);
      }
      if (mboBidOrdavg0Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MboBidOrdavg0Digest);
      }
      if (mboAskOrdcnt0Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MboAskOrdcnt0Digest);
      }
      if (mboAskOrdmax0Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MboAskOrdmax0Digest);
      }
      if (mboAskOrdstd0Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MboAskOrdstd0Digest);
      }
      if (mboAskOrdavg0Digest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MboAskOrdavg0Digest);
      }
      if (priceDigest_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PriceDigest);
      }
      if (PriceTarget != 0) {
        // The enum is sized as a varint of its int value, matching WriteEnum in WriteTo. The 2 is
        // the tag bytes 136,25.
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) PriceTarget);
      }
      // The list size covers each element's tag, length prefix and body through the same codec
      // WriteTo uses.
      size += rollingP_.CalculateSize(_repeated_rollingP_codec);
      size += rollingLtp_.CalculateSize(_repeated_rollingLtp_codec);
      if (_unknownFields != null) {
        // Unknown fields add their own encoded size, since WriteTo writes them back.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(MLStats other) {
      if (other == null) {
        return;
      }
      if (other.Symbol.Length != 0) {
        // Going through the setter keeps the non-null check, though other.Symbol is never null.
        Symbol = other.Symbol;
      }
      if (other.StreamingKeySecurityKey != 0) {
        StreamingKeySecurityKey = other.StreamingKeySecurityKey;
      }
      if (other.SecurityDesc.Length != 0) {
        SecurityDesc = other.SecurityDesc;
      }
      if (other.firstUpdateTime_ != null) {
        // An empty Timestamp is created and merged into rather than taking other's reference, so
        // this message never aliases other's sub-message and later changes to either stay
        // separate.
        if (firstUpdateTime_ == null) {
          firstUpdateTime_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        // Merging into an existing Timestamp follows the same rule: other's non-default parts
        // overwrite and its default parts leave this one's as they were.
        FirstUpdateTime.MergeFrom(other.FirstUpdateTime);
      }
      if (other.lastUpdateTime_ != null) {
        if (lastUpdateTime_ == null) {
          lastUpdateTime_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        LastUpdateTime.MergeFrom(other.LastUpdateTime);
      }
      if (other.NBooks != 0) {
        NBooks = other.NBooks;
      }
      if (other.tradeCountDigest_ != null) {
        if (tradeCountDigest_ == null) {
          tradeCountDigest_ = new global::briribex.api.ml.DigestHolder();
        }
        // Goes through the property after the null fill above, so the DigestHolder merge always
        // has a target.
        TradeCountDigest.MergeFrom(other.TradeCountDigest);
      }
      if (other.avgTradePriceDigest_ != null) {
        if (avgTradePriceDigest_ == null) {
          avgTradePriceDigest_ = new global::briribex.api.ml.DigestHolder();
        }
        AvgTradePriceDigest.MergeFrom(other.AvgTradePriceDigest);
      }
      if (other.sumTradeSizeDigest_ != null) {
        if (sumTradeSizeDigest_ == null) {
          sumTradeSizeDigest_ = new global::briribex.api.ml.DigestHolder();
        }
        SumTradeSizeDigest.MergeFrom(other.SumTradeSizeDigest);
      }
      if (other.sumTradeNumberOfOrdersDigest_ != null) {
        if (sumTradeNumberOfOrdersDigest_ == null) {
          sumTradeNumberOfOrdersDigest_ = new global::briribex.api.ml.DigestHolder();
        }
        SumTradeNumberOfOrdersDigest.MergeFrom(other.SumTradeNumberOfOrdersDigest);
      }
      if (other.lastTradeSizeDigest_ != null) {
        if (lastTradeSizeDigest_ == null) {
          lastTradeSizeDigest_ = new global::briribex.api.ml.DigestHolder();
        }
        LastTradeSizeDigest.MergeFrom(other.LastTradeSizeDigest);
      }
      if (other.lastTradePriceDigest_ != null) {
        if (lastTradePriceDigest_ == null) {
          lastTradePriceDigest_ = new global::briribex.api.ml.DigestHolder();
        }
        LastTradePriceDigest.MergeFrom(other.LastTradePriceDigest);
      }
      if (other.lastTradeNumberOfOrdersDigest_ != null) {
        if (lastTradeNumberOfOrdersDigest_ == null) {
          lastTradeNumberOfOrdersDigest_ = new global::briribex.api.ml.DigestHolder();
        }
        LastTradeNumberOfOrdersDigest.MergeFrom(other.LastTradeNumberOfOrdersDigest);
      }
      if (other.bidSize0Digest_ != null) {
        if (bidSize0Digest_ == null) {
          bidSize0Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        BidSize0Digest.MergeFrom(other.BidSize0Digest);
      }
      if (other.bidPrice0Digest_ != null) {
        if (bidPrice0Digest_ == null) {
          bidPrice0Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        BidPrice0Digest.MergeFrom(other.BidPrice0Digest);
      }
      if (other.bidSize1Digest_ != null) {
        if (bidSize1Digest_ == null) {
          bidSize1Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        BidSize1Digest.MergeFrom(other.BidSize1Digest);
      }
      if (other.bidPrice1Digest_ != null) {
        if (bidPrice1Digest_ == null) {
          bidPrice1Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        BidPrice1Digest.MergeFrom(other.BidPrice1Digest);
      }
      if (other.bidSize2Digest_ != null) {
        if (bidSize2Digest_ == null) {
          bidSize2Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        BidSize2Digest.MergeFrom(other.BidSize2Digest);
      }
      if (other.bidPrice2Digest_ != null) {
        if (bidPrice2Digest_ == null) {
          bidPrice2Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        BidPrice2Digest.MergeFrom(other.BidPrice2Digest);
      }
      if (other.bidSize3Digest_ != null) {
        if (bidSize3Digest_ == null) {
          bidSize3Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        BidSize3Digest.MergeFrom(other.BidSize3Digest);
      }
      if (other.bidPrice3Digest_ != null) {
        if (bidPrice3Digest_ == null) {
          bidPrice3Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        BidPrice3Digest.MergeFrom(other.BidPrice3Digest);
      }
      if (other.bidSize4Digest_ != null) {
        if (bidSize4Digest_ == null) {
          bidSize4Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        BidSize4Digest.MergeFrom(other.BidSize4Digest);
      }
      if (other.bidPrice4Digest_ != null) {
        if (bidPrice4Digest_ == null) {
          bidPrice4Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        BidPrice4Digest.MergeFrom(other.BidPrice4Digest);
      }
      if (other.askSize0Digest_ != null) {
        if (askSize0Digest_ == null) {
          askSize0Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        AskSize0Digest.MergeFrom(other.AskSize0Digest);
      }
      if (other.askPrice0Digest_ != null) {
        if (askPrice0Digest_ == null) {
          askPrice0Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        AskPrice0Digest.MergeFrom(other.AskPrice0Digest);
      }
      if (other.askSize1Digest_ != null) {
        if (askSize1Digest_ == null) {
          askSize1Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        AskSize1Digest.MergeFrom(other.AskSize1Digest);
      }
      if (other.askPrice1Digest_ != null) {
        if (askPrice1Digest_ == null) {
          askPrice1Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        AskPrice1Digest.MergeFrom(other.AskPrice1Digest);
      }
      if (other.askSize2Digest_ != null) {
        if (askSize2Digest_ == null) {
          askSize2Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        AskSize2Digest.MergeFrom(other.AskSize2Digest);
      }
      if (other.askPrice2Digest_ != null) {
        if (askPrice2Digest_ == null) {
          askPrice2Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        AskPrice2Digest.MergeFrom(other.AskPrice2Digest);
      }
      if (other.askSize3Digest_ != null) {
        if (askSize3Digest_ == null) {
          askSize3Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        AskSize3Digest.MergeFrom(other.AskSize3Digest);
      }
      if (other.askPrice3Digest_ != null) {
        if (askPrice3Digest_ == null) {
          askPrice3Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        AskPrice3Digest.MergeFrom(other.AskPrice3Digest);
      }
      if (other.askSize4Digest_ != null) {
        if (askSize4Digest_ == null) {
          askSize4Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        AskSize4Digest.MergeFrom(other.AskSize4Digest);
      }
      if (other.askPrice4Digest_ != null) {
        if (askPrice4Digest_ == null) {
          askPrice4Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        AskPrice4Digest.MergeFrom(other.AskPrice4Digest);
      }
      if (other.ibidSize0Digest_ != null) {
        if (ibidSize0Digest_ == null) {
          ibidSize0Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        IbidSize0Digest.MergeFrom(other.IbidSize0Digest);
      }
      if (other.ibidPrice0Digest_ != null) {
        if (ibidPrice0Digest_ == null) {
          ibidPrice0Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        IbidPrice0Digest.MergeFrom(other.IbidPrice0Digest);
      }
      if (other.ibidSize1Digest_ != null) {
        if (ibidSize1Digest_ == null) {
          ibidSize1Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        IbidSize1Digest.MergeFrom(other.IbidSize1Digest);
      }
      if (other.ibidPrice1Digest_ != null) {
        if (ibidPrice1Digest_ == null) {
          ibidPrice1Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        IbidPrice1Digest.MergeFrom(other.IbidPrice1Digest);
      }
      if (other.iaskSize0Digest_ != null) {
        if (iaskSize0Digest_ == null) {
          iaskSize0Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        IaskSize0Digest.MergeFrom(other.IaskSize0Digest);
      }
      if (other.iaskPrice0Digest_ != null) {
        if (iaskPrice0Digest_ == null) {
          iaskPrice0Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        IaskPrice0Digest.MergeFrom(other.IaskPrice0Digest);
      }
      if (other.iaskSize1Digest_ != null) {
        if (iaskSize1Digest_ == null) {
          iaskSize1Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        IaskSize1Digest.MergeFrom(other.IaskSize1Digest);
      }
      if (other.iaskPrice1Digest_ != null) {
        if (iaskPrice1Digest_ == null) {
          iaskPrice1Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        IaskPrice1Digest.MergeFrom(other.IaskPrice1Digest);
      }
      if (other.mboBidOrdcnt0Digest_ != null) {
        if (mboBidOrdcnt0Digest_ == null) {
          mboBidOrdcnt0Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        MboBidOrdcnt0Digest.MergeFrom(other.MboBidOrdcnt0Digest);
      }
      if (other.mboBidOrdmax0Digest_ != null) {
        if (mboBidOrdmax0Digest_ == null) {
          mboBidOrdmax0Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        MboBidOrdmax0Digest.MergeFrom(other.MboBidOrdmax0Digest);
      }
      if (other.mboBidOrdstd0Digest_ != null) {
        if (mboBidOrdstd0Digest_ == null) {
          mboBidOrdstd0Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        MboBidOrdstd0Digest.MergeFrom(other.MboBidOrdstd0Digest);
      }
      if (other.mboBidOrdavg0Digest_ != null) {
        if (mboBidOrdavg0Digest_ == null) {
          mboBidOrdavg0Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        MboBidOrdavg0Digest.MergeFrom(other.MboBidOrdavg0Digest);
      }
      if (other.mboAskOrdcnt0Digest_ != null) {
        if (mboAskOrdcnt0Digest_ == null) {
          mboAskOrdcnt0Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        MboAskOrdcnt0Digest.MergeFrom(other.MboAskOrdcnt0Digest);
      }
      if (other.mboAskOrdmax0Digest_ != null) {
        if (mboAskOrdmax0Digest_ == null) {
          mboAskOrdmax0Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        MboAskOrdmax0Digest.MergeFrom(other.MboAskOrdmax0Digest);
      }
      if (other.mboAskOrdstd0Digest_ != null) {
        if (mboAskOrdstd0Digest_ == null) {
          mboAskOrdstd0Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        MboAskOrdstd0Digest.MergeFrom(other.MboAskOrdstd0Digest);
      }
      if (other.mboAskOrdavg0Digest_ != null) {
        if (mboAskOrdavg0Digest_ == null) {
          mboAskOrdavg0Digest_ = new global::briribex.api.ml.DigestHolder();
        }
        MboAskOrdavg0Digest.MergeFrom(other.MboAskOrdavg0Digest);
      }
      if (other.priceDigest_ != null) {
        // Creates a Digest, not a DigestHolder, since PriceDigest is the one field of that type.
        if (priceDigest_ == null) {
          priceDigest_ = new global::briribex.api.ml.Digest();
        }
        PriceDigest.MergeFrom(other.PriceDigest);
      }
      // Zero, the enum default, in other leaves this PriceTarget unchanged; any other value
      // replaces it.
      if (other.PriceTarget != 0) {
        PriceTarget = other.PriceTarget;
      }
      // Appends other's elements after the existing ones, so list lengths add: 2 entries here and
      // 3 in other give 5. Calling the merge twice with the same other appends its elements twice.
      rollingP_.Add(other.rollingP_);
      rollingLtp_.Add(other.rollingLtp_);
      // Combines the two unknown sets; the result may stay null when both are null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns the decoded varint, so two-byte tags such as 162,1 arrive as 162; each
      // case label is field number times 8 plus wire type.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // The default label is checked only when no case matches, whatever its position. An
            // unmatched tag, including a known field number arriving with an unexpected wire type,
            // is read and kept in _unknownFields so WriteTo can emit it again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 42: {
            // ReadString does not return null, so the setter's null check passes.
            Symbol = input.ReadString();
            break;
          }
          case 80: {
            StreamingKeySecurityKey = input.ReadUInt32();
            break;
          }
          case 162: {
            // 162 is 20*8+2, the decoded form of the bytes 162,1 that WriteTo writes for
            // SecurityDesc.
            SecurityDesc = input.ReadString();
            break;
          }
          case 242: {
            // The sub-message is created only on first sight. A later occurrence of tag 242 in the
            // same stream, or data already present before the read, is merged into rather than
            // replaced.
            if (firstUpdateTime_ == null) {
              firstUpdateTime_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            // ReadMessage reads the length prefix and parses only that many bytes into the
            // existing Timestamp, which then stops at its own end.
            input.ReadMessage(firstUpdateTime_);
            break;
          }
          case 322: {
            if (lastUpdateTime_ == null) {
              lastUpdateTime_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(lastUpdateTime_);
            break;
          }
          case 800: {
            // 800 is 100*8+0. A varint wider than 32 bits is truncated to uint by ReadUInt32.
            NBooks = input.ReadUInt32();
            break;
          }
          case 882: {
            // The DigestHolder cases from here on share one pattern: create on first occurrence,
            // then merge the entry's bytes in. They are listed in ascending tag order, 882 upward.
            if (bidSize0Digest_ == null) {
              bidSize0Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(bidSize0Digest_);
            break;
          }
          case 922: {
            if (bidPrice0Digest_ == null) {
              bidPrice0Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(bidPrice0Digest_);
            break;
          }
          case 962: {
            if (bidSize1Digest_ == null) {
              bidSize1Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(bidSize1Digest_);
            break;
          }
          case 1002: {
            if (bidPrice1Digest_ == null) {
              bidPrice1Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(bidPrice1Digest_);
            break;
          }
          case 1042: {
            if (bidSize2Digest_ == null) {
              bidSize2Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(bidSize2Digest_);
            break;
          }
          case 1082: {
            if (bidPrice2Digest_ == null) {
              bidPrice2Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(bidPrice2Digest_);
            break;
          }
          case 1122: {
            if (bidSize3Digest_ == null) {
              bidSize3Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(bidSize3Digest_);
            break;
          }
          case 1162: {
            if (bidPrice3Digest_ == null) {
              bidPrice3Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(bidPrice3Digest_);
            break;
          }
          case 1202: {
            if (bidSize4Digest_ == null) {
              bidSize4Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(bidSize4Digest_);
            break;
          }
          case 1242: {
            if (bidPrice4Digest_ == null) {
              bidPrice4Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(bidPrice4Digest_);
            break;
          }
          case 1282: {
            if (askSize0Digest_ == null) {
              askSize0Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(askSize0Digest_);
            break;
          }
          case 1322: {
            if (askPrice0Digest_ == null) {
              askPrice0Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(askPrice0Digest_);
            break;
          }
          case 1362: {
            if (askSize1Digest_ == null) {
              askSize1Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(askSize1Digest_);
            break;
          }
          case 1402: {
            if (askPrice1Digest_ == null) {
              askPrice1Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(askPrice1Digest_);
            break;
          }
          case 1442: {
            if (askSize2Digest_ == null) {
              askSize2Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(askSize2Digest_);
            break;
          }
          case 1482: {
            if (askPrice2Digest_ == null) {
              askPrice2Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(askPrice2Digest_);
            break;
          }
          case 1522: {
            if (askSize3Digest_ == null) {
              askSize3Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(askSize3Digest_);
            break;
          }
          case 1562: {
            if (askPrice3Digest_ == null) {
              askPrice3Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(askPrice3Digest_);
            break;
          }
          case 1602: {
            if (askSize4Digest_ == null) {
              askSize4Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(askSize4Digest_);
            break;
          }
          // 1610 is 201*8+2, TradeCountDigest. Its case lies between AskSize4Digest (1602) and
          // AskPrice4Digest (1642) because the cases sort by field number.
          case 1610: {
            if (tradeCountDigest_ == null) {
              tradeCountDigest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(tradeCountDigest_);
            break;
          }
          case 1618: {
            if (avgTradePriceDigest_ == null) {
              avgTradePriceDigest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(avgTradePriceDigest_);
            break;
          }
          case 1626: {
            if (sumTradeSizeDigest_ == null) {
              sumTradeSizeDigest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(sumTradeSizeDigest_);
            break;
          }
          case 1634: {
            if (sumTradeNumberOfOrdersDigest_ == null) {
              sumTradeNumberOfOrdersDigest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(sumTradeNumberOfOrdersDigest_);
            break;
          }
          case 1642: {
            // 1642 is 205*8+2, AskPrice4Digest, which follows the four trade-digest tags.
            if (askPrice4Digest_ == null) {
              askPrice4Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(askPrice4Digest_);
            break;
          }
          case 1682: {
            if (lastTradeSizeDigest_ == null) {
              lastTradeSizeDigest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(lastTradeSizeDigest_);
            break;
          }
          case 1722: {
            if (lastTradePriceDigest_ == null) {
              lastTradePriceDigest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(lastTradePriceDigest_);
            break;
          }
          case 1762: {
            if (lastTradeNumberOfOrdersDigest_ == null) {
              lastTradeNumberOfOrdersDigest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(lastTradeNumberOfOrdersDigest_);
            break;
          }
          case 1842: {
            if (ibidSize0Digest_ == null) {
              ibidSize0Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(ibidSize0Digest_);
            break;
          }
          case 1882: {
            if (ibidPrice0Digest_ == null) {
              ibidPrice0Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(ibidPrice0Digest_);
            break;
          }
          case 1922: {
            if (ibidSize1Digest_ == null) {
              ibidSize1Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(ibidSize1Digest_);
            break;
          }
          case 1962: {
            if (ibidPrice1Digest_ == null) {
              ibidPrice1Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(ibidPrice1Digest_);
            break;
          }
          case 2002: {
            if (iaskSize0Digest_ == null) {
              iaskSize0Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(iaskSize0Digest_);
            break;
          }
          case 2042: {
            if (iaskPrice0Digest_ == null) {
              iaskPrice0Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(iaskPrice0Digest_);
            break;
          }
          case 2082: {
            if (iaskSize1Digest_ == null) {
              iaskSize1Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(iaskSize1Digest_);
            break;
          }
          case 2122: {
            if (iaskPrice1Digest_ == null) {
              iaskPrice1Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(iaskPrice1Digest_);
            break;
          }
          case 2570: {
            // 2570 is 321*8+2. The Mbo cnt and avg cases (2570, 2586, 2650, 2666) come before
            // PriceDigest and the max and std cases, as their field numbers do.
            if (mboBidOrdcnt0Digest_ == null) {
              mboBidOrdcnt0Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(mboBidOrdcnt0Digest_);
            break;
          }
          case 2586: {
            if (mboBidOrdavg0Digest_ == null) {
              mboBidOrdavg0Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(mboBidOrdavg0Digest_);
            break;
          }
          case 2650: {
            if (mboAskOrdcnt0Digest_ == null) {
              mboAskOrdcnt0Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(mboAskOrdcnt0Digest_);
            break;
          }
          case 2666: {
            if (mboAskOrdavg0Digest_ == null) {
              mboAskOrdavg0Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(mboAskOrdavg0Digest_);
            break;
          }
          case 3202: {
            if (priceDigest_ == null) {
              // Tag 3202 (field 400) holds a Digest, not a DigestHolder, so a Digest is created
              // here.
              priceDigest_ = new global::briribex.api.ml.Digest();
            }
            input.ReadMessage(priceDigest_);
            break;
          }
          case 3208: {
            // Assigns the field directly. The cast from the read int does not check for a named
            // member, so unrecognized numbers are kept as enum values and written back unchanged.
            priceTarget_ = (global::briribex.api.ml.MLStatsPriceTarget) input.ReadEnum();
            break;
          }
          case 3378: {
            // 3378 is 422*8+2, MboBidOrdmax0Digest. The four max and std tags 3378, 3386, 3458 and
            // 3466 come after PriceTarget.
            if (mboBidOrdmax0Digest_ == null) {
              mboBidOrdmax0Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(mboBidOrdmax0Digest_);
            break;
          }
          case 3386: {
            if (mboBidOrdstd0Digest_ == null) {
              mboBidOrdstd0Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(mboBidOrdstd0Digest_);
            break;
          }
          case 3458: {
            if (mboAskOrdmax0Digest_ == null) {
              mboAskOrdmax0Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(mboAskOrdmax0Digest_);
            break;
          }
          case 3466: {
            if (mboAskOrdstd0Digest_ == null) {
              mboAskOrdstd0Digest_ = new global::briribex.api.ml.DigestHolder();
            }
            input.ReadMessage(mboAskOrdstd0Digest_);
            break;
          }
          case 4002: {
            // AddEntriesFrom reads the entry under tag 4002 through the codec and appends the
            // parsed WStats. Each occurrence adds elements, and the list is never cleared during a
            // read.
            rollingP_.AddEntriesFrom(input, _repeated_rollingP_codec);
            break;
          }
          case 4082: {
            // Same as above for tag 4082, the rollingLtp entries.
            rollingLtp_.AddEntriesFrom(input, _repeated_rollingLtp_codec);
            break;
          }
        }
      }
    }

    #region Extensions

    /// <summary>
    /// Explicit IImmutableMessage member that returns the same static descriptor as the IMessage
    /// one.
    /// </summary>
    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Each call passes this instance to a new MLStatsImmutable and returns that new object.
    /// Repeated calls give distinct objects.
    /// </summary>
    public global::briribex.api.ml.MLStatsImmutable immutable() {
        return new global::briribex.api.ml.MLStatsImmutable(this);
    }

    #endregion

  }

}
