/*
 * Wraps six protobuf message types (Slices, SliceDistribution, TradingDistribution, SlicesQuery,
 * TradingDistributionQuery, MDStream) in readonly structs that implement IImmutableMessage, each
 * holding a single private message instance. The public constructor deep-clones its input, while
 * the implicit conversion and the `with` methods wrap a message without copying it. Reads go
 * through getter-only properties: unset sub-message fields throw and have matching Has* checks,
 * and repeated fields are re-wrapped lazily through LINQ Select. Each `with` method builds a fresh
 * message, copying every field not passed in from the current one, so an "update" yields a new
 * value and leaves the old one as it was. Equality, hashing, text, size and serialization all
 * delegate to the wrapped message.
 */
using System.Linq;

namespace briribex.history {
/// <summary>
/// Read-only view of a Slices message, a list of Slice entries plus a Duration. Like every struct
/// in this namespace, default(SlicesImmutable) has a null `_impl`, so any member called on it
/// throws NullReferenceException.
/// </summary>
public readonly struct SlicesImmutable : briribex.api.IImmutableMessage {
  /// <summary>
  /// The only state of the struct. Being readonly, it cannot be reassigned after construction, and
  /// nothing in this struct ever mutates the message it points to.
  /// </summary>
  readonly Slices _impl;
  /// <summary>Protobuf serializable descriptor for message Slices.</summary>
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => Slices.Descriptor;
  /// <summary>
  /// Explicit interface implementation that returns the same descriptor as the static property.
  /// Callers holding only IImmutableMessage and callers using the static member therefore see one
  /// descriptor.
  /// </summary>
  Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor => Slices.Descriptor;

  public int CalculateSize() => _impl.CalculateSize();

  /// <summary>
  /// Serializes the wrapped message as is. Because the wrapped message cannot change through this
  /// struct, the size from CalculateSize matches what this writes.
  /// </summary>
  public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

  /// <summary>
  /// Deep-clones the source, so changes the caller later makes to `src` do not show through this
  /// value. A null source throws NullReferenceException rather than producing an empty wrapper.
  /// </summary>
  public SlicesImmutable(Slices src) {
    if (src == null) throw new System.NullReferenceException("Slices");
    _impl = src.Clone();
  }
  /// <summary>
  /// Wraps without copying when `clone` is false, so the struct then shares the instance. Every
  /// call in this struct passes false: the implicit conversion (the caller keeps an alias) and
  /// `with` (the message is freshly built and held nowhere else).
  /// </summary>
  SlicesImmutable(Slices src, bool clone) {
    if (src == null) throw new System.NullReferenceException("Slices");
    _impl = clone ? src.Clone() : src;
  }
  /// <summary>Return an mutable clone of internal implementation object.</summary>
  public Slices CloneToMutable() => _impl.Clone();

  /// <summary>Implicit conversion to SlicesImmutable from mutable Slices</summary>
  public static implicit operator SlicesImmutable?(Slices other) {
    // A null mutable message becomes a null nullable struct instead of throwing, unlike the public
    // constructor.
    if (other == null) return null;
    // No clone is made, so the caller must not mutate `other` afterwards, or the "immutable" value
    // changes with it. Use the public constructor when the source stays in use.
    return new SlicesImmutable(other, false);
  }

  /// <summary>Equals.</summary>
  public override bool Equals(object other) => other is SlicesImmutable && Equals((SlicesImmutable)other);
  /// <summary>Equals SlicesImmutable.</summary>
  public bool Equals(SlicesImmutable other) => _impl.Equals(other._impl);
  /// <summary>Equals SlicesImmutable.</summary>
  public bool Equals(SlicesImmutable? other) {
    // A null nullable never equals a wrapper. Otherwise equality is the protobuf field-by-field
    // comparison of the two wrapped messages, not reference identity.
    if (!other.HasValue) return false;
    return _impl.Equals(other.Value._impl);
  }

  /// <summary>Compute hash code.</summary>
  public override int GetHashCode() => _impl.GetHashCode();
  /// <summary>Return text representation useful for debugging.</summary>
  public override string ToString() {
    // Returns the protobuf text form of the wrapped message.
    return _impl.ToString();
  }
  /// <summary>Equals operator.</summary>
  public static bool operator ==(SlicesImmutable left, SlicesImmutable right) => object.Equals(left, right);
  /// <summary>Not-Equals operator.</summary>
  public static bool operator !=(SlicesImmutable left, SlicesImmutable right) => !(left == right);

  /// <summary>
  /// Evaluated anew on each enumeration: each Slice is wrapped through the implicit conversion, so
  /// nothing is copied and each element shares the wrapped message's objects. A null element would
  /// make `.Value` throw.
  /// </summary>
  public System.Collections.Generic.IEnumerable<SliceImmutable> SliceVec => _impl.SliceVec.Select(t => ((SliceImmutable?)t).Value);
  public Google.Protobuf.WellKnownTypes.Duration DT {
    // Throws when DT is unset, rather than returning null; check HasDT first.
    get => _impl.DT ?? throw new System.NullReferenceException("DT");
  }
  public bool HasDT => _impl.DT != null;
  /// <summary>
  /// Returns a new value with the given fields replaced and the rest copied. For example, with(d_t:
  /// x) keeps the current slice list and sets DT to x. Null means "keep", so this method cannot
  /// clear DT. Pass an empty sequence to get an empty slice list.
  /// </summary>
  public SlicesImmutable with(
      System.Collections.Generic.IEnumerable<Slice> slice_vec = null,
      Google.Protobuf.WellKnownTypes.Duration d_t = null) {
    var msg = new Slices();
    // The new message starts empty, so the list is either exactly `slice_vec` or a copy of the
    // current entries, never both. The entries are added by reference, not cloned.
    msg.SliceVec.AddRange(slice_vec ?? _impl.SliceVec);
    // If both the argument and the current DT are null, DT stays unset and HasDT on the result is
    // false.
    msg.DT = d_t ?? _impl.DT;
    // `msg` was built here and is referenced nowhere else, so it is wrapped without a second
    // clone.
    return new SlicesImmutable(msg, false);
  }
}
/// <summary>
/// Read-only view of a SliceDistribution message: a Begin/End timestamp pair and doubles for volume
/// total, the mean and variance of volume, price and return. Construction, conversion, equality and
/// `with` follow the same rules as SlicesImmutable.
/// </summary>
public readonly struct SliceDistributionImmutable : briribex.api.IImmutableMessage {
  readonly SliceDistribution _impl;
  /// <summary>Protobuf serializable descriptor for message SliceDistribution.</summary>
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => SliceDistribution.Descriptor;
  Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor => SliceDistribution.Descriptor;

  public int CalculateSize() => _impl.CalculateSize();

  public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

  public SliceDistributionImmutable(SliceDistribution src) {
    if (src == null) throw new System.NullReferenceException("SliceDistribution");
    // Deep copy, so mutations of `src` after construction do not affect this value.
    _impl = src.Clone();
  }
  SliceDistributionImmutable(SliceDistribution src, bool clone) {
    if (src == null) throw new System.NullReferenceException("SliceDistribution");
    _impl = clone ? src.Clone() : src;
  }
  /// <summary>Return an mutable clone of internal implementation object.</summary>
  public SliceDistribution CloneToMutable() => _impl.Clone();

  /// <summary>Implicit conversion to SliceDistributionImmutable from mutable SliceDistribution</summary>
  public static implicit operator SliceDistributionImmutable?(SliceDistribution other) {
    if (other == null) return null;
    // Shares `other` without copying, as in the other conversions in this file.
    return new SliceDistributionImmutable(other, false);
  }

  /// <summary>Equals.</summary>
  public override bool Equals(object other) => other is SliceDistributionImmutable && Equals((SliceDistributionImmutable)other);
  /// <summary>Equals SliceDistributionImmutable.</summary>
  public bool Equals(SliceDistributionImmutable other) => _impl.Equals(other._impl);
  /// <summary>Equals SliceDistributionImmutable.</summary>
  public bool Equals(SliceDistributionImmutable? other) {
    if (!other.HasValue) return false;
    // Equal when all fields of the two wrapped messages compare equal.
    return _impl.Equals(other.Value._impl);
  }

  /// <summary>Compute hash code.</summary>
  public override int GetHashCode() => _impl.GetHashCode();
  /// <summary>Return text representation useful for debugging.</summary>
  public override string ToString() {
    return _impl.ToString();
  }
  /// <summary>Equals operator.</summary>
  public static bool operator ==(SliceDistributionImmutable left, SliceDistributionImmutable right) => object.Equals(left, right);
  /// <summary>Not-Equals operator.</summary>
  public static bool operator !=(SliceDistributionImmutable left, SliceDistributionImmutable right) => !(left == right);

  public Google.Protobuf.WellKnownTypes.Timestamp Begin {
    // Timestamp fields throw when unset; HasBegin and HasEnd report presence without throwing.
    get => _impl.Begin ?? throw new System.NullReferenceException("Begin");
  }
  public bool HasBegin => _impl.Begin != null;
  public Google.Protobuf.WellKnownTypes.Timestamp End {
    get => _impl.End ?? throw new System.NullReferenceException("End");
  }
  public bool HasEnd => _impl.End != null;
  /// <summary>
  /// Scalar doubles have no Has* check. An unset field reads as 0, so "unset" and "explicitly zero"
  /// look the same here.
  /// </summary>
  public double VolumeTotal => _impl.VolumeTotal;
  public double VolumeMean => _impl.VolumeMean;
  public double VolumeVariance => _impl.VolumeVariance;
  public double PriceMean => _impl.PriceMean;
  public double PriceVariance => _impl.PriceVariance;
  public double ReturnMean => _impl.ReturnMean;
  public double ReturnVariance => _impl.ReturnVariance;
  /// <summary>
  /// Each nullable double distinguishes "keep" (null) from a new value. For example,
  /// with(price_mean: 2.5) yields a copy whose PriceMean is 2.5 and whose other eight fields equal
  /// the current ones; with(price_mean: 0) really sets 0.
  /// </summary>
  public SliceDistributionImmutable with(
      Google.Protobuf.WellKnownTypes.Timestamp begin = null,
      Google.Protobuf.WellKnownTypes.Timestamp end = null,
      double? volume_total = null,
      double? volume_mean = null,
      double? volume_variance = null,
      double? price_mean = null,
      double? price_variance = null,
      double? return_mean = null,
      double? return_variance = null) {
    // The object initializer assigns every field of the message, so the result never keeps
    // protobuf defaults for fields the source had set.
    var msg = new SliceDistribution() {
      Begin = begin ?? _impl.Begin,
      End = end ?? _impl.End,
      VolumeTotal = volume_total ?? _impl.VolumeTotal,
      VolumeMean = volume_mean ?? _impl.VolumeMean,
      VolumeVariance = volume_variance ?? _impl.VolumeVariance,
      PriceMean = price_mean ?? _impl.PriceMean,
      PriceVariance = price_variance ?? _impl.PriceVariance,
      ReturnMean = return_mean ?? _impl.ReturnMean,
      ReturnVariance = return_variance ?? _impl.ReturnVariance,
    };
    // Freshly built message, so it is wrapped without cloning.
    return new SliceDistributionImmutable(msg, false);
  }
}
/// <summary>
/// Read-only view of a TradingDistribution message: total volume, mean, variance and skewness for
/// volume, price and return, a slice Duration, two day counts and a repeated list of
/// SliceDistribution entries. Construction, conversion and equality follow the same rules as the
/// other structs in this file.
/// </summary>
public readonly struct TradingDistributionImmutable : briribex.api.IImmutableMessage {
  readonly TradingDistribution _impl;
  /// <summary>Protobuf serializable descriptor for message TradingDistribution.</summary>
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => TradingDistribution.Descriptor;
  Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor => TradingDistribution.Descriptor;

  public int CalculateSize() => _impl.CalculateSize();

  public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

  public TradingDistributionImmutable(TradingDistribution src) {
    if (src == null) throw new System.NullReferenceException("TradingDistribution");
    // Deep copy that includes the nested Xslices list, so the caller's later changes to it do not
    // leak in.
    _impl = src.Clone();
  }
  TradingDistributionImmutable(TradingDistribution src, bool clone) {
    if (src == null) throw new System.NullReferenceException("TradingDistribution");
    _impl = clone ? src.Clone() : src;
  }
  /// <summary>Return an mutable clone of internal implementation object.</summary>
  public TradingDistribution CloneToMutable() => _impl.Clone();

  /// <summary>Implicit conversion to TradingDistributionImmutable from mutable TradingDistribution</summary>
  public static implicit operator TradingDistributionImmutable?(TradingDistribution other) {
    if (other == null) return null;
    // Wraps without copying; the nested list is shared with the caller's object too.
    return new TradingDistributionImmutable(other, false);
  }

  /// <summary>Equals.</summary>
  public override bool Equals(object other) => other is TradingDistributionImmutable && Equals((TradingDistributionImmutable)other);
  /// <summary>Equals TradingDistributionImmutable.</summary>
  public bool Equals(TradingDistributionImmutable other) => _impl.Equals(other._impl);
  /// <summary>Equals TradingDistributionImmutable.</summary>
  public bool Equals(TradingDistributionImmutable? other) {
    if (!other.HasValue) return false;
    // Comparison covers the repeated Xslices, element by element in order, besides the scalars.
    return _impl.Equals(other.Value._impl);
  }

  /// <summary>Compute hash code.</summary>
  public override int GetHashCode() => _impl.GetHashCode();
  /// <summary>Return text representation useful for debugging.</summary>
  public override string ToString() {
    return _impl.ToString();
  }
  /// <summary>Equals operator.</summary>
  public static bool operator ==(TradingDistributionImmutable left, TradingDistributionImmutable right) => object.Equals(left, right);
  /// <summary>Not-Equals operator.</summary>
  public static bool operator !=(TradingDistributionImmutable left, TradingDistributionImmutable right) => !(left == right);

  public double VolumeTotal => _impl.VolumeTotal;
  public double VolumeMean => _impl.VolumeMean;
  public double VolumeVariance => _impl.VolumeVariance;
  public double VolumeSkewness => _impl.VolumeSkewness;
  public double PriceMean => _impl.PriceMean;
  public double PriceVariance => _impl.PriceVariance;
  public double PriceSkewness => _impl.PriceSkewness;
  public double ReturnMean => _impl.ReturnMean;
  public double ReturnVariance => _impl.ReturnVariance;
  public double ReturnSkewness => _impl.ReturnSkewness;
  public Google.Protobuf.WellKnownTypes.Duration SliceDt {
    // Throws when SliceDt is unset; check HasSliceDt first.
    get => _impl.SliceDt ?? throw new System.NullReferenceException("SliceDt");
  }
  public bool HasSliceDt => _impl.SliceDt != null;
  /// <summary>
  /// NormalizedDays and NumDays are plain doubles that read 0 when unset, as with the other
  /// scalars.
  /// </summary>
  public double NormalizedDays => _impl.NormalizedDays;
  public double NumDays => _impl.NumDays;
  /// <summary>
  /// Lazy projection re-run on each enumeration. Each SliceDistribution is wrapped by the
  /// non-cloning conversion, so elements share the wrapped message's objects.
  /// </summary>
  public System.Collections.Generic.IEnumerable<SliceDistributionImmutable> Xslices => _impl.Xslices.Select(t => ((SliceDistributionImmutable?)t).Value);
  /// <summary>
  /// Fourteen optional arguments, one per field. Null keeps the current value, so SliceDt cannot be
  /// cleared through this method, while xslices: an empty sequence yields an empty list.
  /// </summary>
  public TradingDistributionImmutable with(
      double? volume_total = null,
      double? volume_mean = null,
      double? volume_variance = null,
      double? volume_skewness = null,
      double? price_mean = null,
      double? price_variance = null,
      double? price_skewness = null,
      double? return_mean = null,
      double? return_variance = null,
      double? return_skewness = null,
      Google.Protobuf.WellKnownTypes.Duration slice_dt = null,
      double? normalized_days = null,
      double? num_days = null,
      System.Collections.Generic.IEnumerable<SliceDistribution> xslices = null) {
    var msg = new TradingDistribution();
    // Fields are copied one at a time in declaration order; each assignment reads the old message
    // and writes only the new one, so the order has no effect on the result.
    msg.VolumeTotal = volume_total ?? _impl.VolumeTotal;
    msg.VolumeMean = volume_mean ?? _impl.VolumeMean;
    msg.VolumeVariance = volume_variance ?? _impl.VolumeVariance;
    msg.VolumeSkewness = volume_skewness ?? _impl.VolumeSkewness;
    msg.PriceMean = price_mean ?? _impl.PriceMean;
    msg.PriceVariance = price_variance ?? _impl.PriceVariance;
    msg.PriceSkewness = price_skewness ?? _impl.PriceSkewness;
    msg.ReturnMean = return_mean ?? _impl.ReturnMean;
    msg.ReturnVariance = return_variance ?? _impl.ReturnVariance;
    msg.ReturnSkewness = return_skewness ?? _impl.ReturnSkewness;
    // Assigns the existing Duration object when no argument is given, so both messages then refer
    // to the same instance.
    msg.SliceDt = slice_dt ?? _impl.SliceDt;
    msg.NormalizedDays = normalized_days ?? _impl.NormalizedDays;
    msg.NumDays = num_days ?? _impl.NumDays;
    // Replaces the list wholesale when `xslices` is given; there is no way to append to the
    // current entries here.
    msg.Xslices.AddRange(xslices ?? _impl.Xslices);
    // Freshly built message, wrapped without cloning.
    return new TradingDistributionImmutable(msg, false);
  }
}
/// <summary>
/// Read-only view of a SlicesQuery message: venue, symbol, security type and description, a
/// Begin/End range and a Duration step. Construction, conversion, equality and `with` follow the
/// same rules as the other structs in this file.
/// </summary>
public readonly struct SlicesQueryImmutable : briribex.api.IImmutableMessage {
  readonly SlicesQuery _impl;
  /// <summary>Protobuf serializable descriptor for message SlicesQuery.</summary>
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => SlicesQuery.Descriptor;
  Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor => SlicesQuery.Descriptor;

  public int CalculateSize() => _impl.CalculateSize();

  public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

  public SlicesQueryImmutable(SlicesQuery src) {
    if (src == null) throw new System.NullReferenceException("SlicesQuery");
    // Deep copy protects this value from later changes to `src`.
    _impl = src.Clone();
  }
  SlicesQueryImmutable(SlicesQuery src, bool clone) {
    if (src == null) throw new System.NullReferenceException("SlicesQuery");
    _impl = clone ? src.Clone() : src;
  }
  /// <summary>Return an mutable clone of internal implementation object.</summary>
  public SlicesQuery CloneToMutable() => _impl.Clone();

  /// <summary>Implicit conversion to SlicesQueryImmutable from mutable SlicesQuery</summary>
  public static implicit operator SlicesQueryImmutable?(SlicesQuery other) {
    if (other == null) return null;
    // Non-cloning wrap; the caller keeps a live alias.
    return new SlicesQueryImmutable(other, false);
  }

  /// <summary>Equals.</summary>
  public override bool Equals(object other) => other is SlicesQueryImmutable && Equals((SlicesQueryImmutable)other);
  /// <summary>Equals SlicesQueryImmutable.</summary>
  public bool Equals(SlicesQueryImmutable other) => _impl.Equals(other._impl);
  /// <summary>Equals SlicesQueryImmutable.</summary>
  public bool Equals(SlicesQueryImmutable? other) {
    if (!other.HasValue) return false;
    // Equal when every query field matches, including the timestamps and the duration.
    return _impl.Equals(other.Value._impl);
  }

  /// <summary>Compute hash code.</summary>
  public override int GetHashCode() => _impl.GetHashCode();
  /// <summary>Return text representation useful for debugging.</summary>
  public override string ToString() {
    return _impl.ToString();
  }
  /// <summary>Equals operator.</summary>
  public static bool operator ==(SlicesQueryImmutable left, SlicesQueryImmutable right) => object.Equals(left, right);
  /// <summary>Not-Equals operator.</summary>
  public static bool operator !=(SlicesQueryImmutable left, SlicesQueryImmutable right) => !(left == right);

  public briribex.api.Venue Exchange {
    // Enum fields read as the enum's zero value when unset; there is no presence check.
    get => _impl.Exchange;
  }
  public string Symbol {
    // Protobuf string fields read as an empty string when unset, not null.
    get => _impl.Symbol;
  }
  public briribex.api.SecurityType SecurityType {
    get => _impl.SecurityType;
  }
  public string SecurityDesc {
    get => _impl.SecurityDesc;
  }
  public Google.Protobuf.WellKnownTypes.Timestamp Begin {
    // Begin, End and DT throw when unset; the Has* properties check presence first.
    get => _impl.Begin ?? throw new System.NullReferenceException("Begin");
  }
  public bool HasBegin => _impl.Begin != null;
  public Google.Protobuf.WellKnownTypes.Timestamp End {
    get => _impl.End ?? throw new System.NullReferenceException("End");
  }
  public bool HasEnd => _impl.End != null;
  public Google.Protobuf.WellKnownTypes.Duration DT {
    get => _impl.DT ?? throw new System.NullReferenceException("DT");
  }
  public bool HasDT => _impl.DT != null;
  /// <summary>
  /// Nullable enum parameters let a caller pass any Venue or SecurityType, including the zero
  /// member, and have it applied. For strings, null keeps the old value while "" sets an empty one.
  /// </summary>
  public SlicesQueryImmutable with(
      briribex.api.Venue? exchange = null,
      string symbol = null,
      briribex.api.SecurityType? security_type = null,
      string security_desc = null,
      Google.Protobuf.WellKnownTypes.Timestamp begin = null,
      Google.Protobuf.WellKnownTypes.Timestamp end = null,
      Google.Protobuf.WellKnownTypes.Duration d_t = null) {
    var msg = new SlicesQuery();
    // `??` on the nullable enum falls back to the current value only when no argument was given.
    msg.Exchange = exchange ?? _impl.Exchange;
    msg.Symbol = symbol ?? _impl.Symbol;
    msg.SecurityType = security_type ?? _impl.SecurityType;
    msg.SecurityDesc = security_desc ?? _impl.SecurityDesc;
    // Begin, End and DT are assigned by reference from the current message when not overridden.
    msg.Begin = begin ?? _impl.Begin;
    msg.End = end ?? _impl.End;
    msg.DT = d_t ?? _impl.DT;
    // Freshly built message, wrapped without cloning.
    return new SlicesQueryImmutable(msg, false);
  }
}
/// <summary>
/// Read-only view of a TradingDistributionQuery message. It has the same seven fields and the same
/// getter, presence and `with` rules as SlicesQueryImmutable, but a distinct type, so the two never
/// compare equal to each other.
/// </summary>
public readonly struct TradingDistributionQueryImmutable : briribex.api.IImmutableMessage {
  readonly TradingDistributionQuery _impl;
  /// <summary>Protobuf serializable descriptor for message TradingDistributionQuery.</summary>
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => TradingDistributionQuery.Descriptor;
  Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor => TradingDistributionQuery.Descriptor;

  public int CalculateSize() => _impl.CalculateSize();

  public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

  public TradingDistributionQueryImmutable(TradingDistributionQuery src) {
    if (src == null) throw new System.NullReferenceException("TradingDistributionQuery");
    // Deep copy, so later mutation of `src` does not reach this value.
    _impl = src.Clone();
  }
  TradingDistributionQueryImmutable(TradingDistributionQuery src, bool clone) {
    if (src == null) throw new System.NullReferenceException("TradingDistributionQuery");
    _impl = clone ? src.Clone() : src;
  }
  /// <summary>Return an mutable clone of internal implementation object.</summary>
  public TradingDistributionQuery CloneToMutable() => _impl.Clone();

  /// <summary>Implicit conversion to TradingDistributionQueryImmutable from mutable TradingDistributionQuery</summary>
  public static implicit operator TradingDistributionQueryImmutable?(TradingDistributionQuery other) {
    if (other == null) return null;
    // Non-cloning wrap, as with the other implicit conversions in this file.
    return new TradingDistributionQueryImmutable(other, false);
  }

  /// <summary>Equals.</summary>
  public override bool Equals(object other) => other is TradingDistributionQueryImmutable && Equals((TradingDistributionQueryImmutable)other);
  /// <summary>Equals TradingDistributionQueryImmutable.</summary>
  public bool Equals(TradingDistributionQueryImmutable other) => _impl.Equals(other._impl);
  /// <summary>Equals TradingDistributionQueryImmutable.</summary>
  public bool Equals(TradingDistributionQueryImmutable? other) {
    if (!other.HasValue) return false;
    // A null nullable is unequal; otherwise the protobuf field comparison decides.
    return _impl.Equals(other.Value._impl);
  }

  /// <summary>Compute hash code.</summary>
  public override int GetHashCode() => _impl.GetHashCode();
  /// <summary>Return text representation useful for debugging.</summary>
  public override string ToString() {
    return _impl.ToString();
  }
  /// <summary>Equals operator.</summary>
  public static bool operator ==(TradingDistributionQueryImmutable left, TradingDistributionQueryImmutable right) => object.Equals(left, right);
  /// <summary>Not-Equals operator.</summary>
  public static bool operator !=(TradingDistributionQueryImmutable left, TradingDistributionQueryImmutable right) => !(left == right);

  public briribex.api.Venue Exchange {
    // Reads as the zero enum member when unset.
    get => _impl.Exchange;
  }
  public string Symbol {
    get => _impl.Symbol;
  }
  public briribex.api.SecurityType SecurityType {
    get => _impl.SecurityType;
  }
  public string SecurityDesc {
    get => _impl.SecurityDesc;
  }
  public Google.Protobuf.WellKnownTypes.Timestamp Begin {
    // Throws when unset; use HasBegin, HasEnd or HasDT to test first.
    get => _impl.Begin ?? throw new System.NullReferenceException("Begin");
  }
  public bool HasBegin => _impl.Begin != null;
  public Google.Protobuf.WellKnownTypes.Timestamp End {
    get => _impl.End ?? throw new System.NullReferenceException("End");
  }
  public bool HasEnd => _impl.End != null;
  public Google.Protobuf.WellKnownTypes.Duration DT {
    get => _impl.DT ?? throw new System.NullReferenceException("DT");
  }
  public bool HasDT => _impl.DT != null;
  /// <summary>
  /// Same semantics as the SlicesQuery variant: null arguments keep current values, so timestamps
  /// and the duration cannot be cleared this way.
  /// </summary>
  public TradingDistributionQueryImmutable with(
      briribex.api.Venue? exchange = null,
      string symbol = null,
      briribex.api.SecurityType? security_type = null,
      string security_desc = null,
      Google.Protobuf.WellKnownTypes.Timestamp begin = null,
      Google.Protobuf.WellKnownTypes.Timestamp end = null,
      Google.Protobuf.WellKnownTypes.Duration d_t = null) {
    var msg = new TradingDistributionQuery();
    msg.Exchange = exchange ?? _impl.Exchange;
    msg.Symbol = symbol ?? _impl.Symbol;
    msg.SecurityType = security_type ?? _impl.SecurityType;
    msg.SecurityDesc = security_desc ?? _impl.SecurityDesc;
    msg.Begin = begin ?? _impl.Begin;
    msg.End = end ?? _impl.End;
    msg.DT = d_t ?? _impl.DT;
    // Freshly built message, wrapped without cloning.
    return new TradingDistributionQueryImmutable(msg, false);
  }
}
/// <summary>
/// Read-only view of an MDStream message, whose only field is a repeated list of
/// MarketDataIncrementalRefresh entries. Construction, conversion and equality follow the same
/// rules as the other structs in this file.
/// </summary>
public readonly struct MDStreamImmutable : briribex.api.IImmutableMessage {
  readonly MDStream _impl;
  /// <summary>Protobuf serializable descriptor for message MDStream.</summary>
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => MDStream.Descriptor;
  Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor => MDStream.Descriptor;

  public int CalculateSize() => _impl.CalculateSize();

  public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

  public MDStreamImmutable(MDStream src) {
    if (src == null) throw new System.NullReferenceException("MDStream");
    // Deep copy that includes every entry in Md.
    _impl = src.Clone();
  }
  MDStreamImmutable(MDStream src, bool clone) {
    if (src == null) throw new System.NullReferenceException("MDStream");
    _impl = clone ? src.Clone() : src;
  }
  /// <summary>Return an mutable clone of internal implementation object.</summary>
  public MDStream CloneToMutable() => _impl.Clone();

  /// <summary>Implicit conversion to MDStreamImmutable from mutable MDStream</summary>
  public static implicit operator MDStreamImmutable?(MDStream other) {
    if (other == null) return null;
    // Non-cloning wrap; entries stay shared with the caller's message.
    return new MDStreamImmutable(other, false);
  }

  /// <summary>Equals.</summary>
  public override bool Equals(object other) => other is MDStreamImmutable && Equals((MDStreamImmutable)other);
  /// <summary>Equals MDStreamImmutable.</summary>
  public bool Equals(MDStreamImmutable other) => _impl.Equals(other._impl);
  /// <summary>Equals MDStreamImmutable.</summary>
  public bool Equals(MDStreamImmutable? other) {
    if (!other.HasValue) return false;
    // Equal when both Md lists have equal entries in the same order.
    return _impl.Equals(other.Value._impl);
  }

  /// <summary>Compute hash code.</summary>
  public override int GetHashCode() => _impl.GetHashCode();
  /// <summary>Return text representation useful for debugging.</summary>
  public override string ToString() {
    return _impl.ToString();
  }
  /// <summary>Equals operator.</summary>
  public static bool operator ==(MDStreamImmutable left, MDStreamImmutable right) => object.Equals(left, right);
  /// <summary>Not-Equals operator.</summary>
  public static bool operator !=(MDStreamImmutable left, MDStreamImmutable right) => !(left == right);

  /// <summary>
  /// Lazy projection: each enumeration wraps the live entries through the non-cloning conversion,
  /// so no entry is copied.
  /// </summary>
  public System.Collections.Generic.IEnumerable<MarketDataIncrementalRefreshImmutable> Md => _impl.Md.Select(t => ((MarketDataIncrementalRefreshImmutable?)t).Value);
  /// <summary>
  /// With no argument, returns a new wrapper over a new message holding the same entry references.
  /// A supplied sequence replaces the list; an empty one produces an empty stream.
  /// </summary>
  public MDStreamImmutable with(System.Collections.Generic.IEnumerable<MarketDataIncrementalRefresh> md = null) {
    var msg = new MDStream();
    msg.Md.AddRange(md ?? _impl.Md);
    return new MDStreamImmutable(msg, false);
  }
}
} // namespace briribex.history
