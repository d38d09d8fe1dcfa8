/*
 * Provides a markup extension that returns the object registered under a given XAML name in the
 * current name scope. It searches IXamlNameResolver's names for an exact, case-sensitive match and
 * returns the extension itself when there is no resolver or no match.
 */
using System;
using System.Windows.Markup;

namespace pelvario.ui
{
    class DirectReferenceExtension : MarkupExtension
    {
        public DirectReferenceExtension()
        {
        }

        public DirectReferenceExtension(string Name)
        {
            this.Name = Name;
        }

        [ConstructorArgument("Name")]
        public string Name { get; set; }


        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var name_resolver = serviceProvider.GetService(typeof(System.Xaml.IXamlNameResolver)) as System.Xaml.IXamlNameResolver;
            if (name_resolver != null)
            {
                // This is a linear scan over every name and value in scope, and the first key
                // equal to Name wins.
                foreach (var kvp in name_resolver.GetAllNamesAndValuesInScope())
                {
                    if (kvp.Key == Name)
                        return kvp.Value;
                }
            }
            return this;
        }
    }
}
