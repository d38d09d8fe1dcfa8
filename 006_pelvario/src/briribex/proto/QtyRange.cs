/*
 * Holds an immutable pair of long bounds, minimum and maximum, serialized by protobuf-net as
 * fields 1 and 2. It has value equality and a "minimum to maximum" text form. Nothing checks that
 * minimum is not above maximum.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using ProtoBuf;
using briribex.utils;

namespace briribex.proto
{
	/// <summary>
	/// A range of quantities.
	/// </summary>
	[ProtoContract]
	public struct QtyRange:System.IEquatable<QtyRange>
	{
		public QtyRange (
            		long minimum,
             
            		long maximum) : this()
		{
			_minimum = minimum;
			_maximum = maximum;
		}
        [ProtoMember(1)]
        private readonly long _minimum;
         
		public long minimum { get { return _minimum; } }
		 
        [ProtoMember(2)]
        private readonly long _maximum;
         
		public long maximum { get { return _maximum; } }

		/// <summary>
		/// Copies the range, replacing each bound that is given as non-null. For example, new
		/// QtyRange(10, 100).with(minimum: 20) gives 20 to 100.
		/// </summary>
		public QtyRange with(
            		System.Nullable<long> minimum=null, 
            		System.Nullable<long> maximum=null)
		{
			return new QtyRange(
            			(minimum??this._minimum), 
            			(maximum??this._maximum));
		}
		public bool Equals(QtyRange other)
		{
			return other._minimum == this._minimum && 
					other.maximum == this._maximum;
		}
		public override bool Equals(object obj)
		{
			if (obj is QtyRange _other) return Equals(_other);
			return false;
		}
		public override int GetHashCode()
		{
            // Uses the array overload of aggregate_hash over both bounds, so equal ranges hash
            // alike.
            return EqualityComparer.aggregate_hash<long>( 
                            new long[] { _minimum, _maximum });
		}
		public static bool operator ==(QtyRange a, QtyRange b)
		{
			return a.Equals(b);
		}
		public static bool operator !=(QtyRange a, QtyRange b)
		{
			return !a.Equals(b);
		}
		public override string ToString()
		{
            // For example, this gives "10 to 100".
            return $"{this._minimum} to {this._maximum}";
		}
	}
}
