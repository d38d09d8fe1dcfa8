/*
 * Holds an immutable pair of DateTimeProvider values, begin and end, which protobuf-net serializes
 * as fields 1 and 2. A period is changed only by copying it through with. Two periods are equal,
 * and hash alike, when both endpoints are equal by DateTimeProvider's own equality.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using ProtoBuf;
using briribex.utils;
using briribex.proto;

namespace briribex.proto
{
	/// <summary>
	/// Date-time period provider
	/// </summary>
	[ProtoContract]
	public struct DateTimePeriodProvider:System.IEquatable<DateTimePeriodProvider>
	{
		public DateTimePeriodProvider (
            		DateTimeProvider begin,
             
            		DateTimeProvider end) : this()
		{
			_begin = begin;
			_end = end;
		}
        [ProtoMember(1)]
        private readonly DateTimeProvider _begin;
         
		public DateTimeProvider begin { get { return _begin; } }
		 
        [ProtoMember(2)]
        private readonly DateTimeProvider _end;
         
		public DateTimeProvider end { get { return _end; } }

		/// <summary>
		/// Returns a copy in which each non-null argument replaces that endpoint, so calling with()
		/// with no arguments returns an equal copy.
		/// </summary>
		public DateTimePeriodProvider with(
            		System.Nullable<DateTimeProvider> begin=null, 
            		System.Nullable<DateTimeProvider> end=null)
		{
			return new DateTimePeriodProvider(
            			(begin??this._begin), 
            			(end??this._end));
		}
		public bool Equals(DateTimePeriodProvider other)
		{
            // Compares begin first and looks at end only when begin matches.
            if(this._begin.Equals(other._begin))
            return this._end.Equals(other._end);
            return false;
		}
		public override bool Equals(object obj)
		{
			if (obj is DateTimePeriodProvider _other) return Equals(_other);
			return false;
		}
		public override int GetHashCode()
		{
            // Combines the two endpoint hashes through EqualityComparer.aggregate_hash, so periods
            // that are equal under Equals hash alike.
            return EqualityComparer.aggregate_hash( 
                            _begin.GetHashCode(),_end.GetHashCode());
		}
		public static bool operator ==(DateTimePeriodProvider a, DateTimePeriodProvider b)
		{
			return a.Equals(b);
		}
		public static bool operator !=(DateTimePeriodProvider a, DateTimePeriodProvider b)
		{
			return !a.Equals(b);
		}
	}
}
