using System;

namespace pelvario.ui
{
    /// <summary>
    /// A command that opens a dialog; disposing it closes the dialog it opened.
    /// </summary>
    public interface IDialogCommand : IRaiseCanExecuteChangedCommand, IDisposable
    {
    }
}
