/*
 * Declares a protocol buffer message with no fields of its own: every field read from input goes
 * to _unknownFields, and writing, sizing, equality, hashing, merging and cloning all act on that
 * set alone. Parser builds empty instances, MergeFrom(CodedInputStream) fills them, and
 * immutable() hands the result to EquityContractImmutable.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.api {

    #region Messages
  public sealed class EquityContract : pb::IMessage<EquityContract>
      , pb::IMessage
      , global::System.IEquatable<EquityContract>
      , pb::IDeepCloneable<EquityContract>
      , briribex.api.IImmutableMessage
  {
    private static readonly pb::MessageParser<EquityContract> _parser = new pb::MessageParser<EquityContract>(() => new EquityContract());
    /// <summary>
    /// Null until input carries a field; it is then the whole content, so two instances that read
    /// nothing are equal and both hash to 1.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<EquityContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Selects this message's descriptor by its position in the SecurityReflection file
      // descriptor's message list.
      get { return global::briribex.api.SecurityReflection.Descriptor.MessageTypes[12]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public EquityContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public EquityContract(EquityContract other) : this() {
      // Unknown fields are the only state, so cloning them makes the copy equal to the source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public EquityContract Clone() {
      return new EquityContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as EquityContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(EquityContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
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
      // An instance with no unknown fields writes zero bytes, and CalculateSize returns 0 to
      // match.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(EquityContract other) {
      if (other == null) {
        return;
      }
      // Combines the source's unknown fields into this one's; a null source changes nothing.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Every tag, whatever its number, is handed with the stream to
      // UnknownFieldSet.MergeFieldFrom, which reads that field's value; the loop stops when
      // ReadTag returns 0 at end of input.
      while ((tag = input.ReadTag()) != 0) {
      _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
      }
    }

    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }
    /// <summary>
    /// Builds a new EquityContractImmutable from this message on each call.
    /// </summary>
    public briribex.api.EquityContractImmutable immutable() {
      return new briribex.api.EquityContractImmutable(this);
    }
  }
    #endregion
}
