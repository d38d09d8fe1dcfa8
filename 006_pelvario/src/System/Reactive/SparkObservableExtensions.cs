namespace System.Reactive.Linq
{
    public static class SparkObservableExtensions
    {
        /// <summary>
        /// Delivers the notifications on the dispatcher of the thread that calls this (the UI
        /// thread of the window being built).
        /// </summary>
        public static IObservable<T> OnDispatcher<T>(this IObservable<T> source) => source.ObserveOn(new global::System.Windows.Threading.DispatcherSynchronizationContext(global::System.Windows.Threading.Dispatcher.CurrentDispatcher));
    }
}
