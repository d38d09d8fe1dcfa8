/*
 * Wraps a TopBookMessage in a read-only struct exposing an optional bid and ask, each a
 * PriceSizeMessageImmutable, and optional bid and ask statistics, each a
 * LevelStatsMessageImmutable. Each getter throws when its part is unset, so callers check the
 * matching Has property first. The public constructor keeps a clone of its argument, while the
 * implicit conversion and with keep the given or freshly built message, and equality, hashing,
 * text and serialization go to the held message.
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
    /// <summary>Immutable wrapper around a TopBookMessage message.</summary>
    public readonly struct TopBookMessageImmutable : briribex.api.IImmutableMessage
    {
        #region Fields
        /// <summary>
        /// Only state; null in a default-valued struct, where the members that read it throw
        /// NullReferenceException.
        /// </summary>
        private readonly TopBookMessage _impl;
        public static MessageDescriptor Descriptor => TopBookMessage.Descriptor;
        #endregion

        #region IImmutableMessage
        MessageDescriptor briribex.api.IImmutableMessage.Descriptor => TopBookMessage.Descriptor;
        public int CalculateSize() => this._impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => this._impl.WriteTo(output);
        #endregion

        #region Constructors
        public TopBookMessageImmutable(TopBookMessage src)
        {
            if (src == null)
            {
                throw new NullReferenceException("TopBookMessage");
            }
            this._impl = src.Clone();
        }

        /// <summary>
        /// Stores src itself when clone is false, so later changes made through another reference
        /// to it show here.
        /// </summary>
        private TopBookMessageImmutable(TopBookMessage src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException("TopBookMessage");
            }
            this._impl = clone ? src.Clone() : src;
        }

        /// <summary>Returns a mutable copy of this struct as a TopBookMessage.</summary>
        public TopBookMessage CloneToMutable()
        {
            return this._impl.Clone();
        }

        /// <summary>
        /// No copy: the result shares other; null converts to a null nullable.
        /// </summary>
        public static implicit operator TopBookMessageImmutable?(TopBookMessage other) =>
            other == null ? (TopBookMessageImmutable?)null : new TopBookMessageImmutable(other, false);
        #endregion

        #region Equality and comparison operations
        public override bool Equals(object other) => other is TopBookMessageImmutable && Equals((TopBookMessageImmutable)other);
        public bool Equals(TopBookMessageImmutable other) => this._impl.Equals(other._impl);
        public bool Equals(TopBookMessageImmutable? other)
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
        /// Static object.Equals boxes both sides, so comparison ends in Equals(object) and then in
        /// the held messages' Equals.
        /// </summary>
        public static bool operator ==(TopBookMessageImmutable left, TopBookMessageImmutable right) => Equals(left, right);
        public static bool operator !=(TopBookMessageImmutable left, TopBookMessageImmutable right) => !(left == right);
        #endregion

        #region Properties
        public PriceSizeMessageImmutable Bid
        {
            get
            {
                // An unset bid throws rather than yielding an empty price; HasBid reports whether
                // it is set.
                if(this._impl.Bid == null)
                {
                    throw new NullReferenceException("Bid");
                }
                // The returned wrapper shares the bid message held here, through the non-copying
                // conversion.
                return ((PriceSizeMessageImmutable?)this._impl.Bid).Value;
            }
        }

        public bool HasBid => this._impl.Bid != null;
        public PriceSizeMessageImmutable Ask
        {
            get
            {
                if(this._impl.Ask == null)
                {
                    throw new NullReferenceException("Ask");
                }
                return ((PriceSizeMessageImmutable?)this._impl.Ask).Value;
            }
        }

        public bool HasAsk => this._impl.Ask != null;
        public LevelStatsMessageImmutable BidStats
        {
            get
            {
                // Same pattern for the stats: null check, then a wrapper that shares the nested
                // message.
                if(this._impl.BidStats == null)
                {
                    throw new NullReferenceException("BidStats");
                }
                return ((LevelStatsMessageImmutable?)this._impl.BidStats).Value;
            }
        }

        public bool HasBidStats => this._impl.BidStats != null;
        public LevelStatsMessageImmutable AskStats
        {
            get
            {
                if(this._impl.AskStats == null)
                {
                    throw new NullReferenceException("AskStats");
                }
                return ((LevelStatsMessageImmutable?)this._impl.AskStats).Value;
            }
        }

        public bool HasAskStats => this._impl.AskStats != null;
        #endregion

        #region Methods
        /// <summary>
        /// A null argument keeps the current part, so this cannot unset one, and an unset part
        /// stays unset. For example, with(ask: a) keeps Bid, BidStats and AskStats and sets Ask to
        /// a. Kept and passed parts go in by reference, so the result shares them with this wrapper
        /// and with the caller.
        /// </summary>
        public TopBookMessageImmutable with(PriceSizeMessage bid = null, PriceSizeMessage ask = null, LevelStatsMessage bid_stats = null, LevelStatsMessage ask_stats = null) =>
            new TopBookMessageImmutable(new TopBookMessage
            {
                Bid = bid ?? _impl.Bid,
                Ask = ask ?? _impl.Ask,
                BidStats = bid_stats ?? _impl.BidStats,
                AskStats = ask_stats ?? _impl.AskStats
            }, false);
        #endregion
    }
    #endregion

}
#endregion

#pragma warning restore 1591, 0612, 3021
