using System.Linq;
using System.Windows.Controls;

namespace pelvario.ui.utilities
{
    /// <summary>
    /// Lazily finds one child of type T inside control, by template part name or by visual-tree
    /// type.
    /// </summary>
    internal class VisualChildLookup<T> where T : class
    {
        private readonly Control _control;
        private readonly string _name;
        private T _value_backing;

        public VisualChildLookup(Control control, string name = null)
        {
            _control = control;
            _name = name;
        }

        /// <summary>
        /// Reading this runs the lookup. A null result is not cached, so each access searches again
        /// until the child exists.
        /// </summary>
        public bool has_value => value != null;

        //looked up once on first access - by template part name if given, otherwise first descendant of type T
        public T value => _value_backing ?? (_value_backing = string.IsNullOrEmpty(_name)
                              ? WPFExtensions.descendants_of_type<System.Windows.DependencyObject>(_control).OfType<T>().FirstOrDefault()
                              : WPFExtensions.get_template_child(_control, _name) as T);
    }
}
