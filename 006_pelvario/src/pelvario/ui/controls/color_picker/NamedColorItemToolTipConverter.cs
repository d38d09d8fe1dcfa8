/*
 * Builds a swatch tooltip from a name and a settable flag. The name is followed by the Alt+Click
 * hint, plus the Ctrl+Click hint only when settable. When the values don't convert, the result is
 * an empty string.
 */
using pelvario.ui.extensions;
using System;
using pelvario.utils;
using System.Windows.Data;

namespace pelvario.ui.controls.color_picker {
    class NamedColorItemToolTipConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if (!values.try_convert_args(out string name, out bool settable)) {
                return string.Empty;
            }
            // For example, ("Teal", false) gives "Teal (Alt + Click for info)".
            return name + " (Alt + Click for info" + (settable ? ", Ctrl + Click to assign" : string.Empty) + ")";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
