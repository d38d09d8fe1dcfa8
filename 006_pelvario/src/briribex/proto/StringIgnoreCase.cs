/*
 * Pairs a text with an ignore_case flag as protobuf-net fields 1 and 2, with value equality and a
 * with copier.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using ProtoBuf;
using briribex.utils;

namespace briribex.proto
{
	/// <summary>
	/// A text together with a flag telling whether its case is to be ignored.
	/// </summary>
	[ProtoContract]
	public struct StringIgnoreCase:System.IEquatable<StringIgnoreCase>
	{
		public StringIgnoreCase (
            		string text,
             
            		bool ignore_case) : this()
		{
			_text = text;
			_ignore_case = ignore_case;
		}
        [ProtoMember(1)]
        private readonly string _text;
         
		public string text { get { return _text; } }
		 
        [ProtoMember(2)]
        private readonly bool _ignore_case;
         
		public bool ignore_case { get { return _ignore_case; } }

		/// <summary>
		/// A null text argument keeps the current text, so with cannot set the text to null; use
		/// the constructor for that.
		/// </summary>
		public StringIgnoreCase with(
            		string text=null, 
            		System.Nullable<bool> ignore_case=null)
		{
			return new StringIgnoreCase(
            			(text??this._text), 
            			(ignore_case??this._ignore_case));
		}
		public bool Equals(StringIgnoreCase other)
		{
			// The flag is compared as a value, not applied. Texts are compared with ordinal string
			// ==, so ("ABC", true) and ("abc", true) are unequal.
			return other._ignore_case == this._ignore_case && 
					other._text == this.text;
		}
		public override bool Equals(object obj)
		{
			if (obj is StringIgnoreCase _other) return Equals(_other);
			return false;
		}
		public override int GetHashCode()
		{
            // A null text hashes as -673, so it still adds a fixed value to the hash.
            return EqualityComparer.aggregate_hash( 
                            _ignore_case.GetHashCode(),_text?.GetHashCode()??-673);
		}
		public static bool operator ==(StringIgnoreCase a, StringIgnoreCase b)
		{
			return a.Equals(b);
		}
		public static bool operator !=(StringIgnoreCase a, StringIgnoreCase b)
		{
			return !a.Equals(b);
		}
	}
}
