/*
 * Provides a XAML markup extension that builds a new object of the given Type through its public
 * parameterless constructor. Each ProvideValue call creates a separate instance, so no object is
 * shared between the places that use it.
 */
using System;
using System.Windows.Markup;

namespace pelvario.ui
{
    public class ActivatorExtension : MarkupExtension
    {
        public ActivatorExtension()
        {
        }

        public ActivatorExtension(Type Type)
        {
            this.Type = Type;
        }

        #region Properties
        [ConstructorArgument("Type")]
        public Type Type { get; set; }
        #endregion

        #region MarkupExtension
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Type has no default value, so the parameterless constructor leaves it null until it
            // is set in XAML.
            if (Type == null)
                throw new InvalidOperationException("Type must be specified");
            return Activator.CreateInstance(Type);
        }
        #endregion
    }
}
