using System;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using pbt = global::Google.Protobuf.WellKnownTypes;

namespace briribex.api.ml {
    // An immutable struct wrapped protobuf message 'MLStatsStructure'.
    public readonly struct MLStatsStructureImmutable : IImmutableMessage {
        /// <summary>The internal mutable message reference.</summary>
        private readonly MLStatsStructure _impl;

        // The message descriptor.
        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            // Static so the descriptor can be read without an instance. The explicit interface
            // property forwards here, so code holding an IImmutableMessage gets the same
            // descriptor.
            get { return global::briribex.api.ml.MLStatsStructure.Descriptor; }
        }

        // `MessageDescriptor IImmutableMessage.Descriptor`.
        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get { return Descriptor; }
        }

        // Serialized size in bytes, calls `MLStatsStructure.CalculateSize`.
        public int CalculateSize() => _impl.CalculateSize();

        // Writes the message to specified `CodedOutputStream`, calls `MLStatsStructure.WriteTo`.
        public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

        // Creates an instance by copy construct from a mutable implementation.
        public MLStatsStructureImmutable(MLStatsStructure src) {
            // The public constructor clones, so later changes the caller makes to `src` do not
            // reach this wrapper. Null is rejected with NullReferenceException carrying the type
            // name, not ArgumentNullException.
            if (src == null)
                throw new System.NullReferenceException(nameof(MLStatsStructure));
            // _impl is non-null for every constructed instance. Only
            // default(MLStatsStructureImmutable) leaves it null, and then every member throws
            // NullReferenceException.
            _impl = src.Clone();
        }

        // Creates an instance by either copy constructing `src` or by taking ownership of the
        // mutable message `src` because we're in `fromMutable` constructor (which is private).
        private MLStatsStructureImmutable(MLStatsStructure src, bool clone) {
            // Pass clone: false only for a message nothing else will change: a fresh one built in
            // `with`, or one handed over by the implicit conversion.
            if (src == null)
                throw new System.NullReferenceException(nameof(MLStatsStructure));
            _impl = clone ? src.Clone() : src;
        }

        // Copy constructs a mutable protobuf message from this immutable instance.
        public MLStatsStructure CloneToMutable() => _impl.Clone();

        // Allows implicit conversion from mutable to immutable message:
        //
        //     MLStatsStructureImmutable im = new MLStatsStructure{ ... } ;
        public static implicit operator MLStatsStructureImmutable?(MLStatsStructure other) {
            // Null converts to a null nullable wrapper instead of throwing as the constructors do.
            if (other is null)
                return null;
            // No clone is made, so this wrapper shares `other`. After converting, the caller must
            // not change that message, or the change shows through this wrapper and alters its
            // equality and hash code.
            return new MLStatsStructureImmutable(other, clone: false);
        }

        // Equality comparison.
        public override bool Equals(object other) => other is MLStatsStructureImmutable && Equals((MLStatsStructureImmutable) other);

        // Equality comparison.
        public bool Equals(MLStatsStructureImmutable other) => _impl.Equals(other._impl);

        // Equality comparison, treating null as unequal.
        public bool Equals(MLStatsStructureImmutable? other) {
            // An empty nullable compares unequal, even against a default wrapper.
            if (other is null)
                return false;
            // Protobuf message equality compares field values, so two wrappers over different but
            // equal messages are equal. GetHashCode comes from the same message, which keeps it
            // consistent with this method.
            return _impl.Equals(other.Value._impl);
        }

        // Takes the hash code of the underlying message.
        public override int GetHashCode() => _impl.GetHashCode();

        // Returns the debug string from the underlying message.
        public override string ToString() {
            return _impl.ToString();
        }

        // Equality operator.
        public static bool operator==(MLStatsStructureImmutable left, MLStatsStructureImmutable right) => object.Equals(left, right);

        // Inequality operator.
        public static bool operator !=(MLStatsStructureImmutable left, MLStatsStructureImmutable right) => !(left == right);

        // Gets a read-only view of this field in its wrapped form.
        public scg::IReadOnlyDictionary<uint, global::briribex.api.ml.MLStats> MlStats => _impl.MlStats;

        // Creates an immutable copy of the message, each field may be explicitly specified and
        // otherwise is copied from the current instance.
        public MLStatsStructureImmutable with(scg::IReadOnlyDictionary<uint, global::briribex.api.ml.MLStats> ml_stats = null, scg::IDictionary<uint, global::briribex.api.ml.MLStats> ml_stats_mut = null) {
            // `with` always builds a new message and never changes this instance.
            var dst = new MLStatsStructure();
            // The read-only argument wins over the mutable one, and the current entries are copied
            // only when both are null. Passing an empty dictionary clears the map instead of
            // keeping it.
            if (ml_stats != null)
                foreach (var x in ml_stats)
                    dst.MlStats.Add(x.Key, x.Value);
            else if (ml_stats_mut != null)
                dst.MlStats.Add(ml_stats_mut);
            else
                dst.MlStats.Add(_impl.MlStats);
            // dst was built here and is not reachable elsewhere, so it is handed over without a
            // clone. The MLStats values were added by reference, so they are the same instances as
            // in the source dictionary or in this wrapper.
            return new MLStatsStructureImmutable(dst, clone: false);
        }
    }
}

namespace briribex.api.ml {
    // An immutable struct wrapped protobuf message 'MLModelParameters'.
    public readonly struct MLModelParametersImmutable : IImmutableMessage {
        /// <summary>The internal mutable message reference.</summary>
        private readonly MLModelParameters _impl;

        // The message descriptor.
        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return global::briribex.api.ml.MLModelParameters.Descriptor; }
        }

        // `MessageDescriptor IImmutableMessage.Descriptor`.
        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get { return Descriptor; }
        }

        // Serialized size in bytes, calls `MLModelParameters.CalculateSize`.
        public int CalculateSize() => _impl.CalculateSize();

        // Writes the message to specified `CodedOutputStream`, calls `MLModelParameters.WriteTo`.
        public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

        // Creates an instance by copy construct from a mutable implementation.
        public MLModelParametersImmutable(MLModelParameters src) {
            // Cloning here keeps the wrapper apart from the caller's message. The map values are
            // copied with it.
            if (src == null)
                throw new System.NullReferenceException(nameof(MLModelParameters));
            _impl = src.Clone();
        }

        // Creates an instance by either copy constructing `src` or by taking ownership of the
        // mutable message `src` because we're in `fromMutable` constructor (which is private).
        private MLModelParametersImmutable(MLModelParameters src, bool clone) {
            if (src == null)
                throw new System.NullReferenceException(nameof(MLModelParameters));
            _impl = clone ? src.Clone() : src;
        }

        // Copy constructs a mutable protobuf message from this immutable instance.
        public MLModelParameters CloneToMutable() => _impl.Clone();

        // Allows implicit conversion from mutable to immutable message:
        //
        //     MLModelParametersImmutable im = new MLModelParameters{ ... } ;
        public static implicit operator MLModelParametersImmutable?(MLModelParameters other) {
            if (other is null)
                return null;
            // The ModelParams getter in MLModelImmutable goes through this conversion, so its
            // result shares the MLModelParameters held by the MLModel.
            return new MLModelParametersImmutable(other, clone: false);
        }

        // Equality comparison.
        public override bool Equals(object other) => other is MLModelParametersImmutable && Equals((MLModelParametersImmutable) other);

        // Equality comparison.
        public bool Equals(MLModelParametersImmutable other) => _impl.Equals(other._impl);

        // Equality comparison, treating null as unequal.
        public bool Equals(MLModelParametersImmutable? other) {
            if (other is null)
                return false;
            return _impl.Equals(other.Value._impl);
        }

        // Takes the hash code of the underlying message.
        public override int GetHashCode() => _impl.GetHashCode();

        // Returns the debug string from the underlying message.
        public override string ToString() {
            return _impl.ToString();
        }

        // Equality operator.
        public static bool operator==(MLModelParametersImmutable left, MLModelParametersImmutable right) => object.Equals(left, right);

        // Inequality operator.
        public static bool operator !=(MLModelParametersImmutable left, MLModelParametersImmutable right) => !(left == right);

        // Gets a read-only view of this field in its wrapped form.
        public scg::IReadOnlyDictionary<string, pbt::Value> FitParams => _impl.FitParams;

        // Gets a read-only view of this field in its wrapped form.
        public scg::IReadOnlyDictionary<string, pbt::Value> HyperParams => _impl.HyperParams;

        // Gets a read-only view of this field in its wrapped form.
        public scg::IReadOnlyDictionary<string, pbt::Value> InferenceParams => _impl.InferenceParams;

        // Creates an immutable copy of the message, each field may be explicitly specified and
        // otherwise is copied from the current instance.
        public MLModelParametersImmutable with(scg::IReadOnlyDictionary<string, pbt::Value> fit_params = null, scg::IDictionary<string, pbt::Value> fit_params_mut = null, scg::IReadOnlyDictionary<string, pbt::Value> hyper_params = null, scg::IDictionary<string, pbt::Value> hyper_params_mut = null, scg::IReadOnlyDictionary<string, pbt::Value> inference_params = null, scg::IDictionary<string, pbt::Value> inference_params_mut = null) {
            // Each of the three maps is decided on its own. For each one, the read-only argument
            // wins, then the mutable one, then the current entries. Value messages are added by
            // reference.
            var dst = new MLModelParameters();
            // An empty fit_params dictionary gives an empty FitParams map; only null for both fit
            // arguments keeps the current entries.
            if (fit_params != null)
                foreach (var x in fit_params)
                    dst.FitParams.Add(x.Key, x.Value);
            else if (fit_params_mut != null)
                dst.FitParams.Add(fit_params_mut);
            else
                dst.FitParams.Add(_impl.FitParams);
            // The same precedence applies to HyperParams, independent of what was passed for the
            // other maps.
            if (hyper_params != null)
                foreach (var x in hyper_params)
                    dst.HyperParams.Add(x.Key, x.Value);
            else if (hyper_params_mut != null)
                dst.HyperParams.Add(hyper_params_mut);
            else
                dst.HyperParams.Add(_impl.HyperParams);
            // The same precedence applies to InferenceParams.
            if (inference_params != null)
                foreach (var x in inference_params)
                    dst.InferenceParams.Add(x.Key, x.Value);
            else if (inference_params_mut != null)
                dst.InferenceParams.Add(inference_params_mut);
            else
                dst.InferenceParams.Add(_impl.InferenceParams);
            // Ownership of dst passes to the result. It shares only the Value instances noted
            // above.
            return new MLModelParametersImmutable(dst, clone: false);
        }
    }
}

namespace briribex.api.ml {
    // An immutable struct wrapped protobuf message 'MLModelScore'.
    public readonly struct MLModelScoreImmutable : IImmutableMessage {
        /// <summary>The internal mutable message reference.</summary>
        private readonly MLModelScore _impl;

        // The message descriptor.
        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return global::briribex.api.ml.MLModelScore.Descriptor; }
        }

        // `MessageDescriptor IImmutableMessage.Descriptor`.
        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get { return Descriptor; }
        }

        // Serialized size in bytes, calls `MLModelScore.CalculateSize`.
        public int CalculateSize() => _impl.CalculateSize();

        // Writes the message to specified `CodedOutputStream`, calls `MLModelScore.WriteTo`.
        public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

        // Creates an instance by copy construct from a mutable implementation.
        public MLModelScoreImmutable(MLModelScore src) {
            if (src == null)
                throw new System.NullReferenceException(nameof(MLModelScore));
            _impl = src.Clone();
        }

        // Creates an instance by either copy constructing `src` or by taking ownership of the
        // mutable message `src` because we're in `fromMutable` constructor (which is private).
        private MLModelScoreImmutable(MLModelScore src, bool clone) {
            if (src == null)
                throw new System.NullReferenceException(nameof(MLModelScore));
            _impl = clone ? src.Clone() : src;
        }

        // Copy constructs a mutable protobuf message from this immutable instance.
        public MLModelScore CloneToMutable() => _impl.Clone();

        // Allows implicit conversion from mutable to immutable message:
        //
        //     MLModelScoreImmutable im = new MLModelScore{ ... } ;
        public static implicit operator MLModelScoreImmutable?(MLModelScore other) {
            if (other is null)
                return null;
            // The ModelScore getter in MLModelImmutable goes through this conversion, so its
            // result shares the MLModelScore held by the MLModel.
            return new MLModelScoreImmutable(other, clone: false);
        }

        // Equality comparison.
        public override bool Equals(object other) => other is MLModelScoreImmutable && Equals((MLModelScoreImmutable) other);

        // Equality comparison.
        public bool Equals(MLModelScoreImmutable other) => _impl.Equals(other._impl);

        // Equality comparison, treating null as unequal.
        public bool Equals(MLModelScoreImmutable? other) {
            if (other is null)
                return false;
            return _impl.Equals(other.Value._impl);
        }

        // Takes the hash code of the underlying message.
        public override int GetHashCode() => _impl.GetHashCode();

        // Returns the debug string from the underlying message.
        public override string ToString() {
            return _impl.ToString();
        }

        // Equality operator.
        public static bool operator==(MLModelScoreImmutable left, MLModelScoreImmutable right) => object.Equals(left, right);

        // Inequality operator.
        public static bool operator !=(MLModelScoreImmutable left, MLModelScoreImmutable right) => !(left == right);

        // Gets a read-only view of this field in its wrapped form.
        public uint NumTrained => _impl.NumTrained;

        // Gets a read-only view of this field in its wrapped form.
        public double WinPct => _impl.WinPct;

        // Gets a read-only view of this field in its wrapped form.
        public double LossPct => _impl.LossPct;

        // Gets a read-only view of this field in its wrapped form.
        public double CapturePct => _impl.CapturePct;

        // Creates an immutable copy of the message, each field may be explicitly specified and
        // otherwise is copied from the current instance.
        public MLModelScoreImmutable with(uint? num_trained = null, double? win_pct = null, double? loss_pct = null, double? capture_pct = null) {
            // Nullable parameters let 0 and 0.0 be set explicitly; only null keeps the current
            // value. No range is checked, so any double is accepted for the three rates.
            var dst = new MLModelScore();
            dst.NumTrained = num_trained ?? _impl.NumTrained;
            dst.WinPct = win_pct ?? _impl.WinPct;
            dst.LossPct = loss_pct ?? _impl.LossPct;
            dst.CapturePct = capture_pct ?? _impl.CapturePct;
            // The score message holds only scalars, so the result shares nothing with this
            // instance.
            return new MLModelScoreImmutable(dst, clone: false);
        }
    }
}

namespace briribex.api.ml {
    // An immutable struct wrapped protobuf message 'MLModel'.
    public readonly struct MLModelImmutable : IImmutableMessage {
        /// <summary>The internal mutable message reference.</summary>
        private readonly MLModel _impl;

        // The message descriptor.
        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return global::briribex.api.ml.MLModel.Descriptor; }
        }

        // `MessageDescriptor IImmutableMessage.Descriptor`.
        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get { return Descriptor; }
        }

        // Serialized size in bytes, calls `MLModel.CalculateSize`.
        public int CalculateSize() => _impl.CalculateSize();

        // Writes the message to specified `CodedOutputStream`, calls `MLModel.WriteTo`.
        public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

        // Creates an instance by copy construct from a mutable implementation.
        public MLModelImmutable(MLModel src) {
            // The clone is deep, so the sub-messages and the quantile map are copied too. Later
            // changes to `src` do not reach this wrapper.
            if (src == null)
                throw new System.NullReferenceException(nameof(MLModel));
            _impl = src.Clone();
        }

        // Creates an instance by either copy constructing `src` or by taking ownership of the
        // mutable message `src` because we're in `fromMutable` constructor (which is private).
        private MLModelImmutable(MLModel src, bool clone) {
            if (src == null)
                throw new System.NullReferenceException(nameof(MLModel));
            _impl = clone ? src.Clone() : src;
        }

        // Copy constructs a mutable protobuf message from this immutable instance.
        public MLModel CloneToMutable() => _impl.Clone();

        // Allows implicit conversion from mutable to immutable message:
        //
        //     MLModelImmutable im = new MLModel{ ... } ;
        public static implicit operator MLModelImmutable?(MLModel other) {
            if (other is null)
                return null;
            // The getters for nested message fields go through this conversion, including Model in
            // FoundationalMLModelImmutable and FineTunedMLModelImmutable. The wrapper they return
            // therefore shares the sub-message held by the outer message. Those getters throw
            // NullReferenceException naming the field when it is unset, so check the matching Has
            // property first. Because `?? throw` runs before the cast, the nullable is never empty
            // and `.Value` cannot throw InvalidOperationException.
            return new MLModelImmutable(other, clone: false);
        }

        // Equality comparison.
        public override bool Equals(object other) => other is MLModelImmutable && Equals((MLModelImmutable) other);

        // Equality comparison.
        public bool Equals(MLModelImmutable other) => _impl.Equals(other._impl);

        // Equality comparison, treating null as unequal.
        public bool Equals(MLModelImmutable? other) {
            if (other is null)
                return false;
            return _impl.Equals(other.Value._impl);
        }

        // Takes the hash code of the underlying message.
        public override int GetHashCode() => _impl.GetHashCode();

        // Returns the debug string from the underlying message.
        public override string ToString() {
            return _impl.ToString();
        }

        // Equality operator.
        public static bool operator==(MLModelImmutable left, MLModelImmutable right) => object.Equals(left, right);

        // Inequality operator.
        public static bool operator !=(MLModelImmutable left, MLModelImmutable right) => !(left == right);

        // Gets a read-only view of this field in its wrapped form.
        public string SecurityDesc => _impl.SecurityDesc;

        // Gets a read-only view of this field in its wrapped form.
        public MLModelFramework ModelFramework => _impl.ModelFramework;

        // Gets a read-only view of this field in its wrapped form.
        public MLModelType ModelType => _impl.ModelType;

        // Gets a read-only view of this field in its wrapped form.
        public string ModelName => _impl.ModelName;

        // Gets a read-only view of this field in its wrapped form.
        public MLStatsImmutable ModelBootstrap => ((MLStatsImmutable?)(_impl.ModelBootstrap ?? throw new System.NullReferenceException(nameof(ModelBootstrap)))).Value;

        // Gets whether the message field is set.
        public bool HasModelBootstrap => _impl.ModelBootstrap != null;

        // Gets a read-only view of this field in its wrapped form.
        public pb::ByteString ModelData => _impl.ModelData;

        // Gets a read-only view of this field in its wrapped form.
        public scg::IReadOnlyDictionary<uint, string> QuantileModelData => _impl.QuantileModelData;

        // Gets a read-only view of this field in its wrapped form.
        public string DataFilename => _impl.DataFilename;

        // Gets a read-only view of this field in its wrapped form.
        public MLModelParametersImmutable ModelParams => ((MLModelParametersImmutable?)(_impl.ModelParams ?? throw new System.NullReferenceException(nameof(ModelParams)))).Value;

        // Gets whether the message field is set.
        public bool HasModelParams => _impl.ModelParams != null;

        // Gets a read-only view of this field in its wrapped form.
        public MLModelScoreImmutable ModelScore => ((MLModelScoreImmutable?)(_impl.ModelScore ?? throw new System.NullReferenceException(nameof(ModelScore)))).Value;

        // Gets whether the message field is set.
        public bool HasModelScore => _impl.ModelScore != null;

        // Creates an immutable copy of the message, each field may be explicitly specified and
        // otherwise is copied from the current instance.
        public MLModelImmutable with(string security_desc = null, MLModelFramework? model_framework = null, MLModelType? model_type = null, string model_name = null, MLStats model_bootstrap = null, pb::ByteString model_data = null, scg::IReadOnlyDictionary<uint, string> quantile_model_data = null, scg::IDictionary<uint, string> quantile_model_data_mut = null, string data_filename = null, MLModelParameters model_params = null, MLModelScore model_score = null) {
            // Builds a fresh message that nothing else references, so the result can own it
            // without a clone. The sub-messages below are copied by reference, not cloned, so the
            // result shares its ModelBootstrap, ModelParams and ModelScore instances with this
            // wrapper or with the caller's arguments.
            var dst = new MLModel();
            // For each string field, only null keeps the current value; pass "" to set an empty
            // string.
            dst.SecurityDesc = security_desc ?? _impl.SecurityDesc;
            // The enum parameters are nullable so that the zero value can still be set explicitly;
            // only null keeps the current value.
            dst.ModelFramework = model_framework ?? _impl.ModelFramework;
            dst.ModelType = model_type ?? _impl.ModelType;
            dst.ModelName = model_name ?? _impl.ModelName;
            // A null argument keeps the current sub-message, so a set message field cannot be
            // cleared through `with`. To unset it, take CloneToMutable, change that copy, and wrap
            // it again.
            dst.ModelBootstrap = model_bootstrap ?? _impl.ModelBootstrap;
            // ByteString is immutable, so sharing it between the old and new message does not let
            // one change the other.
            dst.ModelData = model_data ?? _impl.ModelData;
            // The read-only map wins over the mutable one, and the current entries are copied only
            // when both are null. An empty dictionary gives an empty map; it does not keep the old
            // entries.
            if (quantile_model_data != null)
                foreach (var x in quantile_model_data)
                    dst.QuantileModelData.Add(x.Key, x.Value);
            else if (quantile_model_data_mut != null)
                dst.QuantileModelData.Add(quantile_model_data_mut);
            else
                dst.QuantileModelData.Add(_impl.QuantileModelData);
            dst.DataFilename = data_filename ?? _impl.DataFilename;
            dst.ModelParams = model_params ?? _impl.ModelParams;
            dst.ModelScore = model_score ?? _impl.ModelScore;
            return new MLModelImmutable(dst, clone: false);
        }
    }
}

namespace briribex.api.ml {
    // An immutable struct wrapped protobuf message 'FoundationalMLModel'.
    public readonly struct FoundationalMLModelImmutable : IImmutableMessage {
        /// <summary>The internal mutable message reference.</summary>
        private readonly FoundationalMLModel _impl;

        // The message descriptor.
        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return global::briribex.api.ml.FoundationalMLModel.Descriptor; }
        }

        // `MessageDescriptor IImmutableMessage.Descriptor`.
        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get { return Descriptor; }
        }

        // Serialized size in bytes, calls `FoundationalMLModel.CalculateSize`.
        public int CalculateSize() => _impl.CalculateSize();

        // Writes the message to specified `CodedOutputStream`, calls `FoundationalMLModel.WriteTo`.
        public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

        // Creates an instance by copy construct from a mutable implementation.
        public FoundationalMLModelImmutable(FoundationalMLModel src) {
            if (src == null)
                throw new System.NullReferenceException(nameof(FoundationalMLModel));
            _impl = src.Clone();
        }

        // Creates an instance by either copy constructing `src` or by taking ownership of the
        // mutable message `src` because we're in `fromMutable` constructor (which is private).
        private FoundationalMLModelImmutable(FoundationalMLModel src, bool clone) {
            if (src == null)
                throw new System.NullReferenceException(nameof(FoundationalMLModel));
            _impl = clone ? src.Clone() : src;
        }

        // Copy constructs a mutable protobuf message from this immutable instance.
        public FoundationalMLModel CloneToMutable() => _impl.Clone();

        // Allows implicit conversion from mutable to immutable message:
        //
        //     FoundationalMLModelImmutable im = new FoundationalMLModel{ ... } ;
        public static implicit operator FoundationalMLModelImmutable?(FoundationalMLModel other) {
            if (other is null)
                return null;
            // No clone is made, so the nested MLModel stays the caller's instance. Changing it
            // after conversion shows through both this wrapper and any MLModelImmutable taken from
            // Model.
            return new FoundationalMLModelImmutable(other, clone: false);
        }

        // Equality comparison.
        public override bool Equals(object other) => other is FoundationalMLModelImmutable && Equals((FoundationalMLModelImmutable) other);

        // Equality comparison.
        public bool Equals(FoundationalMLModelImmutable other) => _impl.Equals(other._impl);

        // Equality comparison, treating null as unequal.
        public bool Equals(FoundationalMLModelImmutable? other) {
            if (other is null)
                return false;
            return _impl.Equals(other.Value._impl);
        }

        // Takes the hash code of the underlying message.
        public override int GetHashCode() => _impl.GetHashCode();

        // Returns the debug string from the underlying message.
        public override string ToString() {
            return _impl.ToString();
        }

        // Equality operator.
        public static bool operator==(FoundationalMLModelImmutable left, FoundationalMLModelImmutable right) => object.Equals(left, right);

        // Inequality operator.
        public static bool operator !=(FoundationalMLModelImmutable left, FoundationalMLModelImmutable right) => !(left == right);

        // Gets a read-only view of this field in its wrapped form.
        public string StreamingKeySecurityDescAndName => _impl.StreamingKeySecurityDescAndName;

        // Gets a read-only view of this field in its wrapped form.
        public MLModelImmutable Model => ((MLModelImmutable?)(_impl.Model ?? throw new System.NullReferenceException(nameof(Model)))).Value;

        // Gets whether the message field is set.
        public bool HasModel => _impl.Model != null;

        // Creates an immutable copy of the message, each field may be explicitly specified and
        // otherwise is copied from the current instance.
        public FoundationalMLModelImmutable with(string streaming_key_security_desc_and_name = null, MLModel model = null) {
            // Model is taken by reference, not cloned. A null argument keeps the current Model, so
            // an unset Model stays unset and a set one cannot be removed here.
            var dst = new FoundationalMLModel();
            dst.StreamingKeySecurityDescAndName = streaming_key_security_desc_and_name ?? _impl.StreamingKeySecurityDescAndName;
            dst.Model = model ?? _impl.Model;
            return new FoundationalMLModelImmutable(dst, clone: false);
        }
    }
}

namespace briribex.api.ml {
    // An immutable struct wrapped protobuf message 'FineTunedMLModel'.
    public readonly struct FineTunedMLModelImmutable : IImmutableMessage {
        /// <summary>The internal mutable message reference.</summary>
        private readonly FineTunedMLModel _impl;

        // The message descriptor.
        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return global::briribex.api.ml.FineTunedMLModel.Descriptor; }
        }

        // `MessageDescriptor IImmutableMessage.Descriptor`.
        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get { return Descriptor; }
        }

        // Serialized size in bytes, calls `FineTunedMLModel.CalculateSize`.
        public int CalculateSize() => _impl.CalculateSize();

        // Writes the message to specified `CodedOutputStream`, calls `FineTunedMLModel.WriteTo`.
        public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

        // Creates an instance by copy construct from a mutable implementation.
        public FineTunedMLModelImmutable(FineTunedMLModel src) {
            if (src == null)
                throw new System.NullReferenceException(nameof(FineTunedMLModel));
            _impl = src.Clone();
        }

        // Creates an instance by either copy constructing `src` or by taking ownership of the
        // mutable message `src` because we're in `fromMutable` constructor (which is private).
        private FineTunedMLModelImmutable(FineTunedMLModel src, bool clone) {
            if (src == null)
                throw new System.NullReferenceException(nameof(FineTunedMLModel));
            _impl = clone ? src.Clone() : src;
        }

        // Copy constructs a mutable protobuf message from this immutable instance.
        public FineTunedMLModel CloneToMutable() => _impl.Clone();

        // Allows implicit conversion from mutable to immutable message:
        //
        //     FineTunedMLModelImmutable im = new FineTunedMLModel{ ... } ;
        public static implicit operator FineTunedMLModelImmutable?(FineTunedMLModel other) {
            if (other is null)
                return null;
            // As in FoundationalMLModelImmutable, the wrapper shares `other` and its nested
            // MLModel.
            return new FineTunedMLModelImmutable(other, clone: false);
        }

        // Equality comparison.
        public override bool Equals(object other) => other is FineTunedMLModelImmutable && Equals((FineTunedMLModelImmutable) other);

        // Equality comparison.
        public bool Equals(FineTunedMLModelImmutable other) => _impl.Equals(other._impl);

        // Equality comparison, treating null as unequal.
        public bool Equals(FineTunedMLModelImmutable? other) {
            if (other is null)
                return false;
            return _impl.Equals(other.Value._impl);
        }

        // Takes the hash code of the underlying message.
        public override int GetHashCode() => _impl.GetHashCode();

        // Returns the debug string from the underlying message.
        public override string ToString() {
            return _impl.ToString();
        }

        // Equality operator.
        public static bool operator==(FineTunedMLModelImmutable left, FineTunedMLModelImmutable right) => object.Equals(left, right);

        // Inequality operator.
        public static bool operator !=(FineTunedMLModelImmutable left, FineTunedMLModelImmutable right) => !(left == right);

        // Gets a read-only view of this field in its wrapped form.
        public string StreamingKeySecurityDescAndName => _impl.StreamingKeySecurityDescAndName;

        // Gets a read-only view of this field in its wrapped form.
        public MLModelImmutable Model => ((MLModelImmutable?)(_impl.Model ?? throw new System.NullReferenceException(nameof(Model)))).Value;

        // Gets whether the message field is set.
        public bool HasModel => _impl.Model != null;

        // Creates an immutable copy of the message, each field may be explicitly specified and
        // otherwise is copied from the current instance.
        public FineTunedMLModelImmutable with(string streaming_key_security_desc_and_name = null, MLModel model = null) {
            // As in FoundationalMLModelImmutable, Model is shared by reference, and a null
            // argument keeps the current Model.
            var dst = new FineTunedMLModel();
            dst.StreamingKeySecurityDescAndName = streaming_key_security_desc_and_name ?? _impl.StreamingKeySecurityDescAndName;
            dst.Model = model ?? _impl.Model;
            return new FineTunedMLModelImmutable(dst, clone: false);
        }
    }
}

namespace briribex.api.ml {
    // An immutable struct wrapped protobuf message 'FoundationalMLData'.
    public readonly struct FoundationalMLDataImmutable : IImmutableMessage {
        /// <summary>The internal mutable message reference.</summary>
        private readonly FoundationalMLData _impl;

        // The message descriptor.
        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return global::briribex.api.ml.FoundationalMLData.Descriptor; }
        }

        // `MessageDescriptor IImmutableMessage.Descriptor`.
        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get { return Descriptor; }
        }

        // Serialized size in bytes, calls `FoundationalMLData.CalculateSize`.
        public int CalculateSize() => _impl.CalculateSize();

        // Writes the message to specified `CodedOutputStream`, calls
        // `FoundationalMLData.WriteTo`.
        public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

        // Creates an instance by copy construct from a mutable implementation.
        public FoundationalMLDataImmutable(FoundationalMLData src) {
            if (src == null)
                throw new System.NullReferenceException(nameof(FoundationalMLData));
            // The clone copies the DataFilenames list, so later additions to `src` do not show up
            // here.
            _impl = src.Clone();
        }

        // Creates an instance by either copy constructing `src` or by taking ownership of the
        // mutable message `src` because we're in `fromMutable` constructor (which is private).
        private FoundationalMLDataImmutable(FoundationalMLData src, bool clone) {
            if (src == null)
                throw new System.NullReferenceException(nameof(FoundationalMLData));
            _impl = clone ? src.Clone() : src;
        }

        // Copy constructs a mutable protobuf message from this immutable instance.
        public FoundationalMLData CloneToMutable() => _impl.Clone();

        // Allows implicit conversion from mutable to immutable message:
        //
        //     FoundationalMLDataImmutable im = new FoundationalMLData{ ... } ;
        public static implicit operator FoundationalMLDataImmutable?(FoundationalMLData other) {
            if (other is null)
                return null;
            // The wrapper shares `other`, including its DataFilenames list. Changes to that list
            // after conversion show through DataFilenames.
            return new FoundationalMLDataImmutable(other, clone: false);
        }

        // Equality comparison.
        public override bool Equals(object other) => other is FoundationalMLDataImmutable && Equals((FoundationalMLDataImmutable) other);

        // Equality comparison.
        public bool Equals(FoundationalMLDataImmutable other) => _impl.Equals(other._impl);

        // Equality comparison, treating null as unequal.
        public bool Equals(FoundationalMLDataImmutable? other) {
            if (other is null)
                return false;
            return _impl.Equals(other.Value._impl);
        }

        // Takes the hash code of the underlying message.
        public override int GetHashCode() => _impl.GetHashCode();

        // Returns the debug string from the underlying message.
        public override string ToString() {
            return _impl.ToString();
        }

        // Equality operator.
        public static bool operator==(FoundationalMLDataImmutable left, FoundationalMLDataImmutable right) => object.Equals(left, right);

        // Inequality operator.
        public static bool operator !=(FoundationalMLDataImmutable left, FoundationalMLDataImmutable right) => !(left == right);

        // Gets a read-only view of this field in its wrapped form.
        public string StreamingKeyProduct => _impl.StreamingKeyProduct;

        // Gets a read-only view of this field in its wrapped form.
        public scg::IEnumerable<string> DataFilenames => _impl.DataFilenames.Select(t => t);

        // Creates an immutable copy of the message, each field may be explicitly specified and
        // otherwise is copied from the current instance.
        public FoundationalMLDataImmutable with(string streaming_key_product = null, scg::IEnumerable<string> data_filenames = null) {
            // The result owns dst and its list. Strings are immutable, so sharing them with this
            // instance has no effect on either.
            var dst = new FoundationalMLData();
            // Only null keeps the current StreamingKeyProduct; "" sets an empty one.
            dst.StreamingKeyProduct = streaming_key_product ?? _impl.StreamingKeyProduct;
            // AddRange copies the names into the fresh list. An empty sequence gives an empty
            // list; only null keeps the current file names.
            dst.DataFilenames.AddRange(data_filenames ?? _impl.DataFilenames);
            return new FoundationalMLDataImmutable(dst, clone: false);
        }
    }
}
