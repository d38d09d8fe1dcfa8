/*
 * Names a dependency property by owner type and property name and resolves it by reflection to the
 * DependencyProperty instance.
 */
using System.Reflection;
using System.Windows;
using pelvario.utils;

namespace pelvario.ui
{
    class PropertyTuple
    {
        public PropertyTuple()
        { }

        public PropertyTuple(string propertyName, System.Type type)
        {
            PropertyName = propertyName;
            Type = type;
        }

        public string PropertyName { get; set; }
        public System.Type Type { get; set; }

        public DependencyProperty get_property()
        {
            ExceptionAssert.InvalidOperation.PropertyNotNull(new (object, string)[]
            {
                (PropertyName, nameof(PropertyName)),
                (Type, nameof(Type))
            });

            // Looks for a public static field named PropertyName plus "Property" declared on Type
            // itself, e.g. Width on FrameworkElement finds WidthProperty; null if absent or not a
            // DependencyProperty.
            var field = Type.GetField(PropertyName + "Property", BindingFlags.Public | BindingFlags.Static);

            if (field != null)
            {
                return field.GetValue(null) as DependencyProperty;
            }
            return null;
        }
    }
}
