using System;
using System.Reactive.Linq;

namespace pelvario
{
    internal static class TaskHelper
    {
        /// <summary>
        /// Runs action once after delay, on a pool thread; disposing the result first (from any
        /// thread) cancels it.
        /// </summary>
        public static IDisposable DelayActionThreadSafe(TimeSpan delay, Action action) =>
            Observable.Timer(delay).Subscribe(_ => action());
    }
}
