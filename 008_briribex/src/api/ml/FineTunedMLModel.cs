/*
 * Holds a protocol buffer message that pairs a string key with an embedded MLModel, and converts
 * it to and from the binary wire format. Parser or MergeFrom(CodedInputStream) fills an instance
 * tag by tag. WriteTo and CalculateSize walk the same two fields in the same order, so the count
 * CalculateSize reports matches the bytes WriteTo emits. Fields at their defaults (an empty string
 * or a null model) are skipped by writing, hashing and merging alike. Tags the type does not
 * handle are kept in _unknownFields and written back out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.ml {

#region Messages
public sealed class FineTunedMLModel : pb::IMessage<FineTunedMLModel>, IImmutableMessage
    {
        /// <summary>
        /// Collects wire fields whose tags this type does not handle. It stays null until the first
        /// such field arrives, and every null check on it below relies on that.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<FineTunedMLModel> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
            // Takes the descriptor at position 10 of the MLModelReflection message list, so it
            // depends on that list's order.
            get { return global::briribex.api.ml.MLModelReflection.Descriptor.MessageTypes[10]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public FineTunedMLModel() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public FineTunedMLModel(FineTunedMLModel other) : this() {
            streamingKeySecurityDescAndName_ = other.streamingKeySecurityDescAndName_;
            // The nested model is deep-copied through MLModel.Clone, so edits to the copy's model
            // do not reach the source. The string is shared because .NET strings cannot change.
            model_ = other.model_ != null ? other.model_.Clone() : null;
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public FineTunedMLModel Clone() {
            return new FineTunedMLModel(this);
        }

        /// <summary>Field number for the "streamingKeySecurityDescAndName" field.</summary>
        public const int StreamingKeySecurityDescAndNameFieldNumber = 1;
        private string streamingKeySecurityDescAndName_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string StreamingKeySecurityDescAndName {
            get { return streamingKeySecurityDescAndName_; }
            set {
                // Null throws an ArgumentNullException; the empty string, not null, is what marks
                // this field as unset.
                streamingKeySecurityDescAndName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "model" field.</summary>
        public const int ModelFieldNumber = 10;
        private global::briribex.api.ml.MLModel model_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::briribex.api.ml.MLModel Model {
            get { return model_; }
            set {
                // Unlike the string field, null is accepted here and means the nested model is
                // absent, so it is then left out of writing, hashing and merging.
                model_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
            return Equals(other as FineTunedMLModel);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(FineTunedMLModel other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            if (StreamingKeySecurityDescAndName != other.StreamingKeySecurityDescAndName) return false;
            // object.Equals treats two nulls as equal and otherwise calls MLModel.Equals, which
            // compares field by field.
            if (!object.Equals(Model, other.Model)) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
            int hash = 1;
            // Only non-default fields are mixed in, so a message with every field at its default
            // hashes to 1.
            if (StreamingKeySecurityDescAndName.Length != 0) hash ^= StreamingKeySecurityDescAndName.GetHashCode();
            if (model_ != null) hash ^= Model.GetHashCode();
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
            if (StreamingKeySecurityDescAndName.Length != 0) {
                // Tag 10 is field 1 with wire type 2 (length-delimited): 1 << 3 | 2 = 10.
                output.WriteRawTag(10);
                output.WriteString(StreamingKeySecurityDescAndName);
            }
            if (model_ != null) {
                // Tag 82 is field 10, length-delimited: 10 << 3 | 2 = 82. It fits in one varint
                // byte, which is why CalculateSize adds 1 for it.
                output.WriteRawTag(82);
                output.WriteMessage(Model);
            }
            if (_unknownFields != null) {
                _unknownFields.WriteTo(output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
            int size = 0;
            if (StreamingKeySecurityDescAndName.Length != 0) {
                // The leading 1 counts the tag byte, and ComputeStringSize adds the length prefix
                // and the UTF-8 bytes, so "abc" gives 1 + 1 + 3 = 5.
                size += 1 + pb::CodedOutputStream.ComputeStringSize(StreamingKeySecurityDescAndName);
            }
            if (model_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Model);
            }
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(FineTunedMLModel other) {
            if (other == null) {
                return;
            }
            if (other.StreamingKeySecurityDescAndName.Length != 0) {
                // Only a non-empty string overwrites, so merging in a message with an empty key
                // keeps this instance's value.
                StreamingKeySecurityDescAndName = other.StreamingKeySecurityDescAndName;
            }
            if (other.model_ != null) {
                if (model_ == null) {
                    // A missing nested model is created first, so the incoming one is merged into
                    // it field by field rather than assigned by reference.
                    model_ = new global::briribex.api.ml.MLModel();
                }
                Model.MergeFrom(other.Model);
            }
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            // ReadTag returns 0 at the end of the input or of the current length-limited message,
            // which ends the loop.
            while ((tag = input.ReadTag()) != 0) {
                switch(tag) {
                    default:
                        // Unrecognised fields are stored rather than dropped, so a later WriteTo
                        // passes them through.
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    case 10: {
                        StreamingKeySecurityDescAndName = input.ReadString();
                        break;
                    }
                    case 82: {
                        if (model_ == null) {
                            model_ = new global::briribex.api.ml.MLModel();
                        }
                        // ReadMessage merges into the existing instance, so a second field-10
                        // entry in the same input combines with the first instead of replacing it.
                        input.ReadMessage(model_);
                        break;
                    }
                }
            }
        }

        #region IImmutableMessage implementations
        pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return Descriptor; } }
        public FineTunedMLModelImmutable immutable () { return new FineTunedMLModelImmutable (this); }

        #endregion

        /// <summary>
        /// Shared parser whose factory makes a fresh empty instance for each parse;
        /// MergeFrom(CodedInputStream) then fills that instance.
        /// </summary>
        private static readonly pb::MessageParser<FineTunedMLModel> _parser = new pb::MessageParser<FineTunedMLModel>(() => new FineTunedMLModel());

    }

#endregion

}

#endregion Designer generated code
