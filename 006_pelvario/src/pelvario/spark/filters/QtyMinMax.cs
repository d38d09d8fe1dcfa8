/*
 * Provides a long quantity min/max filter. QtyMinMax passes its row getter and property name to
 * ComparableMinMax, and QtyMinMaxState stores the state as two protobuf-serializable QtyStatus
 * bounds. Each bound reads as null until given a value, and ToString renders both bounds.
 */
using System;
using Google.Protobuf;
using ProtoBuf;
using briribex.utils;

namespace pelvario.spark.filters {
  internal class QtyMinMax<TRow> : ComparableMinMax<TRow, long, QtyMinMaxState> {
    public QtyMinMax(Func<TRow, long> get_row_val,string prop_name ) : base(get_row_val, prop_name) { }
  }

  // QtyStatus
  // Represents a status that is deemed NULL until a value is set.
  [ProtoContract]
  internal class QtyStatus : INullableStructProto<long>, IEquatable<QtyStatus> {
    // Nullable

    public bool active => _active;

    /// <summary>
    /// A null assignment switches the bound off but leaves _value in place. Equality, hashing and
    /// ToString still see that stored number.
    /// </summary>
    public Nullable<long> value {
      get => _active ? _value : default(long?);
      set {
        if (_active = value.HasValue)
          _value = value.Value;
      }
    }

    /// <summary>
    /// Member numbers 1 and 2 are the protobuf field tags. Changing them stops earlier serialized
    /// states from reading back correctly.
    /// </summary>
    [ProtoMember(1)] private bool _active;
    [ProtoMember(2)] private long _value;
    // IEquatable<QtyStatus>

    public bool Equals(QtyStatus other) =>
      other != null && _active == other._active && _value == other._value;
    // System.Object

    public override bool Equals(object obj) => Equals(obj as QtyStatus);

    public override int GetHashCode() => EqualityComparer.aggregate_hash(_active.GetHashCode(), _value.GetHashCode());

    /// <summary>
    /// An inactive bound shows its stored number in parentheses. A fresh one prints (0), and one
    /// set to 12 and then cleared prints (12).
    /// </summary>
    public override string ToString() => _active ? _value.ToString() : $"({_value})";
  }

  [ProtoContract]
  internal class QtyMinMaxState : IMinMaxState<long>, IEquatable<QtyMinMaxState> {
    public QtyMinMaxState() {
      _minimum = new QtyStatus();
      _maximum = new QtyStatus();
    }

    // IMinMaxState

    public INullableStructProto<long> minimum => _minimum;

    public INullableStructProto<long> maximum => _maximum;
    // IEquatable<QtyMinMaxState>

    public bool Equals(QtyMinMaxState other) =>
      other != null 
      && _minimum.safe_equals(other._minimum) 
      && _maximum.safe_equals(other._maximum);

    // System.Object

    public override bool Equals(object obj) => Equals(obj as QtyMinMaxState);

    public override int GetHashCode() => EqualityComparer.aggregate_hash(_minimum?.GetHashCode() ?? 0, _maximum?.GetHashCode() ?? 0);

    public override string ToString() => $"Min:{_minimum}, Max:{_maximum}";

    [ProtoMember(1)] private readonly QtyStatus _minimum;
    [ProtoMember(2)] private readonly QtyStatus _maximum;
  }
}
