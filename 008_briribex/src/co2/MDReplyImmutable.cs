/*
 * Wraps an MDReply message, whose content is a list of ChannelReply messages, in a read-only
 * struct. The public constructor keeps a clone, while the implicit conversion and with keep the
 * given or newly built message unchanged. Channels hands each element out as a
 * ChannelReplyImmutable, and equality, hashing, text and serialization go to the held message.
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
    /// <summary>Immutable wrapper around a MDReply message.</summary>
    public readonly struct MDReplyImmutable : briribex.api.IImmutableMessage
    {
        #region Fields
        /// <summary>
        /// Null in a default-valued struct, in which case the members that read it throw
        /// NullReferenceException.
        /// </summary>
        private readonly MDReply _impl;
        public static MessageDescriptor Descriptor => MDReply.Descriptor;
        #endregion

        #region IImmutableMessage
        MessageDescriptor briribex.api.IImmutableMessage.Descriptor => MDReply.Descriptor;
        public int CalculateSize() => this._impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => this._impl.WriteTo(output);
        #endregion

        #region Constructors
        public MDReplyImmutable(MDReply src)
        {
            if (src == null)
            {
                throw new NullReferenceException("MDReply");
            }
            this._impl = src.Clone();
        }

        private MDReplyImmutable(MDReply src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException("MDReply");
            }
            // With clone false the struct holds src itself, not a copy.
            this._impl = clone ? src.Clone() : src;
        }

        /// <summary>Returns a mutable copy of this struct as a MDReply.</summary>
        public MDReply CloneToMutable()
        {
            return this._impl.Clone();
        }

        /// <summary>
        /// Shares the caller's message instead of copying it; null gives a null nullable.
        /// </summary>
        public static implicit operator MDReplyImmutable?(MDReply other) =>
            other == null ? (MDReplyImmutable?)null : new MDReplyImmutable(other, false);
        #endregion

        #region Equality and comparison operations
        public override bool Equals(object other) => other is MDReplyImmutable && Equals((MDReplyImmutable)other);
        public bool Equals(MDReplyImmutable other) => this._impl.Equals(other._impl);
        public bool Equals(MDReplyImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }
            return this._impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => this._impl.GetHashCode();
        public override string ToString() => this._impl.ToString();
        public static bool operator ==(MDReplyImmutable left, MDReplyImmutable right) => Equals(left, right);
        public static bool operator !=(MDReplyImmutable left, MDReplyImmutable right) => !(left == right);
        #endregion

        #region Properties
        /// <summary>
        /// Lazy: every enumeration wraps each current ChannelReply again, and each wrapper shares
        /// that element with the list held here.
        /// </summary>
        public System.Collections.Generic.IEnumerable<ChannelReplyImmutable> Channels =>
            this._impl.Channels.Select(t => ((ChannelReplyImmutable?)t).Value);
        #endregion

        #region Methods
        /// <summary>
        /// A null argument keeps the current list, while any sequence, even an empty one, replaces
        /// it. The collection initializer adds each element to the new message's list by reference,
        /// so the ChannelReply objects stay shared with this reply or with the caller.
        /// </summary>
        public MDReplyImmutable with(System.Collections.Generic.IEnumerable<ChannelReply> channels = null) =>
            new MDReplyImmutable(new MDReply
            {
                Channels = { channels ?? _impl.Channels }
            }, false);
        #endregion
    }
    #endregion

}
#endregion

#pragma warning restore 1591, 0612, 3021
