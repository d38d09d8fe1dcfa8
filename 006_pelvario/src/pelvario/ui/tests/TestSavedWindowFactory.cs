/*
 * Lets tests restore windows without creating any: each restore completes at once with a null
 * window.
 */
using System.Threading.Tasks;
using pelvario.ui.settings;

namespace pelvario.ui.tests
{
	class TestSavedWindowFactory : ISavedWindowFactory
	{
		public Task<IShellWindow> restore(pelvario.ui.shell.WindowState window)
		{
			var task = new TaskCompletionSource<IShellWindow>();
			task.SetResult(null);
			return task.Task;
		}
	}
}
