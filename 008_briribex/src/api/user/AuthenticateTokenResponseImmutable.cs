namespace briribex.api.user {
    public readonly partial struct AuthenticateTokenResponseImmutable : IImmutableMessage {
        /// <summary>
        /// Wrapped message. A default-constructed struct leaves it null, so every member then
        /// throws.
        /// </summary>
        private readonly AuthenticateTokenResponse _impl;

        /// <summary>
        /// Holder for reflection information generated from authenticate_token_response.proto
        /// </summary>
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return AuthenticateTokenResponse.Descriptor; }
        }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get { return AuthenticateTokenResponse.Descriptor; }
        }


        /// <summary>
        /// Calculates the size required for serialization.
        /// </summary>
        public int CalculateSize() {
            return _impl.CalculateSize();
        }


        /// <summary>
        /// Serializes this immutable to a stream.
        /// </summary>
        public void WriteTo(Google.Protobuf.CodedOutputStream output) {
            _impl.WriteTo(output);
        }


        /// <summary>
        /// Standard immutable constructor by wrapping a mutable reference.
        /// </summary>
        public AuthenticateTokenResponseImmutable(AuthenticateTokenResponse src) {
            if(src == null) {
                throw new System.NullReferenceException($"{nameof(AuthenticateTokenResponse)}");
            }
            // Copies the message so later edits to the caller's object do not show through this
            // wrapper.
            _impl = src.Clone();
        }


        /// <summary>
        /// private constructor, used for static casting.
        /// </summary>
        /// <param name="clone">true for deep copy, false to just wrap the reference.</param>
        private AuthenticateTokenResponseImmutable(AuthenticateTokenResponse src, bool clone) {
            if(src == null) {
                throw new System.NullReferenceException($"{nameof(AuthenticateTokenResponse)}");
            }
            // With clone false the caller's message is shared, and its later edits stay visible
            // here.
            _impl = clone ? src.Clone() : src;
        }


        /// <summary>
        /// Allow conversions to mutable.
        /// </summary>
        public AuthenticateTokenResponse CloneToMutable() {
            // Returns a copy, so edits to the result never reach the wrapped message.
            return _impl.Clone();
        }

        
        /// <summary>
        /// Allows auto type cast from mutable to immutable.
        /// </summary>
        public static implicit operator System.Nullable<global::briribex.api.user.AuthenticateTokenResponseImmutable>(AuthenticateTokenResponse other) {
            // A null message becomes a null Nullable rather than an exception. The message is
            // wrapped without copying.
            return other == null ? ((System.Nullable<global::briribex.api.user.AuthenticateTokenResponseImmutable>)null) : new global::briribex.api.user.AuthenticateTokenResponseImmutable(other, false);
        }


        #region IImmutableEquality 
        /// <summary>
        /// override Object.Equals
        /// </summary>
        public override bool Equals(object other) {
            // Only a boxed wrapper of this type can match; a mutable message never compares equal.
            return other is AuthenticateTokenResponseImmutable ? Equals((AuthenticateTokenResponseImmutable)other) : false;
        }


        /// <summary>
        /// Compares this object to another, checks for deep equality.
        /// </summary>
        public bool Equals(AuthenticateTokenResponseImmutable other) {
            // Content equality of the wrapped messages, not reference identity.
            return _impl.Equals(other._impl);
        }

        /// <summary>
        /// Compares this object to a boxed other, checks for deep equality.
        /// </summary>
        public bool Equals(System.Nullable<AuthenticateTokenResponseImmutable> other) {
            // An empty Nullable is never equal.
            return other == null ? false : _impl.Equals(other.Value._impl);
        }


        /// <summary>
        /// override Object.GetHashCode
        /// </summary>
        public override int GetHashCode() {
            // Follows the message content, so it stays consistent with Equals.
            return _impl.GetHashCode();
        }


        /// <summary>
        /// override Object.ToString
        /// </summary>
        public override string ToString() {
            return _impl.ToString();
        }


        /// <summary>
        /// overloads operator ==
        /// </summary>
        public static bool operator ==(AuthenticateTokenResponseImmutable left, AuthenticateTokenResponseImmutable right) {
            // object.Equals boxes both sides and reaches the content-based Equals override.
            return object.Equals(left, right);
        }


        /// <summary>
        /// overloads operator !=
        /// </summary>
        public static bool operator !=(AuthenticateTokenResponseImmutable left, AuthenticateTokenResponseImmutable right) {
            return !(left == right);
        }
        #endregion
    }
}
