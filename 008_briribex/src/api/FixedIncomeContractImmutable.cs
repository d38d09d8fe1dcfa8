/*
 * Read-only struct around a FixedIncomeContract message. Getters expose the coupon rate and the
 * maturity parts, serialization and equality pass through to the message, and `with` builds a
 * changed copy. Both constructors throw on null. The public constructor and CloneToMutable copy,
 * while the implicit conversion and `with` use the private constructor without copying.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;
namespace briribex.api {
    public readonly struct FixedIncomeContractImmutable : IImmutableMessage {

#pragma warning disable 0169
        /// <summary>
        /// Every member reads this field, so default(FixedIncomeContractImmutable) throws
        /// NullReferenceException on first use.
        /// </summary>
        private readonly FixedIncomeContract _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get => FixedIncomeContract.Descriptor;
        }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get => FixedIncomeContract.Descriptor;
        }
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);
        public FixedIncomeContractImmutable(FixedIncomeContract src) {{
            if (src == null) throw new NullReferenceException("FixedIncomeContract");
            _impl = src.Clone();
        }}
        private FixedIncomeContractImmutable(FixedIncomeContract src, bool clone) {{
            if (src == null) throw new NullReferenceException("FixedIncomeContract");
            _impl = clone ? src.Clone() : src;
        }}
        public FixedIncomeContract CloneToMutable() => _impl.Clone();
        public static implicit operator FixedIncomeContractImmutable?(FixedIncomeContract other) =>
            other != null ? new FixedIncomeContractImmutable(other, false) : (FixedIncomeContractImmutable?)null;
        /// <summary>
        /// A boxed FixedIncomeContractImmutable? that has a value boxes as the plain struct, so it
        /// matches here too.
        /// </summary>
        public override bool Equals(object other)
            => other is FixedIncomeContractImmutable && Equals((FixedIncomeContractImmutable)other);
        public bool Equals(FixedIncomeContractImmutable other) => _impl.Equals(other._impl);
        /// <summary>
        /// Treats a null argument as unequal rather than throwing.
        /// </summary>
        public bool Equals(FixedIncomeContractImmutable? other) {
            if (!other.HasValue) return false;
            return _impl.Equals(other.Value._impl);
        }
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() {
            return _impl.ToString();
        }
        public static bool operator ==(FixedIncomeContractImmutable left, FixedIncomeContractImmutable right) => Equals(left, right);
        public static bool operator !=(FixedIncomeContractImmutable left, FixedIncomeContractImmutable right) => !(left == right);
        public double CouponRate => (double)_impl.CouponRate;
        /// <summary>
        /// Year, month and day are separate unsigned fields, and nothing here checks that they form
        /// a real date.
        /// </summary>
        public uint MaturityYear => _impl.MaturityYear;
        public uint MaturityMonth => _impl.MaturityMonth;
        public uint MaturityDay => _impl.MaturityDay;
        /// <summary>
        /// Each null argument keeps the current value, so a field can be given a new value, 0
        /// included, but omitting it never resets it. For example, with(coupon_rate: 0.05) keeps
        /// all three maturity parts.
        /// </summary>
        public FixedIncomeContractImmutable with(double? coupon_rate = null, uint? maturity_year = null, uint? maturity_month = null, uint? maturity_day = null) => 
                new FixedIncomeContractImmutable(new FixedIncomeContract {
                    CouponRate = coupon_rate ?? _impl.CouponRate,
                    MaturityYear = maturity_year ?? _impl.MaturityYear,
                    MaturityMonth = maturity_month ?? _impl.MaturityMonth,
                    MaturityDay = maturity_day ?? _impl.MaturityDay
                }, false);
    }
}
