using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using ProtoBuf;
using briribex.api;
using briribex.utils;


namespace briribex.proto
{
	/// <summary>
	/// A range of unsigned shorts (i.e. 16-bit or 2-byte integers).
	/// </summary>
	[ProtoContract]
	public struct UShortRange:IEquatable<UShortRange>
	{
		/// <summary>
		/// No ordering is enforced, so minimum may exceed maximum.
		/// </summary>
		public UShortRange (
            		ushort minimum,
             
            		ushort maximum) : this()
		{
			_minimum = minimum;
			_maximum = maximum;
		}
        [ProtoMember(1)]
        private readonly ushort _minimum;
         
		public ushort minimum { get { return _minimum; } }
		 
        [ProtoMember(2)]
        private readonly ushort _maximum;
         
		public ushort maximum { get { return _maximum; } }

		///<summary>
		/// Create a new structure with the given (nullable) fields replaced. If a parameter is set to null, the corresponding current field value is used.
		///</summary>
		public UShortRange with(
            		System.Nullable<ushort> minimum=null, 
            		System.Nullable<ushort> maximum=null)
		{
			// For example, (1, 10).with(maximum: 20) gives (1, 20). A bound cannot be cleared,
			// because null means "keep".
			return new UShortRange(
            			(minimum??this._minimum), 
            			(maximum??this._maximum));
		}
		public bool Equals(UShortRange other)
		{
			// Exact comparison of both bounds; the bounds are not swapped, so (2, 1) is not equal
			// to (1, 2).
			return other._minimum == this._minimum && 
					other.maximum == this._maximum;
		}
		public override bool Equals(object obj)
		{
			if (obj is UShortRange _other) return Equals(_other);
			return false;
		}
		public override int GetHashCode()
		{
            // Both bounds feed the hash, which matches Equals.
            return EqualityComparer.aggregate_hash( 
                            _minimum.GetHashCode(),_maximum.GetHashCode());
		}
		public static bool operator ==(UShortRange a, UShortRange b)
		{
			return a.Equals(b);
		}
		public static bool operator !=(UShortRange a, UShortRange b)
		{
			return !a.Equals(b);
		}
		public override string ToString()
		{
            // For example, (0, 65535) prints "0 to 65535".
            return $"{this._minimum} to {this._maximum}";
		}
	}
}
