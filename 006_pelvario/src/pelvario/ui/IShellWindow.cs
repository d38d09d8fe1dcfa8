using System;
using System.IO;
using System.Windows.Media;

namespace pelvario.ui
{
    /// <summary>
    /// Each window is disposable and reports its module through Owner.
    /// </summary>
    public interface IShellWindow: IDisposable
    {
        /// <summary>
        /// Title is settable, so a change must be followed by TitleChanged.
        /// </summary>
        string Title { get; set; }
        string window_type { get; }

        /// <summary>
        /// Carries no payload, so read Title again.
        /// </summary>
        event Action TitleChanged;

        ImageSource Icon { get; }

        /// <summary>
        /// Carries no payload, so read Icon again.
        /// </summary>
        event Action IconChanged;
        
        IShellModule Owner { get; }

        // Use this to contol the size/selection of the windows when shown, added, or removed
        // These are effectively capabilities of a window
        void on_shell_window_vm(shell.ShellWindowVM shell_window_vm);

        // Called before it's first-time shown
        // Contents of control will later be parented by the integrator
        // Do not save a reference to the resulting WindowContent. It will be reparented by the shell and its allows to change dynamically
        // If the Views need to access a WindowContent
        // They can do so with a static Attached DP DefaultContentAccessor.AccessToContent
        ShellWindowUI GetContent();

        // Window states can be saved
        // Usually save every search boxes, columns, layout, etc. that can't be recalculated
        // Although its acceptable for things not to be restored
        void GetState(
            Stream save_here   // Stream is always open, never null
        );
    }
}
