/*
 * Wraps a LevelStatsMessage in a read-only struct exposing its three unsigned counters. The public
 * constructor keeps a clone of the given message, while the implicit conversion keeps the caller's
 * instance itself. Equality, hashing, text and serialization go to the held message, and with
 * builds a fresh message with some counters replaced and wraps it.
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
    /// <summary>Immutable wrapper around a LevelStatsMessage message.</summary>
    public readonly struct LevelStatsMessageImmutable : briribex.api.IImmutableMessage
    {
        #region Fields
        /// <summary>
        /// Only state; null in a default-valued struct, where the members that read it throw
        /// NullReferenceException.
        /// </summary>
        private readonly LevelStatsMessage _impl;
        public static MessageDescriptor Descriptor => LevelStatsMessage.Descriptor;
        #endregion

        #region IImmutableMessage
        MessageDescriptor briribex.api.IImmutableMessage.Descriptor => LevelStatsMessage.Descriptor;
        public int CalculateSize() => this._impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => this._impl.WriteTo(output);
        #endregion

        #region Constructors
        public LevelStatsMessageImmutable(LevelStatsMessage src)
        {
            if (src == null)
            {
                throw new NullReferenceException("LevelStatsMessage");
            }
            this._impl = src.Clone();
        }

        /// <summary>
        /// Stores src itself when clone is false; with uses that for its newly built message.
        /// </summary>
        private LevelStatsMessageImmutable(LevelStatsMessage src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException("LevelStatsMessage");
            }
            this._impl = clone ? src.Clone() : src;
        }

        /// <summary>Returns a mutable copy of this struct as a LevelStatsMessage.</summary>
        public LevelStatsMessage CloneToMutable()
        {
            return this._impl.Clone();
        }

        /// <summary>
        /// No copy is made, so later changes to other show through the result. Null maps to a null
        /// nullable.
        /// </summary>
        public static implicit operator LevelStatsMessageImmutable?(LevelStatsMessage other) =>
            other == null ? (LevelStatsMessageImmutable?)null : new LevelStatsMessageImmutable(other, false);
        #endregion

        #region Equality and comparison operations
        public override bool Equals(object other) => other is LevelStatsMessageImmutable && Equals((LevelStatsMessageImmutable)other);
        public bool Equals(LevelStatsMessageImmutable other) => this._impl.Equals(other._impl);
        public bool Equals(LevelStatsMessageImmutable? other)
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
        /// Boxes both sides and reaches Equals(object), which compares the held messages.
        /// </summary>
        public static bool operator ==(LevelStatsMessageImmutable left, LevelStatsMessageImmutable right) => Equals(left, right);
        public static bool operator !=(LevelStatsMessageImmutable left, LevelStatsMessageImmutable right) => !(left == right);
        #endregion

        #region Properties
        /// <summary>
        /// Read straight from the held message on each access.
        /// </summary>
        public uint OrderCount => _impl.OrderCount;
        public uint OrderMax => _impl.OrderMax;
        public uint OrderStdev => _impl.OrderStdev;
        #endregion

        #region Methods
        /// <summary>
        /// A null argument keeps the current counter, while zero is a real value and is written:
        /// with(order_max: 0) on counts 5, 9, 2 gives 5, 0, 2. Only numbers are copied, so the new
        /// wrapper shares nothing with this one.
        /// </summary>
        public LevelStatsMessageImmutable with(uint? order_count = null, uint? order_max = null, uint? order_stdev = null) =>
            new LevelStatsMessageImmutable(new LevelStatsMessage
            {
                OrderCount = order_count ?? _impl.OrderCount,
                OrderMax = order_max ?? _impl.OrderMax,
                OrderStdev = order_stdev ?? _impl.OrderStdev
            }, false);
        #endregion
    }
    #endregion

}
#endregion

#pragma warning restore 1591, 0612, 3021
