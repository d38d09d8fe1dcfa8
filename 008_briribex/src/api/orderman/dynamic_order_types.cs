/*
 * Wraps the protobuf messages that describe a dynamic order type and its parameters as read-only
 * value types, so a descriptor tree can be read and compared without being changed. The tree is
 * recursive. A type descriptor holds either a primitive or one nested array, struct or enumeration
 * descriptor. An array descriptor points back at a type descriptor for its elements. Struct and
 * order descriptors hold ordered lists of named, typed parameters. Every wrapper follows one
 * pattern: the public constructor deep-copies, while the implicit conversion and with adopt a
 * message without copying; reads go straight to the wrapped message, and nested messages come back
 * wrapped through that same conversion.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Google.Protobuf.WellKnownTypes;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace briribex.api.orderman {
    /// <summary>
    /// Wrapper for the type descriptor. Its four kinds share one protobuf oneof, and DescriptorCase
    /// tells which one is set.
    /// </summary>
    public readonly struct DynamicOrderTypeDescriptorImmutable : IImmutableMessage
    {
        /// <summary>
        /// Only field. It is left null in default(DynamicOrderTypeDescriptorImmutable), and then
        /// every member that touches it throws.
        /// </summary>
        readonly DynamicOrderTypeDescriptor _impl;

        /// <summary>
        /// Describes the message type.
        /// </summary>
        public static MessageDescriptor Descriptor { get { return DynamicOrderTypeDescriptor.Descriptor; } }
        MessageDescriptor IImmutableMessage.Descriptor { get { return DynamicOrderTypeDescriptor.Descriptor; } }
        /// <summary>
        /// Size and output are those of the wrapped message, so the wrapper serializes identically
        /// to it.
        /// </summary>
        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(CodedOutputStream output) { _impl.WriteTo(output); }
        /// <summary>
        /// The deep copy isolates this value from later edits to src. A null src throws
        /// NullReferenceException.
        /// </summary>
        public DynamicOrderTypeDescriptorImmutable(DynamicOrderTypeDescriptor src)
        {
            if (src == null)
                throw new NullReferenceException("DynamicOrderTypeDescriptor");
            _impl = src.Clone();
        }

        /// <summary>
        /// Passing clone as false adopts src as it is. The conversion operator and with use this to
        /// avoid a second copy.
        /// </summary>
        private DynamicOrderTypeDescriptorImmutable(DynamicOrderTypeDescriptor src, bool clone)
        {
            if (src == null)
                throw new NullReferenceException("DynamicOrderTypeDescriptor");
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Performs a deep copy of the immutable form to the underlying
        /// mutable message.
        /// </summary>
        public DynamicOrderTypeDescriptor CloneToMutable() { return _impl.Clone(); }

        /// <summary>
        /// Convert from the mutable message to the immutable form provided
        /// it is not null.
        /// </summary>
        public static implicit operator DynamicOrderTypeDescriptorImmutable?(DynamicOrderTypeDescriptor other)
        {
            // Because the result is nullable, the getters in these structs that cast to a
            // non-nullable wrapper go through this operator and then unwrap the value. They test
            // for null first, so the unwrap always finds a value.
            if (other == null)
                return null;
            // Pass ownership without an additional Clone
            return new DynamicOrderTypeDescriptorImmutable(other, false);
        }
        /// <summary>
        /// Only a boxed wrapper of this type can match, so comparing with a raw
        /// DynamicOrderTypeDescriptor gives false.
        /// </summary>
        public override bool Equals(object other) { return other is DynamicOrderTypeDescriptorImmutable && Equals((DynamicOrderTypeDescriptorImmutable)other); }
        public bool Equals(DynamicOrderTypeDescriptorImmutable other) { return _impl.Equals(other._impl); }
        /// <summary>
        /// A missing value counts as unequal, even though this instance exists.
        /// </summary>
        public bool Equals(DynamicOrderTypeDescriptorImmutable? other)
        {
            if (other == null)
                return false;
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() { return _impl.GetHashCode(); }
        public override string ToString()
        {
            return _impl.ToString();
        }

        /// <summary>
        /// object.Equals boxes both sides and reaches Equals(object), so == compares message
        /// contents rather than references.
        /// </summary>
        public static bool operator ==(DynamicOrderTypeDescriptorImmutable left, DynamicOrderTypeDescriptorImmutable right) { return object.Equals(left, right); }
        public static bool operator !=(DynamicOrderTypeDescriptorImmutable left, DynamicOrderTypeDescriptorImmutable right) { return !(left == right); }
        /// <summary>
        /// Protobuf returns the enum's zero value here when another oneof member is set, so check
        /// DescriptorCase before trusting this value.
        /// </summary>
        public global::briribex.api.orderman.DynamicOrderPrimitiveDescriptor Primitive
        { get { return _impl.Primitive; } }
        /// <summary>
        /// Wraps the nested array descriptor without copying it, so the wrapper shares that object
        /// with this message. It throws NullReferenceException when another oneof member is set, so
        /// test HasArray or DescriptorCase first. Structure and Enumerated behave the same way.
        /// </summary>
        public DynamicOrderArrayDescriptorImmutable Array { get { return _impl.Array == null ? throw new NullReferenceException("Array") : (DynamicOrderArrayDescriptorImmutable)_impl.Array; } }
        public bool HasArray { get { return _impl.Array != null; } }
        public DynamicOrderStructDescriptorImmutable Structure { get { return _impl.Structure == null ? throw new NullReferenceException("Structure") : (DynamicOrderStructDescriptorImmutable)_impl.Structure; } }
        public bool HasStructure { get { return _impl.Structure != null; } }
        public DynamicOrderEnumeratedDescriptorImmutable Enumerated { get { return _impl.Enumerated == null ? throw new NullReferenceException("Enumerated") : (DynamicOrderEnumeratedDescriptorImmutable)_impl.Enumerated; } }
        public bool HasEnumerated { get { return _impl.Enumerated != null; } }
        public DynamicOrderTypeDescriptor.DescriptorOneofCase DescriptorCase
        { get { return _impl.DescriptorCase; } }
        /// <summary>
        /// Starts from a full clone rather than an empty message, so the current oneof member
        /// survives when no argument is given. Example: on a descriptor holding Array,
        /// with(primitive: p) switches DescriptorCase to Primitive and drops the array, while
        /// with() returns an equal copy.
        /// </summary>
        public DynamicOrderTypeDescriptorImmutable with(DynamicOrderPrimitiveDescriptor? primitive = null, DynamicOrderArrayDescriptor array = null, DynamicOrderStructDescriptor structure = null, DynamicOrderEnumeratedDescriptor enumerated = null)
        {
            var res = _impl.Clone();
            // Primitive, Array, Structure and Enumerated share one oneof, so a passed member
            // replaces the current one; if several are passed, the last of these lines wins.
            if (primitive != null) res.Primitive = primitive.Value;
            // Passed messages are stored by reference, not copied, so the caller's object becomes
            // part of the result.
            if (array != null) res.Array = array;
            if (structure != null) res.Structure = structure;
            if (enumerated != null) res.Enumerated = enumerated;
            // res is a fresh clone held only by the result, so it is adopted without a second
            // copy.
            return new DynamicOrderTypeDescriptorImmutable(res, false);
        }
    }
    /// <summary>
    /// Wrapper for an array descriptor. Its single field names the element type, and that field
    /// recurses back into the type descriptor.
    /// </summary>
    public readonly struct DynamicOrderArrayDescriptorImmutable : IImmutableMessage
    {
        /// <summary>
        /// Only field. It stays null in a default value, and every member that reads it then
        /// throws.
        /// </summary>
        readonly DynamicOrderArrayDescriptor _impl;

        /// <summary>
        /// Describes the message type.
        /// </summary>
        public static MessageDescriptor Descriptor { get { return DynamicOrderArrayDescriptor.Descriptor; } }
        MessageDescriptor IImmutableMessage.Descriptor { get { return DynamicOrderArrayDescriptor.Descriptor; } }
        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(CodedOutputStream output) { _impl.WriteTo(output); }
        public DynamicOrderArrayDescriptorImmutable(DynamicOrderArrayDescriptor src)
        {
            if (src == null)
                throw new NullReferenceException("DynamicOrderArrayDescriptor");
            _impl = src.Clone();
        }

        private DynamicOrderArrayDescriptorImmutable(DynamicOrderArrayDescriptor src, bool clone)
        {
            if (src == null)
                throw new NullReferenceException("DynamicOrderArrayDescriptor");
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Performs a deep copy of the immutable form to the underlying
        /// mutable message.
        /// </summary>
        public DynamicOrderArrayDescriptor CloneToMutable() { return _impl.Clone(); }

        /// <summary>
        /// Convert from the mutable message to the immutable form provided
        /// it is not null.
        /// </summary>
        public static implicit operator DynamicOrderArrayDescriptorImmutable?(DynamicOrderArrayDescriptor other)
        {
            if (other == null)
                return null;
            // Pass ownership without an additional Clone
            return new DynamicOrderArrayDescriptorImmutable(other, false);
        }
        public override bool Equals(object other) { return other is DynamicOrderArrayDescriptorImmutable && Equals((DynamicOrderArrayDescriptorImmutable)other); }
        public bool Equals(DynamicOrderArrayDescriptorImmutable other) { return _impl.Equals(other._impl); }
        public bool Equals(DynamicOrderArrayDescriptorImmutable? other)
        {
            if (other == null)
                return false;
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() { return _impl.GetHashCode(); }
        public override string ToString()
        {
            return _impl.ToString();
        }

        public static bool operator ==(DynamicOrderArrayDescriptorImmutable left, DynamicOrderArrayDescriptorImmutable right) { return object.Equals(left, right); }
        public static bool operator !=(DynamicOrderArrayDescriptorImmutable left, DynamicOrderArrayDescriptorImmutable right) { return !(left == right); }
        /// <summary>
        /// Throws NullReferenceException when no element type is set, so test HasElementType first.
        /// The returned wrapper shares the nested message rather than copying it.
        /// </summary>
        public DynamicOrderTypeDescriptorImmutable ElementType { get { return _impl.ElementType == null ? throw new NullReferenceException("ElementType") : (DynamicOrderTypeDescriptorImmutable)_impl.ElementType; } }
        public bool HasElementType { get { return _impl.ElementType != null; } }
        /// <summary>
        /// Creates a new message instead of cloning and sets only ElementType. A null argument
        /// keeps the current element type by reference, so the nested descriptor is shared, not
        /// copied, and the field cannot be cleared this way.
        /// </summary>
        public DynamicOrderArrayDescriptorImmutable with(DynamicOrderTypeDescriptor element_type = null) { return new DynamicOrderArrayDescriptorImmutable(new DynamicOrderArrayDescriptor() { ElementType = element_type ?? _impl.ElementType }, false); }
    }
    /// <summary>
    /// Wrapper for one named, typed parameter. It serves as an element of struct field lists and of
    /// order descriptor parameter lists.
    /// </summary>
    public readonly struct DynamicOrderParamDescriptorImmutable : IImmutableMessage
    {
        /// <summary>
        /// Only field. It stays null in a default value, and every member that reads it then
        /// throws.
        /// </summary>
        readonly DynamicOrderParamDescriptor _impl;

        /// <summary>
        /// Describes the message type.
        /// </summary>
        public static MessageDescriptor Descriptor { get { return DynamicOrderParamDescriptor.Descriptor; } }
        MessageDescriptor IImmutableMessage.Descriptor { get { return DynamicOrderParamDescriptor.Descriptor; } }
        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(CodedOutputStream output) { _impl.WriteTo(output); }
        /// <summary>
        /// Deep-copies src, so this parameter does not change when the caller edits its message. A
        /// null src throws NullReferenceException.
        /// </summary>
        public DynamicOrderParamDescriptorImmutable(DynamicOrderParamDescriptor src)
        {
            if (src == null)
                throw new NullReferenceException("DynamicOrderParamDescriptor");
            _impl = src.Clone();
        }

        private DynamicOrderParamDescriptorImmutable(DynamicOrderParamDescriptor src, bool clone)
        {
            if (src == null)
                throw new NullReferenceException("DynamicOrderParamDescriptor");
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Performs a deep copy of the immutable form to the underlying
        /// mutable message.
        /// </summary>
        public DynamicOrderParamDescriptor CloneToMutable() { return _impl.Clone(); }

        /// <summary>
        /// Convert from the mutable message to the immutable form provided
        /// it is not null.
        /// </summary>
        public static implicit operator DynamicOrderParamDescriptorImmutable?(DynamicOrderParamDescriptor other)
        {
            if (other == null)
                return null;
            // Pass ownership without an additional Clone
            return new DynamicOrderParamDescriptorImmutable(other, false);
        }
        public override bool Equals(object other) { return other is DynamicOrderParamDescriptorImmutable && Equals((DynamicOrderParamDescriptorImmutable)other); }
        public bool Equals(DynamicOrderParamDescriptorImmutable other) { return _impl.Equals(other._impl); }
        public bool Equals(DynamicOrderParamDescriptorImmutable? other)
        {
            if (other == null)
                return false;
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() { return _impl.GetHashCode(); }
        public override string ToString()
        {
            return _impl.ToString();
        }

        public static bool operator ==(DynamicOrderParamDescriptorImmutable left, DynamicOrderParamDescriptorImmutable right) { return object.Equals(left, right); }
        public static bool operator !=(DynamicOrderParamDescriptorImmutable left, DynamicOrderParamDescriptorImmutable right) { return !(left == right); }
        /// <summary>
        /// A protobuf string field reads as empty, never null, when it is unset.
        /// </summary>
        public string ParamName
        { get { return _impl.ParamName; } }
        /// <summary>
        /// Throws NullReferenceException when no type is set, so test HasParamType first.
        /// </summary>
        public DynamicOrderTypeDescriptorImmutable ParamType { get { return _impl.ParamType == null ? throw new NullReferenceException("ParamType") : (DynamicOrderTypeDescriptorImmutable)_impl.ParamType; } }
        public bool HasParamType { get { return _impl.ParamType != null; } }
        /// <summary>
        /// Each null argument keeps the current value. So with(param_name: "price") renames the
        /// parameter and keeps its type descriptor, which stays shared with this value, and neither
        /// field can be cleared to null here.
        /// </summary>
        public DynamicOrderParamDescriptorImmutable with(string param_name = null, DynamicOrderTypeDescriptor param_type = null) { return new DynamicOrderParamDescriptorImmutable(new DynamicOrderParamDescriptor() { ParamName = param_name ?? _impl.ParamName, ParamType = param_type ?? _impl.ParamType }, false); }
    }
    /// <summary>
    /// Wrapper for a struct descriptor, holding an ordered list of parameter descriptors as its
    /// fields.
    /// </summary>
    public readonly struct DynamicOrderStructDescriptorImmutable : IImmutableMessage
    {
        /// <summary>
        /// Only field. It stays null in a default value, and every member that reads it then
        /// throws.
        /// </summary>
        readonly DynamicOrderStructDescriptor _impl;

        /// <summary>
        /// Describes the message type.
        /// </summary>
        public static MessageDescriptor Descriptor { get { return DynamicOrderStructDescriptor.Descriptor; } }
        MessageDescriptor IImmutableMessage.Descriptor { get { return DynamicOrderStructDescriptor.Descriptor; } }
        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(CodedOutputStream output) { _impl.WriteTo(output); }
        public DynamicOrderStructDescriptorImmutable(DynamicOrderStructDescriptor src)
        {
            if (src == null)
                throw new NullReferenceException("DynamicOrderStructDescriptor");
            _impl = src.Clone();
        }

        private DynamicOrderStructDescriptorImmutable(DynamicOrderStructDescriptor src, bool clone)
        {
            if (src == null)
                throw new NullReferenceException("DynamicOrderStructDescriptor");
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Performs a deep copy of the immutable form to the underlying
        /// mutable message.
        /// </summary>
        public DynamicOrderStructDescriptor CloneToMutable() { return _impl.Clone(); }

        /// <summary>
        /// Convert from the mutable message to the immutable form provided
        /// it is not null.
        /// </summary>
        public static implicit operator DynamicOrderStructDescriptorImmutable?(DynamicOrderStructDescriptor other)
        {
            if (other == null)
                return null;
            // Pass ownership without an additional Clone
            return new DynamicOrderStructDescriptorImmutable(other, false);
        }
        public override bool Equals(object other) { return other is DynamicOrderStructDescriptorImmutable && Equals((DynamicOrderStructDescriptorImmutable)other); }
        public bool Equals(DynamicOrderStructDescriptorImmutable other) { return _impl.Equals(other._impl); }
        public bool Equals(DynamicOrderStructDescriptorImmutable? other)
        {
            if (other == null)
                return false;
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() { return _impl.GetHashCode(); }
        public override string ToString()
        {
            return _impl.ToString();
        }

        public static bool operator ==(DynamicOrderStructDescriptorImmutable left, DynamicOrderStructDescriptorImmutable right) { return object.Equals(left, right); }
        public static bool operator !=(DynamicOrderStructDescriptorImmutable left, DynamicOrderStructDescriptorImmutable right) { return !(left == right); }
        /// <summary>
        /// Lazily projects the repeated field. Each enumeration wraps every element again through
        /// the parameter conversion, without copying, so the results share elements with the
        /// message and reflect its contents at the time of enumeration.
        /// </summary>
        public System.Collections.Generic.IEnumerable<DynamicOrderParamDescriptorImmutable> Field { get { return _impl.Field.Select(t => (DynamicOrderParamDescriptorImmutable)t); } }
        /// <summary>
        /// Replaces the whole list when field is given, and otherwise copies the current list. An
        /// empty sequence yields a struct with no fields, while null keeps all of them. AddRange
        /// adds the element objects themselves, so parameters are shared, not copied.
        /// </summary>
        public DynamicOrderStructDescriptorImmutable with(System.Collections.Generic.IEnumerable<DynamicOrderParamDescriptor> field = null)
        {
            var res = new DynamicOrderStructDescriptor();
            res.Field.AddRange(field ?? _impl.Field);
            return new DynamicOrderStructDescriptorImmutable(res, false);
        }
    }
    /// <summary>
    /// Wrapper for an enumeration descriptor, holding an ordered list of element names.
    /// </summary>
    public readonly struct DynamicOrderEnumeratedDescriptorImmutable : IImmutableMessage
    {
        /// <summary>
        /// Only field. It stays null in a default value, and every member that reads it then
        /// throws.
        /// </summary>
        readonly DynamicOrderEnumeratedDescriptor _impl;

        /// <summary>
        /// Describes the message type.
        /// </summary>
        public static MessageDescriptor Descriptor { get { return DynamicOrderEnumeratedDescriptor.Descriptor; } }
        MessageDescriptor IImmutableMessage.Descriptor { get { return DynamicOrderEnumeratedDescriptor.Descriptor; } }
        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(CodedOutputStream output) { _impl.WriteTo(output); }
        public DynamicOrderEnumeratedDescriptorImmutable(DynamicOrderEnumeratedDescriptor src)
        {
            if (src == null)
                throw new NullReferenceException("DynamicOrderEnumeratedDescriptor");
            _impl = src.Clone();
        }

        private DynamicOrderEnumeratedDescriptorImmutable(DynamicOrderEnumeratedDescriptor src, bool clone)
        {
            if (src == null)
                throw new NullReferenceException("DynamicOrderEnumeratedDescriptor");
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Performs a deep copy of the immutable form to the underlying
        /// mutable message.
        /// </summary>
        public DynamicOrderEnumeratedDescriptor CloneToMutable() { return _impl.Clone(); }

        /// <summary>
        /// Convert from the mutable message to the immutable form provided
        /// it is not null.
        /// </summary>
        public static implicit operator DynamicOrderEnumeratedDescriptorImmutable?(DynamicOrderEnumeratedDescriptor other)
        {
            if (other == null)
                return null;
            // Pass ownership without an additional Clone
            return new DynamicOrderEnumeratedDescriptorImmutable(other, false);
        }
        public override bool Equals(object other) { return other is DynamicOrderEnumeratedDescriptorImmutable && Equals((DynamicOrderEnumeratedDescriptorImmutable)other); }
        public bool Equals(DynamicOrderEnumeratedDescriptorImmutable other) { return _impl.Equals(other._impl); }
        public bool Equals(DynamicOrderEnumeratedDescriptorImmutable? other)
        {
            if (other == null)
                return false;
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() { return _impl.GetHashCode(); }
        public override string ToString()
        {
            return _impl.ToString();
        }

        public static bool operator ==(DynamicOrderEnumeratedDescriptorImmutable left, DynamicOrderEnumeratedDescriptorImmutable right) { return object.Equals(left, right); }
        public static bool operator !=(DynamicOrderEnumeratedDescriptorImmutable left, DynamicOrderEnumeratedDescriptorImmutable right) { return !(left == right); }
        /// <summary>
        /// The cast leaves each string as it is. The sequence is lazy and reads the message's list
        /// each time it is enumerated.
        /// </summary>
        public System.Collections.Generic.IEnumerable<string> Element { get { return _impl.Element.Select(t => (string)t); } }
        /// <summary>
        /// with(element: new[] { "A", "B" }) yields exactly the two elements A and B, whatever was
        /// there before. with() copies the current names into a new list, and an empty sequence
        /// leaves no names.
        /// </summary>
        public DynamicOrderEnumeratedDescriptorImmutable with(System.Collections.Generic.IEnumerable<string> element = null)
        {
            var res = new DynamicOrderEnumeratedDescriptor();
            res.Element.AddRange(element ?? _impl.Element);
            return new DynamicOrderEnumeratedDescriptorImmutable(res, false);
        }
    }
    /// <summary>
    /// Top-level descriptor: an order type name plus its ordered parameter list, whose entries can
    /// nest struct, array and enumeration types.
    /// </summary>
    public readonly struct DynamicOrderDescriptorImmutable : IImmutableMessage
    {
        /// <summary>
        /// Only field. It stays null in a default value, and every member that reads it then
        /// throws.
        /// </summary>
        readonly DynamicOrderDescriptor _impl;

        /// <summary>
        /// Describes the message type.
        /// </summary>
        public static MessageDescriptor Descriptor { get { return DynamicOrderDescriptor.Descriptor; } }
        MessageDescriptor IImmutableMessage.Descriptor { get { return DynamicOrderDescriptor.Descriptor; } }
        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(CodedOutputStream output) { _impl.WriteTo(output); }
        /// <summary>
        /// Deep-copies the whole descriptor tree, so nested parameters are not shared with the
        /// caller. A null src throws NullReferenceException.
        /// </summary>
        public DynamicOrderDescriptorImmutable(DynamicOrderDescriptor src)
        {
            if (src == null)
                throw new NullReferenceException("DynamicOrderDescriptor");
            _impl = src.Clone();
        }

        private DynamicOrderDescriptorImmutable(DynamicOrderDescriptor src, bool clone)
        {
            if (src == null)
                throw new NullReferenceException("DynamicOrderDescriptor");
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Performs a deep copy of the immutable form to the underlying
        /// mutable message.
        /// </summary>
        public DynamicOrderDescriptor CloneToMutable() { return _impl.Clone(); }

        /// <summary>
        /// Convert from the mutable message to the immutable form provided
        /// it is not null.
        /// </summary>
        public static implicit operator DynamicOrderDescriptorImmutable?(DynamicOrderDescriptor other)
        {
            if (other == null)
                return null;
            // Pass ownership without an additional Clone
            return new DynamicOrderDescriptorImmutable(other, false);
        }
        public override bool Equals(object other) { return other is DynamicOrderDescriptorImmutable && Equals((DynamicOrderDescriptorImmutable)other); }
        public bool Equals(DynamicOrderDescriptorImmutable other) { return _impl.Equals(other._impl); }
        public bool Equals(DynamicOrderDescriptorImmutable? other)
        {
            if (other == null)
                return false;
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() { return _impl.GetHashCode(); }
        public override string ToString()
        {
            return _impl.ToString();
        }

        public static bool operator ==(DynamicOrderDescriptorImmutable left, DynamicOrderDescriptorImmutable right) { return object.Equals(left, right); }
        public static bool operator !=(DynamicOrderDescriptorImmutable left, DynamicOrderDescriptorImmutable right) { return !(left == right); }
        public string DynamicOrderType
        { get { return _impl.DynamicOrderType; } }
        /// <summary>
        /// Lazy projection like Field in the struct descriptor. Each enumeration wraps the current
        /// parameters without copying them.
        /// </summary>
        public System.Collections.Generic.IEnumerable<DynamicOrderParamDescriptorImmutable> ParamDesc { get { return _impl.ParamDesc.Select(t => (DynamicOrderParamDescriptorImmutable)t); } }
        /// <summary>
        /// The name and the list are chosen independently, and null for either keeps the current
        /// one. So with(dynamic_order_type: "t") keeps every parameter, adding the same objects to
        /// the new list, while an empty param_desc drops them all.
        /// </summary>
        public DynamicOrderDescriptorImmutable with(string dynamic_order_type = null, System.Collections.Generic.IEnumerable<DynamicOrderParamDescriptor> param_desc = null)
        {
            var res = new DynamicOrderDescriptor() { DynamicOrderType = dynamic_order_type ?? _impl.DynamicOrderType };
            res.ParamDesc.AddRange(param_desc ?? _impl.ParamDesc);
            // res is new and held only here, so it is adopted without copying.
            return new DynamicOrderDescriptorImmutable(res, false);
        }
    }
}
