/*
 * Gives HelloRequest messages a read-only value form: construction copies the source message, and
 * Name and the serialization members read through to that copy. The with method makes a new
 * wrapped message for each change, and equality follows the message's field values.
 */
using System.Collections.Immutable;

namespace briribex.api.test
{
    #region message HelloRequest

    public readonly struct HelloRequestImmutable : IImmutableMessage
    {
        readonly HelloRequest _impl;
    
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => HelloRequest.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => HelloRequest.Descriptor;
    
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);
    
        public HelloRequestImmutable(HelloRequest src)
        {
            // Null is refused at construction with an exception naming the message type.
            if(src == null) { throw new System.NullReferenceException("HelloRequest"); }
            _impl = src.Clone();
        }
    
        private HelloRequestImmutable(HelloRequest src, bool clone)
        {
            if(src == null) { throw new System.NullReferenceException("HelloRequest"); }
            _impl = clone ? src.Clone() : src;
        }
    
        public HelloRequest CloneToMutable() => _impl.Clone();
    
        /// <summary>
        /// Passes clone true, so the wrapper holds its own copy and does not see later edits to the
        /// source HelloRequest; a null source yields a null wrapper.
        /// </summary>
        public static implicit operator HelloRequestImmutable?(HelloRequest other) =>
                other == null ? (HelloRequestImmutable?) null
                        : new HelloRequestImmutable(other, true);
    
        public override bool Equals(object other) => other is HelloRequestImmutable && Equals((HelloRequestImmutable)other);
        public bool Equals(HelloRequestImmutable other) => _impl.Equals(other._impl);
        public bool Equals(HelloRequestImmutable? other) => 
            !other.HasValue ? false : _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
    
        /// <summary>
        /// object.Equals boxes both sides and reaches the Equals(object) override, so the result
        /// comes from comparing the wrapped messages' fields.
        /// </summary>
        public static bool operator == (HelloRequestImmutable left, HelloRequestImmutable right) 
                => object.Equals(left, right);
        public static bool operator != (HelloRequestImmutable left, HelloRequestImmutable right) 
                => !(left == right);
    
        public string Name => _impl.Name;
    
        public HelloRequestImmutable with(string name = default(string))
        {
            var clone = new HelloRequest();
            // A null name, the default, keeps the current Name; any non-null string, the empty one
            // included, replaces it.
            clone.Name = name ?? _impl.Name;
        
            // The new message is held only by the returned wrapper, so it is not copied again.
            return new HelloRequestImmutable(clone, false);
        }
    }
    #endregion
}
