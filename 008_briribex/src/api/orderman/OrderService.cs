/*
 * Defines four protocol buffer message types used together: a list of strings, an order descriptor
 * made of a type name and a list of parameter descriptors, a registry that holds a list of those
 * order descriptors, and a message that carries a single tag string. Each class writes itself with
 * WriteTo, reports its encoded length with CalculateSize, and is filled from bytes by its static
 * Parser, which creates an empty instance and runs MergeFrom over the input stream. The registry
 * nests order descriptors as length-delimited submessages through a message codec, and order
 * descriptors nest parameter descriptors the same way. Every class keeps fields it does not
 * recognize in an unknown field set, so a parse followed by a write keeps them. Each class also
 * finds its schema by position in the file's reflection descriptor and can build a separate
 * immutable counterpart of itself.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using System.Collections.Immutable;

namespace briribex.api.orderman {

  #region Messages


  /// <summary>
  /// Dynamic Order Enumerated Descriptor
  ///
  /// Define enumerated strings
  /// </summary>
  public sealed class DynamicOrderEnumeratedDescriptor : pb::IMessage<DynamicOrderEnumeratedDescriptor>
    , IImmutableMessage {
    /// <summary>
    /// Holds tag and value pairs read from the wire that match no case in MergeFrom. It stays null
    /// until such a field arrives, so each use either checks for null or goes through a static
    /// helper that accepts null.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Entry point for decoding bytes into a new instance. The shared parser uses the factory in
    /// _parser, so every parse starts from an empty message.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<DynamicOrderEnumeratedDescriptor> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // The schema is found by position, at index 21 in the message list of the file descriptor,
      // so the order of messages in that descriptor has to match the indexes used by these
      // classes.
      get { return global::briribex.api.orderman.OrderServiceReflection.Descriptor.MessageTypes[21]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public DynamicOrderEnumeratedDescriptor() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public DynamicOrderEnumeratedDescriptor(DynamicOrderEnumeratedDescriptor other) : this() {
      // Cloning the repeated field gives the copy its own list, so adding to one message's Element
      // never changes the other. The strings themselves can be shared because they are immutable.
      element_ = other.element_.Clone();
      // UnknownFieldSet.Clone returns null for a null set, so a source with no unknown fields
      // yields a copy with none.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public DynamicOrderEnumeratedDescriptor Clone() {
      return new DynamicOrderEnumeratedDescriptor(this);
    }

    /// <summary>Field number for the "element" field.</summary>
    public const int ElementFieldNumber = 1;
    /// <summary>
    /// The list is readonly and created up front, so Element is never null; callers change its
    /// contents through the returned list rather than replacing it. An empty list writes nothing.
    /// </summary>
    private readonly pbc::RepeatedField<string> element_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCode]
    public pbc::RepeatedField<string> Element {
      get { return element_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      // A value of another type becomes null through the as cast, and the typed overload then
      // treats it as unequal.
      return Equals(other as DynamicOrderEnumeratedDescriptor);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(DynamicOrderEnumeratedDescriptor other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same reference skips the element-by-element comparison.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField equality compares the count and then each element in order, so ["a","b"] and
      // ["b","a"] are unequal.
      if(!element_.Equals(other.element_)) return false;
      // Static object.Equals treats two null unknown-field sets as equal, so messages without
      // unknown fields compare by their declared fields alone.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // Hashes are XOR-combined starting from 1. Every input here is also compared in Equals, so
      // equal messages give equal hashes.
      hash ^= element_.GetHashCode();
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
      // Each string is written with its own tag byte 10 and a length prefix, and an empty list
      // writes nothing. Unknown fields are written after the known ones.
      element_.WriteTo(output, _repeated_element_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      // Has to match WriteTo byte for byte. For the two strings "ab" and "c", the list adds
      // (1+1+2)+(1+1+1) = 7 bytes: one tag byte, one length byte and the UTF-8 bytes for each
      // string.
      size += element_.CalculateSize(_repeated_element_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(DynamicOrderEnumeratedDescriptor other) {
      // Merging from null does nothing rather than throwing.
      if (other == null) {
        return;
      }
      // Repeated fields append: merging a message holding ["x"] into one holding ["a"] leaves
      // ["a","x"], and duplicates are kept.
      element_.Add(other.element_);
      // Unknown fields from other are combined into this message's set, which is created if it was
      // null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or at the end of the current length limit, which
      // ends the loop; a nested message is therefore read only up to its own length.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not handled below, including field 1 sent with a different wire type, is
            // stored here so that a later WriteTo emits it again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // Tag 10 is field 1 with wire type 2, that is (1 << 3) | 2. Each occurrence appends one
          // string, so repeated occurrences build up in wire order.
          case 10: {
            element_.AddEntriesFrom(input, _repeated_element_codec);
            break;
          }
        }
      }
    }
    
    pbr::MessageDescriptor IImmutableMessage.Descriptor
    {
        get { return Descriptor; }
    }
    
    /// <summary>
    /// Builds the immutable counterpart by passing this message to that type's constructor.
    /// </summary>
    public DynamicOrderEnumeratedDescriptorImmutable immutable()
    {
        return new DynamicOrderEnumeratedDescriptorImmutable(this);
    }

    /// <summary>
    /// Created once per type because it is static readonly. The factory gives each parse a fresh
    /// empty message.
    /// </summary>
    private static readonly pb::MessageParser<DynamicOrderEnumeratedDescriptor> _parser
        = new pb::MessageParser<DynamicOrderEnumeratedDescriptor>(() => new DynamicOrderEnumeratedDescriptor());

    /// <summary>
    /// The codec has tag 10 built in, the same value MergeFrom matches, so reading and writing use
    /// one wire layout for Element.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_element_codec
        = pb::FieldCodec.ForString(10);
  }

  /// <summary>
  /// Pairs an order type name with a list of its parameter descriptors. The name is field 1 and the
  /// list is field 3, so a field 2 on the wire is kept only as an unknown field.
  /// </summary>
  public sealed class DynamicOrderDescriptor : pb::IMessage<DynamicOrderDescriptor>
    , IImmutableMessage {
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<DynamicOrderDescriptor> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::briribex.api.orderman.OrderServiceReflection.Descriptor.MessageTypes[22]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public DynamicOrderDescriptor() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public DynamicOrderDescriptor(DynamicOrderDescriptor other) : this() {
      // The name string is shared as it is, while the parameter list is cloned.
      // RepeatedField.Clone also clones each message element, so editing a parameter in the copy
      // leaves the source untouched.
      dynamicOrderType_ = other.dynamicOrderType_;
      paramDesc_ = other.paramDesc_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public DynamicOrderDescriptor Clone() {
      return new DynamicOrderDescriptor(this);
    }

    /// <summary>Field number for the "DynamicOrderType" field.</summary>
    public const int DynamicOrderTypeFieldNumber = 1;
    /// <summary>
    /// The empty string is the default and means unset: it is not written, adds nothing to the hash
    /// and does not overwrite a name during a message merge.
    /// </summary>
    private string dynamicOrderType_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    public string DynamicOrderType {
      get { return dynamicOrderType_; }
      set {
        // Null is rejected with ArgumentNullException, which keeps the field non-null so the
        // Length checks below cannot fail.
        dynamicOrderType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "paramDesc" field.</summary>
    public const int ParamDescFieldNumber = 3;
    /// <summary>
    /// Tag 26 is field 3 with wire type 2, that is (3 &lt;&lt; 3) | 2. Each parameter descriptor is
    /// written as a length-delimited submessage and read back with that type's parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.api.orderman.DynamicOrderParamDescriptor> _repeated_paramDesc_codec
        = pb::FieldCodec.ForMessage(26, global::briribex.api.orderman.DynamicOrderParamDescriptor.Parser);
    private readonly pbc::RepeatedField<global::briribex.api.orderman.DynamicOrderParamDescriptor> paramDesc_ = new pbc::RepeatedField<global::briribex.api.orderman.DynamicOrderParamDescriptor>();
    [global::System.Diagnostics.DebuggerNonUserCode]
    public pbc::RepeatedField<global::briribex.api.orderman.DynamicOrderParamDescriptor> ParamDesc {
      get { return paramDesc_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as DynamicOrderDescriptor);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(DynamicOrderDescriptor other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // C# string inequality compares by value, ordinally, so two separate instances with the same
      // text compare equal.
      if (DynamicOrderType != other.DynamicOrderType) return false;
      if(!paramDesc_.Equals(other.paramDesc_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // An unset, empty name adds nothing to the hash, in the same way it is skipped on the wire.
      if (DynamicOrderType.Length != 0) hash ^= DynamicOrderType.GetHashCode();
      hash ^= paramDesc_.GetHashCode();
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
      // Known fields are written in field-number order, the name before the parameters, and then
      // any unknown fields. Raw tag 10 comes before the length-prefixed UTF-8 text.
      if (DynamicOrderType.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(DynamicOrderType);
      }
      paramDesc_.WriteTo(output, _repeated_paramDesc_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (DynamicOrderType.Length != 0) {
        // One byte for tag 10 plus the length prefix and the UTF-8 bytes, so a three-letter ASCII
        // name costs 1 + 1 + 3 = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DynamicOrderType);
      }
      size += paramDesc_.CalculateSize(_repeated_paramDesc_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(DynamicOrderDescriptor other) {
      if (other == null) {
        return;
      }
      // Only a non-empty name overwrites, so merging in a message whose name is unset keeps this
      // message's name. When both names are set, the incoming one wins.
      if (other.DynamicOrderType.Length != 0) {
        DynamicOrderType = other.DynamicOrderType;
      }
      // Parameter descriptors from other are appended after the existing ones, not merged by
      // position.
      paramDesc_.Add(other.paramDesc_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // A repeated occurrence of field 1 overwrites the earlier value, so the last name on
            // the wire wins.
            DynamicOrderType = input.ReadString();
            break;
          }
          // Each tag 26 carries one nested descriptor, which AddEntriesFrom reads within its
          // length limit and appends.
          case 26: {
            paramDesc_.AddEntriesFrom(input, _repeated_paramDesc_codec);
            break;
          }
        }
      }
    }
    
    pbr::MessageDescriptor IImmutableMessage.Descriptor
    {
        get { return Descriptor; }
    }
    
    /// <summary>
    /// Passes this instance to the immutable type's constructor, the same conversion the other
    /// messages use.
    /// </summary>
    public DynamicOrderDescriptorImmutable immutable()
    {
        return new DynamicOrderDescriptorImmutable(this);
    }

    private static readonly pb::MessageParser<DynamicOrderDescriptor> _parser
        = new pb::MessageParser<DynamicOrderDescriptor>(() => new DynamicOrderDescriptor());
  }

  /// <summary>
  /// Descriptor for available Dynamic Orders
  ///
  /// BRIRIBEX provides a list of available dynamic order types and
  /// a brief description of their dynamic parameters.
  /// </summary>
  public sealed class RegisteredDynamicOrderTypes : pb::IMessage<RegisteredDynamicOrderTypes>
    , IImmutableMessage {
    /// <summary>
    /// Null until an unrecognized field is parsed or merged in. A registry built in code keeps it
    /// null, and then it adds nothing to the size or the hash.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<RegisteredDynamicOrderTypes> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::briribex.api.orderman.OrderServiceReflection.Descriptor.MessageTypes[23]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public RegisteredDynamicOrderTypes() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public RegisteredDynamicOrderTypes(RegisteredDynamicOrderTypes other) : this() {
      // Cloning the list clones each order descriptor, and their copy constructors in turn clone
      // their parameter lists.
      dynamicOrderDesc_ = other.dynamicOrderDesc_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public RegisteredDynamicOrderTypes Clone() {
      return new RegisteredDynamicOrderTypes(this);
    }

    /// <summary>Field number for the "DynamicOrderDesc" field.</summary>
    public const int DynamicOrderDescFieldNumber = 1;
    /// <summary>
    /// Tag 10 here is field 1 as a length-delimited submessage, and each entry is a whole
    /// DynamicOrderDescriptor encoded by its own WriteTo.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.api.orderman.DynamicOrderDescriptor> _repeated_dynamicOrderDesc_codec
        = pb::FieldCodec.ForMessage(10, global::briribex.api.orderman.DynamicOrderDescriptor.Parser);
    private readonly pbc::RepeatedField<global::briribex.api.orderman.DynamicOrderDescriptor> dynamicOrderDesc_ = new pbc::RepeatedField<global::briribex.api.orderman.DynamicOrderDescriptor>();
    [global::System.Diagnostics.DebuggerNonUserCode]
    public pbc::RepeatedField<global::briribex.api.orderman.DynamicOrderDescriptor> DynamicOrderDesc {
      get { return dynamicOrderDesc_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as RegisteredDynamicOrderTypes);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(RegisteredDynamicOrderTypes other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Two registries are equal only when they list equal descriptors in the same order, each
      // compared with DynamicOrderDescriptor.Equals.
      if(!dynamicOrderDesc_.Equals(other.dynamicOrderDesc_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      hash ^= dynamicOrderDesc_.GetHashCode();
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
      // Each descriptor is written as its tag, then its CalculateSize length, then its bytes, so
      // an empty registry with no unknown fields writes nothing.
      dynamicOrderDesc_.WriteTo(output, _repeated_dynamicOrderDesc_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      // Each entry costs one tag byte, the varint of the nested size and the nested bytes, so a
      // 5-byte descriptor costs 1 + 1 + 5 = 7.
      size += dynamicOrderDesc_.CalculateSize(_repeated_dynamicOrderDesc_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(RegisteredDynamicOrderTypes other) {
      if (other == null) {
        return;
      }
      // Every descriptor of other is appended, so merging two registries that share a type name
      // lists that name twice; nothing here removes duplicates.
      dynamicOrderDesc_.Add(other.dynamicOrderDesc_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // Repeated tag 10 entries build up in the order they arrive.
            dynamicOrderDesc_.AddEntriesFrom(input, _repeated_dynamicOrderDesc_codec);
            break;
          }
        }
      }
    }
    
    pbr::MessageDescriptor IImmutableMessage.Descriptor
    {
        get { return Descriptor; }
    }
    
    /// <summary>
    /// Builds the immutable counterpart by passing this registry to that type's constructor.
    /// </summary>
    public RegisteredDynamicOrderTypesImmutable immutable()
    {
        return new RegisteredDynamicOrderTypesImmutable(this);
    }

    private static readonly pb::MessageParser<RegisteredDynamicOrderTypes> _parser
        = new pb::MessageParser<RegisteredDynamicOrderTypes>(() => new RegisteredDynamicOrderTypes());
  }

  /// <summary>
  /// A tag that represents a regstered Dynamic Model.
  ///
  /// Dynamic models are defined as expected messages for mid-stream,
  /// source specific object dispatches. A Dynamic Order Grouping tag
  /// notifies BRIRIBEX that subsequent Order Amendments are mid-stream order
  /// amendments.
  /// </summary>
  public sealed class DynamicModelDescriptor : pb::IMessage<DynamicModelDescriptor>
    , IImmutableMessage {
    /// <summary>
    /// Like the other messages, this set is created only when an unknown field is seen.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<DynamicModelDescriptor> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::briribex.api.orderman.OrderServiceReflection.Descriptor.MessageTypes[24]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public DynamicModelDescriptor() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public DynamicModelDescriptor(DynamicModelDescriptor other) : this() {
      // Only one string field and the unknown set need copying, and the immutable string can be
      // shared.
      dynamicModelTag_ = other.dynamicModelTag_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public DynamicModelDescriptor Clone() {
      return new DynamicModelDescriptor(this);
    }

    /// <summary>Field number for the "DynamicModelTag" field.</summary>
    public const int DynamicModelTagFieldNumber = 1;
    /// <summary>
    /// Empty means unset, the same rule the order type name follows.
    /// </summary>
    private string dynamicModelTag_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    public string DynamicModelTag {
      get { return dynamicModelTag_; }
      set {
        dynamicModelTag_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as DynamicModelDescriptor);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(DynamicModelDescriptor other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Equality depends only on the tag text and the unknown fields.
      if (DynamicModelTag != other.DynamicModelTag) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // An empty tag is left out of the hash, just as it is left off the wire.
      if (DynamicModelTag.Length != 0) hash ^= DynamicModelTag.GetHashCode();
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
      // A tag of "M1" is written as byte 10, length 2 and two bytes, 4 bytes in all; an empty tag
      // writes nothing.
      if (DynamicModelTag.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(DynamicModelTag);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (DynamicModelTag.Length != 0) {
        // Matches WriteTo, giving 1 + 1 + 2 = 4 for "M1" and 0 for an empty tag.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DynamicModelTag);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(DynamicModelDescriptor other) {
      if (other == null) {
        return;
      }
      // An empty incoming tag leaves the current one in place.
      if (other.DynamicModelTag.Length != 0) {
        DynamicModelTag = other.DynamicModelTag;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // If field 1 appears more than once, the last occurrence on the wire wins.
            DynamicModelTag = input.ReadString();
            break;
          }
        }
      }
    }
    
    pbr::MessageDescriptor IImmutableMessage.Descriptor
    {
        get { return Descriptor; }
    }
    
    /// <summary>
    /// Builds the immutable counterpart by passing this message to that type's constructor.
    /// </summary>
    public DynamicModelDescriptorImmutable immutable()
    {
        return new DynamicModelDescriptorImmutable(this);
    }

    /// <summary>
    /// A single static parser whose factory creates an empty message for each parse.
    /// </summary>
    private static readonly pb::MessageParser<DynamicModelDescriptor> _parser
        = new pb::MessageParser<DynamicModelDescriptor>(() => new DynamicModelDescriptor());
  }

  #endregion

}

#endregion Designer generated code
