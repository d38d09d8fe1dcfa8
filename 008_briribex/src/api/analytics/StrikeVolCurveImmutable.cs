/*
 * Presents a StrikeVolCurve protobuf message as a read-only value: scalar fields are read straight
 * through, the call and put lists are exposed as sequences of StrikeVolImmutable wrappers, and
 * changes are made only by building a new message in with. The public constructor and
 * CloneToMutable copy, while the implicit conversion and with keep the message they are given, so
 * serialization, size, equality and hashing all act on that one instance. Expiration has a
 * presence check in HasExpiration because its getter throws when the field is unset.
 */
using Google.Protobuf.WellKnownTypes;
using briribex.api.analytics;
using System.Collections.Generic;
using System.Linq;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.api.analytics
{
    public readonly struct StrikeVolCurveImmutable : IImmutableMessage
    {
        private readonly StrikeVolCurve _impl;

        /// <summary>Descriptor for this message.</summary>
        public static pbr::MessageDescriptor Descriptor { get { return StrikeVolCurve.Descriptor; } }
        pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return StrikeVolCurve.Descriptor; } }

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(pb::CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        public StrikeVolCurveImmutable(StrikeVolCurve src)
        {
            if (null == ((object)src))
            {
                throw new System.NullReferenceException("StrikeVolCurve");
            }
            // Copying here means that later edits to src by the caller do not reach this wrapper.
            _impl = src.Clone();
        }

        private StrikeVolCurveImmutable(StrikeVolCurve src, bool clone)
        {
            if (null == ((object)src))
            {
                throw new System.NullReferenceException("StrikeVolCurve");
            }
            this._impl = clone ? src.Clone() : src;
        }

        public StrikeVolCurve CloneToMutable()
        {
            return _impl.Clone();
        }

        public static implicit operator StrikeVolCurveImmutable?(StrikeVolCurve other)
        {
            if ((object)other == null)
            {
                return null;
            }
            return new StrikeVolCurveImmutable(other, false);
        }

        public override bool Equals(object other)
        {
            return other is StrikeVolCurveImmutable && Equals((StrikeVolCurveImmutable)other);
        }

        public bool Equals(StrikeVolCurveImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(StrikeVolCurveImmutable? other)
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

        public static bool operator ==(StrikeVolCurveImmutable left, StrikeVolCurveImmutable right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(StrikeVolCurveImmutable left, StrikeVolCurveImmutable right)
        {
            return !(left == right);
        }
        public ulong DateKey { get { return _impl.DateKey; } }
        public string Symbol { get { return _impl.Symbol; } }
        public Timestamp Expiration
        {
            get
            {
                // An unset message field reads as null; this getter throws instead of returning
                // it, so callers that may meet an unset expiration test HasExpiration first.
                if (_impl.Expiration == null)
                {
                    throw new System.NullReferenceException("Expiration");
                }
                return _impl.Expiration;
            }
        }
        public bool HasExpiration { get { return _impl.Expiration != null; } }
        public double CalT { get { return _impl.CalT; } }
        public double Fwd { get { return _impl.Fwd; } }
        public double AtmNormalVolCall { get { return _impl.AtmNormalVolCall; } }
        public double AtmNormalVolPut { get { return _impl.AtmNormalVolPut; } }
        public double ArithVarSwap { get { return _impl.ArithVarSwap; } }
        public double GeomVarSwapApprox { get { return _impl.GeomVarSwapApprox; } }
        /// <summary>
        /// Each element is wrapped lazily through the implicit conversion and Value, with no copy,
        /// and new wrappers are made on every enumeration; the sequence reads the current repeated
        /// field each time rather than a snapshot.
        /// </summary>
        public IEnumerable<StrikeVolImmutable> Vcalls { get { return _impl.Vcalls.Select(t => ((StrikeVolImmutable?)t).Value); } }
        public IEnumerable<StrikeVolImmutable> Vputs { get { return _impl.Vputs.Select(t => ((StrikeVolImmutable?)t).Value); } }

        /// <summary>
        /// Every argument left null keeps the current value, so with(fwd: 101.5) yields a copy
        /// whose Fwd is 101.5 and whose other fields match this curve, while a scalar passed as 0
        /// is set to 0. Because null means keep, this method cannot clear Symbol or unset
        /// Expiration.
        /// </summary>
        public StrikeVolCurveImmutable with(ulong? date_key = null,
                          string symbol = null,
                          Timestamp expiration = null,
                          double? cal_t = null,
                          double? fwd = null,
                          double? atm_normal_vol_call = null,
                          double? atm_normal_vol_put = null,
                          double? arith_var_swap = null,
                          double? geom_var_swap_approx = null,
                          IEnumerable<StrikeVol> vcalls = null,
                          IEnumerable<StrikeVol> vputs = null)
        {
            var m = new StrikeVolCurve();
            m.DateKey = date_key ?? _impl.DateKey;
            m.Symbol = symbol ?? _impl.Symbol;
            m.Expiration = expiration ?? _impl.Expiration;
            m.CalT = cal_t ?? _impl.CalT;
            m.Fwd = fwd ?? _impl.Fwd;
            m.AtmNormalVolCall = atm_normal_vol_call ?? _impl.AtmNormalVolCall;
            m.AtmNormalVolPut = atm_normal_vol_put ?? _impl.AtmNormalVolPut;
            m.ArithVarSwap = arith_var_swap ?? _impl.ArithVarSwap;
            m.GeomVarSwapApprox = geom_var_swap_approx ?? _impl.GeomVarSwapApprox;
            // A non-null list replaces the existing entries rather than adding to them, so passing
            // an empty sequence empties Vcalls; the same holds for Vputs on the next line.
            m.Vcalls.AddRange(vcalls ?? _impl.Vcalls);
            m.Vputs.AddRange(vputs ?? _impl.Vputs);
            // m is new and held only here, so it is wrapped without a second clone.
            return new StrikeVolCurveImmutable(m, false);
        }
    }
}
