/*
 * A protobuf message that declares no fields. Everything read from the wire lands in
 * _unknownFields, and WriteTo emits that set again, so data a sender includes survives a parse and
 * write. Equality, hashing, size and merging all depend on that unknown-field set alone.
 */
using pb = global::Google.Protobuf;
using Google.Protobuf.Reflection;

namespace briribex.api.admin
{
  public sealed class FilteredAdminDataRequest : pb::IMessage<FilteredAdminDataRequest>, IImmutableMessage
  {
    private static readonly pb::MessageParser<FilteredAdminDataRequest> _parser = new pb::MessageParser<FilteredAdminDataRequest>(() => new FilteredAdminDataRequest());
    /// <summary>
    /// Stays null until MergeFrom meets any tag; every member checks for null before using it.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FilteredAdminDataRequest> Parser {
      get { return _parser; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::Reflection.MessageDescriptor Descriptor {
      get { return AdminServiceReflection.Descriptor.MessageTypes[31]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FilteredAdminDataRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FilteredAdminDataRequest(FilteredAdminDataRequest other) : this() {
      // The unknown-field set is the only state to copy. It is cloned so the two instances do not
      // share it.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FilteredAdminDataRequest Clone() {
      return new FilteredAdminDataRequest(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as FilteredAdminDataRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(FilteredAdminDataRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // With no known fields, two instances are equal exactly when their unknown-field sets are
      // equal. Two instances that have read nothing both hold null and compare equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // An instance with no unknown fields hashes to 1.
      int hash = 1;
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
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // An instance with nothing unknown serializes to zero bytes.
      int size = 0;
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(FilteredAdminDataRequest other) {
      if (other == null) {
        return;
      }
      // Adds the other instance's unknown fields into this instance's set.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Every tag falls to default because no fields are declared. MergeFieldFrom consumes that
      // field's value, so the next ReadTag starts at the following tag.
      while ((tag = input.ReadTag()) != 0) {
        switch (tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
        }
      }
    }

    pb::Reflection.MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Passes this instance to the FilteredAdminDataRequestImmutable constructor; that type decides
    /// what it keeps.
    /// </summary>
    public FilteredAdminDataRequestImmutable immutable() {
      return new FilteredAdminDataRequestImmutable(this);
    }
  }
}
