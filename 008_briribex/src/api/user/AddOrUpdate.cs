/*
 * Wraps three protobuf messages of the user API in read-only structs: an add-or-update request, a
 * remove request and an operation response. Each struct keeps its message private and exposes only
 * getters, value equality and serialization. Each struct has three partial parts: one passes
 * descriptor, size and writing to the wrapped message, one handles construction, conversion and
 * equality, and one exposes fields and builds changed copies through @with. The public constructor
 * copies its input, while the implicit conversion and @with wrap a message without copying it. A
 * struct made with default has no message, so any member that reads it throws.
 */
#pragma warning disable CS0169
using System;

using Google.Protobuf;

using pb = global::Google.Protobuf;

namespace briribex.api.user {
    public readonly partial struct AddOrUpdateUserRequestImmutable : IImmutableMessage {
        /// <summary>
        /// The wrapped request, set only by the constructors; it is never handed out itself, only
        /// as a clone from CloneToMutable.
        /// </summary>
        private readonly AddOrUpdateUserRequest _impl;

        /// <summary>
        /// The static descriptor is the same one the explicit interface member below returns, so
        /// callers get the message metadata with or without an instance.
        /// </summary>
        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor
        {
            get { return AddOrUpdateUserRequest.Descriptor; }
        }

        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor
        {
            get { return AddOrUpdateUserRequest.Descriptor; }
        }


        /// <summary>
        /// Size and bytes come straight from the wrapped message, so the wire form is identical to
        /// serializing the mutable request.
        /// </summary>
        public int CalculateSize() {
            return _impl.CalculateSize();
        }

        public void WriteTo(pb::CodedOutputStream output) {
            _impl.WriteTo(output);
        }
    }

    public readonly partial struct AddOrUpdateUserRequestImmutable : IEquatable<AddOrUpdateUserRequestImmutable> {
        /// <summary>
        /// Clones the input, so later changes to src don't reach this value; a null source throws
        /// NullReferenceException carrying the message type's name.
        /// </summary>
        public AddOrUpdateUserRequestImmutable(AddOrUpdateUserRequest src)
        {
            if (src == null) throw new NullReferenceException(nameof(AddOrUpdateUserRequest));
            
            _impl = src.Clone();
        }

        private AddOrUpdateUserRequestImmutable(AddOrUpdateUserRequest src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(AddOrUpdateUserRequest));
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Returns a fresh copy, so edits to the result leave this value unchanged.
        /// </summary>
        public AddOrUpdateUserRequest CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// A null message converts to a null nullable rather than throwing; any other message is
        /// wrapped without a copy, so it shares the caller's instance.
        /// </summary>
        public static implicit operator AddOrUpdateUserRequestImmutable?(AddOrUpdateUserRequest other)
        {
            return other == null ? default(AddOrUpdateUserRequestImmutable?) : new AddOrUpdateUserRequestImmutable(other, false);
        }
        
        /// <summary>
        /// Only a boxed AddOrUpdateUserRequestImmutable can match; a boxed nullable that has a
        /// value boxes as the struct itself, so it matches too.
        /// </summary>
        public override bool Equals(object other)
        {
            return other is AddOrUpdateUserRequestImmutable && Equals((AddOrUpdateUserRequestImmutable) other);
        }

        /// <summary>
        /// Equality is that of the wrapped messages, which compare field by field, so wrappers of
        /// two distinct but identical requests are equal.
        /// </summary>
        public bool Equals(AddOrUpdateUserRequestImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        /// <summary>
        /// An empty nullable is never equal to a value.
        /// </summary>
        public bool Equals(AddOrUpdateUserRequestImmutable? other)
        {
            if (!other.HasValue)
                return false;

            return _impl.Equals(other.Value._impl);
        }

        /// <summary>
        /// The hash comes from the wrapped message, so it stays consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return _impl.GetHashCode();
        }

        public override string ToString() {
            return _impl.ToString();
        }

        /// <summary>
        /// Goes through object.Equals, which boxes both sides and ends in the Equals(object)
        /// override, so == and Equals agree.
        /// </summary>
        public static bool operator ==(AddOrUpdateUserRequestImmutable left, AddOrUpdateUserRequestImmutable right) {
            return Equals(left, right);
        }

        public static bool operator !=(AddOrUpdateUserRequestImmutable left, AddOrUpdateUserRequestImmutable right) {
            return !(left == right);
        }
    }

    public readonly partial struct AddOrUpdateUserRequestImmutable {
        /// <summary>
        /// Throws NullReferenceException when the request has no token, so check HasToken first;
        /// the conversion to AuthTokenImmutable? can't yield null here because the null case has
        /// already thrown.
        /// </summary>
        public AuthTokenImmutable Token => ((AuthTokenImmutable?)(_impl.Token ?? throw new NullReferenceException(nameof(Token)))).Value;
        public bool HasToken => _impl.Token != null;

        /// <summary>
        /// Same rule as Token, so read HasUser first; the user is wrapped through UserImmutable's
        /// conversion without a copy.
        /// </summary>
        public UserImmutable User => ((UserImmutable?)(_impl.User ?? throw new NullReferenceException(nameof(User)))).Value;
        public bool HasUser => _impl.User != null;

        public AddOrUpdateUserRequestImmutable @with(global::briribex.api.AuthToken token = null, global::briribex.api.user.User user = null) 
        {
        
            var newValue = new AddOrUpdateUserRequest
            {
                Token  = token ?? _impl.Token, 
                User = user ?? _impl.User
            };

            // clone false is enough because newValue was just created here and nothing else holds
            // it.
            return new AddOrUpdateUserRequestImmutable(newValue, clone: false);
        }
    }

    public readonly partial struct RemoveUserRequestImmutable : IImmutableMessage {
        private readonly RemoveUserRequest _impl;

        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor
        {
            get { return RemoveUserRequest.Descriptor; }
        }

        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor
        {
            get { return RemoveUserRequest.Descriptor; }
        }


        public int CalculateSize() {
            return _impl.CalculateSize();
        }

        public void WriteTo(pb::CodedOutputStream output) {
            _impl.WriteTo(output);
        }
    }

    public readonly partial struct RemoveUserRequestImmutable : IEquatable<RemoveUserRequestImmutable> {
        /// <summary>
        /// Copies src like the other request's constructor; a null source throws.
        /// </summary>
        public RemoveUserRequestImmutable(RemoveUserRequest src)
        {
            if (src == null) throw new NullReferenceException(nameof(RemoveUserRequest));
            
            _impl = src.Clone();
        }

        private RemoveUserRequestImmutable(RemoveUserRequest src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(RemoveUserRequest));
            _impl = clone ? src.Clone() : src;
        }

        public RemoveUserRequest CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// Null maps to a null nullable; a non-null message is wrapped without copying.
        /// </summary>
        public static implicit operator RemoveUserRequestImmutable?(RemoveUserRequest other)
        {
            return other == null ? default(RemoveUserRequestImmutable?) : new RemoveUserRequestImmutable(other, false);
        }
        
        public override bool Equals(object other)
        {
            return other is RemoveUserRequestImmutable && Equals((RemoveUserRequestImmutable) other);
        }

        public bool Equals(RemoveUserRequestImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(RemoveUserRequestImmutable? other)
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

        public static bool operator ==(RemoveUserRequestImmutable left, RemoveUserRequestImmutable right) {
            return Equals(left, right);
        }

        public static bool operator !=(RemoveUserRequestImmutable left, RemoveUserRequestImmutable right) {
            return !(left == right);
        }
    }

    public readonly partial struct RemoveUserRequestImmutable {
        /// <summary>
        /// Throws NullReferenceException when no token is set; HasToken tells beforehand.
        /// </summary>
        public AuthTokenImmutable Token => ((AuthTokenImmutable?)(_impl.Token ?? throw new NullReferenceException(nameof(Token)))).Value;
        public bool HasToken => _impl.Token != null;

        /// <summary>
        /// Read straight from the message; an unset protobuf string reads as empty, not null.
        /// </summary>
        public string Login => _impl.Login;

        public RemoveUserRequestImmutable @with(global::briribex.api.AuthToken token = null, string login = null) 
        {
        
            var newValue = new RemoveUserRequest
            {
                Token  = token ?? _impl.Token, 
                Login = login ?? _impl.Login
            };

            return new RemoveUserRequestImmutable(newValue, clone: false);
        }
    }

    public readonly partial struct UserOperationResponseImmutable : IImmutableMessage {
        /// <summary>
        /// The wrapped response message.
        /// </summary>
        private readonly UserOperationResponse _impl;

        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor
        {
            get { return UserOperationResponse.Descriptor; }
        }

        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor
        {
            get { return UserOperationResponse.Descriptor; }
        }


        public int CalculateSize() {
            return _impl.CalculateSize();
        }

        public void WriteTo(pb::CodedOutputStream output) {
            _impl.WriteTo(output);
        }
    }

    public readonly partial struct UserOperationResponseImmutable : IEquatable<UserOperationResponseImmutable> {
        public UserOperationResponseImmutable(UserOperationResponse src)
        {
            if (src == null) throw new NullReferenceException(nameof(UserOperationResponse));
            
            _impl = src.Clone();
        }

        private UserOperationResponseImmutable(UserOperationResponse src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(UserOperationResponse));
            _impl = clone ? src.Clone() : src;
        }

        public UserOperationResponse CloneToMutable()
        {
            return _impl.Clone();
        }

        public static implicit operator UserOperationResponseImmutable?(UserOperationResponse other)
        {
            return other == null ? default(UserOperationResponseImmutable?) : new UserOperationResponseImmutable(other, false);
        }
        
        public override bool Equals(object other)
        {
            return other is UserOperationResponseImmutable && Equals((UserOperationResponseImmutable) other);
        }

        public bool Equals(UserOperationResponseImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(UserOperationResponseImmutable? other)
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

        public static bool operator ==(UserOperationResponseImmutable left, UserOperationResponseImmutable right) {
            return Equals(left, right);
        }

        public static bool operator !=(UserOperationResponseImmutable left, UserOperationResponseImmutable right) {
            return !(left == right);
        }
    }

    public readonly partial struct UserOperationResponseImmutable {
        /// <summary>
        /// Plain getters over the message; an unset bool reads as false and an unset string as
        /// empty.
        /// </summary>
        public bool IsValid => _impl.IsValid;

        public string Reason => _impl.Reason;

        public UserOperationResponseImmutable @with(bool? is_valid = null, string reason = null) 
        {
        
            var newValue = new UserOperationResponse
            {
                IsValid = is_valid ?? _impl.IsValid, 
                Reason = reason ?? _impl.Reason
            };

            return new UserOperationResponseImmutable(newValue, clone: false);
        }
    }
}
