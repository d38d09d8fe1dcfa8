/*
 * Wraps a ShoutResponse in a read-only struct, copying the source whenever it comes from outside,
 * through the public constructor or the implicit conversion. MSG, serialization, equality, hashing
 * and text forward to that copy, and with rebuilds a new message for each change.
 */
using System.Collections.Immutable;

namespace briribex.api.test
{
    #region message ShoutResponse

    public readonly struct ShoutResponseImmutable : IImmutableMessage
    {
        readonly ShoutResponse _impl;
    
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => ShoutResponse.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => ShoutResponse.Descriptor;
    
        /// <summary>
        /// Forwarding here keeps the wrapper's encoded form identical to the wrapped ShoutResponse.
        /// </summary>
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);
    
        public ShoutResponseImmutable(ShoutResponse src)
        {
            if(src == null) { throw new System.NullReferenceException("ShoutResponse"); }
            _impl = src.Clone();
        }
    
        private ShoutResponseImmutable(ShoutResponse src, bool clone)
        {
            if(src == null) { throw new System.NullReferenceException("ShoutResponse"); }
            // The conversion passes true, and with passes false for the message it has just built.
            _impl = clone ? src.Clone() : src;
        }
    
        public ShoutResponse CloneToMutable() => _impl.Clone();
    
        public static implicit operator ShoutResponseImmutable?(ShoutResponse other) =>
                other == null ? (ShoutResponseImmutable?) null
                        : new ShoutResponseImmutable(other, true);
    
        public override bool Equals(object other) => other is ShoutResponseImmutable && Equals((ShoutResponseImmutable)other);
        public bool Equals(ShoutResponseImmutable other) => _impl.Equals(other._impl);
        public bool Equals(ShoutResponseImmutable? other) => 
            !other.HasValue ? false : _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
    
        /// <summary>
        /// Goes through object.Equals, which boxes both values and lands in the Equals(object)
        /// override.
        /// </summary>
        public static bool operator == (ShoutResponseImmutable left, ShoutResponseImmutable right) 
                => object.Equals(left, right);
        public static bool operator != (ShoutResponseImmutable left, ShoutResponseImmutable right) 
                => !(left == right);
    
        public string MSG => _impl.MSG;
    
        /// <summary>
        /// The parameter MSG hides the property, so MSG inside refers to the argument, and the
        /// current value is read through _impl.MSG.
        /// </summary>
        public ShoutResponseImmutable with(string MSG = default(string))
        {
            var clone = new ShoutResponse();
            clone.MSG = MSG ?? _impl.MSG;
        
            return new ShoutResponseImmutable(clone, false);
        }
    }
    #endregion
}
