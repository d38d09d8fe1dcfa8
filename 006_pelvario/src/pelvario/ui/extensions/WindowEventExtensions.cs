using System;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace pelvario.ui.extensions
{
    /// <summary>
    /// Window and control event subscriptions that return the IDisposable which removes the handler.
    /// </summary>
    internal static class WindowEventExtensions
    {
        public static IDisposable SubscribeMouseDoubleClick(this Control e, MouseButtonEventHandler h) { e.MouseDoubleClick += h; return Disposable.Create(() => e.MouseDoubleClick -= h); }
        public static IDisposable SubscribeLocationChanged(this Window e, EventHandler h) { e.LocationChanged += h; return Disposable.Create(() => e.LocationChanged -= h); }
        public static IDisposable SubscribeClosed(this Window e, EventHandler h) { e.Closed += h; return Disposable.Create(() => e.Closed -= h); }
    }
}
