using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace pelvario.ui.shell
{
    /// <summary>
    /// The launcher bar, the shell's main window. Closing it ends the shell.
    /// </summary>
    public interface ILauncher
    {
        /// <summary>
        /// Shows the launcher; before set_position has made the window this is only recorded.
        /// </summary>
        void show();

        /// <summary>
        /// Raised just before the window is first shown.
        /// </summary>
        event Action shown;

        event Action<CancelEventArgs> closing;

        /// <summary>
        /// Makes the window, at the given position or at the default one for null.
        /// </summary>
        void set_position(WindowPosition pos);

        WindowPosition get_position();
    }

    /// <summary>
    /// Saved window states by title, the "My Windows" the user can reopen.
    /// </summary>
    public interface IBookmarks
    {
        void save_bookmark(IShellWindow window);

        void save_bookmark(WindowState window);

        void clear();

        void remove(WindowState window);

        IEnumerable<WindowState> bookmarks { get; }
    }
}
