namespace System.Reactive.Linq
{
    public static class SparkObservableExtensions
    {
        /// <summary>
        /// Delivers the notifications on the dispatcher of the thread that calls this (the UI
        /// thread of the window being built).
        /// </summary>
        /// <summary>
        /// Runs action once task ends, on the dispatcher of the thread that calls this.
        /// </summary>
        public static global::System.Threading.Tasks.Task ContinueOnDispatcher<T>(this global::System.Threading.Tasks.Task<T> task, Action<global::System.Threading.Tasks.Task<T>> action) =>
            task.ContinueWith(action, global::System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());

        public static IObservable<T> OnDispatcher<T>(this IObservable<T> source) => source.ObserveOn(new global::System.Windows.Threading.DispatcherSynchronizationContext(global::System.Windows.Threading.Dispatcher.CurrentDispatcher));
    }
}
