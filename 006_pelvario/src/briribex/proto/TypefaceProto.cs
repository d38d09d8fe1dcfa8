/*
 * Holds a font family name and a numeric weight as public readonly protobuf-net fields 1 and 2, in
 * a readonly struct with value equality. The extension methods in TypefaceProtoExtensions turn it
 * into WPF FontFamily and FontWeight values, treating an empty family and a zero weight as unset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using ProtoBuf;
using briribex.utils;
using briribex.proto;

namespace briribex.proto
{
	/// <summary>
	/// A typeface: the font family (font name) and the font weight that a text string shares.
	/// </summary>
	[ProtoContract]
	internal readonly struct TypefaceProto:IEquatable<TypefaceProto>
	{
        public TypefaceProto(
				String font_family, 
				int font_weight
			) : this()
		{
			this.font_family = font_family;
			this.font_weight = font_weight;
		}
		[ProtoMember(1)]
		public readonly
 string font_family;
		[ProtoMember(2)]
		public readonly
 int font_weight;

		/// <summary>
		/// Copies the typeface, replacing family and weight where each is given non-null; a null
		/// family keeps the current one.
		/// </summary>
		public TypefaceProto with(
				String font_family = null, 
				int? font_weight = null, 
				Double font_size = Double.NaN)
		{
			return new TypefaceProto(
					(font_family??this.font_family), 
					(font_weight??this.font_weight));
		}

		private readonly static int _type_hash = typeof (TypefaceProto).GetHashCode();
		public bool Equals(TypefaceProto other)
		{
            // Family names are compared with ordinal, case-sensitive string ==.
            return this.font_family == other.font_family && 
					this.font_weight == other.font_weight;
		}
		public override bool Equals(object obj)
		{
			if (obj is TypefaceProto _other) return Equals(_other);
			return false;
		}
		public override int GetHashCode()
		{
		    return EqualityComparer.auto_phase(
		                    font_family?.GetHashCode()??0, font_weight);
		}
		public static bool operator ==(TypefaceProto x, TypefaceProto y)
		{
			return x.Equals(y);
		}
		public static bool operator !=(TypefaceProto x, TypefaceProto y)
		{
			return !x.Equals(y);
		}
	}
}
