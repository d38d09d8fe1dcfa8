// Written after its siblings (IntMinMax.cs and the other MinMax files).
using System;
using Google.Protobuf;
using ProtoBuf;
using briribex.utils;

namespace pelvario.spark.filters {
  internal class DoubleMinMax<TRow> : ComparableMinMax<TRow, double, DoubleMinMaxState> {
    public DoubleMinMax(Func<TRow, double> get_row_val, string prop_name = null) : base(get_row_val, prop_name) { }
  }

  [ProtoContract]
  internal class DoubleStatus : INullableStructProto<double>, IEquatable<DoubleStatus> {
    // Nullable

    public bool active => _active;

    public Nullable<double> value {
      // Hides a value left behind by a cleared bound.
      get => _active ? _value : default(double?);
      set {
        // The assignment in the condition sets _active to HasValue; on null only the flag clears
        // and the old _value stays.
        if (_active = value.HasValue)
          _value = value.Value;
      }
    }

    /// <summary>
    /// Proto member numbers define the saved layout; renumbering breaks restoring saved filter
    /// states.
    /// </summary>
    [ProtoMember(1)] private bool _active;
    [ProtoMember(2)] private double _value;
    // IEquatable<DoubleStatus>

    public bool Equals(DoubleStatus other) =>
      other != null && _active == other._active && _value == other._value;
    // System.Object

    public override bool Equals(object obj) => Equals(obj as DoubleStatus);

    /// <summary>
    /// _value is hashed even when inactive, matching Equals, so cleared statuses with different
    /// leftover values differ.
    /// </summary>
    public override int GetHashCode() => EqualityComparer.aggregate_hash(_active.GetHashCode(), _value.GetHashCode());
  }

  [ProtoContract]
  internal class DoubleMinMaxState : IMinMaxState<double>, IEquatable<DoubleMinMaxState> {
    public DoubleMinMaxState() {
      // Both bounds exist from construction, so minimum and maximum are never null on a new
      // instance.
      _minimum = new DoubleStatus();
      _maximum = new DoubleStatus();
    }

    // IMinMaxState

    public INullableStructProto<double> minimum => _minimum;

    public INullableStructProto<double> maximum => _maximum;
    // IEquatable<DoubleMinMaxState>

    public bool Equals(DoubleMinMaxState other) =>
      other != null 
      && _minimum.safe_equals(other._minimum) 
      && _maximum.safe_equals(other._maximum);

    // System.Object

    public override bool Equals(object obj) => Equals(obj as DoubleMinMaxState);

    public override int GetHashCode() => EqualityComparer.aggregate_hash(_minimum?.GetHashCode() ?? 0, _maximum?.GetHashCode() ?? 0);

    [ProtoMember(1)] private readonly DoubleStatus _minimum;
    [ProtoMember(2)] private readonly DoubleStatus _maximum;
  }
}
