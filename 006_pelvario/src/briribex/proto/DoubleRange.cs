/*
 * Holds an immutable minimum and maximum pair of doubles, serialized by protobuf-net as fields 1
 * and 2. It has value equality, a hash built from both bounds and a readable text form. The
 * constructor does not check that minimum is at most maximum, so callers get back exactly the pair
 * they pass in.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using ProtoBuf;
using briribex.utils;
using briribex.proto;

namespace briribex.proto
{
	/// <summary>
	/// A range of prices. Interpretation varies by context.
	/// </summary>
	[ProtoContract]
	public struct DoubleRange:System.IEquatable<DoubleRange>
	{
		public DoubleRange (
            		double minimum,
             
            		double maximum) : this()
		{
			_minimum = minimum;
			_maximum = maximum;
		}
        [ProtoMember(1)]
        private readonly double _minimum;
         
		public double minimum { get { return _minimum; } }
		 
        [ProtoMember(2)]
        private readonly double _maximum;
         
		public double maximum { get { return _maximum; } }

		/// <summary>
		/// Returns a copy where each non-null argument replaces that bound. For example, new
		/// DoubleRange(1, 5).with(maximum: 9) gives 1 to 9.
		/// </summary>
		public DoubleRange with(
            		System.Nullable<double> minimum=null, 
            		System.Nullable<double> maximum=null)
		{
			return new DoubleRange(
            			(minimum??this._minimum), 
            			(maximum??this._maximum));
		}
		public bool Equals(DoubleRange other)
		{
			return other._minimum == this._minimum && 
					other.maximum == this._maximum;
		}
		public override bool Equals(object obj)
		{
			if (obj is DoubleRange _other) return Equals(_other);
			return false;
		}
		public override int GetHashCode()
		{
            return EqualityComparer.aggregate_hash( 
                            _minimum.GetHashCode(),_maximum.GetHashCode());
		}
		public static bool operator ==(DoubleRange a, DoubleRange b)
		{
			return a.Equals(b);
		}
		public static bool operator !=(DoubleRange a, DoubleRange b)
		{
			return !a.Equals(b);
		}
		public override string ToString()
		{
            // Formats the range as "minimum to maximum", for example "1.5 to 3".
            return $"{this._minimum} to {this._maximum}";
		}
	}
}
