/*
 * One-way text converter: an IViewValue shows its view value, and anything else shows its
 * ToString, with null shown as "(Unknown)".
 */
using System;
using System.Windows.Data;
using pelvario.spark;

namespace pelvario.ui.spark
{
    class NamedValueTextConverter : IValueConverter
    {
        public object Convert (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var named = value as IViewValue;
            if (named != null)
                {
                    return named.view;
                }
            return (value?.ToString()) ?? "(Unknown)";
        }

        public object ConvertBack (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back is not supported, so only one-way bindings can use this converter.
            throw new NotSupportedException ();
        }
    }
}
