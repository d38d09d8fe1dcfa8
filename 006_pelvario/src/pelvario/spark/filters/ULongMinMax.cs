/*
 * Provides a ulong min/max filter whose state, ULongMinMaxState, holds two protobuf-serializable
 * ULongStatus bounds that stay null until assigned. Neither class overrides Equals, so states
 * compare by reference.
 */
using System;
using Google.Protobuf;
using ProtoBuf;

namespace pelvario.spark.filters {
  internal class ULongMinMax<TRow> : ComparableMinMax<TRow, ulong, ULongMinMaxState> {
    public ULongMinMax(Func<TRow, ulong> get_row_val, string prop_name) : base(get_row_val, prop_name) { }
  }

  [ProtoContract]
  internal class ULongStatus : INullableStructProto<ulong> {
    // Nullable

    public bool active => _active;

    /// <summary>
    /// Assigning null clears the active flag but keeps the previous _value, which stays hidden
    /// until a new value is set.
    /// </summary>
    public Nullable<ulong> value {
      get => _active ? _value : default(ulong?);
      set {
        if (_active = value.HasValue)
          _value = value.Value;
      }
    }

    [ProtoMember(1)] private bool _active;
    [ProtoMember(2)] private ulong _value;
  }

  [ProtoContract]
  internal class ULongMinMaxState : IMinMaxState<ulong> {
    public ULongMinMaxState() {
      _minimum = new ULongStatus();
      _maximum = new ULongStatus();
    }

    // IMinMaxState

    public INullableStructProto<ulong> minimum => _minimum;

    public INullableStructProto<ulong> maximum => _maximum;

    [ProtoMember(1)] private readonly ULongStatus _minimum;
    [ProtoMember(2)] private readonly ULongStatus _maximum;
  }
}
