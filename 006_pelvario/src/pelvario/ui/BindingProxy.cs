/*
 * A bare FrameworkElement carrying one untyped Value dependency property, so any value, bound or
 * set, can live on an element.
 */
using System.Windows;

namespace pelvario.ui
{
    class BindingProxy : FrameworkElement
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(BindingProxy));

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
    }
}
