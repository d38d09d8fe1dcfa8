/*
 * Filters rows on a double price, treating prices within a tolerance as equal. PriceMinMax keeps
 * its state in a DoubleMinMaxState but runs comparisons through _Price, whose ordering treats
 * epsilon-equal prices as equal. _PriceStateWrapper and _PriceStatusWrapper read and write the
 * double bounds through as _Price bounds, so ComparableMinMaxHelper can check each value against
 * them.
 */
using System;
using briribex.utils;

namespace pelvario.spark.filters {
  // PriceMinMax
  // Used as a price filter.
  internal class PriceMinMax<TRow> : ComparableMinMax<TRow, double, DoubleMinMaxState> {
    public PriceMinMax(Func<TRow, double> get_row_val, string prop_name = null) : base(get_row_val, prop_name) {
      // The wrapper is rebuilt on each filter change and once right away. This way _filter
      // compares against the bounds of the state that get_state returns after the latest change.
      filter_changed += reset;
      reset();

      void reset() {
        _price_wrapper = new _PriceStateWrapper(get_state());
      }
    }

    protected override bool _filter(double value) {
      return ComparableMinMaxHelper.filter(new _Price(value), _price_wrapper);
    }

    private _PriceStateWrapper _price_wrapper;

    // _Price
    // Compares prices using MathUtils.epsilon_equals.
    private struct _Price : IComparable<_Price>, IComparable {
      public readonly double raw;

      public _Price(double raw) {
        this.raw = raw;
      }

      public int CompareTo(_Price other) {
        // Prices that MathUtils.epsilon_equals deems equal compare as 0. Only otherwise is plain
        // double ordering used.
        return MathUtils.epsilon_equals(raw, other.raw) ? 0 : raw.CompareTo(other.raw);
      }

      int IComparable.CompareTo(object other) {
        switch (other) {
          case _Price price:
            return CompareTo(price);
          case double d:
            return CompareTo((_Price) d);
          // This price sorts after null and after any object that is neither a _Price nor a
          // double.
          default:
            return 1;
        }
      }

      public static implicit operator double(_Price p) => p.raw;

      public static implicit operator _Price(double d) => new _Price(d);
    }

    // _PriceStateWrapper
    // Adapts DoubleMinMaxState to IMinMaxState<_Price>.
    private struct _PriceStateWrapper : IMinMaxState<_Price> {
      public _PriceStateWrapper(DoubleMinMaxState state) {
        minimum = new _PriceStatusWrapper(state.minimum);
        maximum = new _PriceStatusWrapper(state.maximum);
      }

      public INullableStructProto<_Price> minimum { get; }

      public INullableStructProto<_Price> maximum { get; }
    }

    // _PriceStatusWrapper
    // Adapts INullableStructProto<double> to INullableStructProto<_Price>.
    private struct _PriceStatusWrapper : INullableStructProto<_Price> {
      public _PriceStatusWrapper(INullableStructProto<double> status) {
        _status = status;
      }

      public bool active => _status.active;

      public Nullable<_Price> value {
        get => _status.value;
        set => _status.value = value;
      }

      private readonly INullableStructProto<double> _status;
    }
  }
}
