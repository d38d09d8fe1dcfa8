/*
 * Throttles change notifications for one value: a set that differs from the current value fires
 * changed at once, and sets made during the delay window are merged into one more notification
 * carrying the latest value.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace briribex.utils
{
    internal class PropertyUpdateThrottle<T>
    {
        private readonly TimeSpan                _throttle;
        private readonly IEqualityComparer<T>    _comparer;

        private          bool                    _busy;
        private          bool                    _dirty;
        private          T                       _value;
        private          T                       _last_fired;

        public event pelvario.ui.shell.PropertyChange<T>   changed;

        public           PropertyUpdateThrottle (TimeSpan throttle)
        : this (throttle, EqualityComparer<T>.Default) {}

        public           PropertyUpdateThrottle (TimeSpan throttle, IEqualityComparer<T> comparer)
        {
            _throttle = throttle;
            _comparer = comparer;
        }

        public T            value
        {
            get { return _value; }
            set
            {
                // A set the comparer calls equal to the current value schedules nothing.
                if (!_comparer.Equals (_value, value))
                {
                    _value = value;
                    _fire ();
                }
            }
        }

        private async void   _fire ()
        {
            if (!_busy)
            {
                _busy = true;
                do
                {
                    // prev is the last value reported, not the last value set, so values skipped
                    // during a window never appear as prev.
                    var prev = _last_fired;
                    _last_fired = _value;
                    changed?.Invoke (prev, _value);
                    _dirty = false;
                    await Task.Delay (_throttle);
                }
                while (_dirty);

                _busy = false;
            }
            else
            {
                // If a delay is pending, only mark dirty; the loop fires once more afterwards, so
                // sets A, B, C in one window report A, then C.
                _dirty = true;
            }
        }
    }
}
