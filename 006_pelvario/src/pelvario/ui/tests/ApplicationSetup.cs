/*
 * Creates a WPF Application once for the whole test run, on its own STA background thread that
 * keeps a dispatcher running, and shuts that dispatcher down after the tests. Tests marshal their
 * work onto Application.Current.Dispatcher.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using pelvario.ui.converters;
using pelvario.ui.settings;
using pelvario.ui.shell;
using NUnit.Framework;

namespace pelvario.ui.tests
{
	[SetUpFixture] public class ApplicationSetup
	{
		[OneTimeSetUp] public static void setup()
		{
			// Skipped if an Application already exists, since WPF allows only one per AppDomain.
			if (Application.Current == null)
			{
				// Lets the calling thread wait until the application and its resources are set up.
				var gonow = new AutoResetEvent(false);
				var appthread = new Thread(delegate()
				{
					try
					{
						Assert.AreEqual(Thread.CurrentThread.GetApartmentState(), ApartmentState.STA);
						var app = new Application();
						Application.ResourceAssembly = typeof(ApplicationSetup).Assembly;
						// Keeps the application alive when tests close their windows.
						app.ShutdownMode = ShutdownMode.OnExplicitShutdown;
						app.Resources.MergedDictionaries.Add((ResourceDictionary)Application.LoadComponent(new Uri("Themes/generic.xaml", UriKind.Relative)));

						// Setup resource for use by binding and XAML
						app.Resources.Add("BoolToVisibility", new BooleanToVisibilityConverter());
						app.Resources.Add("NullToVisibilityConverter", new NullToVisibilityConverter() { VisibilityForNull = Visibility.Collapsed });
						app.Resources.Add("ModuleToColor", new ModuleColorConverter());
						app.Resources.Add("CloneConverter", new CloneConverter());
						app.Resources.Add("NotConverter", new NotConverter());
					}
					finally
					{
						// Signalled in finally so the waiting thread is released even if setup
						// throws. The IsNotNull check below then reports the failure.
						gonow.Set();
					}

					briribex.Log.Ui.Info("Init Application");
					// Pumps messages here until teardown calls InvokeShutdown.
					Dispatcher.Run();
				})
				{
					Name = nameof(Application) + " Thread"
				};
				appthread.SetApartmentState(ApartmentState.STA);
				// As a background thread, it does not keep the test process alive.
				appthread.IsBackground = true;
				appthread.Start();

				gonow.WaitOne();

				Assert.IsNotNull(Application.Current);
			}
		}

		[OneTimeTearDown] public static void teardown()
		{
			if (Application.Current != null && Application.Current.Dispatcher != null)
			{
				Application.Current.Dispatcher.InvokeShutdown();
			}
		}
	}
}
