using System;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace pelvario.ui.extensions
{
    /// <summary>
    /// Event subscriptions that return the IDisposable which removes the handler.
    /// </summary>
    internal static class UIElementExtensions
    {
        public static IDisposable SubscribeMouseEnter(this UIElement e, MouseEventHandler h) { e.MouseEnter += h; return Disposable.Create(() => e.MouseEnter -= h); }
        public static IDisposable SubscribeMouseLeave(this UIElement e, MouseEventHandler h) { e.MouseLeave += h; return Disposable.Create(() => e.MouseLeave -= h); }
        public static IDisposable SubscribeMouseMove(this UIElement e, MouseEventHandler h) { e.MouseMove += h; return Disposable.Create(() => e.MouseMove -= h); }
        public static IDisposable SubscribePreviewMouseMove(this UIElement e, MouseEventHandler h) { e.PreviewMouseMove += h; return Disposable.Create(() => e.PreviewMouseMove -= h); }
        public static IDisposable SubscribePreviewMouseUp(this UIElement e, MouseButtonEventHandler h) { e.PreviewMouseUp += h; return Disposable.Create(() => e.PreviewMouseUp -= h); }
        public static IDisposable SubscribeMouseUp(this UIElement e, MouseButtonEventHandler h) { e.MouseUp += h; return Disposable.Create(() => e.MouseUp -= h); }
        public static IDisposable SubscribeMouseLeftButtonUp(this UIElement e, MouseButtonEventHandler h) { e.MouseLeftButtonUp += h; return Disposable.Create(() => e.MouseLeftButtonUp -= h); }
        public static IDisposable SubscribePreviewKeyDown(this UIElement e, KeyEventHandler h) { e.PreviewKeyDown += h; return Disposable.Create(() => e.PreviewKeyDown -= h); }
        public static IDisposable SubscribePreviewDragEnter(this UIElement e, DragEventHandler h) { e.PreviewDragEnter += h; return Disposable.Create(() => e.PreviewDragEnter -= h); }
        public static IDisposable SubscribePreviewDragOver(this UIElement e, DragEventHandler h) { e.PreviewDragOver += h; return Disposable.Create(() => e.PreviewDragOver -= h); }
        public static IDisposable SubscribePreviewDragLeave(this UIElement e, DragEventHandler h) { e.PreviewDragLeave += h; return Disposable.Create(() => e.PreviewDragLeave -= h); }
        public static IDisposable SubscribePreviewDrop(this UIElement e, DragEventHandler h) { e.PreviewDrop += h; return Disposable.Create(() => e.PreviewDrop -= h); }
        public static IDisposable SubscribePreviewMouseDown(this UIElement e, MouseButtonEventHandler h) { e.PreviewMouseDown += h; return Disposable.Create(() => e.PreviewMouseDown -= h); }
        public static IDisposable SubscribeScrollChanged(this System.Windows.Controls.ScrollViewer e, System.Windows.Controls.ScrollChangedEventHandler h) { e.ScrollChanged += h; return Disposable.Create(() => e.ScrollChanged -= h); }
        public static IDisposable SubscribeMouseDoubleClick(this System.Windows.Controls.Control e, MouseButtonEventHandler h) { e.MouseDoubleClick += h; return Disposable.Create(() => e.MouseDoubleClick -= h); }
        public static IDisposable SubscribeLocationChanged(this Window e, EventHandler h) { e.LocationChanged += h; return Disposable.Create(() => e.LocationChanged -= h); }
        public static IDisposable SubscribeClosed(this Window e, EventHandler h) { e.Closed += h; return Disposable.Create(() => e.Closed -= h); }

        /// <summary>Scrolls to offset; false when the viewer cannot scroll vertically.</summary>
        public static bool TryScrollToVerticalOffset(this System.Windows.Controls.ScrollViewer e, double offset) { if (e.ScrollableHeight <= 0) return false; e.ScrollToVerticalOffset(offset); return true; }

        /// <summary>Sets child as the decorator's child and returns the decorator.</summary>
        public static T InitContent<T>(this T d, UIElement child) where T : System.Windows.Controls.Decorator { d.Child = child; return d; }

        /// <summary>
        /// The element of type T under point (in v's coordinates): the hit visual or its nearest
        /// ancestor of that type; null when there is none.
        /// </summary>
        public static T ChildAtPoint<T>(this Visual v, Point point) where T : DependencyObject
        {
            for (var d = (v as UIElement)?.InputHitTest(point) as DependencyObject; d != null && d != v; d = VisualTreeHelper.GetParent(d))
                if (d is T t) return t;
            return null;
        }

        /// <summary>
        /// The bounds of a descendant element in this element's coordinates.
        /// </summary>
        public static Rect GetChildBounds(this Visual parent, FrameworkElement child) =>
            child.TransformToAncestor(parent).TransformBounds(new Rect(child.RenderSize));

        /// <summary>
        /// f(x): lets a null-conditional chain go on through a function.
        /// </summary>
        public static TResult pipe_from<T, TResult>(this T x, Func<T, TResult> f) => f(x);
    }
}
