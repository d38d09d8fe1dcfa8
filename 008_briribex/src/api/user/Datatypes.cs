/*
 * Wraps two protobuf data messages, a user and a token payload, in read-only structs that keep the
 * message private and pass size, writing, equality, hashing and text through to it. Values come in
 * by copy through the public constructor or without a copy through the implicit conversion. They
 * go out as copies through CloneToMutable and change only by @with, which returns a new struct.
 */
#pragma warning disable CS0169
using System;

using Google.Protobuf;


using pb = global::Google.Protobuf;

namespace briribex.api.user {
    public readonly partial struct UserImmutable : IImmutableMessage {
        /// <summary>
        /// The wrapped user; it is null only in a struct made with default.
        /// </summary>
        private readonly User _impl;

        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor
        {
            get { return User.Descriptor; }
        }

        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor
        {
            get { return User.Descriptor; }
        }


        public int CalculateSize() {
            return _impl.CalculateSize();
        }

        public void WriteTo(pb::CodedOutputStream output) {
            _impl.WriteTo(output);
        }
    }

    public readonly partial struct UserImmutable : IEquatable<UserImmutable> {
        /// <summary>
        /// Copies src; a null source throws NullReferenceException naming User.
        /// </summary>
        public UserImmutable(User src)
        {
            if (src == null) throw new NullReferenceException(nameof(User));
            
            _impl = src.Clone();
        }

        private UserImmutable(User src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(User));
            _impl = clone ? src.Clone() : src;
        }

        public User CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// The User and Users properties of the request and response wrappers use this to expose a
        /// nested user without copying it; null converts to a null nullable.
        /// </summary>
        public static implicit operator UserImmutable?(User other)
        {
            return other == null ? default(UserImmutable?) : new UserImmutable(other, false);
        }
        
        public override bool Equals(object other)
        {
            return other is UserImmutable && Equals((UserImmutable) other);
        }

        /// <summary>
        /// Two users are equal when the wrapped messages compare equal field by field.
        /// </summary>
        public bool Equals(UserImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(UserImmutable? other)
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
        /// Routes through object.Equals and the Equals(object) override, so it agrees with Equals.
        /// </summary>
        public static bool operator ==(UserImmutable left, UserImmutable right) {
            return Equals(left, right);
        }

        public static bool operator !=(UserImmutable left, UserImmutable right) {
            return !(left == right);
        }
    }

    public readonly partial struct UserImmutable {
        public string Login => _impl.Login;

        public uint Id => _impl.Id;

        public UserImmutable @with(string login = null, uint? id = null) 
        {
        
            var newValue = new User
            {
                Login  = login ?? _impl.Login,
                Id = id ?? _impl.Id
            };

            return new UserImmutable(newValue, clone: false);
        }
    }

    public readonly partial struct TokenPayloadImmutable : IImmutableMessage {
        /// <summary>
        /// The wrapped token payload.
        /// </summary>
        private readonly TokenPayload _impl;

        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor
        {
            get { return TokenPayload.Descriptor; }
        }

        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor
        {
            get { return TokenPayload.Descriptor; }
        }


        public int CalculateSize() {
            return _impl.CalculateSize();
        }

        public void WriteTo(pb::CodedOutputStream output) {
            _impl.WriteTo(output);
        }
    }

    public readonly partial struct TokenPayloadImmutable : IEquatable<TokenPayloadImmutable> {
        /// <summary>
        /// Copies src; null throws NullReferenceException naming TokenPayload.
        /// </summary>
        public TokenPayloadImmutable(TokenPayload src)
        {
            if (src == null) throw new NullReferenceException(nameof(TokenPayload));
            
            _impl = src.Clone();
        }

        private TokenPayloadImmutable(TokenPayload src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(TokenPayload));
            _impl = clone ? src.Clone() : src;
        }

        public TokenPayload CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// Wraps without copying; a null payload yields a null nullable.
        /// </summary>
        public static implicit operator TokenPayloadImmutable?(TokenPayload other)
        {
            return other == null ? default(TokenPayloadImmutable?) : new TokenPayloadImmutable(other, false);
        }
        
        public override bool Equals(object other)
        {
            return other is TokenPayloadImmutable && Equals((TokenPayloadImmutable) other);
        }

        public bool Equals(TokenPayloadImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        /// <summary>
        /// An empty nullable is never equal.
        /// </summary>
        public bool Equals(TokenPayloadImmutable? other)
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

        public static bool operator ==(TokenPayloadImmutable left, TokenPayloadImmutable right) {
            return Equals(left, right);
        }

        public static bool operator !=(TokenPayloadImmutable left, TokenPayloadImmutable right) {
            return !(left == right);
        }
    }

    public readonly partial struct TokenPayloadImmutable {
        /// <summary>
        /// Returned as stored; an unset Date or Id reads as 0 and an unset Wheel as false.
        /// </summary>
        public ulong Date => _impl.Date;

        public uint Id => _impl.Id;

        public bool Wheel => _impl.Wheel;

        public TokenPayloadImmutable @with(ulong? date = null, uint? id = null, bool? wheel = null) 
        {
        
            var newValue = new TokenPayload
            {
                Date = date ?? _impl.Date, 
                Id = id ?? _impl.Id, 
                Wheel = wheel ?? _impl.Wheel
            };

            // newValue is fresh and unshared, so no clone is needed.
            return new TokenPayloadImmutable(newValue, clone: false);
        }
    }
}
