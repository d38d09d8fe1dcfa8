/*
 * Read-only struct around an OptionContract message, exposing strike, expiry parts, call/put,
 * exercise style and the underlying security as getters and producing changed copies through
 * `with`. Unlike the other wrappers here, its implicit conversion clones the incoming message, so
 * the struct never shares it with the caller. `with` still hands its freshly built message to the
 * private constructor uncopied.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;
namespace briribex.api {
    public readonly struct OptionContractImmutable : IImmutableMessage {

#pragma warning disable 0169
        private readonly OptionContract _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get => OptionContract.Descriptor;
        }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get => OptionContract.Descriptor;
        }
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);
        public OptionContractImmutable(OptionContract src) {{
            if (src == null) throw new NullReferenceException("OptionContract");
            _impl = src.Clone();
        }}
        private OptionContractImmutable(OptionContract src, bool clone) {{
            if (src == null) throw new NullReferenceException("OptionContract");
            _impl = clone ? src.Clone() : src;
        }}
        public OptionContract CloneToMutable() => _impl.Clone();
        /// <summary>
        /// Copies the message, so later edits to `other` do not reach the struct. Null still maps
        /// to a null nullable.
        /// </summary>
        public static implicit operator OptionContractImmutable?(OptionContract other) =>
            other != null ? new OptionContractImmutable(other, true) : (OptionContractImmutable?)null;
        public override bool Equals(object other)
            => other is OptionContractImmutable && Equals((OptionContractImmutable)other);
        public bool Equals(OptionContractImmutable other) => _impl.Equals(other._impl);
        public bool Equals(OptionContractImmutable? other) {
            if (!other.HasValue) return false;
            return _impl.Equals(other.Value._impl);
        }
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() {
            return _impl.ToString();
        }
        /// <summary>
        /// Compares field values rather than references, because object.Equals boxes both sides and
        /// reaches Equals(object).
        /// </summary>
        public static bool operator ==(OptionContractImmutable left, OptionContractImmutable right) => Equals(left, right);
        public static bool operator !=(OptionContractImmutable left, OptionContractImmutable right) => !(left == right);
        public double Strike => (double)_impl.Strike;
        public uint ExpirationYear => _impl.ExpirationYear;
        public uint ExpirationMonth => _impl.ExpirationMonth;
        public uint ExpirationDay => _impl.ExpirationDay;
        public PutOrCall CallPut => _impl.CallPut;
        /// <summary>
        /// Held beside the separate year, month and day fields; the getters return both as stored
        /// without reconciling them.
        /// </summary>
        public ulong ExpirationTime => _impl.ExpirationTime;
        public ExerciseStyle ExerciseStyle => _impl.ExerciseStyle;
        public SecurityImmutable UnderlyingSecurity {
            // Throws when the underlying security is absent, so check HasUnderlyingSecurity first.
            get => _impl.UnderlyingSecurity != null ? ((SecurityImmutable?)_impl.UnderlyingSecurity).Value : 
                throw new NullReferenceException("UnderlyingSecurity");
        }
        public bool HasUnderlyingSecurity => _impl.UnderlyingSecurity != null;
        /// <summary>
        /// A given underlying security is cloned before being stored, which keeps the caller's
        /// object apart from the new struct. An omitted one reuses the current message's instance,
        /// so old and new share it. Other null arguments keep their current values.
        /// </summary>
        public OptionContractImmutable with(double? strike = null, uint? expiration_year = null, uint? expiration_month = null, uint? expiration_day = null, PutOrCall? call_put = null, ulong? expiration_time = null, ExerciseStyle? exercise_style = null, Security underlying_security = null) => 
                new OptionContractImmutable(new OptionContract {
                    Strike = strike ?? _impl.Strike,
                    ExpirationYear = expiration_year ?? _impl.ExpirationYear,
                    ExpirationMonth = expiration_month ?? _impl.ExpirationMonth,
                    ExpirationDay = expiration_day ?? _impl.ExpirationDay,
                    CallPut = call_put ?? _impl.CallPut,
                    ExpirationTime = expiration_time ?? _impl.ExpirationTime,
                    ExerciseStyle = exercise_style ?? _impl.ExerciseStyle,
                    UnderlyingSecurity = underlying_security?.Clone() ?? _impl.UnderlyingSecurity
                }, false);
    }
}
