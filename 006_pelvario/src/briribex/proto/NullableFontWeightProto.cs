using System;
using System.Windows;
using ProtoBuf;

namespace briribex.proto
{
    /// <summary>
    /// A font weight or none, stored as its OpenType weight (sibling of NullableColorProto).
    /// </summary>
    [ProtoContract]
    internal struct NullableFontWeightProto : IEquatable<NullableFontWeightProto>
    {
        [ProtoMember(1)]
        readonly int? _value;

        public NullableFontWeightProto(FontWeight? value) => _value = value?.ToOpenTypeWeight();

        public FontWeight? value => _value != null ? FontWeight.FromOpenTypeWeight(_value.Value) : (FontWeight?)null;

        public bool Equals(NullableFontWeightProto other) => _value == other._value;
        public override bool Equals(object obj) => obj is NullableFontWeightProto o && Equals(o);
        public override int GetHashCode() => _value ?? 0;
    }

    /// <summary>
    /// A Thickness as four doubles.
    /// </summary>
    [ProtoContract]
    internal struct ThicknessProto : IEquatable<ThicknessProto>
    {
        [ProtoMember(1)] readonly double _left;
        [ProtoMember(2)] readonly double _top;
        [ProtoMember(3)] readonly double _right;
        [ProtoMember(4)] readonly double _bottom;

        public ThicknessProto(Thickness t)
        {
            _left = t.Left;
            _top = t.Top;
            _right = t.Right;
            _bottom = t.Bottom;
        }

        public Thickness to_thickness() => new Thickness(_left, _top, _right, _bottom);

        public bool Equals(ThicknessProto other) => to_thickness() == other.to_thickness();
        public override bool Equals(object obj) => obj is ThicknessProto o && Equals(o);
        public override int GetHashCode() => to_thickness().GetHashCode();
        public static bool operator ==(ThicknessProto a, ThicknessProto b) => a.Equals(b);
        public static bool operator !=(ThicknessProto a, ThicknessProto b) => !a.Equals(b);
    }
}
