/*
 * Provides a uint min/max filter. UIntMinMax hands its row getter and property name to
 * ComparableMinMax, and UIntMinMaxState holds the lower and upper bounds as two UIntStatus objects
 * serialized with protobuf-net. Both the state and the bounds compare by content, and ToString
 * shows the min and max.
 */
using System;
using Google.Protobuf;
using ProtoBuf;
using briribex.utils;

namespace pelvario.spark.filters {
  internal class UIntMinMax<TRow> : ComparableMinMax<TRow, uint, UIntMinMaxState> {
    public UIntMinMax(Func<TRow, uint> get_row_val, string prop_name) : base(get_row_val, prop_name) { }
  }

  [ProtoContract]
  internal class UIntStatus : INullableStructProto<uint>, IEquatable<UIntStatus> {
    // Nullable

    public bool active => _active;

    /// <summary>
    /// Setting null only turns the bound off. The previous _value stays stored, and the getter
    /// masks it with null.
    /// </summary>
    public Nullable<uint> value {
      get => _active ? _value : default(uint?);
      set {
        if (_active = value.HasValue)
          _value = value.Value;
      }
    }

    [ProtoMember(1)] private bool _active;
    [ProtoMember(2)] private uint _value;
    // IEquatable<UIntStatus>

    public bool Equals(UIntStatus other) =>
      other != null && _active == other._active && _value == other._value;
    // System.Object

    public override bool Equals(object obj) => Equals(obj as UIntStatus);

    /// <summary>
    /// Hash and Equals take _value into account even for an inactive bound. So two cleared bounds
    /// that last held 3 and 7 are not equal.
    /// </summary>
    public override int GetHashCode() => EqualityComparer.aggregate_hash(_active.GetHashCode(), _value.GetHashCode());

    public override string ToString() => _active ? _value.ToString() : $"({_value})";
  }

  [ProtoContract]
  internal class UIntMinMaxState : IMinMaxState<uint>, IEquatable<UIntMinMaxState> {
    public UIntMinMaxState() {
      _minimum = new UIntStatus();
      _maximum = new UIntStatus();
    }

    // IMinMaxState

    public INullableStructProto<uint> minimum => _minimum;

    public INullableStructProto<uint> maximum => _maximum;
    // IEquatable<UIntMinMaxState>

    public bool Equals(UIntMinMaxState other) =>
      other != null 
      && _minimum.safe_equals(other._minimum) 
      && _maximum.safe_equals(other._maximum);

    // System.Object

    public override bool Equals(object obj) => Equals(obj as UIntMinMaxState);

    public override int GetHashCode() => EqualityComparer.aggregate_hash(_minimum?.GetHashCode() ?? 0, _maximum?.GetHashCode() ?? 0);

    /// <summary>
    /// For example, this prints Min:5, Max:(0) when only the minimum is set to 5.
    /// </summary>
    public override string ToString() => $"Min:{_minimum}, Max:{_maximum}";

    [ProtoMember(1)] private readonly UIntStatus _minimum;
    [ProtoMember(2)] private readonly UIntStatus _maximum;
  }
}
