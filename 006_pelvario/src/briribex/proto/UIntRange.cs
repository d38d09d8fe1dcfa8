using System.Collections.Generic;
using System.ComponentModel.Composition;
using ProtoBuf;
using briribex.utils;
using briribex.proto;

namespace briribex.proto
{
	/// <summary>
	/// A range of unsigned ints (i.e. 32-bit or 4-byte integers).
	/// </summary>
	[ProtoContract]
	public struct UIntRange:System.IEquatable<UIntRange>
	{
		/// <summary>
		/// No ordering is enforced, so minimum may exceed maximum.
		/// </summary>
		public UIntRange (
            		uint minimum,
             
            		uint maximum) : this()
		{
			_minimum = minimum;
			_maximum = maximum;
		}
        [ProtoMember(1)]
        private readonly uint _minimum;
         
		public uint minimum { get { return _minimum; } }
		 
        [ProtoMember(2)]
        private readonly uint _maximum;
         
		public uint maximum { get { return _maximum; } }

		///<summary>
		/// Create a new structure with the given (nullable) fields replaced. If a parameter is set to null, the corresponding current field value is used.
		///</summary>
		public UIntRange with(
            		System.Nullable<uint> minimum=null, 
            		System.Nullable<uint> maximum=null)
		{
			// For example, (5, 50).with(minimum: 0) gives (0, 50). Null keeps the current bound.
			return new UIntRange(
            			(minimum??this._minimum), 
            			(maximum??this._maximum));
		}
		public bool Equals(UIntRange other)
		{
			return other._minimum == this._minimum && 
					other.maximum == this._maximum;
		}
		public override bool Equals(object obj)
		{
			if (obj is UIntRange _other) return Equals(_other);
			return false;
		}
		public override int GetHashCode()
		{
            // In an unchecked context, bounds above int.MaxValue wrap when cast; 4294967295 hashes
            // as -1. Only the hash is affected, not equality.
            return EqualityComparer.aggregate_hash( 
                            (int)_minimum,(int)_maximum);
		}
		public static bool operator ==(UIntRange a, UIntRange b)
		{
			return a.Equals(b);
		}
		public static bool operator !=(UIntRange a, UIntRange b)
		{
			return !a.Equals(b);
		}
		public override string ToString()
		{
            // For example, (1, 4000000000) prints "1 to 4000000000".
            return $"{this._minimum} to {this._maximum}";
		}
	}
}
