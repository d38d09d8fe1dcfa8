using System;
using System.Threading;
using System.Windows.Threading;

namespace pelvario
{
    /// <summary>
    /// A named background thread, or a timer on the calling thread's dispatcher, that runs work again
    /// and again, with a short pause between runs, until the returned handle is disposed.
    /// </summary>
    static class WorkLoop
    {
        public static readonly TimeSpan Interval = TimeSpan.FromMilliseconds(50);

        public static IDisposable Start(string name, Action work)
        {
            var stop = new ManualResetEventSlim();
            new Thread(() => { while (!stop.Wait(Interval)) work(); }) { Name = name, IsBackground = true }.Start();
            return Disposable.Create(stop.Set);
        }

        /// <summary>
        /// Runs work on the calling thread's dispatcher, at the given priority and interval, until the
        /// returned handle is disposed.
        /// </summary>
        public static IDisposable Start(string name, Action work, DispatcherPriority priority, TimeSpan interval)
        {
            var timer = new DispatcherTimer(interval, priority, (_, _) => work(), Dispatcher.CurrentDispatcher) { Tag = name };
            return Disposable.Create(timer.Stop);
        }
    }
}
