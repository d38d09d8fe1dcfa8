/*
 * Provides a markup extension that returns a FontWeight, with Regular as the default. In XAML its
 * Name property is parsed by FontWeightStringTypeConverter, which matches text against the public
 * static properties of FontWeights and falls back to Regular.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;
using System.Reflection;
using System.ComponentModel;

namespace pelvario.ui
{
    [MarkupExtensionReturnType(typeof(FontWeight))]
    public class FontWeightExtension : MarkupExtension
    {
        public FontWeightExtension() : this(FontWeights.Regular) { }

        public FontWeightExtension(FontWeight Name)
        {
            this.Name = Name;
        }

        #region Properties
        [ConstructorArgument("Name")]
        [TypeConverter(typeof(FontWeightStringTypeConverter))]
        public FontWeight Name { get; set; }
        #endregion

        #region MarkupExtension
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Name;
        }
        #endregion
    }

    class FontWeightStringTypeConverter : TypeConverter
    {

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(String);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string);
        }

        /// <summary>
        /// The text is trimmed and lowercased, then compared with each FontWeights property name in
        /// lowercase. For example, " Bold " gives FontWeights.Bold. Non-string input and unknown
        /// names both give Regular instead of throwing.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            var str_wgt = value as string;
            if (str_wgt != null)
            {
                str_wgt = str_wgt.Trim().ToLower();
                foreach (var prop in _fw_props.Value)
                {
                    if (prop.Name.ToLower() == str_wgt)
                        return prop.GetValue(null);
                }
            }
            return FontWeights.Regular;
        }

        /// <summary>
        /// Lazy reads the FontWeights property list by reflection once, on first use, and shares it
        /// between all converter instances.
        /// </summary>
        static Lazy<IEnumerable<PropertyInfo>> _fw_props = new Lazy<IEnumerable<PropertyInfo>>(() => typeof(FontWeights).GetProperties(BindingFlags.Public | BindingFlags.Static));
    }
}
