/*
 * Mutable name/value pair for binding; setters go through the base class Set helper, while the
 * constructor assigns the fields directly.
 */
using pelvario.ui.shell;

namespace pelvario.ui
{
    class NamedValueVM : ViewModelBase
    {
        private string _name;
        private object _value;

        public NamedValueVM()
        { }

        public NamedValueVM(string name, object value)
        {
            _name = name;
            _value = value;
        }

        public string name { get { return _name; } set { Set(ref _name, value); } }
        public object value { get { return _value; } set { Set(ref _value, value); } }
    }
}
