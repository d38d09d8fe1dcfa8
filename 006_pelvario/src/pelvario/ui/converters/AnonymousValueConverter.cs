using System;
using System.Globalization;
using System.Windows.Data;

namespace pelvario.ui.converters
{
    /// <summary>
    /// Binding converters made from a delegate, as classes (the work is done by ValueConverter).
    /// </summary>
    public class AnonymousValueConverter : IValueConverter
    {
        readonly IValueConverter _converter;

        public AnonymousValueConverter(Func<object, object> convert) : this(ValueConverter.create(convert)) { }
        protected AnonymousValueConverter(IValueConverter converter) => _converter = converter;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => _converter.Convert(value, targetType, parameter, culture);
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => _converter.ConvertBack(value, targetType, parameter, culture);
    }

    public class AnonymousValueConverter<TIn, TOut> : AnonymousValueConverter
    {
        public AnonymousValueConverter(Func<TIn, TOut> convert) : base(ValueConverter.create(convert)) { }
    }

    public class AnonymousMultiValueConverter<T1, T2, TOut> : IMultiValueConverter
    {
        readonly IMultiValueConverter _converter;

        public AnonymousMultiValueConverter(Func<T1, T2, TOut> convert) => _converter = ValueConverter.create(convert);

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) => _converter.Convert(values, targetType, parameter, culture);
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => _converter.ConvertBack(value, targetTypes, parameter, culture);
    }
}
