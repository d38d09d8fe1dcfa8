/*
 * Menu-entry view model whose name, group, icon and command are fixed at construction. Only the
 * command parameter can change, and setting it makes the command re-query whether it can execute
 * and notifies bindings.
 */
#nullable enable
using System.Windows.Input;
using System.Windows.Media;

namespace pelvario.ui
{
    class MenuItemVM :
        ui.shell.ViewModelBase, IMenuItemVM
    {
        public MenuItemVM(
            string name, ICommand command, ImageSource? icon = null, string? group = null, object? parameter = null)
        {            
            this.name = name;
            this.group = group;
            this.command = command;
            this.icon = icon;
            _parameter = parameter;
        }

        object? _parameter;

        public string name { get; }
        public string? group { get; }
        public ImageSource? icon { get; }
        public ICommand command { get; }
        public object? parameter
        {
            get => _parameter;
            set
            {
                // The value is stored first so that both the can-execute re-query and the change
                // notification see the new parameter.
                _parameter = value;
                command.TryRaiseCanExecuteChanged();    
                RaisePropertyChanged(nameof(parameter));
            }
        }
    }
}
