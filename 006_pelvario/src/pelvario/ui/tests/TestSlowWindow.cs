/*
 * Provides shell windows for tests whose content is a WinForms button passed by its handle.
 * TestSlowWindow adds ISlowWindow with an empty thread_init. Tests inspect the recorded Dispatcher
 * and the IsDisposed flag.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Media;
using pelvario.ui.shell;

namespace pelvario.ui.tests
{
	internal class TestShellWindow : IShellWindow
	{
		public string Title { get; set; }
		public ImageSource Icon => null;
		public event Action TitleChanged = () => { };
		public event Action IconChanged = () => { };
		public string window_type { get; }
		public IShellModule Owner { get; set; }

		public void GetState(Stream save_here)
		{
		}

		public System.Windows.Threading.Dispatcher Dispatcher { get; private set; }
		public ShellWindowUI GetContent()
		{
			// Records the dispatcher of the thread that builds the content, so tests can compare
			// it with the application's dispatcher.
			this.Dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
			var w = new System.Windows.Forms.Button { Text = "Click Me!", Width = 100, Height = 100 };
			// Reading Handle creates the native button window on the calling thread.
			return new ShellWindowUI(new HandleRef(w, w.Handle));
		}

		public bool IsDisposed { get; set; }

		public void on_shell_window_vm(ShellWindowVM shell_window_vm)
		{
		}

		public void Dispose()
		{
			// Tests poll this flag to check that the window manager disposed the window.
			this.IsDisposed = true;
		}
	}

	internal class TestSlowWindow : TestShellWindow, ISlowWindow
	{
		public void thread_init()
		{
		}
	}
}
