/*
 * Creates a Regex from a pattern and options written in XAML, returning a new instance on each
 * evaluation.
 */
using System;
using System.Windows.Markup;
using System.Text.RegularExpressions;

namespace pelvario.ui {
	[MarkupExtensionReturnType(typeof(Regex))]
	class RegexExtension : MarkupExtension {
		public RegexExtension () : this (string.Empty, RegexOptions.None) { }
		public RegexExtension (string Pattern) : this (Pattern, RegexOptions.None) { }
		public RegexExtension (string Pattern, RegexOptions Options) { this.Pattern = Pattern; this.Options = Options; }

		[ConstructorArgument("Pattern")]
		public string Pattern { get; set; }
		[ConstructorArgument("Options")]
		public RegexOptions Options { get; set; }

		/// <summary>
		/// An invalid pattern makes the Regex constructor throw, so the error surfaces when the
		/// XAML is loaded.
		/// </summary>
		public override object ProvideValue (IServiceProvider serviceProvider) => new Regex(Pattern, Options);
	}
}
