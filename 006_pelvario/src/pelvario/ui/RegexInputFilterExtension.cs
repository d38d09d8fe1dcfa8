/*
 * Wraps a Regex, for example one supplied by the Regex markup extension, into a TextBoxInputFilter
 * through TextBoxInputFilter.create whenever the markup is evaluated.
 */
using System;
using System.Windows.Markup;
using System.Text.RegularExpressions;

namespace pelvario.ui {
	[MarkupExtensionReturnType(typeof(TextBoxInputFilter))]
	class RegexInputFilterExtension : MarkupExtension {
		public RegexInputFilterExtension () { }
		public RegexInputFilterExtension (Regex Regex) { this.Regex = Regex; }

		[ConstructorArgument("Regex")]
		public Regex Regex { get; set; }

		public override object ProvideValue (IServiceProvider serviceProvider) => TextBoxInputFilter.create(Regex);
	}
}
