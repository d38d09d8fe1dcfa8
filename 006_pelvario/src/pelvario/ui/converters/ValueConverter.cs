using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace pelvario.ui.converters
{
    /// <summary>
    /// Binding converters made from delegates. A value of the wrong type (e.g. UnsetValue while
    /// a binding resolves) converts to UnsetValue.
    /// </summary>
    public static class ValueConverter
    {
        static bool _is<T>(object value, out T t)
        {
            if (value is T v) { t = v; return true; }
            t = default;
            return value == null && t == null;
        }

        class Single<TIn, TOut> : IValueConverter
        {
            readonly Func<TIn, TOut> _convert;
            readonly Func<TOut, TIn> _convert_back;

            public Single(Func<TIn, TOut> convert, Func<TOut, TIn> convert_back) { _convert = convert; _convert_back = convert_back; }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
                _is(value, out TIn v) ? _convert(v) : DependencyProperty.UnsetValue;

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
                _convert_back != null && _is(value, out TOut v) ? _convert_back(v) : DependencyProperty.UnsetValue;
        }

        class Multi : IMultiValueConverter
        {
            readonly Func<object[], object> _convert;

            public Multi(Func<object[], object> convert) => _convert = convert;

            public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) => _convert(values);

            public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => throw new NotSupportedException();
        }

        public static IValueConverter create(Func<object, object> convert) => new Single<object, object>(convert, null);

        public static IValueConverter create<TIn, TOut>(Func<TIn, TOut> convert, Func<TOut, TIn> convert_back = null) => new Single<TIn, TOut>(convert, convert_back);

        public static IMultiValueConverter create<T1, T2, TOut>(Func<T1, T2, TOut> convert) =>
            new Multi(v => v.Length == 2 && _is(v[0], out T1 a) && _is(v[1], out T2 b) ? convert(a, b) : DependencyProperty.UnsetValue);

        public static IMultiValueConverter create<T1, T2, T3, TOut>(Func<T1, T2, T3, TOut> convert) =>
            new Multi(v => v.Length == 3 && _is(v[0], out T1 a) && _is(v[1], out T2 b) && _is(v[2], out T3 c) ? convert(a, b, c) : DependencyProperty.UnsetValue);

        public static IMultiValueConverter create<T1, T2, T3, T4, TOut>(Func<T1, T2, T3, T4, TOut> convert) =>
            new Multi(v => v.Length == 4 && _is(v[0], out T1 a) && _is(v[1], out T2 b) && _is(v[2], out T3 c) && _is(v[3], out T4 d) ? convert(a, b, c, d) : DependencyProperty.UnsetValue);
    }
}
