/*
 * Wraps a PriceMessage in a read-only struct with two numeric fields, Mantissa and Exponent. The
 * public constructor keeps a clone of its argument, the implicit conversion keeps the argument
 * itself, and with builds a new message from the old values and any replacements. Equality,
 * hashing, text and serialization are handed to the held message.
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
    /// <summary>Immutable wrapper around a PriceMessage message.</summary>
    public readonly struct PriceMessageImmutable : briribex.api.IImmutableMessage
    {
        #region Fields
        /// <summary>
        /// Only state; a default-valued struct leaves it null, so the members that read it then
        /// throw NullReferenceException.
        /// </summary>
        private readonly PriceMessage _impl;
        public static MessageDescriptor Descriptor => PriceMessage.Descriptor;
        #endregion

        #region IImmutableMessage
        MessageDescriptor briribex.api.IImmutableMessage.Descriptor => PriceMessage.Descriptor;
        public int CalculateSize() => this._impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => this._impl.WriteTo(output);
        #endregion

        #region Constructors
        public PriceMessageImmutable(PriceMessage src)
        {
            if (src == null)
            {
                throw new NullReferenceException("PriceMessage");
            }
            // The clone keeps later edits to src out of this wrapper.
            this._impl = src.Clone();
        }

        private PriceMessageImmutable(PriceMessage src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException("PriceMessage");
            }
            this._impl = clone ? src.Clone() : src;
        }

        /// <summary>Returns a mutable copy of this struct as a PriceMessage.</summary>
        public PriceMessage CloneToMutable()
        {
            return this._impl.Clone();
        }

        /// <summary>
        /// Wraps the caller's instance without copying, so its later changes show through; null
        /// converts to a null nullable.
        /// </summary>
        public static implicit operator PriceMessageImmutable?(PriceMessage other) =>
            other == null ? (PriceMessageImmutable?)null : new PriceMessageImmutable(other, false);
        #endregion

        #region Equality and comparison operations
        public override bool Equals(object other) => other is PriceMessageImmutable && Equals((PriceMessageImmutable)other);
        public bool Equals(PriceMessageImmutable other) => this._impl.Equals(other._impl);
        /// <summary>
        /// A null nullable is never equal to a wrapper that holds a value.
        /// </summary>
        public bool Equals(PriceMessageImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }
            return this._impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => this._impl.GetHashCode();
        public override string ToString() => this._impl.ToString();
        /// <summary>
        /// Equals here is static object.Equals, which boxes both operands and ends in the
        /// Equals(object) override.
        /// </summary>
        public static bool operator ==(PriceMessageImmutable left, PriceMessageImmutable right) => Equals(left, right);
        public static bool operator !=(PriceMessageImmutable left, PriceMessageImmutable right) => !(left == right);
        #endregion

        #region Properties
        public long Mantissa => _impl.Mantissa;
        public int Exponent => _impl.Exponent;
        #endregion

        #region Methods
        /// <summary>
        /// Null means keep the current value, so 0 can still be set: with(exponent: 0) on mantissa
        /// 1250 and exponent -2 gives 1250 and 0. The fresh message is wrapped without a clone as
        /// nothing else refers to it.
        /// </summary>
        public PriceMessageImmutable with(long? mantissa = null, int? exponent = null) =>
            new PriceMessageImmutable(new PriceMessage
            {
                Mantissa = mantissa ?? _impl.Mantissa,
                Exponent = exponent ?? _impl.Exponent
            }, false);
        #endregion
    }
    #endregion

}
#endregion

#pragma warning restore 1591, 0612, 3021
