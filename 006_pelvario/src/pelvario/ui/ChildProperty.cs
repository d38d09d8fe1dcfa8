using System.Windows;
using System.Windows.Controls;

namespace pelvario.ui
{
    /// <summary>
    /// A named part of a control's template, looked up on each read so that it follows a
    /// re-applied template; null while the template lacks it or is not applied.
    /// </summary>
    internal class ChildProperty<T> where T : FrameworkElement
    {
        readonly FrameworkElement _owner;
        readonly string _name;

        public ChildProperty(FrameworkElement owner, string name)
        {
            _owner = owner;
            _name = name;
        }

        public T value => (_owner as Control)?.Template?.FindName(_name, _owner) as T;
    }
}
