using System;
using System.Collections.Specialized;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace pelvario.ui.controls
{
    /// <summary>
    /// Event observables in ReactiveUI's style (element.Events().Checked): subscribing adds the
    /// handler, disposing removes it.
    /// </summary>
    internal sealed class CheckedEvents
    {
        public readonly IObservable<RoutedEventArgs> Checked;

        public CheckedEvents(UIElement el, RoutedEvent checked_event) =>
            Checked = Observable.FromEvent<RoutedEventHandler, RoutedEventArgs>(h => (s, e) => h(e), h => el.AddHandler(checked_event, h), h => el.RemoveHandler(checked_event, h));
    }

    internal static class ControlsExtensions
    {
        public static CheckedEvents Events(this ToggleButton tb) => new CheckedEvents(tb, ToggleButton.CheckedEvent);
        public static CheckedEvents Events(this MenuItem item) => new CheckedEvents(item, MenuItem.CheckedEvent);

        /// <summary>
        /// Subscribes (so hooks the element's events) on the dispatcher of the calling UI thread.
        /// </summary>
        public static IObservable<T> subscribe_on_ui<T>(this IObservable<T> source) =>
            source.SubscribeOn(new DispatcherSynchronizationContext(Dispatcher.CurrentDispatcher));

        /// <summary>
        /// The result of the first function whose parameter type o has; default when none fits.
        /// </summary>
        public static TResult infer<T1, T2, TResult>(this object o, Func<T1, TResult> f1, Func<T2, TResult> f2) =>
            o is T1 t1 ? f1(t1) : o is T2 t2 ? f2(t2) : default;

        /// <summary>
        /// Detaches handler from CollectionChanged until the result is disposed (once).
        /// </summary>
        public static IDisposable SuspendHandler(this INotifyCollectionChanged collection, NotifyCollectionChangedEventHandler handler)
        {
            collection.CollectionChanged -= handler;
            return System.Reactive.Disposables.Disposable.Create(() => collection.CollectionChanged += handler);
        }
    }
}
