/*
 * Read-only struct around a VariableTickEntry message holding a bound and a tick value. Both
 * getters read through to the message, equality and hashing delegate to it, and `with` builds a
 * changed copy that goes to the private constructor without copying.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;
namespace briribex.api {
    public readonly struct VariableTickEntryImmutable : IImmutableMessage {

#pragma warning disable 0169
        private readonly VariableTickEntry _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get => VariableTickEntry.Descriptor;
        }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get => VariableTickEntry.Descriptor;
        }
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);
        /// <summary>
        /// Clones the source, so changing the caller's message afterwards leaves this struct
        /// unchanged.
        /// </summary>
        public VariableTickEntryImmutable(VariableTickEntry src) {{
            if (src == null) throw new NullReferenceException("VariableTickEntry");
            _impl = src.Clone();
        }}
        private VariableTickEntryImmutable(VariableTickEntry src, bool clone) {{
            if (src == null) throw new NullReferenceException("VariableTickEntry");
            _impl = clone ? src.Clone() : src;
        }}
        public VariableTickEntry CloneToMutable() => _impl.Clone();
        /// <summary>
        /// Shares the message with the caller instead of cloning it. Null gives a null nullable.
        /// </summary>
        public static implicit operator VariableTickEntryImmutable?(VariableTickEntry other) =>
            other != null ? new VariableTickEntryImmutable(other, false) : (VariableTickEntryImmutable?)null;
        public override bool Equals(object other)
            => other is VariableTickEntryImmutable && Equals((VariableTickEntryImmutable)other);
        public bool Equals(VariableTickEntryImmutable other) => _impl.Equals(other._impl);
        public bool Equals(VariableTickEntryImmutable? other) {
            if (!other.HasValue) return false;
            return _impl.Equals(other.Value._impl);
        }
        /// <summary>
        /// Hash follows the message, so equal entries land in the same hash bucket.
        /// </summary>
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() {
            return _impl.ToString();
        }
        /// <summary>
        /// Boxes both operands through object.Equals, then compares bound and tick through the
        /// message.
        /// </summary>
        public static bool operator ==(VariableTickEntryImmutable left, VariableTickEntryImmutable right) => Equals(left, right);
        public static bool operator !=(VariableTickEntryImmutable left, VariableTickEntryImmutable right) => !(left == right);
        public double Bound => (double)_impl.Bound;
        public double Tick => (double)_impl.Tick;
        /// <summary>
        /// A null argument keeps the current value. For example, with(tick: 0.5) on an entry with
        /// Bound 100 and Tick 0.25 gives Bound 100 and Tick 0.5.
        /// </summary>
        public VariableTickEntryImmutable with(double? bound = null, double? tick = null) => 
                new VariableTickEntryImmutable(new VariableTickEntry {
                    Bound = bound ?? _impl.Bound,
                    Tick = tick ?? _impl.Tick
                }, false);
    }
}
