using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace pelvario.ui
{
    /// <summary>
    /// Colour, brush and visual tree helpers. Colours are packed into a uint as 0xAARRGGBB.
    /// </summary>
    internal static class WPFExtensions
    {
        public static uint rgb_color(this Color c) => (uint)(c.A << 24 | c.R << 16 | c.G << 8 | c.B);

        /// <summary>
        /// The opaque colour of the low 24 bits.
        /// </summary>
        public static Color rgb_color(this uint v) => Color.FromRgb((byte)(v >> 16), (byte)(v >> 8), (byte)v);

        public static Color argb_color(this uint v) => Color.FromArgb((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);

        public static Color with(this Color c, byte alpha) => Color.FromArgb(alpha, c.R, c.G, c.B);

        public static SolidColorBrush to_solid_brush(this Color c) => new SolidColorBrush(c);
        public static SolidColorBrush to_brush(this Color c) => new SolidColorBrush(c);
        public static SolidColorBrush to_brush(this BRIRIBEXColor c) => ((Color)c).to_brush();
        public static SolidColorBrush rgb_solid_brush(this uint v) => v.rgb_color().to_solid_brush();
        public static SolidColorBrush rgb_brush(this uint v) => v.rgb_color().to_solid_brush();

        public static T frozen<T>(this T f) where T : Freezable
        {
            if (f.CanFreeze) f.Freeze();
            return f;
        }

        static DependencyObject _parent(DependencyObject d) =>
            d is Visual || d is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(d) ?? LogicalTreeHelper.GetParent(d) : LogicalTreeHelper.GetParent(d);

        /// <summary>
        /// Every visual descendant of d, depth first.
        /// </summary>
        static IEnumerable<DependencyObject> _descendants(DependencyObject d)
        {
            var n = d is Visual ? VisualTreeHelper.GetChildrenCount(d) : 0;
            for (var i = 0; i < n; i++)
            {
                var child = VisualTreeHelper.GetChild(d, i);
                yield return child;
                foreach (var c in _descendants(child)) yield return c;
            }
        }

        /// <summary>
        /// The named part of the control's template (null when there is none).
        /// </summary>
        public static object get_template_child(DependencyObject control, string name) =>
            control is Control c ? c.Template?.FindName(name, c) : null;

        public static IEnumerable<T> descendants_of_type<T>(this DependencyObject d) where T : DependencyObject => _descendants(d).OfType<T>();

        public static IEnumerable<FrameworkElement> visual_children_where(this DependencyObject d, Func<FrameworkElement, bool> predicate) =>
            _descendants(d).OfType<FrameworkElement>().Where(predicate);

        public static bool try_find_descendent_of_type<T>(this DependencyObject d, out T result) where T : DependencyObject =>
            (result = d.descendants_of_type<T>().FirstOrDefault()) != null;

        /// <summary>
        /// The nearest ancestor (not d itself) of type T, or null.
        /// </summary>
        public static T find_ancestor_of_type<T>(this DependencyObject d) where T : DependencyObject
        {
            for (var p = d == null ? null : _parent(d); p != null; p = _parent(p))
                if (p is T t) return t;
            return null;
        }

        public static bool try_find_ancestor_of_type<T>(this DependencyObject d, out T result) where T : DependencyObject =>
            (result = d.find_ancestor_of_type<T>()) != null;

        /// <summary>
        /// Calls handler whenever property changes on d; disposing stops it.
        /// </summary>
        public static IDisposable ObserveProperty(this DependencyObject d, DependencyProperty property, EventHandler handler)
        {
            var descriptor = DependencyPropertyDescriptor.FromProperty(property, d.GetType());
            descriptor.AddValueChanged(d, handler);
            return Disposable.Create(() => descriptor.RemoveValueChanged(d, handler));
        }

        public static void clear_bindings(this DependencyObject d, params DependencyProperty[] properties)
        {
            foreach (var p in properties) BindingOperations.ClearBinding(d, p);
        }

        public static void TryRaiseCanExecuteChanged(this ICommand command) => (command as IRaiseCanExecuteChangedCommand)?.RaiseCanExecuteChanged();

        /// <summary>
        /// The named part of the control's template; throws when the template has none of type T.
        /// </summary>
        public static T assert_template_child<T>(this Control control, string name) where T : class =>
            control.Template?.FindName(name, control) as T ?? throw new InvalidOperationException($"{control.GetType().Name}: template part '{name}' of type {typeof(T).Name} is missing");
    }
}
