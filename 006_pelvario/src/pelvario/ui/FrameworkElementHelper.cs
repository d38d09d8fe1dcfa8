using System;
using System.Threading.Tasks;
using System.Windows;

namespace pelvario.ui
{
    internal static class FrameworkElementHelper
    {
        /// <summary>
        /// Calls attach with the element's DataContext while it is a T (now and on each change) and
        /// detach with it when it is replaced.
        /// </summary>
        public static void ConnectDataContext<T>(this FrameworkElement element, Action<T> attach, Action<T> detach) where T : class
        {
            if (element.DataContext is T current) attach(current);
            element.DataContextChanged += (s, e) =>
            {
                if (e.OldValue is T old_vm) detach(old_vm);
                if (e.NewValue is T new_vm) attach(new_vm);
            };
        }

        /// <summary>
        /// As above, the subscription attach makes being disposed when the DataContext is replaced.
        /// </summary>
        public static void ConnectDataContext<T>(this FrameworkElement element, Func<T, IDisposable> attach) where T : class
        {
            IDisposable sub = null;
            element.ConnectDataContext<T>(vm => sub = attach(vm), _ => Disposable.dispose(ref sub));
        }

        /// <summary>
        /// Completes when the element is next loaded, or at once if it already is.
        /// </summary>
        public static Task LoadedAsync(this FrameworkElement element)
        {
            if (element.IsLoaded) return Task.CompletedTask;
            var done = new TaskCompletionSource<bool>();
            RoutedEventHandler on_loaded = null;
            on_loaded = (s, e) => { element.Loaded -= on_loaded; done.TrySetResult(true); };
            element.Loaded += on_loaded;
            return done.Task;
        }
    }
}
