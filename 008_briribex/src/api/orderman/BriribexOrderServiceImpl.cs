/*
 * Represents a recursive, typed parameter value as Google.Protobuf messages. DynamicOrderParam
 * holds one value: an int, uint, double, string or bool, or a nested array, struct, enumerated,
 * quantity or security-criteria message. DynamicOrderArray holds an ordered list of such values,
 * and DynamicOrderStruct maps string keys to them, so arrays and structs can nest inside each
 * other. Each class follows the protobuf message contract. It is parsed through its static Parser
 * and MergeFrom(CodedInputStream), serialized by CalculateSize and WriteTo, deep-cloned, and
 * compared by value. Fields with unrecognised tags are kept so they are written back out.
 * immutable() passes each instance to its matching ...Immutable class.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace briribex.api.orderman
{
    /// <summary>
    /// Tagged union of one value. value_ holds the payload and valueCase_ records which member it
    /// is. The setters, ClearValue and the parsing path always update the two together, so the
    /// getters can trust valueCase_ before casting value_.
    /// </summary>
    public sealed class DynamicOrderParam : IMessage<DynamicOrderParam>, IMessage, IEquatable<DynamicOrderParam>, IDeepCloneable<DynamicOrderParam>, IImmutableMessage
    {
        /// <summary>
        /// Each member's number equals its protobuf field number, so there is no member for 6. None
        /// (0) means no value is set, which is the state of a fresh instance and of one after
        /// ClearValue.
        /// </summary>
        public enum ValueOneofCase
        {
            None = 0,
            AsInt32 = 1,
            AsUint32 = 2,
            AsDouble = 3,
            AsString = 4,
            AsBool = 5,
            AsArray = 7,
            AsStruct = 8,
            AsEnumerated = 9,
            AsQuantity = 10,
            AsSecurityCriteria = 11,
        }
        /// <summary>
        /// These match the ValueOneofCase numbers. The raw wire tags in WriteTo and MergeFrom are
        /// these numbers shifted left three bits, plus the wire type.
        /// </summary>
        public const int AsInt32FieldNumber = 1;
        public const int AsUint32FieldNumber = 2;
        public const int AsDoubleFieldNumber = 3;
        public const int AsStringFieldNumber = 4;
        public const int AsBoolFieldNumber = 5;
        public const int AsArrayFieldNumber = 7;
        public const int AsStructFieldNumber = 8;
        public const int AsEnumeratedFieldNumber = 9;
        public const int AsQuantityFieldNumber = 10;
        public const int AsSecurityCriteriaFieldNumber = 11;
        /// <summary>
        /// Payload stored as object: a boxed int, uint, double or bool, a string, or a message
        /// instance, depending on valueCase_. It is null whenever the case is None.
        /// </summary>
        private object value_;
        /// <summary>
        /// Which oneof member value_ currently holds; it starts as None because the enum default is
        /// 0.
        /// </summary>
        private DynamicOrderParam.ValueOneofCase valueCase_;
        /// <summary>
        /// Fields read from the wire under tags this class does not recognise. They are kept so
        /// WriteTo can emit them again. The field stays null until the first such field arrives.
        /// </summary>
        private UnknownFieldSet _unknownFields;
        /// <summary>
        /// Shared parser. Its factory makes an empty instance for each parse, which
        /// MergeFrom(CodedInputStream) then fills from the input.
        /// </summary>
        private static readonly MessageParser<DynamicOrderParam> _parser = new MessageParser<DynamicOrderParam>(() => new DynamicOrderParam());
        [DebuggerNonUserCode]
        public static MessageParser<DynamicOrderParam> Parser
        {
            get
            {
                return DynamicOrderParam._parser;
            }
        }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            get
            {
                // Position 25 in OrderServiceReflection's message list. It has to match that
                // list's order, or reflection and JSON formatting would see the wrong message
                // type.
                return OrderServiceReflection.Descriptor.MessageTypes[25];
            }
        }
        /// <summary>
        /// Explicit interface member that forwards to the static descriptor, so generic protobuf
        /// code gets the same descriptor as callers of the type.
        /// </summary>
        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get
            {
                return DynamicOrderParam.Descriptor;
            }
        }
        /// <summary>
        /// Leaves ValueCase None, value_ null and no unknown fields.
        /// </summary>
        [DebuggerNonUserCode]
        public DynamicOrderParam()
        {
        }
        /// <summary>
        /// Deep copy. Scalars are copied by value and strings are immutable, while each message
        /// member is cloned, so the copy shares no mutable nested message with other. When other
        /// has no value, no case matches and the copy stays empty.
        /// </summary>
        [DebuggerNonUserCode]
        public DynamicOrderParam(DynamicOrderParam other) : this()
        {
            switch (other.ValueCase)
            {
                case DynamicOrderParam.ValueOneofCase.AsInt32:
                    {
                        this.AsInt32 = other.AsInt32;
                        break;
                    }
                case DynamicOrderParam.ValueOneofCase.AsUint32:
                    {
                        this.AsUint32 = other.AsUint32;
                        break;
                    }
                case DynamicOrderParam.ValueOneofCase.AsDouble:
                    {
                        this.AsDouble = other.AsDouble;
                        break;
                    }
                case DynamicOrderParam.ValueOneofCase.AsString:
                    {
                        this.AsString = other.AsString;
                        break;
                    }
                case DynamicOrderParam.ValueOneofCase.AsBool:
                    {
                        this.AsBool = other.AsBool;
                        break;
                    }
                case DynamicOrderParam.ValueOneofCase.AsArray:
                    {
                        this.AsArray = other.AsArray.Clone();
                        break;
                    }
                case DynamicOrderParam.ValueOneofCase.AsStruct:
                    {
                        this.AsStruct = other.AsStruct.Clone();
                        break;
                    }
                case DynamicOrderParam.ValueOneofCase.AsEnumerated:
                    {
                        this.AsEnumerated = other.AsEnumerated.Clone();
                        break;
                    }
                case DynamicOrderParam.ValueOneofCase.AsQuantity:
                    {
                        this.AsQuantity = other.AsQuantity.Clone();
                        break;
                    }
                case DynamicOrderParam.ValueOneofCase.AsSecurityCriteria:
                    {
                        this.AsSecurityCriteria = other.AsSecurityCriteria.Clone();
                        break;
                    }
            }
            // Unknown fields are cloned rather than shared, so changing one instance's set leaves
            // the other's alone.
            this._unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }
        /// <summary>
        /// Public deep-clone entry point required by IDeepCloneable; it simply runs the copy
        /// constructor.
        /// </summary>
        [DebuggerNonUserCode]
        public DynamicOrderParam Clone()
        {
            return new DynamicOrderParam(this);
        }
        /// <summary>
        /// Reading a member that is not the current case returns its default (0 here) instead of
        /// throwing. Callers must check ValueCase to tell an unset value from a real 0.
        /// </summary>
        [DebuggerNonUserCode]
        public int AsInt32
        {
            get
            {
                return this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsInt32 ? (int)this.value_ : 0;
            }
            set
            {
                // Setting replaces whatever was held before. For example, after AsString = "x",
                // setting AsInt32 = 5 leaves ValueCase as AsInt32 and makes AsString read as
                // empty.
                this.value_ = value;
                this.valueCase_ = DynamicOrderParam.ValueOneofCase.AsInt32;
            }
        }
        [DebuggerNonUserCode]
        public uint AsUint32
        {
            get
            {
                // The cast only runs when the case matches, so value_ holds a boxed uint there;
                // any other case reads as 0.
                return this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsUint32 ? (uint)this.value_ : 0u;
            }
            set
            {
                this.value_ = value;
                this.valueCase_ = DynamicOrderParam.ValueOneofCase.AsUint32;
            }
        }
        [DebuggerNonUserCode]
        public double AsDouble
        {
            get
            {
                // A double read under another case gives 0.0, which is indistinguishable from a
                // stored 0.0 without ValueCase.
                return this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsDouble ? (double)this.value_ : 0.0;
            }
            set
            {
                this.value_ = value;
                this.valueCase_ = DynamicOrderParam.ValueOneofCase.AsDouble;
            }
        }
        [DebuggerNonUserCode]
        public string AsString
        {
            get
            {
                // Returns an empty string, not null, when another member is current.
                return this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsString ? ((string)this.value_) : "";
            }
            set
            {
                // Null is rejected with an exception, so the AsString case never holds null and
                // the getter's cast never yields null.
                this.value_ = ProtoPreconditions.CheckNotNull<string>(value, "value");
                this.valueCase_ = DynamicOrderParam.ValueOneofCase.AsString;
            }
        }
        [DebuggerNonUserCode]
        public bool AsBool
        {
            get
            {
                // The && short-circuits, so the unboxing cast only runs when the case is AsBool;
                // any other case reads as false.
                return this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsBool && (bool)this.value_;
            }
            set
            {
                this.value_ = value;
                this.valueCase_ = DynamicOrderParam.ValueOneofCase.AsBool;
            }
        }
        [DebuggerNonUserCode]
        public DynamicOrderArray AsArray
        {
            get
            {
                // Message members read as null, not as an empty message, when they are not the
                // current case.
                return (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsArray) ? ((DynamicOrderArray)this.value_) : null;
            }
            set
            {
                this.value_ = value;
                // Assigning null clears the value instead of storing a null message. The case
                // drops to None, which also discards any other member set earlier, e.g. AsInt32 =
                // 3 followed by AsArray = null leaves nothing set.
                this.valueCase_ = ((value == null) ? DynamicOrderParam.ValueOneofCase.None : DynamicOrderParam.ValueOneofCase.AsArray);
            }
        }
        [DebuggerNonUserCode]
        public DynamicOrderStruct AsStruct
        {
            get
            {
                return (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsStruct) ? ((DynamicOrderStruct)this.value_) : null;
            }
            set
            {
                this.value_ = value;
                // Same rule as AsArray: a null struct clears the whole value.
                this.valueCase_ = ((value == null) ? DynamicOrderParam.ValueOneofCase.None : DynamicOrderParam.ValueOneofCase.AsStruct);
            }
        }
        [DebuggerNonUserCode]
        public DynamicOrderEnumerated AsEnumerated
        {
            get
            {
                return (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsEnumerated) ? ((DynamicOrderEnumerated)this.value_) : null;
            }
            set
            {
                this.value_ = value;
                // Same null-clears rule as the other message members.
                this.valueCase_ = ((value == null) ? DynamicOrderParam.ValueOneofCase.None : DynamicOrderParam.ValueOneofCase.AsEnumerated);
            }
        }
        [DebuggerNonUserCode]
        public briribex.spark.QuantityMeasure AsQuantity
        {
            get
            {
                return (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsQuantity) ? ((briribex.spark.QuantityMeasure)this.value_) : null;
            }
            set
            {
                this.value_ = value;
                // Same null-clears rule as the other message members.
                this.valueCase_ = ((value == null) ? DynamicOrderParam.ValueOneofCase.None : DynamicOrderParam.ValueOneofCase.AsQuantity);
            }
        }
        [DebuggerNonUserCode]
        public pelvario.spark.SecurityCriteria AsSecurityCriteria
        {
            get
            {
                return (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsSecurityCriteria) ? ((pelvario.spark.SecurityCriteria)this.value_) : null;
            }
            set
            {
                this.value_ = value;
                // Same null-clears rule as the other message members.
                this.valueCase_ = ((value == null) ? DynamicOrderParam.ValueOneofCase.None : DynamicOrderParam.ValueOneofCase.AsSecurityCriteria);
            }
        }
        /// <summary>
        /// The only way to know which member is really set, since every getter returns a default
        /// for the others.
        /// </summary>
        [DebuggerNonUserCode]
        public DynamicOrderParam.ValueOneofCase ValueCase
        {
            get
            {
                return this.valueCase_;
            }
        }
        /// <summary>
        /// Returns the value to the fresh state. Unknown fields are left as they are.
        /// </summary>
        [DebuggerNonUserCode]
        public void ClearValue()
        {
            this.valueCase_ = DynamicOrderParam.ValueOneofCase.None;
            this.value_ = null;
        }
        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return this.Equals(other as DynamicOrderParam);
        }
        /// <summary>
        /// Compares every member through its getter, where non-current members read as defaults.
        /// Because of that, AsInt32 = 0 matches an empty instance member by member. The ValueCase
        /// comparison near the end is what tells them apart before the unknown fields are checked.
        /// </summary>
        [DebuggerNonUserCode]
        public bool Equals(DynamicOrderParam other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(other, this))
            {
                return true;
            }
            if (this.AsInt32 != other.AsInt32)
            {
                return false;
            }
            if (this.AsUint32 != other.AsUint32)
            {
                return false;
            }
            // Doubles are compared by bit pattern, so two NaNs with the same bits are equal and
            // 0.0 differs from -0.0.
            if (!ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(this.AsDouble, other.AsDouble))
            {
                return false;
            }
            if (this.AsString != other.AsString)
            {
                return false;
            }
            if (this.AsBool != other.AsBool)
            {
                return false;
            }
            // object.Equals treats two nulls as equal, and otherwise calls the nested message's
            // own Equals for a field-by-field comparison.
            if (!object.Equals(this.AsArray, other.AsArray))
            {
                return false;
            }
            if (!object.Equals(this.AsStruct, other.AsStruct))
            {
                return false;
            }
            if (!object.Equals(this.AsEnumerated, other.AsEnumerated))
            {
                return false;
            }
            if (!object.Equals(this.AsQuantity, other.AsQuantity))
            {
                return false;
            }
            if (!object.Equals(this.AsSecurityCriteria, other.AsSecurityCriteria))
            {
                return false;
            }
            if (this.ValueCase != other.ValueCase)
            {
                return false;
            }
            // Two null unknown-field sets count as equal; otherwise the sets are compared by
            // content.
            return object.Equals(this._unknownFields, other._unknownFields);
        }
        /// <summary>
        /// Starts at 1, XORs in the hash of the current member only, then the case number and
        /// unknown fields, so equal instances hash alike. For example, AsBool = true gives 1 ^ 1 ^
        /// 5 = 5.
        /// </summary>
        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int num = 1;
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsInt32)
            {
                num ^= this.AsInt32.GetHashCode();
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsUint32)
            {
                num ^= this.AsUint32.GetHashCode();
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsDouble)
            {
                // Uses the same bitwise comparer as Equals so hashing stays consistent with it,
                // including for NaN and -0.0.
                num ^= ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(this.AsDouble);
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsString)
            {
                num ^= this.AsString.GetHashCode();
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsBool)
            {
                num ^= this.AsBool.GetHashCode();
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsArray)
            {
                num ^= this.AsArray.GetHashCode();
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsStruct)
            {
                num ^= this.AsStruct.GetHashCode();
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsEnumerated)
            {
                num ^= this.AsEnumerated.GetHashCode();
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsQuantity)
            {
                num ^= this.AsQuantity.GetHashCode();
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsSecurityCriteria)
            {
                num ^= this.AsSecurityCriteria.GetHashCode();
            }
            // Mixing in the case keeps AsInt32 = 0 apart from an empty instance: 1 ^ 0 ^ 1 = 0
            // versus 1 ^ 0 = 1.
            num ^= (int)this.valueCase_;
            if (this._unknownFields != null)
            {
                num ^= this._unknownFields.GetHashCode();
            }
            return num;
        }
        [DebuggerNonUserCode]
        public override string ToString()
        {
            // Produces a JSON rendering meant for logs and debugging, not a stable serialization
            // format.
            return JsonFormatter.ToDiagnosticString(this);
        }
        /// <summary>
        /// Writes only the current member, then any unknown fields. Each raw tag is (field number
        /// &lt;&lt; 3) | wire type. For example, 25 = (3 &lt;&lt; 3) | 1 marks the 64-bit double,
        /// and 34 = (4 &lt;&lt; 3) | 2 marks the length-delimited string.
        /// </summary>
        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsInt32)
            {
                // Tag 8 = (1 << 3) | 0: field 1 as a varint.
                output.WriteRawTag(8);
                output.WriteInt32(this.AsInt32);
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsUint32)
            {
                // Tag 16 = (2 << 3) | 0: field 2 as a varint.
                output.WriteRawTag(16);
                output.WriteUInt32(this.AsUint32);
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsDouble)
            {
                output.WriteRawTag(25);
                output.WriteDouble(this.AsDouble);
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsString)
            {
                output.WriteRawTag(34);
                output.WriteString(this.AsString);
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsBool)
            {
                // Tag 40 = (5 << 3) | 0: the bool is written as a one-byte varint.
                output.WriteRawTag(40);
                output.WriteBool(this.AsBool);
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsArray)
            {
                // Tag 58 = (7 << 3) | 2. Message members are written with a length prefix followed
                // by their own encoding, and tags 66, 74, 82 and 90 follow the same pattern for
                // fields 8 to 11.
                output.WriteRawTag(58);
                output.WriteMessage(this.AsArray);
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsStruct)
            {
                output.WriteRawTag(66);
                output.WriteMessage(this.AsStruct);
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsEnumerated)
            {
                output.WriteRawTag(74);
                output.WriteMessage(this.AsEnumerated);
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsQuantity)
            {
                output.WriteRawTag(82);
                output.WriteMessage(this.AsQuantity);
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsSecurityCriteria)
            {
                output.WriteRawTag(90);
                output.WriteMessage(this.AsSecurityCriteria);
            }
            // Unknown fields go last, in the order they were read, so a parse-then-write round
            // trip keeps them.
            if (this._unknownFields != null)
            {
                this._unknownFields.WriteTo(output);
            }
        }
        /// <summary>
        /// Must agree byte for byte with WriteTo, because the protobuf library sizes its output
        /// from this before writing. Every tag here takes one byte because every field number is at
        /// most 15.
        /// </summary>
        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int num = 0;
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsInt32)
            {
                // A tag byte plus the varint length of the value; a negative int32 always takes
                // the full 10-byte varint.
                num += 1 + CodedOutputStream.ComputeInt32Size(this.AsInt32);
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsUint32)
            {
                num += 1 + CodedOutputStream.ComputeUInt32Size(this.AsUint32);
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsDouble)
            {
                // A double is always one tag byte plus 8 fixed bytes.
                num += 9;
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsString)
            {
                // ComputeStringSize counts the UTF-8 length prefix and bytes, so non-ASCII text
                // counts more than one byte per character.
                num += 1 + CodedOutputStream.ComputeStringSize(this.AsString);
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsBool)
            {
                // A bool is one tag byte plus a one-byte varint.
                num += 2;
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsArray)
            {
                // ComputeMessageSize covers both the length prefix and the nested message's body;
                // the 1 is the tag byte.
                num += 1 + CodedOutputStream.ComputeMessageSize(this.AsArray);
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsStruct)
            {
                num += 1 + CodedOutputStream.ComputeMessageSize(this.AsStruct);
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsEnumerated)
            {
                num += 1 + CodedOutputStream.ComputeMessageSize(this.AsEnumerated);
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsQuantity)
            {
                num += 1 + CodedOutputStream.ComputeMessageSize(this.AsQuantity);
            }
            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsSecurityCriteria)
            {
                num += 1 + CodedOutputStream.ComputeMessageSize(this.AsSecurityCriteria);
            }
            if (this._unknownFields != null)
            {
                num += this._unknownFields.CalculateSize();
            }
            return num;
        }
        /// <summary>
        /// Applies protobuf oneof merge rules. If other holds a value it replaces ours, except when
        /// both hold the same message case, where the nested messages merge field by field. If
        /// other has no value, only unknown fields change.
        /// </summary>
        [DebuggerNonUserCode]
        public void MergeFrom(DynamicOrderParam other)
        {
            if (other == null)
            {
                return;
            }
            switch (other.ValueCase)
            {
                case DynamicOrderParam.ValueOneofCase.AsInt32:
                    {
                        this.AsInt32 = other.AsInt32;
                        break;
                    }
                case DynamicOrderParam.ValueOneofCase.AsUint32:
                    {
                        this.AsUint32 = other.AsUint32;
                        break;
                    }
                case DynamicOrderParam.ValueOneofCase.AsDouble:
                    {
                        this.AsDouble = other.AsDouble;
                        break;
                    }
                case DynamicOrderParam.ValueOneofCase.AsString:
                    {
                        this.AsString = other.AsString;
                        break;
                    }
                case DynamicOrderParam.ValueOneofCase.AsBool:
                    {
                        this.AsBool = other.AsBool;
                        break;
                    }
                case DynamicOrderParam.ValueOneofCase.AsArray:
                    {
                        // AsArray reads null whenever the current case is something else. In that
                        // case a fresh array is installed, switching the case, before other's
                        // array is merged into it.
                        if (this.AsArray == null)
                        {
                            this.AsArray = new DynamicOrderArray();
                        }
                        this.AsArray.MergeFrom(other.AsArray);
                        break;
                    }
                case DynamicOrderParam.ValueOneofCase.AsStruct:
                    {
                        if (this.AsStruct == null)
                        {
                            this.AsStruct = new DynamicOrderStruct();
                        }
                        this.AsStruct.MergeFrom(other.AsStruct);
                        break;
                    }
                case DynamicOrderParam.ValueOneofCase.AsEnumerated:
                    {
                        if (this.AsEnumerated == null)
                        {
                            this.AsEnumerated = new DynamicOrderEnumerated();
                        }
                        this.AsEnumerated.MergeFrom(other.AsEnumerated);
                        break;
                    }
                case DynamicOrderParam.ValueOneofCase.AsQuantity:
                    {
                        if (this.AsQuantity == null)
                        {
                            this.AsQuantity = new briribex.spark.QuantityMeasure();
                        }
                        this.AsQuantity.MergeFrom(other.AsQuantity);
                        break;
                    }
                case DynamicOrderParam.ValueOneofCase.AsSecurityCriteria:
                    {
                        if (this.AsSecurityCriteria == null)
                        {
                            this.AsSecurityCriteria = new pelvario.spark.SecurityCriteria();
                        }
                        this.AsSecurityCriteria.MergeFrom(other.AsSecurityCriteria);
                        break;
                    }
            }
            // Unknown fields from other are added to ours rather than replacing them.
            this._unknownFields = UnknownFieldSet.MergeFrom(this._unknownFields, other._unknownFields);
        }
        /// <summary>
        /// Reads tags until ReadTag returns 0, which means the end of the input or of the enclosing
        /// length-limited message. A later occurrence of any member overrides an earlier one, so
        /// the last member on the wire sets the case.
        /// </summary>
        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint num;
            while ((num = input.ReadTag()) != 0u)
            {
                switch (num)
                {
                    case 8u:
                        {
                            this.AsInt32 = input.ReadInt32();
                            break;
                        }
                    case 16u:
                        {
                            this.AsUint32 = input.ReadUInt32();
                            break;
                        }
                    // Tag 25 is the fixed 64-bit double; a varint-encoded field 3 would carry tag
                    // 24 and fall to the default branch.
                    case 25u:
                        {
                            this.AsDouble = input.ReadDouble();
                            break;
                        }
                    case 34u:
                        {
                            this.AsString = input.ReadString();
                            break;
                        }
                    case 40u:
                        {
                            this.AsBool = input.ReadBool();
                            break;
                        }
                    // When the same message member appears again, a fresh instance is seeded from
                    // the current one, the new bytes are merged into it, and the result is
                    // assigned back. When a different member was current, the new message simply
                    // replaces it.
                    case 58u:
                        {
                            DynamicOrderArray dynamicOrderArray = new DynamicOrderArray();
                            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsArray)
                            {
                                dynamicOrderArray.MergeFrom(this.AsArray);
                            }
                            input.ReadMessage(dynamicOrderArray);
                            this.AsArray = dynamicOrderArray;
                            break;
                        }
                    case 66u:
                        {
                            DynamicOrderStruct dynamicOrderStruct = new DynamicOrderStruct();
                            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsStruct)
                            {
                                dynamicOrderStruct.MergeFrom(this.AsStruct);
                            }
                            input.ReadMessage(dynamicOrderStruct);
                            this.AsStruct = dynamicOrderStruct;
                            break;
                        }
                    case 74u:
                        {
                            DynamicOrderEnumerated dynamicOrderEnumerated = new DynamicOrderEnumerated();
                            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsEnumerated)
                            {
                                dynamicOrderEnumerated.MergeFrom(this.AsEnumerated);
                            }
                            input.ReadMessage(dynamicOrderEnumerated);
                            this.AsEnumerated = dynamicOrderEnumerated;
                            break;
                        }
                    case 82u:
                        {
                            briribex.spark.QuantityMeasure quantityMeasure = new briribex.spark.QuantityMeasure();
                            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsQuantity)
                            {
                                quantityMeasure.MergeFrom(this.AsQuantity);
                            }
                            input.ReadMessage(quantityMeasure);
                            this.AsQuantity = quantityMeasure;
                            break;
                        }
                    case 90u:
                        {
                            pelvario.spark.SecurityCriteria securityCriteria = new pelvario.spark.SecurityCriteria();
                            if (this.valueCase_ == DynamicOrderParam.ValueOneofCase.AsSecurityCriteria)
                            {
                                securityCriteria.MergeFrom(this.AsSecurityCriteria);
                            }
                            input.ReadMessage(securityCriteria);
                            this.AsSecurityCriteria = securityCriteria;
                            break;
                        }
                    // Any other tag goes to the unknown-field set, including one that carries a
                    // known field number with a different wire type.
                    default:
                        {
                            this._unknownFields = UnknownFieldSet.MergeFieldFrom(this._unknownFields, input);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Gives IImmutableMessage the same descriptor that IMessage reports.
        /// </summary>
        MessageDescriptor IImmutableMessage.Descriptor
        {
            get
            {
                return DynamicOrderParam.Descriptor;
            }
        }
        /// <summary>
        /// Passes this instance to the DynamicOrderParamImmutable constructor and returns the
        /// result.
        /// </summary>
        public DynamicOrderParamImmutable immutable()
        {
            return new DynamicOrderParamImmutable(this);
        }
    }

    /// <summary>
    /// Ordered list of DynamicOrderParam elements stored under repeated field 1. Since elements can
    /// be arrays or structs themselves, this is one level of the nested value tree.
    /// </summary>
    public sealed class DynamicOrderArray : IMessage<DynamicOrderArray>, IMessage, IEquatable<DynamicOrderArray>, IDeepCloneable<DynamicOrderArray>, IImmutableMessage
    {
        //
        // Summary:
        //     Field number for the "element" field.
        public const int ElementFieldNumber = 1;
        private UnknownFieldSet _unknownFields;
        /// <summary>
        /// Readonly so the list object is fixed for the life of an instance; callers change its
        /// contents through Element. The copy constructor is the one place that assigns it,
        /// replacing it with a clone.
        /// </summary>
        private readonly RepeatedField<DynamicOrderParam> element_ = new RepeatedField<DynamicOrderParam>();
        private static readonly MessageParser<DynamicOrderArray> _parser = new MessageParser<DynamicOrderArray>(() => new DynamicOrderArray());
        /// <summary>
        /// Tag 10 = (1 &lt;&lt; 3) | 2: each element is written as its own tagged, length-prefixed
        /// entry, parsed back through DynamicOrderParam.Parser.
        /// </summary>
        private static readonly FieldCodec<DynamicOrderParam> _repeated_element_codec = FieldCodec.ForMessage<DynamicOrderParam>(10u, DynamicOrderParam.Parser);
        [DebuggerNonUserCode]
        public static MessageParser<DynamicOrderArray> Parser
        {
            get
            {
                return DynamicOrderArray._parser;
            }
        }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            get
            {
                // Position 26 in OrderServiceReflection's message list, right after
                // DynamicOrderParam.
                return OrderServiceReflection.Descriptor.MessageTypes[26];
            }
        }
        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get
            {
                return DynamicOrderArray.Descriptor;
            }
        }
        [DebuggerNonUserCode]
        public DynamicOrderArray()
        {
        }
        [DebuggerNonUserCode]
        public DynamicOrderArray(DynamicOrderArray other) : this()
        {
            // RepeatedField.Clone clones elements that implement IDeepCloneable, so each
            // DynamicOrderParam in the copy is a separate instance.
            this.element_ = other.element_.Clone();
            this._unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }
        [DebuggerNonUserCode]
        public DynamicOrderArray Clone()
        {
            return new DynamicOrderArray(this);
        }
        /// <summary>
        /// Returns the live list, not a copy, so changes made through it are seen by Equals,
        /// WriteTo and the other members.
        /// </summary>
        [DebuggerNonUserCode]
        public RepeatedField<DynamicOrderParam> Element
        {
            get
            {
                return this.element_;
            }
        }
        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return this.Equals(other as DynamicOrderArray);
        }
        [DebuggerNonUserCode]
        public bool Equals(DynamicOrderArray other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(other, this))
            {
                return true;
            }
            // RepeatedField equality needs the same count and equal elements in the same order, so
            // [a, b] differs from [b, a].
            if (!this.element_.Equals(other.element_))
            {
                return false;
            }
            return object.Equals(this._unknownFields, other._unknownFields);
        }
        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int num = 1;
            // The list hash depends on element order, which matches the order-sensitive Equals.
            num ^= this.element_.GetHashCode();
            if (this._unknownFields != null)
            {
                num ^= this._unknownFields.GetHashCode();
            }
            return num;
        }
        [DebuggerNonUserCode]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }
        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            // Each element is written with tag 10 and a length prefix, in list order; an empty
            // list writes nothing.
            this.element_.WriteTo(output, DynamicOrderArray._repeated_element_codec);
            if (this._unknownFields != null)
            {
                this._unknownFields.WriteTo(output);
            }
        }
        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int num = 0;
            // Sums, for each element, one tag byte, the length prefix and the element's own size.
            num += this.element_.CalculateSize(DynamicOrderArray._repeated_element_codec);
            if (this._unknownFields != null)
            {
                num += this._unknownFields.CalculateSize();
            }
            return num;
        }
        /// <summary>
        /// Appends other's elements after ours instead of replacing them, e.g. merging [a] into [b,
        /// c] gives [b, c, a].
        /// </summary>
        [DebuggerNonUserCode]
        public void MergeFrom(DynamicOrderArray other)
        {
            if (other == null)
            {
                return;
            }
            // The cast selects the Add overload that takes a sequence, so all of other's elements
            // are appended in order.
            this.element_.Add((IEnumerable<DynamicOrderParam>)other.element_);
            this._unknownFields = UnknownFieldSet.MergeFrom(this._unknownFields, other._unknownFields);
        }
        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint num;
            while ((num = input.ReadTag()) != 0u)
            {
                // Tag 10 is field 1, length-delimited. Each one appends a parsed
                // DynamicOrderParam, so elements keep wire order, and every other tag is kept as
                // an unknown field.
                if (num != 10u)
                {
                    this._unknownFields = UnknownFieldSet.MergeFieldFrom(this._unknownFields, input);
                }
                else
                {
                    this.element_.AddEntriesFrom(input, DynamicOrderArray._repeated_element_codec);
                }
            }
        }

        MessageDescriptor IImmutableMessage.Descriptor
        {
            get
            {
                // Same descriptor as the IMessage implementation reports.
                return Descriptor;
            }
        }

        /// <summary>
        /// Passes this instance to the DynamicOrderArrayImmutable constructor and returns the
        /// result.
        /// </summary>
        public DynamicOrderArrayImmutable immutable()
        {
            return new DynamicOrderArrayImmutable(this);
        }
    }

    /// <summary>
    /// String-keyed map of DynamicOrderParam values stored under map field 1; the named-field node
    /// of the nested value tree.
    /// </summary>
    public sealed class DynamicOrderStruct : IMessage<DynamicOrderStruct>, IMessage, IEquatable<DynamicOrderStruct>, IDeepCloneable<DynamicOrderStruct>, IImmutableMessage
    {

        /// Field number for the "field" field.
        public const int FieldFieldNumber = 1;
        private UnknownFieldSet _unknownFields;
        /// <summary>
        /// Readonly map exposed through Field; only the copy constructor assigns it, replacing it
        /// with a clone.
        /// </summary>
        private readonly MapField<string, DynamicOrderParam> field_ = new MapField<string, DynamicOrderParam>();
        private static readonly MessageParser<DynamicOrderStruct> _parser = new MessageParser<DynamicOrderStruct>(() => new DynamicOrderStruct());
        /// <summary>
        /// On the wire each map entry is its own length-delimited message under tag 10. Inside it,
        /// the key is field 1 (tag 10, string) and the value is field 2 (tag 18 = (2 &lt;&lt; 3) |
        /// 2, message).
        /// </summary>
        private static readonly MapField<string, DynamicOrderParam>.Codec _map_field_codec = new MapField<string, DynamicOrderParam>.Codec(FieldCodec.ForString(10u), FieldCodec.ForMessage<DynamicOrderParam>(18u, DynamicOrderParam.Parser), 10u);
        [DebuggerNonUserCode]
        public static MessageParser<DynamicOrderStruct> Parser
        {
            get
            {
                return DynamicOrderStruct._parser;
            }
        }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            get
            {
                // Position 27 in OrderServiceReflection's message list.
                return OrderServiceReflection.Descriptor.MessageTypes[27];
            }
        }
        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get
            {
                return DynamicOrderStruct.Descriptor;
            }
        }
        [DebuggerNonUserCode]
        public DynamicOrderStruct()
        {
        }
        [DebuggerNonUserCode]
        public DynamicOrderStruct(DynamicOrderStruct other) : this()
        {
            // MapField.Clone clones message values that implement IDeepCloneable, so the copy's
            // values are separate instances.
            this.field_ = other.field_.Clone();
            this._unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }
        [DebuggerNonUserCode]
        public DynamicOrderStruct Clone()
        {
            return new DynamicOrderStruct(this);
        }
        /// <summary>
        /// Returns the live map, so entries added or removed through it show up in Equals, hashing
        /// and serialization.
        /// </summary>
        [DebuggerNonUserCode]
        public MapField<string, DynamicOrderParam> Field
        {
            get
            {
                return this.field_;
            }
        }
        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return this.Equals(other as DynamicOrderStruct);
        }
        [DebuggerNonUserCode]
        public bool Equals(DynamicOrderStruct other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(other, this))
            {
                return true;
            }
            // Map equality needs the same key set with equal values under each key; the order in
            // which entries were added does not matter.
            if (!this.Field.Equals(other.Field))
            {
                return false;
            }
            return object.Equals(this._unknownFields, other._unknownFields);
        }
        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int num = 1;
            // The map's hash does not depend on entry order, matching the order-independent
            // Equals.
            num ^= this.Field.GetHashCode();
            if (this._unknownFields != null)
            {
                num ^= this._unknownFields.GetHashCode();
            }
            return num;
        }
        [DebuggerNonUserCode]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }
        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            // Writes one tag-10 entry message per key, each holding the key and its value.
            this.field_.WriteTo(output, DynamicOrderStruct._map_field_codec);
            if (this._unknownFields != null)
            {
                this._unknownFields.WriteTo(output);
            }
        }
        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int num = 0;
            // Sums, for each entry, its tag byte, length prefix and the encoded key and value.
            num += this.field_.CalculateSize(DynamicOrderStruct._map_field_codec);
            if (this._unknownFields != null)
            {
                num += this._unknownFields.CalculateSize();
            }
            return num;
        }
        [DebuggerNonUserCode]
        public void MergeFrom(DynamicOrderStruct other)
        {
            if (other == null)
            {
                return;
            }
            // Adds each of other's entries into this map, leaving existing entries whose keys
            // other lacks as they were.
            this.field_.Add((IDictionary<string, DynamicOrderParam>)other.field_);
            this._unknownFields = UnknownFieldSet.MergeFrom(this._unknownFields, other._unknownFields);
        }
        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint num;
            while ((num = input.ReadTag()) != 0u)
            {
                // Only tag 10 carries map entries; anything else is kept as an unknown field.
                if (num != 10u)
                {
                    this._unknownFields = UnknownFieldSet.MergeFieldFrom(this._unknownFields, input);
                }
                else
                {
                    // Each entry is parsed into its key and value and then stored. A later entry
                    // with the same key replaces the earlier one, so the last occurrence on the
                    // wire wins.
                    this.field_.AddEntriesFrom(input, DynamicOrderStruct._map_field_codec);
                }
            }
        }

        MessageDescriptor IImmutableMessage.Descriptor
        {
            get
            {
                // Same descriptor as the IMessage implementation reports.
                return Descriptor;
            }
        }

        /// <summary>
        /// Passes this instance to the DynamicOrderStructImmutable constructor and returns the
        /// result.
        /// </summary>
        public DynamicOrderStructImmutable immutable()
        {
            return new DynamicOrderStructImmutable(this);
        }
    }
}
