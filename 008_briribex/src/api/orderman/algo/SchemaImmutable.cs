/*
 * Wraps a protobuf schema message, which holds a single JSON schema string, in a read-only value
 * type. Size calculation, serialization, equality, hashing and text all forward to the wrapped
 * message. The public constructor clones its source, while the implicit conversion and with() keep
 * the message they receive without copying. with() is the only way to get a different value.
 */
namespace briribex.api.orderman.algo {
    public readonly struct SchemaImmutable : IImmutableMessage {
        private readonly Schema _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return Schema.Descriptor; } }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return Schema.Descriptor; } }
        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }
        public SchemaImmutable(Schema src) {
          if (src == null) { throw new global::System.NullReferenceException("Schema"); }
          _impl = src.Clone();
        }
        private SchemaImmutable(Schema src, bool clone) {
          if (src == null) { throw new global::System.NullReferenceException("Schema"); }
          _impl = clone ? src.Clone() : src;
        }
        public Schema CloneToMutable() { return _impl.Clone(); }
        /// <summary>
        /// No copy is taken, so the wrapper shares the caller's message; a null source yields a
        /// null nullable struct.
        /// </summary>
        public static implicit operator SchemaImmutable?(Schema other) { if (other == null) return null; return new SchemaImmutable(other, clone: false); }
        public override bool Equals(object other) { return other is SchemaImmutable && Equals((SchemaImmutable)other); }
        public bool Equals(SchemaImmutable other) { return _impl.Equals(other._impl); }
        public bool Equals(SchemaImmutable? other) { if (other == null) return false; return _impl.Equals(other.Value._impl); }
        public override int GetHashCode() { return _impl.GetHashCode(); }
        public override string ToString() { return _impl.ToString(); }
        /// <summary>
        /// Boxes both sides and compares the wrapped messages; a default instance, with a null
        /// _impl, throws here.
        /// </summary>
        public static bool operator == (SchemaImmutable left, SchemaImmutable right) { return global::System.Object.Equals(left, right); }
        public static bool operator != (SchemaImmutable left, SchemaImmutable right) { return !(left == right); }
        public string JsonSchema { get { return _impl.JsonSchema; } }
        /// <summary>
        /// A null argument keeps the current string, so with() returns a new instance holding the
        /// same JsonSchema, and the value cannot be set to null through this method.
        /// </summary>
        public SchemaImmutable with(string json_schema = null) {
            return new SchemaImmutable(new Schema {
                JsonSchema = json_schema ?? _impl.JsonSchema
            }, clone: false);
        }
    }
}
