/*
 * Defines three protobuf message classes that describe the shape of a value: a type descriptor
 * holding exactly one of a primitive enum, an array, a structure or an enumerated descriptor; an
 * array descriptor whose element type is itself a type descriptor; and a named parameter paired
 * with such a type. Because array elements point back to type descriptors, the classes nest
 * recursively. For example, an array of arrays of a primitive is three levels deep. Each class
 * uses the same steps: Clone makes deep copies, Equals and GetHashCode compare by value, WriteTo
 * and CalculateSize must agree field for field, and two MergeFrom overloads combine data from
 * another instance or from encoded bytes. Fields whose tags are not recognised are kept in an
 * unknown-field set and written back out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.orderman {

  /// <summary>
  /// Type Declaration Messages
  /// </summary>
  public sealed class DynamicOrderTypeDescriptor : pb::IMessage<DynamicOrderTypeDescriptor>
      , IImmutableMessage 
  {
    /// <summary>
    /// The parser builds an empty instance with this factory and then fills it from the input
    /// through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<DynamicOrderTypeDescriptor> _parser = new pb::MessageParser<DynamicOrderTypeDescriptor>(() => new DynamicOrderTypeDescriptor());
    /// <summary>
    /// Stays null until an unrecognised tag is read or merged, so every use below checks for null
    /// first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<DynamicOrderTypeDescriptor> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // Selects this message by its position in the OrderServiceReflection file descriptor, so the
      // index has to match the order in which that descriptor lists its message types.
      get { return global::briribex.api.orderman.OrderServiceReflection.Descriptor.MessageTypes[17]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public DynamicOrderTypeDescriptor() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public DynamicOrderTypeDescriptor(DynamicOrderTypeDescriptor other) : this() {
      // Only the active member of the oneof is copied. The enum is copied by value and the message
      // members are deep-cloned, so the copy shares no sub-descriptor with the source.
      switch (other.DescriptorCase) {
        case DescriptorOneofCase.Primitive:
          Primitive = other.Primitive;
          break;
        case DescriptorOneofCase.Array:
          Array = other.Array.Clone();
          break;
        case DescriptorOneofCase.Structure:
          Structure = other.Structure.Clone();
          break;
        case DescriptorOneofCase.Enumerated:
          Enumerated = other.Enumerated.Clone();
          break;
      }

      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public DynamicOrderTypeDescriptor Clone() {
      return new DynamicOrderTypeDescriptor(this);
    }

    /// <summary>Field number for the "primitive" field.</summary>
    public const int PrimitiveFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.orderman.DynamicOrderPrimitiveDescriptor Primitive {
      // When another case is active, or none is, the getter returns DynamicOrderPrimitiveInt
      // instead of failing, so reading Primitive alone cannot tell whether it was set.
      get { return descriptorCase_ == DescriptorOneofCase.Primitive ? (global::briribex.api.orderman.DynamicOrderPrimitiveDescriptor) descriptor_ : global::briribex.api.orderman.DynamicOrderPrimitiveDescriptor.DynamicOrderPrimitiveInt; }
      // An enum cannot be null, so assigning any value makes Primitive the active case and drops
      // whichever other member was held.
      set {
        descriptor_ = value;
        descriptorCase_ = DescriptorOneofCase.Primitive;
      }
    }

    /// <summary>Field number for the "array" field.</summary>
    public const int ArrayFieldNumber = 3;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.orderman.DynamicOrderArrayDescriptor Array {
      get { return descriptorCase_ == DescriptorOneofCase.Array ? (global::briribex.api.orderman.DynamicOrderArrayDescriptor) descriptor_ : null; }
      set {
        descriptor_ = value;
        // Assigning null clears the whole oneof, not just Array. If Structure was active, setting
        // Array to null still leaves the case at None and discards the structure.
        descriptorCase_ = value == null ? DescriptorOneofCase.None : DescriptorOneofCase.Array;
      }
    }

    /// <summary>Field number for the "structure" field.</summary>
    public const int StructureFieldNumber = 4;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.orderman.DynamicOrderStructDescriptor Structure {
      get { return descriptorCase_ == DescriptorOneofCase.Structure ? (global::briribex.api.orderman.DynamicOrderStructDescriptor) descriptor_ : null; }
      set {
        descriptor_ = value;
        descriptorCase_ = value == null ? DescriptorOneofCase.None : DescriptorOneofCase.Structure;
      }
    }

    /// <summary>Field number for the "enumerated" field.</summary>
    public const int EnumeratedFieldNumber = 5;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.orderman.DynamicOrderEnumeratedDescriptor Enumerated {
      get { return descriptorCase_ == DescriptorOneofCase.Enumerated ? (global::briribex.api.orderman.DynamicOrderEnumeratedDescriptor) descriptor_ : null; }
      set {
        descriptor_ = value;
        descriptorCase_ = value == null ? DescriptorOneofCase.None : DescriptorOneofCase.Enumerated;
      }
    }

    /// <summary>
    /// Holds the active member. Its runtime type is meant to correspond to descriptorCase_, and
    /// each getter casts it only after checking that case.
    /// </summary>
    private object descriptor_;
    /// <summary>Enum of possible cases for the "descriptor" oneof.</summary>
    public enum DescriptorOneofCase {
      None = 0,
      Primitive = 2,
      Array = 3,
      Structure = 4,
      Enumerated = 5,
    }
    private DescriptorOneofCase descriptorCase_ = DescriptorOneofCase.None;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public DescriptorOneofCase DescriptorCase {
      get { return descriptorCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void ClearDescriptor() {
      // Resets the tag and the stored value together so that no getter returns a stale member.
      descriptorCase_ = DescriptorOneofCase.None;
      descriptor_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as DynamicOrderTypeDescriptor);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(DynamicOrderTypeDescriptor other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares through the getters, so inactive members read as the default or null on both
      // sides. The check of DescriptorCase below is what separates an explicitly set
      // DynamicOrderPrimitiveInt from an empty oneof.
      if (Primitive != other.Primitive) return false;
      if (!object.Equals(Array, other.Array)) return false;
      if (!object.Equals(Structure, other.Structure)) return false;
      if (!object.Equals(Enumerated, other.Enumerated)) return false;
      if (DescriptorCase != other.DescriptorCase) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // Only the active member adds to the hash. This keeps it consistent with Equals, which
      // treats inactive members as defaults.
      if (descriptorCase_ == DescriptorOneofCase.Primitive) hash ^= Primitive.GetHashCode();
      if (descriptorCase_ == DescriptorOneofCase.Array) hash ^= Array.GetHashCode();
      if (descriptorCase_ == DescriptorOneofCase.Structure) hash ^= Structure.GetHashCode();
      if (descriptorCase_ == DescriptorOneofCase.Enumerated) hash ^= Enumerated.GetHashCode();
      // Mixing in the case number makes an empty oneof and an explicit default primitive hash
      // differently, just as Equals tells them apart.
      hash ^= (int) descriptorCase_;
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
      // A raw tag is the field number shifted left three bits, combined with the wire type. Field
      // 2 as a varint gives 2<<3|0 = 16. The message fields 3, 4 and 5 are length-delimited,
      // giving 26, 34 and 42.
      if (descriptorCase_ == DescriptorOneofCase.Primitive) {
        output.WriteRawTag(16);
        output.WriteEnum((int) Primitive);
      }
      if (descriptorCase_ == DescriptorOneofCase.Array) {
        output.WriteRawTag(26);
        output.WriteMessage(Array);
      }
      if (descriptorCase_ == DescriptorOneofCase.Structure) {
        output.WriteRawTag(34);
        output.WriteMessage(Structure);
      }
      if (descriptorCase_ == DescriptorOneofCase.Enumerated) {
        output.WriteRawTag(42);
        output.WriteMessage(Enumerated);
      }
      if (_unknownFields != null) {
        // Unknown fields are written after the known ones, so a message read and then written
        // again keeps data this class does not model.
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (descriptorCase_ == DescriptorOneofCase.Primitive) {
        // Each tag here fits in one byte because the field numbers are below 16. That is where the
        // 1 comes from, and it must match the single WriteRawTag byte in WriteTo.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Primitive);
      }
      if (descriptorCase_ == DescriptorOneofCase.Array) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Array);
      }
      if (descriptorCase_ == DescriptorOneofCase.Structure) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Structure);
      }
      if (descriptorCase_ == DescriptorOneofCase.Enumerated) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Enumerated);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(DynamicOrderTypeDescriptor other) {
      if (other == null) {
        return;
      }
      switch (other.DescriptorCase) {
        case DescriptorOneofCase.Primitive:
          Primitive = other.Primitive;
          break;
        case DescriptorOneofCase.Array:
          // The getter returns null unless Array is the active case. For example, if this instance
          // holds Structure and the other holds Array, a new array descriptor is created, the case
          // switches to Array and the structure is dropped.
          if (Array == null) {
            Array = new global::briribex.api.orderman.DynamicOrderArrayDescriptor();
          }
          Array.MergeFrom(other.Array);
          break;
        case DescriptorOneofCase.Structure:
          if (Structure == null) {
            Structure = new global::briribex.api.orderman.DynamicOrderStructDescriptor();
          }
          Structure.MergeFrom(other.Structure);
          break;
        case DescriptorOneofCase.Enumerated:
          if (Enumerated == null) {
            Enumerated = new global::briribex.api.orderman.DynamicOrderEnumeratedDescriptor();
          }
          Enumerated.MergeFrom(other.Enumerated);
          break;
      }

      // Unknown fields from both sides are combined rather than overwritten.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, so the loop consumes everything that is
      // available. For a nested message, that is the length-limited range set by ReadMessage.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not listed, including a known field sent with an unexpected wire type, is
            // stored as an unknown field instead of being rejected.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 16: {
            // The value read is stored as the active member, and it replaces whatever case was
            // held before.
            descriptor_ = input.ReadEnum();
            descriptorCase_ = DescriptorOneofCase.Primitive;
            break;
          }
          case 26: {
            global::briribex.api.orderman.DynamicOrderArrayDescriptor subBuilder = new global::briribex.api.orderman.DynamicOrderArrayDescriptor();
            // If an array is already active, its contents are copied into the new builder first. A
            // repeated field 3 in the input then merges into the earlier one, while a field of a
            // different case simply replaces it.
            if (descriptorCase_ == DescriptorOneofCase.Array) {
              subBuilder.MergeFrom(Array);
            }
            input.ReadMessage(subBuilder);
            Array = subBuilder;
            break;
          }
          case 34: {
            global::briribex.api.orderman.DynamicOrderStructDescriptor subBuilder = new global::briribex.api.orderman.DynamicOrderStructDescriptor();
            if (descriptorCase_ == DescriptorOneofCase.Structure) {
              subBuilder.MergeFrom(Structure);
            }
            input.ReadMessage(subBuilder);
            Structure = subBuilder;
            break;
          }
          case 42: {
            global::briribex.api.orderman.DynamicOrderEnumeratedDescriptor subBuilder = new global::briribex.api.orderman.DynamicOrderEnumeratedDescriptor();
            if (descriptorCase_ == DescriptorOneofCase.Enumerated) {
              subBuilder.MergeFrom(Enumerated);
            }
            input.ReadMessage(subBuilder);
            Enumerated = subBuilder;
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor { 
        get 
        { 
            return Descriptor;
        } 
    }

    /// <summary>
    /// Passes this instance to the DynamicOrderTypeDescriptorImmutable constructor and returns the
    /// result.
    /// </summary>
    public DynamicOrderTypeDescriptorImmutable immutable()
    {
        return new DynamicOrderTypeDescriptorImmutable(this);
    }

  }

  /// <summary>
  /// Array Declaration
  /// </summary>
  public sealed class DynamicOrderArrayDescriptor : pb::IMessage<DynamicOrderArrayDescriptor>
      , IImmutableMessage 
  {
    private static readonly pb::MessageParser<DynamicOrderArrayDescriptor> _parser = new pb::MessageParser<DynamicOrderArrayDescriptor>(() => new DynamicOrderArrayDescriptor());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<DynamicOrderArrayDescriptor> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::briribex.api.orderman.OrderServiceReflection.Descriptor.MessageTypes[18]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public DynamicOrderArrayDescriptor() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public DynamicOrderArrayDescriptor(DynamicOrderArrayDescriptor other) : this() {
      // Deep-clones the element type so that changing the copy's nested descriptor leaves the
      // source untouched.
      elementType_ = other.elementType_ != null ? other.elementType_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public DynamicOrderArrayDescriptor Clone() {
      return new DynamicOrderArrayDescriptor(this);
    }

    /// <summary>Field number for the "element_type" field.</summary>
    public const int ElementTypeFieldNumber = 1;
    /// <summary>
    /// Points back to the general type descriptor, which allows arrays of any type, including other
    /// arrays. It is null when unset.
    /// </summary>
    private global::briribex.api.orderman.DynamicOrderTypeDescriptor elementType_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.orderman.DynamicOrderTypeDescriptor ElementType {
      get { return elementType_; }
      set {
        elementType_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as DynamicOrderArrayDescriptor);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(DynamicOrderArrayDescriptor other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(ElementType, other.ElementType)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // An unset element type adds nothing to the hash. This matches Equals, where both sides
      // being null compare as equal.
      if (elementType_ != null) hash ^= ElementType.GetHashCode();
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
      if (elementType_ != null) {
        // Tag 10 is field 1, length-delimited (1<<3|2).
        output.WriteRawTag(10);
        output.WriteMessage(ElementType);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (elementType_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ElementType);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(DynamicOrderArrayDescriptor other) {
      if (other == null) {
        return;
      }
      // An element type is merged only when the source has one. The target's descriptor is created
      // on demand, so an existing element type is combined with the source's rather than replaced.
      if (other.elementType_ != null) {
        if (elementType_ == null) {
          elementType_ = new global::briribex.api.orderman.DynamicOrderTypeDescriptor();
        }
        ElementType.MergeFrom(other.ElementType);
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
            // Reads into the existing element type in place, so field 1 appearing more than once
            // merges its parts instead of keeping only the last.
            if (elementType_ == null) {
              elementType_ = new global::briribex.api.orderman.DynamicOrderTypeDescriptor();
            }
            input.ReadMessage(elementType_);
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor { 
        get 
        { 
            return Descriptor;
        } 
    }

    public DynamicOrderArrayDescriptorImmutable immutable()
    {
        return new DynamicOrderArrayDescriptorImmutable(this);
    }

  }

  /// <summary>
  /// Parameter declaration
  /// </summary>
  public sealed class DynamicOrderParamDescriptor : pb::IMessage<DynamicOrderParamDescriptor>
      , IImmutableMessage 
  {
    private static readonly pb::MessageParser<DynamicOrderParamDescriptor> _parser = new pb::MessageParser<DynamicOrderParamDescriptor>(() => new DynamicOrderParamDescriptor());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<DynamicOrderParamDescriptor> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::briribex.api.orderman.OrderServiceReflection.Descriptor.MessageTypes[19]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public DynamicOrderParamDescriptor() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public DynamicOrderParamDescriptor(DynamicOrderParamDescriptor other) : this() {
      // Strings are immutable, so sharing the reference is enough. The nested type is deep-cloned.
      paramName_ = other.paramName_;
      paramType_ = other.paramType_ != null ? other.paramType_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public DynamicOrderParamDescriptor Clone() {
      return new DynamicOrderParamDescriptor(this);
    }

    /// <summary>Field number for the "param_name" field.</summary>
    public const int ParamNameFieldNumber = 1;
    /// <summary>
    /// Starts empty rather than null, and the setter keeps it non-null, so the Length checks below
    /// never see null.
    /// </summary>
    private string paramName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    public string ParamName {
      get { return paramName_; }
      set {
        // Rejects null. An empty string is the way to clear the name.
        paramName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "param_type" field.</summary>
    public const int ParamTypeFieldNumber = 2;
    private global::briribex.api.orderman.DynamicOrderTypeDescriptor paramType_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.orderman.DynamicOrderTypeDescriptor ParamType {
      get { return paramType_; }
      set {
        paramType_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as DynamicOrderParamDescriptor);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(DynamicOrderParamDescriptor other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Names are compared by value with ordinal string equality. ParamType is compared deeply
      // through its own Equals.
      if (ParamName != other.ParamName) return false;
      if (!object.Equals(ParamType, other.ParamType)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // An empty name is the default and adds nothing. This keeps the hash consistent with an
      // instance whose name was never set.
      if (ParamName.Length != 0) hash ^= ParamName.GetHashCode();
      if (paramType_ != null) hash ^= ParamType.GetHashCode();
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
      // An empty name is not written at all, so it is indistinguishable from an unset one once
      // encoded.
      if (ParamName.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(ParamName);
      }
      if (paramType_ != null) {
        // Tag 18 is field 2, length-delimited (2<<3|2).
        output.WriteRawTag(18);
        output.WriteMessage(ParamType);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (ParamName.Length != 0) {
        // One tag byte plus the length prefix and UTF-8 bytes counted by ComputeStringSize. This
        // must mirror the condition in WriteTo.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ParamName);
      }
      if (paramType_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ParamType);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(DynamicOrderParamDescriptor other) {
      if (other == null) {
        return;
      }
      // An empty source name never overwrites a non-empty name here, so merging cannot clear a
      // name.
      if (other.ParamName.Length != 0) {
        ParamName = other.ParamName;
      }
      if (other.paramType_ != null) {
        if (paramType_ == null) {
          paramType_ = new global::briribex.api.orderman.DynamicOrderTypeDescriptor();
        }
        ParamType.MergeFrom(other.ParamType);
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
            // A later occurrence of field 1 in the input replaces the name. Strings are not
            // merged.
            ParamName = input.ReadString();
            break;
          }
          case 18: {
            // Reads into the existing parameter type in place, so repeated occurrences of field 2
            // merge into one descriptor.
            if (paramType_ == null) {
              paramType_ = new global::briribex.api.orderman.DynamicOrderTypeDescriptor();
            }
            input.ReadMessage(paramType_);
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor { 
        get 
        { 
            return Descriptor;
        } 
    }

    public DynamicOrderParamDescriptorImmutable immutable()
    {
        return new DynamicOrderParamDescriptorImmutable(this);
    }

  }

}

#endregion Designer generated code
