using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace pelvario.ui.converters
{
    /// <summary>
    /// A number shown as text: value × Multiplier in Format; text typed back is divided by
    /// Multiplier (text that is no number leaves the source as it is).
    /// </summary>
    public class DoubleTextConverter : IValueConverter
    {
        public double Multiplier { get; set; } = 1;
        public string Format { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is IConvertible c ? (c.ToDouble(culture) * Multiplier).ToString(Format, culture) : DependencyProperty.UnsetValue;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            double.TryParse(value as string, NumberStyles.Any, culture, out var d) ? d / Multiplier : DependencyProperty.UnsetValue;
    }
}
