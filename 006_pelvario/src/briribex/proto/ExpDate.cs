/*
 * Stores an expiration as separate month, year and day numbers, serialized by protobuf-net as
 * fields 1, 2 and 3. It is built either from a DateTime or from a security's earliest expiration.
 * Only the calendar date is kept and any time of day is dropped, so two DateTimes on the same day
 * give equal ExpDates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using ProtoBuf;
using briribex.api;
using briribex.utils;

namespace briribex.proto
{
	[ProtoContract]
	public struct ExpDate:IEquatable<ExpDate>
	{
		/// <summary>
		/// Passes whatever SecurityHelper.EarliestExpiration returns for the security on to the
		/// DateTime constructor.
		/// </summary>
		public ExpDate( SecurityImmutable security)
		    : this(SecurityHelper.EarliestExpiration(security))  {}


		public ExpDate( DateTime date)
		{
			_month = (uint)date.Month;
			_year = (uint)date.Year;
			_day = (uint)date.Day;
		}
        [ProtoMember(1)]
        private readonly uint _month;
         
		public uint month { get { return _month; } }
		 
        [ProtoMember(2)]
        private readonly uint _year;
         
		public uint year { get { return _year; } }
		 
        [ProtoMember(3)]
        private readonly uint _day;
         
		public uint day { get { return _day; } }

		public bool Equals(ExpDate other)
		{
			return other._month == this._month && 
					other.year == this._year && 
						other.day == this._day;
		}

		public override bool Equals(object obj)
		{
    		if (obj is ExpDate _other) return Equals(_other);
    		return false;
		}
		public static bool operator ==(ExpDate a, ExpDate b)
    	{
    		return a.Equals(b);
    	}
		public static bool operator !=(ExpDate a, ExpDate b)
    	{
    		return !a.Equals(b);
    	}
		public override int GetHashCode()
		{

            // Hashes month, day and year in that order, so equal dates give equal hashes.
            return EqualityComparer.aggregate_hash( 
                            (int)_month,
                            (int)_day,
                            (int)_year);
		}
		public override string ToString()
		{
            // Always formatted through DateFormatter's Standard format (month/day/year).
            return DateFormatter.Format ((int)year, (int)month, (int)day, DateFormat.Standard);
		}
	}
}
