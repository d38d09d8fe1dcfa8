/*
 * Checks that a WindowManager disposes its windows when cleared, for an ordinary window and for a
 * slow window. Both tests run on the application thread started by ApplicationSetup and expect no
 * windows to be open at the start.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using pelvario.ui.settings;
using pelvario.ui.shell;
using NUnit.Framework;

namespace pelvario.ui.tests
{
	[TestFixture] internal class WindowManagementTests
	{
		[Test] public void test_windows_disposed()
		{
			Assert.IsNotNull(Application.Current);
			// Invoke runs the test body synchronously on the application's STA dispatcher thread,
			// where WPF windows can be created.
			Application.Current.Dispatcher.Invoke(delegate()
			{
				briribex.Log.Ui.Info($"Begin: {nameof(test_windows_disposed)}");

				var shellthreadfactory = new ShellThreadFactory();
				var wm = new WindowManager(shellthreadfactory, new Lazy<ISettingsCollector>(() => new TestSettingsCollector()), new TestSavedWindowFactory(), null, new SimpleBus());

				Assert.IsNotNull(Application.Current);
				Assert.IsNotNull(Application.Current.Windows);
				Assert.AreEqual(Application.Current.Windows.Count, 0);

				var w = new TestShellWindow();
				((IWindowManager)wm).add(w);
				// An ordinary window's content is built on the calling application thread.
				Assert.AreEqual(Dispatcher.CurrentDispatcher, w.Dispatcher);
				Assert.AreEqual(Application.Current.Windows.Count, 1);

				((IWindowManager)wm).clear();
				Assert.AreEqual(Application.Current.Windows.Count, 0);
				Assert.IsTrue(w.IsDisposed);

				shellthreadfactory.emergency_shutdown();
			});


		}

		[Test] public void test_slow_windows_disposed()
		{
			Assert.IsNotNull(Application.Current);
			Application.Current.Dispatcher.Invoke(delegate()
			{
				briribex.Log.Ui.Info($"Begin: {nameof(test_slow_windows_disposed)}");

				var shellthreadfactory = new ShellThreadFactory();
				var wm = new WindowManager(shellthreadfactory, new Lazy<ISettingsCollector>(() => new TestSettingsCollector()), new TestSavedWindowFactory(), null, new SimpleBus());
				Assert.AreEqual(Application.Current.Windows.Count, 0);

				var w = new TestSlowWindow();
				Assert.IsTrue(w != null);
				((IWindowManager)wm).add(w);
				// A slow window's content is built on a different thread with its own dispatcher.
				Assert.AreNotEqual(Dispatcher.CurrentDispatcher, w.Dispatcher);
				Assert.AreEqual(Application.Current.Windows.Count, 1);

				((IWindowManager)wm).clear();
				Assert.AreEqual(Application.Current.Windows.Count, 0);

				// Disposal of a slow window may finish after clear returns, so the test polls
				// every 100 ms for up to 120 seconds. The sleep blocks the application thread, so
				// disposal has to complete without it.
				var start = DateTime.UtcNow;
				while (!w.IsDisposed && DateTime.UtcNow - start < TimeSpan.FromSeconds(120))
				{
					Thread.Sleep(100);
				}

				Assert.IsTrue(w.IsDisposed);
				// The window's own dispatcher must also have finished shutting down.
				Assert.IsTrue(w.Dispatcher.HasShutdownFinished);

				shellthreadfactory.emergency_shutdown();
			});
		}
	}
}
