/*
 * Wraps two generated protobuf message types, NoiseProcess and TradeInfo, in read-only structs
 * that implement IImmutableMessage. Each struct holds one message instance in _impl. The public
 * constructors deep-copy their source with Clone, while the implicit conversion and with() go
 * through a private constructor that keeps the given instance uncopied. Reads, sizing,
 * serialization, equality, hashing and ToString all delegate to the wrapped message. Changed
 * values come from with(), which builds a fresh message from named overrides plus the current
 * values, or from CloneToMutable, which returns a separate mutable copy.
 */
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using Google.Protobuf.WellKnownTypes;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
namespace briribex.api.index {

  /// <summary>
  /// Read-only view of a NoiseProcess message. A default(NoiseProcessImmutable) has a null _impl,
  /// so any member that reads _impl throws for it; only the two Descriptor properties work without
  /// a wrapped message.
  /// </summary>
  public readonly struct NoiseProcessImmutable: IImmutableMessage {

    /// <summary>
    /// The wrapped message. The struct exposes no setter and hands out only clones, so it stays
    /// unchanged unless the caller still holds the instance passed to the implicit conversion.
    /// </summary>
    private readonly NoiseProcess _impl;
    
    /// <summary>
    /// Both the static property and the explicit interface property return the generated message's
    /// descriptor, so reflection over the wrapper sees the NoiseProcess schema.
    /// </summary>
    public static pbr::MessageDescriptor Descriptor {
      get { return NoiseProcess.Descriptor; }
    }
    
    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return NoiseProcess.Descriptor; }
    }
    
    /// <summary>
    /// Sizing and serialization go straight to the wrapped message, so the wrapper writes the same
    /// bytes as the mutable NoiseProcess it holds.
    /// </summary>
    public int CalculateSize() { return _impl.CalculateSize(); }
    
    public void WriteTo(CodedOutputStream output) { _impl.WriteTo(output); }
    
    /// <summary>
    /// Public entry point: clones the source, so later changes to src do not reach this instance. A
    /// null src throws NullReferenceException with the type name as message.
    /// </summary>
    public NoiseProcessImmutable(NoiseProcess src) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(NoiseProcess));
      }
      _impl = ((NoiseProcess)src).Clone();
    }
    
    /// <summary>
    /// Shared by the implicit conversion and with(). Passing clone = false stores src itself, which
    /// avoids a copy when the caller builds a message it will not touch again.
    /// </summary>
    private NoiseProcessImmutable(NoiseProcess src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(NoiseProcess));
      }
      _impl = clone? ((NoiseProcess)src).Clone() : src;
    }
    
    /// <summary>
    /// Gives callers a separate copy to edit. Changes to the result never reach this wrapper; wrap
    /// it again to get an immutable value.
    /// </summary>
    public NoiseProcess CloneToMutable() {
      return _impl.Clone();
    }
    
    /// <summary>
    /// Maps a null message to a null Nullable wrapper instead of throwing. A non-null message is
    /// wrapped without cloning, so edits made afterwards to that same NoiseProcess object show
    /// through the wrapper.
    /// </summary>
    public static implicit operator NoiseProcessImmutable?(NoiseProcess? other) {
      if (other == null) {
        return default(NoiseProcessImmutable?);
      }
      else {
        return new NoiseProcessImmutable(other, false);
      }
    }

    /// <summary>
    /// Matches only boxed NoiseProcessImmutable values, which includes a boxed Nullable that has a
    /// value. Equality is the protobuf message's field-by-field comparison, not reference identity.
    /// </summary>
    public override bool Equals(object other) {
      return other is NoiseProcessImmutable && Equals((NoiseProcessImmutable)other);
    }
    
    public bool Equals(NoiseProcessImmutable other) {
      var val = _impl;
      return val.Equals(other._impl);
    }
    
    /// <summary>
    /// An empty Nullable is never equal to this instance, even if this instance is itself a default
    /// value.
    /// </summary>
    public bool Equals(NoiseProcessImmutable? other) {
      if (!other.HasValue) {
        return false;
      }
      var val = _impl;
      return val.Equals(((NoiseProcessImmutable)other)._impl);
    }
    
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }
    
    public override string ToString() {
      var val = _impl;
      return val.ToString();
    }
    
    /// <summary>
    /// object.Equals boxes both operands and calls the Equals(object) override, so == compares
    /// message contents. Two default structs reach a null _impl there and throw.
    /// </summary>
    public static bool operator ==(NoiseProcessImmutable left, NoiseProcessImmutable right) {
      return object.Equals(left, right);
    }
    
    public static bool operator !=(NoiseProcessImmutable left, NoiseProcessImmutable right) {
      return !(left == right);
    }
    
    // noise process
    

    public string Symbol {
      get { return _impl.Symbol; }
    }
    
    public uint SecurityKey {
      get { return _impl.SecurityKey; }
    }
    
    public string SecurityDesc {
      get { return _impl.SecurityDesc; }
    }
    
    public uint NBooks {
      get { return _impl.NBooks; }
    }
    
    public double LastBidSize {
      get { return (double)_impl.LastBidSize; }
    }
    
    public double LastAskSize {
      get { return (double)_impl.LastAskSize; }
    }
    
    public double LastBidPrice {
      get { return (double)_impl.LastBidPrice; }
    }
    
    public double LastAskPrice {
      get { return (double)_impl.LastAskPrice; }
    }
    
    public uint NBidSizeChanges {
      get { return _impl.NBidSizeChanges; }
    }
    
    public uint NAskSizeChanges {
      get { return _impl.NAskSizeChanges; }
    }
    
    public double BidSizeM1 {
      get { return (double)_impl.BidSizeM1; }
    }
    
    public double BidSizeM2 {
      get { return (double)_impl.BidSizeM2; }
    }
    
    public double BidSizeM20 {
      get { return (double)_impl.BidSizeM20; }
    }
    
    public double BidSizeDx {
      get { return (double)_impl.BidSizeDx; }
    }
    
    public double AskSizeM1 {
      get { return (double)_impl.AskSizeM1; }
    }
    
    public double AskSizeM2 {
      get { return (double)_impl.AskSizeM2; }
    }
    
    public double AskSizeM20 {
      get { return (double)_impl.AskSizeM20; }
    }
    
    public double AskSizeDx {
      get { return (double)_impl.AskSizeDx; }
    }
    
    public double CovarSizeC {
      get { return (double)_impl.CovarSizeC; }
    }
    
    public uint NBidPriceChanges {
      get { return _impl.NBidPriceChanges; }
    }
    
    public uint NAskPriceChanges {
      get { return _impl.NAskPriceChanges; }
    }
    
    public double BidPriceM1 {
      get { return (double)_impl.BidPriceM1; }
    }
    
    public double BidPriceM2 {
      get { return (double)_impl.BidPriceM2; }
    }
    
    public double BidPriceM20 {
      get { return (double)_impl.BidPriceM20; }
    }
    
    public double BidPriceDx {
      get { return (double)_impl.BidPriceDx; }
    }
    
    public double AskPriceM1 {
      get { return (double)_impl.AskPriceM1; }
    }
    
    public double AskPriceM2 {
      get { return (double)_impl.AskPriceM2; }
    }
    
    public double AskPriceM20 {
      get { return (double)_impl.AskPriceM20; }
    }
    
    public double AskPriceDx {
      get { return (double)_impl.AskPriceDx; }
    }
    
    public double CovarPriceC {
      get { return (double)_impl.CovarPriceC; }
    }
    
    /// <summary>
    /// Unset message fields are null in the wrapped NoiseProcess. This getter throws for them
    /// instead of returning null, so callers check HasFirstUpdateTime first.
    /// </summary>
    public global::Google.Protobuf.WellKnownTypes.Timestamp FirstUpdateTime {
      get {
        if (_impl.FirstUpdateTime == null) {
          throw new global::System.NullReferenceException(nameof(FirstUpdateTime));
        }
        return _impl.FirstUpdateTime;
      }
    }
    // Gets whether the "first_update_time" field is set
    public bool HasFirstUpdateTime {
      get { return _impl.FirstUpdateTime != null; }
    }

    public global::Google.Protobuf.WellKnownTypes.Timestamp LastUpdateTime {
      get {
        if (_impl.LastUpdateTime == null) {
          throw new global::System.NullReferenceException(nameof(LastUpdateTime));
        }
        return _impl.LastUpdateTime;
      }
    }
    // Gets whether the "last_update_time" field is set
    public bool HasLastUpdateTime {
      get { return _impl.LastUpdateTime != null; }
    }

    public double BidSizeSigma {
      get { return (double)_impl.BidSizeSigma; }
    }
    
    public double AskSizeSigma {
      get { return (double)_impl.AskSizeSigma; }
    }
    
    public double BidAskSizeRho {
      get { return (double)_impl.BidAskSizeRho; }
    }
    
    public double BidPriceSigma {
      get { return (double)_impl.BidPriceSigma; }
    }
    
    public double AskPriceSigma {
      get { return (double)_impl.AskPriceSigma; }
    }
    
    public double BidAskPriceRho {
      get { return (double)_impl.BidAskPriceRho; }
    }
    
    public double ImpliedImpactTheta {
      get { return (double)_impl.ImpliedImpactTheta; }
    }
    
    /// <summary>
    /// The Select is deferred. Each enumeration reads the wrapped repeated field again and yields
    /// its values cast to double; nothing is copied when the property is read.
    /// </summary>
    public scg::IEnumerable<double> AskMatrix {
      get { return _impl.AskMatrix.Select(t => (double)t); }
    }

    public scg::IEnumerable<double> BidMatrix {
      get { return _impl.BidMatrix.Select(t => (double)t); }
    }
    
    /// <summary>
    /// Copy-with-changes. A null argument keeps the current value and any other argument replaces
    /// it, so a string or Timestamp field cannot be cleared through this method. Example:
    /// p.with(n_books: 3) returns a new wrapper equal to p except NBooks == 3, and p is unchanged.
    /// The parameters named with m2_0 set the M20 properties.
    /// </summary>
    public NoiseProcessImmutable with(string? symbol = null, uint? security_key = null, string? security_desc = null, uint? n_books = null, double? last_bid_size = null, double? last_ask_size = null, double? last_bid_price = null, double? last_ask_price = null, uint? n_bid_size_changes = null, uint? n_ask_size_changes = null, double? bid_size_m1 = null, double? bid_size_m2 = null, double? bid_size_m2_0 = null, double? bid_size_dx = null, double? ask_size_m1 = null, double? ask_size_m2 = null, double? ask_size_m2_0 = null, double? ask_size_dx = null, double? covar_size_c = null, uint? n_bid_price_changes = null, uint? n_ask_price_changes = null, double? bid_price_m1 = null, double? bid_price_m2 = null, double? bid_price_m2_0 = null, double? bid_price_dx = null, double? ask_price_m1 = null, double? ask_price_m2 = null, double? ask_price_m2_0 = null, double? ask_price_dx = null, double? covar_price_c = null, global::Google.Protobuf.WellKnownTypes.Timestamp? first_update_time = null, global::Google.Protobuf.WellKnownTypes.Timestamp? last_update_time = null, double? bid_size_sigma = null, double? ask_size_sigma = null, double? bid_ask_size_rho = null, double? bid_price_sigma = null, double? ask_price_sigma = null, double? bid_ask_price_rho = null, double? implied_impact_theta = null, scg::IEnumerable<double>? ask_matrix = null, scg::IEnumerable<double>? bid_matrix = null) {
      var val = new NoiseProcess();
      val.Symbol = symbol ?? _impl.Symbol;
      val.SecurityKey = security_key ?? _impl.SecurityKey;
      val.SecurityDesc = security_desc ?? _impl.SecurityDesc;
      val.NBooks = n_books ?? _impl.NBooks;
      val.LastBidSize = last_bid_size ?? _impl.LastBidSize;
      val.LastAskSize = last_ask_size ?? _impl.LastAskSize;
      val.LastBidPrice = last_bid_price ?? _impl.LastBidPrice;
      val.LastAskPrice = last_ask_price ?? _impl.LastAskPrice;
      val.NBidSizeChanges = n_bid_size_changes ?? _impl.NBidSizeChanges;
      val.NAskSizeChanges = n_ask_size_changes ?? _impl.NAskSizeChanges;
      val.BidSizeM1 = bid_size_m1 ?? _impl.BidSizeM1;
      val.BidSizeM2 = bid_size_m2 ?? _impl.BidSizeM2;
      val.BidSizeM20 = bid_size_m2_0 ?? _impl.BidSizeM20;
      val.BidSizeDx = bid_size_dx ?? _impl.BidSizeDx;
      val.AskSizeM1 = ask_size_m1 ?? _impl.AskSizeM1;
      val.AskSizeM2 = ask_size_m2 ?? _impl.AskSizeM2;
      val.AskSizeM20 = ask_size_m2_0 ?? _impl.AskSizeM20;
      val.AskSizeDx = ask_size_dx ?? _impl.AskSizeDx;
      val.CovarSizeC = covar_size_c ?? _impl.CovarSizeC;
      val.NBidPriceChanges = n_bid_price_changes ?? _impl.NBidPriceChanges;
      val.NAskPriceChanges = n_ask_price_changes ?? _impl.NAskPriceChanges;
      val.BidPriceM1 = bid_price_m1 ?? _impl.BidPriceM1;
      val.BidPriceM2 = bid_price_m2 ?? _impl.BidPriceM2;
      val.BidPriceM20 = bid_price_m2_0 ?? _impl.BidPriceM20;
      val.BidPriceDx = bid_price_dx ?? _impl.BidPriceDx;
      val.AskPriceM1 = ask_price_m1 ?? _impl.AskPriceM1;
      val.AskPriceM2 = ask_price_m2 ?? _impl.AskPriceM2;
      val.AskPriceM20 = ask_price_m2_0 ?? _impl.AskPriceM20;
      val.AskPriceDx = ask_price_dx ?? _impl.AskPriceDx;
      val.CovarPriceC = covar_price_c ?? _impl.CovarPriceC;
      // Timestamps are assigned by reference, so the result holds the same Timestamp object as
      // this instance or as the argument passed in.
      val.FirstUpdateTime = first_update_time ?? _impl.FirstUpdateTime;
      val.LastUpdateTime = last_update_time ?? _impl.LastUpdateTime;
      val.BidSizeSigma = bid_size_sigma ?? _impl.BidSizeSigma;
      val.AskSizeSigma = ask_size_sigma ?? _impl.AskSizeSigma;
      val.BidAskSizeRho = bid_ask_size_rho ?? _impl.BidAskSizeRho;
      val.BidPriceSigma = bid_price_sigma ?? _impl.BidPriceSigma;
      val.AskPriceSigma = ask_price_sigma ?? _impl.AskPriceSigma;
      val.BidAskPriceRho = bid_ask_price_rho ?? _impl.BidAskPriceRho;
      val.ImpliedImpactTheta = implied_impact_theta ?? _impl.ImpliedImpactTheta;
      // The new message starts with empty repeated fields, so AddRange copies the values in.
      // Passing an empty sequence gives an empty matrix, while null keeps the current entries.
      val.AskMatrix.AddRange(ask_matrix ?? _impl.AskMatrix);
      val.BidMatrix.AddRange(bid_matrix ?? _impl.BidMatrix);
      // val was built here and is not reachable elsewhere, so it is wrapped without a second
      // clone.
      return new NoiseProcessImmutable(val, false);
    }
    
  }
  
  /// <summary>
  /// Read-only view of a TradeInfo message. It follows the same construction, cloning, equality and
  /// default-value rules as NoiseProcessImmutable.
  /// </summary>
  public readonly struct TradeInfoImmutable: IImmutableMessage {

    /// <summary>
    /// The wrapped TradeInfo. It is shared with the caller only when the wrapper was created
    /// through the implicit conversion.
    /// </summary>
    private readonly TradeInfo _impl;
    
    public static pbr::MessageDescriptor Descriptor {
      get { return TradeInfo.Descriptor; }
    }
    
    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return TradeInfo.Descriptor; }
    }
    
    public int CalculateSize() { return _impl.CalculateSize(); }
    
    public void WriteTo(CodedOutputStream output) { _impl.WriteTo(output); }
    
    public TradeInfoImmutable(TradeInfo src) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(TradeInfo));
      }
      _impl = ((TradeInfo)src).Clone();
    }
    
    private TradeInfoImmutable(TradeInfo src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(TradeInfo));
      }
      _impl = clone? ((TradeInfo)src).Clone() : src;
    }
    
    public TradeInfo CloneToMutable() {
      return _impl.Clone();
    }
    
    /// <summary>
    /// Null maps to a null Nullable wrapper. Otherwise the message is wrapped as is, and later
    /// edits to it stay visible through the wrapper.
    /// </summary>
    public static implicit operator TradeInfoImmutable?(TradeInfo? other) {
      if (other == null) {
        return default(TradeInfoImmutable?);
      }
      else {
        return new TradeInfoImmutable(other, false);
      }
    }

    public override bool Equals(object other) {
      return other is TradeInfoImmutable && Equals((TradeInfoImmutable)other);
    }
    
    public bool Equals(TradeInfoImmutable other) {
      var val = _impl;
      return val.Equals(other._impl);
    }
    
    /// <summary>
    /// An empty Nullable is never equal to this instance. Otherwise the two wrapped messages are
    /// compared by value.
    /// </summary>
    public bool Equals(TradeInfoImmutable? other) {
      if (!other.HasValue) {
        return false;
      }
      var val = _impl;
      return val.Equals(((TradeInfoImmutable)other)._impl);
    }
    
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }
    
    public override string ToString() {
      var val = _impl;
      return val.ToString();
    }
    
    /// <summary>
    /// Goes through object.Equals and the overridden Equals(object), so == compares message
    /// contents rather than boxed references.
    /// </summary>
    public static bool operator ==(TradeInfoImmutable left, TradeInfoImmutable right) {
      return object.Equals(left, right);
    }
    
    public static bool operator !=(TradeInfoImmutable left, TradeInfoImmutable right) {
      return !(left == right);
    }
    
    // trade info
    
    public double MidReturn {
      get { return (double)_impl.MidReturn; }
    }
    
    public briribex.co2.AggressorSide AggressorSide {
      get { return _impl.AggressorSide; }
    }
    
    public uint TradeSize {
      get { return _impl.TradeSize; }
    }
    
    public ulong TradeTime {
      get { return _impl.TradeTime; }
    }
    
    public double TradePrice {
      get { return (double)_impl.TradePrice; }
    }
    
    /// <summary>
    /// Each null argument keeps the current value. Example: t.with(trade_size: 5) copies MidReturn,
    /// AggressorSide, TradeTime and TradePrice from t and sets TradeSize to 5, leaving t as it was.
    /// </summary>
    public TradeInfoImmutable with(double? mid_return = null, briribex.co2.AggressorSide? aggressor_side = null, uint? trade_size = null, ulong? trade_time = null, double? trade_price = null) {
      var val = new TradeInfo();
      val.MidReturn = mid_return ?? _impl.MidReturn;
      val.AggressorSide = aggressor_side ?? _impl.AggressorSide;
      val.TradeSize = trade_size ?? _impl.TradeSize;
      val.TradeTime = trade_time ?? _impl.TradeTime;
      val.TradePrice = trade_price ?? _impl.TradePrice;
      // The freshly built message is wrapped without cloning, since no other code holds a
      // reference to it.
      return new TradeInfoImmutable(val, false);
    }
    
  }
  
}

#pragma warning restore 1591, 0612, 3021
