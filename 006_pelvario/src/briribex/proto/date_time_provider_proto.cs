/*
 * Describes how to get a point in time: a mode plus an optional explicit date, both serialized by
 * protobuf-net. get_date_time resolves it when called, so the Today and CMEOpen modes give a value
 * that depends on when the call runs. The explicit date is stored and compared in every mode, even
 * when the mode does not use it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using ProtoBuf;
using briribex.api;
using briribex.utils;

namespace briribex.proto
{
	/// <summary>
	/// Provides a date and time, either from a rule or explicitly given.
	/// </summary>
	[ProtoContract]
	public struct DateTimeProvider:IEquatable<DateTimeProvider>
	{
		public DateTimeProvider (
            		DateTimeProviderMode mode,
            		DateTime? explicit_date = null) : this()
		{
			_mode = mode;
			_explicit_date = explicit_date;
		}
        [ProtoMember(1)]
        private readonly DateTimeProviderMode _mode;

		public DateTimeProviderMode mode { get { return _mode; } }

        [ProtoMember(2)]
        private readonly DateTime? _explicit_date;

		public DateTime? explicit_date { get { return _explicit_date; } }

		/// <summary>
		/// Changing the mode keeps the stored explicit date.
		/// </summary>
		public DateTimeProvider with(DateTimeProviderMode mode)
		{
			return new DateTimeProvider(mode, this._explicit_date);
		}
		public DateTimeProvider with(DateTime? explicit_date)
		{
			return new DateTimeProvider(this._mode, explicit_date);
		}
		public bool Equals(DateTimeProvider other)
		{
			return this._mode == other._mode &&
					EqualityComparer.nullable_equals(this._explicit_date, other._explicit_date);
		}
		public override bool Equals(object obj)
		{
			if (obj is DateTimeProvider _other) return Equals(_other);
			return false;
		}
		public override int GetHashCode()
		{
			// Without a date, the hash is just the mode's numeric value.
			if (_explicit_date == null) return (int)_mode;
            return EqualityComparer.aggregate_hash( 
                            (int)_mode,_explicit_date.Value.GetHashCode());
		}
		public static bool operator ==(DateTimeProvider a, DateTimeProvider b)
		{
			return a.Equals(b);
		}
		public static bool operator !=(DateTimeProvider a, DateTimeProvider b)
		{
			return !a.Equals(b);
		}
	}

	internal static class DateTimeProviderExtensions
	{
		public static DateTime get_date_time(this DateTimeProvider dtp)
		{
    			switch(dtp.mode)
				{
					// Returns the start of the trading day from MarketSchedule, asked for in local
					// time.
					case DateTimeProviderMode.CMEOpen  : return pelvario.spark.MarketSchedule.get_start_of_trading_day(null, DateTimeKind.Local);
					case DateTimeProviderMode.Today    : return DateTime.Today;
					// A missing explicit date yields new DateTime(), which is DateTime.MinValue,
					// rather than an error. Any other mode value falls back the same way.
					case DateTimeProviderMode.Explicit : return dtp.explicit_date??new DateTime();
    				default                            : return dtp.explicit_date??new DateTime();
    			}
		}
	}
}
