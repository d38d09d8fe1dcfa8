/*
 * Wraps a ChannelReply message in a read-only struct that hands out its channel, updates, trade
 * log, request log and snapshot as further read-only wrappers. The public constructor keeps a
 * clone of its argument, while the implicit conversion and with keep the given or freshly built
 * message itself. Equality, hashing, text and serialization go to the held message, and with
 * returns a new wrapper instead of changing this one.
 */
using System;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
#pragma warning disable 1591, 0612, 3021
#region Messages
namespace briribex.co2
{
    #region Messages
    /// <summary>Immutable wrapper around a ChannelReply message.</summary>
    public readonly struct ChannelReplyImmutable : briribex.api.IImmutableMessage
    {
        #region Fields
        /// <summary>
        /// Sole state of the struct. A default-valued instance leaves it null, so the members that
        /// read it throw NullReferenceException.
        /// </summary>
        private readonly ChannelReply _impl;
        public static MessageDescriptor Descriptor => ChannelReply.Descriptor;
        #endregion

        #region IImmutableMessage
        MessageDescriptor briribex.api.IImmutableMessage.Descriptor => ChannelReply.Descriptor;
        public int CalculateSize() => this._impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => this._impl.WriteTo(output);
        #endregion

        #region Constructors
        public ChannelReplyImmutable(ChannelReply src)
        {
            if (src == null)
            {
                throw new NullReferenceException("ChannelReply");
            }
            this._impl = src.Clone();
        }

        /// <summary>
        /// With clone false the given instance is kept, so any later change made to it through
        /// another reference shows through this wrapper.
        /// </summary>
        private ChannelReplyImmutable(ChannelReply src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException("ChannelReply");
            }
            this._impl = clone ? src.Clone() : src;
        }

        /// <summary>Returns a mutable copy of this struct as a ChannelReply.</summary>
        public ChannelReply CloneToMutable()
        {
            return this._impl.Clone();
        }

        /// <summary>
        /// Wraps without copying, so the result shares the caller's message; a null message gives a
        /// null nullable. The getters and sequences below use this conversion.
        /// </summary>
        public static implicit operator ChannelReplyImmutable?(ChannelReply other) =>
            other == null ? (ChannelReplyImmutable?)null : new ChannelReplyImmutable(other, false);
        #endregion

        #region Equality and comparison operations
        public override bool Equals(object other) => other is ChannelReplyImmutable && Equals((ChannelReplyImmutable)other);
        public bool Equals(ChannelReplyImmutable other) => this._impl.Equals(other._impl);
        public bool Equals(ChannelReplyImmutable? other)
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
        /// Static object.Equals boxes both sides into separate objects, so it ends in the
        /// Equals(object) override above and compares the held messages.
        /// </summary>
        public static bool operator ==(ChannelReplyImmutable left, ChannelReplyImmutable right) => Equals(left, right);
        public static bool operator !=(ChannelReplyImmutable left, ChannelReplyImmutable right) => !(left == right);
        #endregion

        #region Properties
        public SecurityChannelImmutable Channel
        {
            get
            {
                // An unset channel throws instead of returning an empty wrapper; test HasChannel
                // first.
                if(this._impl.Channel == null)
                {
                    throw new NullReferenceException("Channel");
                }
                return ((SecurityChannelImmutable?)this._impl.Channel).Value;
            }
        }

        public bool HasChannel => this._impl.Channel != null;
        /// <summary>
        /// Lazy: each enumeration wraps the current elements again, each wrapper sharing its
        /// message with the list held here.
        /// </summary>
        public System.Collections.Generic.IEnumerable<ChannelUpdateImmutable> Updates =>
            this._impl.Updates.Select(t => ((ChannelUpdateImmutable?)t).Value);
        public System.Collections.Generic.IEnumerable<TradeMessageImmutable> TradeLog =>
            this._impl.TradeLog.Select(t => ((TradeMessageImmutable?)t).Value);
        public System.Collections.Generic.IEnumerable<QuoteRequestMessageImmutable> RfqLog =>
            this._impl.RfqLog.Select(t => ((QuoteRequestMessageImmutable?)t).Value);
        public ChannelSnapshotImmutable Snapshot
        {
            get
            {
                if(this._impl.Snapshot == null)
                {
                    throw new NullReferenceException("Snapshot");
                }
                return ((ChannelSnapshotImmutable?)this._impl.Snapshot).Value;
            }
        }

        public bool HasSnapshot => this._impl.Snapshot != null;
        #endregion

        #region Methods
        /// <summary>
        /// Each null argument keeps the current value, so a field cannot be cleared this way,
        /// though an empty sequence does replace a list: with(updates: new ChannelUpdate[0]) keeps
        /// the channel, both logs and the snapshot and drops every update.
        /// </summary>
        public ChannelReplyImmutable with(SecurityChannel channel = null, System.Collections.Generic.IEnumerable<ChannelUpdate> updates = null, System.Collections.Generic.IEnumerable<TradeMessage> trade_log = null, System.Collections.Generic.IEnumerable<QuoteRequestMessage> rfq_log = null, ChannelSnapshot snapshot = null)
        {
            // Kept or passed nested messages go in by reference, so the new reply shares them with
            // this one and with the caller.
            var result = new ChannelReply
            {
                Channel = channel ?? _impl.Channel
            };
            result.Updates.AddRange(updates ?? _impl.Updates);
            result.TradeLog.AddRange(trade_log ?? _impl.TradeLog);
            result.RfqLog.AddRange(rfq_log ?? _impl.RfqLog);
            result.Snapshot = snapshot ?? _impl.Snapshot;
            // The message was just built here and nothing else holds it, so no clone is needed.
            return new ChannelReplyImmutable(result, false);
        }
        #endregion
    }
    #endregion

}
#endregion

#pragma warning restore 1591, 0612, 3021
