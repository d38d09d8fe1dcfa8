/*
 * Wraps an optional color as a nullable uint for protobuf-net field 1. Null means no color, and
 * null is also the state of a default struct.
 */
using System;
using System.Windows;
using System.Windows.Media;
using briribex.api;
using pelvario.ui;
using ProtoBuf;
using briribex.utils;

namespace briribex.proto
{
    [ProtoContract]
    internal struct NullableColorProto:IEquatable<NullableColorProto>
    {
        /// <summary>
        /// Create an instance of this protocol object.
        /// </summary>
        public NullableColorProto(Color? value) : this()
        {
            // Packs the color through rgb_color, and a null color stays null.
            _value = value != null ? value.Value.rgb_color() : (uint?)null;
        }

        public NullableColorProto(uint value)
        {
            _value = value;
        }

        [ProtoMember(1)]
        private readonly uint? _value;

        /// <summary>
        /// value and argb read the same stored number, through rgb_color and argb_color
        /// respectively.
        /// </summary>
        public Color? value => _value!=null ? _value.Value.rgb_color() : (Color?)null;

        public Color? argb => _value != null ? _value.Value.argb_color() : (Color?)null;

        public Boolean Equals(NullableColorProto other)
        {
            // Equality is decided by EqualityComparer.nullable_equals on the raw stored numbers.
            return EqualityComparer.nullable_equals(_value, other._value);
        }

        public override Boolean Equals(object obj)
        {
            if (obj is NullableColorProto _other) return Equals(_other);
            return false;
        }

        public override int GetHashCode()
        {
            // A null value and a stored 0 both hash to 0.
            return _value == null ? 0 : (int)_value;
        }

        public static Boolean operator ==(NullableColorProto a, NullableColorProto b)
        {
            return a.Equals(b);
        }

        public static Boolean operator !=(NullableColorProto a, NullableColorProto b)
        {
            return !a.Equals(b);
        }
    }
}
