/*
 * Wraps the token-authentication request in a read-only struct that holds the protobuf message
 * privately and passes getters, value equality and serialization through to it. The public
 * constructor copies its input, while the conversion operator and @with wrap a message as is.
 */
#pragma warning disable CS0169
using System;

using Google.Protobuf;

using pb = global::Google.Protobuf;

namespace briribex.api.user {
    public readonly partial struct AuthenticateTokenRequestImmutable : IImmutableMessage {
        /// <summary>
        /// Holds the request; a struct made with default leaves it null, so every member would
        /// throw.
        /// </summary>
        private readonly AuthenticateTokenRequest _impl;

        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor
        {
            get { return AuthenticateTokenRequest.Descriptor; }
        }

        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor
        {
            get { return AuthenticateTokenRequest.Descriptor; }
        }


        public int CalculateSize() {
            return _impl.CalculateSize();
        }

        public void WriteTo(pb::CodedOutputStream output) {
            _impl.WriteTo(output);
        }
    }

    public readonly partial struct AuthenticateTokenRequestImmutable : IEquatable<AuthenticateTokenRequestImmutable> {
        /// <summary>
        /// Copies src so later edits to the caller's request don't show here; null throws
        /// NullReferenceException.
        /// </summary>
        public AuthenticateTokenRequestImmutable(AuthenticateTokenRequest src)
        {
            if (src == null) throw new NullReferenceException(nameof(AuthenticateTokenRequest));
            
            _impl = src.Clone();
        }

        private AuthenticateTokenRequestImmutable(AuthenticateTokenRequest src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(AuthenticateTokenRequest));
            _impl = clone ? src.Clone() : src;
        }

        public AuthenticateTokenRequest CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// Null gives a null nullable instead of an exception; otherwise no copy is made.
        /// </summary>
        public static implicit operator AuthenticateTokenRequestImmutable?(AuthenticateTokenRequest other)
        {
            return other == null ? default(AuthenticateTokenRequestImmutable?) : new AuthenticateTokenRequestImmutable(other, false);
        }
        
        public override bool Equals(object other)
        {
            return other is AuthenticateTokenRequestImmutable && Equals((AuthenticateTokenRequestImmutable) other);
        }

        public bool Equals(AuthenticateTokenRequestImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(AuthenticateTokenRequestImmutable? other)
        {
            if (!other.HasValue)
                return false;

            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode()
        {
            return _impl.GetHashCode();
        }

        public override string ToString() {
            return _impl.ToString();
        }

        /// <summary>
        /// object.Equals boxes both sides and ends in Equals(object), so == matches Equals and
        /// compares the messages by content.
        /// </summary>
        public static bool operator ==(AuthenticateTokenRequestImmutable left, AuthenticateTokenRequestImmutable right) {
            return Equals(left, right);
        }

        public static bool operator !=(AuthenticateTokenRequestImmutable left, AuthenticateTokenRequestImmutable right) {
            return !(left == right);
        }
    }

    public readonly partial struct AuthenticateTokenRequestImmutable {
        /// <summary>
        /// Throws NullReferenceException for a request without a token, so test HasToken first.
        /// </summary>
        public AuthTokenImmutable Token => ((AuthTokenImmutable?)(_impl.Token ?? throw new NullReferenceException(nameof(Token)))).Value;
        public bool HasToken => _impl.Token != null;

        public AuthenticateTokenRequestImmutable @with(global::briribex.api.AuthToken token = null) 
        {
        
            var newValue = new AuthenticateTokenRequest
            {
                Token  = token ?? _impl.Token
            };

            // The new message is held only here, so wrapping it without a clone is enough.
            return new AuthenticateTokenRequestImmutable(newValue, clone: false);
        }
    }
}
