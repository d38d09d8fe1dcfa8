/*
 * Menu entry data: label, group name, icon, and the command together with the parameter it runs
 * with.
 */
using System.Windows.Input;
using System.Windows.Media;

namespace pelvario.ui
{
    internal interface IMenuItemVM
    {
        string name { get; }
        string group { get; }
        ImageSource icon { get; }
        ICommand command { get; }
        object parameter { get; }
    }
}
