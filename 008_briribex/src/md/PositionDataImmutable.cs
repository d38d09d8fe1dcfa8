/*
 * Wraps a PositionData protobuf message, a security id with repeated bid and ask order positions,
 * in a readonly struct exposing getters, serialization and equality. Warning 612 is silenced for
 * the file. The public constructor and CloneToMutable copy the message, while the implicit
 * conversion and with wrap an instance without copying it. Bid and Ask expose each repeated entry
 * as an OrderPositionImmutable through that conversion. Equality, hashing and ToString delegate to
 * the wrapped message.
 */
#pragma warning disable 612

using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;
using System.Linq;
using briribex.api;

namespace briribex.md
{
    public readonly struct PositionDataImmutable : IImmutableMessage
    {
        /// <summary>
        /// Null only in a default struct value, and every member dereferences it.
        /// </summary>
        private readonly PositionData _impl;

        public static MessageDescriptor Descriptor { get { return PositionData.Descriptor; } }

        MessageDescriptor IImmutableMessage.Descriptor { get { return PositionData.Descriptor; } }
        
        public int CalculateSize()
        {
            return _impl.CalculateSize();        
        }
        
        public void WriteTo(CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }
        
        /// <summary>
        /// Copies the source, including its bid and ask lists, so later edits to it do not reach
        /// this value; a null source throws NullReferenceException.
        /// </summary>
        public PositionDataImmutable(PositionData src)
        {
            if(src == null)
            {
                throw new NullReferenceException("PositionData");
            }
            _impl = src.Clone();
        }

        /// <summary>
        /// With clone false the instance is adopted as is, for messages built inside this type or
        /// handed over by the conversion.
        /// </summary>
        private PositionDataImmutable(PositionData src, bool clone)
        {
            if(src == null)
            {
                throw new NullReferenceException("PositionData");
            }
            _impl = clone ? src.Clone() : src;
        }

        public PositionData CloneToMutable()
        {
            return _impl.Clone();
        }
        
        #region Immutability-preserving implicit conversion operators
        
        /// <summary>
        /// A null message maps to a null nullable; otherwise the message is wrapped without a copy
        /// and stays shared with the caller.
        /// </summary>
        public static implicit operator PositionDataImmutable? (PositionData other)
        {
            if(other == null)
            {
                return null;
            }
            return new PositionDataImmutable(other, false);
        }

        #endregion

        #region Value type overrides

        /// <summary>
        /// Only another PositionDataImmutable, boxed or not, can compare equal; a PositionData
        /// argument gives false.
        /// </summary>
        public override bool Equals(object other)
        {
            return other is PositionDataImmutable && Equals((PositionDataImmutable)other);
        }

        public bool Equals(PositionDataImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        /// <summary>
        /// A null nullable is never equal; otherwise the wrapped messages are compared, bid and ask
        /// lists included.
        /// </summary>
        public bool Equals(PositionDataImmutable? other)
        {
            if(other == null)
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

        /// <summary>
        /// object.Equals boxes both sides and reaches the override above, so this compares message
        /// content, not identity.
        /// </summary>
        public static bool operator==(PositionDataImmutable left, PositionDataImmutable right)
        {
            return object.Equals(left, right);
        }

        public static bool operator!=(PositionDataImmutable left, PositionDataImmutable right)
        {
            return !(left == right);
        }

        #endregion

        #region Properties
        public uint SecurityId
        {
            get { return _impl.SecurityId; }
        }

        /// <summary>
        /// Lazily wraps each bid entry through the implicit conversion without copying it, and the
        /// mapping reruns on each enumeration.
        /// </summary>
        public System.Collections.Generic.IEnumerable<OrderPositionImmutable> Bid
        {
            get { return _impl.Bid.Select(item => ((OrderPositionImmutable?)item).Value); }
        }

        /// <summary>
        /// Same lazy, uncopied mapping as Bid, applied to the ask entries.
        /// </summary>
        public System.Collections.Generic.IEnumerable<OrderPositionImmutable> Ask
        {
            get { return _impl.Ask.Select(item => ((OrderPositionImmutable?)item).Value); }
        }
        
        #endregion

        #region Methods


        /// Returns a new immutable instance with passed override values
        public PositionDataImmutable @with(uint? security_id = null, System.Collections.Generic.IEnumerable<OrderPosition> bid = null, System.Collections.Generic.IEnumerable<OrderPosition> ask = null)
        {
            // A null bid or ask carries the current entries into the new message, so
            // with(security_id: 9) keeps both sides under id 9; an empty sequence instead leaves
            // that side empty.
            var res = new PositionData
            {
                SecurityId = security_id ?? this._impl.SecurityId,                

            };
            res.Bid.AddRange(bid ?? this._impl.Bid);
            res.Ask.AddRange(ask ?? this._impl.Ask);
            return new PositionDataImmutable(res, false);
        }
        #endregion
        
        
    }
}
