/*
 * Presents one StrikeVol protobuf message as a read-only value: scalar fields and the put-or-call
 * flag are read straight through, and with builds a new message from this one plus any replaced
 * fields. The public constructor and CloneToMutable copy the message; the implicit conversion,
 * which StrikeVolCurveImmutable uses to expose its Vcalls and Vputs lists, wraps the given
 * instance without copying. Size, serialization, equality, hashing and text form all forward to
 * that wrapped instance.
 */
using Google.Protobuf.WellKnownTypes;
using briribex.api.analytics;
using System;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.api.analytics
{
    public readonly struct StrikeVolImmutable : IImmutableMessage
    {
        private readonly StrikeVol _impl;

        /// <summary>Descriptor for this message.</summary>
        public static pbr::MessageDescriptor Descriptor { get { return StrikeVol.Descriptor; } }
        pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return StrikeVol.Descriptor; } }

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(pb::CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        public StrikeVolImmutable(StrikeVol src)
        {
            if (null == ((object)src))
            {
                throw new NullReferenceException("StrikeVol");
            }
            // Cloning isolates the wrapper from later edits to src; a null src throws
            // NullReferenceException carrying the type name rather than producing a wrapper with
            // nothing inside.
            _impl = src.Clone();
        }

        private StrikeVolImmutable(StrikeVol src, bool clone)
        {
            if (null == ((object)src))
            {
                throw new NullReferenceException("StrikeVol");
            }
            this._impl = clone ? src.Clone() : src;
        }

        public StrikeVol CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// The nullable result lets a null StrikeVol become a null wrapper; callers that need a
        /// value, such as the curve's list properties, read .Value, which throws
        /// InvalidOperationException in that null case.
        /// </summary>
        public static implicit operator StrikeVolImmutable?(StrikeVol other)
        {
            if ((object)other == null)
            {
                return null;
            }
            return new StrikeVolImmutable(other, false);
        }

        public override bool Equals(object other)
        {
            return other is StrikeVolImmutable && Equals((StrikeVolImmutable)other);
        }

        public bool Equals(StrikeVolImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        /// <summary>
        /// A null nullable is never equal to a real wrapper; otherwise the wrapped messages are
        /// compared as in the non-nullable overload.
        /// </summary>
        public bool Equals(StrikeVolImmutable? other)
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

        public static bool operator ==(StrikeVolImmutable left, StrikeVolImmutable right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(StrikeVolImmutable left, StrikeVolImmutable right)
        {
            return !(left == right);
        }
        public ulong Key { get { return _impl.Key; } }
        public string Symbol { get { return _impl.Symbol; } }
        public Timestamp Expiration
        {
            get
            {
                // Throws when expiration is unset instead of returning null; HasExpiration is the
                // non-throwing test.
                if (_impl.Expiration == null)
                {
                    throw new NullReferenceException("Expiration");
                }
                return _impl.Expiration;
            }
        }
        public bool HasExpiration { get { return _impl.Expiration != null; } }
        public double Strike { get { return _impl.Strike; } }
        public PutOrCall Cp { get { return _impl.Cp; } }
        public double StdStrike { get { return _impl.StdStrike; } }
        public double ImpliedNormalVol { get { return _impl.ImpliedNormalVol; } }
        public double MidPrice { get { return _impl.MidPrice; } }
        public double Fwd { get { return _impl.Fwd; } }
        public double CalT { get { return _impl.CalT; } }

        /// <summary>
        /// Arguments left null keep the current values; cp is a nullable PutOrCall so that any enum
        /// value, its zero value included, can be passed explicitly and told apart from keep.
        /// </summary>
        public StrikeVolImmutable with(ulong? key = null,
                          string symbol = null,
                          Timestamp expiration = null,
                          double? strike = null,
                          PutOrCall? cp = null,
                          double? std_strike = null,
                          double? implied_normal_vol = null,
                          double? mid_price = null,
                          double? fwd = null,
                          double? cal_t = null)
        {
            var m = new StrikeVol();
            // For example with(strike: 95.0, mid_price: 1.25) copies Key, Symbol, Expiration, Cp
            // and the rest from this instance and sets only those two; Symbol and Expiration
            // cannot be cleared this way, since null means keep.
            m.Key = key ?? _impl.Key;
            m.Symbol = symbol ?? _impl.Symbol;
            m.Expiration = expiration ?? _impl.Expiration;
            m.Strike = strike ?? _impl.Strike;
            m.Cp = cp ?? _impl.Cp;
            m.StdStrike = std_strike ?? _impl.StdStrike;
            m.ImpliedNormalVol = implied_normal_vol ?? _impl.ImpliedNormalVol;
            m.MidPrice = mid_price ?? _impl.MidPrice;
            m.Fwd = fwd ?? _impl.Fwd;
            m.CalT = cal_t ?? _impl.CalT;
            return new StrikeVolImmutable(m, false);
        }
    }
}
