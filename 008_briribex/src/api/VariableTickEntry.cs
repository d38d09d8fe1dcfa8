/*
 * Declares a two-double protocol buffer message, Bound and Tick, that ContractSpecification holds
 * in its VariableTickTable list and reads through this class's Parser. Each field is written with
 * a one-byte tag and eight data bytes, so an entry's own fields take 0, 9 or 18 bytes plus any
 * unknown fields. Zero counts as unset throughout: such a field is not written, not hashed, and
 * never overwrites a value in MergeFrom.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.api {

    #region Messages
    /// <summary>
    /// submessage of ContractSpecification
    /// </summary>
  public sealed class VariableTickEntry : pb::IMessage<VariableTickEntry>
      , pb::IMessage
      , global::System.IEquatable<VariableTickEntry>
      , pb::IDeepCloneable<VariableTickEntry>
      , briribex.api.IImmutableMessage
  {
    private static readonly pb::MessageParser<VariableTickEntry> _parser = new pb::MessageParser<VariableTickEntry>(() => new VariableTickEntry());
    /// <summary>
    /// Keeps fields with unmatched tags so they are written back out; null until one is read.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    public const int BoundFieldNumber = 1;
    private double bound_;
    public const int TickFieldNumber = 2;
    private double tick_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<VariableTickEntry> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Selects this message's descriptor by its position in the SecurityReflection file
      // descriptor's message list.
      get { return global::briribex.api.SecurityReflection.Descriptor.MessageTypes[13]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public VariableTickEntry() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public VariableTickEntry(VariableTickEntry other) : this() {
      bound_ = other.bound_;
      tick_ = other.tick_;
      // Values are copied and the unknown fields cloned, so the copy equals the source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public VariableTickEntry Clone() {
      return new VariableTickEntry(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public double Bound {
      get { return bound_; }
      set { bound_ = value; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public double Tick {
      get { return tick_; }
      set { tick_ = value; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as VariableTickEntry);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(VariableTickEntry other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Bitwise comparison: a NaN equals a NaN with the same bits, and 0.0 and -0.0 are unequal.
      if (!pb::Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Bound, other.Bound)) return false;
      if (!pb::Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Tick, other.Tick)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // Zero fields are skipped; with Bound and Tick both 0 and no unknown fields the hash stays
      // 1.
      if (Bound != 0D) hash ^= pb::Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Bound);
      if (Tick != 0D) hash ^= pb::Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Tick);
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Bound != 0D) {
        // Field 1, 64-bit: 1 << 3 | 1 = 9; Tick below is 2 << 3 | 1 = 17, both fitting in one
        // byte.
        output.WriteRawTag(9);
        output.WriteDouble(Bound);
      }
      if (Tick != 0D) {
        output.WriteRawTag(17);
        output.WriteDouble(Tick);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (Bound != 0D) {
        // One tag byte plus eight data bytes: an entry with both fields set is 18 bytes, which the
        // enclosing table's codec wraps in tag 282 and a length prefix.
        size += 1 + 8;
      }
      if (Tick != 0D) {
        size += 1 + 8;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(VariableTickEntry other) {
      if (other == null) {
        return;
      }
      // Only non-zero source values overwrite: merging {Bound 5, Tick 0} into {Bound 1, Tick 0.25}
      // gives {Bound 5, Tick 0.25}.
      if (other.Bound != 0D) {
        Bound = other.Bound;
      }
      if (other.Tick != 0D) {
        Tick = other.Tick;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 once the input available to this message is used up, ending the loop.
      while ((tag = input.ReadTag()) != 0) {
      if(tag == 9) {
        Bound = input.ReadDouble();
        continue;
      }
      if(tag == 17) {
        Tick = input.ReadDouble();
        continue;
      }
      // Any other tag goes to _unknownFields rather than causing an error.
      _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
      }
    }

    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }
    /// <summary>
    /// Builds a new VariableTickEntryImmutable from this message on each call.
    /// </summary>
    public briribex.api.VariableTickEntryImmutable immutable() {
      return new briribex.api.VariableTickEntryImmutable(this);
    }
  }
    #endregion
}
