using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace pelvario.ui.converters
{
    /// <summary>
    /// A Color as a frozen SolidColorBrush (anything else gives null).
    /// </summary>
    internal class ColorToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type target_type, object parameter, CultureInfo culture) =>
            value is Color c ? new SolidColorBrush(c).frozen() : null;

        public object ConvertBack(object value, Type target_type, object parameter, CultureInfo culture) =>
            (value as SolidColorBrush)?.Color;
    }
}
