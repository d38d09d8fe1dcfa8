/*
 * Provides a markup extension that returns the FontStyle it was given, unchanged.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace pelvario.ui
{
    [MarkupExtensionReturnType(typeof(FontStyle))]
    public class FontStyleExtension : MarkupExtension
    {
        public FontStyleExtension()
        {
        }

        public FontStyleExtension(FontStyle FontStyle)
        {
            this.FontStyle = FontStyle;
        }

        #region Properties
        [ConstructorArgument("FontStyle")]
        public FontStyle FontStyle { get; set; }
        #endregion

        #region MarkupExtension
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this.FontStyle;
        }
        #endregion
    }
}
