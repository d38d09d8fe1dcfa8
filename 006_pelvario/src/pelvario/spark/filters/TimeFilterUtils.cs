/*
 * Turns a time filter setting into a predicate on DateTime. It returns null when the mode is
 * unknown or when a Period has neither bound.
 */
using System;
using pelvario.ui;
using pelvario.ui.controls;

namespace pelvario.spark.filters {
  internal static class TimeFilterUtils {
    public static Func<DateTime, bool> build_predicate(TimeFilterTuple time_filter_tuple) {
      switch (time_filter_tuple.mode) {
        case TimeFilterMode.Today: {
          return dt => dt.Date == DateTime.Today.Date;
        }

        case TimeFilterMode.CMEOpen: {
          // The trading-day start is computed once here, so the predicate keeps this cutoff
          // however long it is reused.
          var cme_open = MarketSchedule.get_start_of_trading_day(null, DateTimeKind.Local);
          return dt => dt >= cme_open;
        }

        case TimeFilterMode.Period: {
          // Period bounds are inclusive, and either one may be missing.
          if (time_filter_tuple.begin.result is DateTime begin) {
            if (time_filter_tuple.end.result is DateTime end)
              return dt => dt >= begin && dt <= end;
            return dt => dt >= begin;
          }

          if (time_filter_tuple.end.result is DateTime only_end)
            return dt => dt <= only_end;
          
          return null;
        }

        default: return null;
      }
    }
  }
}
