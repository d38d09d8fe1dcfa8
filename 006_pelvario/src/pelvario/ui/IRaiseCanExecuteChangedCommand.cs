/*
 * A command whose CanExecuteChanged can be raised on demand by outside code.
 */
using System.Windows.Input;

namespace pelvario.ui
{
    public interface IRaiseCanExecuteChangedCommand : ICommand
    {
        void RaiseCanExecuteChanged();
    }
}
