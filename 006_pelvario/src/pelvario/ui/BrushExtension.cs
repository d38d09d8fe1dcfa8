/*
 * Provides a XAML markup extension that builds a SolidColorBrush from a color and an opacity. The
 * color defaults to black and the opacity to 1. In XAML the Color property is parsed by
 * ColorTypeConverter, so it takes names from the known color tables.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

namespace pelvario.ui
{
    [MarkupExtensionReturnType(typeof(Brush))]
    public class BrushExtension : MarkupExtension
    {
        public BrushExtension() : this(Colors.Black) {}
        
        public BrushExtension(Color Color) : this(Color, 1) {}
        
        public BrushExtension(Color Color, double Opacity)
        {
            this.Color = Color;
            this.Opacity = Opacity;
        }

        #region Properties
        /// <summary>
        /// The converter accepts only names found in the known tables and throws on any other
        /// string.
        /// </summary>
        [TypeConverter(typeof(ColorTypeConverter))]
        [ConstructorArgument("Color")]
        public Color Color { get; set; }
        [ConstructorArgument("Opacity")]
        public double Opacity { get; set; }
        #endregion

        #region MarkupExtension
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Each call returns a new brush. The opacity is set on the brush itself, so the
            // color's own alpha is left unchanged.
            return new SolidColorBrush(Color) { Opacity = Opacity };
        }
        #endregion
    }
}
