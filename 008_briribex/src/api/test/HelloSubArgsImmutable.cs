/*
 * Holds a HelloSubArgs message behind a read-only struct. Reads, serialization and comparisons all
 * forward to the held message, and with returns a new wrapper around a newly built message instead
 * of changing this one.
 */
namespace briribex.api.test
{
    #region message HelloSubArgs

    public readonly struct HelloSubArgsImmutable : IImmutableMessage
    {
        /// <summary>
        /// The field is readonly, but the HelloSubArgs it points to is mutable. A default struct
        /// value leaves it null, and members that read it then throw.
        /// </summary>
        readonly HelloSubArgs _impl;
    
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => HelloSubArgs.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => HelloSubArgs.Descriptor;
    
        /// <summary>
        /// Forwarding size and writing means the wrapper serializes to the same bytes as the
        /// wrapped message.
        /// </summary>
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);
    
        public HelloSubArgsImmutable(HelloSubArgs src)
        {
            if(src == null) { throw new System.NullReferenceException("HelloSubArgs"); }
            _impl = src.Clone();
        }
    
        private HelloSubArgsImmutable(HelloSubArgs src, bool clone)
        {
            if(src == null) { throw new System.NullReferenceException("HelloSubArgs"); }
            _impl = clone ? src.Clone() : src;
        }
    
        public HelloSubArgs CloneToMutable() => _impl.Clone();
    
        /// <summary>
        /// Null converts to a null wrapper. A non-null message is wrapped as is, without cloning,
        /// so the wrapper and the caller share one instance.
        /// </summary>
        public static implicit operator HelloSubArgsImmutable?(HelloSubArgs other) =>
                other == null ? (HelloSubArgsImmutable?) null
                        : new HelloSubArgsImmutable(other, false);
    
        public override bool Equals(object other) => other is HelloSubArgsImmutable && Equals((HelloSubArgsImmutable)other);
        public bool Equals(HelloSubArgsImmutable other) => _impl.Equals(other._impl);
        public bool Equals(HelloSubArgsImmutable? other) => 
            !other.HasValue ? false : _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
    
        public static bool operator == (HelloSubArgsImmutable left, HelloSubArgsImmutable right) 
                => object.Equals(left, right);
        public static bool operator != (HelloSubArgsImmutable left, HelloSubArgsImmutable right) 
                => !(left == right);
    
        public string Name => _impl.Name;
    
        /// <summary>
        /// Builds a new HelloSubArgs rather than editing _impl, so the original wrapper keeps its
        /// Name.
        /// </summary>
        public HelloSubArgsImmutable with(string name = default(string))
        {
            var clone = new HelloSubArgs();
            clone.Name = name ?? _impl.Name;
        
            return new HelloSubArgsImmutable(clone, false);
        }
    }
    #endregion
}
