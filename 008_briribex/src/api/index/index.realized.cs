/*
 * Wraps protobuf messages in read-only structs. RealizedDistributionImmutable exposes one
 * RealizedDistribution's scalar statistics, three Timestamp fields and a trade window.
 * RealizedDistributionStructureImmutable exposes a uint-keyed map of RealizedDistribution
 * messages. Each struct holds one message and delegates size, serialization, equality, hashing and
 * text to it, cloning only in the public constructor and in CloneToMutable. Updates go through
 * with(), which builds a new message from the given arguments plus the current values for the
 * rest, then wraps it without a clone; Timestamp getters throw when unset, so callers test the
 * matching Has property first.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Google.Protobuf.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf.WellKnownTypes;

namespace briribex.api.index {
        public readonly partial struct RealizedDistributionImmutable: IImmutableMessage{
            /// <summary>
            /// Holds the wrapped message and is assigned only in a constructor. On
            /// default(RealizedDistributionImmutable) it is null, and any member that reads it
            /// throws NullReferenceException.
            /// </summary>
            private readonly RealizedDistribution _impl;
            /// <summary>Get the message descriptor</summary>
            public static MessageDescriptor Descriptor {
                // Static, so the descriptor can be read without an instance, even where only a
                // default value exists.
                get { return global::briribex.api.index.RealizedDistribution.Descriptor; }
            }
            
            /// <summary>
            /// Explicit interface implementation, so callers holding IImmutableMessage get the same
            /// descriptor as the static property.
            /// </summary>
            MessageDescriptor IImmutableMessage.Descriptor {
                get { return global::briribex.api.index.RealizedDistribution.Descriptor; }
            }
            /// <summary>
            /// Delegates to the wrapped message, so the size matches what WriteTo emits for the
            /// same instance.
            /// </summary>
            public int CalculateSize() {
                return _impl.CalculateSize();
            }
            public void WriteTo(CodedOutputStream output) {
                _impl.WriteTo(output);
            }
            /// <summary>
            /// Clones src, so later changes to the caller's message never reach this wrapper. A
            /// null src throws NullReferenceException named after the message type.
            /// </summary>
            public RealizedDistributionImmutable(RealizedDistribution src) {
                ///<exception cref="NullReferenceException">source is null</exception>
                _impl = src?.Clone() ?? throw new System.NullReferenceException(nameof(RealizedDistribution));
            }
            /// <summary>
            /// Private path for code in this struct that already owns a fresh message. With clone
            /// false it stores the reference directly, and null still throws.
            /// </summary>
            private RealizedDistributionImmutable(RealizedDistribution src, bool clone) {
                ///<exception cref="NullReferenceException">source is null</exception>
                _impl = src != null ? clone ? src.Clone() : src : throw new System.NullReferenceException(nameof(RealizedDistribution));
            }
            /// <summary>
            /// Create a deep clone of this object as a mutable object
            /// </summary>
            public  RealizedDistribution CloneToMutable() {
                // Returns a new deep copy each call, so edits to the result never reach this
                // wrapper.
                return _impl.Clone();
            }
            /// <summary>
            /// Uses the non-cloning constructor, so the wrapper and other share one message, and
            /// edits to other afterwards show through. A null message gives a null Nullable instead
            /// of throwing.
            /// </summary>
            public static implicit operator RealizedDistributionImmutable?(RealizedDistribution other) => other == null ? default(RealizedDistributionImmutable?) : new RealizedDistributionImmutable(other, false);
            public override bool Equals(object other) {
                // Any other type, including a mutable RealizedDistribution with the same field
                // values, compares unequal here, because the is test does not apply user-defined
                // conversions.
                return other is RealizedDistributionImmutable && Equals((RealizedDistributionImmutable)other);
            }
            /// <summary>Test equality against another instance</summary>
            public bool Equals(RealizedDistributionImmutable other) {
                // Compares the wrapped messages by value, so two wrappers over separate but
                // field-equal messages are equal.
                return _impl.Equals(other._impl);
            }
            public bool Equals(RealizedDistributionImmutable? other) {
                // A null Nullable is unequal to every instance; otherwise the comparison is the
                // same value comparison as above.
                return other == null ? false : _impl.Equals(other.Value._impl);
            }
            public override int GetHashCode() {
                // The hash comes from the message fields, which keeps it consistent with the
                // value-based Equals.
                return _impl.GetHashCode();
            }
            public override string ToString() {
                return _impl.ToString();
            }
            /// <summary>Equality comparison</summary>
            public static bool operator ==(RealizedDistributionImmutable left, RealizedDistributionImmutable right) {
                // object.Equals boxes both structs and goes through Equals(object), so == compares
                // message contents, not identity.
                return object.Equals(left, right);
            }
            /// <summary>Inequality comparison</summary>
            public static bool operator !=(RealizedDistributionImmutable left, RealizedDistributionImmutable right) {
                // Defined as the negation of ==, so the two operators always agree.
                return !(left == right);
            }
    
            /// <summary>Field 1: symbol</summary>
            public string Symbol { get { return _impl.Symbol; } }
            /// <summary>Field 2: security_key</summary>
            public uint SecurityKey { get { return _impl.SecurityKey; } }
            /// <summary>Field 3: security_desc</summary>
            public string SecurityDesc { get { return _impl.SecurityDesc; } }
            /// <summary>Field 10: n_mids</summary>
            public uint NMids { get { return _impl.NMids; } }
            /// <summary>Field 11: last_mid</summary>
            public double LastMid { get { return _impl.LastMid; } }
            /// <summary>Field 12: last_ret</summary>
            public double LastRet { get { return _impl.LastRet; } }
            /// <summary>Field 13: open</summary>
            public double Open { get { return _impl.Open; } }
            /// <summary>Field 14: high</summary>
            public double High { get { return _impl.High; } }
            /// <summary>Field 15: low</summary>
            public double Low { get { return _impl.Low; } }
            /// <summary>Field 16: settle</summary>
            public double Settle { get { return _impl.Settle; } }
            /// <summary>Field 20: bootstrap_mean</summary>
            public double BootstrapMean { get { return _impl.BootstrapMean; } }
            /// <summary>Field 21: bootstrap_var</summary>
            public double BootstrapVar { get { return _impl.BootstrapVar; } }
            /// <summary>Field 22: M1</summary>
            public double M1 { get { return _impl.M1; } }
            /// <summary>Field 23: M2</summary>
            public double M2 { get { return _impl.M2; } }
            /// <summary>Field 24: M2_0</summary>
            public double M20 { get { return _impl.M20; } }
            /// <summary>Field 25: M3</summary>
            public double M3 { get { return _impl.M3; } }
            /// <summary>Field 26: M4</summary>
            public double M4 { get { return _impl.M4; } }
            /// <summary>Field 27: day_mean</summary>
            public double DayMean { get { return _impl.DayMean; } }
            /// <summary>Field 28: day_var</summary>
            public double DayVar { get { return _impl.DayVar; } }
            /// <summary>Field 29: day_zero_mean_var</summary>
            public double DayZeroMeanVar { get { return _impl.DayZeroMeanVar; } }
            /// <summary>Field 30: day_skew</summary>
            public double DaySkew { get { return _impl.DaySkew; } }
            /// <summary>Field 31: day_kurt</summary>
            public double DayKurt { get { return _impl.DayKurt; } }
            /// <summary>Field 32: decayed_mean</summary>
            public double DecayedMean { get { return _impl.DecayedMean; } }
            /// <summary>Field 33: decayed_zero_mean_var</summary>
            public double DecayedZeroMeanVar { get { return _impl.DecayedZeroMeanVar; } }
            /// <summary>Field 34: hurst_exponent</summary>
            public double HurstExponent { get { return _impl.HurstExponent; } }
            /// <summary>Field 35: tick</summary>
            public double Tick { get { return _impl.Tick; } }
            /// <summary>Field 37: rosenbaum_n</summary>
            public double RosenbaumN { get { return _impl.RosenbaumN; } }
            /// <summary>Field 38: rosenbaum_na</summary>
            public double RosenbaumNa { get { return _impl.RosenbaumNa; } }
            /// <summary>Field 39: rosenbaum_nc</summary>
            public double RosenbaumNc { get { return _impl.RosenbaumNc; } }
            /// <summary>Field 40: efficient_price_last</summary>
            public double EfficientPriceLast { get { return _impl.EfficientPriceLast; } }
            /// <summary>Field 41: efficient_price_last_ret</summary>
            public double EfficientPriceLastRet { get { return _impl.EfficientPriceLastRet; } }
            /// <summary>Field 42: efficient_price_var</summary>
            public double EfficientPriceVar { get { return _impl.EfficientPriceVar; } }
            /// <summary>Field 48: total_seconds</summary>
            public double TotalSeconds { get { return _impl.TotalSeconds; } }
            /// <summary>Field 60: last_trade_size</summary>
            public uint LastTradeSize { get { return _impl.LastTradeSize; } }
            /// <summary>Field 61: last_trade_bid</summary>
            public uint LastTradeBid { get { return _impl.LastTradeBid; } }
            /// <summary>Field 62: last_trade_ask</summary>
            public uint LastTradeAsk { get { return _impl.LastTradeAsk; } }
            /// <summary>Field 63: last_trade_price</summary>
            public double LastTradePrice { get { return _impl.LastTradePrice; } }
            /// <summary>Field 64: prev_trade_price</summary>
            public double PrevTradePrice { get { return _impl.PrevTradePrice; } }
            /// <summary>Field 65: prev_trade_jump</summary>
            public double PrevTradeJump { get { return _impl.PrevTradeJump; } }
            /// <summary>Field 66: last_trade_time</summary>
            public Timestamp LastTradeTime {
                get {
                    // Throws rather than returning null when the field is unset; check
                    // HasLastTradeTime first. The Timestamp returned is the wrapped message's own
                    // instance.
                    if (_impl.LastTradeTime == null) throw new NullReferenceException(nameof(LastTradeTime));
                    return _impl.LastTradeTime;
                }
            }
            /// <summary>
            /// True exactly when the LastTradeTime getter returns instead of throwing.
            /// </summary>
            public bool HasLastTradeTime => _impl.LastTradeTime != null;
            /// <summary>Field 67: first_update_time</summary>
            public Timestamp FirstUpdateTime {
                get {
                    // Same rule as LastTradeTime: unset throws, so test HasFirstUpdateTime before
                    // reading.
                    if (_impl.FirstUpdateTime == null) throw new NullReferenceException(nameof(FirstUpdateTime));
                    return _impl.FirstUpdateTime;
                }
            }
            /// <summary>
            /// True exactly when FirstUpdateTime can be read without an exception.
            /// </summary>
            public bool HasFirstUpdateTime => _impl.FirstUpdateTime != null;
            /// <summary>Field 69: last_mid_update_time</summary>
            public Timestamp LastMidUpdateTime {
                get {
                    // Unset throws NullReferenceException; pair reads with HasLastMidUpdateTime.
                    if (_impl.LastMidUpdateTime == null) throw new NullReferenceException(nameof(LastMidUpdateTime));
                    return _impl.LastMidUpdateTime;
                }
            }
            /// <summary>
            /// True exactly when LastMidUpdateTime can be read without an exception.
            /// </summary>
            public bool HasLastMidUpdateTime => _impl.LastMidUpdateTime != null;
            /// <summary>Field 80: trade_window</summary>
            public IEnumerable<global::briribex.api.index.TradeInfoImmutable> TradeWindow {
                get {
                    // Each TradeInfo is cast to TradeInfoImmutable and collected with ToList, so
                    // every read allocates a new list holding a snapshot of the window. Changing
                    // that list leaves the message's repeated field as it was.
                    return _impl.TradeWindow.Select(t => (global::briribex.api.index.TradeInfoImmutable)t).ToList();
                }
            }
            /// <summary>Field 81: n_trades</summary>
            public uint NTrades { get { return _impl.NTrades; } }
            /// <summary>Field 82: n_buys</summary>
            public uint NBuys { get { return _impl.NBuys; } }
            /// <summary>Field 83: n_sells</summary>
            public uint NSells { get { return _impl.NSells; } }
            /// <summary>Field 84: mean_buy_rate</summary>
            public double MeanBuyRate { get { return _impl.MeanBuyRate; } }
            /// <summary>Field 85: mean_buy_size</summary>
            public double MeanBuySize { get { return _impl.MeanBuySize; } }
            /// <summary>Field 86: mean_sell_rate</summary>
            public double MeanSellRate { get { return _impl.MeanSellRate; } }
            /// <summary>Field 87: mean_sell_size</summary>
            public double MeanSellSize { get { return _impl.MeanSellSize; } }
            /// <summary>Field 88: covar_c</summary>
            public double CovarC { get { return _impl.CovarC; } }
            /// <summary>Field 89: buy_sell_size_rho</summary>
            public double BuySellSizeRho { get { return _impl.BuySellSizeRho; } }
            /// <summary>Field 90: window_total_volume</summary>
            public double WindowTotalVolume { get { return _impl.WindowTotalVolume; } }
            /// <summary>Field 91: window_total_seconds</summary>
            public double WindowTotalSeconds { get { return _impl.WindowTotalSeconds; } }
            /// <summary>Field 92: window_return</summary>
            public double WindowReturn { get { return _impl.WindowReturn; } }
            /// <summary>Field 96: black_vol_daily_estimate</summary>
            public double BlackVolDailyEstimate { get { return _impl.BlackVolDailyEstimate; } }
            /// <summary>Field 97: efficient_black_vol_daily_estimate</summary>
            public double EfficientBlackVolDailyEstimate { get { return _impl.EfficientBlackVolDailyEstimate; } }
    
            /// <summary>
            /// Every parameter defaults to null, and null means "keep the current value". A field
            /// can therefore be set to any non-null value, including 0 or an empty string, but
            /// cannot be returned to unset through this method; passing no Timestamp keeps the old
            /// one. Example: r.with(last_mid: 101.5, n_mids: 12) returns a wrapper with LastMid
            /// 101.5 and NMids 12 and every other field copied from r, while r itself stays
            /// unchanged.
            /// </summary>
            public global::briribex.api.index.RealizedDistributionImmutable with(
                string symbol = null,
                uint? security_key = null,
                string security_desc = null,
                uint? n_mids = null,
                double? last_mid = null,
                double? last_ret = null,
                double? open = null,
                double? high = null,
                double? low = null,
                double? settle = null,
                double? bootstrap_mean = null,
                double? bootstrap_var = null,
                double? M1 = null,
                double? M2 = null,
                double? M2_0 = null,
                double? M3 = null,
                double? M4 = null,
                double? day_mean = null,
                double? day_var = null,
                double? day_zero_mean_var = null,
                double? day_skew = null,
                double? day_kurt = null,
                double? decayed_mean = null,
                double? decayed_zero_mean_var = null,
                double? hurst_exponent = null,
                double? tick = null,
                double? rosenbaum_n = null,
                double? rosenbaum_na = null,
                double? rosenbaum_nc = null,
                double? efficient_price_last = null,
                double? efficient_price_last_ret = null,
                double? efficient_price_var = null,
                double? total_seconds = null,
                uint? last_trade_size = null,
                uint? last_trade_bid = null,
                uint? last_trade_ask = null,
                double? last_trade_price = null,
                double? prev_trade_price = null,
                double? prev_trade_jump = null,
                Timestamp last_trade_time = null,
                Timestamp first_update_time = null,
                Timestamp last_mid_update_time = null,
                IEnumerable<global::briribex.api.index.TradeInfo> trade_window = null,
                uint? n_trades = null,
                uint? n_buys = null,
                uint? n_sells = null,
                double? mean_buy_rate = null,
                double? mean_buy_size = null,
                double? mean_sell_rate = null,
                double? mean_sell_size = null,
                double? covar_c = null,
                double? buy_sell_size_rho = null,
                double? window_total_volume = null,
                double? window_total_seconds = null,
                double? window_return = null,
                double? black_vol_daily_estimate = null,
                double? efficient_black_vol_daily_estimate = null
            ) {
                // In this object initializer, the name left of each = binds to the new message's
                // property and the name on the right to the parameter. So M1 = M1 ?? _impl.M1
                // reads the parameter M1 and writes the property M1, and the parameter M2_0 feeds
                // the property M20. Timestamps are assigned by reference, so the old and new
                // messages share the same Timestamp objects.
                var newMessage = new RealizedDistribution() {
                    Symbol = symbol ?? _impl.Symbol,
                    SecurityKey = security_key ?? _impl.SecurityKey,
                    SecurityDesc = security_desc ?? _impl.SecurityDesc,
                    NMids = n_mids ?? _impl.NMids,
                    LastMid = last_mid ?? _impl.LastMid,
                    LastRet = last_ret ?? _impl.LastRet,
                    Open = open ?? _impl.Open,
                    High = high ?? _impl.High,
                    Low = low ?? _impl.Low,
                    Settle = settle ?? _impl.Settle,
                    BootstrapMean = bootstrap_mean ?? _impl.BootstrapMean,
                    BootstrapVar = bootstrap_var ?? _impl.BootstrapVar,
                    M1 = M1 ?? _impl.M1,
                    M2 = M2 ?? _impl.M2,
                    M20 = M2_0 ?? _impl.M20,
                    M3 = M3 ?? _impl.M3,
                    M4 = M4 ?? _impl.M4,
                    DayMean = day_mean ?? _impl.DayMean,
                    DayVar = day_var ?? _impl.DayVar,
                    DayZeroMeanVar = day_zero_mean_var ?? _impl.DayZeroMeanVar,
                    DaySkew = day_skew ?? _impl.DaySkew,
                    DayKurt = day_kurt ?? _impl.DayKurt,
                    DecayedMean = decayed_mean ?? _impl.DecayedMean,
                    DecayedZeroMeanVar = decayed_zero_mean_var ?? _impl.DecayedZeroMeanVar,
                    HurstExponent = hurst_exponent ?? _impl.HurstExponent,
                    Tick = tick ?? _impl.Tick,
                    RosenbaumN = rosenbaum_n ?? _impl.RosenbaumN,
                    RosenbaumNa = rosenbaum_na ?? _impl.RosenbaumNa,
                    RosenbaumNc = rosenbaum_nc ?? _impl.RosenbaumNc,
                    EfficientPriceLast = efficient_price_last ?? _impl.EfficientPriceLast,
                    EfficientPriceLastRet = efficient_price_last_ret ?? _impl.EfficientPriceLastRet,
                    EfficientPriceVar = efficient_price_var ?? _impl.EfficientPriceVar,
                    TotalSeconds = total_seconds ?? _impl.TotalSeconds,
                    LastTradeSize = last_trade_size ?? _impl.LastTradeSize,
                    LastTradeBid = last_trade_bid ?? _impl.LastTradeBid,
                    LastTradeAsk = last_trade_ask ?? _impl.LastTradeAsk,
                    LastTradePrice = last_trade_price ?? _impl.LastTradePrice,
                    PrevTradePrice = prev_trade_price ?? _impl.PrevTradePrice,
                    PrevTradeJump = prev_trade_jump ?? _impl.PrevTradeJump,
                    LastTradeTime = last_trade_time ?? _impl.LastTradeTime,
                    FirstUpdateTime = first_update_time ?? _impl.FirstUpdateTime,
                    LastMidUpdateTime = last_mid_update_time ?? _impl.LastMidUpdateTime,
                    NTrades = n_trades ?? _impl.NTrades,
                    NBuys = n_buys ?? _impl.NBuys,
                    NSells = n_sells ?? _impl.NSells,
                    MeanBuyRate = mean_buy_rate ?? _impl.MeanBuyRate,
                    MeanBuySize = mean_buy_size ?? _impl.MeanBuySize,
                    MeanSellRate = mean_sell_rate ?? _impl.MeanSellRate,
                    MeanSellSize = mean_sell_size ?? _impl.MeanSellSize,
                    CovarC = covar_c ?? _impl.CovarC,
                    BuySellSizeRho = buy_sell_size_rho ?? _impl.BuySellSizeRho,
                    WindowTotalVolume = window_total_volume ?? _impl.WindowTotalVolume,
                    WindowTotalSeconds = window_total_seconds ?? _impl.WindowTotalSeconds,
                    WindowReturn = window_return ?? _impl.WindowReturn,
                    BlackVolDailyEstimate = black_vol_daily_estimate ?? _impl.BlackVolDailyEstimate,
                    EfficientBlackVolDailyEstimate = efficient_black_vol_daily_estimate ?? _impl.EfficientBlackVolDailyEstimate,
                };
                // TradeWindow is a protobuf repeated field with no setter, so it is filled after
                // construction. When given, trade_window replaces the current list entirely, and
                // an empty sequence leaves the new window empty. Elements are added as-is, not
                // cloned.
                newMessage.TradeWindow.AddRange(trade_window ?? _impl.TradeWindow);
                // newMessage is a local that nothing else holds, so the non-cloning constructor
                // avoids an extra copy without sharing state.
                return new global::briribex.api.index.RealizedDistributionImmutable(newMessage, false);
            }
        } // end readonly struct RealizedDistributionImmutable
        public readonly partial struct RealizedDistributionStructureImmutable: IImmutableMessage{
            /// <summary>
            /// Sole state of the struct. It is null only on a default value, where every member
            /// that reads it throws NullReferenceException.
            /// </summary>
            private readonly RealizedDistributionStructure _impl;
            /// <summary>Get the message descriptor</summary>
            public static MessageDescriptor Descriptor {
                // Static access to the descriptor of the wrapped RealizedDistributionStructure
                // type, with no instance needed.
                get { return global::briribex.api.index.RealizedDistributionStructure.Descriptor; }
            }
            
            /// <summary>
            /// Explicit interface implementation returning the same descriptor as the static
            /// property.
            /// </summary>
            MessageDescriptor IImmutableMessage.Descriptor {
                get { return global::briribex.api.index.RealizedDistributionStructure.Descriptor; }
            }
            /// <summary>
            /// Delegates to the wrapped message, so the size matches the bytes WriteTo produces.
            /// </summary>
            public int CalculateSize() {
                return _impl.CalculateSize();
            }
            public void WriteTo(CodedOutputStream output) {
                _impl.WriteTo(output);
            }
            /// <summary>
            /// Clones src so the wrapper is isolated from the caller's message. Null throws
            /// NullReferenceException.
            /// </summary>
            public RealizedDistributionStructureImmutable(RealizedDistributionStructure src) {
                ///<exception cref="NullReferenceException">source is null</exception>
                _impl = src?.Clone() ?? throw new System.NullReferenceException(nameof(RealizedDistributionStructure));
            }
            /// <summary>
            /// Private variant that can skip the clone for a message created inside this struct.
            /// Null still throws.
            /// </summary>
            private RealizedDistributionStructureImmutable(RealizedDistributionStructure src, bool clone) {
                ///<exception cref="NullReferenceException">source is null</exception>
                _impl = src != null ? clone ? src.Clone() : src : throw new System.NullReferenceException(nameof(RealizedDistributionStructure));
            }
            /// <summary>
            /// Create a deep clone of this object as a mutable object
            /// </summary>
            public  RealizedDistributionStructure CloneToMutable() {
                // Returns a fresh deep copy that the caller may modify freely.
                return _impl.Clone();
            }
            /// <summary>
            /// Shares other without cloning, so later edits to other show through. Null converts to
            /// a null Nullable.
            /// </summary>
            public static implicit operator RealizedDistributionStructureImmutable?(RealizedDistributionStructure other) => other == null ? default(RealizedDistributionStructureImmutable?) : new RealizedDistributionStructureImmutable(other, false);
            public override bool Equals(object other) {
                // Only another RealizedDistributionStructureImmutable can compare equal. A mutable
                // RealizedDistributionStructure never does, whatever its contents.
                return other is RealizedDistributionStructureImmutable && Equals((RealizedDistributionStructureImmutable)other);
            }
            /// <summary>Test equality against another instance</summary>
            public bool Equals(RealizedDistributionStructureImmutable other) {
                // Value comparison of the wrapped messages, including every map entry.
                return _impl.Equals(other._impl);
            }
            public bool Equals(RealizedDistributionStructureImmutable? other) {
                // A null Nullable is never equal; otherwise this is the same comparison as above.
                return other == null ? false : _impl.Equals(other.Value._impl);
            }
            public override int GetHashCode() {
                // Hash taken from the message contents, consistent with Equals.
                return _impl.GetHashCode();
            }
            public override string ToString() {
                // Returns the wrapped message's own string form.
                return _impl.ToString();
            }
            /// <summary>Equality comparison</summary>
            public static bool operator ==(RealizedDistributionStructureImmutable left, RealizedDistributionStructureImmutable right) {
                // Boxes both operands and compares through Equals(object), which compares by
                // value.
                return object.Equals(left, right);
            }
            /// <summary>Inequality comparison</summary>
            public static bool operator !=(RealizedDistributionStructureImmutable left, RealizedDistributionStructureImmutable right) {
                // Negation of ==, so the two operators never disagree.
                return !(left == right);
            }
    
            /// <summary>Field 1: realized</summary>
            public IReadOnlyDictionary<uint, global::briribex.api.index.RealizedDistribution> Realized { get { return _impl.Realized; } }
    
            /// <summary>
            /// The new map comes from realized if given, otherwise from realized_mut, otherwise
            /// from the current map, so realized wins when both are passed. An empty dictionary
            /// counts as given and yields an empty map.
            /// </summary>
            public global::briribex.api.index.RealizedDistributionStructureImmutable with(
                IReadOnlyDictionary<uint, global::briribex.api.index.RealizedDistribution> realized = null,
                IDictionary<uint, global::briribex.api.index.RealizedDistribution> realized_mut = null
            ) {
                // Starts from an empty message, so the result never shares its map field with this
                // instance.
                var newMessage = new RealizedDistributionStructure();
                if (realized != null) {
                    foreach (var kvp in realized) {
                        // Source keys are unique and the new map starts empty, so these adds
                        // cannot meet a duplicate key.
                        newMessage.Realized.Add(kvp.Key, kvp.Value);
                    }
                } else if (realized_mut != null) {
                    // Adds every entry of realized_mut in one call; its RealizedDistribution
                    // values are added as-is.
                    newMessage.Realized.Add(realized_mut);
                } else {
                    // With neither argument, the current entries are copied over. The
                    // RealizedDistribution values are shared with the current message, not cloned.
                    newMessage.Realized.Add(_impl.Realized);
                }
                // The fresh message is held by nothing else, so it is wrapped without a clone.
                return new global::briribex.api.index.RealizedDistributionStructureImmutable(newMessage, false);
            }
        } // end readonly struct RealizedDistributionStructureImmutable
} // namespace briribex.api.index
