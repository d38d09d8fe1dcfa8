/*
 * Read-only struct wrappers around four generated protobuf messages for order updates, cancels,
 * detaches and signals. The public constructors clone their input, so later edits to the caller's
 * message do not show through. The implicit conversions and the `with` builders wrap a message
 * without copying it. Getters forward to the wrapped message. Size, serialization, equality,
 * hashing and text all come from that message, so a wrapper writes and compares exactly as the
 * message it holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using Google.Protobuf.WellKnownTypes;
namespace briribex.api.orderman {

    /// <summary>
    /// Holds one Update and exposes its fields read-only; `with` is the only way to get a changed
    /// value.
    /// </summary>
    public readonly struct UpdateImmutable : IImmutableMessage {
        /// <summary>
        /// Set once by a constructor and never reassigned; every member reads through it.
        /// </summary>
        readonly Update _impl;
        public static MessageDescriptor Descriptor => Update.Descriptor;
        MessageDescriptor IImmutableMessage.Descriptor => Update.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);
        /// <summary>
        /// Clones so the caller can keep mutating `src` without affecting this wrapper.
        /// </summary>
        public UpdateImmutable(Update src) {
            if (src == null) throw new NullReferenceException("Update");
            _impl = src.Clone();
        }
        /// <summary>
        /// Private path used when the message is already owned by nobody else, so the clone can be
        /// skipped.
        /// </summary>
        UpdateImmutable(Update src, bool clone) {
            if (src == null) throw new NullReferenceException("Update");
            _impl = clone ? src.Clone() : src;
        }
        public Update CloneToMutable() => _impl.Clone();
        /// <summary>
        /// Wraps without copying, so later changes to `other` are visible through the result; a
        /// null message maps to a null nullable rather than throwing.
        /// </summary>
        [Pure]
        public static implicit operator UpdateImmutable?(Update other) {
            if (other == null) return null;
            return new UpdateImmutable(other, clone: false);
        }
        /// <summary>
        /// Only a boxed UpdateImmutable matches; any other object, including null, gives false.
        /// </summary>
        public override bool Equals(object other) => other is UpdateImmutable && Equals((UpdateImmutable)other);
        public bool Equals(UpdateImmutable other) {
            return _impl.Equals(other._impl);
        }
        /// <summary>
        /// A null nullable is never equal to a value, so this returns false instead of throwing.
        /// </summary>
        public bool Equals(UpdateImmutable? other) {
            if (other == null) return false;
            return _impl.Equals(other.Value._impl);
        }
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        /// <summary>
        /// object.Equals boxes both sides and reaches the Equals(object) override, so this compares
        /// the wrapped messages field by field.
        /// </summary>
        public static bool operator ==(UpdateImmutable left, UpdateImmutable right) => object.Equals(left, right);
        [Pure]
        public static bool operator !=(UpdateImmutable left, UpdateImmutable right) => !(left == right);
        [Pure]
        public double Price => _impl.Price;
        [Pure]
        public long Quantity => _impl.Quantity;
        [Pure]
        public uint OrderKey => _impl.OrderKey;
        [Pure]
        public ManualOrderIndicator ManualOrderIndicator => _impl.ManualOrderIndicator;
        [Pure]
        public string Algo => _impl.Algo;
        [Pure]
        public bool NoPriceUpdate => _impl.NoPriceUpdate;
        [Pure]
        public IReadOnlyDictionary<string, string> AdditionalParameters => _impl.AdditionalParameters;
        /// <summary>
        /// Each null argument keeps the current value, e.g. on price 10.5 and quantity 3,
        /// with(quantity: 5) gives price 10.5 and quantity 5. Since null means "keep", Algo cannot
        /// be cleared through this method.
        /// </summary>
        public UpdateImmutable with(double? price = null, long? quantity = null, uint? order_key = null, ManualOrderIndicator? manual_order_indicator = null, string algo = null, bool? no_price_update = null, IReadOnlyDictionary<string, string> additional_parameters = null, IDictionary<string, string> additional_parameters_mut = null) {
            var result = new Update();
            result.Price = price ?? _impl.Price;
            result.Quantity = quantity ?? _impl.Quantity;
            result.OrderKey = order_key ?? _impl.OrderKey;
            result.ManualOrderIndicator = manual_order_indicator ?? _impl.ManualOrderIndicator;
            result.Algo = algo ?? _impl.Algo;
            result.NoPriceUpdate = no_price_update ?? _impl.NoPriceUpdate;
            // The map is rebuilt, not merged: a supplied dictionary replaces all entries, and an
            // empty one clears them. additional_parameters wins over additional_parameters_mut
            // when both are given.
            if (additional_parameters != null) {
                foreach (var kv in additional_parameters) result.AdditionalParameters.Add(kv.Key, kv.Value);
            }
            else if (additional_parameters_mut != null) {
                result.AdditionalParameters.Add(additional_parameters_mut);
            }
            else result.AdditionalParameters.Add(_impl.AdditionalParameters);
            // `result` is freshly built and referenced nowhere else, so it is wrapped without a
            // second clone.
            return new UpdateImmutable(result, clone: false);
        }
    }
/// <summary>
/// Same wrapping pattern for Cancel, plus an optional nested overrides message.
/// </summary>
public readonly struct CancelImmutable : IImmutableMessage {
        readonly Cancel _impl;
        public static MessageDescriptor Descriptor => Cancel.Descriptor;
        MessageDescriptor IImmutableMessage.Descriptor => Cancel.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);
        public CancelImmutable(Cancel src) {
            if (src == null) throw new NullReferenceException("Cancel");
            _impl = src.Clone();
        }
        CancelImmutable(Cancel src, bool clone) {
            if (src == null) throw new NullReferenceException("Cancel");
            _impl = clone ? src.Clone() : src;
        }
        public Cancel CloneToMutable() => _impl.Clone();
        [Pure]
        public static implicit operator CancelImmutable?(Cancel other) {
            if (other == null) return null;
            return new CancelImmutable(other, clone: false);
        }
        public override bool Equals(object other) => other is CancelImmutable && Equals((CancelImmutable)other);
        public bool Equals(CancelImmutable other) {
            return _impl.Equals(other._impl);
        }
        public bool Equals(CancelImmutable? other) {
            if (other == null) return false;
            return _impl.Equals(other.Value._impl);
        }
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator ==(CancelImmutable left, CancelImmutable right) => object.Equals(left, right);
        [Pure]
        public static bool operator !=(CancelImmutable left, CancelImmutable right) => !(left == right);
        [Pure]
        public uint OrderKey => _impl.OrderKey;
        /// <summary>
        /// Throws when no overrides are set, so check HasParamOverrides first. The nested message
        /// goes through the no-copy implicit conversion, so the returned wrapper shares it with
        /// this Cancel.
        /// </summary>
        [Pure]
        public OrderParameterOverridesImmutable ParamOverrides {
            get {
                if (_impl.ParamOverrides == null) throw new NullReferenceException("ParamOverrides");
                OrderParameterOverridesImmutable? overrides = _impl.ParamOverrides;
                return overrides.Value;
            }
        }
        [Pure]
        public bool HasParamOverrides => _impl.ParamOverrides != null;
        [Pure]
        public bool Forced => _impl.Forced;
        /// <summary>
        /// Null arguments keep current values, so existing overrides cannot be removed through this
        /// method.
        /// </summary>
        public CancelImmutable with(uint? order_key = null, OrderParameterOverrides param_overrides = null, bool? forced = null) {
            var result = new Cancel();
            result.OrderKey = order_key ?? _impl.OrderKey;
            // No Clone is made here, so the new Cancel holds the same overrides object as
            // `param_overrides` or as this wrapper's message.
            result.ParamOverrides = param_overrides ?? _impl.ParamOverrides;
            result.Forced = forced ?? _impl.Forced;
            return new CancelImmutable(result, clone: false);
        }
    }
/// <summary>
/// Same wrapping pattern for Detach, which carries only an order key.
/// </summary>
public readonly struct DetachImmutable : IImmutableMessage {
        readonly Detach _impl;
        public static MessageDescriptor Descriptor => Detach.Descriptor;
        MessageDescriptor IImmutableMessage.Descriptor => Detach.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);
        public DetachImmutable(Detach src) {
            if (src == null) throw new NullReferenceException("Detach");
            _impl = src.Clone();
        }
        DetachImmutable(Detach src, bool clone) {
            if (src == null) throw new NullReferenceException("Detach");
            _impl = clone ? src.Clone() : src;
        }
        public Detach CloneToMutable() => _impl.Clone();
        [Pure]
        public static implicit operator DetachImmutable?(Detach other) {
            if (other == null) return null;
            return new DetachImmutable(other, clone: false);
        }
        public override bool Equals(object other) => other is DetachImmutable && Equals((DetachImmutable)other);
        public bool Equals(DetachImmutable other) {
            return _impl.Equals(other._impl);
        }
        public bool Equals(DetachImmutable? other) {
            if (other == null) return false;
            return _impl.Equals(other.Value._impl);
        }
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator ==(DetachImmutable left, DetachImmutable right) => object.Equals(left, right);
        [Pure]
        public static bool operator !=(DetachImmutable left, DetachImmutable right) => !(left == right);
        [Pure]
        public uint OrderKey => _impl.OrderKey;
        /// <summary>
        /// Builds a new Detach; with no argument the result equals this one.
        /// </summary>
        public DetachImmutable with(uint? order_key = null) {
            var result = new Detach();
            result.OrderKey = order_key ?? _impl.OrderKey;
            return new DetachImmutable(result, clone: false);
        }
    }
/// <summary>
/// Same wrapping pattern for Signal, whose payload accessors sit beside PayloadCase to tell which
/// one is set.
/// </summary>
public readonly struct SignalImmutable : IImmutableMessage {
        readonly Signal _impl;
        public static MessageDescriptor Descriptor => Signal.Descriptor;
        MessageDescriptor IImmutableMessage.Descriptor => Signal.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);
        public SignalImmutable(Signal src) {
            if (src == null) throw new NullReferenceException("Signal");
            _impl = src.Clone();
        }
        SignalImmutable(Signal src, bool clone) {
            if (src == null) throw new NullReferenceException("Signal");
            _impl = clone ? src.Clone() : src;
        }
        public Signal CloneToMutable() => _impl.Clone();
        [Pure]
        public static implicit operator SignalImmutable?(Signal other) {
            if (other == null) return null;
            return new SignalImmutable(other, clone: false);
        }
        public override bool Equals(object other) => other is SignalImmutable && Equals((SignalImmutable)other);
        public bool Equals(SignalImmutable other) {
            return _impl.Equals(other._impl);
        }
        public bool Equals(SignalImmutable? other) {
            if (other == null) return false;
            return _impl.Equals(other.Value._impl);
        }
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator ==(SignalImmutable left, SignalImmutable right) => object.Equals(left, right);
        [Pure]
        public static bool operator !=(SignalImmutable left, SignalImmutable right) => !(left == right);
        [Pure]
        public Signal.Types.SignalType Type => _impl.Type;
        [Pure]
        public double AsDouble => _impl.AsDouble;
        [Pure]
        public string AsString => _impl.AsString;
        [Pure]
        public bool AsBool => _impl.AsBool;
        /// <summary>
        /// Throws when unset, so check HasAsDuration first. No Clone is made, so callers get the
        /// wrapped message's own Duration object.
        /// </summary>
        [Pure]
        public Duration AsDuration {
            get {
                if (_impl.AsDuration == null) throw new NullReferenceException("AsDuration");
                return _impl.AsDuration;
            }
        }
        [Pure]
        public bool HasAsDuration => _impl.AsDuration != null;
        /// <summary>
        /// Throws when unset, so check HasAsTimestamp first. Like AsDuration, it hands out the
        /// nested object uncloned.
        /// </summary>
        [Pure]
        public Timestamp AsTimestamp {
            get {
                if (_impl.AsTimestamp == null) throw new NullReferenceException("AsTimestamp");
                return _impl.AsTimestamp;
            }
        }
        [Pure]
        public bool HasAsTimestamp => _impl.AsTimestamp != null;
        [Pure]
        public Signal.PayloadOneofCase PayloadCase => _impl.PayloadCase;
        /// <summary>
        /// Only non-null arguments are applied, in the order written below. If several of them
        /// belong to the same oneof, the one assigned last is what remains.
        /// </summary>
        public SignalImmutable with(Signal.Types.SignalType? type = null, double? as_double = null, string as_string = null, bool? as_bool = null, Duration as_duration = null, Timestamp as_timestamp = null) {
            // Starts from a clone, not a new Signal, so every field not passed keeps its current
            // value and the current payload stays in place.
            var result = _impl.Clone();
            if (type != null) result.Type = type.Value;
            if (as_double != null) result.AsDouble = as_double.Value;
            if (as_string != null) result.AsString = as_string;
            if (as_bool != null) result.AsBool = as_bool.Value;
            if (as_duration != null) result.AsDuration = as_duration;
            if (as_timestamp != null) result.AsTimestamp = as_timestamp;
            // The clone is private to this call, so wrapping it without copying leaves the
            // original untouched.
            return new SignalImmutable(result, clone: false);
        }
    }
}
