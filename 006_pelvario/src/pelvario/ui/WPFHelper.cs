using System;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Windows;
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
        /// SetCurrentValue (keeps bindings) only when the value differs.
        /// </summary>
        public static void set_current_if_changed<T>(DependencyObject d, DependencyProperty property, T value)
        {
            if (!Equals(d.GetValue(property), value)) d.SetCurrentValue(property, value);
        }
    }
}
