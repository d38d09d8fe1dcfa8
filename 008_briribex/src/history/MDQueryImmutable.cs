/*
 * Wraps an MDQuery protobuf message as a read-only struct, storing a copy made by the public
 * constructor and forwarding size, serialization, equality, hashing and ToString to it. The
 * exchange, symbol, security type and query type are returned directly. The three timestamps each
 * have a Has… check and a getter that throws NullReferenceException when the timestamp is unset.
 * with builds a replacement MDQuery, taking each field from its argument or, when that argument is
 * null, from the current query.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 618, 612, 1591
namespace briribex.history {
    public readonly struct MDQueryImmutable : briribex.api.IImmutableMessage
    {
        /// <summary>
        /// The wrapped query: it is only read, never reassigned, after construction.
        /// </summary>
        private readonly MDQuery _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => MDQuery.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor => MDQuery.Descriptor;
        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }
        
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }
        
        /// <summary>
        /// Keeps a deep copy of src, so later caller edits do not show here; null throws
        /// NullReferenceException.
        /// </summary>
        public MDQueryImmutable(MDQuery src)
        {
            if (src is null) throw new System.NullReferenceException(nameof(MDQuery));
            _impl = src.Clone();
        }
        
        private MDQueryImmutable(MDQuery src, bool clone)
        {
            if (src is null) throw new System.NullReferenceException(nameof(MDQuery));
            _impl = clone ? src.Clone() : src;
        }
        
        public MDQuery CloneToMutable()
        {
            return _impl.Clone();
        }
        
        /// <summary>
        /// Null gives an empty Nullable; any other query is wrapped as the same object, without a
        /// copy.
        /// </summary>
        public static implicit operator MDQueryImmutable?(MDQuery other)
        {
            if (other is null) return null;
            return new MDQueryImmutable(other, clone: false);
        }
        
        public override bool Equals(object other) => 
            other is MDQueryImmutable imm && Equals(imm);
        
        /// <summary>
        /// Equality and hashing both use the protobuf message's field values, so equal queries give
        /// equal hash codes.
        /// </summary>
        public bool Equals(MDQueryImmutable other) => 
            _impl.Equals(other._impl);
        
        public bool Equals(MDQueryImmutable? other)
        {
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }
        
        public override int GetHashCode() => 
            _impl.GetHashCode();
        
        public override string ToString() => 
            _impl.ToString();
        
        /// <summary>
        /// object.Equals boxes both sides and ends in the Equals(object) override above.
        /// </summary>
        public static bool operator ==(MDQueryImmutable left, MDQueryImmutable right) => 
            object.Equals(left, right);
        
        public static bool operator !=(MDQueryImmutable left, MDQueryImmutable right) => 
            !(left == right);
        
        public briribex.api.Venue Exchange => _impl.Exchange;
        
        public string Symbol => _impl.Symbol;
        
        public briribex.api.SecurityType SecurityType => _impl.SecurityType;
        
        public Google.Protobuf.WellKnownTypes.Timestamp Skip
        {
            get
            {
                // Throws when Skip is unset instead of returning null; check HasSkip first.
                if (_impl.Skip is null) throw new System.NullReferenceException(nameof(Skip));
                return _impl.Skip;
            }
        }
        
        public bool HasSkip => _impl.Skip is not null;
        
        public Google.Protobuf.WellKnownTypes.Timestamp Begin
        {
            get
            {
                if (_impl.Begin is null) throw new System.NullReferenceException(nameof(Begin));
                return _impl.Begin;
            }
        }
        
        public bool HasBegin => _impl.Begin is not null;
        
        public Google.Protobuf.WellKnownTypes.Timestamp End
        {
            get
            {
                if (_impl.End is null) throw new System.NullReferenceException(nameof(End));
                return _impl.End;
            }
        }
        
        public bool HasEnd => _impl.End is not null;
        
        public MDQuery.Types.MDQueryType QueryType => _impl.QueryType;
        
        /// <summary>
        /// The enum parameters are nullable so that any explicit value, including an enum's zero
        /// member, overrides the current one, while null keeps it; for example, with(symbol: "X")
        /// changes only Symbol.
        /// </summary>
        public MDQueryImmutable with(briribex.api.Venue? exchange = null, string symbol = null, briribex.api.SecurityType? security_type = null, Google.Protobuf.WellKnownTypes.Timestamp skip = null, Google.Protobuf.WellKnownTypes.Timestamp begin = null, Google.Protobuf.WellKnownTypes.Timestamp end = null, MDQuery.Types.MDQueryType? query_type = null)
        {
            var mutable = new MDQuery();
            mutable.Exchange = exchange ?? _impl.Exchange;
            mutable.Symbol = symbol ?? _impl.Symbol;
            mutable.SecurityType = security_type ?? _impl.SecurityType;
            // A timestamp left null in both the argument and the current query stays unset.
            mutable.Skip = skip ?? _impl.Skip;
            mutable.Begin = begin ?? _impl.Begin;
            mutable.End = end ?? _impl.End;
            mutable.QueryType = query_type ?? _impl.QueryType;
            // The freshly built query is wrapped as is, without a further copy.
            return new MDQueryImmutable(mutable, clone: false);
        }
    }
}
#pragma warning restore 618, 612, 1591
