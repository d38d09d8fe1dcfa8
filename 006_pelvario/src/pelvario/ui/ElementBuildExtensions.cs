using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace pelvario.ui
{
    /// <summary>
    /// Chained helpers for building elements in code: each returns what it was called on.
    /// </summary>
    internal static class ElementBuildExtensions
    {
        /// <summary>
        /// Binds dp to path (against the DataContext, or against RelativeSource when one is given).
        /// </summary>
        public static T bind_propertyvalue<T>(this T element, DependencyProperty dp, string path, RelativeSource RelativeSource = null) where T : FrameworkElement
        {
            var binding = new Binding(path);
            if (RelativeSource != null) binding.RelativeSource = RelativeSource;
            element.SetBinding(dp, binding);
            return element;
        }

        public static Style combine(this Style style, params SetterBase[] setters)
        {
            foreach (var setter in setters) style.Setters.Add(setter);
            return style;
        }

        public static T add<T>(this T panel, UIElement child) where T : Panel
        {
            panel.Children.Add(child);
            return panel;
        }
    }
}
