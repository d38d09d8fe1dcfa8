/*
 * Returns a Visibility value from XAML; the parameterless constructor leaves it at
 * Visibility.Visible, the enum's default.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace pelvario.ui {
	[MarkupExtensionReturnType(typeof(Visibility))]
	public class VisibilityExtension : MarkupExtension {
		public VisibilityExtension () { }
		public VisibilityExtension (Visibility Visibility) { this.Visibility = Visibility; }

		[ConstructorArgument("Visibility")]
		public Visibility Visibility { get; set; }

		public override object ProvideValue (IServiceProvider serviceProvider) => Visibility;
	}
}
