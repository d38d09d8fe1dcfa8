/*
 * Defines a protobuf message of per-security price, return-moment, trade-flow and volatility
 * figures, and converts it to and from the protobuf binary wire format. Each field is a private
 * backing value behind a property. WriteTo and CalculateSize walk the fields in ascending
 * field-number order and skip any field still at its default. MergeFrom(CodedInputStream)
 * dispatches on each raw tag read from the stream, and MergeFrom(RealizedDistribution) overlays
 * another instance's non-default values. The static Parser starts from a new empty instance and
 * fills it through MergeFrom(CodedInputStream). The copy constructor, Equals, GetHashCode,
 * WriteTo, CalculateSize and both MergeFrom methods each list the same fields, so a field added to
 * one must be added to all of them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.index {

  /// <summary>
  /// Sealed message type that implements the generic protobuf message and deep-clone contracts plus
  /// IImmutableMessage. A field holding its default (zero, empty string, null Timestamp or empty
  /// list) counts as unset: it is not written, hashed or merged.
  /// </summary>
  public sealed class RealizedDistribution : pb::IMessage<RealizedDistribution>, pb::IDeepCloneable<RealizedDistribution>, IImmutableMessage
    {
    /// <summary>
    /// Shared parser whose factory returns a new instance with every field at its default, so
    /// parsing never carries values over from a previous message.
    /// </summary>
    private static readonly pb::MessageParser<RealizedDistribution> _parser = new pb::MessageParser<RealizedDistribution>(() => new RealizedDistribution());
    /// <summary>
    /// Holds fields whose tags match no case in MergeFrom(CodedInputStream). It stays null until
    /// such a field is read, and WriteTo emits it last, so fields outside this schema survive a
    /// read-then-write round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Field numbers are not contiguous (5, 10, 20, 30, ...). Each constant must agree with the raw
    /// tag bytes in WriteTo and the case labels in MergeFrom(CodedInputStream), where tag = field
    /// number × 8 + wire type; for example 5 × 8 + 2 = 42 for this length-delimited string.
    /// </summary>
    public const int SymbolFieldNumber = 5;
    /// <summary>
    /// Starts as the empty string, so the Symbol property never returns null; an empty value is
    /// treated as unset and is not serialized.
    /// </summary>
    private string symbol_ = "";

    /// <summary>
    /// Varint field. Its tag is 10 × 8 + 0 = 80, which fits in one byte, so CalculateSize charges 1
    /// tag byte plus the varint length of the value.
    /// </summary>
    public const int SecurityKeyFieldNumber = 10;
    private uint securityKey_;

    /// <summary>
    /// Its tag is 20 × 8 + 2 = 162. That exceeds 127, so it is written as the two varint bytes 162,
    /// 1 and costs 2 tag bytes in CalculateSize.
    /// </summary>
    public const int SecurityDescFieldNumber = 20;
    private string securityDesc_ = "";

    /// <summary>
    /// Its tag is 30 × 8 + 0 = 240, written as 240, 1: the low seven bits are 112, plus the
    /// continuation bit that makes 240, then 240 / 128 = 1.
    /// </summary>
    public const int NMidsFieldNumber = 30;
    private uint nMids_;

    /// <summary>
    /// Doubles use wire type 1 (fixed 64-bit). Here the tag is 40 × 8 + 1 = 321, written as 193, 2:
    /// 321 mod 128 = 65, plus the continuation bit makes 193, then 321 / 128 = 2. The value itself
    /// always takes exactly 8 bytes.
    /// </summary>
    public const int LastMidFieldNumber = 40;
    private double lastMid_;

    public const int LastRetFieldNumber = 45;
    private double lastRet_;

    public const int OpenFieldNumber = 50;
    private double open_;

    public const int HighFieldNumber = 55;
    private double high_;

    public const int LowFieldNumber = 60;
    private double low_;

    public const int SettleFieldNumber = 70;
    private double settle_;

    /// <summary>
    /// Field number 72 sits between Settle (70) and BootstrapVar (75), so in WriteTo and in the
    /// read switch (tag 577) it comes between them.
    /// </summary>
    public const int BootstrapMeanFieldNumber = 72;
    private double bootstrapMean_;

    public const int BootstrapVarFieldNumber = 75;
    private double bootstrapVar_;

    public const int M1FieldNumber = 80;
    private double m1_;

    public const int M2FieldNumber = 90;
    private double m2_;

    /// <summary>
    /// M20 uses field number 100, between M2 (90) and M3 (110). Write and read order follows field
    /// numbers, not the digits in the names.
    /// </summary>
    public const int M20FieldNumber = 100;
    private double m20_;

    public const int M3FieldNumber = 110;
    private double m3_;

    public const int M4FieldNumber = 120;
    private double m4_;

    public const int DayMeanFieldNumber = 130;
    private double dayMean_;

    public const int DayVarFieldNumber = 140;
    private double dayVar_;

    public const int DayZeroMeanVarFieldNumber = 150;
    private double dayZeroMeanVar_;

    public const int DaySkewFieldNumber = 160;
    private double daySkew_;

    public const int DayKurtFieldNumber = 170;
    private double dayKurt_;

    public const int DecayedMeanFieldNumber = 180;
    private double decayedMean_;

    public const int DecayedZeroMeanVarFieldNumber = 190;
    private double decayedZeroMeanVar_;

    public const int HurstExponentFieldNumber = 200;
    private double hurstExponent_;

    public const int TickFieldNumber = 205;
    private double tick_;

    public const int RosenbaumNFieldNumber = 210;
    private double rosenbaumN_;

    public const int RosenbaumNaFieldNumber = 215;
    private double rosenbaumNa_;

    public const int RosenbaumNcFieldNumber = 220;
    private double rosenbaumNc_;

    public const int EfficientPriceLastFieldNumber = 225;
    private double efficientPriceLast_;

    public const int EfficientPriceLastRetFieldNumber = 230;
    private double efficientPriceLastRet_;

    public const int EfficientPriceVarFieldNumber = 240;
    private double efficientPriceVar_;

    public const int TotalSecondsFieldNumber = 250;
    private double totalSeconds_;

    /// <summary>
    /// The trade size, bid and ask are uint32 varints. A stored 0 cannot be told apart from unset,
    /// and it is never written.
    /// </summary>
    public const int LastTradeSizeFieldNumber = 260;
    private uint lastTradeSize_;

    public const int LastTradeBidFieldNumber = 265;
    private uint lastTradeBid_;

    public const int LastTradeAskFieldNumber = 270;
    private uint lastTradeAsk_;

    public const int LastTradePriceFieldNumber = 275;
    private double lastTradePrice_;

    public const int PrevTradePriceFieldNumber = 280;
    private double prevTradePrice_;

    /// <summary>
    /// Field 282 gives tag 2257, just below LastTradeTime's 2282. The numbering between these
    /// fields is uneven, so both switch labels must be derived from the field numbers rather than
    /// from a fixed step.
    /// </summary>
    public const int PrevTradeJumpFieldNumber = 282;
    private double prevTradeJump_;

    /// <summary>
    /// Message-typed field: null means absent. Presence is tested on this reference, not on a
    /// default value. Tag is 285 × 8 + 2 = 2282.
    /// </summary>
    public const int LastTradeTimeFieldNumber = 285;
    private global::Google.Protobuf.WellKnownTypes.Timestamp lastTradeTime_;

    public const int FirstUpdateTimeFieldNumber = 290;
    private global::Google.Protobuf.WellKnownTypes.Timestamp firstUpdateTime_;

    public const int LastMidUpdateTimeFieldNumber = 300;
    private global::Google.Protobuf.WellKnownTypes.Timestamp lastMidUpdateTime_;

    public const int TradeWindowFieldNumber = 310;
    /// <summary>
    /// The codec carries the full tag 2482 (310 × 8 + 2). Each TradeInfo is therefore written as
    /// its own length-delimited record under field 310 and read back by AddEntriesFrom under the
    /// same tag.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.api.index.TradeInfo> _repeated_tradeWindow_codec
        = pb::FieldCodec.ForMessage(2482, global::briribex.api.index.TradeInfo.Parser);
    /// <summary>
    /// Readonly and created once, so it is never null and TradeWindow needs no setter; callers
    /// change the list in place. An empty list writes nothing.
    /// </summary>
    private readonly pbc::RepeatedField<global::briribex.api.index.TradeInfo> tradeWindow_ = new pbc::RepeatedField<global::briribex.api.index.TradeInfo>();

    public const int NTradesFieldNumber = 315;
    private uint nTrades_;

    public const int NBuysFieldNumber = 320;
    private uint nBuys_;

    public const int NSellsFieldNumber = 330;
    private uint nSells_;

    /// <summary>
    /// Field numbers skip 360, 390 and 450 through 490. A tag for any of those numbers falls to the
    /// default branch when read and ends up in the unknown-field set.
    /// </summary>
    public const int MeanBuyRateFieldNumber = 340;
    private double meanBuyRate_;

    public const int MeanBuySizeFieldNumber = 350;
    private double meanBuySize_;

    public const int MeanSellRateFieldNumber = 370;
    private double meanSellRate_;

    public const int MeanSellSizeFieldNumber = 380;
    private double meanSellSize_;

    public const int CovarCFieldNumber = 400;
    private double covarC_;

    public const int BuySellSizeRhoFieldNumber = 410;
    private double buySellSizeRho_;

    public const int WindowTotalVolumeFieldNumber = 420;
    private double windowTotalVolume_;

    public const int WindowTotalSecondsFieldNumber = 430;
    private double windowTotalSeconds_;

    public const int WindowReturnFieldNumber = 440;
    private double windowReturn_;

    /// <summary>
    /// Field 500 gives tag 4001. That is still below 16384, so the tag takes two bytes (161, 31)
    /// like every other field from 16 upward in this message.
    /// </summary>
    public const int BlackVolDailyEstimateFieldNumber = 500;
    private double blackVolDailyEstimate_;

    public const int EfficientBlackVolDailyEstimateFieldNumber = 510;
    private double efficientBlackVolDailyEstimate_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<RealizedDistribution> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the schema up by position. Index 2 is the third top-level message type in
      // IndexServiceReflection's file descriptor, so reordering the messages there changes which
      // descriptor this returns.
      get { return global::briribex.api.index.IndexServiceReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RealizedDistribution() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RealizedDistribution(RealizedDistribution other) : this() {
      symbol_ = other.symbol_;
      securityKey_ = other.securityKey_;
      securityDesc_ = other.securityDesc_;
      nMids_ = other.nMids_;
      lastMid_ = other.lastMid_;
      lastRet_ = other.lastRet_;
      open_ = other.open_;
      high_ = other.high_;
      low_ = other.low_;
      settle_ = other.settle_;
      bootstrapMean_ = other.bootstrapMean_;
      bootstrapVar_ = other.bootstrapVar_;
      m1_ = other.m1_;
      m2_ = other.m2_;
      m20_ = other.m20_;
      m3_ = other.m3_;
      m4_ = other.m4_;
      dayMean_ = other.dayMean_;
      dayVar_ = other.dayVar_;
      dayZeroMeanVar_ = other.dayZeroMeanVar_;
      daySkew_ = other.daySkew_;
      dayKurt_ = other.dayKurt_;
      decayedMean_ = other.decayedMean_;
      decayedZeroMeanVar_ = other.decayedZeroMeanVar_;
      hurstExponent_ = other.hurstExponent_;
      tick_ = other.tick_;
      rosenbaumN_ = other.rosenbaumN_;
      rosenbaumNa_ = other.rosenbaumNa_;
      rosenbaumNc_ = other.rosenbaumNc_;
      efficientPriceLast_ = other.efficientPriceLast_;
      efficientPriceLastRet_ = other.efficientPriceLastRet_;
      efficientPriceVar_ = other.efficientPriceVar_;
      totalSeconds_ = other.totalSeconds_;
      lastTradeSize_ = other.lastTradeSize_;
      lastTradeBid_ = other.lastTradeBid_;
      lastTradeAsk_ = other.lastTradeAsk_;
      lastTradePrice_ = other.lastTradePrice_;
      prevTradePrice_ = other.prevTradePrice_;
      prevTradeJump_ = other.prevTradeJump_;

      // A null Timestamp stays null, which keeps it absent in the copy; a present one is cloned
      // rather than shared.
      lastTradeTime_ = other.lastTradeTime_ != null ? other.lastTradeTime_.Clone() : null;
      firstUpdateTime_ = other.firstUpdateTime_ != null ? other.firstUpdateTime_.Clone() : null;
      lastMidUpdateTime_ = other.lastMidUpdateTime_ != null ? other.lastMidUpdateTime_.Clone() : null;
      // RepeatedField.Clone gives the copy its own list. The field is readonly, but assigning it
      // here is allowed because this is a constructor.
      tradeWindow_ = other.tradeWindow_.Clone();
      nTrades_ = other.nTrades_;
      nBuys_ = other.nBuys_;
      nSells_ = other.nSells_;
      meanBuyRate_ = other.meanBuyRate_;
      meanBuySize_ = other.meanBuySize_;
      meanSellRate_ = other.meanSellRate_;
      meanSellSize_ = other.meanSellSize_;
      covarC_ = other.covarC_;
      buySellSizeRho_ = other.buySellSizeRho_;
      windowTotalVolume_ = other.windowTotalVolume_;
      windowTotalSeconds_ = other.windowTotalSeconds_;
      windowReturn_ = other.windowReturn_;
      blackVolDailyEstimate_ = other.blackVolDailyEstimate_;
      efficientBlackVolDailyEstimate_ = other.efficientBlackVolDailyEstimate_;
      // Unknown fields carry over to the copy, so a cloned message writes the same extra fields as
      // its source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RealizedDistribution Clone() {
      return new RealizedDistribution(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Symbol {
      get { return symbol_ ?? ""; }
      set {
        symbol_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint SecurityKey {
      get { return securityKey_; }
      set {
        securityKey_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SecurityDesc {
      get { return securityDesc_ ?? ""; }
      set {
        securityDesc_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint NMids {
      get { return nMids_; }
      set {
        nMids_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double LastMid {
      get { return lastMid_; }
      set {
        lastMid_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double LastRet {
      get { return lastRet_; }
      set {
        lastRet_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double Open {
      get { return open_; }
      set {
        open_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double High {
      get { return high_; }
      set {
        high_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double Low {
      get { return low_; }
      set {
        low_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double Settle {
      get { return settle_; }
      set {
        settle_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double BootstrapMean {
      get { return bootstrapMean_; }
      set {
        bootstrapMean_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double BootstrapVar {
      get { return bootstrapVar_; }
      set {
        bootstrapVar_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double M1 {
      get { return m1_; }
      set {
        m1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double M2 {
      get { return m2_; }
      set {
        m2_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double M20 {
      get { return m20_; }
      set {
        m20_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double M3 {
      get { return m3_; }
      set {
        m3_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double M4 {
      get { return m4_; }
      set {
        m4_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double DayMean {
      get { return dayMean_; }
      set {
        dayMean_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double DayVar {
      get { return dayVar_; }
      set {
        dayVar_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double DayZeroMeanVar {
      get { return dayZeroMeanVar_; }
      set {
        dayZeroMeanVar_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double DaySkew {
      get { return daySkew_; }
      set {
        daySkew_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double DayKurt {
      get { return dayKurt_; }
      set {
        dayKurt_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double DecayedMean {
      get { return decayedMean_; }
      set {
        decayedMean_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double DecayedZeroMeanVar {
      get { return decayedZeroMeanVar_; }
      set {
        decayedZeroMeanVar_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double HurstExponent {
      get { return hurstExponent_; }
      set {
        hurstExponent_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double Tick {
      get { return tick_; }
      set {
        tick_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double RosenbaumN {
      get { return rosenbaumN_; }
      set {
        rosenbaumN_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double RosenbaumNa {
      get { return rosenbaumNa_; }
      set {
        rosenbaumNa_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double RosenbaumNc {
      get { return rosenbaumNc_; }
      set {
        rosenbaumNc_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double EfficientPriceLast {
      get { return efficientPriceLast_; }
      set {
        efficientPriceLast_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double EfficientPriceLastRet {
      get { return efficientPriceLastRet_; }
      set {
        efficientPriceLastRet_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double EfficientPriceVar {
      get { return efficientPriceVar_; }
      set {
        efficientPriceVar_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double TotalSeconds {
      get { return totalSeconds_; }
      set {
        totalSeconds_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint LastTradeSize {
      get { return lastTradeSize_; }
      set {
        lastTradeSize_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint LastTradeBid {
      get { return lastTradeBid_; }
      set {
        lastTradeBid_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint LastTradeAsk {
      get { return lastTradeAsk_; }
      set {
        lastTradeAsk_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double LastTradePrice {
      get { return lastTradePrice_; }
      set {
        lastTradePrice_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double PrevTradePrice {
      get { return prevTradePrice_; }
      set {
        prevTradePrice_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double PrevTradeJump {
      get { return prevTradeJump_; }
      set {
        prevTradeJump_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.WellKnownTypes.Timestamp LastTradeTime {
      get { return lastTradeTime_; }
      set {
        lastTradeTime_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.WellKnownTypes.Timestamp FirstUpdateTime {
      get { return firstUpdateTime_; }
      set {
        firstUpdateTime_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.WellKnownTypes.Timestamp LastMidUpdateTime {
      get { return lastMidUpdateTime_; }
      set {
        lastMidUpdateTime_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::briribex.api.index.TradeInfo> TradeWindow {
      get { return tradeWindow_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint NTrades {
      get { return nTrades_; }
      set {
        nTrades_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint NBuys {
      get { return nBuys_; }
      set {
        nBuys_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint NSells {
      get { return nSells_; }
      set {
        nSells_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double MeanBuyRate {
      get { return meanBuyRate_; }
      set {
        meanBuyRate_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double MeanBuySize {
      get { return meanBuySize_; }
      set {
        meanBuySize_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double MeanSellRate {
      get { return meanSellRate_; }
      set {
        meanSellRate_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double MeanSellSize {
      get { return meanSellSize_; }
      set {
        meanSellSize_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double CovarC {
      get { return covarC_; }
      set {
        covarC_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double BuySellSizeRho {
      get { return buySellSizeRho_; }
      set {
        buySellSizeRho_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double WindowTotalVolume {
      get { return windowTotalVolume_; }
      set {
        windowTotalVolume_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double WindowTotalSeconds {
      get { return windowTotalSeconds_; }
      set {
        windowTotalSeconds_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double WindowReturn {
      get { return windowReturn_; }
      set {
        windowReturn_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double BlackVolDailyEstimate {
      get { return blackVolDailyEstimate_; }
      set {
        blackVolDailyEstimate_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double EfficientBlackVolDailyEstimate {
      get { return efficientBlackVolDailyEstimate_; }
      set {
        efficientBlackVolDailyEstimate_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as RealizedDistribution);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(RealizedDistribution other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String != is an ordinal comparison, so "abc" and "ABC" differ, and so do differently
      // normalized forms of the same text.
      if (Symbol != other.Symbol) return false;
      if (SecurityKey != other.SecurityKey) return false;
      if (SecurityDesc != other.SecurityDesc) return false;
      if (NMids != other.NMids) return false;
      // Bitwise comparison means two NaNs with the same bit pattern are equal, while 0.0 and -0.0
      // differ; both results are the opposite of the == operator.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(LastMid, other.LastMid)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(LastRet, other.LastRet)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Open, other.Open)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(High, other.High)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Low, other.Low)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Settle, other.Settle)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(BootstrapMean, other.BootstrapMean)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(BootstrapVar, other.BootstrapVar)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(M1, other.M1)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(M2, other.M2)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(M20, other.M20)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(M3, other.M3)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(M4, other.M4)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(DayMean, other.DayMean)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(DayVar, other.DayVar)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(DayZeroMeanVar, other.DayZeroMeanVar)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(DaySkew, other.DaySkew)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(DayKurt, other.DayKurt)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(DecayedMean, other.DecayedMean)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(DecayedZeroMeanVar, other.DecayedZeroMeanVar)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(HurstExponent, other.HurstExponent)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Tick, other.Tick)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(RosenbaumN, other.RosenbaumN)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(RosenbaumNa, other.RosenbaumNa)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(RosenbaumNc, other.RosenbaumNc)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(EfficientPriceLast, other.EfficientPriceLast)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(EfficientPriceLastRet, other.EfficientPriceLastRet)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(EfficientPriceVar, other.EfficientPriceVar)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(TotalSeconds, other.TotalSeconds)) return false;
      if (LastTradeSize != other.LastTradeSize) return false;
      if (LastTradeBid != other.LastTradeBid) return false;
      if (LastTradeAsk != other.LastTradeAsk) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(LastTradePrice, other.LastTradePrice)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(PrevTradePrice, other.PrevTradePrice)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(PrevTradeJump, other.PrevTradeJump)) return false;

      // object.Equals treats two nulls as equal and null against a present Timestamp as different;
      // it calls Timestamp.Equals only when both are present.
      if (!object.Equals(LastTradeTime, other.LastTradeTime)) return false;
      if (!object.Equals(FirstUpdateTime, other.FirstUpdateTime)) return false;
      if (!object.Equals(LastMidUpdateTime, other.LastMidUpdateTime)) return false;
      // RepeatedField equality needs the same count and equal elements at each position, so the
      // same trades in a different order make the messages unequal.
      if(!tradeWindow_.Equals(other.tradeWindow_)) return false;
      if (NTrades != other.NTrades) return false;
      if (NBuys != other.NBuys) return false;
      if (NSells != other.NSells) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(MeanBuyRate, other.MeanBuyRate)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(MeanBuySize, other.MeanBuySize)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(MeanSellRate, other.MeanSellRate)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(MeanSellSize, other.MeanSellSize)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(CovarC, other.CovarC)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(BuySellSizeRho, other.BuySellSizeRho)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(WindowTotalVolume, other.WindowTotalVolume)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(WindowTotalSeconds, other.WindowTotalSeconds)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(WindowReturn, other.WindowReturn)) return false;

      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(BlackVolDailyEstimate, other.BlackVolDailyEstimate)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(EfficientBlackVolDailyEstimate, other.EfficientBlackVolDailyEstimate)) return false;
      // This is the static object.Equals. Two null unknown-field sets match, and a set present on
      // only one side makes the messages unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Length is checked instead of null because the Symbol getter never returns null.
      if (Symbol.Length != 0) hash ^= Symbol.GetHashCode();
      if (SecurityKey != 0) hash ^= SecurityKey.GetHashCode();
      if (SecurityDesc.Length != 0) hash ^= SecurityDesc.GetHashCode();
      if (NMids != 0) hash ^= NMids.GetHashCode();
      // Uses the bitwise comparer's hash to match Equals. -0.0 passes the != 0D test as equal to
      // zero, so it is skipped. That is allowed, because values that compare unequal may share a
      // hash.
      if (LastMid != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(LastMid);
      if (LastRet != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(LastRet);
      if (Open != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Open);
      if (High != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(High);
      if (Low != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Low);
      if (Settle != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Settle);
      if (BootstrapMean != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(BootstrapMean);
      if (BootstrapVar != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(BootstrapVar);
      if (M1 != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(M1);
      if (M2 != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(M2);
      if (M20 != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(M20);
      if (M3 != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(M3);
      if (M4 != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(M4);
      if (DayMean != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(DayMean);
      if (DayVar != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(DayVar);
      if (DayZeroMeanVar != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(DayZeroMeanVar);
      if (DaySkew != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(DaySkew);
      if (DayKurt != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(DayKurt);
      if (DecayedMean != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(DecayedMean);
      if (DecayedZeroMeanVar != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(DecayedZeroMeanVar);
      if (HurstExponent != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(HurstExponent);
      if (Tick != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Tick);
      if (RosenbaumN != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(RosenbaumN);
      if (RosenbaumNa != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(RosenbaumNa);
      if (RosenbaumNc != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(RosenbaumNc);
      if (EfficientPriceLast != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(EfficientPriceLast);
      if (EfficientPriceLastRet != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(EfficientPriceLastRet);
      if (EfficientPriceVar != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(EfficientPriceVar);
      if (TotalSeconds != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(TotalSeconds);
      if (LastTradeSize != 0) hash ^= LastTradeSize.GetHashCode();
      if (LastTradeBid != 0) hash ^= LastTradeBid.GetHashCode();
      if (LastTradeAsk != 0) hash ^= LastTradeAsk.GetHashCode();
      if (LastTradePrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(LastTradePrice);
      if (PrevTradePrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(PrevTradePrice);
      if (PrevTradeJump != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(PrevTradeJump);

      // Tests the backing field for null; the property would return the same reference, so the
      // call on it cannot hit null.
      if (lastTradeTime_ != null) hash ^= LastTradeTime.GetHashCode();
      if (firstUpdateTime_ != null) hash ^= FirstUpdateTime.GetHashCode();
      if (lastMidUpdateTime_ != null) hash ^= LastMidUpdateTime.GetHashCode();
      // The list hash is folded in with no emptiness test, and it changes whenever elements are
      // added, removed or reordered.
      hash ^= tradeWindow_.GetHashCode();
      if (NTrades != 0) hash ^= NTrades.GetHashCode();
      if (NBuys != 0) hash ^= NBuys.GetHashCode();
      if (NSells != 0) hash ^= NSells.GetHashCode();
      if (MeanBuyRate != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(MeanBuyRate);
      if (MeanBuySize != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(MeanBuySize);
      if (MeanSellRate != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(MeanSellRate);
      if (MeanSellSize != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(MeanSellSize);
      if (CovarC != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(CovarC);
      if (BuySellSizeRho != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(BuySellSizeRho);
      if (WindowTotalVolume != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(WindowTotalVolume);
      if (WindowTotalSeconds != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(WindowTotalSeconds);
      if (WindowReturn != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(WindowReturn);

      if (BlackVolDailyEstimate != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(BlackVolDailyEstimate);
      if (EfficientBlackVolDailyEstimate != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(EfficientBlackVolDailyEstimate);
      // Unknown fields count toward the hash only when at least one was read or merged in.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the diagnostic JSON form from JsonFormatter.ToDiagnosticString, which gives a
      // readable dump of the field values.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Symbol.Length != 0) {
        // 42 = 5 × 8 + 2 (length-delimited). WriteString then writes the UTF-8 byte count as a
        // varint, followed by the bytes.
        output.WriteRawTag(42);
        output.WriteString(Symbol);
      }
      if (SecurityKey != 0) {
        // 80 = 10 × 8 + 0. A varint tag under 128 is a single byte, and WriteUInt32 then uses 1 to
        // 5 bytes depending on the value's size.
        output.WriteRawTag(80);
        output.WriteUInt32(SecurityKey);
      }
      if (SecurityDesc.Length != 0) {
        output.WriteRawTag(162, 1);
        output.WriteString(SecurityDesc);
      }
      if (NMids != 0) {
        output.WriteRawTag(240, 1);
        output.WriteUInt32(NMids);
      }
      if (LastMid != 0D) {
        output.WriteRawTag(193, 2);
        output.WriteDouble(LastMid);
      }
      if (LastRet != 0D) {
        output.WriteRawTag(233, 2);
        output.WriteDouble(LastRet);
      }
      if (Open != 0D) {
        output.WriteRawTag(145, 3);
        output.WriteDouble(Open);
      }
      if (High != 0D) {
        output.WriteRawTag(185, 3);
        output.WriteDouble(High);
      }
      if (Low != 0D) {
        output.WriteRawTag(225, 3);
        output.WriteDouble(Low);
      }
      if (Settle != 0D) {
        output.WriteRawTag(177, 4);
        output.WriteDouble(Settle);
      }
      if (BootstrapMean != 0D) {
        output.WriteRawTag(193, 4);
        output.WriteDouble(BootstrapMean);
      }
      if (BootstrapVar != 0D) {
        output.WriteRawTag(217, 4);
        output.WriteDouble(BootstrapVar);
      }
      if (M1 != 0D) {
        output.WriteRawTag(129, 5);
        output.WriteDouble(M1);
      }
      if (M2 != 0D) {
        output.WriteRawTag(209, 5);
        output.WriteDouble(M2);
      }
      if (M20 != 0D) {
        output.WriteRawTag(161, 6);
        output.WriteDouble(M20);
      }
      if (M3 != 0D) {
        output.WriteRawTag(241, 6);
        output.WriteDouble(M3);
      }
      if (M4 != 0D) {
        output.WriteRawTag(193, 7);
        output.WriteDouble(M4);
      }
      if (DayMean != 0D) {
        output.WriteRawTag(145, 8);
        output.WriteDouble(DayMean);
      }
      if (DayVar != 0D) {
        output.WriteRawTag(225, 8);
        output.WriteDouble(DayVar);
      }
      if (DayZeroMeanVar != 0D) {
        output.WriteRawTag(177, 9);
        output.WriteDouble(DayZeroMeanVar);
      }
      if (DaySkew != 0D) {
        output.WriteRawTag(129, 10);
        output.WriteDouble(DaySkew);
      }
      if (DayKurt != 0D) {
        output.WriteRawTag(209, 10);
        output.WriteDouble(DayKurt);
      }
      if (DecayedMean != 0D) {
        output.WriteRawTag(161, 11);
        output.WriteDouble(DecayedMean);
      }
      if (DecayedZeroMeanVar != 0D) {
        output.WriteRawTag(241, 11);
        output.WriteDouble(DecayedZeroMeanVar);
      }
      if (HurstExponent != 0D) {
        output.WriteRawTag(193, 12);
        output.WriteDouble(HurstExponent);
      }
      if (Tick != 0D) {
        output.WriteRawTag(233, 12);
        output.WriteDouble(Tick);
      }
      if (RosenbaumN != 0D) {
        output.WriteRawTag(145, 13);
        output.WriteDouble(RosenbaumN);
      }
      if (RosenbaumNa != 0D) {
        output.WriteRawTag(185, 13);
        output.WriteDouble(RosenbaumNa);
      }
      if (RosenbaumNc != 0D) {
        output.WriteRawTag(225, 13);
        output.WriteDouble(RosenbaumNc);
      }
      if (EfficientPriceLast != 0D) {
        output.WriteRawTag(137, 14);
        output.WriteDouble(EfficientPriceLast);
      }
      if (EfficientPriceLastRet != 0D) {
        output.WriteRawTag(177, 14);
        output.WriteDouble(EfficientPriceLastRet);
      }
      if (EfficientPriceVar != 0D) {
        output.WriteRawTag(129, 15);
        output.WriteDouble(EfficientPriceVar);
      }
      if (TotalSeconds != 0D) {
        output.WriteRawTag(209, 15);
        output.WriteDouble(TotalSeconds);
      }
      if (LastTradeSize != 0) {
        // uint fields use wire type 0: 260 × 8 = 2080, written as 160, 16 (2080 mod 128 = 32, plus
        // the continuation bit makes 160, then 2080 / 128 = 16).
        output.WriteRawTag(160, 16);
        output.WriteUInt32(LastTradeSize);
      }
      if (LastTradeBid != 0) {
        output.WriteRawTag(200, 16);
        output.WriteUInt32(LastTradeBid);
      }
      if (LastTradeAsk != 0) {
        output.WriteRawTag(240, 16);
        output.WriteUInt32(LastTradeAsk);
      }
      if (LastTradePrice != 0D) {
        output.WriteRawTag(153, 17);
        output.WriteDouble(LastTradePrice);
      }
      if (PrevTradePrice != 0D) {
        output.WriteRawTag(193, 17);
        output.WriteDouble(PrevTradePrice);
      }
      if (PrevTradeJump != 0D) {
        output.WriteRawTag(209, 17);
        output.WriteDouble(PrevTradeJump);
      }

      if (lastTradeTime_ != null) {
        // Tag 2282 is written as 234, 17, then WriteMessage writes the Timestamp's length and
        // body. Presence, not value, decides the write, so a present Timestamp with zero seconds
        // and nanos is still written as an empty message.
        output.WriteRawTag(234, 17);
        output.WriteMessage(LastTradeTime);
      }
      if (firstUpdateTime_ != null) {
        output.WriteRawTag(146, 18);
        output.WriteMessage(FirstUpdateTime);
      }
      if (lastMidUpdateTime_ != null) {
        output.WriteRawTag(226, 18);
        output.WriteMessage(LastMidUpdateTime);
      }
      // Writes one tag-plus-message record per TradeInfo using the codec's tag, and nothing for an
      // empty list. It sits between fields 300 and 315, which keeps the output in field order.
      tradeWindow_.WriteTo(output, _repeated_tradeWindow_codec);
      if (NTrades != 0) {
        output.WriteRawTag(216, 19);
        output.WriteUInt32(NTrades);
      }
      if (NBuys != 0) {
        // 320 × 8 = 2560 is an exact multiple of 128, so the low seven bits are 0 and the first
        // byte is just the continuation bit (128), followed by 20.
        output.WriteRawTag(128, 20);
        output.WriteUInt32(NBuys);
      }
      if (NSells != 0) {
        output.WriteRawTag(208, 20);
        output.WriteUInt32(NSells);
      }
      if (MeanBuyRate != 0D) {
        output.WriteRawTag(161, 21);
        output.WriteDouble(MeanBuyRate);
      }
      if (MeanBuySize != 0D) {
        output.WriteRawTag(241, 21);
        output.WriteDouble(MeanBuySize);
      }
      if (MeanSellRate != 0D) {
        output.WriteRawTag(145, 23);
        output.WriteDouble(MeanSellRate);
      }
      if (MeanSellSize != 0D) {
        output.WriteRawTag(225, 23);
        output.WriteDouble(MeanSellSize);
      }
      if (CovarC != 0D) {
        output.WriteRawTag(129, 25);
        output.WriteDouble(CovarC);
      }
      if (BuySellSizeRho != 0D) {
        output.WriteRawTag(209, 25);
        output.WriteDouble(BuySellSizeRho);
      }
      if (WindowTotalVolume != 0D) {
        output.WriteRawTag(161, 26);
        output.WriteDouble(WindowTotalVolume);
      }
      if (WindowTotalSeconds != 0D) {
        output.WriteRawTag(241, 26);
        output.WriteDouble(WindowTotalSeconds);
      }
      if (WindowReturn != 0D) {
        output.WriteRawTag(193, 27);
        output.WriteDouble(WindowReturn);
      }

      if (BlackVolDailyEstimate != 0D) {
        output.WriteRawTag(161, 31);
        output.WriteDouble(BlackVolDailyEstimate);
      }
      if (EfficientBlackVolDailyEstimate != 0D) {
        output.WriteRawTag(241, 31);
        output.WriteDouble(EfficientBlackVolDailyEstimate);
      }
      // Appends the unknown fields unchanged after the known ones, so their original tags and
      // values reach the next reader.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Symbol.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Symbol);
      }
      if (SecurityKey != 0) {
        // ComputeUInt32Size gives the varint length of the value: 1 byte below 128, up to 5 bytes
        // for the largest uint.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(SecurityKey);
      }
      if (SecurityDesc.Length != 0) {
        // The 2 is the two tag bytes for 162. ComputeStringSize adds the length prefix and the
        // UTF-8 byte count, not the character count.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(SecurityDesc);
      }
      if (NMids != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(NMids);
      }
      if (LastMid != 0D) {
        // A double costs its 2 tag bytes plus a fixed 8 value bytes, whatever its magnitude.
        size += 2 + 8;
      }
      if (LastRet != 0D) {
        size += 2 + 8;
      }
      if (Open != 0D) {
        size += 2 + 8;
      }
      if (High != 0D) {
        size += 2 + 8;
      }
      if (Low != 0D) {
        size += 2 + 8;
      }
      if (Settle != 0D) {
        size += 2 + 8;
      }
      if (BootstrapMean != 0D) {
        size += 2 + 8;
      }
      if (BootstrapVar != 0D) {
        size += 2 + 8;
      }
      if (M1 != 0D) {
        size += 2 + 8;
      }
      if (M2 != 0D) {
        size += 2 + 8;
      }
      if (M20 != 0D) {
        size += 2 + 8;
      }
      if (M3 != 0D) {
        size += 2 + 8;
      }
      if (M4 != 0D) {
        size += 2 + 8;
      }
      if (DayMean != 0D) {
        size += 2 + 8;
      }
      if (DayVar != 0D) {
        size += 2 + 8;
      }
      if (DayZeroMeanVar != 0D) {
        size += 2 + 8;
      }
      if (DaySkew != 0D) {
        size += 2 + 8;
      }
      if (DayKurt != 0D) {
        size += 2 + 8;
      }
      if (DecayedMean != 0D) {
        size += 2 + 8;
      }
      if (DecayedZeroMeanVar != 0D) {
        size += 2 + 8;
      }
      if (HurstExponent != 0D) {
        size += 2 + 8;
      }
      if (Tick != 0D) {
        size += 2 + 8;
      }
      if (RosenbaumN != 0D) {
        size += 2 + 8;
      }
      if (RosenbaumNa != 0D) {
        size += 2 + 8;
      }
      if (RosenbaumNc != 0D) {
        size += 2 + 8;
      }
      if (EfficientPriceLast != 0D) {
        size += 2 + 8;
      }
      if (EfficientPriceLastRet != 0D) {
        size += 2 + 8;
      }
      if (EfficientPriceVar != 0D) {
        size += 2 + 8;
      }
      if (TotalSeconds != 0D) {
        size += 2 + 8;
      }
      if (LastTradeSize != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(LastTradeSize);
      }
      if (LastTradeBid != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(LastTradeBid);
      }
      if (LastTradeAsk != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(LastTradeAsk);
      }
      if (LastTradePrice != 0D) {
        size += 2 + 8;
      }
      if (PrevTradePrice != 0D) {
        size += 2 + 8;
      }
      if (PrevTradeJump != 0D) {
        size += 2 + 8;
      }

      if (lastTradeTime_ != null) {
        // ComputeMessageSize includes the Timestamp's length prefix as well as its body; the 2
        // covers the tag 2282.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastTradeTime);
      }
      if (firstUpdateTime_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(FirstUpdateTime);
      }
      if (lastMidUpdateTime_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastMidUpdateTime);
      }
      // Adds the tag and length-prefixed size of each element, using the same codec as WriteTo so
      // the two agree.
      size += tradeWindow_.CalculateSize(_repeated_tradeWindow_codec);
      if (NTrades != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(NTrades);
      }
      if (NBuys != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(NBuys);
      }
      if (NSells != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(NSells);
      }
      if (MeanBuyRate != 0D) {
        size += 2 + 8;
      }
      if (MeanBuySize != 0D) {
        size += 2 + 8;
      }
      if (MeanSellRate != 0D) {
        size += 2 + 8;
      }
      if (MeanSellSize != 0D) {
        size += 2 + 8;
      }
      if (CovarC != 0D) {
        size += 2 + 8;
      }
      if (BuySellSizeRho != 0D) {
        size += 2 + 8;
      }
      if (WindowTotalVolume != 0D) {
        size += 2 + 8;
      }
      if (WindowTotalSeconds != 0D) {
        size += 2 + 8;
      }
      if (WindowReturn != 0D) {
        size += 2 + 8;
      }

      if (BlackVolDailyEstimate != 0D) {
        size += 2 + 8;
      }
      if (EfficientBlackVolDailyEstimate != 0D) {
        size += 2 + 8;
      }
      if (_unknownFields != null) {
        // Unknown fields add their own encoded size, including their original tags.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(RealizedDistribution other) {
      if (other == null) {
        return;
      }
      if (other.Symbol.Length != 0) {
        // Goes through the property setter. other.Symbol is never null because its getter
        // coalesces, so the not-null check passes.
        Symbol = other.Symbol;
      }
      if (other.SecurityKey != 0) {
        // Example: this has SecurityKey 7 and other has 0; the test fails, so 7 stays. If other
        // has 9, the result is 9.
        SecurityKey = other.SecurityKey;
      }
      if (other.SecurityDesc.Length != 0) {
        SecurityDesc = other.SecurityDesc;
      }
      if (other.NMids != 0) {
        NMids = other.NMids;
      }
      if (other.LastMid != 0D) {
        LastMid = other.LastMid;
      }
      if (other.LastRet != 0D) {
        LastRet = other.LastRet;
      }
      if (other.Open != 0D) {
        Open = other.Open;
      }
      if (other.High != 0D) {
        High = other.High;
      }
      if (other.Low != 0D) {
        Low = other.Low;
      }
      if (other.Settle != 0D) {
        Settle = other.Settle;
      }
      if (other.BootstrapMean != 0D) {
        BootstrapMean = other.BootstrapMean;
      }
      if (other.BootstrapVar != 0D) {
        BootstrapVar = other.BootstrapVar;
      }
      if (other.M1 != 0D) {
        M1 = other.M1;
      }
      if (other.M2 != 0D) {
        M2 = other.M2;
      }
      if (other.M20 != 0D) {
        M20 = other.M20;
      }
      if (other.M3 != 0D) {
        M3 = other.M3;
      }
      if (other.M4 != 0D) {
        M4 = other.M4;
      }
      if (other.DayMean != 0D) {
        DayMean = other.DayMean;
      }
      if (other.DayVar != 0D) {
        DayVar = other.DayVar;
      }
      if (other.DayZeroMeanVar != 0D) {
        DayZeroMeanVar = other.DayZeroMeanVar;
      }
      if (other.DaySkew != 0D) {
        DaySkew = other.DaySkew;
      }
      if (other.DayKurt != 0D) {
        DayKurt = other.DayKurt;
      }
      if (other.DecayedMean != 0D) {
        DecayedMean = other.DecayedMean;
      }
      if (other.DecayedZeroMeanVar != 0D) {
        DecayedZeroMeanVar = other.DecayedZeroMeanVar;
      }
      if (other.HurstExponent != 0D) {
        HurstExponent = other.HurstExponent;
      }
      if (other.Tick != 0D) {
        Tick = other.Tick;
      }
      if (other.RosenbaumN != 0D) {
        RosenbaumN = other.RosenbaumN;
      }
      if (other.RosenbaumNa != 0D) {
        RosenbaumNa = other.RosenbaumNa;
      }
      if (other.RosenbaumNc != 0D) {
        RosenbaumNc = other.RosenbaumNc;
      }
      if (other.EfficientPriceLast != 0D) {
        EfficientPriceLast = other.EfficientPriceLast;
      }
      if (other.EfficientPriceLastRet != 0D) {
        EfficientPriceLastRet = other.EfficientPriceLastRet;
      }
      if (other.EfficientPriceVar != 0D) {
        EfficientPriceVar = other.EfficientPriceVar;
      }
      if (other.TotalSeconds != 0D) {
        TotalSeconds = other.TotalSeconds;
      }
      if (other.LastTradeSize != 0) {
        LastTradeSize = other.LastTradeSize;
      }
      if (other.LastTradeBid != 0) {
        LastTradeBid = other.LastTradeBid;
      }
      if (other.LastTradeAsk != 0) {
        LastTradeAsk = other.LastTradeAsk;
      }
      if (other.LastTradePrice != 0D) {
        LastTradePrice = other.LastTradePrice;
      }
      if (other.PrevTradePrice != 0D) {
        PrevTradePrice = other.PrevTradePrice;
      }
      if (other.PrevTradeJump != 0D) {
        PrevTradeJump = other.PrevTradeJump;
      }

      // When only other has a Timestamp, an empty one is created first and other's is merged into
      // it, so this instance gets its own object rather than sharing other's.
      if (other.lastTradeTime_ != null) {
        if (lastTradeTime_ == null) {
          lastTradeTime_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        // Timestamp.MergeFrom copies seconds and nanos only where other's are non-zero. For
        // example, this at 100 s / 5 ns merged with 200 s / 0 ns gives 200 s / 5 ns.
        LastTradeTime.MergeFrom(other.LastTradeTime);
      }
      if (other.firstUpdateTime_ != null) {
        if (firstUpdateTime_ == null) {
          firstUpdateTime_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        FirstUpdateTime.MergeFrom(other.FirstUpdateTime);
      }
      if (other.lastMidUpdateTime_ != null) {
        if (lastMidUpdateTime_ == null) {
          lastMidUpdateTime_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        LastMidUpdateTime.MergeFrom(other.LastMidUpdateTime);
      }
      // Appends all of other's elements after the existing ones without removing duplicates, so
      // merging the same source twice lists its trades twice.
      tradeWindow_.Add(other.tradeWindow_);
      if (other.NTrades != 0) {
        NTrades = other.NTrades;
      }
      if (other.NBuys != 0) {
        NBuys = other.NBuys;
      }
      if (other.NSells != 0) {
        NSells = other.NSells;
      }
      if (other.MeanBuyRate != 0D) {
        MeanBuyRate = other.MeanBuyRate;
      }
      if (other.MeanBuySize != 0D) {
        MeanBuySize = other.MeanBuySize;
      }
      if (other.MeanSellRate != 0D) {
        MeanSellRate = other.MeanSellRate;
      }
      if (other.MeanSellSize != 0D) {
        MeanSellSize = other.MeanSellSize;
      }
      if (other.CovarC != 0D) {
        CovarC = other.CovarC;
      }
      if (other.BuySellSizeRho != 0D) {
        BuySellSizeRho = other.BuySellSizeRho;
      }
      if (other.WindowTotalVolume != 0D) {
        WindowTotalVolume = other.WindowTotalVolume;
      }
      if (other.WindowTotalSeconds != 0D) {
        WindowTotalSeconds = other.WindowTotalSeconds;
      }
      if (other.WindowReturn != 0D) {
        WindowReturn = other.WindowReturn;
      }

      if (other.BlackVolDailyEstimate != 0D) {
        BlackVolDailyEstimate = other.BlackVolDailyEstimate;
      }
      if (other.EfficientBlackVolDailyEstimate != 0D) {
        EfficientBlackVolDailyEstimate = other.EfficientBlackVolDailyEstimate;
      }
      // Combines both unknown-field sets; the result is null only if neither side has any.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Stores the unrecognised field in _unknownFields, creating the set on first use, so a
            // later WriteTo reproduces it.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 42: {
            // ReadString returns a string rather than null, so the not-null check in the Symbol
            // setter does not throw here.
            Symbol = input.ReadString();
            break;
          }
          case 80: {
            // 80 = 10 × 8 + 0. The value is read as a varint into a uint.
            SecurityKey = input.ReadUInt32();
            break;
          }
          case 162: {
            SecurityDesc = input.ReadString();
            break;
          }
          case 240: {
            NMids = input.ReadUInt32();
            break;
          }
          case 321: {
            // 321 = 40 × 8 + 1: field 40 with wire type 1, read as a little-endian 64-bit double.
            LastMid = input.ReadDouble();
            break;
          }
          case 361: {
            LastRet = input.ReadDouble();
            break;
          }
          case 401: {
            Open = input.ReadDouble();
            break;
          }
          case 441: {
            High = input.ReadDouble();
            break;
          }
          case 481: {
            Low = input.ReadDouble();
            break;
          }
          case 561: {
            Settle = input.ReadDouble();
            break;
          }
          case 577: {
            BootstrapMean = input.ReadDouble();
            break;
          }
          case 601: {
            BootstrapVar = input.ReadDouble();
            break;
          }
          case 641: {
            M1 = input.ReadDouble();
            break;
          }
          case 721: {
            M2 = input.ReadDouble();
            break;
          }
          case 801: {
            M20 = input.ReadDouble();
            break;
          }
          case 881: {
            M3 = input.ReadDouble();
            break;
          }
          case 961: {
            M4 = input.ReadDouble();
            break;
          }
          case 1041: {
            DayMean = input.ReadDouble();
            break;
          }
          case 1121: {
            DayVar = input.ReadDouble();
            break;
          }
          case 1201: {
            DayZeroMeanVar = input.ReadDouble();
            break;
          }
          case 1281: {
            DaySkew = input.ReadDouble();
            break;
          }
          case 1361: {
            DayKurt = input.ReadDouble();
            break;
          }
          case 1441: {
            DecayedMean = input.ReadDouble();
            break;
          }
          case 1521: {
            DecayedZeroMeanVar = input.ReadDouble();
            break;
          }
          case 1601: {
            HurstExponent = input.ReadDouble();
            break;
          }
          case 1641: {
            Tick = input.ReadDouble();
            break;
          }
          case 1681: {
            RosenbaumN = input.ReadDouble();
            break;
          }
          case 1721: {
            RosenbaumNa = input.ReadDouble();
            break;
          }
          case 1761: {
            RosenbaumNc = input.ReadDouble();
            break;
          }
          case 1801: {
            EfficientPriceLast = input.ReadDouble();
            break;
          }
          case 1841: {
            EfficientPriceLastRet = input.ReadDouble();
            break;
          }
          case 1921: {
            EfficientPriceVar = input.ReadDouble();
            break;
          }
          case 2001: {
            TotalSeconds = input.ReadDouble();
            break;
          }
          // 2080 = 260 × 8 + 0. Varint fields have a tag that is a multiple of 8, while the
          // doubles' tags end in wire type 1.
          case 2080: {
            LastTradeSize = input.ReadUInt32();
            break;
          }
          case 2120: {
            LastTradeBid = input.ReadUInt32();
            break;
          }
          case 2160: {
            LastTradeAsk = input.ReadUInt32();
            break;
          }
          case 2201: {
            LastTradePrice = input.ReadDouble();
            break;
          }
          case 2241: {
            PrevTradePrice = input.ReadDouble();
            break;
          }
          case 2257: {
            PrevTradeJump = input.ReadDouble();
            break;
          }

          case 2282: {
            // Creates the Timestamp on first sight and otherwise reads into the existing one, so
            // repeated occurrences of field 285 merge rather than replace.
            if (lastTradeTime_ == null) {
              lastTradeTime_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(lastTradeTime_);
            break;
          }
          case 2322: {
            if (firstUpdateTime_ == null) {
              firstUpdateTime_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(firstUpdateTime_);
            break;
          }
          case 2402: {
            if (lastMidUpdateTime_ == null) {
              lastMidUpdateTime_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(lastMidUpdateTime_);
            break;
          }
          case 2482: {
            // Reads one length-delimited TradeInfo per tag occurrence and appends it. The codec's
            // tag 2482 must equal this case label, or the list would be read as unknown fields.
            tradeWindow_.AddEntriesFrom(input, _repeated_tradeWindow_codec);
            break;
          }
          // 2520 = 315 × 8 + 0, a varint count read into a uint.
          case 2520: {
            NTrades = input.ReadUInt32();
            break;
          }
          case 2560: {
            NBuys = input.ReadUInt32();
            break;
          }
          case 2640: {
            NSells = input.ReadUInt32();
            break;
          }
          case 2721: {
            MeanBuyRate = input.ReadDouble();
            break;
          }
          case 2801: {
            MeanBuySize = input.ReadDouble();
            break;
          }
          case 2961: {
            MeanSellRate = input.ReadDouble();
            break;
          }
          case 3041: {
            MeanSellSize = input.ReadDouble();
            break;
          }
          case 3201: {
            CovarC = input.ReadDouble();
            break;
          }
          case 3281: {
            BuySellSizeRho = input.ReadDouble();
            break;
          }
          case 3361: {
            WindowTotalVolume = input.ReadDouble();
            break;
          }
          case 3441: {
            WindowTotalSeconds = input.ReadDouble();
            break;
          }
          case 3521: {
            WindowReturn = input.ReadDouble();
            break;
          }

          // 4001 = 500 × 8 + 1. No case lies between 3521 and 4001, so tags for field numbers in
          // between fall to the default branch.
          case 4001: {
            BlackVolDailyEstimate = input.ReadDouble();
            break;
          }
          case 4081: {
            EfficientBlackVolDailyEstimate = input.ReadDouble();
            break;
          }
        }
      }
    }

    /// <summary>
    /// Explicit IImmutableMessage implementation that returns the same static descriptor as the
    /// protobuf IMessage implementation.
    /// </summary>
    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
      get {
        return Descriptor;
      }
    }

    /// <summary>
    /// Passes this instance to the RealizedDistributionImmutable constructor, returning a new
    /// wrapper object on each call.
    /// </summary>
    public RealizedDistributionImmutable immutable(){
      return new RealizedDistributionImmutable(this);
    }
  }
}

#endregion Designer generated code
