/*
 * Returns a TextWrapping value from XAML markup; the parameterless constructor leaves Value at the
 * enum's default.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace pelvario.ui {
	[MarkupExtensionReturnType(typeof(TextWrapping))]
	class TextWrappingExtension : MarkupExtension {
		public TextWrappingExtension () { }
		public TextWrappingExtension (TextWrapping Value) { this.Value = Value; }

		[ConstructorArgument("Value")]
		public TextWrapping Value { get; set; }

		public override object ProvideValue (IServiceProvider serviceProvider) => Value;
	}
}
