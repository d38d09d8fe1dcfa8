/*
 * Supplies XAML markup extensions that return the boxed bool constants false and true, whatever
 * the service provider holds.
 */
using System;

using System.Windows;
using System.Windows.Markup;

namespace pelvario.ui
{
    [MarkupExtensionReturnType(typeof(bool))]    
    public class FalseExtension : MarkupExtension
    {
        public FalseExtension()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return false;
        }
    }

    [MarkupExtensionReturnType(typeof(bool))]
    public class TrueExtension : MarkupExtension
    {
        public TrueExtension()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return true;
        }
    }
}
