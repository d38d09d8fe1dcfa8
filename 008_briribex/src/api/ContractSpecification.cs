/*
 * Holds a contract's price specification as a protocol buffer message: several double and uint
 * scalars plus a list of VariableTickEntry messages, with routines to parse, write, size, merge,
 * compare and clone it. Parsing goes through Parser and MergeFrom(CodedInputStream), which match
 * each wire tag to one field and keep every other tag in _unknownFields. WriteTo and CalculateSize
 * must cover the same fields with the same tag sizes, or a length computed by one won't match the
 * bytes written by the other. A scalar left at zero counts as unset: it is not written, not
 * hashed, and never overwrites a value during MergeFrom. immutable() hands the message to
 * ContractSpecificationImmutable.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.api {
    #region Messages
  public sealed class ContractSpecification : pb::IMessage<ContractSpecification>
      , pb::IMessage
      , IEquatable<ContractSpecification>
      , pb::IDeepCloneable<ContractSpecification>
      , briribex.api.IImmutableMessage
  {
    /// <summary>
    /// Shared parser; the factory lambda makes a fresh empty instance for each parse, which
    /// MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly MessageParser<ContractSpecification> _parser = new MessageParser<ContractSpecification>(() => new ContractSpecification());
    /// <summary>
    /// Holds fields whose tags this class doesn't match, so they survive a read and write round
    /// trip; stays null until one is seen.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Field numbers from the schema; each wire tag below is the number shifted left three bits
    /// plus the wire type, e.g. 10 &lt;&lt; 3 | 1 (64-bit) = 81.
    /// </summary>
    public const int TickFieldNumber = 10;
    private double tick_;
    public const int VariableTickTableFieldNumber = 35;
    /// <summary>
    /// Codec for field 35 as length-delimited messages: 35 &lt;&lt; 3 | 2 = 282, which is also the
    /// tag MergeFrom(CodedInputStream) matches for the table.
    /// </summary>
    private static readonly FieldCodec<VariableTickEntry> _repeated_variableTickTable_codec
        = FieldCodec.ForMessage(282, VariableTickEntry.Parser);
    /// <summary>
    /// DeprecatedPriceBreak and DeprecatedHighTick are still read, written, merged, hashed and
    /// compared like every other field.
    /// </summary>
    public const int DeprecatedPriceBreakFieldNumber = 20;
    private double deprecatedPriceBreak_;
    public const int DeprecatedHighTickFieldNumber = 30;
    private double deprecatedHighTick_;
    public const int CashPerPointFieldNumber = 40;
    private double cashPerPoint_;
    public const int PriceMultiplierFieldNumber = 50;
    private double priceMultiplier_;
    public const int MainFractionFieldNumber = 60;
    private uint mainFraction_;
    public const int SubFractionFieldNumber = 61;
    private uint subFraction_;
    public const int PriceDisplayFormatFieldNumber = 62;
    private uint priceDisplayFormat_;
    [DebuggerNonUserCode]
    public static MessageParser<ContractSpecification> Parser { get { return _parser; } }

    [DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // Selects this message's descriptor by its position in the SecurityReflection file
      // descriptor's message list.
      get { return SecurityReflection.Descriptor.MessageTypes[14]; }
    }

    [DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Readonly and exposed without a setter, so callers change the list's contents, never the list
    /// itself.
    /// </summary>
    private readonly RepeatedField<VariableTickEntry> variableTickTable_ = new RepeatedField<VariableTickEntry>();

    [DebuggerNonUserCode]
    public ContractSpecification() {
    }

    [DebuggerNonUserCode]
    public ContractSpecification(ContractSpecification other) : this() {
      tick_ = other.tick_;
      // Clone gives the copy its own list, so adding to or removing from one message's table
      // leaves the other's unchanged.
      variableTickTable_ = other.variableTickTable_.Clone();
      deprecatedPriceBreak_ = other.deprecatedPriceBreak_;
      deprecatedHighTick_ = other.deprecatedHighTick_;
      cashPerPoint_ = other.cashPerPoint_;
      priceMultiplier_ = other.priceMultiplier_;
      mainFraction_ = other.mainFraction_;
      subFraction_ = other.subFraction_;
      priceDisplayFormat_ = other.priceDisplayFormat_;
      // Unknown fields are cloned too, so the copy compares equal to the source under Equals.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [DebuggerNonUserCode]
    public ContractSpecification Clone() {
      return new ContractSpecification(this);
    }

    [DebuggerNonUserCode]
    public double Tick {
      get { return tick_; }
      set { tick_ = value; }
    }

    [DebuggerNonUserCode]
    public RepeatedField<VariableTickEntry> VariableTickTable {
      get { return variableTickTable_; }
    }

    [DebuggerNonUserCode]
    public double DeprecatedPriceBreak {
      get { return deprecatedPriceBreak_; }
      set { deprecatedPriceBreak_ = value; }
    }

    [DebuggerNonUserCode]
    public double DeprecatedHighTick {
      get { return deprecatedHighTick_; }
      set { deprecatedHighTick_ = value; }
    }

    [DebuggerNonUserCode]
    public double CashPerPoint {
      get { return cashPerPoint_; }
      set { cashPerPoint_ = value; }
    }

    [DebuggerNonUserCode]
    public double PriceMultiplier {
      get { return priceMultiplier_; }
      set { priceMultiplier_ = value; }
    }

    [DebuggerNonUserCode]
    public uint MainFraction {
      get { return mainFraction_; }
      set { mainFraction_ = value; }
    }

    [DebuggerNonUserCode]
    public uint SubFraction {
      get { return subFraction_; }
      set { subFraction_ = value; }
    }

    [DebuggerNonUserCode]
    public uint PriceDisplayFormat {
      get { return priceDisplayFormat_; }
      set { priceDisplayFormat_ = value; }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other) {
      // A non-ContractSpecification argument becomes null through as, and the typed Equals then
      // returns false.
      return Equals(other as ContractSpecification);
    }

    [DebuggerNonUserCode]
    public bool Equals(ContractSpecification other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Doubles compare by bit pattern: a NaN equals a NaN with the same bits, while 0.0 and -0.0
      // are unequal.
      if (!pb::Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Tick, other.Tick)) return false;
      // List equality goes element by element in order, so the same entries in a different order
      // are unequal.
      if(!variableTickTable_.Equals(other.variableTickTable_)) return false;
      if (!pb::Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(DeprecatedPriceBreak, other.DeprecatedPriceBreak)) return false;
      if (!pb::Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(DeprecatedHighTick, other.DeprecatedHighTick)) return false;
      if (!pb::Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(CashPerPoint, other.CashPerPoint)) return false;
      if (!pb::Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(PriceMultiplier, other.PriceMultiplier)) return false;
      if (MainFraction != other.MainFraction) return false;
      if (SubFraction != other.SubFraction) return false;
      if (PriceDisplayFormat != other.PriceDisplayFormat) return false;
      // Unknown fields count as well; two messages with identical known fields differ if only one
      // kept an unmatched field.
      return Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    public override int GetHashCode() {
      // Zero scalars are skipped so a field at its default doesn't change the hash; since -0.0 ==
      // 0D in C#, -0.0 is skipped as well.
      int hash = 1;
      if (Tick != 0D) hash ^= pb::Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Tick);
      hash ^= variableTickTable_.GetHashCode();
      if (DeprecatedPriceBreak != 0D) hash ^= pb::Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(DeprecatedPriceBreak);
      if (DeprecatedHighTick != 0D) hash ^= pb::Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(DeprecatedHighTick);
      if (CashPerPoint != 0D) hash ^= pb::Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(CashPerPoint);
      if (PriceMultiplier != 0D) hash ^= pb::Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(PriceMultiplier);
      if (MainFraction != 0) hash ^= MainFraction.GetHashCode();
      if (SubFraction != 0) hash ^= SubFraction.GetHashCode();
      if (PriceDisplayFormat != 0) hash ^= PriceDisplayFormat.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [DebuggerNonUserCode]
    public override string ToString() {
      // Renders the message as JSON text for diagnostics through the library's JsonFormatter.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      // A zero double is not written; -0.0 also compares equal to 0D here, so it is dropped and
      // reads back as 0.0.
      if (Tick != 0D) {
        output.WriteRawTag(81);
        output.WriteDouble(Tick);
      }
      if (DeprecatedPriceBreak != 0D) {
        // Fields numbered 16 and up need a two-byte varint tag: 20 << 3 | 1 = 161, sent as 161 &
        // 127 with the high bit set (161) and then 161 >> 7 (1).
        output.WriteRawTag(161, 1);
        output.WriteDouble(DeprecatedPriceBreak);
      }
      if (DeprecatedHighTick != 0D) {
        output.WriteRawTag(241, 1);
        output.WriteDouble(DeprecatedHighTick);
      }
      // Written between fields 30 and 40 so everything goes out in field-number order; each entry
      // becomes its own tag 282 record, and an empty table writes nothing.
      variableTickTable_.WriteTo(output, _repeated_variableTickTable_codec);
      if (CashPerPoint != 0D) {
        output.WriteRawTag(193, 2);
        output.WriteDouble(CashPerPoint);
      }
      if (PriceMultiplier != 0D) {
        output.WriteRawTag(145, 3);
        output.WriteDouble(PriceMultiplier);
      }
      if (MainFraction != 0) {
        // 60 << 3 | 0 (varint) = 480, sent as bytes 224, 3; the value follows as a varint of one
        // to five bytes.
        output.WriteRawTag(224, 3);
        output.WriteUInt32(MainFraction);
      }
      if (SubFraction != 0) {
        output.WriteRawTag(232, 3);
        output.WriteUInt32(SubFraction);
      }
      if (PriceDisplayFormat != 0) {
        output.WriteRawTag(240, 3);
        output.WriteUInt32(PriceDisplayFormat);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (Tick != 0D) {
        // One tag byte plus a fixed eight-byte double, matching the single-byte tag 81 WriteTo
        // emits.
        size += 1 + 8;
      }
      size += variableTickTable_.CalculateSize(_repeated_variableTickTable_codec);
      if (DeprecatedPriceBreak != 0D) {
        size += 2 + 8;
      }
      if (DeprecatedHighTick != 0D) {
        size += 2 + 8;
      }
      if (CashPerPoint != 0D) {
        size += 2 + 8;
      }
      if (PriceMultiplier != 0D) {
        size += 2 + 8;
      }
      if (MainFraction != 0) {
        // Two tag bytes plus the value's varint length: a MainFraction of 300 takes 2 bytes, so 4
        // in total; a value of 5 gives 3.
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(MainFraction);
      }
      if (SubFraction != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(SubFraction);
      }
      if (PriceDisplayFormat != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(PriceDisplayFormat);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(ContractSpecification other) {
      // A null source leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Only non-zero source values overwrite, so merging a message whose Tick is unset keeps this
      // message's Tick.
      if (other.Tick != 0D) {
        Tick = other.Tick;
      }
      // Entries are appended, not replaced: merging a two-entry table into a three-entry one
      // leaves five.
      variableTickTable_.Add(other.variableTickTable_);
      if (other.DeprecatedPriceBreak != 0D) {
        DeprecatedPriceBreak = other.DeprecatedPriceBreak;
      }
      if (other.DeprecatedHighTick != 0D) {
        DeprecatedHighTick = other.DeprecatedHighTick;
      }
      if (other.CashPerPoint != 0D) {
        CashPerPoint = other.CashPerPoint;
      }
      if (other.PriceMultiplier != 0D) {
        PriceMultiplier = other.PriceMultiplier;
      }
      if (other.MainFraction != 0) {
        MainFraction = other.MainFraction;
      }
      if (other.SubFraction != 0) {
        SubFraction = other.SubFraction;
      }
      if (other.PriceDisplayFormat != 0) {
        PriceDisplayFormat = other.PriceDisplayFormat;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at end of input, ending the loop; tags are matched as the whole decoded
      // varint, so field 20 arrives as 161, not as bytes 161, 1.
      while ((tag = input.ReadTag()) != 0) {
      if(tag == 81) {
        Tick = input.ReadDouble();
        continue;
      }
      if(tag == 161) {
        DeprecatedPriceBreak = input.ReadDouble();
        continue;
      }
      if(tag == 241) {
        DeprecatedHighTick = input.ReadDouble();
        continue;
      }
      // Each tag 282 record adds to the table, so entries spread over several records all end up
      // in the list.
      if(tag == 282) {
        variableTickTable_.AddEntriesFrom(input, _repeated_variableTickTable_codec);
        continue;
      }
      if(tag == 321) {
        CashPerPoint = input.ReadDouble();
        continue;
      }
      if(tag == 401) {
        PriceMultiplier = input.ReadDouble();
        continue;
      }
      if(tag == 480) {
        MainFraction = input.ReadUInt32();
        continue;
      }
      if(tag == 488) {
        SubFraction = input.ReadUInt32();
        continue;
      }
      if(tag == 496) {
        PriceDisplayFormat = input.ReadUInt32();
        continue;
      }
      // Any other tag, including a known field number sent with a different wire type, is stored
      // in _unknownFields rather than rejected.
      _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
      }
    }

    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }
    /// <summary>
    /// Builds a new ContractSpecificationImmutable from this message on each call.
    /// </summary>
    public briribex.api.ContractSpecificationImmutable immutable() {
      return new briribex.api.ContractSpecificationImmutable(this);
    }
  }
    #endregion
}
