/*
 * Returns a fixed int from XAML, taking Num by position or by name; the parameterless form yields
 * 0.
 */
using System;
using System.Windows.Markup;

namespace pelvario.ui {
	[MarkupExtensionReturnType(typeof(int))]
	public class IntExtension : MarkupExtension {
		public IntExtension () : this (0) { }
		public IntExtension (int Num) { this.Num = Num; }

		[ConstructorArgument("Num")]
		public int Num { get; set; }

		public override object ProvideValue (IServiceProvider serviceProvider) => Num;
	}
}
