using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace pelvario.ui.converters
{
    /// <summary>
    /// Blocks a value into [Minimum, Maximum] (an unset bound does not block); both ways.
    /// </summary>
    internal class RangeBlockConverter<T> : IValueConverter where T : struct, IComparable<T>
    {
        public T? Minimum { get; set; }
        public T? Maximum { get; set; }

        public object Convert(object value, Type target_type, object parameter, CultureInfo culture)
        {
            if (!(value is T v)) return DependencyProperty.UnsetValue;
            if (Minimum is T min && v.CompareTo(min) < 0) v = min;
            if (Maximum is T max && v.CompareTo(max) > 0) v = max;
            return v;
        }

        public object ConvertBack(object value, Type target_type, object parameter, CultureInfo culture) =>
            Convert(value, target_type, parameter, culture);
    }
}
