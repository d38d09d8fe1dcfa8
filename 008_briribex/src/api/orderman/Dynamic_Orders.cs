using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Subjects;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using Google.Protobuf.WellKnownTypes;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.api.orderman {
  #region Messages
  // These two repeat the Immutables of dynamic_order_types.cs (the copies that match the messages and are built).
#if DYNAMIC_ORDERS_MODEL_PARAMS_SHAPE
  /// <summary>
  /// Read-only view of a DynamicOrderTypeDescriptor. Equality, hash, text and wire form all come
  /// from the held message.
  /// </summary>
  public readonly struct DynamicOrderTypeDescriptorImmutable : IImmutableMessage {
    private readonly DynamicOrderTypeDescriptor _impl;
    /// <summary>
    /// The static and the interface descriptor are the same object, so reflection through either
    /// path sees the underlying message type.
    /// </summary>
    public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return DynamicOrderTypeDescriptor.Descriptor; } }
    global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return DynamicOrderTypeDescriptor.Descriptor; } }

    /// <summary>
    /// Size and bytes are those of the held message, so a wrapper serializes exactly like the
    /// message it holds.
    /// </summary>
    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    /// <summary>
    /// Takes a deep copy, so later changes to src do not reach this wrapper.
    /// </summary>
    public DynamicOrderTypeDescriptorImmutable(DynamicOrderTypeDescriptor src) {
      if (src == null) {
        throw new NullReferenceException(nameof(DynamicOrderTypeDescriptor));
      }
      _impl = src.Clone();
    }

    /// <summary>
    /// When clone is false the wrapper shares the message with the caller instead of copying it.
    /// Any later change to that message shows through this value, its hash and its serialized
    /// bytes.
    /// </summary>
    private DynamicOrderTypeDescriptorImmutable(DynamicOrderTypeDescriptor src, bool clone) {
      if (src == null) {
        throw new NullReferenceException(nameof(DynamicOrderTypeDescriptor));
      }
      _impl = clone ? src.Clone() : src;
    }

    /// <summary>
    /// Deep copy, so edits to the result never affect this wrapper.
    /// </summary>
    public DynamicOrderTypeDescriptor CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>
    /// Shares the given message rather than cloning it, unlike the public constructor. A null
    /// message converts to a null nullable instead of throwing.
    /// </summary>
    public static implicit operator DynamicOrderTypeDescriptorImmutable?(DynamicOrderTypeDescriptor other) {
      return other == null ? null : (DynamicOrderTypeDescriptorImmutable?) new DynamicOrderTypeDescriptorImmutable(other, false);
    }

    /// <summary>
    /// True only for the same wrapper type. Passing the raw message type returns false even when
    /// the contents match.
    /// </summary>
    public override bool Equals(object other) {
      return other is DynamicOrderTypeDescriptorImmutable && Equals((DynamicOrderTypeDescriptorImmutable) other);
    }

    public bool Equals(DynamicOrderTypeDescriptorImmutable other) {
      return _impl.Equals(other._impl);
    }

    /// <summary>
    /// A null nullable compares unequal rather than throwing.
    /// </summary>
    public bool Equals(DynamicOrderTypeDescriptorImmutable? other) {
      return other != null && _impl.Equals(((DynamicOrderTypeDescriptorImmutable?) other).Value._impl);
    }

    /// <summary>
    /// The hash follows the held message, matching Equals. It changes if a shared message is
    /// changed after wrapping.
    /// </summary>
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    /// <summary>
    /// Boxes both operands and goes through the overridden Equals, so comparison is by message
    /// content. A default instance of this struct holds no message, and comparing or reading it
    /// throws NullReferenceException.
    /// </summary>
    public static bool operator ==(DynamicOrderTypeDescriptorImmutable left, DynamicOrderTypeDescriptorImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(DynamicOrderTypeDescriptorImmutable left, DynamicOrderTypeDescriptorImmutable right) {
      return !(left == right);
    }

    public DynamicModelDescriptorImmutable Model {
      // Throws when the field is unset instead of returning null, so check HasModel first. The
      // returned wrapper shares the sub-message rather than copying it.
      get { return _impl.Model == null ? throw new NullReferenceException(nameof(Model)) : (DynamicModelDescriptorImmutable) _impl.Model; }
    }

    /// <summary>
    /// Gets whether the `Model` field is set
    /// </summary>
    public bool HasModel {
      get { return _impl.Model != null; }
    }

    public DynamicOrderParamDescriptorImmutable Params {
      get { return _impl.Params == null ? throw new NullReferenceException(nameof(Params)) : (DynamicOrderParamDescriptorImmutable) _impl.Params; }
    }

    /// <summary>
    /// Gets whether the `Params` field is set
    /// </summary>
    public bool HasParams {
      get { return _impl.Params != null; }
    }

    /// <summary>
    /// A null argument means keep the current value, so a field cannot be cleared through this
    /// method. Supplied messages are stored without copying, and kept fields refer to the same
    /// sub-messages as this instance.
    /// </summary>
    public DynamicOrderTypeDescriptorImmutable with(DynamicModelDescriptor model = null, DynamicOrderParamDescriptor @params = null) {
      var result = new DynamicOrderTypeDescriptor();
      result.Model = model != null ? model : _impl.Model;
      result.Params = @params != null ? @params : _impl.Params;
      return new DynamicOrderTypeDescriptorImmutable(result, false);
    }
  }

  /// <summary>
  /// Read-only view of a DynamicOrderDescriptor, carrying the model and order tags, the environment
  /// and the order type.
  /// </summary>
  public readonly struct DynamicOrderDescriptorImmutable : IImmutableMessage {
    private readonly DynamicOrderDescriptor _impl;
    public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return DynamicOrderDescriptor.Descriptor; } }
    global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return DynamicOrderDescriptor.Descriptor; } }

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public DynamicOrderDescriptorImmutable(DynamicOrderDescriptor src) {
      if (src == null) {
        throw new NullReferenceException(nameof(DynamicOrderDescriptor));
      }
      _impl = src.Clone();
    }

    private DynamicOrderDescriptorImmutable(DynamicOrderDescriptor src, bool clone) {
      if (src == null) {
        throw new NullReferenceException(nameof(DynamicOrderDescriptor));
      }
      _impl = clone ? src.Clone() : src;
    }

    public DynamicOrderDescriptor CloneToMutable() {
      return _impl.Clone();
    }

    public static implicit operator DynamicOrderDescriptorImmutable?(DynamicOrderDescriptor other) {
      return other == null ? null : (DynamicOrderDescriptorImmutable?) new DynamicOrderDescriptorImmutable(other, false);
    }

    public override bool Equals(object other) {
      return other is DynamicOrderDescriptorImmutable && Equals((DynamicOrderDescriptorImmutable) other);
    }

    public bool Equals(DynamicOrderDescriptorImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(DynamicOrderDescriptorImmutable? other) {
      return other != null && _impl.Equals(((DynamicOrderDescriptorImmutable?) other).Value._impl);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    public static bool operator ==(DynamicOrderDescriptorImmutable left, DynamicOrderDescriptorImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(DynamicOrderDescriptorImmutable left, DynamicOrderDescriptorImmutable right) {
      return !(left == right);
    }

    public string DynamicModelTag {
      get { return _impl.DynamicModelTag; }
    }

    public string DynamicOrderTag {
      get { return _impl.DynamicOrderTag; }
    }

    /// <summary>
    /// Throws when unset. Check HasEnvId first.
    /// </summary>
    public EnvIdImmutable EnvId {
      get { return _impl.EnvId == null ? throw new NullReferenceException(nameof(EnvId)) : (EnvIdImmutable) _impl.EnvId; }
    }

    /// <summary>
    /// Gets whether the `EnvId` field is set
    /// </summary>
    public bool HasEnvId {
      get { return _impl.EnvId != null; }
    }

    /// <summary>
    /// Throws when unset. Check HasDynamicType first.
    /// </summary>
    public DynamicOrderTypeDescriptorImmutable DynamicType {
      get { return _impl.DynamicType == null ? throw new NullReferenceException(nameof(DynamicType)) : (DynamicOrderTypeDescriptorImmutable) _impl.DynamicType; }
    }

    /// <summary>
    /// Gets whether the `DynamicType` field is set
    /// </summary>
    public bool HasDynamicType {
      get { return _impl.DynamicType != null; }
    }

    /// <summary>
    /// Null keeps each current value. Strings and messages passed in are stored as given, without
    /// copying.
    /// </summary>
    public DynamicOrderDescriptorImmutable with(string dynamic_model_tag = null, string dynamic_order_tag = null, EnvId env_id = null, DynamicOrderTypeDescriptor dynamic_type = null) {
      var result = new DynamicOrderDescriptor();
      result.DynamicModelTag = dynamic_model_tag != null ? dynamic_model_tag : _impl.DynamicModelTag;
      result.DynamicOrderTag = dynamic_order_tag != null ? dynamic_order_tag : _impl.DynamicOrderTag;
      result.EnvId = env_id != null ? env_id : _impl.EnvId;
      result.DynamicType = dynamic_type != null ? dynamic_type : _impl.DynamicType;
      return new DynamicOrderDescriptorImmutable(result, false);
    }
  }
#endif

  /// <summary>
  /// Read-only view of the list of registered order descriptors.
  /// </summary>
  public readonly struct RegisteredDynamicOrderTypesImmutable : IImmutableMessage {
    private readonly RegisteredDynamicOrderTypes _impl;
    public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return RegisteredDynamicOrderTypes.Descriptor; } }
    global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return RegisteredDynamicOrderTypes.Descriptor; } }

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public RegisteredDynamicOrderTypesImmutable(RegisteredDynamicOrderTypes src) {
      if (src == null) {
        throw new NullReferenceException(nameof(RegisteredDynamicOrderTypes));
      }
      _impl = src.Clone();
    }

    private RegisteredDynamicOrderTypesImmutable(RegisteredDynamicOrderTypes src, bool clone) {
      if (src == null) {
        throw new NullReferenceException(nameof(RegisteredDynamicOrderTypes));
      }
      _impl = clone ? src.Clone() : src;
    }

    public RegisteredDynamicOrderTypes CloneToMutable() {
      return _impl.Clone();
    }

    public static implicit operator RegisteredDynamicOrderTypesImmutable?(RegisteredDynamicOrderTypes other) {
      return other == null ? null : (RegisteredDynamicOrderTypesImmutable?) new RegisteredDynamicOrderTypesImmutable(other, false);
    }

    public override bool Equals(object other) {
      return other is RegisteredDynamicOrderTypesImmutable && Equals((RegisteredDynamicOrderTypesImmutable) other);
    }

    public bool Equals(RegisteredDynamicOrderTypesImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(RegisteredDynamicOrderTypesImmutable? other) {
      return other != null && _impl.Equals(((RegisteredDynamicOrderTypesImmutable?) other).Value._impl);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    public static bool operator ==(RegisteredDynamicOrderTypesImmutable left, RegisteredDynamicOrderTypesImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(RegisteredDynamicOrderTypesImmutable left, RegisteredDynamicOrderTypesImmutable right) {
      return !(left == right);
    }

    /// <summary>
    /// Lazy sequence. Elements are wrapped again on each enumeration and share instances with the
    /// held list, so nothing is copied.
    /// </summary>
    public global::System.Collections.Generic.IEnumerable<DynamicOrderDescriptorImmutable> DynamicOrderDesc {
      get { return _impl.DynamicOrderDesc.Select(t => (DynamicOrderDescriptorImmutable) t); }
    }

    public RegisteredDynamicOrderTypesImmutable with(global::System.Collections.Generic.IEnumerable<DynamicOrderDescriptor> dynamic_order_desc = null) {
      var result = new RegisteredDynamicOrderTypes();
      // An empty sequence replaces the list with an empty one. Only null keeps the current
      // elements. Either way the new list is separate from this instance's list.
      result.DynamicOrderDesc.AddRange(dynamic_order_desc != null ? dynamic_order_desc : _impl.DynamicOrderDesc);
      return new RegisteredDynamicOrderTypesImmutable(result, false);
    }
  }

  /// <summary>
  /// Read-only view of a DynamicModelDescriptor, which holds only the model tag.
  /// </summary>
  public readonly struct DynamicModelDescriptorImmutable : IImmutableMessage {
    private readonly DynamicModelDescriptor _impl;
    public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return DynamicModelDescriptor.Descriptor; } }
    global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return DynamicModelDescriptor.Descriptor; } }

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public DynamicModelDescriptorImmutable(DynamicModelDescriptor src) {
      if (src == null) {
        throw new NullReferenceException(nameof(DynamicModelDescriptor));
      }
      _impl = src.Clone();
    }

    private DynamicModelDescriptorImmutable(DynamicModelDescriptor src, bool clone) {
      if (src == null) {
        throw new NullReferenceException(nameof(DynamicModelDescriptor));
      }
      _impl = clone ? src.Clone() : src;
    }

    public DynamicModelDescriptor CloneToMutable() {
      return _impl.Clone();
    }

    public static implicit operator DynamicModelDescriptorImmutable?(DynamicModelDescriptor other) {
      return other == null ? null : (DynamicModelDescriptorImmutable?) new DynamicModelDescriptorImmutable(other, false);
    }

    public override bool Equals(object other) {
      return other is DynamicModelDescriptorImmutable && Equals((DynamicModelDescriptorImmutable) other);
    }

    public bool Equals(DynamicModelDescriptorImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(DynamicModelDescriptorImmutable? other) {
      return other != null && _impl.Equals(((DynamicModelDescriptorImmutable?) other).Value._impl);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    public static bool operator ==(DynamicModelDescriptorImmutable left, DynamicModelDescriptorImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(DynamicModelDescriptorImmutable left, DynamicModelDescriptorImmutable right) {
      return !(left == right);
    }

    public string DynamicModelTag {
      get { return _impl.DynamicModelTag; }
    }

    /// <summary>
    /// A null tag keeps the current tag. The new message is built fresh, so it shares nothing with
    /// this one.
    /// </summary>
    public DynamicModelDescriptorImmutable with(string dynamic_model_tag = null) {
      return new DynamicModelDescriptorImmutable(new DynamicModelDescriptor{DynamicModelTag = dynamic_model_tag != null ? dynamic_model_tag : _impl.DynamicModelTag}, false);
    }
  }

  /// <summary>
  /// Read-only view of one order parameter. The parameter holds a single value out of a choice of
  /// scalar, list, structure, choice, quantity or security filter.
  /// </summary>
  public readonly struct DynamicOrderParamImmutable : IImmutableMessage {
    private readonly DynamicOrderParam _impl;
    public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return DynamicOrderParam.Descriptor; } }
    global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return DynamicOrderParam.Descriptor; } }

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public DynamicOrderParamImmutable(DynamicOrderParam src) {
      if (src == null) {
        throw new NullReferenceException(nameof(DynamicOrderParam));
      }
      _impl = src.Clone();
    }

    private DynamicOrderParamImmutable(DynamicOrderParam src, bool clone) {
      if (src == null) {
        throw new NullReferenceException(nameof(DynamicOrderParam));
      }
      _impl = clone ? src.Clone() : src;
    }

    public DynamicOrderParam CloneToMutable() {
      return _impl.Clone();
    }

    public static implicit operator DynamicOrderParamImmutable?(DynamicOrderParam other) {
      return other == null ? null : (DynamicOrderParamImmutable?) new DynamicOrderParamImmutable(other, false);
    }

    public override bool Equals(object other) {
      return other is DynamicOrderParamImmutable && Equals((DynamicOrderParamImmutable) other);
    }

    public bool Equals(DynamicOrderParamImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(DynamicOrderParamImmutable? other) {
      return other != null && _impl.Equals(((DynamicOrderParamImmutable?) other).Value._impl);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    public static bool operator ==(DynamicOrderParamImmutable left, DynamicOrderParamImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(DynamicOrderParamImmutable left, DynamicOrderParamImmutable right) {
      return !(left == right);
    }

    /// <summary>
    /// When ValueCase names another case, the scalar getters return the type's default instead of
    /// throwing. Read ValueCase to tell a zero that was set from an absent value.
    /// </summary>
    public int AsInt32 {
      get { return _impl.AsInt32; }
    }

    public uint AsUint32 {
      get { return _impl.AsUint32; }
    }

    public double AsDouble {
      get { return _impl.AsDouble; }
    }

    public string AsString {
      get { return _impl.AsString; }
    }

    public bool AsBool {
      get { return _impl.AsBool; }
    }

    /// <summary>
    /// Unset unless ValueCase selects it. Check HasAsArray or ValueCase before reading.
    /// </summary>
    public DynamicOrderArrayImmutable AsArray {
      get { return _impl.AsArray == null ? throw new NullReferenceException(nameof(AsArray)) : (DynamicOrderArrayImmutable) _impl.AsArray; }
    }

    /// <summary>
    /// Gets whether the `AsArray` field is set
    /// </summary>
    public bool HasAsArray {
      get { return _impl.AsArray != null; }
    }

    /// <summary>
    /// Throws unless ValueCase selects the structure.
    /// </summary>
    public DynamicOrderStructImmutable AsStruct {
      get { return _impl.AsStruct == null ? throw new NullReferenceException(nameof(AsStruct)) : (DynamicOrderStructImmutable) _impl.AsStruct; }
    }

    /// <summary>
    /// Gets whether the `AsStruct` field is set
    /// </summary>
    public bool HasAsStruct {
      get { return _impl.AsStruct != null; }
    }

    /// <summary>
    /// Throws unless ValueCase selects the enumerated value.
    /// </summary>
    public DynamicOrderEnumeratedImmutable AsEnumerated {
      get { return _impl.AsEnumerated == null ? throw new NullReferenceException(nameof(AsEnumerated)) : (DynamicOrderEnumeratedImmutable) _impl.AsEnumerated; }
    }

    /// <summary>
    /// Gets whether the `AsEnumerated` field is set
    /// </summary>
    public bool HasAsEnumerated {
      get { return _impl.AsEnumerated != null; }
    }

    /// <summary>
    /// The getter throws when this case is not the one set. The returned wrapper shares the held
    /// sub-message.
    /// </summary>
    public briribex.spark.QuantityMeasureImmutable AsQuantity {
      get { return _impl.AsQuantity == null ? throw new NullReferenceException(nameof(AsQuantity)) : (briribex.spark.QuantityMeasureImmutable) _impl.AsQuantity; }
    }

    /// <summary>
    /// Gets whether the `AsQuantity` field is set
    /// </summary>
    public bool HasAsQuantity {
      get { return _impl.AsQuantity != null; }
    }

    /// <summary>
    /// Throws unless ValueCase selects the security filter. The wrapper shares the held message.
    /// </summary>
    public pelvario.spark.SecurityCriteriaImmutable AsSecurityCriteria {
      get { return _impl.AsSecurityCriteria == null ? throw new NullReferenceException(nameof(AsSecurityCriteria)) : (pelvario.spark.SecurityCriteriaImmutable) _impl.AsSecurityCriteria; }
    }

    /// <summary>
    /// Gets whether the `AsSecurityCriteria` field is set
    /// </summary>
    public bool HasAsSecurityCriteria {
      get { return _impl.AsSecurityCriteria != null; }
    }

    /// <summary>
    /// Names the one member of the value choice that is set. Only that getter carries data, and the
    /// message getters for the other cases throw.
    /// </summary>
    public DynamicOrderParam.ValueOneofCase ValueCase {
      get { return _impl.ValueCase; }
    }

    public DynamicOrderParamImmutable with(int? as_int32 = null, uint? as_uint32 = null, double? as_double = null, string as_string = null, bool? as_bool = null, DynamicOrderArray as_array = null, DynamicOrderStruct as_struct = null, DynamicOrderEnumerated as_enumerated = null, briribex.spark.QuantityMeasure as_quantity = null, pelvario.spark.SecurityCriteria as_security_criteria = null) {
      var result = _impl.Clone();
      if (as_int32 != null) result.AsInt32 = as_int32.Value;
      if (as_uint32 != null) result.AsUint32 = as_uint32.Value;
      if (as_double != null) result.AsDouble = as_double.Value;
      if (as_string != null) result.AsString = as_string;
      if (as_bool != null) result.AsBool = as_bool.Value;
      if (as_array != null) result.AsArray = as_array;
      if (as_struct != null) result.AsStruct = as_struct;
      if (as_enumerated != null) result.AsEnumerated = as_enumerated;
      if (as_quantity != null) result.AsQuantity = as_quantity;
      if (as_security_criteria != null) result.AsSecurityCriteria = as_security_criteria;
      return new DynamicOrderParamImmutable(result, false);
    }
  }

  /// <summary>
  /// Read-only view of a list of order parameters. Each element is itself a parameter, so lists can
  /// nest.
  /// </summary>
  public readonly struct DynamicOrderArrayImmutable : IImmutableMessage {
    private readonly DynamicOrderArray _impl;
    public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return DynamicOrderArray.Descriptor; } }
    global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return DynamicOrderArray.Descriptor; } }

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public DynamicOrderArrayImmutable(DynamicOrderArray src) {
      if (src == null) {
        throw new NullReferenceException(nameof(DynamicOrderArray));
      }
      _impl = src.Clone();
    }

    private DynamicOrderArrayImmutable(DynamicOrderArray src, bool clone) {
      if (src == null) {
        throw new NullReferenceException(nameof(DynamicOrderArray));
      }
      _impl = clone ? src.Clone() : src;
    }

    public DynamicOrderArray CloneToMutable() {
      return _impl.Clone();
    }

    public static implicit operator DynamicOrderArrayImmutable?(DynamicOrderArray other) {
      return other == null ? null : (DynamicOrderArrayImmutable?) new DynamicOrderArrayImmutable(other, false);
    }

    public override bool Equals(object other) {
      return other is DynamicOrderArrayImmutable && Equals((DynamicOrderArrayImmutable) other);
    }

    public bool Equals(DynamicOrderArrayImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(DynamicOrderArrayImmutable? other) {
      return other != null && _impl.Equals(((DynamicOrderArrayImmutable?) other).Value._impl);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    public static bool operator ==(DynamicOrderArrayImmutable left, DynamicOrderArrayImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(DynamicOrderArrayImmutable left, DynamicOrderArrayImmutable right) {
      return !(left == right);
    }

    /// <summary>
    /// Lazy sequence that rewraps on each enumeration. The elements share instances with the held
    /// list.
    /// </summary>
    public global::System.Collections.Generic.IEnumerable<DynamicOrderParamImmutable> Element {
      get { return _impl.Element.Select(t => (DynamicOrderParamImmutable) t); }
    }

    public DynamicOrderArrayImmutable with(global::System.Collections.Generic.IEnumerable<DynamicOrderParam> element = null) {
      var result = new DynamicOrderArray();
      // An empty sequence yields an empty list. Null keeps the current elements.
      result.Element.AddRange(element != null ? element : _impl.Element);
      return new DynamicOrderArrayImmutable(result, false);
    }
  }
  #endregion

}
