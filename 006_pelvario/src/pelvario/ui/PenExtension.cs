/*
 * Builds a WPF Pen from XAML, defaulting to a black brush, thickness 1 and freezing. The
 * constructors chain, so each shorter form fills in the remaining arguments.
 */
using System;
using System.Windows.Markup;
using System.Windows.Media;

namespace pelvario.ui {
	[MarkupExtensionReturnType(typeof(Pen))]
	class PenExtension : MarkupExtension {
		public PenExtension () : this (Brushes.Black) { }
		public PenExtension (Brush Brush) : this (Brush, 1) { }
		public PenExtension (Brush Brush, double Thickness) : this (Brush, Thickness, true) { }
		public PenExtension (Brush Brush, double Thickness, bool Freeze) { this.Brush = Brush; this.Thickness = Thickness; this.Freeze = Freeze; }

		[ConstructorArgument("Brush")]
		public Brush Brush { get; set; }
		[ConstructorArgument("Thickness")]
		public double Thickness { get; set; }
		[ConstructorArgument("Freeze")]
		public bool Freeze { get; set; }

		/// <summary>
		/// A new Pen is created on every evaluation. When Freeze is true it is passed through
		/// WPFExtensions.frozen; otherwise the mutable pen is returned.
		/// </summary>
		public override object ProvideValue (IServiceProvider serviceProvider) {
			var pen = new Pen(Brush, Thickness);
			return !Freeze ? (object)pen : WPFExtensions.frozen(pen);
		}

		#region ISimpleConverter
		interface ISimpleConverter<out TDelegate> {
			TDelegate convert { get; }
		}
		#endregion
	}
}
