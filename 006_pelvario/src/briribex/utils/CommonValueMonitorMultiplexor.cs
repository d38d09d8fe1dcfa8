/*
 * Fans each add, remove, clear and deferral out to every registered member monitor, in dictionary
 * order. Every member is wrapped in an adapter behind one private interface. Each adapter maps the
 * source value into the member's value type, and one adapter also filters. Each registration gets
 * a fresh integer id, so disposing the handle it returns removes exactly that member and leaves
 * the others in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;

namespace briribex.utils
{
    // Provides a framework to link multiple sources to CommonValueMonitors so that all member monitors
    //   (optionally) map and filter, defer, clear, or add/remove the same values
    // For example, say you have cities edited by multiple ModifierToolkits, each of which has a modifier histogram;
    //   all those histograms could link a source IObservable<Modifier> to the IRO<Modifier> of each city, so that
    //   when the ModifierToolkits add/remove/clear values, all the histograms follow suit behind the scenes

    internal class CommonValueMonitorMultiplexor<TSource>
    {
        /// <summary>
        /// The common shape that lets plain monitors and group monitors sit in one member table.
        /// </summary>
        private interface IMonitor
        {
            void add(TSource value);
            void remove(TSource value);
            void clear();
            IDisposable defer();
        }
        private class SelectorMon<T> : IMonitor
        {
            private readonly CommonValueMonitor<T> _monitor;
            private readonly Func<TSource, T>      _get_value;

            public SelectorMon(CommonValueMonitor<T> monitor, Func<TSource, T> get_value)
            {
                _monitor   = monitor;
                _get_value = get_value;
            }

            public void add(TSource value)    => _monitor.add(_get_value(value));
            public void remove(TSource value) => _monitor.remove(_get_value(value));

            public void clear() => _monitor.clear();
            public IDisposable defer() => _monitor.defer_updates();
        }
        private class SelectorGroupMon<T, TKey> : IMonitor where TKey : class
        {
            private readonly CommonValueGroupMonitor<T, TKey> _monitor;
            private readonly Func<TSource, T> _get_value;

            public SelectorGroupMon(CommonValueGroupMonitor<T, TKey> monitor, Func<TSource, T> get_value)
            {
                _monitor   = monitor;
                _get_value = get_value;
            }

            public void add(TSource value)    => _monitor.add(_get_value(value));
            public void remove(TSource value) => _monitor.remove(_get_value(value));

            public void clear() => _monitor.clear();
            public IDisposable defer() => _monitor.deferr_updates();
        }
        /// <summary>
        /// The same predicate gates both add and remove, so a value filtered out on add is also
        /// ignored on remove. This keeps counts balanced as long as the selector and predicate give
        /// the same answer both times.
        /// </summary>
        private class WhereMon<T> : IMonitor
        {
            private readonly CommonValueMonitor<T> _monitor;
            private readonly Func<T, bool>         _where;
            private readonly Func<TSource, T>      _selector;

            public WhereMon(CommonValueMonitor<T> monitor, Func<TSource, T> selector, Func<T, bool> where)
            {
                _monitor  = monitor;
                _where    = where;
                _selector = selector;
            }

            public void add(TSource value)
            {
                var t = _selector(value);
                if(_where(t))
                    _monitor.add(t);
            }

            public void remove(TSource value)
            {
                var t = _selector(value);
                if(_where(t))
                    _monitor.remove(t);
            }

            /// <summary>
            /// Clear is passed on unfiltered and empties the whole member monitor.
            /// </summary>
            public void clear() => _monitor.clear();
            public IDisposable defer() => _monitor.defer_updates();
        }

        /// <summary>
        /// Ids come from a counter that only increases, so an id is never reused after its member
        /// is removed.
        /// </summary>
        private readonly Dictionary<int, IMonitor> _members = new Dictionary<int, IMonitor>();
        private          int                       _member_id_counter;

        public IDisposable defer_updates()
        {
            // Only members registered at this moment are deferred. Disposing the composite ends
            // all of their deferrals together.
            return new CompositeDisposable(_members.Values.Select(v => v.defer()));
        }

        public void add(TSource value)
        {
            foreach(var v in _members.Values)
                v.add(value);
        }

        public void remove(TSource value)
        {
            foreach(var v in _members.Values)
                v.remove(value);
        }

        public void clear()
        {
            foreach(var v in _members.Values)
                v.clear();
        }

        public IDisposable add_member_mon<T>(CommonValueMonitor<T> member_mon, Func<TSource, T> get_value)
        {
            var id = _member_id_counter++;

            _members.Add(id, new SelectorMon<T>(member_mon, get_value));

            // Removing a member leaves the values it already received in that member's monitor.
            return Disposable.Create(() => { _members.Remove(id); });
        }

        public IDisposable add_member_mon<T>(CommonValueMonitor<T> member_mon, Func<TSource, T> get_value, Func<T, bool> where)
        {
            var id = _member_id_counter++;

            _members.Add(id, new WhereMon<T>(member_mon, get_value, where));

            return Disposable.Create(() => { _members.Remove(id); });
        }
        
        public IDisposable add_member_mon<T, TKey>(CommonValueGroupMonitor<T, TKey> member_mon, Func<TSource, T> get_value) where TKey : class
        {
            var id = _member_id_counter++;

            _members.Add(id, new SelectorGroupMon<T, TKey>(member_mon, get_value));

            return Disposable.Create(() => { _members.Remove(id); });
        }
    }
}
