/*
 * Defines two protocol buffer messages: Slice holds statistics for a span bounded by two
 * Timestamps, and Slices holds an ordered list of Slice plus one Duration. Each type writes itself
 * with WriteTo, predicts its byte count with CalculateSize, and is read by the static Parser,
 * which creates an empty instance and fills it through MergeFrom(CodedInputStream). Slices reads,
 * writes and sizes its list through one shared FieldCodec that hands each entry to Slice.Parser.
 * Fields at their default value are never written and never overwrite anything in a merge. Tags
 * that no case matches are kept in _unknownFields and written back after the known fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.history {

  /// <summary>Holds the given history slice.</summary>
  public sealed class Slice : pb::IMessage<Slice>, briribex.api.IImmutableMessage {
    /// <summary>
    /// Holds fields read from input whose tags match no case; it stays null until one is seen and
    /// is then cloned, merged, compared, hashed and written back, so unrecognized data survives a
    /// read-then-write round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Slice> Parser { get { return _parser; } }
    /// <summary>
    /// The factory gives the parser a fresh empty Slice for each parse, which
    /// MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<Slice> _parser = new pb::MessageParser<Slice>(() => new Slice());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 3 picks this message from the file descriptor's message list; it must match the
      // order there, or reflection and JSON formatting would use another message's schema.
      get { return global::briribex.history.HistoricalDataServiceReflection.Descriptor.MessageTypes[3]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Slice() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Slice(Slice other) : this() {
      // Timestamps are cloned so the copy and the source never share a mutable sub-message; an
      // absent (null) timestamp stays null.
      begin_ = other.begin_ != null ? other.begin_.Clone() : null;
      end_ = other.end_ != null ? other.end_.Clone() : null;
      // The remaining fields are value types, so plain assignment already makes them independent
      // of the source.
      buyVolume_ = other.buyVolume_;
      avgBuyPrice_ = other.avgBuyPrice_;
      sellVolume_ = other.sellVolume_;
      avgSellPrice_ = other.avgSellPrice_;
      totalVolume_ = other.totalVolume_;
      priceMean_ = other.priceMean_;
      priceVariance_ = other.priceVariance_;
      sizeMean_ = other.sizeMean_;
      sizeVariance_ = other.sizeVariance_;
      returnMean_ = other.returnMean_;
      returnVariance_ = other.returnVariance_;
      nsamples_ = other.nsamples_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Slice Clone() {
      // Clone goes through the copy constructor, so it is exactly as deep as that constructor.
      return new Slice(this);
    }

    /// <summary>Field number for the "begin" field.</summary>
    public const int BeginFieldNumber = 10;
    /// <summary>
    /// Null means the field is absent: WriteTo and CalculateSize skip it, and Equals treats two
    /// absent values as equal; the setter stores null without a check.
    /// </summary>
    private global::Google.Protobuf.WellKnownTypes.Timestamp begin_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.WellKnownTypes.Timestamp Begin {
      get { return begin_; }
      set {
        begin_ = value;
      }
    }

    /// <summary>Field number for the "end" field.</summary>
    public const int EndFieldNumber = 20;
    private global::Google.Protobuf.WellKnownTypes.Timestamp end_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.WellKnownTypes.Timestamp End {
      get { return end_; }
      set {
        end_ = value;
      }
    }

    /// <summary>Field number for the "buyVolume" field.</summary>
    public const int BuyVolumeFieldNumber = 30;
    /// <summary>
    /// Zero is the default and is never written, so after a round trip a zero volume cannot be told
    /// apart from one that was never set.
    /// </summary>
    private long buyVolume_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long BuyVolume {
      get { return buyVolume_; }
      set {
        buyVolume_ = value;
      }
    }

    /// <summary>Field number for the "avgBuyPrice" field.</summary>
    public const int AvgBuyPriceFieldNumber = 40;
    private double avgBuyPrice_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double AvgBuyPrice {
      get { return avgBuyPrice_; }
      set {
        avgBuyPrice_ = value;
      }
    }

    /// <summary>Field number for the "sellVolume" field.</summary>
    public const int SellVolumeFieldNumber = 50;
    private long sellVolume_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long SellVolume {
      get { return sellVolume_; }
      set {
        sellVolume_ = value;
      }
    }

    /// <summary>Field number for the "avgSellPrice" field.</summary>
    public const int AvgSellPriceFieldNumber = 60;
    private double avgSellPrice_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double AvgSellPrice {
      get { return avgSellPrice_; }
      set {
        avgSellPrice_ = value;
      }
    }

    /// <summary>Field number for the "totalVolume" field.</summary>
    public const int TotalVolumeFieldNumber = 70;
    private long totalVolume_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long TotalVolume {
      get { return totalVolume_; }
      set {
        totalVolume_ = value;
      }
    }

    /// <summary>Field number for the "priceMean" field.</summary>
    public const int PriceMeanFieldNumber = 80;
    private double priceMean_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double PriceMean {
      get { return priceMean_; }
      set {
        priceMean_ = value;
      }
    }

    /// <summary>Field number for the "priceVariance" field.</summary>
    public const int PriceVarianceFieldNumber = 90;
    private double priceVariance_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double PriceVariance {
      get { return priceVariance_; }
      set {
        priceVariance_ = value;
      }
    }

    /// <summary>Field number for the "sizeMean" field.</summary>
    public const int SizeMeanFieldNumber = 100;
    private double sizeMean_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double SizeMean {
      get { return sizeMean_; }
      set {
        sizeMean_ = value;
      }
    }

    /// <summary>Field number for the "sizeVariance" field.</summary>
    public const int SizeVarianceFieldNumber = 110;
    private double sizeVariance_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double SizeVariance {
      get { return sizeVariance_; }
      set {
        sizeVariance_ = value;
      }
    }

    /// <summary>Field number for the "returnMean" field.</summary>
    public const int ReturnMeanFieldNumber = 120;
    private double returnMean_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double ReturnMean {
      get { return returnMean_; }
      set {
        returnMean_ = value;
      }
    }

    /// <summary>Field number for the "returnVariance" field.</summary>
    public const int ReturnVarianceFieldNumber = 130;
    private double returnVariance_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double ReturnVariance {
      get { return returnVariance_; }
      set {
        returnVariance_ = value;
      }
    }

    /// <summary>Field number for the "nsamples" field.</summary>
    public const int NsamplesFieldNumber = 150;
    /// <summary>
    /// Unsigned 32-bit count, written as a varint, so small counts take one or two bytes.
    /// </summary>
    private uint nsamples_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint Nsamples {
      get { return nsamples_; }
      set {
        nsamples_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // A non-Slice argument becomes null through the as cast, so the comparison returns false.
      return Equals(other as Slice);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Slice other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The static object.Equals handles nulls: two absent timestamps are equal, and one absent
      // one is not equal to a present one.
      if (!object.Equals(Begin, other.Begin)) return false;
      if (!object.Equals(End, other.End)) return false;
      if (BuyVolume != other.BuyVolume) return false;
      // Doubles are compared by bit pattern rather than with ==, so a NaN equals a NaN with the
      // same bits while 0.0 and -0.0 are unequal.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(AvgBuyPrice, other.AvgBuyPrice)) return false;
      if (SellVolume != other.SellVolume) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(AvgSellPrice, other.AvgSellPrice)) return false;
      if (TotalVolume != other.TotalVolume) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(PriceMean, other.PriceMean)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(PriceVariance, other.PriceVariance)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(SizeMean, other.SizeMean)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(SizeVariance, other.SizeVariance)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(ReturnMean, other.ReturnMean)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(ReturnVariance, other.ReturnVariance)) return false;
      if (Nsamples != other.Nsamples) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in only non-default fields, so default fields leave it
      // unchanged; for example a Slice with only BuyVolume = 5 hashes to 1 ^ 5 = 4.
      int hash = 1;
      if (begin_ != null) hash ^= Begin.GetHashCode();
      if (end_ != null) hash ^= End.GetHashCode();
      if (BuyVolume != 0L) hash ^= BuyVolume.GetHashCode();
      if (AvgBuyPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(AvgBuyPrice);
      if (SellVolume != 0L) hash ^= SellVolume.GetHashCode();
      if (AvgSellPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(AvgSellPrice);
      if (TotalVolume != 0L) hash ^= TotalVolume.GetHashCode();
      if (PriceMean != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(PriceMean);
      if (PriceVariance != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(PriceVariance);
      if (SizeMean != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(SizeMean);
      if (SizeVariance != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(SizeVariance);
      if (ReturnMean != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(ReturnMean);
      if (ReturnVariance != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(ReturnVariance);
      if (Nsamples != 0) hash ^= Nsamples.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces the JSON diagnostic text for logging and debugging, not a form meant for
      // exchange.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field-number order. Each tag is the field number shifted
      // left three bits, OR the wire type: Begin gives 10 << 3 | 2 = 82, which fits in one byte.
      if (begin_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(Begin);
      }
      if (end_ != null) {
        // 20 << 3 | 2 = 162 exceeds 127, so the varint tag takes two bytes: 162 & 0x7F = 34 plus
        // the continuation bit gives 162, then 162 >> 7 = 1.
        output.WriteRawTag(162, 1);
        output.WriteMessage(End);
      }
      if (BuyVolume != 0L) {
        // Wire type 0 (varint): 30 << 3 = 240, encoded as 240 then 1.
        output.WriteRawTag(240, 1);
        output.WriteInt64(BuyVolume);
      }
      if (AvgBuyPrice != 0D) {
        // Wire type 1 (fixed 64-bit): 40 << 3 | 1 = 321, encoded as 193 then 2, followed by the
        // eight bytes of the double.
        output.WriteRawTag(193, 2);
        output.WriteDouble(AvgBuyPrice);
      }
      if (SellVolume != 0L) {
        output.WriteRawTag(144, 3);
        output.WriteInt64(SellVolume);
      }
      if (AvgSellPrice != 0D) {
        output.WriteRawTag(225, 3);
        output.WriteDouble(AvgSellPrice);
      }
      if (TotalVolume != 0L) {
        output.WriteRawTag(176, 4);
        output.WriteInt64(TotalVolume);
      }
      if (PriceMean != 0D) {
        output.WriteRawTag(129, 5);
        output.WriteDouble(PriceMean);
      }
      if (PriceVariance != 0D) {
        output.WriteRawTag(209, 5);
        output.WriteDouble(PriceVariance);
      }
      if (SizeMean != 0D) {
        output.WriteRawTag(161, 6);
        output.WriteDouble(SizeMean);
      }
      if (SizeVariance != 0D) {
        output.WriteRawTag(241, 6);
        output.WriteDouble(SizeVariance);
      }
      if (ReturnMean != 0D) {
        output.WriteRawTag(193, 7);
        output.WriteDouble(ReturnMean);
      }
      if (ReturnVariance != 0D) {
        output.WriteRawTag(145, 8);
        output.WriteDouble(ReturnVariance);
      }
      if (Nsamples != 0) {
        output.WriteRawTag(176, 9);
        // 150 << 3 | 0 = 1200, encoded as 176 then 9.
        output.WriteUInt32(Nsamples);
      }
      if (_unknownFields != null) {
        // Unknown fields go out last, after every known field.
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // This must match WriteTo byte for byte, because length prefixes for embedded messages are
      // taken from it.
      int size = 0;
      if (begin_ != null) {
        // Begin's tag is one byte; ComputeMessageSize already counts the length prefix as well as
        // the body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Begin);
      }
      if (end_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(End);
      }
      if (BuyVolume != 0L) {
        // A two-byte tag plus the varint; a negative int64 always takes the full ten varint bytes.
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(BuyVolume);
      }
      if (AvgBuyPrice != 0D) {
        // A double is always 8 bytes, so with its two-byte tag it adds 10.
        size += 2 + 8;
      }
      if (SellVolume != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(SellVolume);
      }
      if (AvgSellPrice != 0D) {
        size += 2 + 8;
      }
      if (TotalVolume != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(TotalVolume);
      }
      if (PriceMean != 0D) {
        size += 2 + 8;
      }
      if (PriceVariance != 0D) {
        size += 2 + 8;
      }
      if (SizeMean != 0D) {
        size += 2 + 8;
      }
      if (SizeVariance != 0D) {
        size += 2 + 8;
      }
      if (ReturnMean != 0D) {
        size += 2 + 8;
      }
      if (ReturnVariance != 0D) {
        size += 2 + 8;
      }
      if (Nsamples != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(Nsamples);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Slice other) {
      // A null argument leaves this instance unchanged.
      if (other == null) {
        return;
      }
      // Timestamps are merged field by field into the existing one, which is created first if
      // absent, rather than replaced.
      if (other.begin_ != null) {
        if (begin_ == null) {
          Begin = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        Begin.MergeFrom(other.Begin);
      }
      if (other.end_ != null) {
        if (end_ == null) {
          End = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        End.MergeFrom(other.End);
      }
      // A zero in other never overwrites, so a merge cannot reset a field to zero: with
      // this.BuyVolume = 7 and other.BuyVolume = 0, the result stays 7.
      if (other.BuyVolume != 0L) {
        BuyVolume = other.BuyVolume;
      }
      if (other.AvgBuyPrice != 0D) {
        AvgBuyPrice = other.AvgBuyPrice;
      }
      if (other.SellVolume != 0L) {
        SellVolume = other.SellVolume;
      }
      if (other.AvgSellPrice != 0D) {
        AvgSellPrice = other.AvgSellPrice;
      }
      if (other.TotalVolume != 0L) {
        TotalVolume = other.TotalVolume;
      }
      if (other.PriceMean != 0D) {
        PriceMean = other.PriceMean;
      }
      if (other.PriceVariance != 0D) {
        PriceVariance = other.PriceVariance;
      }
      if (other.SizeMean != 0D) {
        SizeMean = other.SizeMean;
      }
      if (other.SizeVariance != 0D) {
        SizeVariance = other.SizeVariance;
      }
      if (other.ReturnMean != 0D) {
        ReturnMean = other.ReturnMean;
      }
      if (other.ReturnVariance != 0D) {
        ReturnVariance = other.ReturnVariance;
      }
      if (other.Nsamples != 0) {
        Nsamples = other.Nsamples;
      }
      // Unknown fields from both sides are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input or at the current length limit, which ends the loop;
      // for an embedded message, ReadMessage sets that limit, so the inner loop stops at the
      // message's end.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any unmatched tag lands here, including a known field number that arrives with
            // another wire type, for example field 10 as a varint (tag 80).
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // Reading into an existing begin_ merges a repeated occurrence of the field into it
          // rather than replacing it.
          case 82: {
            if (begin_ == null) {
              begin_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(begin_);
            break;
          }
          case 162: {
            if (end_ == null) {
              end_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(end_);
            break;
          }
          case 240: {
            BuyVolume = input.ReadInt64();
            break;
          }
          // 321 = 40 << 3 | 1, the same tag that WriteTo emits as the bytes 193, 2.
          case 321: {
            AvgBuyPrice = input.ReadDouble();
            break;
          }
          case 400: {
            SellVolume = input.ReadInt64();
            break;
          }
          case 481: {
            AvgSellPrice = input.ReadDouble();
            break;
          }
          case 560: {
            TotalVolume = input.ReadInt64();
            break;
          }
          case 641: {
            PriceMean = input.ReadDouble();
            break;
          }
          case 721: {
            PriceVariance = input.ReadDouble();
            break;
          }
          case 801: {
            SizeMean = input.ReadDouble();
            break;
          }
          case 881: {
            SizeVariance = input.ReadDouble();
            break;
          }
          case 961: {
            ReturnMean = input.ReadDouble();
            break;
          }
          case 1041: {
            ReturnVariance = input.ReadDouble();
            break;
          }
          // 1200 = 150 << 3 | 0, read back as an unsigned varint.
          case 1200: {
            Nsamples = input.ReadUInt32();
            break;
          }
        }
      }
    }
  /// <summary>
  /// The explicit interface member returns the same static descriptor.
  /// </summary>
  pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor { get { return Descriptor; } }
  /// <summary>
  /// Each call builds a new SliceImmutable from this instance.
  /// </summary>
  public SliceImmutable immutable() { return new SliceImmutable(this); } 
  }

  /// <summary>Holds a list of slices.</summary>
  public sealed class Slices : pb::IMessage<Slices>, briribex.api.IImmutableMessage {
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Slices> Parser { get { return _parser; } }
    /// <summary>
    /// The factory gives the parser an empty Slices, whose list starts empty.
    /// </summary>
    private static readonly pb::MessageParser<Slices> _parser = new pb::MessageParser<Slices>(() => new Slices());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 4 must match this message's position in the file descriptor's message list.
      get { return global::briribex.history.HistoricalDataServiceReflection.Descriptor.MessageTypes[4]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Slices() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Slices(Slices other) : this() {
      // RepeatedField.Clone gives the copy its own list and clones each Slice, so adding to or
      // editing one list does not affect the other.
      sliceVec_ = other.sliceVec_.Clone();
      dT_ = other.dT_ != null ? other.dT_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Slices Clone() {
      return new Slices(this);
    }

    /// <summary>Field number for the "sliceVec" field.</summary>
    public const int SliceVecFieldNumber = 10;
    /// <summary>
    /// One codec with tag 82 (field 10, wire type 2) and Slice.Parser serves writing, sizing and
    /// reading of every list entry.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.history.Slice> _repeated_sliceVec_codec
        = pb::FieldCodec.ForMessage(82, global::briribex.history.Slice.Parser);
    /// <summary>
    /// The list is readonly and never null, and it has no setter, so callers change it in place; an
    /// empty list writes nothing.
    /// </summary>
    private readonly pbc::RepeatedField<global::briribex.history.Slice> sliceVec_ = new pbc::RepeatedField<global::briribex.history.Slice>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::briribex.history.Slice> SliceVec {
      get { return sliceVec_; }
    }

    /// <summary>Field number for the "dT" field.</summary>
    public const int DTFieldNumber = 60;
    /// <summary>
    /// Null means no duration was set; it is then skipped when writing and sizing.
    /// </summary>
    private global::Google.Protobuf.WellKnownTypes.Duration dT_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.WellKnownTypes.Duration DT {
      get { return dT_; }
      set {
        dT_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Slices);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Slices other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField.Equals compares the counts and then each pair of entries in order, using
      // Slice.Equals.
      if(!sliceVec_.Equals(other.sliceVec_)) return false;
      if (!object.Equals(DT, other.DT)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The list's hash is always included, even when the list is empty.
      hash ^= sliceVec_.GetHashCode();
      if (dT_ != null) hash ^= DT.GetHashCode();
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
      // Each entry is written as tag 82 followed by a length-prefixed Slice, and all entries come
      // before DT.
      sliceVec_.WriteTo(output, _repeated_sliceVec_codec);
      if (dT_ != null) {
        // 60 << 3 | 2 = 482, encoded as 226 then 3.
        output.WriteRawTag(226, 3);
        output.WriteMessage(DT);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Adds the tag, length prefix and body size for every entry.
      size += sliceVec_.CalculateSize(_repeated_sliceVec_codec);
      if (dT_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DT);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Slices other) {
      if (other == null) {
        return;
      }
      // Entries are appended, not replaced: merging a list of 3 into a list of 2 leaves 5 entries.
      sliceVec_.Add(other.sliceVec_);
      if (other.dT_ != null) {
        if (dT_ == null) {
          DT = new global::Google.Protobuf.WellKnownTypes.Duration();
        }
        DT.MergeFrom(other.DT);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 82: {
            // Each occurrence of tag 82 appends one Slice, so parsing into a non-empty instance
            // keeps the entries already there.
            sliceVec_.AddEntriesFrom(input, _repeated_sliceVec_codec);
            break;
          }
          // 482 is DT's tag (field 60, wire type 2); a repeated occurrence merges into the
          // existing Duration.
          case 482: {
            if (dT_ == null) {
              dT_ = new global::Google.Protobuf.WellKnownTypes.Duration();
            }
            input.ReadMessage(dT_);
            break;
          }
        }
      }
    }
  pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor { get { return Descriptor; } }
  /// <summary>
  /// Each call builds a new SlicesImmutable from this instance.
  /// </summary>
  public SlicesImmutable immutable() { return new SlicesImmutable(this); } 
  }

}

#endregion Designer generated code
