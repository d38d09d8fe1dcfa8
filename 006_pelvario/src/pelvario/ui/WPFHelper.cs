using System;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace pelvario.ui
{
    /// <summary>
    /// Dependency property and binding helpers of the shell's controls.
    /// </summary>
    internal static class WPFHelper
    {
        static PropertyMetadata _metadata<T, TOwner>(FrameworkPropertyMetadataOptions flags, Action<TOwner, T, T> changed, Func<TOwner, T, T> coerce, T defaultValue)
            where TOwner : DependencyObject =>
            new FrameworkPropertyMetadata(defaultValue, flags,
                changed == null ? null : (d, e) => changed((TOwner)d, (T)e.OldValue, (T)e.NewValue),
                coerce == null ? null : (d, v) => coerce((TOwner)d, (T)v));

        static Action<TOwner, T, T> _new_value<TOwner, T>(Action<TOwner, T> changed) =>
            changed == null ? null : (o, oldval, newval) => changed(o, newval);

        static DependencyProperty _register<T, TOwner>(string name, FrameworkPropertyMetadataOptions flags, Action<TOwner, T, T> changed, Func<TOwner, T, T> coerce, T defaultValue)
            where TOwner : DependencyObject =>
            DependencyProperty.Register(name, typeof(T), typeof(TOwner), _metadata(flags, changed, coerce, defaultValue));

        [OverloadResolutionPriority(1)]
        public static DependencyProperty create_dp<T, TOwner>(string name, T defaultValue = default) where TOwner : DependencyObject =>
            _register<T, TOwner>(name, FrameworkPropertyMetadataOptions.None, null, null, defaultValue);

        [OverloadResolutionPriority(1)]
        public static DependencyProperty create_dp<T, TOwner>(string name, FrameworkPropertyMetadataOptions flags, T defaultValue = default) where TOwner : DependencyObject =>
            _register<T, TOwner>(name, flags, null, null, defaultValue);

        public static DependencyProperty create_dp<T, TOwner>(string name, Action<TOwner, T> changed, T defaultValue = default) where TOwner : DependencyObject =>
            _register(name, FrameworkPropertyMetadataOptions.None, _new_value(changed), null, defaultValue);

        public static DependencyProperty create_dp<T, TOwner>(string name, Action<TOwner, T, T> changed, T defaultValue = default) where TOwner : DependencyObject =>
            _register(name, FrameworkPropertyMetadataOptions.None, changed, null, defaultValue);

        public static DependencyProperty create_dp<T, TOwner>(string name, FrameworkPropertyMetadataOptions flags, Action<TOwner, T> changed, T defaultValue = default) where TOwner : DependencyObject =>
            _register(name, flags, _new_value(changed), null, defaultValue);

        public static DependencyProperty create_dp<T, TOwner>(string name, FrameworkPropertyMetadataOptions flags, Action<TOwner, T, T> changed, T defaultValue = default) where TOwner : DependencyObject =>
            _register(name, flags, changed, null, defaultValue);

        public static DependencyProperty create_dp<T, TOwner>(string name, Action<TOwner, T> changed, Func<TOwner, T, T> coerce, T defaultValue = default) where TOwner : DependencyObject =>
            _register(name, FrameworkPropertyMetadataOptions.None, _new_value(changed), coerce, defaultValue);

        public static DependencyProperty create_dp<T, TOwner>(string name, FrameworkPropertyMetadataOptions flags, Action<TOwner, T> changed, Func<TOwner, T, T> coerce, T defaultValue = default) where TOwner : DependencyObject =>
            _register(name, flags, _new_value(changed), coerce, defaultValue);

        /// <summary>
        /// Gives TOwner its own default style key (DefaultStyleKeyProperty).
        /// </summary>
        public static void override_metadata<TOwner>(DependencyProperty property) =>
            property.OverrideMetadata(typeof(TOwner), new FrameworkPropertyMetadata(typeof(TOwner)));

        public static void override_metadata<T, TOwner>(DependencyProperty property, FrameworkPropertyMetadataOptions flags, Action<TOwner, T> changed, T defaultValue)
            where TOwner : DependencyObject =>
            property.OverrideMetadata(typeof(TOwner), _metadata(flags, _new_value(changed), null, defaultValue));

        public static PropertyChangedCallback prop_changed_callback<T, TOwner>(Action<TOwner, T, T> changed) where TOwner : DependencyObject =>
            (d, e) => changed((TOwner)d, (T)e.OldValue, (T)e.NewValue);

        /// <summary>
        /// Binds target's property to source's property one way.
        /// </summary>
        public static BindingExpressionBase bind(DependencyObject target, DependencyProperty target_property, DependencyObject source, DependencyProperty source_property) =>
            BindingOperations.SetBinding(target, target_property, new Binding { Source = source, Path = new PropertyPath(source_property), Mode = BindingMode.OneWay });

        public static string join_binding_paths(params string[] paths) => string.Join(".", paths);

        public static NotifyCollectionChangedEventHandler create_collection_changed_cb(Action<object, NotifyCollectionChangedEventArgs> callback) =>
            (s, e) => callback(s, e);

        /// <summary>
        /// Moves handler from the old collection to the new one.
        /// </summary>
        public static void manage_collection_change(INotifyCollectionChanged old_value, INotifyCollectionChanged new_value, NotifyCollectionChangedEventHandler handler)
        {
            if (old_value != null) old_value.CollectionChanged -= handler;
            if (new_value != null) new_value.CollectionChanged += handler;
        }

        /// <summary>
        /// For an ItemsSource-like property change: moves handler to the new collection, calls
        /// on_old with the old one and on_new with the new one.
        /// </summary>
        public static void manage_collection_change(DependencyPropertyChangedEventArgs e, NotifyCollectionChangedEventHandler handler, Action<IEnumerable> on_old, Action<IEnumerable> on_new)
        {
            manage_collection_change(e.OldValue as INotifyCollectionChanged, e.NewValue as INotifyCollectionChanged, handler);
            if (e.OldValue is IEnumerable o) on_old(o);
            if (e.NewValue is IEnumerable n) on_new(n);
        }

        /// <summary>
        /// Height of a control without content: its border and padding, top and bottom.
        /// </summary>
        public static double control_base_height(Thickness border_thickness, Thickness padding) =>
            border_thickness.Top + border_thickness.Bottom + padding.Top + padding.Bottom;

        static double _size(double explicit_size, double min, double max, bool stretch, double available, double content)
        {
            var size = !double.IsNaN(explicit_size) ? explicit_size : stretch && !double.IsInfinity(available) ? available : content;
            return Math.Max(min, Math.Min(max, size));
        }

        static double _offset(double outer, double inner, bool end, bool center) => end ? outer - inner : center ? (outer - inner) / 2 : 0;

        /// <summary>
        /// Lays out content of the given size in a box the way a Control does: the box size from
        /// the explicit, min and max sizes (or the content plus border and padding, or the whole
        /// available size when stretched), the content placed inside border and padding by its
        /// content alignment.
        /// </summary>
        public static void measure_visual_content(Thickness border_thickness, Thickness padding,
            HorizontalAlignment horizontal_alignment, HorizontalAlignment horizontal_content_alignment,
            VerticalAlignment vertical_alignment, VerticalAlignment vertical_content_alignment,
            double min_width, double width, double max_width, double min_height, double height, double max_height,
            double content_width, double content_height, Size available_size,
            out Rect content_area, out Size layout_size, bool round)
        {
            var chrome_w = border_thickness.Left + border_thickness.Right + padding.Left + padding.Right;
            var chrome_h = control_base_height(border_thickness, padding);
            var w = _size(width, min_width, max_width, horizontal_alignment == HorizontalAlignment.Stretch, available_size.Width, content_width + chrome_w);
            var h = _size(height, min_height, max_height, vertical_alignment == VerticalAlignment.Stretch, available_size.Height, content_height + chrome_h);
            if (round) { w = Math.Ceiling(w); h = Math.Ceiling(h); }
            layout_size = new Size(w, h);
            var inner_w = Math.Max(0, w - chrome_w);
            var inner_h = Math.Max(0, h - chrome_h);
            var cw = horizontal_content_alignment == HorizontalAlignment.Stretch ? inner_w : Math.Min(content_width, inner_w);
            var ch = vertical_content_alignment == VerticalAlignment.Stretch ? inner_h : Math.Min(content_height, inner_h);
            var x = border_thickness.Left + padding.Left + _offset(inner_w, cw, horizontal_content_alignment == HorizontalAlignment.Right, horizontal_content_alignment == HorizontalAlignment.Center);
            var y = border_thickness.Top + padding.Top + _offset(inner_h, ch, vertical_content_alignment == VerticalAlignment.Bottom, vertical_content_alignment == VerticalAlignment.Center);
            if (round) { x = Math.Round(x); y = Math.Round(y); }
            content_area = new Rect(x, y, cw, ch);
        }

        static readonly IValueConverter _grid_length_converter =
            converters.ValueConverter.create<double, GridLength>(h => new GridLength(h), l => l.Value);

        /// <summary>
        /// Stacks components in a grid's rows: component i in rows[i * rows_per_component], the
        /// rows after it (Auto sized) holding the splitter under it. A shown component's row height
        /// is bound two way to its height property on source, so dragging a splitter stores it; the
        /// last shown one takes the rest of the space. A hidden component is collapsed with its
        /// rows, and so is the splitter under the last shown one. Returns the subscriptions to the
        /// shows.
        /// </summary>
        public static IDisposable[] connect_vertical_splitter_components(object source, RowDefinitionCollection rows, int rows_per_component,
            (FrameworkElement element, string height_path, IObservable<bool> show)[] components)
        {
            var shown = new bool[components.Length];
            void layout()
            {
                var last = Array.LastIndexOf(shown, true);
                for (int i = 0; i < components.Length; i++)
                {
                    var row = rows[i * rows_per_component];
                    BindingOperations.ClearBinding(row, RowDefinition.HeightProperty);
                    if (!shown[i]) row.Height = new GridLength(0);
                    else if (i == last) row.Height = new GridLength(1, GridUnitType.Star);
                    else row.SetBinding(RowDefinition.HeightProperty, new Binding(components[i].height_path) { Source = source, Mode = BindingMode.TwoWay, Converter = _grid_length_converter });
                    components[i].element.Visibility = shown[i] ? Visibility.Visible : Visibility.Collapsed;
                    for (int r = i * rows_per_component + 1; r < (i + 1) * rows_per_component && r < rows.Count; r++)
                        rows[r].Height = shown[i] && i < last ? GridLength.Auto : new GridLength(0);
                }
            }
            var subs = new IDisposable[components.Length];
            for (int i = 0; i < components.Length; i++)
            {
                var k = i;
                subs[k] = components[k].show.Subscribe(show => { shown[k] = show; layout(); });
            }
            return subs;
        }

        /// <summary>
        /// SetCurrentValue (keeps bindings) only when the value differs.
        /// </summary>
        public static void set_current_if_changed<T>(this DependencyObject d, DependencyProperty property, T value)
        {
            if (!Equals(d.GetValue(property), value)) d.SetCurrentValue(property, value);
        }
    }
}
