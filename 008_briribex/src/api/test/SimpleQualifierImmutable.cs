/*
 * Wraps a SimpleQualifier message in a read-only struct. The public constructor stores a clone, so
 * later edits to the source do not show through, and CloneToMutable hands back a fresh copy. Size,
 * serialization, equality, hashing and text all delegate to the wrapped message. The implicit
 * conversion and with both store their message without cloning.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace briribex.api.test
{
    public readonly struct SimpleQualifierImmutable : IImmutableMessage
    {
        private readonly SimpleQualifier _impl;

        public static MessageDescriptor Descriptor { get { return SimpleQualifier.Descriptor; } }
        MessageDescriptor IImmutableMessage.Descriptor { get { return SimpleQualifier.Descriptor; } }

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        public SimpleQualifierImmutable(SimpleQualifier src)
        {
            // A null source is rejected with NullReferenceException, not ArgumentNullException.
            if (src == null) { throw new NullReferenceException("SimpleQualifier"); }
            _impl = src.Clone();
        }

        private SimpleQualifierImmutable(SimpleQualifier src, bool clone)
        {
            if (src == null) { throw new NullReferenceException("SimpleQualifier"); }
            // Internal callers pass false only when the message is new or is meant to be shared.
            _impl = clone ? src.Clone() : src;
        }

        public SimpleQualifier CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// Null maps to a null nullable. Otherwise the caller's own message is wrapped without a
        /// copy, so changing it afterwards changes this value too.
        /// </summary>
        public static implicit operator SimpleQualifierImmutable?(SimpleQualifier other)
        {
            if (other == null) { return null; }
            return new SimpleQualifierImmutable(other, false);
        }

        public override bool Equals(object other)
        {
            return other is SimpleQualifierImmutable && Equals((SimpleQualifierImmutable)other);
        }

        public bool Equals(SimpleQualifierImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(SimpleQualifierImmutable? other)
        {
            if(other == null) { return false; }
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

        public static bool operator ==(SimpleQualifierImmutable left, SimpleQualifierImmutable right)
        {
            // This resolves to the static object.Equals, which boxes both sides and ends in the
            // override above, so the comparison is by the wrapped messages' contents.
            return Equals(left, right);
        }
        public static bool operator !=(SimpleQualifierImmutable left, SimpleQualifierImmutable right)
        {
            return !(left == right);
        }


        public string Symbol { get { return _impl.Symbol; } }
        public SimpleQualifierImmutable with(string symbol = null)
        {
            // Only null falls back to the current symbol. On a value with Symbol "A", with() keeps
            // "A", with("B") gives "B", and an empty string is stored as given.
            return new SimpleQualifierImmutable(new SimpleQualifier { Symbol = symbol ?? _impl.Symbol }, false);
        }
    }
}
