/*
 * Wraps a generated ImpliedVolQuery protobuf message in a read-only struct that exposes only its
 * descriptor, serialization, equality, hashing and text form, each forwarded to the one wrapped
 * instance. The public constructor and CloneToMutable copy the message, so neither the caller's
 * original nor the returned copy can change what the wrapper holds; the implicit conversion wraps
 * the given instance directly instead. Equality and hashing are those of the wrapped message, so
 * two wrappers around separately built but field-equal queries compare equal.
 */
using briribex.api.analytics;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.api.analytics
{
    public readonly struct ImpliedVolQueryImmutable : IImmutableMessage
    {
        private readonly ImpliedVolQuery _impl;

        /// <summary>Descriptor for this message.</summary>
        public static pbr::MessageDescriptor Descriptor { get { return briribex.api.analytics.ImpliedVolQuery.Descriptor; } }
        pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return briribex.api.analytics.ImpliedVolQuery.Descriptor; } }

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(pb::CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        public ImpliedVolQueryImmutable(ImpliedVolQuery src)
        {
            if (null == ((object)src))
            {
                throw new System.NullReferenceException("ImpliedVolQuery");
            }
            _impl = src.Clone();
        }

        private ImpliedVolQueryImmutable(ImpliedVolQuery src, bool clone)
        {
            if (null == ((object)src))
            {
                throw new System.NullReferenceException("ImpliedVolQuery");
            }
            // With clone false the given instance is stored as is, so later changes to it show
            // through the wrapper.
            this._impl = clone ? src.Clone() : src;
        }

        public ImpliedVolQuery CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// A null message converts to a null wrapper instead of throwing, unlike the public
        /// constructor; a non-null one is wrapped without a copy.
        /// </summary>
        public static implicit operator ImpliedVolQueryImmutable?(ImpliedVolQuery other)
        {
            if ((object)other == null)
            {
                return null;
            }
            return new ImpliedVolQueryImmutable(other, false);
        }

        public override bool Equals(object other)
        {
            return other is ImpliedVolQueryImmutable && Equals((ImpliedVolQueryImmutable)other);
        }

        public bool Equals(ImpliedVolQueryImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(ImpliedVolQueryImmutable? other)
        {
            if (other == null)
            {
                return false;
            }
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

        public static bool operator ==(ImpliedVolQueryImmutable left, ImpliedVolQueryImmutable right)
        {
            // object.Equals boxes both sides and, as neither box is null, reaches Equals(object)
            // and then the wrapped messages' own comparison.
            return object.Equals(left, right);
        }

        public static bool operator !=(ImpliedVolQueryImmutable left, ImpliedVolQueryImmutable right)
        {
            return !(left == right);
        }

        public ImpliedVolQueryImmutable with()
        {
            // Takes no arguments and carries nothing over: the result wraps a new, empty
            // ImpliedVolQuery whatever this instance holds.
            return new ImpliedVolQueryImmutable(new ImpliedVolQuery(), false);
        }
    }
}
