/*
 * Turns any change of a bound value into a bubbling routed event. When the attached Binding
 * property changes on an element, BindingChanged is raised on that element, so an ancestor can
 * react through ordinary event handlers.
 */
using System.Windows;
using System.Windows.Controls;

namespace pelvario.ui.controls {
public class BindingChangedEvent : DependencyObject {

    public static readonly RoutedEvent BindingChanged = EventManager.RegisterRoutedEvent("BindingChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BindingChangedEvent));

    public static readonly DependencyProperty BindingProperty = DependencyProperty.RegisterAttached("Binding", typeof(object), typeof(BindingChangedEvent), new FrameworkPropertyMetadata(on_value_change));

    public static object GetBinding(DependencyObject obj) {
        return obj.GetValue(BindingProperty);
    }

    public static void SetBinding(DependencyObject obj, object value) {
        obj.SetValue(BindingProperty, value);
    }

    /// <summary>
    /// Targets that are not FrameworkElements are ignored. The property change args are passed as
    /// the event's source argument.
    /// </summary>
    static void on_value_change(DependencyObject d, DependencyPropertyChangedEventArgs e) {
        var fe = d as FrameworkElement;
        if(fe != null)
            fe.RaiseEvent(new RoutedEventArgs(BindingChanged, e));
    }
}

} // eof namespace pelvario.ui.controls
