using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using pelvario.collections;

namespace pelvario.utils
{
    /// <summary>
    /// Observes a set of items, each with a source indicating whether it is
    /// filtered, and signals whether the number of filtered items exceeds
    /// a threshold.
    /// </summary>
    /// <typeparam name="T">Type of item under observation.</typeparam>
    internal class ReactiveThresholdMonitor<T> : IObservable<bool>
    {
        // The items currently filtered, with a count of references to each.
        private readonly RefCountMap<T> _filtered_items;
        // Delegate, called to register an 'item' into the set of observed items. The result
        // of this delegate is expected to produce a source indicating when the 'item' should
        // be filtered.
        private readonly Func<T, IObservable<bool>> _subscribe_item;
        /// <summary>
        /// Starts at zero, so a single filtered item is enough to make is_above_threshold true.
        /// </summary>
        private uint _threshold;
        private readonly List<IObserver<bool>> _observers = new List<IObserver<bool>>();

        public ReactiveThresholdMonitor()
            : this(null, EqualityComparer<T>.Default)
        {}

        public ReactiveThresholdMonitor(Func<T, IObservable<bool>> subscribe_item)
            : this(subscribe_item, EqualityComparer<T>.Default)
        {}

        public ReactiveThresholdMonitor(Func<T, IObservable<bool>> subscribe_item, IEqualityComparer<T> comparer)
        {
            _subscribe_item = subscribe_item;
            _filtered_items = new RefCountMap<T>(comparer);
        }

        // Whether or not the number of filtered items is above the threshold.
        public bool is_above_threshold => _filtered_items.Count > _threshold;

        // The threshold; were the number of filtered items greater than the threshold
        // then this monitor returns is_above_threshold as true.
        public uint threshold
        {
            get { return _threshold; }
            set
            {
                // The update scope notifies observers only if the new threshold moves
                // is_above_threshold across the line. It stays silent if the state is unchanged.
                using (_begin_update())
                {
                    _threshold = value;
                }
            }
        }

        public IReadOnlyCollection<T> filtered_items => _filtered_items.Keys;

        public IDisposable join(T item)
        {
            // Only the constructors given a 'subscribe-item' delegate support this overload; the
            // parameterless one always leads here.
            if (_subscribe_item == null)
            {
                throw new InvalidOperationException("No 'subscribe-item' delegate was specified in the constructor.");
            }

            return join(item, _subscribe_item(item));
        }

        public IDisposable join(T item, IObservable<bool> source)
        {
            // Each true from the source adds one reference to the item and each false removes one.
            // Disposing the returned handle ends the subscription and removes one more reference.
            return new System.Reactive.Disposables.CompositeDisposable
            {
                source.Subscribe(val =>
                {
                    using (_begin_update())
                    {
                        if (val)
                        {
                            _filtered_items.increment(item);
                        }
                        else
                        {
                            _filtered_items.decrement(item);
                        }
                    }
                }),
                Disposable.Create(() =>
                {
                    using (_begin_update())
                    {
                        _filtered_items.decrement(item);
                    }
                })
            };
        }

        public IDisposable Subscribe(IObserver<bool> observer)
        {
            _observers.Add(observer);
            // A new observer is told the current state at once, before any later change.
            observer.OnNext(is_above_threshold);
            // Disposing the subscription only detaches the observer; the filtered items are not
            // touched.
            return Disposable.Create(() => _observers.Remove(observer));
        }

        private IDisposable _begin_update()
        {
            // Captures the state before the change so that, on dispose, observers hear only about
            // transitions across the threshold. A change in count that stays on the same side is
            // not reported.
            var was_breeched = is_above_threshold;
            return Disposable.Create(() =>
            {
                if (is_above_threshold != was_breeched)
                {
                    _notify_observers();
                }
            });
        }

        private void _notify_observers()
        {
            foreach (var observer in _observers)
            {
                observer.OnNext(is_above_threshold);
            }
        }
    }
}
