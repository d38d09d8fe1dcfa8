/*
 * Runs posted actions one at a time on a single background task. post enqueues the action and
 * releases the semaphore once, so the loop wakes to take it. stop sets the flag, wakes the loop
 * and blocks until the task finishes.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace briribex.zalsator.detail {
    internal sealed class Dispatcher : IDispatcher{
        ConcurrentQueue<Action> _queue = new ConcurrentQueue<Action>();
        SemaphoreSlim _wakeup = new SemaphoreSlim(1);
        bool _stop;
        Task _running;

		internal Dispatcher() {
			_running = Task.Run(work);
		}
        internal void stop() {
            _stop = true;
            _wakeup.Release();
            _running.Wait();
        }
        async Task work() {
            // Each pass runs at most one action, then waits on the semaphore.
            while (!_stop) {
                Action action;
                if (_queue.TryDequeue(out action))
                    action();
                await _wakeup.WaitAsync();
            }
        }
        public void post(Action action) {
            _queue.Enqueue(action);
            _wakeup.Release();
        }
	}
}
