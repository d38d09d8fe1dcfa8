using System;
using System.Windows.Media;
using pelvario.ui;
using ProtoBuf;

namespace briribex.proto
{
    /// <summary>
    /// A colour (stored as rgb_color packs it) with an opacity from 0 to 1.
    /// </summary>
    [ProtoContract]
    internal struct ColorOpacityProto : IEquatable<ColorOpacityProto>
    {
        [ProtoMember(1)] readonly uint _color;
        [ProtoMember(2)] readonly double _opacity;

        public ColorOpacityProto(uint color, double opacity)
        {
            _color = color;
            _opacity = opacity;
        }

        public ColorOpacityProto(Color color, double opacity) : this(color.rgb_color(), opacity) { }

        public static ColorOpacityProto from_brush(SolidColorBrush brush) => new ColorOpacityProto(brush.Color, brush.Opacity);

        public Color color => _color.rgb_color();
        public double opacity => _opacity;

        public SolidColorBrush to_brush() => new SolidColorBrush(color) { Opacity = _opacity };

        public bool Equals(ColorOpacityProto other) => _color == other._color && _opacity == other._opacity;
        public override bool Equals(object obj) => obj is ColorOpacityProto o && Equals(o);
        public override int GetHashCode() => HashCode.Combine(_color, _opacity);
        public static bool operator ==(ColorOpacityProto a, ColorOpacityProto b) => a.Equals(b);
        public static bool operator !=(ColorOpacityProto a, ColorOpacityProto b) => !a.Equals(b);
    }
}
