/*
 * Represents one machine-learning model record as a protocol buffer message. It holds a security
 * description, framework and type enums, a name, bootstrap statistics, the serialized model bytes,
 * a map of strings keyed by unsigned integers, a data file name, parameters and a score.
 * MergeFrom(CodedInputStream) dispatches on wire tags to fill these fields. WriteTo emits them in
 * ascending field-number order, and CalculateSize mirrors WriteTo branch for branch so its count
 * matches the bytes written. Scalars at their defaults and null sub-messages are left out of
 * output, hashing and merging. FineTunedMLModel and FoundationalMLModel embed this type as their
 * field 10.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.ml {

#region Messages
public sealed class MLModel : pb::IMessage<MLModel>, IImmutableMessage
    {
        /// <summary>
        /// Holds fields read from the wire that match no case in MergeFrom(CodedInputStream). It is
        /// null until one appears and is written back out by WriteTo.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<MLModel> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
            // Index 8 of the MLModelReflection message list; this depends on that list's order.
            get { return global::briribex.api.ml.MLModelReflection.Descriptor.MessageTypes[8]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public MLModel() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public MLModel(MLModel other) : this() {
            securityDesc_ = other.securityDesc_;
            modelFramework_ = other.modelFramework_;
            modelType_ = other.modelType_;
            modelName_ = other.modelName_;
            // Sub-messages are cloned deeply and the map gets its own copy through MapField.Clone.
            // ModelData keeps the same ByteString because a ByteString's contents cannot be
            // changed.
            modelBootstrap_ = other.modelBootstrap_ != null ? other.modelBootstrap_.Clone() : null;
            modelData_ = other.modelData_;
            quantileModelData_ = other.quantileModelData_.Clone();
            dataFilename_ = other.dataFilename_;
            modelParams_ = other.modelParams_ != null ? other.modelParams_.Clone() : null;
            modelScore_ = other.modelScore_ != null ? other.modelScore_.Clone() : null;
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public MLModel Clone() {
            return new MLModel(this);
        }

        /// <summary>Field number for the "securityDesc" field.</summary>
        public const int SecurityDescFieldNumber = 1;
        private string securityDesc_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SecurityDesc {
            get { return securityDesc_; }
            set {
                securityDesc_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "modelFramework" field.</summary>
        public const int ModelFrameworkFieldNumber = 5;
        /// <summary>
        /// LightGbm is the default framework: a message holding it treats the field as unset, so
        /// the field is not written or hashed and does not overwrite during a merge.
        /// </summary>
        private global::briribex.api.ml.MLModelFramework modelFramework_ = global::briribex.api.ml.MLModelFramework.LightGbm;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::briribex.api.ml.MLModelFramework ModelFramework {
            get { return modelFramework_; }
            set {
                modelFramework_ = value;
            }
        }

        /// <summary>Field number for the "modelType" field.</summary>
        public const int ModelTypeFieldNumber = 10;
        /// <summary>
        /// Gbdt plays the same default role for the type field as LightGbm does for the framework.
        /// </summary>
        private global::briribex.api.ml.MLModelType modelType_ = global::briribex.api.ml.MLModelType.Gbdt;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::briribex.api.ml.MLModelType ModelType {
            get { return modelType_; }
            set {
                modelType_ = value;
            }
        }

        /// <summary>Field number for the "modelName" field.</summary>
        public const int ModelNameFieldNumber = 15;
        private string modelName_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ModelName {
            get { return modelName_; }
            set {
                modelName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "modelBootstrap" field.</summary>
        public const int ModelBootstrapFieldNumber = 20;
        private global::briribex.api.ml.MLStats modelBootstrap_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::briribex.api.ml.MLStats ModelBootstrap {
            get { return modelBootstrap_; }
            set {
                modelBootstrap_ = value;
            }
        }

        /// <summary>Field number for the "modelData" field.</summary>
        public const int ModelDataFieldNumber = 30;
        /// <summary>
        /// Starts as ByteString.Empty and the setter refuses null, so Length 0 is the only absent
        /// state for the model bytes.
        /// </summary>
        private pb::ByteString modelData_ = pb::ByteString.Empty;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public pb::ByteString ModelData {
            get { return modelData_; }
            set {
                modelData_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "quantileModelData" field.</summary>
        public const int QuantileModelDataFieldNumber = 35;
        /// <summary>
        /// Each map entry is encoded as a small message. The key is field 1 as a varint (tag 8 = 1
        /// &lt;&lt; 3 | 0), and the value is field 2 as a string (tag 18 = 2 &lt;&lt; 3 | 2). The
        /// whole entry goes under tag 282 = 35 &lt;&lt; 3 | 2.
        /// </summary>
        private static readonly pbc::MapField<uint, string>.Codec _map_quantileModelData_codec
            = new pbc::MapField<uint, string>.Codec(pb::FieldCodec.ForUInt32(8), pb::FieldCodec.ForString(18), 282);
        /// <summary>
        /// Readonly with no setter, so callers change the map's contents but never replace it.
        /// Because it is never null, no null checks surround it.
        /// </summary>
        private readonly pbc::MapField<uint, string> quantileModelData_ = new pbc::MapField<uint, string>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public pbc::MapField<uint, string> QuantileModelData {
            get { return quantileModelData_; }
        }

        /// <summary>Field number for the "dataFilename" field.</summary>
        public const int DataFilenameFieldNumber = 40;
        private string dataFilename_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DataFilename {
            get { return dataFilename_; }
            set {
                dataFilename_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "modelParams" field.</summary>
        public const int ModelParamsFieldNumber = 100;
        private global::briribex.api.ml.MLModelParameters modelParams_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::briribex.api.ml.MLModelParameters ModelParams {
            get { return modelParams_; }
            set {
                modelParams_ = value;
            }
        }

        /// <summary>Field number for the "modelScore" field.</summary>
        public const int ModelScoreFieldNumber = 200;
        private global::briribex.api.ml.MLModelScore modelScore_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::briribex.api.ml.MLModelScore ModelScore {
            get { return modelScore_; }
            set {
                modelScore_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
            return Equals(other as MLModel);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(MLModel other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // Fields are compared in field-number order, and the first mismatch returns false.
            if (SecurityDesc != other.SecurityDesc) return false;
            if (ModelFramework != other.ModelFramework) return false;
            if (ModelType != other.ModelType) return false;
            if (ModelName != other.ModelName) return false;
            if (!object.Equals(ModelBootstrap, other.ModelBootstrap)) return false;
            // ByteString overloads != to compare contents, so two separate buffers holding the
            // same bytes count as equal.
            if (ModelData != other.ModelData) return false;
            // MapField.Equals compares the entries' contents, not the map references.
            if (!QuantileModelData.Equals(other.QuantileModelData)) return false;
            if (DataFilename != other.DataFilename) return false;
            if (!object.Equals(ModelParams, other.ModelParams)) return false;
            if (!object.Equals(ModelScore, other.ModelScore)) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
            int hash = 1;
            if (SecurityDesc.Length != 0) hash ^= SecurityDesc.GetHashCode();
            // Enum fields join the hash only when they differ from their defaults, the same rule
            // WriteTo uses to skip them.
            if (ModelFramework != global::briribex.api.ml.MLModelFramework.LightGbm) hash ^= ModelFramework.GetHashCode();
            if (ModelType != global::briribex.api.ml.MLModelType.Gbdt) hash ^= ModelType.GetHashCode();
            if (ModelName.Length != 0) hash ^= ModelName.GetHashCode();
            if (modelBootstrap_ != null) hash ^= ModelBootstrap.GetHashCode();
            if (ModelData.Length != 0) hash ^= ModelData.GetHashCode();
            // The map is mixed in on every call, with no emptiness check.
            hash ^= QuantileModelData.GetHashCode();
            if (DataFilename.Length != 0) hash ^= DataFilename.GetHashCode();
            if (modelParams_ != null) hash ^= ModelParams.GetHashCode();
            if (modelScore_ != null) hash ^= ModelScore.GetHashCode();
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
            if (SecurityDesc.Length != 0) {
                output.WriteRawTag(10);
                output.WriteString(SecurityDesc);
            }
            if (ModelFramework != global::briribex.api.ml.MLModelFramework.LightGbm) {
                // Tag 40 = 5 << 3 | 0: field 5 with the varint wire type used for enums.
                output.WriteRawTag(40);
                output.WriteEnum((int) ModelFramework);
            }
            if (ModelType != global::briribex.api.ml.MLModelType.Gbdt) {
                // Tag 80 = 10 << 3 | 0, still a single byte.
                output.WriteRawTag(80);
                output.WriteEnum((int) ModelType);
            }
            if (ModelName.Length != 0) {
                // Tag 122 = 15 << 3 | 2. Field 15 is the highest length-delimited field here whose
                // tag fits in one byte.
                output.WriteRawTag(122);
                output.WriteString(ModelName);
            }
            if (modelBootstrap_ != null) {
                // Field 20 gives tag 20 << 3 | 2 = 162, which needs two varint bytes: (162 & 0x7F)
                // | 0x80 = 162, then 162 >> 7 = 1.
                output.WriteRawTag(162, 1);
                output.WriteMessage(ModelBootstrap);
            }
            if (ModelData.Length != 0) {
                // Tag 242 = 30 << 3 | 2, written as the varint bytes 242 and 1.
                output.WriteRawTag(242, 1);
                output.WriteBytes(ModelData);
            }
            // The map writes each entry itself under tag 282 and writes nothing when empty, so no
            // guard is needed here.
            quantileModelData_.WriteTo(output, _map_quantileModelData_codec);
            if (DataFilename.Length != 0) {
                // Tag 322 = 40 << 3 | 2. As a varint that is (322 & 0x7F) | 0x80 = 194, followed
                // by 322 >> 7 = 2.
                output.WriteRawTag(194, 2);
                output.WriteString(DataFilename);
            }
            if (modelParams_ != null) {
                // Tag 802 = 100 << 3 | 2 splits into the varint bytes 162 and 6.
                output.WriteRawTag(162, 6);
                output.WriteMessage(ModelParams);
            }
            if (modelScore_ != null) {
                // Tag 1602 = 200 << 3 | 2 splits into the varint bytes 194 and 12.
                output.WriteRawTag(194, 12);
                output.WriteMessage(ModelScore);
            }
            if (_unknownFields != null) {
                _unknownFields.WriteTo(output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
            int size = 0;
            if (SecurityDesc.Length != 0) {
                // Fields 1 to 15 have tags below 128, so each costs one byte of tag on top of its
                // value.
                size += 1 + pb::CodedOutputStream.ComputeStringSize(SecurityDesc);
            }
            if (ModelFramework != global::briribex.api.ml.MLModelFramework.LightGbm) {
                size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ModelFramework);
            }
            if (ModelType != global::briribex.api.ml.MLModelType.Gbdt) {
                size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ModelType);
            }
            if (ModelName.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(ModelName);
            }
            if (modelBootstrap_ != null) {
                // Tags from field 20 upward are 128 or more and take two varint bytes, hence 2
                // instead of 1 for this field and every later one.
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(ModelBootstrap);
            }
            if (ModelData.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeBytesSize(ModelData);
            }
            // The map reports its own size, including each entry's tag, length prefix, key and
            // value bytes.
            size += quantileModelData_.CalculateSize(_map_quantileModelData_codec);
            if (DataFilename.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(DataFilename);
            }
            if (modelParams_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(ModelParams);
            }
            if (modelScore_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(ModelScore);
            }
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(MLModel other) {
            if (other == null) {
                return;
            }
            // Each scalar in other overwrites this one only when it is not at its default, so
            // merging a sparse message leaves the other fields untouched.
            if (other.SecurityDesc.Length != 0) {
                SecurityDesc = other.SecurityDesc;
            }
            if (other.ModelFramework != global::briribex.api.ml.MLModelFramework.LightGbm) {
                ModelFramework = other.ModelFramework;
            }
            if (other.ModelType != global::briribex.api.ml.MLModelType.Gbdt) {
                ModelType = other.ModelType;
            }
            if (other.ModelName.Length != 0) {
                ModelName = other.ModelName;
            }
            if (other.modelBootstrap_ != null) {
                if (modelBootstrap_ == null) {
                    modelBootstrap_ = new global::briribex.api.ml.MLStats();
                }
                // Nested messages merge recursively instead of being replaced, so fields set only
                // in this instance's bootstrap statistics survive.
                ModelBootstrap.MergeFrom(other.ModelBootstrap);
            }
            if (other.ModelData.Length != 0) {
                ModelData = other.ModelData;
            }
            // Every entry of other's map is added to this map; keys already here that other lacks
            // stay as they are.
            quantileModelData_.Add(other.quantileModelData_);
            if (other.DataFilename.Length != 0) {
                DataFilename = other.DataFilename;
            }
            if (other.modelParams_ != null) {
                if (modelParams_ == null) {
                    modelParams_ = new global::briribex.api.ml.MLModelParameters();
                }
                ModelParams.MergeFrom(other.ModelParams);
            }
            if (other.modelScore_ != null) {
                if (modelScore_ == null) {
                    modelScore_ = new global::briribex.api.ml.MLModelScore();
                }
                ModelScore.MergeFrom(other.ModelScore);
            }
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            // Reads until ReadTag returns 0, which marks the end of the input or of this message's
            // length limit.
            while ((tag = input.ReadTag()) != 0) {
                switch(tag) {
                    default:
                        // Any tag not matched below, including a known field arriving with an
                        // unexpected wire type, lands here and is kept rather than dropped.
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    case 10: {
                        SecurityDesc = input.ReadString();
                        break;
                    }
                    case 40: {
                        // The enum number is cast without checking, so a number that
                        // MLModelFramework does not name is still kept and written back out.
                        modelFramework_ = (global::briribex.api.ml.MLModelFramework) input.ReadEnum();
                        break;
                    }
                    case 80: {
                        modelType_ = (global::briribex.api.ml.MLModelType) input.ReadEnum();
                        break;
                    }
                    case 122: {
                        ModelName = input.ReadString();
                        break;
                    }
                    case 162: {
                        if (modelBootstrap_ == null) {
                            modelBootstrap_ = new global::briribex.api.ml.MLStats();
                        }
                        // ReadMessage merges into the existing instance, so repeated field-20
                        // entries in one input combine.
                        input.ReadMessage(modelBootstrap_);
                        break;
                    }
                    case 242: {
                        ModelData = input.ReadBytes();
                        break;
                    }
                    case 282: {
                        // Each field-35 entry carries one key/value pair, so a map with n entries
                        // arrives as n separate 282 tags, each read by the codec and stored.
                        quantileModelData_.AddEntriesFrom(input, _map_quantileModelData_codec);
                        break;
                    }
                    case 322: {
                        // Tag 322 is the two-byte field-40 tag seen as a single varint number, the
                        // form in which ReadTag returns it.
                        DataFilename = input.ReadString();
                        break;
                    }
                    case 802: {
                        if (modelParams_ == null) {
                            modelParams_ = new global::briribex.api.ml.MLModelParameters();
                        }
                        // Like the other sub-messages, an existing parameters object is merged
                        // into rather than replaced.
                        input.ReadMessage(modelParams_);
                        break;
                    }
                    case 1602: {
                        if (modelScore_ == null) {
                            modelScore_ = new global::briribex.api.ml.MLModelScore();
                        }
                        // Tag 1602 is field 200; the score is created on first sight and merged
                        // into on any later occurrence.
                        input.ReadMessage(modelScore_);
                        break;
                    }
                }
            }
        }

        #region IImmutableMessage implementations
        pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return Descriptor; } }
        public MLModelImmutable immutable () { return new MLModelImmutable (this); }

        #endregion

        /// <summary>
        /// Static parser shared by all callers; its factory gives each parse a fresh MLModel with
        /// every field at its default.
        /// </summary>
        private static readonly pb::MessageParser<MLModel> _parser = new pb::MessageParser<MLModel>(() => new MLModel());

    }

#endregion

}

#endregion Designer generated code
