/*
 * Opens an About window each time the About tag is posted on the bus, showing the application
 * version, server version and URL, and the user name. The window's Close command closes it, and
 * its Open command either launches http links through the system or posts other text back on the
 * bus as a briribex URI. Dispose ends the bus subscription.
 */
using System;
using System.ComponentModel.Composition;
using System.Reactive.Linq;

using briribex;
using briribex.api;
using briribex.api.core;
using pelvario;
using pelvario.spark;
using pelvario.ui;
using Dispose = System.IDisposable;
using System.Windows;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Input;

namespace briribex.ui
{
	[Export]
	[Export(typeof(IShellDaemon))]
	internal class AboutDaemon : IShellDaemon
	{
		//fields
		private readonly string                   _user;
		private readonly IBus                     _bus;
		private ServiceContext 					  _sc;
		private              Dispose              _dispose;

		[ImportingConstructor]
		public AboutDaemon(IBus bus, ServiceContext sc, UserTuple user)
		{
			_user                 = user.name;
			_bus                  = bus;
			_sc                   = sc;
			// The handler runs through OnDispatcher, since show_about builds a WPF window; every
			// post opens another window.
			_dispose              = _bus.subscribe(SparkTags.About)
								        .OnDispatcher()
								        .Subscribe(_ =>
								        {
									        show_about();
								        });
		}

		[Conditional("DEBUG")]
		private void enable_crash_on_dblclick(Window w)
		{
			// CRASH HERE
			w.MouseDoubleClick += (o, e) => { throw new DebugException("Too many or too few clicks on BRIRIBEX logo."); };
		}

		private void show_about()
		{
			// The cast yields null if the loaded XAML root is not a Window, and then nothing is
			// shown.
			Window about = Application.LoadComponent(new Uri("/view/Shell/About.xaml", UriKind.Relative)) as Window;
			if (about != null)
			{
				var asm = Assembly.GetExecutingAssembly();
				var product_info = FileVersionInfo.GetVersionInfo(asm.Location);
				// An anonymous object, so the XAML binds to these property names.
				about.DataContext = new
				{
					ApplicationVersion	= product_info.ProductVersion.ToString(),
					ServerVersion		= _sc.server_version,
					ServerUrl			= _sc.server_url,
					Username			= _user,
				};
				about.Topmost = true;
				about.CommandBindings.Add(new CommandBinding(ApplicationCommands.Close,
				(_arg, _e) =>
				{
					about.Close();
				}));

				about.CommandBindings.Add(new CommandBinding(ApplicationCommands.Open,
				(arg, e) =>
				{
					if (e.Parameter != null)
					{
						string param = e.Parameter.ToString();

						if (!string.IsNullOrEmpty(param) && param.IndexOf("http") == 0)
						{
							Process.Start(param);
						}
						else if (!string.IsNullOrEmpty(param))
						{
							// Text that does not form a valid URI makes the Uri constructor throw.
							var uri = new Uri("briribex://" + param);
							_bus.post(SparkTags.ShowUri, uri);
						}
					}
				}));

				about.Show();
			}
		}

		public void Dispose()
		{
			Disposable.dispose(ref _dispose);
		}
	}
}
