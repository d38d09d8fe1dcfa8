/*
 * Presents a HelloResponse message as an immutable struct: the Message getter, size calculation,
 * writing, equality, hashing and ToString forward to one wrapped instance. Changes go through
 * with, which fills a new HelloResponse and wraps it without a further copy.
 */
namespace briribex.api.test
{
    #region message HelloResponse

    public readonly struct HelloResponseImmutable : IImmutableMessage
    {
        readonly HelloResponse _impl;
    
        /// <summary>
        /// The static and the interface Descriptor both return the HelloResponse schema, so code
        /// holding only IImmutableMessage sees the same descriptor.
        /// </summary>
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => HelloResponse.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => HelloResponse.Descriptor;
    
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);
    
        public HelloResponseImmutable(HelloResponse src)
        {
            if(src == null) { throw new System.NullReferenceException("HelloResponse"); }
            _impl = src.Clone();
        }
    
        private HelloResponseImmutable(HelloResponse src, bool clone)
        {
            if(src == null) { throw new System.NullReferenceException("HelloResponse"); }
            // The copy is the caller's choice; the implicit conversion and with both pass false.
            _impl = clone ? src.Clone() : src;
        }
    
        public HelloResponse CloneToMutable() => _impl.Clone();
    
        /// <summary>
        /// A null HelloResponse converts to a null wrapper. Otherwise the caller's instance is
        /// stored uncopied, so changes made to it afterwards show through.
        /// </summary>
        public static implicit operator HelloResponseImmutable?(HelloResponse other) =>
                other == null ? (HelloResponseImmutable?) null
                        : new HelloResponseImmutable(other, false);
    
        public override bool Equals(object other) => other is HelloResponseImmutable && Equals((HelloResponseImmutable)other);
        public bool Equals(HelloResponseImmutable other) => _impl.Equals(other._impl);
        public bool Equals(HelloResponseImmutable? other) => 
            !other.HasValue ? false : _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
    
        public static bool operator == (HelloResponseImmutable left, HelloResponseImmutable right) 
                => object.Equals(left, right);
        public static bool operator != (HelloResponseImmutable left, HelloResponseImmutable right) 
                => !(left == right);
    
        public string Message => _impl.Message;
    
        public HelloResponseImmutable with(string message = default(string))
        {
            var clone = new HelloResponse();
            // With Message "a", with() yields a new wrapper whose Message is still "a", and
            // with("") yields one with an empty Message.
            clone.Message = message ?? _impl.Message;
        
            return new HelloResponseImmutable(clone, false);
        }
    }
    #endregion
}
