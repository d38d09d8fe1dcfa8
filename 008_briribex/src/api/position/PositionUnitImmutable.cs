/*
 * Gives a read-only value-type view over a protobuf PositionUnit message, kept in one private
 * field. Every getter, serialization call, equality check and ToString forwards to that wrapped
 * message. The public constructor and CloneToMutable copy the message. The implicit conversion and
 * the with method wrap a message without copying it. Changes are made through with, which builds a
 * fresh PositionUnit from the current values plus any overrides and wraps it.
 */
using Google.Protobuf;
using System;
using Google.Protobuf.Reflection;
using Google.Protobuf.WellKnownTypes;

namespace briribex.api.position
{
    public readonly struct PositionUnitImmutable : IImmutableMessage
    {

        /// <summary>
        /// The wrapped message. It is only assigned in the constructors, so the struct never swaps
        /// it for another message.
        /// </summary>
        readonly PositionUnit _impl;

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
        {
            get { return PositionUnit.Descriptor; }
        }

        /// <summary>
        /// Explicit interface implementation that returns the same descriptor as the static
        /// property, so generic code using IImmutableMessage sees the PositionUnit schema.
        /// </summary>
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor
        {
            get
            {
                return PositionUnit.Descriptor;
            }
        }

        /// <summary>
        /// Forwards to the wrapped message, so size and serialized bytes are exactly those of the
        /// underlying PositionUnit.
        /// </summary>
        public int CalculateSize() { return _impl.CalculateSize(); }

        public void WriteTo(CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Clones the input, so later changes to src by the caller do not show through this
        /// wrapper.
        /// </summary>
        public PositionUnitImmutable(PositionUnit src)
        {
            if (src == null) { throw new NullReferenceException("PositionUnit"); }

            _impl = src.Clone();
        }

        /// <summary>
        /// Lets internal paths skip the clone when the message is not shared elsewhere, such as the
        /// freshly built result in with.
        /// </summary>
        private PositionUnitImmutable(PositionUnit src, bool clone)
        {
            if (src == null) { throw new NullReferenceException("PositionUnit"); }
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Returns a new copy, so editing it leaves this wrapper's message unchanged.
        /// </summary>
        public PositionUnit CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// Maps a null message to a null nullable struct rather than throwing. A non-null message
        /// is wrapped without cloning, so the wrapper and the original share one instance.
        /// </summary>
        public static implicit operator PositionUnitImmutable?(PositionUnit other)
        {
            if (other == null) { return null; }
            return new PositionUnitImmutable(other, false);
        }

        /// <summary>
        /// Only boxed PositionUnitImmutable values can compare equal. Any other type, including a
        /// raw PositionUnit, gives false.
        /// </summary>
        public override bool Equals(object other)
        {
            return other is PositionUnitImmutable && Equals((PositionUnitImmutable)other);
        }

        public bool Equals(PositionUnitImmutable other)
        {
              return _impl.Equals(other._impl);
        }

        /// <summary>
        /// A nullable with no value is never equal. Otherwise the comparison uses the wrapped
        /// messages' protobuf equality.
        /// </summary>
        public bool Equals(PositionUnitImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }

            return _impl.Equals(other.Value._impl);
        }

        /// <summary>
        /// Uses the wrapped message's hash, so two wrappers that Equals treats as equal also hash
        /// alike.
        /// </summary>
        public override int GetHashCode()
        {
            return _impl.GetHashCode();
        }

        public override string ToString()
        {
            return _impl.ToString();
        }

        /// <summary>
        /// object.Equals boxes both sides and routes to Equals(object), so == matches Equals
        /// exactly.
        /// </summary>
        public static bool operator ==(PositionUnitImmutable left, PositionUnitImmutable right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(PositionUnitImmutable left, PositionUnitImmutable right)
        {
            return !(left == right);
        }

        public int RecordId { get { return _impl.RecordId; } }
        public string Account { get { return _impl.Account; } }
        public uint AccountId { get { return _impl.AccountId; } }
        public uint SecurityId { get { return _impl.SecurityId; } }
        public double SodLongPos { get { return _impl.SodLongPos; } }
        public double SodLongAvgPrice { get { return _impl.SodLongAvgPrice; } }
        public double SodShortPos { get { return _impl.SodShortPos; } }
        public double SodShortAvgPrice { get { return _impl.SodShortAvgPrice; } }
        public double DayLongPos { get { return _impl.DayLongPos; } }
        public double DayLongAvgPrice { get { return _impl.DayLongAvgPrice; } }
        public double DayShortPos { get { return _impl.DayShortPos; } }
        public double DayShortAvgPrice { get { return _impl.DayShortAvgPrice; } }
        /// <summary>
        /// Throws when the sub-message is absent instead of returning null. Callers should test
        /// HasSod first. The same pattern applies to Day, RawDay, Local, AdminSod and AdminDay
        /// below.
        /// </summary>
        public PositionEntryImmutable Sod { get { if (_impl.Sod == null) { throw new NullReferenceException("Sod"); } return (PositionEntryImmutable)_impl.Sod; } }
        public bool HasSod { get { return _impl.Sod != null; } }
        public PositionEntryImmutable Day { get { if (_impl.Day == null) { throw new NullReferenceException("Day"); } return (PositionEntryImmutable)_impl.Day; } }
        public bool HasDay { get { return _impl.Day != null; } }
        public PositionEntryImmutable RawDay { get { if (_impl.RawDay == null) { throw new NullReferenceException("RawDay"); } return (PositionEntryImmutable)_impl.RawDay; } }
        public bool HasRawDay { get { return _impl.RawDay != null; } }
        public PositionEntryImmutable Local { get { if (_impl.Local == null) { throw new NullReferenceException("Local"); } return (PositionEntryImmutable)_impl.Local; } }
        public bool HasLocal { get { return _impl.Local != null; } }
        public PositionEntryImmutable AdminSod { get { if (_impl.AdminSod == null) { throw new NullReferenceException("AdminSod"); } return (PositionEntryImmutable)_impl.AdminSod; } }
        public bool HasAdminSod { get { return _impl.AdminSod != null; } }
        public PositionEntryImmutable AdminDay { get { if (_impl.AdminDay == null) { throw new NullReferenceException("AdminDay"); } return (PositionEntryImmutable)_impl.AdminDay; } }
        public bool HasAdminDay { get { return _impl.AdminDay != null; } }

        /// <summary>
        /// Each argument left null keeps the current value. For example, with(account_id: 7) yields
        /// a copy whose AccountId is 7 and whose other fields match this one. Because null means
        /// "keep", this method cannot clear Account or any sub-message.
        /// </summary>
        public PositionUnitImmutable with(
            int? record_id = null
            , string account = null
            , uint? account_id = null
            , uint? security_id = null
            , double? sod_long_pos = null
            , double? sod_long_avg_price = null
            , double? sod_short_pos = null
            , double? sod_short_avg_price = null
            , double? day_long_pos = null
            , double? day_long_avg_price = null
            , double? day_short_pos = null
            , double? day_short_avg_price = null
            , PositionEntry sod = null
            , PositionEntry day = null
            , PositionEntry raw_day = null
            , PositionEntry local = null
            , PositionEntry admin_sod = null
            , PositionEntry admin_day = null
        )
        {
            var _result = new PositionUnit();
            _result.RecordId = record_id != null ? record_id.Value : _impl.RecordId;
            _result.Account = account ?? _impl.Account;
            _result.AccountId = account_id != null ? account_id.Value : _impl.AccountId;
            _result.SecurityId = security_id != null ? security_id.Value : _impl.SecurityId;
            _result.SodLongPos = sod_long_pos != null ? sod_long_pos.Value : _impl.SodLongPos;
            _result.SodLongAvgPrice = sod_long_avg_price != null ? sod_long_avg_price.Value : _impl.SodLongAvgPrice;
            _result.SodShortPos = sod_short_pos != null ? sod_short_pos.Value : _impl.SodShortPos;
            _result.SodShortAvgPrice = sod_short_avg_price != null ? sod_short_avg_price.Value : _impl.SodShortAvgPrice;
            _result.DayLongPos = day_long_pos != null ? day_long_pos.Value : _impl.DayLongPos;
            _result.DayLongAvgPrice = day_long_avg_price != null ? day_long_avg_price.Value : _impl.DayLongAvgPrice;
            _result.DayShortPos = day_short_pos != null ? day_short_pos.Value : _impl.DayShortPos;
            _result.DayShortAvgPrice = day_short_avg_price != null ? day_short_avg_price.Value : _impl.DayShortAvgPrice;
            // Sub-messages, whether taken from the arguments or from the current message, are
            // assigned as they are, without Clone.
            _result.Sod = sod ?? _impl.Sod;
            _result.Day = day ?? _impl.Day;
            _result.RawDay = raw_day ?? _impl.RawDay;
            _result.Local = local ?? _impl.Local;
            _result.AdminSod = admin_sod ?? _impl.AdminSod;
            _result.AdminDay = admin_day ?? _impl.AdminDay;
            // Skips the clone because _result was created in this method and is not yet held
            // anywhere else.
            return new PositionUnitImmutable(_result, false);
        }
    }
}
