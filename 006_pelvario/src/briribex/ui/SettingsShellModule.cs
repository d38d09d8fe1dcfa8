/*
 * Provides the Settings menu: a fixed action list built once at construction, and bus
 * subscriptions that open the workspaces, notification-settings and global-alerts dialogs. Edits
 * from these dialogs are saved by applying them onto settings_hub.current at commit time rather
 * than onto the snapshot taken when the dialog opened. Dispose releases the three subscriptions
 * together.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.IO;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Dispose = System.IDisposable;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using briribex.spark;
using briribex.api;
using briribex.api.core;
using briribex.metrics;
using pelvario;
using pelvario.spark;
using pelvario.persist;
using pelvario.ui;
using pelvario.ui.spark;
using pelvario.ui.shell;
using pelvario.config;
using briribex.config.toggles;

namespace briribex.ui
{
	[Export(typeof(IShellModule))]
	class SettingsShellModule : IShellModule
	{
		private readonly IBus _bus;
		private Dispose _dispose;
		private WorkspacesModel ws_model;

		[ImportingConstructor]
		public SettingsShellModule(IBus bus, UserSettingsHub settings_hub, WorkspacesModel ws)
		{
			ws_model = ws;

			var new_actions = new List<SparkCommand>(2)
			{
				SparkCommands.ShowGlobalAlerts,
				SparkCommands.ShowWorkspaces
			};

			// Read once here, so a later change to this setting does not alter the menu; the
			// ShowSettings subscription below is made either way.
			if(Configuration.get<ToastNotifications>().enabled)
				new_actions.Add(SparkCommands.ShowSettings);

			actions = new_actions;

			// The subscriptions are released together in Dispose.
			_dispose = Disposable.Create(
				bus.subscribe(SparkTags.ShowWorkspaces).Subscribe(_ => show_workspaces_dialog()),
				bus.subscribe(SparkTags.ShowSettings).Subscribe(_ =>
				{
					var current_settings = settings_hub.current;
					var dlg = new NotificationSettingsView(current_settings.notification);
					// Re-reads current settings at commit, so other changes made since the dialog
					// opened are kept and only notification is replaced; the save task's result is
					// ignored.
					dlg.committed += ns => settings_hub.save_default(settings_hub.current.with(notification: ns)).ignore();
					dlg.move_to_mouse(-300, -340);
					dlg.Show();
				}),
				bus.subscribe(SparkTags.ShowGlobalAlertsTag).Subscribe(_ =>
				{
					// The alerts are read from and committed to the hub's current settings, as above.
					var vm = new GlobalAlertsVM();
					vm.load_from(settings_hub.current.alerts);
					vm.request_commit += () => settings_hub.save_default(settings_hub.current.with(alerts: vm.create())).ignore();
					// The alerts' security list follows the shell's securities while the dialog is open.
					var securities = bus.subscribe<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag).OnDispatcher().Subscribe(m => vm.security_map = m);
					var dialog = new GlobalAlertsDialog { DataContext = vm };
					dialog.Closed += (s, e) => securities.Dispose();
					dialog.Show();
				}));

			_bus = bus;
		}

		public ImageSource icon => Icons.Admin;

		public string name => "Settings";

		public int priority => 40;

		public IEnumerable<SparkCommand> actions { get; }

		public Task<IShellWindow> create(Stream load_stream) { throw new NotSupportedException(); }

		/// <summary>
		/// Each call opens a new dialog.
		/// </summary>
		public void show_workspaces_dialog()
		{
			var dlg = new WorkspacesDialogView(ws_model);
			dlg.Show();
		}

		/// <summary>
		/// Dialogs already open stay open; the alerts dialog's security subscription lives until
		/// that dialog closes.
		/// </summary>
		public void Dispose()
		{
			Disposable.dispose(ref _dispose);
		}
	}
}
