/*
 * Provides a ushort min/max filter. UShortMinMax hands its getter to ComparableMinMax, and
 * UShortMinMaxState stores both bounds as UShortStatus objects serialized through protobuf-net.
 * Neither class overrides Equals, so states and bounds compare by reference.
 */
using System;
using Google.Protobuf;
using ProtoBuf;

namespace pelvario.spark.filters {
  internal class UShortMinMax<TRow> : ComparableMinMax<TRow, ushort, UShortMinMaxState> {
    public UShortMinMax(Func<TRow, ushort> get_row_val, string prop_name) : base(get_row_val, prop_name) { }
  }

  [ProtoContract]
  internal class UShortStatus : INullableStructProto<ushort> {
    // Nullable

    public bool active => _active;

    /// <summary>
    /// Null switches the bound off without clearing _value. A later non-null assignment both
    /// overwrites _value and reactivates the bound.
    /// </summary>
    public Nullable<ushort> value {
      get => _active ? _value : default(ushort?);
      set {
        if (_active = value.HasValue)
          _value = value.Value;
      }
    }

    [ProtoMember(1)] private bool _active;
    [ProtoMember(2)] private ushort _value;
  }

  [ProtoContract]
  internal class UShortMinMaxState : IMinMaxState<ushort> {
    public UShortMinMaxState() {
      _minimum = new UShortStatus();
      _maximum = new UShortStatus();
    }

    // IMinMaxState

    public INullableStructProto<ushort> minimum => _minimum;

    public INullableStructProto<ushort> maximum => _maximum;

    [ProtoMember(1)] private readonly UShortStatus _minimum;
    [ProtoMember(2)] private readonly UShortStatus _maximum;
  }
}
