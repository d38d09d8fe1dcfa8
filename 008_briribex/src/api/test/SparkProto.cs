/*
 * Defines two protobuf messages for a unit-test service. EmptyRequest declares no fields and only
 * carries unknown fields read from input, while UnitTestResult holds a oneof that is either a
 * string or an int32. Each class finds its descriptor by position in
 * ApiUnitTestServiceReflection.Descriptor.MessageTypes (0 and 1), so that order must stay in step
 * with these classes. Parsing runs through the static Parser, which builds an empty instance and
 * fills it with MergeFrom(CodedInputStream). Serialising runs through WriteTo, whose byte count
 * CalculateSize must match exactly.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace briribex.api.test
{
    /// <summary>Do not use message type fields as parameters.</summary>
    public sealed class EmptyRequest : IMessage<EmptyRequest>, IEquatable<EmptyRequest>, IDeepCloneable<EmptyRequest>, IImmutableMessage
    {
        /// <summary>
        /// One parser is shared by every caller; its factory lambda gives it a fresh empty instance
        /// to merge each input into.
        /// </summary>
        private static readonly MessageParser<EmptyRequest> _parser = new MessageParser<EmptyRequest>(() => new EmptyRequest());

        /// <summary>
        /// Keeps fields from input that this type doesn't declare, so WriteTo emits them again
        /// instead of dropping them; stays null until such a field is read or merged.
        /// </summary>
        private UnknownFieldSet _unknownFields;

        [DebuggerNonUserCode]
        public static MessageParser<EmptyRequest> Parser
        {
            get { return _parser; }
        }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            // Index 0 binds this class to the first message type in the reflection descriptor; a
            // different order there would hand out the wrong descriptor.
            get { return ApiUnitTestServiceReflection.Descriptor.MessageTypes[0]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        MessageDescriptor IImmutableMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public EmptyRequest()
        {
        }

        [DebuggerNonUserCode]
        public EmptyRequest(EmptyRequest other) : this()
        {
            // Cloning the unknown set means later merges into the copy or the source don't change
            // the other.
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        public EmptyRequest Clone()
        {
            return new EmptyRequest(this);
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as EmptyRequest);
        }

        [DebuggerNonUserCode]
        public bool Equals(EmptyRequest other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            // With no declared fields, equality comes down to the unknown sets; object.Equals
            // treats two null sets as equal, so two fresh instances compare equal.
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            // An instance with no unknown fields hashes to 1, the same value for every such
            // instance, which keeps hashing consistent with Equals.
            int hash = 1;
            if (_unknownFields != null)
            {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            // With no unknown fields nothing is written, which is the valid encoding of an empty
            // message and matches the size of 0 below.
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(output);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(EmptyRequest other)
        {
            if (other == null)
            {
                return;
            }
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            // Every tag is unknown to this type, so each field goes into the unknown set; ReadTag
            // returns 0 at end of input, which ends the loop.
            while (input.ReadTag() != 0)
            {
                _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            }
        }

        public EmptyRequestImmutable immutable()
        {
            // Builds a new immutable wrapper from this instance.
            return new EmptyRequestImmutable(this);
        }
    }

    public sealed class UnitTestResult : IMessage<UnitTestResult>, IEquatable<UnitTestResult>, IDeepCloneable<UnitTestResult>, IImmutableMessage
    {
        /// <summary>
        /// Each tag is this number shifted left by 3 with the wire type in the low bits, which
        /// gives the 10 and 16 used in WriteTo and MergeFrom.
        /// </summary>
        public const int StrFieldNumber = 1;
        public const int IntegerFieldNumber = 2;

        private static readonly MessageParser<UnitTestResult> _parser = new MessageParser<UnitTestResult>(() => new UnitTestResult());

        private UnknownFieldSet _unknownFields;
        /// <summary>
        /// result_ is the oneof value stored as object: a string when resultCase_ is Str, a boxed
        /// int when it is Integer, and null when it is None.
        /// </summary>
        private object result_;
        private ResultOneofCase resultCase_;

        public enum ResultOneofCase
        {
            None = 0,
            Str = 1,
            Integer = 2,
        }

        [DebuggerNonUserCode]
        public static MessageParser<UnitTestResult> Parser
        {
            get { return _parser; }
        }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            get { return ApiUnitTestServiceReflection.Descriptor.MessageTypes[1]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        MessageDescriptor IImmutableMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public UnitTestResult()
        {
        }

        [DebuggerNonUserCode]
        public UnitTestResult(UnitTestResult other) : this()
        {
            // Only the active oneof member is copied; if other's case is None, the copy's case
            // stays None.
            switch (other.ResultCase)
            {
                case ResultOneofCase.Str:
                    Str = other.Str;
                    break;
                case ResultOneofCase.Integer:
                    Integer = other.Integer;
                    break;
            }
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        public UnitTestResult Clone()
        {
            return new UnitTestResult(this);
        }

        /// <summary>string fields are optional in proto3</summary>
        [DebuggerNonUserCode]
        public string Str
        {
            // Reading Str while Integer is active returns "" instead of throwing; setting Str
            // replaces any Integer value and switches the case.
            get { return resultCase_ == ResultOneofCase.Str ? (string)result_ : ""; }
            set
            {
                // CheckNotNull throws on null, so the Str case never holds a null string and the
                // cast in the getter is safe to rely on.
                result_ = ProtoPreconditions.CheckNotNull(value, "value");
                resultCase_ = ResultOneofCase.Str;
            }
        }

        /// <summary>
        /// int32s are non-nullable
        /// here's a multi-line comment attached to a normal field
        /// it has two lines
        /// </summary>
        [DebuggerNonUserCode]
        public int Integer
        {
            // Returns 0 when Integer isn't active, but setting 0 still selects the Integer case,
            // so ResultCase tells an explicit 0 apart from no value.
            get { return resultCase_ == ResultOneofCase.Integer ? (int)result_ : 0; }
            set
            {
                result_ = value;
                resultCase_ = ResultOneofCase.Integer;
            }
        }

        [DebuggerNonUserCode]
        public ResultOneofCase ResultCase
        {
            get { return resultCase_; }
        }

        [DebuggerNonUserCode]
        public void ClearResult()
        {
            resultCase_ = ResultOneofCase.None;
            result_ = null;
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as UnitTestResult);
        }

        [DebuggerNonUserCode]
        public bool Equals(UnitTestResult other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            // The getters give defaults for inactive members, so an unset message and one with
            // Integer = 0 both read "" and 0; the ResultCase check below is what separates them.
            if (Str != other.Str)
            {
                return false;
            }
            if (Integer != other.Integer)
            {
                return false;
            }
            if (ResultCase != other.ResultCase)
            {
                return false;
            }
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            if (resultCase_ == ResultOneofCase.Str)
            {
                hash ^= Str.GetHashCode();
            }
            if (resultCase_ == ResultOneofCase.Integer)
            {
                hash ^= Integer.GetHashCode();
            }
            // Mixing in the case number keeps such pairs apart in the hash: unset gives 1 ^ 0 = 1,
            // while Integer = 0 gives 1 ^ 0 ^ 2 = 3.
            hash ^= (int)resultCase_;
            if (_unknownFields != null)
            {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            if (resultCase_ == ResultOneofCase.Str)
            {
                // 10 is field 1 with wire type 2 (length-delimited): 1 << 3 | 2. 16 is field 2
                // with wire type 0 (varint): 2 << 3 | 0.
                output.WriteRawTag(10);
                output.WriteString(Str);
            }
            if (resultCase_ == ResultOneofCase.Integer)
            {
                output.WriteRawTag(16);
                output.WriteInt32(Integer);
            }
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(output);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (resultCase_ == ResultOneofCase.Str)
            {
                // Both tags fit in one byte, hence the 1 added to each value size; for Str = "ab"
                // this gives 1 + 3 = 4, covering the tag, the length byte and the two bytes.
                size += 1 + CodedOutputStream.ComputeStringSize(Str);
            }
            if (resultCase_ == ResultOneofCase.Integer)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(Integer);
            }
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(UnitTestResult other)
        {
            if (other == null)
            {
                return;
            }
            // This message's oneof is overwritten only when other has a case set; if other is
            // None, the current value stays.
            switch (other.ResultCase)
            {
                case ResultOneofCase.Str:
                    Str = other.Str;
                    break;
                case ResultOneofCase.Integer:
                    Integer = other.Integer;
                    break;
            }
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                // Each setter replaces the oneof, so when both tags appear in the input the last
                // one read wins; other tags are kept as unknown fields.
                switch (tag)
                {
                    case 10:
                        Str = input.ReadString();
                        break;
                    case 16:
                        Integer = input.ReadInt32();
                        break;
                    default:
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a new immutable wrapper from this instance.
        /// </summary>
        public UnitTestResultImmutable immutable()
        {
            return new UnitTestResultImmutable(this);
        }
    }
}
