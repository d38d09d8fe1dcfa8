using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace pelvario.ui.converters
{
    /// <summary>
    /// Visible for a value, VisibilityForNull for null.
    /// </summary>
    internal class NullToVisibilityConverter : IValueConverter
    {
        public Visibility VisibilityForNull { get; set; } = Visibility.Collapsed;

        public object Convert(object value, Type target_type, object parameter, CultureInfo culture) =>
            value == null ? VisibilityForNull : Visibility.Visible;

        public object ConvertBack(object value, Type target_type, object parameter, CultureInfo culture) => Binding.DoNothing;
    }

    /// <summary>
    /// A module's number (or enum value) as its colour in BRIRIBEXColors.module_colors, going round
    /// the palette; a brush when the target is one. Anything else gives no value.
    /// </summary>
    internal class ModuleColorConverter : IValueConverter
    {
        public object Convert(object value, Type target_type, object parameter, CultureInfo culture)
        {
            if (value is not IConvertible || value is string) return DependencyProperty.UnsetValue;
            var colors = BRIRIBEXColors.module_colors;
            var color = colors[(int)((System.Convert.ToInt64(value, culture) % colors.Length + colors.Length) % colors.Length)];
            return typeof(Brush).IsAssignableFrom(target_type) ? new SolidColorBrush(color).frozen() : color;
        }

        public object ConvertBack(object value, Type target_type, object parameter, CultureInfo culture) => Binding.DoNothing;
    }

    /// <summary>
    /// A copy of an ICloneable value, both ways, so the target never edits the source's instance;
    /// other values pass as they are.
    /// </summary>
    internal class CloneConverter : IValueConverter
    {
        public object Convert(object value, Type target_type, object parameter, CultureInfo culture) =>
            value is ICloneable c ? c.Clone() : value;

        public object ConvertBack(object value, Type target_type, object parameter, CultureInfo culture) =>
            Convert(value, target_type, parameter, culture);
    }

    /// <summary>
    /// Negates a bool, both ways.
    /// </summary>
    internal class NotConverter : IValueConverter
    {
        public object Convert(object value, Type target_type, object parameter, CultureInfo culture) =>
            value is bool b ? !b : DependencyProperty.UnsetValue;

        public object ConvertBack(object value, Type target_type, object parameter, CultureInfo culture) =>
            Convert(value, target_type, parameter, culture);
    }
}
