/*
 * Collects filter conditions for rows of type TRow and combines them into one predicate. Each add_
 * method takes a filter state (a set of allowed values, min/max bounds, regex text, security
 * criteria or a time filter) and a selector that reads the column value from a row. It turns them
 * into a closure and appends it to the shared _predicates list, and it adds nothing when the
 * filter is inactive or empty. to_predicate returns a closure over that same list, so conditions
 * added after it is called still apply to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using briribex.api;
using pelvario.ui;
using pelvario.ui.utility;

#pragma warning disable 614

namespace pelvario.spark.filters
{
    internal class ColumnPredicateBuilder<TRow>
    {
        public void add_discrete_values<T>(T[] values, Func<TRow, T> selector)
        {
            // When is_null_or_empty holds, no condition is added, so an empty selection means no
            // filtering rather than matching nothing.
            if (values.is_null_or_empty()) return;

            // The set is built once, so each row needs only a hash lookup, and duplicate values
            // collapse.
            ISet<T> set = new HashSet<T>(values);
            _predicates.Add(o => set.Contains(selector(o)));
        }
        public void add_numeric<T>(IMinMaxState<T> value, Func<TRow, T> selector) where T : struct, IComparable<T>
        {
            if (value == null) return;
            
            if (value.minimum.active)
            {
                // Bounds are read once here, so later changes to the min/max state do not affect
                // predicates that were already added.
                T min = value.minimum.value.Value;
                if (value.maximum.active)
                {
                    T max = value.maximum.value.Value;

                    _predicates.Add(o =>
                    {
                        T d = selector(o);
                        // Both ends are inclusive; for example, with min 5 and max 10, the values
                        // 5 and 10 pass and 11 fails.
                        return min.CompareTo(d) <= 0
                            && !(max.CompareTo(d) < 0);
                    });
                    return;
                }

                _predicates.Add(o => min.CompareTo(selector(o)) <= 0);
                return;
            }

            if (value.maximum.active)
            {
                T max = value.maximum.value.Value;

                // A maximum-only bound is also inclusive: the row passes when max >= value.
                _predicates.Add(o => max.CompareTo(selector(o)) >= 0);
            }
        }
        public void add_price(DoubleMinMaxState value, Func<TRow, double> selector,
            Func<TRow, SecurityImmutable?> si_selector)
        {
            if (value == null) return;

            if (value.minimum.active)
            {
                double min = value.minimum.value.Value;
                if (value.maximum.active)
                {
                    double max = value.maximum.value.Value;

                    _predicates.Add(o =>
                    {
                        double d = selector(o);
                        SecurityImmutable? s = si_selector(o);
                        // Rows that have a security compare through TickUtils using its
                        // ContractSpec; rows without one fall back to the plain double comparison
                        // below.
                        if (s != null)
                            return TickUtils.compare_tick_fallback_to_double(s.Value.ContractSpec, min, d) <= 0
                                && !(TickUtils.compare_tick_fallback_to_double(s.Value.ContractSpec, max, d) < 0);

                        return min.CompareTo(d) <= 0
                            && !(max.CompareTo(d) < 0);
                    });
                    return;
                }

                _predicates.Add(o =>
                {
                        SecurityImmutable? s = si_selector(o);
                        if (s != null)
                            return TickUtils.compare_tick_fallback_to_double(s.Value.ContractSpec, min, selector(o)) <= 0;

                        return min.CompareTo(selector(o)) <= 0;
                    });
                return;
            }

            if (value.maximum.active)
            {
                double max = value.maximum.value.Value;

                _predicates.Add(o =>
                {
                        SecurityImmutable? s = si_selector(o);
                        if (s != null)
                            return TickUtils.compare_tick_fallback_to_double(s.Value.ContractSpec, max, selector(o)) >= 0;

                        return max.CompareTo(selector(o)) >= 0;
                    });
            }
        }
        public void add_regex(string str, Func<TRow, string> selector)
        {
            Regex regex = RegexFilterUtils.build_regex(str);
            // A null result from build_regex means the text gives no filter, so no condition is
            // added.
            if (regex == null) return;

            // A null column value is matched as an empty string, so IsMatch is never handed null.
            _predicates.Add(o => regex.IsMatch(selector(o) ?? string.Empty));
        }
        public void add_security_criteria(SecurityCriteria security_criteria, Func<TRow, SecurityImmutable?> selector)
        {
            if (security_criteria == null || security_criteria.is_defined() == false)
                return;

            _predicates.Add(r =>
            {
                SecurityImmutable? si = selector(r);
                return
                    si != null && ContractPickerModel.security_in_criteria(security_criteria, si.Value);
            });
        }
        public void add_time_filter(TimeFilterTuple t, Func<TRow, DateTime> selector)
        {
            if (t.is_active == false) return;

            // The time predicate is built once here and then reused for every row.
            Func<DateTime, bool> dt_pred = TimeFilterUtils.build_predicate(t);
            _predicates.Add(o => dt_pred(selector(o)));
        }
        public Func<TRow, bool> to_predicate()
        {
            // Returns null instead of an always-true predicate, so callers must treat null as no
            // filtering.
            if (_predicates.Count == 0) return null;
            // All stops at the first failing condition, and conditions run in the order they were
            // added.
            return o => _predicates.All(p => p(o));
        }

        private readonly List<Func<TRow, bool>> _predicates = new List<Func<TRow, bool>>();
    }
}
