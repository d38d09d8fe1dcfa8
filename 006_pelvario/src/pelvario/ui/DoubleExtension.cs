/*
 * Supplies a double to XAML, optionally snapped to a grid of steps. Its attributes are parsed
 * leniently: the nested converter turns text it cannot parse into NaN instead of throwing.
 */
using System;
using System.Windows.Markup;
using System.ComponentModel;
using System.Globalization;

namespace pelvario.ui {
	[MarkupExtensionReturnType(typeof(double))]
	class DoubleExtension : MarkupExtension {
		public DoubleExtension () : this (double.NaN) { }
		public DoubleExtension (double Value) { this.Value = Value; }

		[ConstructorArgument("Value")]
		[TypeConverter(typeof(DoubleStringTypeConverter))]
		public double Value { get; set; }

		[TypeConverter(typeof(DoubleStringTypeConverter))]
		public double RoundingUnit { get; set; }

		/// <summary>
		/// Rounds to multiples of 1/RoundingUnit. For example, Value 2.37 with RoundingUnit 4 gives
		/// Math.Round(9.48) = 9, and 9 / 4 = 2.25. RoundingUnit defaults to 0, and any RoundingUnit
		/// that DoubleHelper.IsRealNonZero rejects returns Value unchanged.
		/// </summary>
		public override object ProvideValue (IServiceProvider serviceProvider)
			=> DoubleHelper.IsRealNonZero(RoundingUnit)
				? (Math.Round(Value * RoundingUnit) / RoundingUnit)
				: Value;
	}

	class DoubleStringTypeConverter : TypeConverter {
		public override bool CanConvertFrom (ITypeDescriptorContext context, Type sourceType) => sourceType == typeof (string);
		public override bool CanConvertTo (ITypeDescriptorContext context, Type destinationType) => destinationType == typeof (string);
		/// <summary>
		/// Input that is not a string also yields NaN, because the as-cast gives null and TryParse
		/// fails. A null culture falls back to the invariant culture.
		/// </summary>
		public override object ConvertFrom (ITypeDescriptorContext context, CultureInfo culture, object value)
			=> double.TryParse(value as string, NumberStyles.Float | NumberStyles.AllowThousands, culture ?? CultureInfo.InvariantCulture, out var res) ? res : double.NaN;
		public override object ConvertTo (ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			=> value == null ? "NULL" : value.ToString();
	}
	
}
