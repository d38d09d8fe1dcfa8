/*
 * View model for a price ladder window: it turns a settings stream, polled market data, an order
 * table stream and an account position stream into bindable properties and commands. The
 * constructor creates the backing properties and fans each settings value out through one
 * composite observer. It then bundles every subscription into a single disposable, including a
 * work loop that calls _tick at a configured interval to refresh header statistics and raise
 * on_tick. Working orders are grouped into one LadderOrderVM slot per price, keyed with a
 * tick-aware comparer. Ladders built without an OrderPropertiesEditorVM are read-only, and the
 * order, ticket, key and position paths then do nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using briribex;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.api.position;
using briribex.shell;
using briribex.shell.orderbook;
using Activity = briribex.shell.Activity;
using briribex.spark;
using briribex.utils;
using pelvario;
using pelvario.co2;
using pelvario.ui;
using pelvario.ui.shell;
using pelvario.utils;

namespace pelvario.spark {
	partial class LadderVM : DisposableViewModelBase, IWillLetYouKnowWhenIDispose, IKeyListener {
		/// <summary>
		/// Builds an order-capable ladder; the editor gets the security's market data as a
		/// one-value observable and rebuilds its inline order properties from each settings value.
		/// </summary>
		public static LadderVM create(
			IBus bus,
			LadderModel model,
			LadderSettings init, IObservable<LadderSettings> settings) =>
			new LadderVM(bus, model, init, settings,
				new OrderPropertiesEditorVM(
					model.order_gateway,
					Observable.Return(model.security_md),
					settings.Select(s => new InlineOrderProperties(model.order_gateway, s))));

		/// <summary>
		/// Read-only overload that starts from LadderSettings.Default until the settings stream
		/// emits.
		/// </summary>
		public static LadderVM create_readonly(
			IBus bus,
			LadderModel model,
			IObservable<LadderSettings> settings) =>
			create_readonly(bus, model, LadderSettings.Default, settings);

		/// <summary>
		/// Read-only ladders pass no editor, so order_properties_vm stays null and every
		/// order-related member checks for that.
		/// </summary>
		public static LadderVM create_readonly(
			IBus bus,
			LadderModel model,
			LadderSettings init, IObservable<LadderSettings> settings) =>
			new LadderVM(bus, model, init, settings);

		private LadderVM(
			IBus bus,
			LadderModel model,
			LadderSettings init, IObservable<LadderSettings> settings,
			OrderPropertiesEditorVM order_properties_vm = null) {
			_bus = bus;
			_model = model;
			current_settings = init;
			this.settings = settings;
			// Prices are compared with a comparer built from the contract spec, and the slot
			// dictionary uses it, so a slot lookup goes by that comparer rather than exact double
			// equality.
			_equality = TickUtils.tick_equality_comparer(_model.security.ContractSpec);
			_slot_price_vs_orders = new Dictionary<double, LadderOrderVM>(_equality);
			this.order_properties_vm = order_properties_vm;

			// Header statistics start as NaN and stay so until _update_header first sees market
			// data.
			_high = backing(nameof(high), double.NaN);
			_low = backing(nameof(low), double.NaN);
			_change = backing(nameof(change), double.NaN);
			_open = backing(nameof(open), double.NaN);
			_settlement = backing(nameof(settlement), double.NaN);

			// Column widths, panel width and zoom start from the window-specific part of init; the
			// settings observer below overwrites them on each settings value.
			var window = init.get_window_specifics();
			_orders_column_width = backing(nameof(orders_column_width), window.orders_column_width);
			_bid_column_width = backing(nameof(bid_column_width), window.bid_column_width);
			_price_column_width = backing(nameof(price_column_width), window.price_column_width);
			_ask_column_width = backing(nameof(ask_column_width), window.ask_column_width);
			_last_column_width = backing(nameof(last_column_width), window.last_column_width);
			_piq_column_width = backing(nameof(piq_column_width), window.piq_column_width);
			_volume_column_width = backing(nameof(volume_column_width), window.volume_column_width);
			_left_panel_width = backing(nameof(left_panel_width), window.order_entry_panel_width);
			_zoom_factor = backing(nameof(zoom_factor), window.zoom_factor);
			// The saved scroll position is kept as a pending target and only applied by the
			// left_panel_scroll_position getter once the panel can scroll that far.
			_left_panel_scroll_position_target = init.left_panel_scroll_position;
			_volume = backing(nameof(volume), 0L);
			_auto_clear = backing(nameof(auto_clear), init.auto_clear);
			_status = backing(nameof(status_message), "");
			_status_brush = backing(nameof(status_background), _transparent_status_brush);

			// The comparer is built from the same projection, so a settings value that leaves this
			// one flag unchanged is treated as no change.
			PropertyAutoWrapper<LadderSettings, bool> backing_bool(string name, Func<LadderSettings, bool> get_bool) =>
				backing<LadderSettings, bool>(name, init, get_bool, EqualityComparer.Create(get_bool));

			// Change detection compares the raw colour value rather than the Brush built from it.
			PropertyAutoWrapper<LadderSettings, Brush> backing_brush(string name, Func<LadderSettings, uint> get_color_uint) =>
				backing<LadderSettings, Brush>(name, init,
					s => WPFExtensions.rgb_brush(get_color_uint(s)),
					EqualityComparer.Create(get_color_uint));

			// Handlers run in the order they are added; current_settings is updated first so the
			// handlers that follow and every other member see the newest settings.
			var observer = new CompositeObserver<LadderSettings>();
			observer.Add(s => current_settings = s);
			observer.Add((_bid_background = backing_brush(nameof(bid_background), s => s.bid_column.background)).set);
			observer.Add((_bid_foreground = backing_brush(nameof(bid_foreground), s => s.bid_column.foreground)).set);
			observer.Add((_ask_background = backing_brush(nameof(ask_background), s => s.ask_column.background)).set);
			observer.Add((_ask_foreground = backing_brush(nameof(ask_foreground), s => s.ask_column.foreground)).set);
			observer.Add((_show_day = backing_bool(nameof(show_day), s => s.day_visible)).set);
			observer.Add((_show_high = backing_bool(nameof(show_high), s => s.high_visible)).set);
			observer.Add((_show_low = backing_bool(nameof(show_low), s => s.low_visible)).set);
			observer.Add((_show_open = backing_bool(nameof(show_open), s => s.open_visible)).set);
			observer.Add((_show_settle = backing_bool(nameof(show_settle), s => s.settle_visible)).set);
			observer.Add((_show_volume = backing_bool(nameof(show_volume), s => s.volume_visible)).set);
			observer.Add((_show_account = backing_bool(nameof(show_account), s => s.account_visible)).set);
			observer.Add((_show_tif = backing_bool(nameof(show_tif), s => s.tif_visible)).set);
			observer.Add((_show_order_type = backing_bool(nameof(show_order_type), s => s.order_type_visible)).set);
			observer.Add((_show_size_preset = backing_bool(nameof(show_size_preset), s => s.size_presets_visible)).set);
			observer.Add((_show_auto_clear = backing_bool(nameof(show_auto_clear), s => s.auto_clear_visible)).set);
			observer.Add((_show_clear = backing_bool(nameof(show_clear), s => s.clear_visible)).set);
			observer.Add((_show_cancel_buys = backing_bool(nameof(show_cancel_buys), s => s.cancel_buys_visible)).set);
			observer.Add((_show_cancel_sells = backing_bool(nameof(show_cancel_sells), s => s.cancel_sells_visible)).set);
			observer.Add((_show_cancel_all = backing_bool(nameof(show_cancel_all), s => s.cancel_all_visible)).set);
			observer.Add((_show_zoom = backing_bool(nameof(show_zoom), s => s.zoom_slider_visible)).set);
			observer.Add((_show_status_message = backing_bool(nameof(show_status_message), s => s.status_message_visible)).set);
			// The non-short-circuit | makes all three Set calls run and raise their own
			// notifications; the display text depends on all three flags, so it is re-raised once
			// if any changed.
			observer.Add(s => {
				if (this.Set(ref _show_account_position, s.account_position_visible, nameof(show_account_position))
					| this.Set(ref _show_day_position, s.day_position_visible, nameof(show_day_position))
					| this.Set(ref _show_raw_day_position, s.raw_day_position_visible, nameof(show_raw_day_position))) {
					RaisePropertyChanged(nameof(position_display_text));
				}
				// Widths, zoom and auto-clear are reset from settings on every emission, replacing
				// any value the user changed in the view since the last one.
				size_calculator.buttons = s.calculator_buttons;
				_auto_clear.set(s.auto_clear);
				_orders_column_width.set(s.orders_column.width);
				_bid_column_width.set(s.bid_column.width);
				_price_column_width.set(s.price_column.width);
				_ask_column_width.set(s.ask_column.width);
				_last_column_width.set(s.last_column.width);
				_piq_column_width.set(s.piq_column.width);
				_volume_column_width.set(s.volume_column.general.width);
				_left_panel_width.set(s.order_entry_panel_initial_width);
				_zoom_factor.set(s.zoom_factor);
			});

			// Copies the absolute displayed position into the size calculator, preferring day
			// position, then raw day position, then account position; a day position of -5 puts 5
			// in the calculator.
			position_click_command = new DelegateCommand(() =>
				size_calculator.value = DoubleHelper.safe_convert_to_uint(Math.Abs(
					_show_day_position ? day_position
					: _show_raw_day_position ? _raw_day_position
					: position)));
			send_order_command = new AsyncCommand<(double price, Side? side, MouseButton button)>(send_order_async, false);
			cancel_command = new AsyncCommand<LadderModel.CancelType>(_model.cancel_orders, true);
			show_book_command = new DelegateCommand(_show_book);
			show_ticket_command = new DelegateCommand(_show_ticket);
			settings_command = new DelegateCommand(() => request_settings_dialog?.Invoke());
			orders = new ObservableCollection<LadderOrderVM>();

			// Disposing the view model ends every subscription, stops the work loop and finally
			// raises OnDisposed with true; the work loop's dispatcher priority is parsed by name
			// from the static knobs, so an unknown name makes Enum.Parse throw here.
			_dispose = Disposable.Create(
				settings.OnDispatcher().Subscribe(observer),
				_observe_order_properties(),
				bus.subscribe<Activity>(SparkTags.LogActivity).OnDispatcher().Subscribe(status_update),
				model.orders.OnDispatcher().Subscribe(_on_orders_update),
				WorkLoop.Start($"Ladder '{security}'", _tick,
					Enum.Parse<System.Windows.Threading.DispatcherPriority>(_knobs.priority), TimeSpan.FromMilliseconds(_knobs.interval_ms)),
				Disposable.Create(() => _on_disposed_impl?.Invoke(true)));
		}

		#region Members

		static readonly Brush _transparent_status_brush = BRIRIBEXColors.UI.transparent;
		/// <summary>
		/// Read once from configuration and shared by every ladder.
		/// </summary>
		static readonly briribex.config.LadderKnobs _knobs = pelvario.config.Configuration.get<briribex.config.LadderKnobs>();

		private readonly IBus _bus;
		private readonly LadderModel _model;
		private readonly Property<double> _high;
		private readonly Property<double> _low;
		private readonly Property<double> _change;
		private readonly Property<double> _open;
		private readonly Property<double> _settlement;
		private readonly Property<double> _left_panel_width;
		private readonly Property<double> _zoom_factor;
		private readonly Property<uint> _orders_column_width;
		private readonly Property<uint> _bid_column_width;
		private readonly Property<uint> _price_column_width;
		private readonly Property<uint> _ask_column_width;
		private readonly Property<uint> _last_column_width;
		private readonly Property<uint> _volume_column_width;
		private readonly Property<uint> _piq_column_width;
		private readonly Property<long> _volume;
		private readonly Property<bool> _auto_clear;
		private readonly PropertyAutoWrapper<LadderSettings, bool> _show_day;
		private readonly PropertyAutoWrapper<LadderSettings, bool> _show_high;
		private readonly PropertyAutoWrapper<LadderSettings, bool> _show_low;
		private readonly PropertyAutoWrapper<LadderSettings, bool> _show_open;
		private readonly PropertyAutoWrapper<LadderSettings, bool> _show_settle;
		private readonly PropertyAutoWrapper<LadderSettings, bool> _show_volume;
		private readonly PropertyAutoWrapper<LadderSettings, bool> _show_account;
		private readonly PropertyAutoWrapper<LadderSettings, bool> _show_tif;
		private readonly PropertyAutoWrapper<LadderSettings, bool> _show_order_type;
		private readonly PropertyAutoWrapper<LadderSettings, bool> _show_size_preset;
		private readonly PropertyAutoWrapper<LadderSettings, bool> _show_auto_clear;
		private readonly PropertyAutoWrapper<LadderSettings, bool> _show_clear;
		private readonly PropertyAutoWrapper<LadderSettings, bool> _show_cancel_buys;
		private readonly PropertyAutoWrapper<LadderSettings, bool> _show_cancel_sells;
		private readonly PropertyAutoWrapper<LadderSettings, bool> _show_cancel_all;
		private readonly PropertyAutoWrapper<LadderSettings, bool> _show_zoom;
		private readonly PropertyAutoWrapper<LadderSettings, bool> _show_status_message;
		private readonly PropertyAutoWrapper<LadderSettings, Brush> _bid_background;
		private readonly PropertyAutoWrapper<LadderSettings, Brush> _bid_foreground;
		private readonly PropertyAutoWrapper<LadderSettings, Brush> _ask_background;
		private readonly PropertyAutoWrapper<LadderSettings, Brush> _ask_foreground;

		/// <summary>
		/// Latest order table state, replaced on each order update; lineage looks parent orders up
		/// here.
		/// </summary>
		private IReadOnlyDictionary<uint, OrderSecurity> _cache = DictionaryHelper.empty<uint, OrderSecurity>();
		/// <summary>
		/// Rebuilt from each settings value; send_order_async reads the flags of the selected
		/// favorite algo from it.
		/// </summary>
		ImmutableDictionary<AlgoKey, LadderFavoriteAlgoItem> _favorite_algo_map = ImmutableDictionary<AlgoKey, LadderFavoriteAlgoItem>.Empty;

		#endregion

		#region PublicInterface

		public IBus bus => _bus;

		public event Action on_tick;

		public event Action request_settings_dialog;

		public event Action settings_invalidated;

		public MDConsumerHandle md => _model.md;

		/// <summary>
		/// A slot is listed only when its min_piq has a value other than uint.MaxValue, which is
		/// skipped like a missing value.
		/// </summary>
		public IEnumerable<(double price, uint piq)> price_vs_piq =>
			from result in _slot_price_vs_orders.Values
			where result.min_piq.HasValue && result.min_piq.Value != uint.MaxValue
			select (result.price, result.min_piq.Value);

		public bool is_synthetic => _model.security.ContractCase == Security.ContractOneofCase.Synthetic;

		public String status_message => _status.Value;

		public Brush status_background => _status_brush.Value;

		public ICommand position_click_command { get; }

		public ICommand status_click_command => SparkCommands.ShowActivityLog.ICommand(_bus);

		/// <summary>
		/// Shows the activity message for this security for five seconds, then clears it only if no
		/// newer message replaced it; with message A at 0 s and B at 2 s, A's check at 5 s finds B
		/// and leaves it, and B is cleared at 7 s. Modify activities are ignored.
		/// </summary>
		public async void status_update(Activity a) {
			if (a.security == _model.security
				&& a.category != ActivityLogCategory.modify) {
				_status.set(a.message);
				_status_brush.set(a.category.fill);
				await Task.Delay(TimeSpan.FromSeconds(5));
				if (_status.Value == a.message) {
					_status.set("");
					_status_brush.set(_transparent_status_brush);
				}
			}
		}

		/// <summary>
		/// Backing event for the explicit interface event; the dispose chain built in the
		/// constructor invokes it with true.
		/// </summary>
		event Action<bool> _on_disposed_impl;
		event Action<bool> IWillLetYouKnowWhenIDispose.OnDisposed {
			add {
				_on_disposed_impl += value;
			}
			remove {
				_on_disposed_impl -= value;
			}
		}

		public SecurityImmutable security => _model.security;

		public LadderSettings current_settings { get; private set; }

		public double high => _high.Value;

		public double low => _low.Value;

		public double change => _change.Value;

		public double open => _open.Value;

		public double settlement => _settlement.Value;

		public double position => _position;

		public double day_position => _day_position;

		public double raw_day_position => _raw_day_position;

		public long volume => _volume.Value;

		public bool auto_clear {
			get => _auto_clear.Value;
			set => _auto_clear.set(value);
		}

		public CalculatorLogic size_calculator { get; } = new CalculatorLogic(0);

		public OrderPropertiesEditorVM order_properties_vm { get; }

		public ObservableCollection<LadderOrderVM> orders { get; }

		public IAsyncCommand cancel_command { get; }

		public ICommand send_order_command { get; }

		public ICommand show_book_command { get; }

		public ICommand show_ticket_command { get; }

		public ICommand settings_command { get; }

		public Brush bid_background => _bid_background.view;

		public Brush bid_foreground => _bid_foreground.view;

		public Brush ask_background => _ask_background.view;

		public Brush ask_foreground => _ask_foreground.view;

		public bool show_day => _show_day.view;

		public bool show_high => _show_high.view;

		public bool show_low => _show_low.view;

		public bool show_open => _show_open.view;

		public bool show_settle => _show_settle.view;

		public bool show_volume => _show_volume.view;

		public bool show_account => _show_account.view;

		public bool show_tif => _show_tif.view;

		public bool show_order_type => _show_order_type.view;

		public bool show_account_position => _show_account_position;

		public bool show_day_position => _show_day_position;

		public bool show_raw_day_position => _show_raw_day_position;

		public bool show_size_preset => _show_size_preset.view;

		public bool show_auto_clear => _show_auto_clear.view;

		public bool show_clear => _show_clear.view;

		public bool show_cancel_buys => _show_cancel_buys.view;

		public bool show_cancel_sells => _show_cancel_sells.view;

		public bool show_cancel_all => _show_cancel_all.view;

		public bool show_zoom => _show_zoom.view;

		public bool show_status_message => _show_status_message.view;

		/// <summary>
		/// The scroll position getter depends on the viewport through the maximum scroll, so the
		/// setter reads it before and after and raises its change if the result moved.
		/// </summary>
		public double left_panel_view_port_height {
			get {
				return _left_panel_view_port_height;
			}
			set {
				using (detect_property_changes(nameof(left_panel_scroll_position))) {
					_left_panel_view_port_height = value;
				}
			}
		}

		/// <summary>
		/// The pending target is applied once and then reset to NaN; with extent 1000 and viewport
		/// 400 the maximum is 600, so a target of 550 is applied while 700 waits until the extent
		/// grows. The value returned is clamped to the extent height, not to the maximum.
		/// </summary>
		public double left_panel_scroll_position {
			// In order to avoid race conditions, when the ladder gets recentered, it sets a target rather than
			// setting the value directly.
			// It is only allowed to process the target if there is a little bit extra room to scroll to.
			get {
				if(!double.IsNaN(_left_panel_scroll_position_target)
					&& _left_panel_scroll_position_target < _max_left_panel_scroll_position) {
					_left_panel_scroll_position = _left_panel_scroll_position_target;
					_left_panel_scroll_position_target = double.NaN;
				}
				return Math.Min(_left_panel_scroll_position, _left_panel_extent_height);
			}
			set => this.Set(ref _left_panel_scroll_position, value);
		}

		/// <summary>
		/// Like the viewport setter, re-checks the scroll position because a larger extent can let
		/// a pending target through.
		/// </summary>
		public double left_panel_extent_height {
			get {
				return _left_panel_extent_height;
			}
			set {
				using (detect_property_changes(nameof(left_panel_scroll_position))) {
					this.Set(ref _left_panel_extent_height, value);
				}
			}
		}

		public double left_panel_width {
			get => _left_panel_width.Value;
			set => _left_panel_width.set(value);
		}

		public double zoom_factor {
			get => _zoom_factor.Value;
			set => _zoom_factor.set(value);
		}

		/// <summary>
		/// Joins the enabled parts as "day / raw (account)", each formatted by fmt_position; a
		/// single enabled part appears alone and nothing enabled gives an empty string.
		/// </summary>
		public string position_display_text {
			get {
				string pos_text = null;
				if (show_day_position) {
					pos_text = SparkUtils.fmt_position(day_position);
				}
				if (show_raw_day_position) {
					var s = SparkUtils.fmt_position(raw_day_position);
					pos_text = (pos_text == null) ? s : $"{pos_text} / {s}";
				}
				if (show_account_position) {
					var s = SparkUtils.fmt_position(position);
					pos_text = (pos_text == null) ? SparkUtils.fmt_position(position) : $"{pos_text} ({s})";
				}
				return pos_text ?? "";
			}
		}

		public uint orders_column_width {
			get => _orders_column_width.Value;
			set => _orders_column_width.set(value);
		}

		public uint bid_column_width {
			get => _bid_column_width.Value;
			set => _bid_column_width.set(value);
		}

		public uint price_column_width {
			get => _price_column_width.Value;
			set => _price_column_width.set(value);
		}

		public uint ask_column_width {
			get => _ask_column_width.Value;
			set => _ask_column_width.set(value);
		}

		public uint last_column_width {
			get => _last_column_width.Value;
			set => _last_column_width.set(value);
		}

		public uint piq_column_width {
			get => _piq_column_width.Value;
			set => _piq_column_width.set(value);
		}

		public uint volume_column_width {
			get => _volume_column_width.Value;
			set => _volume_column_width.set(value);
		}

		/// <summary>
		/// These settings pass-throughs read current_settings at call time, so they follow the
		/// latest settings or mini order book update.
		/// </summary>
		public long alternate_order_size_from_settings => current_settings.alternate_order_size;

		public bool show_warn_on_cross_from_settings => current_settings.show_warn_on_cross;

		public bool enforce_max_clip_from_settings => current_settings.enforce_max_clip;

		public long max_clip_from_settings => current_settings.max_clip;

		#endregion

		#region Nonpublic

		internal LadderModel model => _model;

		internal IObservable<LadderSettings> settings { get; }

		/// <summary>
		/// get_last_trade advances _last_trade_time by ref and reports whether a newer trade
		/// arrived; header values are rewritten only when that happens or the misc timestamp moved.
		/// </summary>
		private void _update_header() {
			var any_new_trade = md.get_last_trade(
				ref _last_trade_time,
				out var price_size,
				out var ts,
				out var vol);
			if (_misc_time != _model.md.misc_timestamp || any_new_trade) {
				_high.set(md.session_high);
				_low.set(md.session_low);
				_open.set(md.open_price);
				_settlement.set(md.settlement_price);

				// With no trade price, change is measured from the mid tick of the best bid and
				// ask instead of the last trade, both relative to the settlement price.
				if (double.IsNaN(price_size.price)) {
					var ts2 = 0UL;
					_model.md.get_bbo(ref ts2, out var bid, out var ask);
					var mid = TickUtils.mid_tick(security.ContractSpec, bid.price, ask.price);
					_change.set(mid - md.settlement_price);
				} else {
					_change.set(price_size.price - md.settlement_price);
				}
				_volume.set(vol);
				// Remembering the misc timestamp makes the next tick skip the header unless market
				// data changed again.
				_misc_time = _model.md.misc_timestamp;
			}
		}

		/// <summary>
		/// Called by the work loop on the dispatcher; the header is refreshed before on_tick so its
		/// handlers see current values.
		/// </summary>
		private void _tick() {
			_update_header();
			on_tick?.Invoke();
		}

		/// <summary>
		/// Each account selection, with null mapped to an empty name, switches the stream to that
		/// security's position table and takes the first row whose Account equals the name, or null
		/// when none matches.
		/// </summary>
		private IDisposable _observe_order_properties() {
			if (order_properties_vm == null) {
				return Disposable.empty;
			}
			var positions = order_properties_vm.observe_account(true)
				.Select(account => account?.name ?? string.Empty)
				.SelectManyInSeries(account_name => _model.order_gateway.on_security_positions(security.Id)
					.Select(table => table.state.Values.FirstOrDefault(
						pos => pos.Item2.Account == account_name,
						tup => (PositionUnitImmutable?)tup.Item2,
						default(PositionUnitImmutable?))));
			// The editor itself is part of the returned disposable, so disposing the ladder
			// disposes it too.
			return Disposable.Create(
				settings.OnDispatcher().Subscribe(s => {
					_favorite_algo_map = s.favorite_algos.build_map();
					order_properties_vm.on_favorite_algos(_favorite_algo_map, s.favorite_algos.column_count);
				}),
				order_properties_vm,
				positions.OnDispatcher().Subscribe(_on_position));
		}

		/// <summary>
		/// A null position sets all three values to NaN; the | again runs every Set, and the
		/// display text is re-raised only when some position display is enabled.
		/// </summary>
		private void _on_position(PositionUnitImmutable? pos) {
			double total, day, raw_day;
			if (pos.HasValue) {
				total = SparkUtils.total_pos(pos.Value);
				day = SparkUtils.day_pos(pos.Value);
				raw_day = SparkUtils.raw_day_pos(pos.Value);
			} else {
				total = day = raw_day = double.NaN;
			}
			if (this.Set(ref _position, total, nameof(position))
				| this.Set(ref _day_position, day, nameof(day_position))
				| this.Set(ref _raw_day_position, raw_day, nameof(raw_day_position))) {
				if (show_day_position || show_account_position || show_raw_day_position) {
					RaisePropertyChanged(nameof(position_display_text));
				}
			}
		}

		/// <summary>
		/// Never negative: a viewport taller than the extent gives a maximum scroll of 0.
		/// </summary>
		private double _max_left_panel_scroll_position => Math.Max(0, _left_panel_extent_height - _left_panel_view_port_height);

		/// <summary>
		/// Asks, over the bus, for an order book filtered to this ladder's security.
		/// </summary>
		private void _show_book() {
			var data = OrderBookStartupData.Default;
			data.filters = new FilterStates {
					security_criteria = new SecurityCriteria(security),
				};
			_bus.post(SparkTags.ShowOrderBookTag, data);
		}

		/// <summary>
		/// Opens an order ticket on the Buy side with price 0.0 and size 0, built from the current
		/// editor state.
		/// </summary>
		private void _show_ticket() {
			if (order_properties_vm != null) {
				_bus.post(
					SparkTags.ShowOrderTicketTag,
					(order_properties_vm.create(Side.Buy),
						0.0, 0L));
			}
		}

		private bool _show_account_position = false;
		private bool _show_day_position = false;
		private bool _show_raw_day_position = false;
		private double _position;
		private double _day_position;
		private double _raw_day_position;

		private double _left_panel_extent_height = 0.0;
		private double _left_panel_view_port_height = 0.0;
		private double _left_panel_scroll_position = 0.0;
		private double _left_panel_scroll_position_target;

		private ulong _misc_time = 0;
		private ulong _last_trade_time = 0;
		private IEqualityComparer<double> _equality;
		/// <summary>
		/// Walks every ancestor and keeps the highest one whose UI price equals the order's under
		/// the tick comparer; a differently priced ancestor does not stop the walk, so with child
		/// at 100, parent at 101 and grandparent at 100 the grandparent is returned.
		/// </summary>
		internal OrderRecordImmutable get_root_at_price((OrderRecordImmutable, uint? user_id, AlgoData? algo, AlgoDefinitionMetadata?) op) {
			var result = op.Item1;
			var price = result.ui_price();
			foreach (var parent_order_record in lineage(result.ParentKey)) {
				if(_equality.Equals(price, parent_order_record.ui_price())) {
					result = parent_order_record;
				}
			}
			return result;
		}

		/// <summary>
		/// Yields the order for key, then its parent and so on, stopping at key 0 or at the first
		/// key missing from _cache.
		/// </summary>
		internal IEnumerable<OrderRecordImmutable> lineage(uint key) {
			while(key != 0 && _cache.TryGetValue(key, out var op)) {
				yield return op.order;
				key = op.order.ParentKey;
			}
		}

		private Dictionary<double, LadderOrderVM> _slot_price_vs_orders;

		/// <summary>
		/// Each working order sits in the slot of its price; a slot left without orders goes away.
		/// </summary>
		private void _on_orders_update(TableUpdate<OrderSecurity, uint> update) {
			// The cache is replaced first so lineage lookups made while slots update see the new
			// table.
			_cache = update.state;
			// Removed rows and the old versions of changed rows leave their slots before new
			// versions are placed, so an order whose price changed moves from its old slot to its
			// new one.
			foreach (var o in update.removed.Concat(update.changes.Select(c => c.Old))) {
				// Slots are found by linear search over every slot's keys, since the old row's
				// price may no longer match its slot.
				var slot = _slot_price_vs_orders.Values.FirstOrDefault(vm => vm.order_keys.Contains(o.order.Key));
				if (slot == null) continue;
				slot.remove_order(o.order.Key);
				if (slot.order_keys.Count == 0) {
					_slot_price_vs_orders.Remove(slot.real_price);
					orders.Remove(slot);
					slot.Dispose();
				} else slot.update();
			}
			foreach (var o in update.added.Concat(update.changed)) {
				var op = (o.order, o.piq, o.algo, (AlgoDefinitionMetadata?)null);
				var price = o.order.ui_price();
				// Orders with no UI price get no slot.
				if (double.IsNaN(price)) continue;
				if (_slot_price_vs_orders.TryGetValue(price, out var slot)) slot.add_order(op);
				else orders.Add(_slot_price_vs_orders[price] = slot = new LadderOrderVM(op, price, this, _bus, settings.Select(s => s.badge_style)));
				slot.update();
			}
		}

		/// <summary>Raises PropertyChanged for name when the block changed its value.</summary>
		private IDisposable detect_property_changes(string name) {
			var property = GetType().GetProperty(name);
			var before = property.GetValue(this);
			return Disposable.Create(() => { if (!Equals(before, property.GetValue(this))) RaisePropertyChanged(name); });
		}
		private Property<string> _status;
		private Property<Brush> _status_brush;

		/// <summary>
		/// Takes current settings with window specifics from the live widths and zoom, adds
		/// auto-clear and scroll position, and, when an editor exists, its time in force, account
		/// and algo as defaults.
		/// </summary>
		public LadderSettings get_save_state() {
			var result = current_settings.with_window_specifics(new LadderSettings.WindowSpecifics(
				left_panel_width,
				orders_column_width,
				bid_column_width, price_column_width, ask_column_width,
				last_column_width, volume_column_width,
				zoom_factor,
				piq_column_width));
			result.auto_clear = auto_clear;
			result.left_panel_scroll_position = left_panel_scroll_position;

			if (order_properties_vm != null) {
				result.default_time_in_force = order_properties_vm.selected_time_in_force;
				if (order_properties_vm.selected_account.HasValue) {
					result.default_account = order_properties_vm.selected_account.Value.id;
				}
				if (order_properties_vm.selected_algo_definition != null) {
					result.default_algo = AlgoID.from_algo_key(order_properties_vm.selected_algo_definition.key);
				}
			}

			return result;
		}

		/// <summary>
		/// Space, read from keyboard state rather than e, asks every listening ladder over the bus
		/// to recenter; with Ctrl held, the first algo whose key matches e is selected and the
		/// event marked handled.
		/// </summary>
		public void key_down(KeyEventArgs e) {
			if (order_properties_vm == null) {
				return;
			}
			if (KeyboardExtensions.IsDown(Key.Space)) {
				_bus?.post(SparkTags.RequestRecenterLadder, null);
			}

			if (!KeyboardExtensions.IsCtrlDown()) {
				return;
			}

			var first_matching_algo = order_properties_vm.algo_definitions.FirstOrDefault(o => o.algo_root.key_match(e));
			if (first_matching_algo != null) {
				order_properties_vm.selected_algo_definition = first_matching_algo;
				e.Handled = true;
			}
		}

		/// <summary>
		/// Stores the closed mini order book's grid layout in current_settings and raises
		/// settings_invalidated; the next value from the settings stream replaces current_settings
		/// again.
		/// </summary>
		public void on_mini_orderbook_closed(OrderBookStartupData ob_state) {
			current_settings = MiscUtils.clone_proto(current_settings);
			current_settings.mini_ob = new LadderMiniOrderBookSettings(ob_state.orderbook_grid.general);
			settings_invalidated?.Invoke();
		}

		public void recenter_all_ladders() {
			_bus?.post(SparkTags.RequestRecenterLadder, null);
		}

		/// <summary>
		/// Middle clicks are ignored; a right click uses the alternate size from settings, which
		/// must be positive, and a left click uses the calculator, which flashes an error when
		/// empty or zero. Price must be finite, a side given and neither view model in error; with
		/// max clip 10 enforced, a calculator value of 25 sends 10.
		/// </summary>
		public Task send_order_async((double price, Side? side, MouseButton button) args) {
			if (order_properties_vm != null && args.button != MouseButton.Middle) {
				var is_alternate_order = args.button == MouseButton.Right;
				if (!DoubleHelper.IsNaNOrInfinity(args.price) && args.side.HasValue && !HasErrors && !order_properties_vm.HasErrors) {
					if (!is_alternate_order || current_settings.alternate_order_size > 0) {
						if (!is_alternate_order) {
							if (!size_calculator.value.HasValue || size_calculator.value.Value == 0) {
								size_calculator.flash_error();
								return Task.CompletedTask;
							}
						}
						// An invalid algo selection flashes the editor and sends nothing.
						if (!order_properties_vm.selected_algo_definition.is_valid) {
							order_properties_vm.flash_error();
							return Task.CompletedTask;
						}

						var size = is_alternate_order ? current_settings.alternate_order_size : Math.Abs(size_calculator.value ?? 0);
						if (enforce_max_clip_from_settings && size > max_clip_from_settings) {
							size = max_clip_from_settings;
						}
						return send_order_async(args.side.Value, size, args.price);
					}
				}
			}
			return Task.CompletedTask;
		}

		/// <summary>
		/// After the gateway accepts the send, auto-clear empties the calculator; a non-sticky
		/// favorite algo reverts the selection to the previous one or else to the security's
		/// default algo, and AutoRevert reloads the favorite's committed parameters.
		/// </summary>
		public async Task send_order_async(Side side, long size, double price) {
			var d = order_properties_vm.create(side);
			await _model.order_gateway.send_order(security, d, price, size);
			if (auto_clear) {
				size_calculator.value = 0;
			}
			var algo_def = order_properties_vm.selected_favorite_algo_definition;
			if (algo_def != null && _favorite_algo_map.TryGetValue(algo_def.key, out var fav)) {
				if ((fav.flags & LadderFavoriteAlgoFlags.Sticky) != LadderFavoriteAlgoFlags.Sticky && !order_properties_vm.try_pop_selected_algo_definition()) {
					var default_algo_key = _model.order_gateway.factory.default_algo_key(security);
					if (order_properties_vm.try_get_algo_definition(default_algo_key, out var algo_definition)) {
						order_properties_vm.selected_algo_definition = algo_definition;
					}
				}
				if((fav.flags & LadderFavoriteAlgoFlags.AutoRevert) == LadderFavoriteAlgoFlags.AutoRevert) {
					algo_def.load_committed();
				}
			}
		}


		#endregion
	}
}
