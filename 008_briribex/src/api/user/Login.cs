/*
 * Wraps the login request and its response in read-only structs that hold the protobuf message
 * privately and pass size, writing, equality, hashing and text through to it. The request carries
 * a login and a password. The response carries a validity flag, a reason, an optional token, a
 * user id, a wheel flag and a server version. Values enter by copy through the public constructor
 * or without a copy through the implicit conversion, and change only through @with, which builds a
 * new message.
 */
#pragma warning disable CS0169
using System;

using Google.Protobuf;

using pb = global::Google.Protobuf;

namespace briribex.api.user {
    public readonly partial struct AuthenticateLoginRequestImmutable : IImmutableMessage {
        /// <summary>
        /// The wrapped request; it is null only in a struct made with default, where every member
        /// throws.
        /// </summary>
        private readonly AuthenticateLoginRequest _impl;

        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor
        {
            get { return AuthenticateLoginRequest.Descriptor; }
        }

        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor
        {
            get { return AuthenticateLoginRequest.Descriptor; }
        }


        public int CalculateSize() {
            return _impl.CalculateSize();
        }

        public void WriteTo(pb::CodedOutputStream output) {
            _impl.WriteTo(output);
        }
    }

    public readonly partial struct AuthenticateLoginRequestImmutable : IEquatable<AuthenticateLoginRequestImmutable> {
        /// <summary>
        /// Copies src; null throws NullReferenceException naming AuthenticateLoginRequest.
        /// </summary>
        public AuthenticateLoginRequestImmutable(AuthenticateLoginRequest src)
        {
            if (src == null) throw new NullReferenceException(nameof(AuthenticateLoginRequest));
            
            _impl = src.Clone();
        }

        private AuthenticateLoginRequestImmutable(AuthenticateLoginRequest src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(AuthenticateLoginRequest));
            _impl = clone ? src.Clone() : src;
        }

        public AuthenticateLoginRequest CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// Null gives a null nullable; otherwise the message is wrapped as is.
        /// </summary>
        public static implicit operator AuthenticateLoginRequestImmutable?(AuthenticateLoginRequest other)
        {
            return other == null ? default(AuthenticateLoginRequestImmutable?) : new AuthenticateLoginRequestImmutable(other, false);
        }
        
        /// <summary>
        /// Matches only a boxed AuthenticateLoginRequestImmutable, including a boxed nullable that
        /// has a value.
        /// </summary>
        public override bool Equals(object other)
        {
            return other is AuthenticateLoginRequestImmutable && Equals((AuthenticateLoginRequestImmutable) other);
        }

        /// <summary>
        /// Uses field-by-field message equality, so two requests with equal fields are equal.
        /// </summary>
        public bool Equals(AuthenticateLoginRequestImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(AuthenticateLoginRequestImmutable? other)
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
        /// Goes through object.Equals and the override, so it agrees with Equals.
        /// </summary>
        public static bool operator ==(AuthenticateLoginRequestImmutable left, AuthenticateLoginRequestImmutable right) {
            return Equals(left, right);
        }

        public static bool operator !=(AuthenticateLoginRequestImmutable left, AuthenticateLoginRequestImmutable right) {
            return !(left == right);
        }
    }

    public readonly partial struct AuthenticateLoginRequestImmutable {
        /// <summary>
        /// Unset strings read as empty, never null.
        /// </summary>
        public string Login => _impl.Login;

        public string Password => _impl.Password;

        public AuthenticateLoginRequestImmutable @with(string login = null, string password = null) 
        {
        
            var newValue = new AuthenticateLoginRequest
            {
                Login  = login ?? _impl.Login, 
                Password = password ?? _impl.Password
            };

            return new AuthenticateLoginRequestImmutable(newValue, clone: false);
        }
    }

    public readonly partial struct AuthenticateLoginResponseImmutable : IImmutableMessage {
        /// <summary>
        /// The wrapped response.
        /// </summary>
        private readonly AuthenticateLoginResponse _impl;

        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor
        {
            get { return AuthenticateLoginResponse.Descriptor; }
        }

        /// <summary>
        /// Returns the same static descriptor as the public Descriptor property.
        /// </summary>
        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor
        {
            get { return AuthenticateLoginResponse.Descriptor; }
        }


        public int CalculateSize() {
            return _impl.CalculateSize();
        }

        public void WriteTo(pb::CodedOutputStream output) {
            _impl.WriteTo(output);
        }
    }

    public readonly partial struct AuthenticateLoginResponseImmutable : IEquatable<AuthenticateLoginResponseImmutable> {
        /// <summary>
        /// Copies src; null throws NullReferenceException naming AuthenticateLoginResponse.
        /// </summary>
        public AuthenticateLoginResponseImmutable(AuthenticateLoginResponse src)
        {
            if (src == null) throw new NullReferenceException(nameof(AuthenticateLoginResponse));
            
            _impl = src.Clone();
        }

        private AuthenticateLoginResponseImmutable(AuthenticateLoginResponse src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(AuthenticateLoginResponse));
            _impl = clone ? src.Clone() : src;
        }

        public AuthenticateLoginResponse CloneToMutable()
        {
            return _impl.Clone();
        }

        public static implicit operator AuthenticateLoginResponseImmutable?(AuthenticateLoginResponse other)
        {
            return other == null ? default(AuthenticateLoginResponseImmutable?) : new AuthenticateLoginResponseImmutable(other, false);
        }
        
        public override bool Equals(object other)
        {
            return other is AuthenticateLoginResponseImmutable && Equals((AuthenticateLoginResponseImmutable) other);
        }

        public bool Equals(AuthenticateLoginResponseImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(AuthenticateLoginResponseImmutable? other)
        {
            if (!other.HasValue)
                return false;

            return _impl.Equals(other.Value._impl);
        }

        /// <summary>
        /// The hash follows the wrapped message, which keeps it consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return _impl.GetHashCode();
        }

        public override string ToString() {
            return _impl.ToString();
        }

        public static bool operator ==(AuthenticateLoginResponseImmutable left, AuthenticateLoginResponseImmutable right) {
            return Equals(left, right);
        }

        public static bool operator !=(AuthenticateLoginResponseImmutable left, AuthenticateLoginResponseImmutable right) {
            return !(left == right);
        }
    }

    public readonly partial struct AuthenticateLoginResponseImmutable {
        /// <summary>
        /// Read as stored; IsValid defaults to false and Reason to empty.
        /// </summary>
        public bool IsValid => _impl.IsValid;

        public string Reason => _impl.Reason;

        /// <summary>
        /// Throws NullReferenceException when the response has no token, so test HasToken first.
        /// </summary>
        public AuthTokenImmutable Token => ((AuthTokenImmutable?)(_impl.Token ?? throw new NullReferenceException(nameof(Token)))).Value;
        public bool HasToken => _impl.Token != null;

        /// <summary>
        /// Reads 0 when unset; IsWheel likewise reads false.
        /// </summary>
        public uint UserId => _impl.UserId;

        public bool IsWheel => _impl.IsWheel;

        public string ServerVersion => _impl.ServerVersion;

        public AuthenticateLoginResponseImmutable @with(bool? is_valid = null, string reason = null, global::briribex.api.AuthToken token = null, uint? user_id = null, bool? is_wheel = null, string server_version = null) 
        {
        
            var newValue = new AuthenticateLoginResponse
            {
                IsValid  = is_valid ?? _impl.IsValid, 
                Reason = reason ?? _impl.Reason, 
                Token = token ?? _impl.Token, 
                UserId = user_id ?? _impl.UserId, 
                IsWheel = is_wheel ?? _impl.IsWheel, 
                ServerVersion = server_version ?? _impl.ServerVersion
            };

            // The new message is unshared, so it is wrapped without a clone.
            return new AuthenticateLoginResponseImmutable(newValue, clone: false);
        }
    }
}
