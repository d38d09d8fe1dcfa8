using System.Collections.Generic;
using System.Threading.Tasks;
using pelvario.ui.shell;

namespace pelvario.ui.settings
{
    /// <summary>
    /// Reads the state of the open shell windows, the modules and the launcher, as a workspace
    /// saves them.
    /// </summary>
    public interface ISettingsCollector
    {
        IEnumerable<WindowState> get_window_state();

        /// <summary>
        /// Null for a window that cannot be restored, such as one without an owning module.
        /// </summary>
        WindowState get_window_state(IShellWindow window);

        IEnumerable<ModuleState> get_module_state();

        WindowPosition get_launcher_state();
    }

    /// <summary>
    /// Makes a window again from a saved state.
    /// </summary>
    public interface ISavedWindowFactory
    {
        /// <summary>
        /// Gives null when no module can restore the state.
        /// </summary>
        Task<IShellWindow> restore(WindowState window);
    }
}
