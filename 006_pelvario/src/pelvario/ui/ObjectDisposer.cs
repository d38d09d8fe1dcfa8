/*
 * Collects disposables per element and disposes them together when the element's window closes.
 * attach_to_disposer creates one ObjectDisposer per element on first use, keeps it in a private
 * attached property and adds each item's Dispose to its RequestDispose event.
 */
using System;
using System.Windows;

namespace pelvario.ui
{
    public class ObjectDisposer : IObjectDisposer
    {
        public event Action RequestDispose;

        public void Dispose()
        {
            if (RequestDispose != null) RequestDispose();
        }
    }

    public static class ObjectDisposerExtensions
    {
        static readonly DependencyProperty DisposerProperty =
            DependencyProperty.RegisterAttached("Disposer", typeof(ObjectDisposer), typeof(ObjectDisposerExtensions));

        /// <summary>
        /// Ties the item to the element's disposer, which disposes everything tied to it when the
        /// window showing the element closes.
        /// </summary>
        public static void attach_to_disposer(this DependencyObject element, IDisposable item)
        {
            if (!(element.GetValue(DisposerProperty) is ObjectDisposer disposer))
            {
                disposer = new ObjectDisposer();
                element.SetValue(DisposerProperty, disposer);
                if (element is FrameworkElement fe)
                {
                    void loaded(object s, RoutedEventArgs e)
                    {
                        // Loaded can fire before the element is in a window; the handler stays
                        // hooked until a window is found, then subscribes once to its Closed.
                        var window = Window.GetWindow(fe);
                        if (window == null) return;
                        fe.Loaded -= loaded;
                        window.Closed += (_, __) => disposer.Dispose();
                    }
                    fe.Loaded += loaded;
                }
            }
            disposer.RequestDispose += item.Dispose;
        }
    }
}
