/*
 * Wraps a mutable protobuf NoiseProcessStructure in a read-only struct that exposes its uint-keyed
 * map of NoiseProcess entries. Size, serialization, equality, hashing and text all delegate to the
 * wrapped message. The public constructor clones its input, but the implicit conversion and with()
 * hand over their message without cloning. Changes go through with(), which builds a fresh message
 * and returns a new wrapper, leaving the current one as it was.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Google.Protobuf.Collections;
using System;
using System.Collections.Generic;

namespace briribex.api.index {
        /// <summary>
        /// Track noise statistics
        /// </summary>
        public readonly partial struct NoiseProcessStructureImmutable: IImmutableMessage{
            /// <summary>
            /// Only state of the struct, set once in a constructor. On
            /// default(NoiseProcessStructureImmutable) it is null, so every member that reads it
            /// throws NullReferenceException.
            /// </summary>
            private readonly NoiseProcessStructure _impl;
            /// <summary>Get the message descriptor</summary>
            public static MessageDescriptor Descriptor {
                get { return global::briribex.api.index.NoiseProcessStructure.Descriptor; }
            }
            
            MessageDescriptor IImmutableMessage.Descriptor {
                get { return global::briribex.api.index.NoiseProcessStructure.Descriptor; }
            }
            public int CalculateSize() {
                return _impl.CalculateSize();
            }
            public void WriteTo(CodedOutputStream output) {
                _impl.WriteTo(output);
            }
            /// <summary>
            /// Stores a Clone() of src, so later edits to the caller's message do not reach this
            /// wrapper. A null src throws NullReferenceException, not ArgumentNullException.
            /// </summary>
            public NoiseProcessStructureImmutable(NoiseProcessStructure src) {
                ///<exception cref="NullReferenceException">source is null</exception>
                _impl = src?.Clone() ?? throw new System.NullReferenceException(nameof(NoiseProcessStructure));
            }
            /// <summary>
            /// Lets code inside the struct skip the clone when it already holds a message that
            /// nothing else references. The null check still applies.
            /// </summary>
            private NoiseProcessStructureImmutable(NoiseProcessStructure src, bool clone) {
                ///<exception cref="NullReferenceException">source is null</exception>
                _impl = src != null ? clone ? src.Clone() : src : throw new System.NullReferenceException(nameof(NoiseProcessStructure));
            }
            /// <summary>
            /// Create a deep clone of this object as a mutable object
            /// </summary>
            public  NoiseProcessStructure CloneToMutable() {
                return _impl.Clone();
            }
            /// <summary>
            /// Wraps without cloning (clone is false), so edits made to other after the conversion
            /// show through the wrapper. A null message converts to a null Nullable instead of
            /// throwing.
            /// </summary>
            public static implicit operator NoiseProcessStructureImmutable?(NoiseProcessStructure other) => other == null ? default(NoiseProcessStructureImmutable?) : new NoiseProcessStructureImmutable(other, false);
            public override bool Equals(object other) {
                return other is NoiseProcessStructureImmutable && Equals((NoiseProcessStructureImmutable)other);
            }
            /// <summary>Test equality against another instance</summary>
            public bool Equals(NoiseProcessStructureImmutable other) {
                return _impl.Equals(other._impl);
            }
            public bool Equals(NoiseProcessStructureImmutable? other) {
                return other == null ? false : _impl.Equals(other.Value._impl);
            }
            public override int GetHashCode() {
                return _impl.GetHashCode();
            }
            public override string ToString() {
                return _impl.ToString();
            }
            /// <summary>Equality comparison</summary>
            public static bool operator ==(NoiseProcessStructureImmutable left, NoiseProcessStructureImmutable right) {
                // object.Equals boxes both operands and reaches Equals(object), which unboxes and
                // compares the wrapped messages by value.
                return object.Equals(left, right);
            }
            /// <summary>Inequality comparison</summary>
            public static bool operator !=(NoiseProcessStructureImmutable left, NoiseProcessStructureImmutable right) {
                return !(left == right);
            }
    
            /// <summary>Field 1: noise</summary>
            public IReadOnlyDictionary<uint, global::briribex.api.index.NoiseProcess> Noise { get { return _impl.Noise; } }
    
            /// <summary>
            /// Builds the new map from noise if given, otherwise from noise_mut, otherwise from the
            /// current map, so noise wins when both are passed. An empty dictionary counts as
            /// given: with(noise: new Dictionary&lt;uint, NoiseProcess&gt;()) yields an empty map.
            /// Values are added as-is, not cloned.
            /// </summary>
            public global::briribex.api.index.NoiseProcessStructureImmutable with(
                IReadOnlyDictionary<uint, global::briribex.api.index.NoiseProcess> noise = null,
                IDictionary<uint, global::briribex.api.index.NoiseProcess> noise_mut = null
            ) {
                var newMessage = new NoiseProcessStructure();
                if (noise != null) {
                    foreach (var kvp in noise) {
                        newMessage.Noise.Add(kvp.Key, kvp.Value);
                    }
                } else if (noise_mut != null) {
                    newMessage.Noise.Add(noise_mut);
                } else {
                    // With neither argument, the current entries are copied into the new map, so
                    // the result equals this instance.
                    newMessage.Noise.Add(_impl.Noise);
                }
                // newMessage is a local that nothing else holds, so skipping the clone shares it
                // with no one.
                return new global::briribex.api.index.NoiseProcessStructureImmutable(newMessage, false);
            }
        } // end readonly struct NoiseProcessStructureImmutable
} // namespace briribex.api.index
