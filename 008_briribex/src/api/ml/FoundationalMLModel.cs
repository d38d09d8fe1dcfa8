/*
 * Holds a protocol buffer message with the same two fields and wire layout as FineTunedMLModel: a
 * string key as field 1 and an embedded MLModel as field 10. It is bound to the descriptor at
 * index 9 rather than 10. Reading goes through Parser or MergeFrom(CodedInputStream), which
 * switches on each tag. Writing goes through WriteTo, whose branches CalculateSize mirrors one for
 * one. Default-valued fields are omitted from output, hash and merge, and unrecognised tags
 * survive a read-then-write round trip through _unknownFields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.ml {

#region Messages
public sealed class FoundationalMLModel : pb::IMessage<FoundationalMLModel>, IImmutableMessage
    {
        /// <summary>
        /// Null until an unrecognised field is read or merged in; the writing, sizing and hashing
        /// code all test for that null.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<FoundationalMLModel> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
            // Position 9 in the MLModelReflection message list; this value depends on the order of
            // that list.
            get { return global::briribex.api.ml.MLModelReflection.Descriptor.MessageTypes[9]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public FoundationalMLModel() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public FoundationalMLModel(FoundationalMLModel other) : this() {
            streamingKeySecurityDescAndName_ = other.streamingKeySecurityDescAndName_;
            // Clones the nested MLModel so the two instances never share it. The key string and
            // the unknown-field set are handled without a shared mutable object.
            model_ = other.model_ != null ? other.model_.Clone() : null;
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public FoundationalMLModel Clone() {
            return new FoundationalMLModel(this);
        }

        /// <summary>Field number for the "streamingKeySecurityDescAndName" field.</summary>
        public const int StreamingKeySecurityDescAndNameFieldNumber = 1;
        private string streamingKeySecurityDescAndName_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string StreamingKeySecurityDescAndName {
            get { return streamingKeySecurityDescAndName_; }
            set {
                // Refuses null with an ArgumentNullException, so an empty string is the only unset
                // state and the Length checks below never see null.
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
                // Null is allowed and means no nested model; null clears the field.
                model_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
            return Equals(other as FoundationalMLModel);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(FoundationalMLModel other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            if (StreamingKeySecurityDescAndName != other.StreamingKeySecurityDescAndName) return false;
            // object.Equals handles either side being null before delegating to MLModel.Equals.
            if (!object.Equals(Model, other.Model)) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
            int hash = 1;
            // A default field adds nothing to the hash, which keeps the hash consistent with
            // Equals for messages left at their defaults.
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
                // Tag 10 = 1 << 3 | 2: field 1 as a length-delimited string.
                output.WriteRawTag(10);
                output.WriteString(StreamingKeySecurityDescAndName);
            }
            if (model_ != null) {
                // Tag 82 = 10 << 3 | 2: field 10 as a length-delimited nested message, one byte
                // long.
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
                // Adds 1 for the single-byte tag, plus the varint length prefix and the UTF-8
                // payload counted by ComputeStringSize.
                size += 1 + pb::CodedOutputStream.ComputeStringSize(StreamingKeySecurityDescAndName);
            }
            if (model_ != null) {
                // ComputeMessageSize counts the nested message's own CalculateSize plus its length
                // prefix, so the nested sizes must stay accurate too.
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Model);
            }
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(FoundationalMLModel other) {
            if (other == null) {
                return;
            }
            if (other.StreamingKeySecurityDescAndName.Length != 0) {
                // An empty key in other leaves this one unchanged; any non-empty key replaces it.
                StreamingKeySecurityDescAndName = other.StreamingKeySecurityDescAndName;
            }
            if (other.model_ != null) {
                if (model_ == null) {
                    // Creates an empty nested model when needed so the merge below always has a
                    // target.
                    model_ = new global::briribex.api.ml.MLModel();
                }
                // Merges recursively, so fields set only in this instance's nested model are kept.
                Model.MergeFrom(other.Model);
            }
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            // The loop stops when ReadTag returns 0, at end of input or at the limit of the
            // enclosing message.
            while ((tag = input.ReadTag()) != 0) {
                switch(tag) {
                    default:
                        // Keeps unknown fields so that they are written back out unchanged.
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
                        // Reads into the existing nested model when there is one, so repeated
                        // field-10 entries merge together.
                        input.ReadMessage(model_);
                        break;
                    }
                }
            }
        }

        #region IImmutableMessage implementations
        pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return Descriptor; } }
        public FoundationalMLModelImmutable immutable () { return new FoundationalMLModelImmutable (this); }

        #endregion

        /// <summary>
        /// Static parser shared by all callers; each parse starts from a new empty
        /// FoundationalMLModel.
        /// </summary>
        private static readonly pb::MessageParser<FoundationalMLModel> _parser = new pb::MessageParser<FoundationalMLModel>(() => new FoundationalMLModel());

    }

#endregion

}

#endregion Designer generated code
