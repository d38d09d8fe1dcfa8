/*
 * WPF binding converters for order and price display: order subtype names, a brush per order type,
 * and tick price text, either one-way from bound values or two-way for an editable field. Only the
 * two-way converter converts back; the others throw on ConvertBack, so they suit one-way bindings
 * only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using briribex.api;
using briribex.api.orderman;
using briribex.spark;
using pelvario.spark;

namespace pelvario.ui.spark.converters
{
    class OrderSubTypeDisplayTextConverter : IValueConverter
    {
        public bool UseLongName { get; set; }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed OrderSubType; the cast throws otherwise.
            return OrderUtils.order_sub_type_display_name((OrderSubType)value, UseLongName);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    class OrderTypeBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Accepts either the metadata itself or an algo view model that carries it; anything
            // else, including null, gets DefaultBrush.
            var meta = value as OrderMetadata ?? (value as IAlgoVM)?.meta;
            return (meta != null) ? WPFExtensions.rgb_brush(meta.Color) : DefaultBrush;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public System.Windows.Media.Brush DefaultBrush { get; set; } = System.Windows.Media.Brushes.Black;
    }

    class TickDisplayConverter : IMultiValueConverter
    {
        /// <summary>
        /// Returns default(T) when the slot is missing or holds another type, so a price of 0 or a
        /// null spec is used while the bindings are unset.
        /// </summary>
        private static T get_val<T>(object[] values, int index)
        {
            if (values.Length > index)
            {
                if (values[index] is T val) return val;
            }
            return default(T);
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var tick_value = get_val<double>(values, 0);
            // A null or missing spec falls back to the shared default specification.
            var spec = get_val<ContractSpecificationImmutable?>(values, 1) ?? SecurityDataHelper.Defaults.ContractSpecificationImmutable;
            return TickUtils.format(spec, tick_value);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    class TickDisplayTwoWayConverter : IValueConverter
    {
        public bool ShowCommas { get; set; }

        /// <summary>
        /// Defaults to the pennies specification when none is set on the converter.
        /// </summary>
        public ContractSpecificationImmutable? ContractSpec { get; set; } = SecurityDataHelper.Defaults.ContractSpecificationImmutablePennies;
        public double DisplayMultiplier { get; set; } = Double.NaN;
        public string NaNText { get; set; } = string.Empty;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed double; the cast throws on null or any other type.
            return TickUtils.format(ContractSpec, (double)value, DisplayMultiplier, ShowCommas, NaNText);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Input that is not a string reaches parse as null.
            return TickUtils.parse(ContractSpec, value as string, DisplayMultiplier, NaNText);
        }
    }
}
