/*
 * Wraps a protobuf UDSResponse in a read-only struct that exposes Success, ExchangeSecurityId,
 * ErrorMsg and an optional Security sub-message. Public construction and CloneToMutable copy the
 * message, while the implicit conversion and with wrap an instance directly. Equality, hashing,
 * size, serialization and text all come from the wrapped message, and with rebuilds a new response
 * from given or current values.
 */
using System;

namespace briribex.api.orderman {
    public readonly struct UDSResponseImmutable : IImmutableMessage {

        private readonly UDSResponse _impl;

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => UDSResponse.Descriptor;

        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => UDSResponse.Descriptor;

        public int CalculateSize() => _impl.CalculateSize();

        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

        /// <summary>
        /// A null response throws NullReferenceException here rather than producing an empty view.
        /// </summary>
        public UDSResponseImmutable(UDSResponse src) {
            if (src == null) {
                throw new global::System.NullReferenceException(nameof(UDSResponse));
            }
            _impl = src.Clone();
        }

        private UDSResponseImmutable(UDSResponse src, bool clone) {
            if (src == null) {
                throw new global::System.NullReferenceException(nameof(UDSResponse));
            }
            _impl = clone ? src.Clone() : src;
        }

        public UDSResponse CloneToMutable() => _impl.Clone();

        public static implicit operator UDSResponseImmutable?(UDSResponse? other) =>
            other == null ? (UDSResponseImmutable?)null : new UDSResponseImmutable(other, clone: false);

        public override bool Equals(object? other) =>
            other is UDSResponseImmutable && Equals((UDSResponseImmutable)other);

        public bool Equals(UDSResponseImmutable other) =>
            _impl.Equals(other._impl);

        public bool Equals(UDSResponseImmutable? other) {
            if (other == null) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => _impl.GetHashCode();

        public override string ToString() => _impl.ToString();

        public static bool operator ==(UDSResponseImmutable left, UDSResponseImmutable right) => object.Equals(left, right);

        public static bool operator !=(UDSResponseImmutable left, UDSResponseImmutable right) => !(left == right);

        public bool Success => _impl.Success;

        /// <summary>
        /// Security is optional: when unset this throws, so test HasSecurity first; when set, the
        /// nested message is cast to SecurityImmutable.
        /// </summary>
        public SecurityImmutable Security => _impl.Security == null ? throw new NullReferenceException(nameof(Security)) : (SecurityImmutable)_impl.Security;

        public bool HasSecurity => _impl.Security != null;

        public uint ExchangeSecurityId => _impl.ExchangeSecurityId;

        public string ErrorMsg => _impl.ErrorMsg;

        /// <summary>
        /// Null arguments keep current values, so a bool can still be set to false explicitly:
        /// with(success: false) copies Security, ExchangeSecurityId and ErrorMsg and turns off only
        /// Success.
        /// </summary>
        public UDSResponseImmutable with(
                bool? success = null,
                Security? security = null,
                uint? exchange_security_id = null,
                string error_msg = null) {
            var msg = new UDSResponse();
            msg.Success = success ?? _impl.Success;
            // A supplied Security replaces the whole sub-message, and with offers no way to unset
            // it, since null keeps the current one.
            msg.Security = security ?? _impl.Security;
            msg.ExchangeSecurityId = exchange_security_id ?? _impl.ExchangeSecurityId;
            msg.ErrorMsg = error_msg ?? _impl.ErrorMsg;
            return new UDSResponseImmutable(msg, clone: false);
        }
    }
}
