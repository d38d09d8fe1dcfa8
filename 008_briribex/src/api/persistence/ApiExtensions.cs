/*
 * Provides read-only struct views over the RetrieveRequest, RetrieveAllRequest, RetrieveResponse
 * and NamespaceSubArgs messages. Each struct holds one message and forwards size, serialization,
 * equality, hashing and text to it, exposing its fields as read-only properties. Values come from
 * the public constructor, which clones, or from the implicit conversion or a with method, which
 * wrap without cloning. CloneToMutable hands back a separate mutable copy for editing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf.Collections;

namespace briribex.api.persistence
{
    /// <summary>
    /// Represents immutable interface to the given message.
    ///
    /// However the message content is not deep copied during conversion process
    /// so care must be taken
    /// </summary>
    public readonly struct RetrieveRequestImmutable : IImmutableMessage
    {
        /// <summary>
        /// The only state. It is null in a default-constructed struct, so every member that uses it
        /// would throw there.
        /// </summary>
        private readonly RetrieveRequest _impl;

        /// <summary>
        /// Forwards to the message type, so the struct and its message report the same schema.
        /// </summary>
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor =>
            RetrieveRequest.Descriptor;

        /// <summary>
        /// Lets code holding only an IImmutableMessage read the descriptor through an instance.
        /// </summary>
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor =>
            RetrieveRequest.Descriptor;

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Clones, so the caller may keep changing src without affecting this value.
        /// </summary>
        public RetrieveRequestImmutable(RetrieveRequest src)
        {
            if (src == null) throw new NullReferenceException(nameof(RetrieveRequest));
            _impl = src.Clone();
        }

        /// <summary>
        /// Used by the conversion and by with. With clone false, src is shared rather than copied.
        /// </summary>
        private RetrieveRequestImmutable(RetrieveRequest src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(RetrieveRequest));
            _impl = clone ? src.Clone() : src;
        }

        public RetrieveRequest CloneToMutable()
        {
            // Returns a copy, so edits to it never reach the wrapped message.
            return _impl.Clone();
        }

        public static implicit operator RetrieveRequestImmutable?(RetrieveRequest other)
        {
            // A null message becomes an empty Nullable. Otherwise src is shared, so later edits to
            // it show through the result.
            return other == null ? new RetrieveRequestImmutable?() : new RetrieveRequestImmutable(other, false);
        }

        public override bool Equals(object other)
        {
            return other is RetrieveRequestImmutable temp && Equals(temp);
        }

        public bool Equals(RetrieveRequestImmutable other)
        {
            // Delegates to the message's value equality, so two structs over distinct but equal
            // messages compare equal.
            return _impl.Equals(other._impl);
        }

        public bool Equals(RetrieveRequestImmutable? other)
        {
            if (!other.HasValue) return false;
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode()
        {
            return _impl.GetHashCode();
        }

        public override string ToString()
        {
            return _impl.ToString();
        }

        public static bool operator ==(RetrieveRequestImmutable left,
            RetrieveRequestImmutable right)
        {
            // Resolves to static object.Equals, which boxes both structs and calls the
            // Equals(object) override.
            return Equals(left, right);
        }

        public static bool operator !=(RetrieveRequestImmutable left,
            RetrieveRequestImmutable right)
        {
            return !(left == right);
        }

        public string Ns => _impl.Ns;
        /// <summary>
        /// Select yields a lazy LINQ sequence instead of the RepeatedField, so a cast back to the
        /// collection fails. Enumeration reads the wrapped message's list at that moment.
        /// </summary>
        public IEnumerable<string> Key => _impl.Key.Select(t => t);

        /// <summary>
        /// Null arguments keep the current values; to empty Key, pass an empty sequence. Example:
        /// with(key: new[] {"a"}) on Ns "n" and Key ["x", "y"] gives Ns "n" and Key ["a"].
        /// </summary>
        public RetrieveRequestImmutable with(string ns = null, IEnumerable<string> key = null)
        {
            var dst = new RetrieveRequest {Ns = ns ?? _impl.Ns};
            // AddRange copies the strings into the new message's own list, so the two requests
            // never share a list.
            dst.Key.AddRange(key ?? _impl.Key);
            return new RetrieveRequestImmutable(dst, false);
        }
    }

    /// <summary>
    /// Represents immutable interface to the given message.
    ///
    /// However the message content is not deep copied during conversion process
    /// so care must be taken
    /// </summary>
    public readonly struct RetrieveAllRequestImmutable : IImmutableMessage
    {
        private readonly RetrieveAllRequest _impl;

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor =>
            RetrieveAllRequest.Descriptor;

        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor =>
            RetrieveAllRequest.Descriptor;

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        public RetrieveAllRequestImmutable(RetrieveAllRequest src)
        {
            if (src == null) throw new NullReferenceException(nameof(RetrieveAllRequest));
            // Clones, so the caller's later edits to src do not reach this value.
            _impl = src.Clone();
        }

        private RetrieveAllRequestImmutable(RetrieveAllRequest src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(RetrieveAllRequest));
            _impl = clone ? src.Clone() : src;
        }

        public RetrieveAllRequest CloneToMutable()
        {
            return _impl.Clone();
        }

        public static implicit operator RetrieveAllRequestImmutable?(RetrieveAllRequest other)
        {
            return other == null ? new RetrieveAllRequestImmutable?() : new RetrieveAllRequestImmutable(other, false);
        }

        public override bool Equals(object other)
        {
            return other is RetrieveAllRequestImmutable temp && Equals(temp);
        }

        public bool Equals(RetrieveAllRequestImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(RetrieveAllRequestImmutable? other)
        {
            if (!other.HasValue) return false;
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode()
        {
            return _impl.GetHashCode();
        }

        public override string ToString()
        {
            return _impl.ToString();
        }

        public static bool operator ==(RetrieveAllRequestImmutable left,
            RetrieveAllRequestImmutable right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(RetrieveAllRequestImmutable left,
            RetrieveAllRequestImmutable right)
        {
            return !(left == right);
        }

        public string Ns => _impl.Ns;

        /// <summary>
        /// A null ns keeps the current namespace, and "" sets it to empty. The fresh message is
        /// owned only by the result.
        /// </summary>
        public RetrieveAllRequestImmutable with(string ns = null)
        {
            return new RetrieveAllRequestImmutable(
                new RetrieveAllRequest {Ns = ns ?? _impl.Ns}, false);
        }
    }

    /// <summary>
    /// Represents immutable interface to the given message.
    ///
    /// However the message content is not deep copied during conversion process
    /// so care must be taken
    /// </summary>
    public readonly struct RetrieveResponseImmutable : IImmutableMessage
    {
        private readonly RetrieveResponse _impl;

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor =>
            RetrieveResponse.Descriptor;

        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor =>
            RetrieveResponse.Descriptor;

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        public RetrieveResponseImmutable(RetrieveResponse src)
        {
            if (src == null) throw new NullReferenceException(nameof(RetrieveResponse));
            // Clones the whole response, including its records, so this value is separate from
            // src.
            _impl = src.Clone();
        }

        private RetrieveResponseImmutable(RetrieveResponse src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(RetrieveResponse));
            _impl = clone ? src.Clone() : src;
        }

        public RetrieveResponse CloneToMutable()
        {
            return _impl.Clone();
        }

        public static implicit operator RetrieveResponseImmutable?(RetrieveResponse other)
        {
            return other == null ? new RetrieveResponseImmutable?() : new RetrieveResponseImmutable(other, false);
        }

        public override bool Equals(object other)
        {
            return other is RetrieveResponseImmutable temp && Equals(temp);
        }

        public bool Equals(RetrieveResponseImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(RetrieveResponseImmutable? other)
        {
            if (!other.HasValue) return false;
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode()
        {
            return _impl.GetHashCode();
        }

        public override string ToString()
        {
            return _impl.ToString();
        }

        public static bool operator ==(RetrieveResponseImmutable left,
            RetrieveResponseImmutable right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(RetrieveResponseImmutable left,
            RetrieveResponseImmutable right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Returns the enum value itself, which cannot reach back into the message.
        /// </summary>
        public RetrieveResponse.Types.Result Result => _impl.Result;

        /// <summary>
        /// Each Record is converted by the cast to RecordImmutable as the sequence is enumerated,
        /// so callers get no mutable Record from this property.
        /// </summary>
        public IEnumerable<RecordImmutable> Record => _impl.Record.Select(t => (RecordImmutable) t);

        /// <summary>
        /// result is a nullable enum so that null can mean "keep the current value"; a null record
        /// sequence likewise copies the current records.
        /// </summary>
        public RetrieveResponseImmutable with(RetrieveResponse.Types.Result? result = null,
            IEnumerable<Record> record = null)
        {
            var dst = new RetrieveResponse();
            dst.Result = result ?? _impl.Result;
            // Records are added by reference, so the new response and this one share the same
            // Record instances, and editing one through either response changes both.
            dst.Record.AddRange(record ?? _impl.Record);
            return new RetrieveResponseImmutable(dst, false);
        }
    }

    /// <summary>
    /// Represents immutable interface to the given message.
    ///
    /// However the message content is not deep copied during conversion process
    /// so care must be taken
    /// </summary>
    public readonly struct NamespaceSubArgsImmutable : IImmutableMessage
    {
        private readonly NamespaceSubArgs _impl;

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor =>
            NamespaceSubArgs.Descriptor;

        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor =>
            NamespaceSubArgs.Descriptor;

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        public NamespaceSubArgsImmutable(NamespaceSubArgs src)
        {
            if (src == null) throw new NullReferenceException(nameof(NamespaceSubArgs));
            // Clones, so the caller's later edits to src do not reach this value.
            _impl = src.Clone();
        }

        private NamespaceSubArgsImmutable(NamespaceSubArgs src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(NamespaceSubArgs));
            _impl = clone ? src.Clone() : src;
        }

        public NamespaceSubArgs CloneToMutable()
        {
            return _impl.Clone();
        }

        public static implicit operator NamespaceSubArgsImmutable?(NamespaceSubArgs other)
        {
            return other == null ? new NamespaceSubArgsImmutable?() : new NamespaceSubArgsImmutable(other, false);
        }

        public override bool Equals(object other)
        {
            return other is NamespaceSubArgsImmutable temp && Equals(temp);
        }

        public bool Equals(NamespaceSubArgsImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(NamespaceSubArgsImmutable? other)
        {
            if (!other.HasValue) return false;
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode()
        {
            return _impl.GetHashCode();
        }

        public override string ToString()
        {
            return _impl.ToString();
        }

        public static bool operator ==(NamespaceSubArgsImmutable left,
            NamespaceSubArgsImmutable right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(NamespaceSubArgsImmutable left,
            NamespaceSubArgsImmutable right)
        {
            return !(left == right);
        }

        public string Ns => _impl.Ns;

        /// <summary>
        /// Only a non-null ns replaces the current one, and the fresh message is wrapped without a
        /// copy.
        /// </summary>
        public NamespaceSubArgsImmutable with(string ns = null)
        {
            return new NamespaceSubArgsImmutable(
                new NamespaceSubArgs {Ns = ns ?? _impl.Ns}, false);
        }
    }
}
