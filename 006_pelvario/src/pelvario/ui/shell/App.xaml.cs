using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using briribex;
using pelvario.ui.native;
using System.Security.Principal;

namespace pelvario.ui.shell
{
	public partial class App
	{
		private ShellBootstrapper _runtime;
		private static Mutex _mutex;

		static App()
		{
			// Asks for initial ownership. A second process will not get it, so the zero-timeout
			// WaitOne in Run fails for that process.
			if (!IsInDesigner()) _mutex = new Mutex(true, "5BA5BA1C-9AAC-4844-B7E5-094691CD5105");

			Log.init("");             // We read shell configuration very early, so we need to setup logging before.
		}


		private static bool IsInDesigner()
		{
			return false;
		}

		protected override void OnStartup(StartupEventArgs e)
		{
			// Sets both the current and the default thread cultures, so threads started later
			// format numbers and dates the same way.
			var culture = new CultureInfo("en-US");
			Thread.CurrentThread.CurrentCulture = culture;
			Thread.CurrentThread.CurrentUICulture = culture;
			CultureInfo.DefaultThreadCurrentCulture = culture;
			CultureInfo.DefaultThreadCurrentUICulture = culture;


			base.OnStartup(e);
			_runtime = new ShellBootstrapper();
			_runtime.Run();
			// A class handler covers every TextBox in the app, including ones created later.
			EventManager.RegisterClassHandler(typeof(TextBox), UIElement.GotFocusEvent, new RoutedEventHandler(textbox_focus));
		}

		private static void textbox_focus(object sender, RoutedEventArgs e)
		{
			var tb = sender as TextBox;
			if (tb != null) tb.SelectAll();
		}

		protected override void OnExit(ExitEventArgs e)
		{
			Log.Gen.Info("Application.OnExit");
			if (_runtime != null) _runtime.Dispose();
			Log.Gen.Info("Shutdown");
			Log.shutdown();
			// We already set the mutex to be released when this application domain
			// exists, and it will happen shortly after we return from OnExit.  So
			// there is no need to explicitly release it here.


			base.OnExit(e);
			// Ends the process even if foreground threads are still running, and always with exit
			// code 0.
			Environment.Exit(0);
		}

		public new int Run()
		{
			var args = Environment.GetCommandLineArgs();
			try
			{
				// The owning thread passes WaitOne again. Passing -multiple or having no mutex
				// skips the single-copy check.
				if (args.Contains("-multiple") || _mutex == null || _mutex.WaitOne(TimeSpan.Zero, true))
					return base.Run();

				// Index 0 is the executable path. When -url and a value are given, this copy exits
				// without broadcasting.
				var ix = Array.IndexOf(args, "-url");
				if (ix <= 0 || args.Length <= ix + 1)
				{
					NativeMethods.PostMessage(NativeMethods.HWND_BROADCAST, NativeMethods.WM_SHOWME, IntPtr.Zero, IntPtr.Zero);
					Log.Ui.Info("Starting a second shell is not allowed.  Attempting to bring the original shell to the foreground.");
				}
			}
			catch (AbandonedMutexException ame)
			{
				Log.Ui.Warn("Shell mutex was abandoned. Releasing the mutex and trying again. \n" + ame.ToString());
				// The exception still hands ownership to this thread, so it is released before the
				// retry takes it normally.
				_mutex.ReleaseMutex();
				return Run();
			}
			return 0;
		}
	}
}
