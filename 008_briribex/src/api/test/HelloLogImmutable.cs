/*
 * Wraps a HelloLog message in a read-only struct whose getters, serialization, equality, hashing
 * and text all pass through to the wrapped message. Its with method builds a fresh HelloLog to
 * return a changed copy rather than editing in place.
 */
namespace briribex.api.test
{
    #region message HelloLog

    public readonly struct HelloLogImmutable : IImmutableMessage
    {
        readonly HelloLog _impl;
    
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => HelloLog.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => HelloLog.Descriptor;
    
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);
    
        public HelloLogImmutable(HelloLog src)
        {
            if(src == null) { throw new System.NullReferenceException("HelloLog"); }
            // The public constructor copies, so later edits to the caller's HelloLog do not reach
            // this wrapper.
            _impl = src.Clone();
        }
    
        private HelloLogImmutable(HelloLog src, bool clone)
        {
            if(src == null) { throw new System.NullReferenceException("HelloLog"); }
            _impl = clone ? src.Clone() : src;
        }
    
        public HelloLog CloneToMutable() => _impl.Clone();
    
        /// <summary>
        /// Unlike the public constructor, this passes clone false, so the wrapper shares the
        /// caller's HelloLog and reflects any later change to it. A null message gives a null
        /// wrapper instead of throwing.
        /// </summary>
        public static implicit operator HelloLogImmutable?(HelloLog other) =>
                other == null ? (HelloLogImmutable?) null
                        : new HelloLogImmutable(other, false);
    
        public override bool Equals(object other) => other is HelloLogImmutable && Equals((HelloLogImmutable)other);
        public bool Equals(HelloLogImmutable other) => _impl.Equals(other._impl);
        public bool Equals(HelloLogImmutable? other) => 
            !other.HasValue ? false : _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
    
        public static bool operator == (HelloLogImmutable left, HelloLogImmutable right) 
                => object.Equals(left, right);
        public static bool operator != (HelloLogImmutable left, HelloLogImmutable right) 
                => !(left == right);
    
        public string Myid => _impl.Myid;
        public string Message => _impl.Message;
    
        /// <summary>
        /// A null argument, which is the default, keeps the current value, while an empty string
        /// replaces it; with(message: "hi") keeps Myid and sets Message to "hi".
        /// </summary>
        public HelloLogImmutable with(string myid = default(string), string message = default(string))
        {
            var clone = new HelloLog();
            clone.Myid = myid ?? _impl.Myid;
            clone.Message = message ?? _impl.Message;
        
            return new HelloLogImmutable(clone, false);
        }
    }
    #endregion
}
