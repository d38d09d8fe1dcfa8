/*
 * Lets a TreeView's SelectedItemChanged event be wired up through an attached property. The
 * property holds either a RoutedPropertyChangedEventHandler<object> delegate, which is subscribed
 * directly, or an IHandleSelectedItemChanged object, which is reached through one shared static
 * handler. Each change of the value unsubscribes the old value's subscription before subscribing
 * the new one. Values of any other type subscribe nothing.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using pelvario.utils;

namespace pelvario.ui {
    internal static class TreeViewEx {
        public static readonly DependencyProperty SelectedItemChangedHandlerProperty =
            DependencyProperty.RegisterAttached("SelectedItemChangedHandler", typeof (object), typeof (TreeViewEx),
                new PropertyMetadata(
                    (DependencyObject d, DependencyPropertyChangedEventArgs e) => {
                        var treeView = ExceptionAssert.of_type<TreeView>(d, null);
                        var oldHandler = e.OldValue as RoutedPropertyChangedEventHandler<object>;
                        if (oldHandler != null) treeView.SelectedItemChanged -= oldHandler;
                        else if (e.OldValue is IHandleSelectedItemChanged) treeView.SelectedItemChanged -= _on_selected_item_changed;
                        var newHandler = e.NewValue as RoutedPropertyChangedEventHandler<object>;
                        if (newHandler != null) treeView.SelectedItemChanged += newHandler;
                        else if (e.NewValue is IHandleSelectedItemChanged) treeView.SelectedItemChanged += _on_selected_item_changed;
                    }));

        /// <summary>
        /// Reads the property back from the sender when the event fires, so the object attached at
        /// that moment receives the old and new selected items.
        /// </summary>
        private static void _on_selected_item_changed(object sender, RoutedPropertyChangedEventArgs<object> e) {
            ExceptionAssert.of_type<IHandleSelectedItemChanged>(GetSelectedItemChangedHandler(ExceptionAssert.of_type<TreeView>(sender, null)), null).on_selected_item_changed(e.OldValue, e.NewValue);
        }

        /// <summary>
        /// Get/Set accessor pair that XAML uses to read and set the attached property.
        /// </summary>
        public static object GetSelectedItemChangedHandler(DependencyObject d) {
            return d.GetValue(SelectedItemChangedHandlerProperty);
        }

        public static void SetSelectedItemChangedHandler(DependencyObject d, object value) {
            d.SetValue(SelectedItemChangedHandlerProperty, value);
        }
    }
}
