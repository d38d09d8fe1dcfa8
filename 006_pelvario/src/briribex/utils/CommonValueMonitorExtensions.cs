/*
 * Adds reading helpers and throttled Rx streams to the common-value monitors. Each stream emits
 * the current state as soon as it is subscribed. It then listens to the monitor's change events
 * and re-reads the monitor on every emission, never using the event argument. A busy and a dirty
 * flag, local to each subscription, merge bursts of changes. Disposing the subscription detaches
 * the handlers.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace briribex.utils
{
    internal static class CommonValueMonitorExtensions
    {
        /// <summary>
        /// Succeeds only when TryGetSingle succeeds on distinct_values.
        /// </summary>
        public static bool try_get_common_value<T>(this CommonValueMonitor<T> monitor, out T result)
        {
            return monitor.distinct_values.TryGetSingle(out result);
        }

        public static T? common_value_nullable<T>(this CommonValueMonitor<T> monitor) where T : struct
        {
            return monitor.try_get_common_value(out var val) ? val : (T?)null;
        }

        /// <summary>
        /// Emits the monitor's common_value as it is, with no fallback when there is no single
        /// common value.
        /// </summary>
        public static IObservable<T> SubscribeThrottled<T>(this CommonValueMonitor<T> monitor, TimeSpan throttle)
        {
            return Observable.Create<T>(o =>
            {
                bool busy  = false;
                bool dirty = false;

                o.OnNext(monitor.common_value);

                // The first change is emitted at once. Changes that arrive while waiting only set
                // dirty, and the loop then emits the latest state once after each delay. For
                // example, with a 100 ms throttle and changes at 0, 10 and 50 ms, values are
                // emitted at 0 and 100 ms, and the loop stops at 200 ms.
                async void on_common_value_changed(T val)
                {
                    if(busy)
                    {
                        dirty = true;
                        return;
                    }

                    busy = true;
                    do
                    {
                        dirty = false;
                        o.OnNext(monitor.common_value);
                        // Emissions after this await come from wherever the awaited delay resumes,
                        // not necessarily from the thread that raised the change event.
                        await Task.Delay(throttle);

                    } while(dirty);

                    busy = false;
                }

                monitor.common_value_changed += on_common_value_changed;

                return Disposable.Create(() => monitor.common_value_changed -= on_common_value_changed);
            });
        }

        /// <summary>
        /// Like the first overload, but emits default_value whenever no single common value exists.
        /// </summary>
        public static IObservable<T> SubscribeThrottled<T>(this CommonValueMonitor<T> monitor, TimeSpan throttle, T default_value)
        {
            return Observable.Create<T>(o =>
            {
                bool busy  = false;
                bool dirty = false;

                o.OnNext(monitor.try_get_common_value(out var val) ? val : default_value);

                async void on_common_value_changed(T _)
                {
                    if(busy)
                    {
                        dirty = true;
                        return;
                    }

                    busy = true;
                    do
                    {
                        dirty = false;
                        o.OnNext(monitor.try_get_common_value(out var current) ? current : default_value);

                        await Task.Delay(throttle);

                    } while(dirty);

                    busy = false;
                }

                monitor.common_value_changed += on_common_value_changed;

                return Disposable.Create(() => monitor.common_value_changed -= on_common_value_changed);
            });
        }

        /// <summary>
        /// The selector runs only when a single common value exists; otherwise default_value is
        /// emitted unchanged.
        /// </summary>
        public static IObservable<TResult> SubscribeThrottled<T, TResult>(this CommonValueMonitor<T> monitor, TimeSpan throttle, Func<T, TResult> selector, TResult default_value)
        {
            return Observable.Create<TResult>(o =>
            {
                bool busy  = false;
                bool dirty = false;

                o.OnNext(monitor.try_get_common_value(out var val) ? selector(val) : default_value);

                async void on_common_value_changed(T _)
                {
                    if(busy)
                    {
                        dirty = true;
                        return;
                    }

                    busy = true;
                    do
                    {
                        dirty = false;
                        var v = monitor.try_get_common_value(out var current) ? selector(current) : default_value;
                        o.OnNext(v);
                        await Task.Delay(throttle);

                    } while(dirty);

                    busy = false;
                }

                monitor.common_value_changed += on_common_value_changed;

                return Disposable.Create(() => monitor.common_value_changed -= on_common_value_changed);
            });
        }
        
        /// <summary>
        /// Both monitor events feed the same busy and dirty flags. A group change and a values
        /// change in the same burst therefore share a single throttle window.
        /// </summary>
        public static IObservable<TResult> SubscribeThrottled<T, TKey, TResult>(this CommonValueGroupMonitor<T, TKey> monitor, TimeSpan throttle, Func<TKey, IReadOnlyCollection<T>, TResult> selector, TResult default_value) where TKey : class
        {
            return Observable.Create<TResult>(o =>
            {
                bool busy  = false;
                bool dirty = false;

                send(); 
                
                // Reads common_value_group at the moment of sending, so each emission reflects the
                // latest state rather than the event that triggered it.
                void send() 
                {
                    var cvg = monitor.common_value_group;
                    o.OnNext(cvg is {} kv ? selector(kv.Key, kv.Value) : default_value); 
                }
                
                async void on_common_value_changed((IReadOnlyCollection<T> removed, IReadOnlyCollection<T> added) obj) // don't bother checking
                {
                    if(busy)
                    {
                        dirty = true;
                        return;
                    }

                    busy = true;
                    do
                    {
                        dirty = false;
                        send();
                        await Task.Delay(throttle);

                    } while(dirty);

                    busy = false;
                }
                
                async void on_common_value_group_changed(KeyValuePair<TKey, IReadOnlyCollection<T>>? _)
                {
                    if(busy)
                    {
                        dirty = true;
                        return;
                    }

                    busy = true;
                    do
                    {
                        dirty = false;
                        send();
                        await Task.Delay(throttle);

                    } while(dirty);

                    busy = false;
                }

                monitor.common_values_changed    += on_common_value_changed;
                monitor.common_value_group_changed += on_common_value_group_changed;

                return Disposable.Create(() =>
                                         {
                                             monitor.common_values_changed    -= on_common_value_changed;
                                             monitor.common_value_group_changed -= on_common_value_group_changed;
                                         });
            });
        }

        /// <summary>
        /// Maps the common value to T?, so the stream emits null whenever there is no single common
        /// value.
        /// </summary>
        public static IObservable<T?> SubscribeThrottledNullable<T>(this CommonValueMonitor<T> monitor, TimeSpan throttle) where T : struct
            => monitor.SubscribeThrottled(throttle, val => (T?)val, null);

        /// <summary>
        /// Applies the same throttling loop to the plurality property and its plurality_changed
        /// event.
        /// </summary>
        public static IObservable<Plurality> SubscribePluralityThrottled<T>(this CommonValueMonitor<T> monitor, TimeSpan throttle)
        {
            return Observable.Create<Plurality>(o =>
            {
                bool busy  = false;
                bool dirty = false;

                o.OnNext(monitor.plurality);

                async void on_common_value_changed(Plurality pl)
                {
                    if(busy)
                    {
                        dirty = true;
                        return;
                    }

                    busy = true;
                    do
                    {
                        dirty = false;

                        o.OnNext(monitor.plurality);

                        await Task.Delay(throttle);

                    } while(dirty);

                    busy = false;
                }

                monitor.plurality_changed += on_common_value_changed;

                return Disposable.Create(() => monitor.plurality_changed -= on_common_value_changed);
            });
        }
    }
}
