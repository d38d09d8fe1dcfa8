using System;
using System.ComponentModel.Composition;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using briribex.api;
using briribex.api.core;
using briribex.spark;
using pelvario;
using pelvario.spark;
using pelvario.ui;
using pelvario.ui.controls;

namespace briribex.shell
{
	/// <summary>
	/// Answers the Pick commands of the launcher (Ladder, Order Ticket, Market View, Time and
	/// Sales, ...): it shows the contract picker and, on OK, posts the picked security (ShowPickOne,
	/// FilterPickOne) or criteria (ShowPickMultiple, ShowAndEditPickMultiple) to the tag of the
	/// partial command it was given.
	/// </summary>
	[Export(typeof(IShellDaemon))]
	internal class ContractPickerDaemon : IShellDaemon, IDisposable
	{
		private readonly IBus _bus;
		private readonly ServiceContext _sc;
		private IDisposable _dispose;

		[ImportingConstructor]
		public ContractPickerDaemon(IBus bus, ServiceContext sc)
		{
			_bus = bus;
			_sc = sc;
			_dispose = Disposable.Create(
				bus.subscribe(SparkTags.ShowPickOne).OnDispatcher()
					.Subscribe(cmd => _show(cmd.title, false, null, null, m => _bus.post(cmd.tag, m.result))),
				bus.subscribe(SparkTags.FilterPickOne).OnDispatcher()
					.Subscribe(p => _show(p.Item1.title, false, null, p.Item2, m => _bus.post(p.Item1.tag, m.result))),
				bus.subscribe(SparkTags.ShowPickMultiple).OnDispatcher()
					.Subscribe(cmd => _show(cmd.title, true, null, null, m => _bus.post(cmd.tag, m.result_criteria))),
				bus.subscribe(SparkTags.ShowAndEditPickMultiple).OnDispatcher()
					.Subscribe(p => _show(p.Item1.title, true, p.Item2, null, m => _bus.post(p.Item1.tag, m.result_criteria)))
			);
		}

		private void _show(string title, bool multiple, SecurityCriteria existing, SecurityCriteria world_view_filter, Action<ContractPickerModel> on_ok)
		{
			var model = new ContractPickerModel(_bus, multiple, existing, _sc, world_view_filter);
			var view = new ContractPickerView(model);
			if (multiple)
			{
				view._securities.SelectionMode = SelectionMode.Extended;
			}

			var skirt = new DialogSkirt
			{
				RightItems = new[]
				{
					new Button { Content = "OK", IsDefault = true, Command = model.ok_button_command },
					new Button { Content = "Cancel", IsCancel = true, Command = model.cancel_button_command }
				}
			};
			DockPanel.SetDock(skirt, Dock.Bottom);

			var window = new Window
			{
				Title = "Pick " + title,
				Width = 800,
				Height = 400,
				Content = new DockPanel { Children = { skirt, view } }
			};
			window.Style = window.TryFindResource("BRIRIBEXWindow") as Style;

			model.ok_action += () =>
			{
				on_ok(model);
				window.Close();
			};
			model.cancel_action += window.Close;
			window.Closed += (s, e) => model.Dispose();

			WindowExtensions.move_to_mouse(window);
			window.Show();
		}

		public void Dispose()
		{
			Disposable.dispose(ref _dispose);
		}
	}
}
