/*
 * Defines two protocol buffer messages: RetrieveResponse, which holds a status enum and a repeated
 * list of Record entries, and NamespaceSubArgs, which holds a single namespace string. Both follow
 * one pattern. A static parser creates empty instances for decoding, and Descriptor looks the type
 * up by index in PersistenceServiceReflection. WriteTo and CalculateSize skip fields that hold
 * their default (Ok, empty string) and append any unknown fields. MergeFrom reads tags until the
 * input ends and keeps tags it does not recognise in an unknown field set, so they are written
 * back out. Each message also implements IImmutableMessage and offers immutable() to obtain its
 * immutable counterpart.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.persistence {

  /// <summary>
  /// RetrieveResponse
  /// Returned from calls to <see cref="PersistenceService.retrieve"/> and <see cref="PersistenceService.retrieve_all"/>. Contains the
  /// matched rows or an empty set if no matches were made.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class RetrieveResponse : pb::IMessage<RetrieveResponse>, IImmutableMessage {
    /// <summary>
    /// Shared by all decoding: the factory builds an empty message, which the parser then fills
    /// through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<RetrieveResponse> _parser = new pb::MessageParser<RetrieveResponse>(() => new RetrieveResponse());
    /// <summary>
    /// Stays null until an unrecognised tag is read or merged in, which is why every use below
    /// checks for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<RetrieveResponse> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Picks the message type at zero-based position 8 of the file descriptor's list.
      get { return global::briribex.api.persistence.PersistenceServiceReflection.Descriptor.MessageTypes[8]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RetrieveResponse() {
      // OnConstruction is a partial method; when no implementation is declared, the C# compiler
      // drops the call.
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RetrieveResponse(RetrieveResponse other) : this() {
      result_ = other.result_;
      // Clone gives this copy its own list, so adding or removing records in one response does not
      // change the other.
      record_ = other.record_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RetrieveResponse Clone() {
      return new RetrieveResponse(this);
    }

    /// <summary>Field number for the "result" field.</summary>
    public const int ResultFieldNumber = 1;
    /// <summary>
    /// Ok is enum value 0, the proto3 default, so a response with status Ok writes no bytes for
    /// this field.
    /// </summary>
    private global::briribex.api.persistence.RetrieveResponse.Types.Result result_ = global::briribex.api.persistence.RetrieveResponse.Types.Result.Ok;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::briribex.api.persistence.RetrieveResponse.Types.Result Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    /// <summary>Field number for the "record" field.</summary>
    public const int RecordFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2 shifted left by 3, plus wire type 2 (length-delimited): 2*8+2 = 18.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.api.persistence.Record> _repeated_record_codec
        = pb::FieldCodec.ForMessage(18, global::briribex.api.persistence.Record.Parser);
    /// <summary>
    /// Readonly with no setter: callers change the records by mutating the list that the Record
    /// property returns.
    /// </summary>
    private readonly pbc::RepeatedField<global::briribex.api.persistence.Record> record_ = new pbc::RepeatedField<global::briribex.api.persistence.Record>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::briribex.api.persistence.Record> Record {
      get { return record_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as RetrieveResponse);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(RetrieveResponse other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The list comparison is element by element and in order, so the same records in a different
      // order make the messages unequal.
      if (Result != other.Result) return false;
      if(!record_.Equals(other.record_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Ok is left out of the hash, matching WriteTo, which omits it too; equal messages still
      // hash equally.
      if (Result != global::briribex.api.persistence.RetrieveResponse.Types.Result.Ok) hash ^= Result.GetHashCode();
      hash ^= record_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Result != global::briribex.api.persistence.RetrieveResponse.Types.Result.Ok) {
        // Tag 8 is field 1 with wire type 0 (varint); a NoSuchKey result (4) is written as the
        // bytes 8 then 4.
        output.WriteRawTag(8);
        output.WriteEnum((int) Result);
      }
      // Each record is written with tag 18 and a length prefix; an empty list writes nothing.
      record_.WriteTo(output, _repeated_record_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Result != global::briribex.api.persistence.RetrieveResponse.Types.Result.Ok) {
        // One byte for the tag plus the varint length of the enum number; for NoSuchKey that is 1
        // + 1 = 2.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Result);
      }
      size += record_.CalculateSize(_repeated_record_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(RetrieveResponse other) {
      if (other == null) {
        return;
      }
      // A status only overwrites this one when it is not Ok, so merging in an Ok response leaves
      // an existing error status in place.
      if (other.Result != global::briribex.api.persistence.RetrieveResponse.Types.Result.Ok) {
        Result = other.Result;
      }
      // Records are appended, not replaced: merging a response with 3 records into one with 2
      // leaves 5.
      record_.Add(other.record_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // The number is cast directly, so a value outside the declared members is kept as an
            // unnamed enum value.
            result_ = (global::briribex.api.persistence.RetrieveResponse.Types.Result) input.ReadEnum();
            break;
          }
          case 18: {
            // Appends the records to any already present, so repeated occurrences of field 2
            // accumulate.
            record_.AddEntriesFrom(input, _repeated_record_codec);
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    public RetrieveResponseImmutable immutable() {
      // Passes this message to the immutable type's constructor.
      return new RetrieveResponseImmutable(this);
    }
    #region Nested types
    /// <summary>Container for nested types declared in the RetrieveResponse message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static partial class Types {
      public enum Result {
        [pbr::OriginalName("OK")] Ok = 0,
        [pbr::OriginalName("EMPTY_NS")] EmptyNs = 1,
        [pbr::OriginalName("EMPTY_KEY")] EmptyKey = 2,
        [pbr::OriginalName("NO_SUCH_NS")] NoSuchNs = 3,
        [pbr::OriginalName("NO_SUCH_KEY")] NoSuchKey = 4,
        [pbr::OriginalName("DUPLICATE_KEY")] DuplicateKey = 5,
      }

    }
    #endregion

  }

  /// <summary>
  /// NamespaceSubArgs represents args to subscribe to all rows in a specified namespace.
  /// 
  /// EXAMPLE
  /// ns: "Symbols"
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class NamespaceSubArgs : pb::IMessage<NamespaceSubArgs>, IImmutableMessage {
    /// <summary>
    /// The parser factory makes an empty instance whose Ns is the empty string, not null.
    /// </summary>
    private static readonly pb::MessageParser<NamespaceSubArgs> _parser = new pb::MessageParser<NamespaceSubArgs>(() => new NamespaceSubArgs());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<NamespaceSubArgs> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Picks the message type at zero-based position 9 of the same descriptor list that
      // RetrieveResponse uses at position 8.
      get { return global::briribex.api.persistence.PersistenceServiceReflection.Descriptor.MessageTypes[9]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public NamespaceSubArgs() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public NamespaceSubArgs(NamespaceSubArgs other) : this() {
      // Strings are immutable in .NET, so copying the reference gives the copy an independent
      // value.
      ns_ = other.ns_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public NamespaceSubArgs Clone() {
      return new NamespaceSubArgs(this);
    }

    /// <summary>Field number for the "ns" field.</summary>
    public const int NsFieldNumber = 1;
    private string ns_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Ns {
      get { return ns_; }
      set {
        // CheckNotNull throws on null, so ns_ is never null; the Length checks elsewhere in this
        // class depend on that.
        ns_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as NamespaceSubArgs);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(NamespaceSubArgs other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Ns != other.Ns) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // An empty Ns is left out of the hash, matching WriteTo and CalculateSize, which treat it as
      // absent.
      if (Ns.Length != 0) hash ^= Ns.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Ns.Length != 0) {
        // Tag 10 is field 1 with wire type 2; Ns "Symbols" is written as 10, then the length 7,
        // then its 7 UTF-8 bytes.
        output.WriteRawTag(10);
        output.WriteString(Ns);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Ns.Length != 0) {
        // For "Symbols" this is 1 tag byte plus 1 length byte plus 7 data bytes, 9 in total.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Ns);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(NamespaceSubArgs other) {
      if (other == null) {
        return;
      }
      // An empty Ns in the other message does not clear a namespace that is already set here.
      if (other.Ns.Length != 0) {
        Ns = other.Ns;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // Assigning through the setter keeps the not-null rule; ReadString returns the empty
            // string, never null, for a zero-length value.
            Ns = input.ReadString();
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    public NamespaceSubArgsImmutable immutable() {
      // Passes this message to NamespaceSubArgsImmutable's constructor.
      return new NamespaceSubArgsImmutable(this);
    }
  }
}

#endregion Designer generated code
