/*
 * Runs the given action at most once, however many threads call Dispose: only the caller whose
 * CompareExchange moves _state from 0 to 1 runs it, and has_dispose_started reports whether that
 * has happened.
 */
using System;
using System.Threading;

namespace pelvario {
    class ThreadSafeDisposable : IDisposable {
        private readonly Action _dispose_once;
        private int _state = 0;

        public ThreadSafeDisposable(Action dispose_once)
        {
            _dispose_once = dispose_once;
        }

        public bool has_dispose_started { get => Thread.VolatileRead(ref _state) != 0; }
        public void Dispose() {
            if (Interlocked.CompareExchange(ref _state, 1, 0) == 0)
                _dispose_once();
        }
    }
}
