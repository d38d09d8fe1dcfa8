using System;
using System.Windows.Media;
using ProtoBuf;
using briribex.api;
using briribex.utils;
using pelvario.ui;

namespace briribex.proto
{
  [ProtoContract]
  struct ColorShowProto: IEquatable<ColorShowProto>
  {
    [ProtoMember(1)] readonly uint _value;
    [ProtoMember(2)] readonly bool _show;

    public ColorShowProto(
      Color value,
      bool show = true)
      : this(value.rgb_color(), show)
    {
    }

    public ColorShowProto(
      uint value,
      bool show = true)
    {
      _value = value;
      _show = show;
    }

    public Color color => _value.rgb_color();

    public bool show => _show;

    public Color? result => _show ? (Color?) color : null;

    public bool Equals(ColorShowProto other)
      => _value == other._value
      && _show == other._show;

    public override bool Equals(object obj)
      => obj is ColorShowProto protoObj && Equals(protoObj);

    public override int GetHashCode()
      => EqualityComparer.aggregate_hash(_value.GetHashCode(), _show.GetHashCode());

    public static bool operator ==(ColorShowProto a, ColorShowProto b) => a.Equals(b);

    public static bool operator !=(ColorShowProto a, ColorShowProto b) => !a.Equals(b);
  }
}
