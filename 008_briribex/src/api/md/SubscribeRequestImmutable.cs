/*
 * Wraps a SubscribeRequest message in a read-only struct that exposes its fields as getters and
 * passes size, serialization, hashing, text and equality straight to the wrapped message. New
 * values come from the public constructor, the implicit conversion or the with method, and
 * CloneToMutable hands back an editable copy.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.md {
    public readonly struct SubscribeRequestImmutable : IImmutableMessage {
        private readonly SubscribeRequest _impl;
        public static pbr::MessageDescriptor Descriptor { get { return SubscribeRequest.Descriptor; } }
        pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return SubscribeRequest.Descriptor; } }
        public int CalculateSize() {
            return _impl.CalculateSize();
        }
        public void WriteTo(pb::CodedOutputStream output) {
            _impl.WriteTo(output);
        }
        /// <summary>
        /// Stores a clone, so later edits to src do not show through this value. A null src throws
        /// NullReferenceException naming the message type.
        /// </summary>
        public SubscribeRequestImmutable(SubscribeRequest src) {
            if (src == null) { throw new global::System.NullReferenceException("SubscribeRequest"); }
            _impl = src.Clone();
        }
        private SubscribeRequestImmutable(SubscribeRequest src, bool clone) {
            if (src == null) { throw new global::System.NullReferenceException("SubscribeRequest"); }
            _impl = clone ? src.Clone() : src;
        }
        /// <summary>
        /// Returns a fresh copy each call, so edits to the result never reach this wrapper.
        /// </summary>
        public SubscribeRequest CloneToMutable() {
            return _impl.Clone();
        }
        /// <summary>
        /// Converts null to a null wrapper; otherwise it wraps the same instance without cloning,
        /// so later edits to other are seen here.
        /// </summary>
        public static implicit operator SubscribeRequestImmutable?(SubscribeRequest other) {
            if (other == null) { return null; }
            return new SubscribeRequestImmutable(other, false);
        }
        public override bool Equals(object other) {
            return other is SubscribeRequestImmutable && Equals((SubscribeRequestImmutable)other);
        }
        public bool Equals(SubscribeRequestImmutable other) {
            return _impl.Equals(other._impl);
        }
        public bool Equals(SubscribeRequestImmutable? other) {
            if (other == null) { return false; }
            #pragma warning disable CS1718
            if (other == this) { return true; }
            #pragma warning restore CS1718
            return _impl.Equals(other.Value._impl);
        }
        public override int GetHashCode() {
            return _impl.GetHashCode();
        }
        public override string ToString() {
            #pragma warning disable CS1718
            if (this == null) { return null; }
            #pragma warning restore CS1718
            return _impl.ToString();
        }
        /// <summary>
        /// Object.Equals boxes both sides and reaches Equals(object), so equality is decided by the
        /// wrapped messages' field values.
        /// </summary>
        public static bool operator ==(SubscribeRequestImmutable left, SubscribeRequestImmutable right) {
            return global::System.Object.Equals(left, right);
        }
        public static bool operator !=(SubscribeRequestImmutable left, SubscribeRequestImmutable right) {
            return !(left == right);
        }
        public Venue Venue { get { return _impl.Venue; } }
        public string SecurityDesc { get { return _impl.SecurityDesc; } }
        /// <summary>
        /// Builds a new message from the arguments, keeping the current value for each one left
        /// null. For example, with(security_desc: "X") keeps Venue and changes only SecurityDesc.
        /// </summary>
        public SubscribeRequestImmutable @with(
              Venue? venue=null
            , string security_desc=null
        ) {
            var tmp = new SubscribeRequest();
            tmp.Venue = venue ?? this._impl.Venue;
            tmp.SecurityDesc = security_desc ?? this._impl.SecurityDesc;
            // Skips cloning because tmp was just created here and nothing else holds it.
            return new SubscribeRequestImmutable(tmp, false);
        }
    }
}
#endregion
