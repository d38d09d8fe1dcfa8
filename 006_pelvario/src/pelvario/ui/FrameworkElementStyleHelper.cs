/*
 * Sets an element's Style by resource key through the DynamicStyleKey attached property, using a
 * resource reference so the style follows later changes to that resource.
 */
using System.Windows;

namespace pelvario.ui
{
    static class FrameworkElementStyleHelper
    {
        public static readonly DependencyProperty DynamicStyleKeyProperty =
            DependencyProperty.RegisterAttached(
                "DynamicStyleKey",
                typeof( object ),
                typeof( FrameworkElementStyleHelper ),
                new PropertyMetadata( ( d, e ) =>
                {
                    // Only string keys are applied; null or other key types leave the current
                    // Style untouched.
                    var style_key = e.NewValue as string;
                    if( style_key != null ) {
                        var element = d as FrameworkElement;
                        element?.SetResourceReference( FrameworkElement.StyleProperty, style_key );
                    }
                } ) );

        public static object GetDynamicStyleKey( DependencyObject d )
        {
            return d.GetValue( DynamicStyleKeyProperty );
        }

        public static void SetDynamicStyleKey( DependencyObject d, object value )
        {
            d.SetValue( DynamicStyleKeyProperty, value );
        }
    }
}
