/*
 * Provides an int min/max filter. IntMinMax hands its row getter and property name to
 * ComparableMinMax. IntMinMaxState keeps the lower and upper bounds as two IntStatus objects that
 * protobuf-net can serialize. A bound counts as unset until a value is assigned.
 */
using System;
using Google.Protobuf;
using ProtoBuf;
using briribex.utils;

namespace pelvario.spark.filters {
  internal class IntMinMax<TRow> : ComparableMinMax<TRow, int, IntMinMaxState> {
    public IntMinMax(Func<TRow, int> get_row_val, string prop_name ) : base(get_row_val, prop_name) { }
  }

  [ProtoContract]
  internal class IntStatus : INullableStructProto<int>, IEquatable<IntStatus> {
    // Nullable

    public bool active => _active;

    /// <summary>
    /// Assigning null only clears the active flag and keeps the old _value. The getter hides that
    /// number by returning null while inactive.
    /// </summary>
    public Nullable<int> value {
      get => _active ? _value : default(int?);
      set {
        if (_active = value.HasValue)
          _value = value.Value;
      }
    }

    [ProtoMember(1)] private bool _active;
    [ProtoMember(2)] private int _value;
    // IEquatable<IntStatus>

    public bool Equals(IntStatus other) =>
      other != null && _active == other._active && _value == other._value;
    // System.Object

    public override bool Equals(object obj) => Equals(obj as IntStatus);

    /// <summary>
    /// Equals and this hash include _value even when the bound is inactive. So a bound set to 5 and
    /// then cleared is not equal to a new bound, whose stored number is 0.
    /// </summary>
    public override int GetHashCode() => EqualityComparer.aggregate_hash(_active.GetHashCode(), _value.GetHashCode());
  }

  [ProtoContract]
  internal class IntMinMaxState : IMinMaxState<int>, IEquatable<IntMinMaxState> {
    public IntMinMaxState() {
      _minimum = new IntStatus();
      _maximum = new IntStatus();
    }

    // IMinMaxState

    public INullableStructProto<int> minimum => _minimum;

    public INullableStructProto<int> maximum => _maximum;
    // IEquatable<IntMinMaxState>

    public bool Equals(IntMinMaxState other) =>
      other != null 
      && _minimum.safe_equals(other._minimum) 
      && _maximum.safe_equals(other._maximum);

    // System.Object

    public override bool Equals(object obj) => Equals(obj as IntMinMaxState);

    public override int GetHashCode() => EqualityComparer.aggregate_hash(_minimum?.GetHashCode() ?? 0, _maximum?.GetHashCode() ?? 0);

    [ProtoMember(1)] private readonly IntStatus _minimum;
    [ProtoMember(2)] private readonly IntStatus _maximum;
  }
}
