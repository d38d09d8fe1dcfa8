/*
 * Read-only struct around an EquityContract message that forwards size, serialization, equality,
 * hashing and text form to the wrapped message. It exposes no field getters, and its `with` takes
 * no arguments.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;
namespace briribex.api {
    public readonly struct EquityContractImmutable : IImmutableMessage {

#pragma warning disable 0169
        private readonly EquityContract _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get => EquityContract.Descriptor;
        }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get => EquityContract.Descriptor;
        }
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);
        /// <summary>
        /// Clones the source, so later edits to the caller's message do not show through. A null
        /// source throws NullReferenceException.
        /// </summary>
        public EquityContractImmutable(EquityContract src) {{
            if (src == null) throw new NullReferenceException("EquityContract");
            _impl = src.Clone();
        }}
        private EquityContractImmutable(EquityContract src, bool clone) {{
            if (src == null) throw new NullReferenceException("EquityContract");
            _impl = clone ? src.Clone() : src;
        }}
        public EquityContract CloneToMutable() => _impl.Clone();
        /// <summary>
        /// No clone here: the struct wraps the caller's own message.
        /// </summary>
        public static implicit operator EquityContractImmutable?(EquityContract other) =>
            other != null ? new EquityContractImmutable(other, false) : (EquityContractImmutable?)null;
        public override bool Equals(object other)
            => other is EquityContractImmutable && Equals((EquityContractImmutable)other);
        public bool Equals(EquityContractImmutable other) => _impl.Equals(other._impl);
        public bool Equals(EquityContractImmutable? other) {
            if (!other.HasValue) return false;
            return _impl.Equals(other.Value._impl);
        }
        /// <summary>
        /// Delegates to the message, so structs that compare equal also hash equal.
        /// </summary>
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() {
            return _impl.ToString();
        }
        public static bool operator ==(EquityContractImmutable left, EquityContractImmutable right) => Equals(left, right);
        public static bool operator !=(EquityContractImmutable left, EquityContractImmutable right) => !(left == right);
        /// <summary>
        /// Returns a struct around a new, empty EquityContract. Nothing is carried over from the
        /// current message.
        /// </summary>
        public EquityContractImmutable with() => 
                new EquityContractImmutable(new EquityContract {
                }, false);
    }
}
