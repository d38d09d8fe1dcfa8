/*
 * Offers an immutable struct view of a ShoutRequest message. The public constructor and the
 * implicit conversion both store a private copy, and Msg and serialization read from it. The with
 * method returns a new wrapper, and equality compares the wrapped messages by value.
 */
using System.Collections.Immutable;

namespace briribex.api.test
{
    #region message ShoutRequest

    public readonly struct ShoutRequestImmutable : IImmutableMessage
    {
        readonly ShoutRequest _impl;
    
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => ShoutRequest.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => ShoutRequest.Descriptor;
    
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);
    
        public ShoutRequestImmutable(ShoutRequest src)
        {
            if(src == null) { throw new System.NullReferenceException("ShoutRequest"); }
            _impl = src.Clone();
        }
    
        private ShoutRequestImmutable(ShoutRequest src, bool clone)
        {
            if(src == null) { throw new System.NullReferenceException("ShoutRequest"); }
            _impl = clone ? src.Clone() : src;
        }
    
        /// <summary>
        /// Returns a copy, so editing the result leaves this wrapper unchanged.
        /// </summary>
        public ShoutRequest CloneToMutable() => _impl.Clone();
    
        /// <summary>
        /// Passing clone true keeps the wrapper independent of the caller's ShoutRequest; null
        /// converts to a null wrapper.
        /// </summary>
        public static implicit operator ShoutRequestImmutable?(ShoutRequest other) =>
                other == null ? (ShoutRequestImmutable?) null
                        : new ShoutRequestImmutable(other, true);
    
        public override bool Equals(object other) => other is ShoutRequestImmutable && Equals((ShoutRequestImmutable)other);
        public bool Equals(ShoutRequestImmutable other) => _impl.Equals(other._impl);
        /// <summary>
        /// An empty nullable is never equal; a present one compares by the wrapped messages'
        /// fields.
        /// </summary>
        public bool Equals(ShoutRequestImmutable? other) => 
            !other.HasValue ? false : _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
    
        public static bool operator == (ShoutRequestImmutable left, ShoutRequestImmutable right) 
                => object.Equals(left, right);
        public static bool operator != (ShoutRequestImmutable left, ShoutRequestImmutable right) 
                => !(left == right);
    
        public string Msg => _impl.Msg;
    
        /// <summary>
        /// A null msg, the default, keeps Msg, while with("") replaces Msg with an empty string.
        /// </summary>
        public ShoutRequestImmutable with(string msg = default(string))
        {
            var clone = new ShoutRequest();
            clone.Msg = msg ?? _impl.Msg;
        
            return new ShoutRequestImmutable(clone, false);
        }
    }
    #endregion
}
