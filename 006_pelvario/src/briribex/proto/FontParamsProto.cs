/*
 * Carries a typeface, a size and a packed uint color as protobuf-net fields 1 to 3, and exposes
 * the typeface's family and weight directly.
 */
using System;
using ProtoBuf;

namespace briribex.proto
{
    /// <summary>
    /// Font settings: typeface, size and color.
    /// </summary>
    [ProtoContract]
    internal class FontParamsProto : IEquatable<FontParamsProto>
    {
        [ProtoMember(1)]
        public TypefaceProto typeface { get; set; }

        [ProtoMember(2)]
        public double font_size { get; set; }

        [ProtoMember(3)]
        public uint font_color { get; set; }

        public string font_family => typeface.font_family;

        public int font_weight => typeface.font_weight;

        public bool Equals(FontParamsProto other)
        {
            return other != null &&
                   typeface == other.typeface &&
                   font_size == other.font_size &&
                   font_color == other.font_color;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as FontParamsProto);
        }

        /// <summary>
        /// Hashes only the typeface, so objects that differ just in size or color share a hash but
        /// are still unequal under Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return typeface.GetHashCode();
        }
    }
}
