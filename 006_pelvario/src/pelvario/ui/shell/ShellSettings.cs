using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using briribex;
using pelvario.ui.settings;

namespace pelvario.ui.shell
{
    /// <summary>
    /// Saves and restores the shell's windows. A window's state is its owning module's key, the
    /// state the window writes (GetState) and its place among the floating windows; restoring hands
    /// that state back to the module (IShellModule.create) and opens the window where it was.
    /// </summary>
    [Export(typeof(ISettingsCollector))]
    [Export(typeof(ISavedWindowFactory))]
    class ShellSettings : ISettingsCollector, ISavedWindowFactory
    {
        [ImportingConstructor]
        public ShellSettings(Lazy<WindowManager> windows, Lazy<ILauncher> launcher, ObservableCollection<IShellModule> modules)
        {
            _windows = windows;
            _launcher = launcher;
            _modules = modules;
        }

        public IEnumerable<WindowState> get_window_state() =>
            _windows.Value.list_windows().Select(get_window_state).Where(s => s != null).ToList();

        public WindowState get_window_state(IShellWindow window)
        {
            if (window.Owner == null) return null;
            var app_data = new MemoryStream();
            window.GetState(app_data);
            var position = _windows.Value.GetPosition(window);
            return new WindowState
            {
                owner = window.Owner.key(),
                app_data = app_data.ToArray(),
                position = position,
                title = position.custom_title ?? window.Title
            };
        }

        public IEnumerable<ModuleState> get_module_state() =>
            _modules.OfType<IPersistShellModule>().Select(m =>
            {
                var app_data = new MemoryStream();
                m.get_state(app_data);
                return new ModuleState { name = m.key(), app_data = app_data.ToArray() };
            }).ToList();

        public WindowPosition get_launcher_state() => _launcher.Value.get_position();

        public async Task<IShellWindow> restore(WindowState state)
        {
            var module = _modules.FirstOrDefault(m => m.key() == state.owner);
            // A module can give no task when no factory of its own reads the state.
            var created = module?.create(new MemoryStream(state.app_data ?? Array.Empty<byte>()));
            if (created == null)
            {
                Log.Ui.Warn($"No module restores the window '{state.title}' of '{state.owner}'.");
                return null;
            }
            var window = await created;
            window?.set_start_position(state.position);
            return window;
        }

        readonly Lazy<WindowManager> _windows;
        readonly Lazy<ILauncher> _launcher;
        readonly ObservableCollection<IShellModule> _modules;
    }

    public static class ShellWindowExtensions
    {
        static readonly ConditionalWeakTable<IShellWindow, WindowPosition> _start_positions =
            new ConditionalWeakTable<IShellWindow, WindowPosition>();

        /// <summary>
        /// Where a restored window was when it was saved; null for a new window.
        /// </summary>
        public static WindowPosition start_position(this IShellWindow window) =>
            _start_positions.TryGetValue(window, out var position) ? position : null;

        internal static void set_start_position(this IShellWindow window, WindowPosition position)
        {
            if (position != null) _start_positions.AddOrUpdate(window, position);
        }

        /// <summary>
        /// Names a window in the log, e.g. "Fills 'Fills'".
        /// </summary>
        public static string diagnostic_name(this IShellWindow window) =>
            $"{window.window_type ?? window.GetType().Name} '{window.Title}'";
    }
}
