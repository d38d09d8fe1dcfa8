/*
 * Wraps the list-users request and response messages in read-only structs that hold the protobuf
 * message privately and pass size, writing, equality, hashing and text through to it. The request
 * exposes no fields, so its @with only makes a new empty request. The response exposes its users
 * as a lazily converted sequence of UserImmutable, plus an error string.
 */
#pragma warning disable CS0169
using System;
using System.Linq;

using Google.Protobuf;

using pb = global::Google.Protobuf;

namespace briribex.api.user {
    public readonly partial struct GetUsersRequestImmutable : IImmutableMessage {
        /// <summary>
        /// The wrapped request; a struct made with default leaves it null, and its members then
        /// throw.
        /// </summary>
        private readonly GetUsersRequest _impl;

        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor
        {
            get { return GetUsersRequest.Descriptor; }
        }

        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor
        {
            get { return GetUsersRequest.Descriptor; }
        }


        public int CalculateSize() {
            return _impl.CalculateSize();
        }

        public void WriteTo(pb::CodedOutputStream output) {
            _impl.WriteTo(output);
        }
    }

    public readonly partial struct GetUsersRequestImmutable : IEquatable<GetUsersRequestImmutable> {
        /// <summary>
        /// Copies src; null throws NullReferenceException naming GetUsersRequest.
        /// </summary>
        public GetUsersRequestImmutable(GetUsersRequest src)
        {
            if (src == null) throw new NullReferenceException(nameof(GetUsersRequest));
            
            _impl = src.Clone();
        }

        private GetUsersRequestImmutable(GetUsersRequest src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(GetUsersRequest));
            _impl = clone ? src.Clone() : src;
        }

        public GetUsersRequest CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// Null maps to a null nullable; anything else is wrapped without a copy.
        /// </summary>
        public static implicit operator GetUsersRequestImmutable?(GetUsersRequest other)
        {
            return other == null ? default(GetUsersRequestImmutable?) : new GetUsersRequestImmutable(other, false);
        }
        
        public override bool Equals(object other)
        {
            return other is GetUsersRequestImmutable && Equals((GetUsersRequestImmutable) other);
        }

        /// <summary>
        /// Compares the wrapped messages by content, so any two wrappers of empty requests are
        /// equal.
        /// </summary>
        public bool Equals(GetUsersRequestImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(GetUsersRequestImmutable? other)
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

        public static bool operator ==(GetUsersRequestImmutable left, GetUsersRequestImmutable right) {
            return Equals(left, right);
        }

        public static bool operator !=(GetUsersRequestImmutable left, GetUsersRequestImmutable right) {
            return !(left == right);
        }
    }

    public readonly partial struct GetUsersRequestImmutable {

        /// <summary>
        /// Takes no arguments and reads nothing from the current message, so it always returns a
        /// wrapper of a new empty GetUsersRequest.
        /// </summary>
        public GetUsersRequestImmutable @with()
        {

            var newValue = new GetUsersRequest();

            return new GetUsersRequestImmutable(newValue, clone: false);
        }
    }

    public readonly partial struct GetUsersResponseImmutable : IImmutableMessage {
        /// <summary>
        /// The wrapped response.
        /// </summary>
        private readonly GetUsersResponse _impl;

        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor
        {
            get { return GetUsersResponse.Descriptor; }
        }

        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor
        {
            get { return GetUsersResponse.Descriptor; }
        }


        public int CalculateSize() {
            return _impl.CalculateSize();
        }

        public void WriteTo(pb::CodedOutputStream output) {
            _impl.WriteTo(output);
        }
    }

    public readonly partial struct GetUsersResponseImmutable : IEquatable<GetUsersResponseImmutable> {
        /// <summary>
        /// Copies src, including its user list; null throws NullReferenceException.
        /// </summary>
        public GetUsersResponseImmutable(GetUsersResponse src)
        {
            if (src == null) throw new NullReferenceException(nameof(GetUsersResponse));
            
            _impl = src.Clone();
        }

        private GetUsersResponseImmutable(GetUsersResponse src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(GetUsersResponse));
            _impl = clone ? src.Clone() : src;
        }

        public GetUsersResponse CloneToMutable()
        {
            return _impl.Clone();
        }

        public static implicit operator GetUsersResponseImmutable?(GetUsersResponse other)
        {
            return other == null ? default(GetUsersResponseImmutable?) : new GetUsersResponseImmutable(other, false);
        }
        
        public override bool Equals(object other)
        {
            return other is GetUsersResponseImmutable && Equals((GetUsersResponseImmutable) other);
        }

        public bool Equals(GetUsersResponseImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        /// <summary>
        /// Returns false for an empty nullable; otherwise it compares content, including the order
        /// of Users.
        /// </summary>
        public bool Equals(GetUsersResponseImmutable? other)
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

        public static bool operator ==(GetUsersResponseImmutable left, GetUsersResponseImmutable right) {
            return Equals(left, right);
        }

        public static bool operator !=(GetUsersResponseImmutable left, GetUsersResponseImmutable right) {
            return !(left == right);
        }
    }

    public readonly partial struct GetUsersResponseImmutable {
        /// <summary>
        /// Deferred: each enumeration walks the current Users list again and wraps every element
        /// through UserImmutable's conversion without copying it.
        /// </summary>
        public System.Collections.Generic.IEnumerable<UserImmutable> Users => _impl.Users.Select(t => ((UserImmutable?)t).Value);

        /// <summary>
        /// An unset error reads as an empty string.
        /// </summary>
        public string Error => _impl.Error;

        public GetUsersResponseImmutable @with(System.Collections.Generic.IEnumerable<global::briribex.api.user.User> users = null, string error = null) 
        {
        
            var newValue = new GetUsersResponse();
            // AddRange puts the elements into the new message's own list, so adding to or removing
            // from the passed sequence later doesn't alter it.
            newValue.Users.AddRange(users ?? _impl.Users);
            newValue.Error = error ?? _impl.Error;

            // newValue was just built and is unshared, so it needs no clone.
            return new GetUsersResponseImmutable(newValue, clone: false);
        }
    }
}
