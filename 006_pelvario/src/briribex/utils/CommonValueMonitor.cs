/*
 * Counts how often each value was added, reports whether there are none, one or several distinct
 * values, and gives the single common value or a fallback. RefCountMap holds the counts. add,
 * remove and clear fire both events through one deferrable action, and only when the distinct
 * count crosses a boundary that can change either result. defer_updates batches changes and, on
 * release, raises only the events whose values differ from the snapshot taken when deferral began.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using briribex.utils;
using JetBrains.Annotations;
using pelvario.collections;

namespace briribex.utils
{
    class CommonValueMonitor<T>
    {
        readonly RefCountMap<T> _values;
        readonly DeferrableActionWrapper _update;
        readonly IEqualityComparer<T> _comparer;

        T _default_value;

        public CommonValueMonitor() : this(default(T), EqualityComparer<T>.Default)
        {
        }

        public CommonValueMonitor(T default_value) : this(default_value, EqualityComparer<T>.Default)
        {
        }

        public CommonValueMonitor(T default_value, IEqualityComparer<T> comparer)
        {
            _default_value = default_value;
            // The same comparer decides key equality in the map and the "unchanged" test in
            // defer_updates.
            _values = new RefCountMap<T>(_comparer = comparer);

            // Both events read their values when the action runs, so a deferred run reports the
            // final state.
            _update = new DeferrableActionWrapper(() =>
                                                  {
                                                      common_value_changed?.Invoke(common_value);
                                                      plurality_changed?.Invoke(plurality);
                                                  });
        }

        public event Action<T> common_value_changed;
        public event Action<Plurality> plurality_changed;

        public IReadOnlyCollection<T> distinct_values => _values.Keys;

        /// <summary>
        /// Returns the one distinct value, or the default when there are none or several; for
        /// example, keys {5} give 5, while keys {5, 7} give the default.
        /// </summary>
        public T common_value => _values.Keys.SafeSingleOrDefault(_default_value);

        public Plurality plurality
        {
            get
            {
                switch (_values.Count)
                {
                    case 0: return Plurality.None;
                    case 1: return Plurality.One;
                    default: return Plurality.Many;
                }
            }
        }

        public IDisposable defer_updates()
        {
            // Snapshots taken before deferral starts are what the release compares against.
            var last_fired_qt = plurality;
            var last_fired = common_value;

            var deferring = _update.defer_execution();

            return Disposable.Create(() =>
                                     {
                                         var common_val1 = common_value;

                                         // When the common value is unchanged, the pending update
                                         // is dropped and plurality_changed fires alone if
                                         // plurality moved. For example, with default 0, going
                                         // from {} to {0} keeps 0 but moves None to One.
                                         if (_comparer.Equals(common_val1, last_fired))
                                         {
                                             _update.cancel_pending_execution();
                                             deferring.Dispose();

                                             if (plurality_changed != null)
                                             {
                                                 var plurality = this.plurality;

                                                 if (last_fired_qt != plurality)
                                                 {
                                                     plurality_changed(plurality);
                                                 }
                                             }
                                         }
                                         else
                                         {
                                             var plurality = this.plurality;

                                             // When the value changed but plurality did not, as in
                                             // {A} becoming {B}, only common_value_changed fires.
                                             if (last_fired_qt == plurality)
                                             {
                                                 _update.cancel_pending_execution();
                                                 deferring.Dispose();
                                                 common_value_changed?.Invoke(common_val1);
                                             }
                                             else
                                             {
                                                 // When both changed, the pending update is not
                                                 // cancelled, so ending the deferral leaves it to
                                                 // raise both events.
                                                 deferring.Dispose();
                                             }
                                         }
                                     });
        }

        public void add(T value)
        {
            // Only a newly present key matters, and only at counts 1 and 2. Reaching 1 moves None
            // to One, and reaching 2 moves One to Many. A third distinct key changes neither the
            // plurality nor the common value.
            if (_values.increment_adds_key(value))
            {
                switch (_values.Count)
                {
                    case 1:
                    case 2:
                        _update.execute();
                        break;
                }
            }
        }

        public void remove([CanBeNull] T value)
        {
            // Mirrors add: reaching 0 or 1 distinct keys can change both results; for example, {A,
            // B} losing B makes A the common value.
            if (_values.decrement_removes_key(value))
            {
                switch (_values.Count)
                {
                    case 0:
                    case 1:
                        _update.execute();
                        break;
                }
            }
        }

        public void clear()
        {
            // Fires only if something was held, so clearing an empty monitor raises nothing.
            if (_values.Count > 0)
            {
                _values.Clear();
                _update.execute();
            }
        }
    }
}
