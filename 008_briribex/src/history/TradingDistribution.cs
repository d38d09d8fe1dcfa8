/*
 * Holds volume, price and return statistics as doubles, plus a Duration, two day counts and a list
 * of SliceDistribution entries, as a protocol buffers message that converts to and from the binary
 * wire format. Parser builds an empty instance and fills it through MergeFrom(CodedInputStream),
 * while serializing pairs CalculateSize with WriteTo, which must skip exactly the same fields so
 * the counted length matches the bytes written. A double equal to zero and a null Duration are
 * never written, hashed or merged, so a field set to zero cannot be told apart from one that was
 * never set. Tags the reader does not recognize are kept in the unknown-field set and written back
 * out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.history {

  public sealed class TradingDistribution : pb::IMessage<TradingDistribution>, briribex.api.IImmutableMessage {
    /// <summary>
    /// The factory gives the parser a fresh empty instance for each parse; the wire data is then
    /// merged into it.
    /// </summary>
    private static readonly pb::MessageParser<TradingDistribution> _parser = new pb::MessageParser<TradingDistribution>(() => new TradingDistribution());
    /// <summary>
    /// Stays null until an unrecognized tag is read or merged in; every use below checks for null
    /// first, so null simply means no unknown fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TradingDistribution> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 6 is this message's position in the reflection descriptor's message list, so it
      // depends on the order of message definitions there.
      get { return global::briribex.history.HistoricalDataServiceReflection.Descriptor.MessageTypes[6]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TradingDistribution() {
    }

    /// <summary>
    /// Scalars are copied by value, while the Duration and the list are cloned, so changing the
    /// copy's nested data leaves the source untouched; a null Duration stays null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TradingDistribution(TradingDistribution other) : this() {
      volumeTotal_ = other.volumeTotal_;
      volumeMean_ = other.volumeMean_;
      volumeVariance_ = other.volumeVariance_;
      volumeSkewness_ = other.volumeSkewness_;
      priceMean_ = other.priceMean_;
      priceVariance_ = other.priceVariance_;
      priceSkewness_ = other.priceSkewness_;
      returnMean_ = other.returnMean_;
      returnVariance_ = other.returnVariance_;
      returnSkewness_ = other.returnSkewness_;
      sliceDt_ = other.sliceDt_ != null ? other.sliceDt_.Clone() : null;
      normalizedDays_ = other.normalizedDays_;
      numDays_ = other.numDays_;
      xslices_ = other.xslices_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TradingDistribution Clone() {
      return new TradingDistribution(this);
    }

    /// <summary>Field number for the "volume_total" field.</summary>
    public const int VolumeTotalFieldNumber = 5;
    /// <summary>
    /// Field 5 with wire type 1 (fixed 64-bit) gives tag 5*8+1 = 41, which fits in one varint byte.
    /// </summary>
    private double volumeTotal_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double VolumeTotal {
      get { return volumeTotal_; }
      set {
        volumeTotal_ = value;
      }
    }

    /// <summary>Field number for the "volume_mean" field.</summary>
    public const int VolumeMeanFieldNumber = 10;
    private double volumeMean_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double VolumeMean {
      get { return volumeMean_; }
      set {
        volumeMean_ = value;
      }
    }

    /// <summary>Field number for the "volume_variance" field.</summary>
    public const int VolumeVarianceFieldNumber = 20;
    /// <summary>
    /// Tag 20*8+1 = 161 is above 127, so as a varint it takes two bytes, 161 and 1, as WriteTo
    /// shows.
    /// </summary>
    private double volumeVariance_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double VolumeVariance {
      get { return volumeVariance_; }
      set {
        volumeVariance_ = value;
      }
    }

    /// <summary>Field number for the "volume_skewness" field.</summary>
    public const int VolumeSkewnessFieldNumber = 30;
    private double volumeSkewness_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double VolumeSkewness {
      get { return volumeSkewness_; }
      set {
        volumeSkewness_ = value;
      }
    }

    /// <summary>Field number for the "price_mean" field.</summary>
    public const int PriceMeanFieldNumber = 40;
    private double priceMean_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double PriceMean {
      get { return priceMean_; }
      set {
        priceMean_ = value;
      }
    }

    /// <summary>Field number for the "price_variance" field.</summary>
    public const int PriceVarianceFieldNumber = 50;
    private double priceVariance_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double PriceVariance {
      get { return priceVariance_; }
      set {
        priceVariance_ = value;
      }
    }

    /// <summary>Field number for the "price_skewness" field.</summary>
    public const int PriceSkewnessFieldNumber = 60;
    private double priceSkewness_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double PriceSkewness {
      get { return priceSkewness_; }
      set {
        priceSkewness_ = value;
      }
    }

    /// <summary>Field number for the "return_mean" field.</summary>
    public const int ReturnMeanFieldNumber = 70;
    private double returnMean_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double ReturnMean {
      get { return returnMean_; }
      set {
        returnMean_ = value;
      }
    }

    /// <summary>Field number for the "return_variance" field.</summary>
    public const int ReturnVarianceFieldNumber = 80;
    private double returnVariance_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double ReturnVariance {
      get { return returnVariance_; }
      set {
        returnVariance_ = value;
      }
    }

    /// <summary>Field number for the "return_skewness" field.</summary>
    public const int ReturnSkewnessFieldNumber = 90;
    private double returnSkewness_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double ReturnSkewness {
      get { return returnSkewness_; }
      set {
        returnSkewness_ = value;
      }
    }

    /// <summary>Field number for the "slice_dt" field.</summary>
    public const int SliceDtFieldNumber = 150;
    /// <summary>
    /// Null means absent; a non-null Duration is written even when it holds a zero length, unlike
    /// the zero-skipped doubles.
    /// </summary>
    private global::Google.Protobuf.WellKnownTypes.Duration sliceDt_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.WellKnownTypes.Duration SliceDt {
      get { return sliceDt_; }
      set {
        sliceDt_ = value;
      }
    }

    /// <summary>Field number for the "normalized_days" field.</summary>
    public const int NormalizedDaysFieldNumber = 160;
    private double normalizedDays_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double NormalizedDays {
      get { return normalizedDays_; }
      set {
        normalizedDays_ = value;
      }
    }

    /// <summary>Field number for the "num_days" field.</summary>
    public const int NumDaysFieldNumber = 170;
    private double numDays_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double NumDays {
      get { return numDays_; }
      set {
        numDays_ = value;
      }
    }

    /// <summary>Field number for the "xslices" field.</summary>
    public const int XslicesFieldNumber = 200;
    /// <summary>
    /// Tag 1602 = 200*8+2 marks each element as a length-delimited message; every list entry is
    /// written under its own copy of this tag.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.history.SliceDistribution> _repeated_xslices_codec
        = pb::FieldCodec.ForMessage(1602, global::briribex.history.SliceDistribution.Parser);
    /// <summary>
    /// Readonly and never null, so the property has no setter and callers change the list in place.
    /// </summary>
    private readonly pbc::RepeatedField<global::briribex.history.SliceDistribution> xslices_ = new pbc::RepeatedField<global::briribex.history.SliceDistribution>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::briribex.history.SliceDistribution> Xslices {
      get { return xslices_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as-cast yields null for any other type, and the typed overload then returns false.
      return Equals(other as TradingDistribution);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TradingDistribution other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Bitwise comparison makes NaN equal to a NaN with identical bits, and treats 0.0 and -0.0
      // as different.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(VolumeTotal, other.VolumeTotal)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(VolumeMean, other.VolumeMean)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(VolumeVariance, other.VolumeVariance)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(VolumeSkewness, other.VolumeSkewness)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(PriceMean, other.PriceMean)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(PriceVariance, other.PriceVariance)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(PriceSkewness, other.PriceSkewness)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(ReturnMean, other.ReturnMean)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(ReturnVariance, other.ReturnVariance)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(ReturnSkewness, other.ReturnSkewness)) return false;
      // object.Equals returns true when both are null and false when only one is.
      if (!object.Equals(SliceDt, other.SliceDt)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(NormalizedDays, other.NormalizedDays)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(NumDays, other.NumDays)) return false;
      // Compares element by element, so the same entries in a different order are unequal.
      if(!xslices_.Equals(other.xslices_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Zero fields are skipped, so an unset field and one set to zero hash alike; XOR keeps the
      // result independent of the order fields are combined.
      if (VolumeTotal != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(VolumeTotal);
      if (VolumeMean != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(VolumeMean);
      if (VolumeVariance != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(VolumeVariance);
      if (VolumeSkewness != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(VolumeSkewness);
      if (PriceMean != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(PriceMean);
      if (PriceVariance != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(PriceVariance);
      if (PriceSkewness != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(PriceSkewness);
      if (ReturnMean != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(ReturnMean);
      if (ReturnVariance != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(ReturnVariance);
      if (ReturnSkewness != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(ReturnSkewness);
      if (sliceDt_ != null) hash ^= SliceDt.GetHashCode();
      if (NormalizedDays != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(NormalizedDays);
      if (NumDays != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(NumDays);
      hash ^= xslices_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields go out in ascending field number: the tag bytes, then the eight-byte double.
      if (VolumeTotal != 0D) {
        output.WriteRawTag(41);
        output.WriteDouble(VolumeTotal);
      }
      if (VolumeMean != 0D) {
        output.WriteRawTag(81);
        output.WriteDouble(VolumeMean);
      }
      if (VolumeVariance != 0D) {
        // Two-byte varint tag for field 20, where 161 carries the low seven bits plus a
        // continuation flag and 1 the rest.
        output.WriteRawTag(161, 1);
        output.WriteDouble(VolumeVariance);
      }
      if (VolumeSkewness != 0D) {
        output.WriteRawTag(241, 1);
        output.WriteDouble(VolumeSkewness);
      }
      if (PriceMean != 0D) {
        output.WriteRawTag(193, 2);
        output.WriteDouble(PriceMean);
      }
      if (PriceVariance != 0D) {
        output.WriteRawTag(145, 3);
        output.WriteDouble(PriceVariance);
      }
      if (PriceSkewness != 0D) {
        output.WriteRawTag(225, 3);
        output.WriteDouble(PriceSkewness);
      }
      if (ReturnMean != 0D) {
        output.WriteRawTag(177, 4);
        output.WriteDouble(ReturnMean);
      }
      if (ReturnVariance != 0D) {
        output.WriteRawTag(129, 5);
        output.WriteDouble(ReturnVariance);
      }
      if (ReturnSkewness != 0D) {
        output.WriteRawTag(209, 5);
        output.WriteDouble(ReturnSkewness);
      }
      // Tag 178, 9 encodes 150*8+2 = 1202; WriteMessage adds a length prefix before the Duration's
      // bytes.
      if (sliceDt_ != null) {
        output.WriteRawTag(178, 9);
        output.WriteMessage(SliceDt);
      }
      if (NormalizedDays != 0D) {
        output.WriteRawTag(129, 10);
        output.WriteDouble(NormalizedDays);
      }
      if (NumDays != 0D) {
        output.WriteRawTag(209, 10);
        output.WriteDouble(NumDays);
      }
      // An empty list writes nothing; otherwise each entry goes out as tag, length, then its
      // bytes.
      xslices_.WriteTo(output, _repeated_xslices_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Every branch here mirrors one in WriteTo; if the two disagree, a buffer sized from this
      // result would not fit the written bytes.
      int size = 0;
      if (VolumeTotal != 0D) {
        // One tag byte (41) plus eight bytes of fixed 64-bit double gives 9.
        size += 1 + 8;
      }
      if (VolumeMean != 0D) {
        size += 1 + 8;
      }
      if (VolumeVariance != 0D) {
        // Tags from field 16 onward exceed 127 and need two varint bytes, so the total is 2+8 =
        // 10.
        size += 2 + 8;
      }
      if (VolumeSkewness != 0D) {
        size += 2 + 8;
      }
      if (PriceMean != 0D) {
        size += 2 + 8;
      }
      if (PriceVariance != 0D) {
        size += 2 + 8;
      }
      if (PriceSkewness != 0D) {
        size += 2 + 8;
      }
      if (ReturnMean != 0D) {
        size += 2 + 8;
      }
      if (ReturnVariance != 0D) {
        size += 2 + 8;
      }
      if (ReturnSkewness != 0D) {
        size += 2 + 8;
      }
      if (sliceDt_ != null) {
        // ComputeMessageSize counts the Duration's bytes along with its length prefix, and the 2
        // covers tag 1202.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SliceDt);
      }
      if (NormalizedDays != 0D) {
        size += 2 + 8;
      }
      if (NumDays != 0D) {
        size += 2 + 8;
      }
      // Counts the tag, length prefix and body of every list entry, and adds nothing for an empty
      // list.
      size += xslices_.CalculateSize(_repeated_xslices_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TradingDistribution other) {
      // Merging null is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // Only non-zero values overwrite, so merging a message whose field is zero leaves this
      // field's current value in place.
      if (other.VolumeTotal != 0D) {
        VolumeTotal = other.VolumeTotal;
      }
      if (other.VolumeMean != 0D) {
        VolumeMean = other.VolumeMean;
      }
      if (other.VolumeVariance != 0D) {
        VolumeVariance = other.VolumeVariance;
      }
      if (other.VolumeSkewness != 0D) {
        VolumeSkewness = other.VolumeSkewness;
      }
      if (other.PriceMean != 0D) {
        PriceMean = other.PriceMean;
      }
      if (other.PriceVariance != 0D) {
        PriceVariance = other.PriceVariance;
      }
      if (other.PriceSkewness != 0D) {
        PriceSkewness = other.PriceSkewness;
      }
      if (other.ReturnMean != 0D) {
        ReturnMean = other.ReturnMean;
      }
      if (other.ReturnVariance != 0D) {
        ReturnVariance = other.ReturnVariance;
      }
      if (other.ReturnSkewness != 0D) {
        ReturnSkewness = other.ReturnSkewness;
      }
      // A Duration in the source is merged field by field into this one, creating it first when
      // absent, instead of replacing the reference.
      if (other.sliceDt_ != null) {
        if (sliceDt_ == null) {
          sliceDt_ = new global::Google.Protobuf.WellKnownTypes.Duration();
        }
        SliceDt.MergeFrom(other.SliceDt);
      }
      if (other.NormalizedDays != 0D) {
        NormalizedDays = other.NormalizedDays;
      }
      if (other.NumDays != 0D) {
        NumDays = other.NumDays;
      }
      // Entries are appended after the existing ones, so merging a message with itself doubles the
      // list.
      xslices_.Add(other.xslices_);
      // Unknown fields from both sides are combined, the result staying null if both are null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Also catches a known field number sent with another wire type, such as tag 40 for
            // field 5 as a varint, which is kept as unknown instead of read as a double.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 41: {
            VolumeTotal = input.ReadDouble();
            break;
          }
          case 81: {
            VolumeMean = input.ReadDouble();
            break;
          }
          case 161: {
            VolumeVariance = input.ReadDouble();
            break;
          }
          case 241: {
            VolumeSkewness = input.ReadDouble();
            break;
          }
          // 40*8+1 = 321 for price_mean; the switch matches the full decoded tag, not the two raw
          // bytes WriteTo emits.
          case 321: {
            PriceMean = input.ReadDouble();
            break;
          }
          case 401: {
            PriceVariance = input.ReadDouble();
            break;
          }
          case 481: {
            PriceSkewness = input.ReadDouble();
            break;
          }
          case 561: {
            ReturnMean = input.ReadDouble();
            break;
          }
          case 641: {
            ReturnVariance = input.ReadDouble();
            break;
          }
          case 721: {
            ReturnSkewness = input.ReadDouble();
            break;
          }
          // 150*8+2 = 1202; if the field appears more than once, each occurrence is merged into
          // the same Duration.
          case 1202: {
            if (sliceDt_ == null) {
              sliceDt_ = new global::Google.Protobuf.WellKnownTypes.Duration();
            }
            input.ReadMessage(sliceDt_);
            break;
          }
          case 1281: {
            NormalizedDays = input.ReadDouble();
            break;
          }
          // 170*8+1 = 1361 for num_days; like every double case here, a later occurrence
          // overwrites an earlier one.
          case 1361: {
            NumDays = input.ReadDouble();
            break;
          }
          // Each occurrence of tag 1602 appends one parsed entry, so the list keeps the order in
          // which entries appear in the input.
          case 1602: {
            xslices_.AddEntriesFrom(input, _repeated_xslices_codec);
            break;
          }
        }
      }
    }

        
    /// <summary>
    /// Satisfies the interface by returning the same static descriptor as the public property.
    /// </summary>
    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Builds a TradingDistributionImmutable from this instance on each call; no copy is made here
    /// before passing it.
    /// </summary>
    public TradingDistributionImmutable immutable() { return new TradingDistributionImmutable(this); }
}
}

#endregion Designer generated code
