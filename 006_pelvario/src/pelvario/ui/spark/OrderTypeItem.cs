/*
 * Lookless control carrying a display name and a badge brush, both left for its template to
 * render.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace pelvario.ui.spark
{
    class OrderTypeItem : Control
    {
        static OrderTypeItem ()
        {
            // Points the default style key at this type, so WPF looks up a theme style keyed to
            // OrderTypeItem rather than one for Control.
            DefaultStyleKeyProperty.OverrideMetadata (typeof (OrderTypeItem) , new FrameworkPropertyMetadata (typeof (OrderTypeItem)));
        }

        public string? DisplayName { get { return GetValue (DisplayNameProperty) as string; } set { SetValue (DisplayNameProperty, value); } }
        public Brush? BadgeFill { get { return GetValue (BadgeFillProperty) as Brush; } set { SetValue (BadgeFillProperty, value); } }

        public static readonly DependencyProperty DisplayNameProperty = WPFHelper.create_dp<string?, OrderTypeItem> ("DisplayName", (string?)null);

        public static readonly DependencyProperty BadgeFillProperty = WPFHelper.create_dp<Brush?, OrderTypeItem> ("BadgeFill", (Brush?)null);
    }
}
