/*
 * Gives tests fixed settings: each query returns new default-constructed state objects, and each
 * sequence method yields exactly one of them.
 */
using pelvario.ui.shell;
using pelvario.ui.settings;
using System.Collections.Generic;

namespace pelvario.ui.tests
{
	class TestSettingsCollector : ISettingsCollector
	{
		public IEnumerable<WindowState> get_window_state()
		{
			yield return new WindowState();
		}

		public WindowState get_window_state(IShellWindow window)
		{
			return new WindowState();
		}

		public IEnumerable<ModuleState> get_module_state()
		{
			yield return new ModuleState();
		}

		public WindowPosition get_launcher_state()
		{
			return new WindowPosition();
		}
	}
}
