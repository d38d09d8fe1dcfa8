/*
 * Opens WPF windows on a fixed pool of background STA threads, each running its own Dispatcher,
 * and spreads the windows across them round-robin. Each slot in _cache holds a DispatcherContainer
 * that counts the windows open on it. The first window on a slot starts its thread, closing the
 * last one shuts that dispatcher down, and a later window on the slot starts a new thread. show
 * picks the slot, _show creates or revives its container, and _show_on_dispatcher waits for the
 * dispatcher, then builds and shows the window on it.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using pelvario.utils;
using NLog;
using pelvario.ui.shell;

namespace pelvario.ui.utilities
{
    internal class ThreadedWindowLauncher
    {
        private const int _min_thread_count = 1;
        /// <summary>
        /// Upper bound for the pool size, and the size used by the single-argument constructor.
        /// </summary>
        private static readonly int _max_thread_count = Environment.ProcessorCount;

        private readonly string _name;
        private readonly int _thread_count;
        private int _counter;
        private DispatcherContainer[] _cache;
        private readonly Logger _log;

        public ThreadedWindowLauncher(string name) : this(name, _max_thread_count)
        {
        }

        public ThreadedWindowLauncher(string name, int thread_count)
        {
            ExceptionAssert.Argument.Between(thread_count, _min_thread_count, _max_thread_count, "thread_count");
            _log = LogManager.GetLogger("ThreadedWindowLauncher " + (name ?? "(anon)"));
            _name = name;
            _thread_count = thread_count;
            _cache = new DispatcherContainer[thread_count];
        }

        public void show(Func<Window> factory)
        {
            // Example: with 4 threads, successive calls raise the counter to 1, 2, 3, 4, 5 and use
            // slots 1, 2, 3, 0, 1.
            _show(factory, Interlocked.Increment(ref _counter) % _thread_count);
        }

        private void _show(Func<Window> factory, int thread_id)
        {
            // There are three cases: the slot already has a container, this call installs a new
            // one, or another thread installed one first. In each case, bringing the count from 0
            // to 1 means the thread must be started.
            var dc = _cache[thread_id];
            if (dc != null)
            {
                //first window on a dispatcher that was shut down - restart it
                if (Interlocked.Increment(ref dc.window_count) == 1)
                    _init_dispatcher(dc);
            }
            else if (Interlocked.CompareExchange(ref _cache[thread_id], dc = new DispatcherContainer(thread_id), null) == null)
            {
                // The new container starts with window_count 1, which counts the window being
                // opened now.
                _init_dispatcher(dc);
            }
            else
            {
                // Another caller installed its container first, so this window is counted against
                // that one.
                dc = _cache[thread_id];
                if (Interlocked.Increment(ref dc.window_count) == 1)
                    _init_dispatcher(dc);
            }

            _show_on_dispatcher(dc, factory);
        }

        private async void _show_on_dispatcher(DispatcherContainer dc, Func<Window> factory)
        {
            // Polls every 100 ms and gives up after 50 tries, about five seconds. The loop also
            // covers a revived slot, whose dispatcher field still points at the old shut-down
            // dispatcher until the new thread replaces it.
            var count = 0;
            var stopwatch = Stopwatch.StartNew();

            //wait for the dispatcher thread to come up
            while (dc.dispatcher == null || dc.dispatcher.HasShutdownStarted)
            {
                await Task.Delay(100);
                if (++count == 50)
                {
                    stopwatch.Stop();
                    _log.Warn(string.Format("failed to open window: timed out waiting for dispatcher (looped {0} times over the course of {1:mm\\:ss\\.ff}).", count, stopwatch.Elapsed));
                    return;
                }
            }

            // The factory runs on the dispatcher thread, so the window belongs to that thread.
            await dc.dispatcher.InvokeAsync(() =>
            {
                var window = factory();
                window.Closed += (sender, e) =>
                {
                    //last window on this dispatcher closed - shut it down
                    if (Interlocked.Decrement(ref dc.window_count) == 0 && !dc.dispatcher.HasShutdownStarted)
                        dc.dispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
                };
                window.Show();
            });
        }

        private void _init_dispatcher(DispatcherContainer dc)
        {
            // Background threads do not keep the process alive, and WPF windows need an STA
            // thread.
            var thread = new Thread(() => _run_dispatcher(dc)) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        private void _run_dispatcher(DispatcherContainer dc)
        {
            // Set before Run so a waiting _show_on_dispatcher can see it.
            dc.dispatcher = Dispatcher.CurrentDispatcher;
            try
            {
                dc.dispatcher.UnhandledException += _on_dispatcher_unhandled_exception;
                Dispatcher.Run();
            }
            catch (Exception ex)
            {
                _log.Warn(string.Format("dispatcher caught an exception (shutting down dispatcher): {0}", ex));
                _shutdown_dispatcher(dc);
            }
        }

        private void _on_dispatcher_unhandled_exception(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // The clipboard handler gets the first chance; if it marks the exception handled, the
            // dispatcher keeps running. Otherwise the dispatcher is shut down at Send priority.
            BRIRIBEXApplicationBootstrapper.CurrentDispatcher_HandleClipboardError(sender, e);
            if (e.Handled)
                return;

            _log.Error(string.Format("unhandled exception in dispatcher: {0}", e.Exception));
            if (!e.Dispatcher.HasShutdownStarted)
                e.Dispatcher.BeginInvokeShutdown(DispatcherPriority.Send);
        }

        private static void _shutdown_dispatcher(DispatcherContainer dc)
        {
            if (!dc.dispatcher.HasShutdownStarted)
                dc.dispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
        }

        private class DispatcherContainer
        {
            public readonly int id;
            /// <summary>
            /// Starts at 1 because a container is only created for a window that is being opened.
            /// </summary>
            public int window_count = 1;

            public DispatcherContainer(int id)
            {
                this.id = id;
            }

            public Dispatcher dispatcher { get; set; }
        }
    }
}
