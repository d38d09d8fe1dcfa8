/*
 * Wraps a PriceSizeMessage, with Mantissa, Exponent and Size fields, in a read-only struct. A
 * clone of the argument is kept by the public constructor, the argument itself by the implicit
 * conversion. with makes a new message from the current values and any given replacements, and
 * equality, hashing, text and serialization all go to the held message. TopBookMessageImmutable
 * hands out its Bid and Ask as this type.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
#pragma warning disable 1591, 0612, 3021
#region Messages
namespace briribex.co2
{
    #region Messages
    /// <summary>Immutable wrapper around a PriceSizeMessage message.</summary>
    public readonly struct PriceSizeMessageImmutable : briribex.api.IImmutableMessage
    {
        #region Fields
        /// <summary>
        /// Null in a default-valued struct; the members that read it then throw
        /// NullReferenceException.
        /// </summary>
        private readonly PriceSizeMessage _impl;
        public static MessageDescriptor Descriptor => PriceSizeMessage.Descriptor;
        #endregion

        #region IImmutableMessage
        MessageDescriptor briribex.api.IImmutableMessage.Descriptor => PriceSizeMessage.Descriptor;
        public int CalculateSize() => this._impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => this._impl.WriteTo(output);
        #endregion

        #region Constructors
        public PriceSizeMessageImmutable(PriceSizeMessage src)
        {
            if (src == null)
            {
                throw new NullReferenceException("PriceSizeMessage");
            }
            this._impl = src.Clone();
        }

        /// <summary>
        /// A false clone flag stores src itself; with relies on it for the message it has just
        /// built.
        /// </summary>
        private PriceSizeMessageImmutable(PriceSizeMessage src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException("PriceSizeMessage");
            }
            this._impl = clone ? src.Clone() : src;
        }

        /// <summary>Returns a mutable copy of this struct as a PriceSizeMessage.</summary>
        public PriceSizeMessage CloneToMutable()
        {
            return this._impl.Clone();
        }

        /// <summary>
        /// Shares the caller's message rather than copying it; a null message gives a null
        /// nullable, not an exception.
        /// </summary>
        public static implicit operator PriceSizeMessageImmutable?(PriceSizeMessage other) =>
            other == null ? (PriceSizeMessageImmutable?)null : new PriceSizeMessageImmutable(other, false);
        #endregion

        #region Equality and comparison operations
        /// <summary>
        /// A boxed nullable holding a value boxes as the plain struct and so passes the type test.
        /// </summary>
        public override bool Equals(object other) => other is PriceSizeMessageImmutable && Equals((PriceSizeMessageImmutable)other);
        public bool Equals(PriceSizeMessageImmutable other) => this._impl.Equals(other._impl);
        public bool Equals(PriceSizeMessageImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }
            return this._impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => this._impl.GetHashCode();
        public override string ToString() => this._impl.ToString();
        public static bool operator ==(PriceSizeMessageImmutable left, PriceSizeMessageImmutable right) => Equals(left, right);
        public static bool operator !=(PriceSizeMessageImmutable left, PriceSizeMessageImmutable right) => !(left == right);
        #endregion

        #region Properties
        public long Mantissa => _impl.Mantissa;
        public int Exponent => _impl.Exponent;
        public long Size => _impl.Size;
        #endregion

        #region Methods
        /// <summary>
        /// Only arguments that are null fall back to the current field: with(size: 0) on 1250, -2,
        /// 300 yields 1250, -2, 0. Scalar values are copied, so the result shares no state with
        /// this wrapper.
        /// </summary>
        public PriceSizeMessageImmutable with(long? mantissa = null, int? exponent = null, long? size = null) =>
            new PriceSizeMessageImmutable(new PriceSizeMessage
            {
                Mantissa = mantissa ?? _impl.Mantissa,
                Exponent = exponent ?? _impl.Exponent,
                Size = size ?? _impl.Size
            }, false);
        #endregion
    }
    #endregion

}
#endregion

#pragma warning restore 1591, 0612, 3021
