/*
 * A WPF control that draws a trading price ladder, one row per price tick, inside a ScrollViewer.
 * It shows bid and ask sizes, prices, last trade, a PIQ column, market-break lines, session
 * low/high lines and a session-range fill, with an orders overlay stacked in the same grid cell. A
 * LadderVM taken from DataContext feeds it: _connect_vm subscribes to the view model's settings
 * stream and its on_tick event. _settings_updated rebuilds the columns and visuals. Each _tick
 * pulls last trade and depth, refreshes MarketBreakLines, then either rebuilds the whole price
 * list or redraws only the dirty parts. Mouse input is mapped to a row, a column and a price and
 * sent through Command, while LadderTactileAdorner draws hover, drag and busy outlines.
 * OnApplyTemplate must supply _scrollViewer, and settings must arrive before most rendering can
 * happen.
 */
using System.ComponentModel.Composition;
using System.Linq;
using pelvario.co2;
using pelvario.ui;
using pelvario.ui.extensions;
using pelvario.ui.spark;
using pelvario.ui.utility.text;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using System.Threading.Tasks;
using pelvario.ui.spark.algo;
using System.Windows.Controls.Primitives;
using pelvario.ui.controls;
using System.Reactive.Disposables;
using briribex;
using briribex.api;
using briribex.api.core;
using briribex.collections;
using briribex.md;
using briribex.utils;
using pelvario.utils;

namespace pelvario.spark
{
	/// <summary>
	/// Methods share the rendering state below. _price_list maps a row index to a price in
	/// descending order, so row 0 is the highest price. Columns hold pixel spans, and _settings is
	/// the current save state. Most methods assume _settings and _scrollViewer are already set and
	/// return early or are never reached otherwise.
	/// </summary>
	class LadderGridHost : Control
	{
        /// <summary>
        /// Read-only view of a column: its horizontal pixel span within the ladder and the settings
        /// object it draws from.
        /// </summary>
        internal interface IColumn
        {
            double x_left { get; }
            double x_right { get; }
            LadderColumnSettings settings { get; }
        }
        /// <summary>
        /// None is the type of Column.Empty and is what hover reporting produces when no column is
        /// under the mouse. The other values identify the fixed columns built by _set_columns.
        /// </summary>
        public enum ColumnType
        {
            Order,
            Bid,
            Price,
            Ask,
            Last,
            Volume,
            None,
            PIQ
        }

        /// <summary>
        /// Both bounds are odd, matching the odd counts produced by _refresh_price_range.
        /// _row_count starts at the minimum and is capped at the maximum there.
        /// </summary>
        const int _min_row_count = 501; //rows
        const int _max_row_count = 2001; //rows
        /// <summary>
        /// Throttle for _refresh_price_range: it recomputes the row count at most once per five
        /// seconds, however many ticks find the book outside the price list.
        /// </summary>
        readonly static TimeSpan _price_out_of_range_render_interval = TimeSpan.FromSeconds(5);

        /// <summary>
        /// Container for every drawing visual. _settings_updated clears it and re-adds children in
        /// z-order: grid first, then column visuals, then break and session lines on top.
        /// </summary>
        readonly VisualHost _visualHost = new VisualHost();
        readonly DrawingVisual _mid_mkt_break_vis = new DrawingVisual();
        readonly DrawingVisual _bid_mkt_break_vis = new DrawingVisual();
        readonly DrawingVisual _ask_mkt_break_vis = new DrawingVisual();
        readonly DrawingVisual _session_low_vis = new DrawingVisual();
        readonly DrawingVisual _session_high_vis = new DrawingVisual();
        readonly DrawingVisual _session_range_vis = new DrawingVisual();
        /// <summary>
        /// Grid background (row and column lines), redrawn by _render_grid_background whenever row
        /// count, row height or column widths change.
        /// </summary>
        readonly DrawingVisual _gridvis = new DrawingVisual();
        /// <summary>
        /// One visual plus glyph context per rendered column. The visuals live for the control's
        /// lifetime, while the glyph contexts are replaced on every settings update.
        /// </summary>
        readonly VisualGlyphTuple _bid_vis_tup = new VisualGlyphTuple();
        readonly VisualGlyphTuple _ask_vis_tup = new VisualGlyphTuple();
        readonly VisualGlyphTuple _price_vis_tup= new VisualGlyphTuple();
        readonly VisualGlyphTuple _last_vis_tup = new VisualGlyphTuple();
        readonly VisualGlyphTuple _volume_vis_tup = new VisualGlyphTuple();
        readonly VisualGlyphTuple _piq_vis_tup = new VisualGlyphTuple();
        /// <summary>
        /// Overlay for the Order column. It receives the price list, comparer, row height and
        /// column settings through update_settings so it can place orders on the same rows.
        /// </summary>
        readonly LadderOrdersHost _ordershost;
        IDisposable _settings_sub;
        IDisposable _tick_sub;
        ScrollViewer _scrollViewer;
        LadderSettings _settings;
        LadderVM _vm;
        LadderTactileAdorner _tactile_adorner;
        /// <summary>
        /// Passed by reference to both get_last_trade and get_depth on each tick. It is reset to 0
        /// in _connect_vm when a view model is attached.
        /// </summary>
        ulong _prices_updated;
        /// <summary>
        /// Ten-level depth arrays filled by reference in get_depth. _get_top_price treats index 0
        /// as the top of book.
        /// </summary>
        NativePriceSize[] _bids = new NativePriceSize[10];
        NativePriceSize[] _asks = new NativePriceSize[10];
        /// <summary>
        /// Columns in left-to-right order, rebuilt by _set_columns. The array stays empty until
        /// settings arrive, so width callbacks before then find no column and do nothing.
        /// </summary>
        Column[] columns { get; set; } = new Column[0];
        /// <summary>
        /// Forces a full price-list rebuild on the next _tick. It is set on connect, in
        /// _clear_visuals, and by settings when the price column is shown, and cleared at the end
        /// of _tick.
        /// </summary>
        bool _price_dirty;
        bool _piq_dirty;
        /// <summary>
        /// Row-to-price table of length _row_count, highest price first. After _clear_visuals every
        /// entry is NaN, so size lookups find nothing.
        /// </summary>
        double[] _price_list;
        /// <summary>
        /// Treats two prices as equal when they are tick-equal for the current security; otherwise
        /// it sorts descending, matching the order of _price_list.
        /// </summary>
        IComparer<double> _price_comparer;
        int _row_count = _min_row_count;
        /// <summary>
        /// Origin price from the previous tick. _tick compares against it before overwriting it,
        /// and it anchors recentering and column re-renders.
        /// </summary>
        double _last_origin_price;
        MarketBreakLines _mkt_break_lines;
        NativePriceSize _last_trade = new NativePriceSize();
        Func<NativePriceSize, string> _fmt_size = MDDisplayHelper.get_formatter_nps(MarketSizeDisplay.get_default());
        string _direction_arrow = String.Empty;
        /// <summary>
        /// MinValue guarantees the first call to _refresh_price_range passes the five-second
        /// throttle.
        /// </summary>
        DateTime _last_price_range_calc_time = DateTime.MinValue;
        /// <summary>
        /// Handle whose disposal closes the open parameterized-order popup. It is cleared to null
        /// on every close path, so only one such popup is tracked at a time.
        /// </summary>
        IDisposable _parameterized_order_popup;
		/// <summary>
		/// Set in _set_columns. Session lines use its x_left and the session range fill copies its
		/// visual offset, so both stay aligned with the price column.
		/// </summary>
		Column _price_column;
        /// <summary>
        /// Raised when the columns are changed by changing their visbility.
        /// </summary>
        public event Action visible_columns_changed;
        /// <summary>
        /// The minimum width (in pixels) of a column.
        /// </summary>
        public static double ColumnMinWidth { get { return 6; } }
        /// <summary>
        /// Visible column types.
        /// </summary>
        public IEnumerable<ColumnType> visible_column_types { get { return columns.Where(c => c.settings.show).Select(c => c.column_type); } }

        /// <summary>
        /// Security associated with ladder.
        /// </summary>
        public SecurityImmutable security { get { return _vm == null ? SecurityDataHelper.Defaults.SecurityImmutable : _vm.security; } }
        /// <summary>
        /// Forces the ladder to recenter on the current market.
        /// </summary>
        public ICommand RecenterCommand { get; }

        /// <summary>
        /// Width of Orders column in pixels, user selectable.
        /// </summary>
        public uint orders_column_width
        {
            get { return (uint)GetValue(orders_column_widthProperty); }
            set { SetValue(orders_column_widthProperty, value); }
        }
        public static readonly DependencyProperty orders_column_widthProperty =
            DependencyProperty.Register("orders_column_width", typeof(uint), typeof(LadderGridHost),
                new PropertyMetadata(112u, orders_column_width_callback));
        /// <summary>
        /// Shifts the Order column by the signed change in width. Converting the new value to
        /// double before subtracting keeps a shrink negative: 112 to 100 gives -12 rather than
        /// wrapping around as unsigned arithmetic would.
        /// </summary>
        static void orders_column_width_callback(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            LadderGridHost o = source as LadderGridHost;
            double adjustment = (double)(uint)e.NewValue - (uint)e.OldValue;
            o._adjust_column_width(o.columns.FirstOrDefault(c => c.column_type == ColumnType.Order), adjustment);

        }
        /// <summary>
        /// Width of Bid column in pixels, user selectable.
        /// </summary>
        public uint bid_column_width
        {
            get { return (uint)GetValue(bid_column_widthProperty); }
            set { SetValue(bid_column_widthProperty, value); }
        }
        public static readonly DependencyProperty bid_column_widthProperty =
            DependencyProperty.Register("bid_column_width", typeof(uint), typeof(LadderGridHost),
                new PropertyMetadata(50u, bid_column_width_callback));
        /// <summary>
        /// Same pattern as the orders width: the signed pixel difference is applied to the Bid
        /// column and to every column right of it.
        /// </summary>
        static void bid_column_width_callback(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            LadderGridHost o = source as LadderGridHost;
            double adjustment = (double)(uint)e.NewValue - (uint)e.OldValue;
            o._adjust_column_width(o.columns.FirstOrDefault(c => c.column_type == ColumnType.Bid), adjustment);
        }
        /// <summary>
        /// Width of Price column in pixels, user selectable.
        /// </summary>
        public uint price_column_width
        {
            get { return (uint)GetValue(price_column_widthProperty); }
            set { SetValue(price_column_widthProperty, value); }
        }
        public static readonly DependencyProperty price_column_widthProperty =
            DependencyProperty.Register("price_column_width", typeof(uint), typeof(LadderGridHost),
                new PropertyMetadata(50u, price_column_width_callback));
        /// <summary>
        /// Applies the signed width change to the Price column; the session lines are redrawn
        /// because they follow its position.
        /// </summary>
        static void price_column_width_callback(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            LadderGridHost o = source as LadderGridHost;
            double adjustment = (double)(uint)e.NewValue - (uint)e.OldValue;
            o._adjust_column_width(o.columns.FirstOrDefault(c => c.column_type == ColumnType.Price), adjustment);
        }
        /// <summary>
        /// Width of Ask column in pixels, user selectable.
        /// </summary>
        public uint ask_column_width
        {
            get { return (uint)GetValue(ask_column_widthProperty); }
            set { SetValue(ask_column_widthProperty, value); }
        }
        public static readonly DependencyProperty ask_column_widthProperty =
            DependencyProperty.Register("ask_column_width", typeof(uint), typeof(LadderGridHost),
                new PropertyMetadata(50u, ask_column_width_callback));
        /// <summary>
        /// Applies the signed width change to the Ask column and shifts the columns after it.
        /// </summary>
        static void ask_column_width_callback(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            LadderGridHost o = source as LadderGridHost;
            double adjustment = (double)(uint)e.NewValue - (uint)e.OldValue;
            o._adjust_column_width(o.columns.FirstOrDefault(c => c.column_type == ColumnType.Ask), adjustment);
        }
        /// <summary>
        /// Width of Volume column in pixels, user selectable; binds two way with <see cref="LadderSettings"/>, intro data context.
        /// </summary>
        public uint VolumeColumnWidth
        {
            get { return (uint)GetValue(VolumeColumnWidthProperty); }
            set { SetValue(VolumeColumnWidthProperty, value); }
        }
        /// <summary>
        /// Created through WPFHelper with BindsTwoWayByDefault, so a binding writes the user's
        /// width back. The callback gets the control plus old and new values and shifts the Volume
        /// column by their difference.
        /// </summary>
        public static readonly DependencyProperty VolumeColumnWidthProperty =
            WPFHelper.create_dp<uint, LadderGridHost>("VolumeColumnWidth", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (o, oldval, newval) =>
             {
                 double adjustment = (double)newval - oldval;
                 o._adjust_column_width(o.columns.FirstOrDefault(c => c.column_type == ColumnType.Volume), adjustment);
             }, 50u);
        /// <summary>
        /// Width of Last column in pixels, user selectable; binds two way with <see cref="LadderSettings"/>, intro data context.
        /// </summary>
        public uint LastColumnWidth
        {
            get { return (uint)GetValue(LastColumnWidthProperty); }
            set { SetValue(LastColumnWidthProperty, value); }
        }
        /// <summary>
        /// Same two-way pattern as the volume width, applied to the Last column.
        /// </summary>
        public static readonly DependencyProperty LastColumnWidthProperty =
            WPFHelper.create_dp<uint, LadderGridHost>("LastColumnWidth", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (o, oldval, newval) =>
            {
                double adjustment = (double)newval - oldval;
                o._adjust_column_width(o.columns.FirstOrDefault(c => c.column_type == ColumnType.Last), adjustment);
            }, 50u);

        /// <summary>
        /// Width of PIQ column in pixels, user selectable.
        /// </summary>
        public uint PIQColumnWidth
        {
            get { return (uint)GetValue(PIQColumnWidthProperty); }
            set { SetValue(PIQColumnWidthProperty, value); }
        }
        /// <summary>
        /// Same two-way pattern, applied to the PIQ column.
        /// </summary>
        public static readonly DependencyProperty PIQColumnWidthProperty =
            WPFHelper.create_dp<uint, LadderGridHost>("PIQColumnWidth", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (o, oldval, newval) =>
            {
                double adjustment = (double)newval - oldval;
                o._adjust_column_width(o.columns.FirstOrDefault(c => c.column_type == ColumnType.PIQ), adjustment);
            }, 50u);

        /// <summary>
        /// Returns true if the user is allowed to send orders, as opposed to order properties.
        /// </summary>
        public bool CanUserSendOrders
        {
            get { return (bool)GetValue(CanUserSendOrdersProperty); }
            set { SetValue(CanUserSendOrdersProperty, value); }
        }
        /// <summary>
        /// The change callback forwards the new value to CanUserSendOrdersChanged, which feeds
        /// _subscribe_can_send_orders and, through it, the tactile adorner's cursor and hover
        /// drawing.
        /// </summary>
        public static readonly DependencyProperty CanUserSendOrdersProperty =
            DependencyProperty.Register("CanUserSendOrders", typeof(bool), typeof(LadderGridHost),
                new PropertyMetadata(true, (d, e) => ((LadderGridHost)d).OnCanUserSendOrdersChanged(e)));
        /// <summary>
        /// Event raised when <see cref="CanUserSendOrders"/> property changes.
        /// </summary>
        event Action<bool> CanUserSendOrdersChanged;
        void OnCanUserSendOrdersChanged(DependencyPropertyChangedEventArgs e)
        {
            CanUserSendOrdersChanged?.Invoke((bool)e.NewValue);
        }
        /// <summary>
        /// Command to execute when the bid or ask was clicked.
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(LadderGridHost),
                new PropertyMetadata(null));
        /// <summary>
        /// Observable collection of Orders.
        /// </summary>
        public ObservableCollection<LadderOrderVM> Orders
        {
            get { return (ObservableCollection<LadderOrderVM>)GetValue(OrdersProperty); }
            set { SetValue(OrdersProperty, value); }
        }
        public static readonly DependencyProperty OrdersProperty =
            DependencyProperty.Register("Orders", typeof(ObservableCollection<LadderOrderVM>), typeof(LadderGridHost),
                new PropertyMetadata(null, orders_changed));
        /// <summary>
        /// Registers orders_collection_changed as the handler for the bound collection. One action
        /// clears the orders host; the other replays a collection as a single Add, so existing
        /// items are hooked exactly like items added later.
        /// </summary>
        private static void orders_changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var lgh = d as LadderGridHost;
            WPFHelper.manage_collection_change(e, lgh.orders_collection_changed,
                                                   src => { lgh._ordershost.clear_orders(); },
                                                   src => { lgh.orders_collection_changed(lgh, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, src as IList)); });
        }
        /// <summary>
        /// Add and Remove keep the orders host, each order's piq_changed subscription and the PIQ
        /// dirty flag in step. The PIQ column is only marked here and redrawn on the next _tick.
        /// </summary>
        private void orders_collection_changed(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (LadderOrderVM lov in e.NewItems)
                    {
                        _ordershost.add_order(lov);
                        lov.piq_changed += _set_piq_dirty;
                        _set_piq_dirty();
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (LadderOrderVM lov in e.OldItems)
                    {
                        _ordershost.remove_order(lov);
                        lov.piq_changed -= _set_piq_dirty;
                        _set_piq_dirty();
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    _ordershost.clear_orders();
                    break;
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Replace:
                    throw new NotImplementedException();
                default:
                    break;
            }
        }
        /// <summary>
        /// Only raises a flag, so any number of order or PIQ changes between ticks cost a single
        /// _refresh_piq.
        /// </summary>
        private void _set_piq_dirty()
        {
            _piq_dirty = true;
        }
        /// <summary>
        /// Visible LadderColumns.
        /// </summary>
        IEnumerable<Column> _visible_columns { get { return columns.Where(c => c.settings.show); } }

        /// <summary>
        /// The template is a bare, non-focusable ScrollViewer whose content is supplied in
        /// OnApplyTemplate. Loaded, DataContextChanged and IsVisibleChanged all lead to _connect_vm
        /// or rendering, and each of those tolerates being called again.
        /// </summary>
        public LadderGridHost()
		{
			AllowDrop = true;
			UseLayoutRounding = true;
            _mkt_break_lines = new MarketBreakLines(this);
            _ordershost = new LadderOrdersHost(this) { HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Stretch };
            var fef = new FrameworkElementFactory(typeof(ScrollViewer));
            fef.SetValue(UIElement.FocusableProperty, false);
            Template = new ControlTemplate { VisualTree = fef };

			// Settings may already have arrived before Loaded, for example when the control is
			// reloaded. In that case the grid and adorner are rebuilt here; _scroll_to_center
			// returns by itself when settings or the scroll viewer are missing.
			Loaded += (_, __) => {
                if (_settings != null)
                {
                    _render_grid_background();
                    _init_tactile_adorner();
                }
                _scroll_to_center();
			};
			RecenterCommand = new DelegateCommand(_scroll_to_center);
            // Both handlers call _connect_vm, which first disposes the previous subscriptions, so
            // repeated events never double-subscribe to ticks or settings.
            DataContextChanged += (s, e) => _connect_vm();
			IsVisibleChanged += (s, e) => _connect_vm();
			// Unloading stops settings and tick delivery; a later visibility or data-context
			// change reconnects through _connect_vm.
			Unloaded += (s, e) =>
			{
				Disposable.dispose(ref _settings_sub);
				Disposable.dispose(ref _tick_sub);
			};
            // Escape closes the orders host's popup. It is handled on KeyUp, and OnMouseDown gives
            // the control focus so the key reaches it.
            KeyUp += (s, e) =>
            {
                if (e.Key == Key.Escape)
                {
                    _ordershost.close_open_popup();
                }
            };
        }
        /// <summary>
        /// Forwards to the adorner when one exists, so it is a no-op before settings and a scroll
        /// viewer are available.
        /// </summary>
        public void drag_out_of_bounds()
        {
            _tactile_adorner?.drag_out_of_bounds();
        }
        /// <summary>
        /// Scrolls to a price provided it is within range.
        /// </summary>
        /// <param name="price"></param>
        public void scroll_to_price(double price)
        {
            // Needs a scroll viewer and a price list, because the row is measured in ticks from
            // the top row's price.
            if (_scrollViewer == null || _price_list.is_null_or_empty())
                return;
            var row_index = TickUtils.tickdiff(security.ContractSpec, _price_list[0], price);
            if (row_index != null)
            {
                var row = row_index.Value;
                // Despite its name, middle_row is the number of rows that fit in the viewport, and
                // middle_index is the row just past the viewport's bottom edge.
                var middle_row = (int)(_scrollViewer.ActualHeight / _settings.row_height);
                var middle_index = middle_row + (int)(_scrollViewer.VerticalOffset / _settings.row_height);
                // Scrolls only when the target row is off screen. With a 400 px viewport, 20 px
                // rows and offset 1000, rows 50 to 70 count as visible: row 75 or row 45 scrolls,
                // row 60 does not.
                if ((row > middle_index && row < _row_count) || (row < middle_index - middle_row && row >= 0))
                    _scroll_to_row(row);
            }
        }
        /// <summary>
        /// Observable, an event stream of column types beneath the mouse.
        /// </summary>
        /// <returns></returns>
        public IObservable<ColumnType> subscribe_hover_column()
		{
			// Each subscriber immediately gets the column under the current mouse position, then
			// one value per preview mouse move. Disposing the subscription unhooks the handler.
			return Observable.Create<ColumnType>(o =>
			{
				Action<Point> update_point = pt => { o.OnNext(_column_for_point(pt).If(c => c != null, c =>c.column_type , _ => ColumnType.None)); };
				update_point(Mouse.GetPosition(this));
				return this.SubscribePreviewMouseMove((s, e) => { update_point(e.GetPosition(this)); });
			});
		}
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
            // The template always contains a ScrollViewer, so First finds it. Many methods rely on
            // _scrollViewer being set from here on.
            _scrollViewer = this.descendants_of_type<ScrollViewer>().First();
			// The visual host and orders host share one grid cell, so orders draw over the ladder
			// and both scroll together.
			var grid = new Grid { Children = { _visualHost, _ordershost } };
			_scrollViewer.Content = grid;
			// The data context may have been set before the template existed; reconnecting here
			// lets settings rendering reach the now-available scroll viewer.
			_connect_vm();
		}
		protected async override void OnMouseDown(MouseButtonEventArgs e)
		{
			// Clicks are ignored until settings arrive, because row and column mapping depends on
			// row height and column spans.
			if (_settings == null || e.Handled)
				return;
            // Clearing focus and then focusing the control moves keyboard focus here, which is
            // what lets Escape reach the KeyUp handler.
            Keyboard.ClearFocus();
            Focus();
            var point = e.GetPosition(this);
			var column = _column_for_point(point);
			var price = price_for_point(point);
			Side? side = null;
			// Side.Buy is used for the bid column and Side.Sell for the ask column; any other column
			// leaves side null.
			if (column.column_type == ColumnType.Bid)
				side = Side.Buy;
			if (column.column_type == ColumnType.Ask)
				side = Side.Sell;
			// A middle click on bid or ask opens the parameterized-order popup. On the price
			// column it opens the MBO popup with Shift or Alt held, and recenters otherwise. A
			// middle click anywhere else falls through to Command.
			if (e.ChangedButton == MouseButton.Middle)
			{
				if (side != null)
				{
					_send_parameterized_order(point, side.Value);
					return;
				}
				else if (column.column_type == ColumnType.Price)
				{
                    if(Keyboard.IsKeyDown(Key.LeftShift) ||
                        Keyboard.IsKeyDown(Key.RightShift) ||
                        Keyboard.IsKeyDown(Key.LeftAlt) ||
                        Keyboard.IsKeyDown(Key.RightAlt))
                    {
                        show_mbo_popup(point).ignore();
                    }
                    else
                    {
                        _scroll_to_center();
                    }
					return;
				}
			}
            else if (_vm != null)
            {
                // The right button uses the alternate size from settings. Other buttons use the
                // quantity box, where a missing value counts as 0.
                var size = e.ChangedButton == MouseButton.Right ? _vm.alternate_order_size_from_settings : _vm.size_calculator.value.GetValueOrDefault();
                // When max clip is enforced, a larger size is reduced to the clip. Only a left
                // click also writes the clip back into the quantity box.
                if (_vm.enforce_max_clip_from_settings && size > _vm.max_clip_from_settings)
                {
                    size = _vm.max_clip_from_settings;
                    if (e.ChangedButton == MouseButton.Left) //only do this on single left-click not right-click, the latter implies alternate size
                        _vm.size_calculator.value = _vm.max_clip_from_settings;
                }
				// The cross check only runs for a positive size. Clicking buy at 100.25 when the
				// best ask is 100.25 prompts, as does selling at or below the best bid; a NaN top
				// of book never prompts.
				if(_vm.show_warn_on_cross_from_settings && size > 0)
				{
					if((side == Side.Buy && price >= _get_top_price(_asks)) || (side == Side.Sell && price <= _get_top_price(_bids)))
					{
						if(!BRIRIBEXMessageBox.Confirm($"Are you sure you want to CROSS the market to {side.ToString().ToUpper()} {size} @ {TickUtils.format(TickUtils.spec_or_default(security), price)} ?",
							"Cross Market Alert", MessageBoxImage.Exclamation))
							return;
					}
				}
            }
            // Command receives one tuple of price, side (null off the bid and ask columns) and the
            // button.
            var arg = (price, side, e.ChangedButton);
			var command = this.Command;
			if (command != null && command.CanExecute(arg))
            {
                if (side != null)
                {
                    // While the order is being sent, the clicked bid or ask cell is drawn as busy.
                    // The using block drops that highlight when the awaited command finishes or
                    // throws.
                    using (_tactile_adorner.show_busy(_row_for_point(point), side.Value == Side.Buy ? ColumnType.Bid : ColumnType.Ask))
                    { await command.ExecuteAsync(arg); }
                   
                }
                else
                {
                    command.Execute(arg);
                }
            }
		}
		/// <summary>
		/// Opens a popup with the algo parameter view and Send/Cancel buttons at the click point.
		/// Any earlier popup is closed first, and nothing opens when the quantity is missing or
		/// zero or the selected algo cannot expand.
		/// </summary>
		private void _send_parameterized_order(Point point, Side side)
		{
            _parameterized_order_popup?.Dispose();
            _parameterized_order_popup = null;
            if (side == Side.Undefined)
				throw new ArgumentException("Side is undefined.", "side");
			var sz = _vm.size_calculator.value;
			if (sz == null || sz == 0 || _vm.order_properties_vm?.selected_algo_definition?.algo_root?.can_expand != true)
				return;
			var size = sz.Value;
			// The price is fixed from the clicked row when the popup opens, and the button label
			// shows it with the side and size.
			var price = _price_for_row(_row_for_point(point));
			var grid = new Grid { DataContext = _vm };
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var cancel = new DelegateCommand(() => { _parameterized_order_popup?.Dispose(); _parameterized_order_popup = null; });
            // Sends only if the quantity box still holds the size captured when the popup opened.
            // If it changed, the click is logged and dropped, so the order always matches the
            // label the user saw.
            var create = new DelegateCommand(() =>
            {
                if (_vm.size_calculator.value == size)
                    _vm.send_order_async(side, size, price).ignore();
                else
                    Log.Ui.Warn($"Parameterized algo popup '{side}' order was deliberately ignored by the ui: the 'quantity' box value changed during the lifetime of the popup (was {size} when the popup was first opened; currently is {_vm.size_calculator.value}).");
                _parameterized_order_popup?.Dispose();
                _parameterized_order_popup = null;
            });
            // The Send button takes its background and foreground from the bid or ask column
            // settings for the chosen side.
            var settings = side == Side.Buy ? _settings.bid_column : _settings.ask_column;
			grid.Children.Add(new AlgoParamsView { DataContext = _vm });
			var button_row = new DialogSkirt
			{
                RightItems =
                    new[]
                    {
                        new Button
                        {
                            Background = settings.background.rgb_brush(),
                            Command = create,
                            Content = $"{side} {size} @ {TickUtils.format(TickUtils.spec_or_default(security), price)}",
                            Foreground = settings.foreground.rgb_brush(),
                            Margin = new Thickness(4, 0, 4, 0),
                            Padding = new Thickness(8, 0, 8, 0),
                            Height = 22,
                        },
                        new Button
                        {
                            Content = "Cancel",
                            Command = cancel,
                            Margin = new Thickness(8, 0, 8, 0),
                            Height = 22
                        }
                    }
			};
			Grid.SetRow(button_row, 1);
			grid.Children.Add(button_row);
			var border = new Border
			{
				Background = BRIRIBEXColors.common_background_brush,
				BorderBrush = Brushes.DarkGray,
				BorderThickness = new Thickness(1),
				Child = grid
			};
            var popup = new Popup
            {
                Child = border,
                PlacementTarget = this,
                PlacementRectangle = new Rect(point, point),
                StaysOpen = false
            };
            // Whenever the popup closes, by any path, load_committed is called on the selected
            // algo definition.
            popup.Closed += (sender, e) => _vm.order_properties_vm.selected_algo_definition?.load_committed();
            // The dispose handle is created once the content loads and only if none is pending;
            // disposing it closes this popup.
            border.Loaded += (s, e) =>
            {
                if (_parameterized_order_popup == null)
                {
                    _parameterized_order_popup = Disposable.Create(() => { popup.IsOpen = false; });
                }
            };
            // A middle click inside the popup closes it. Marking the event handled stops the click
            // from routing further.
            popup.PreviewMouseDown += (s, e) =>
            {
                if (e.ChangedButton == MouseButton.Middle)
                {
                    e.Handled = true;
                    _parameterized_order_popup?.Dispose();
                    _parameterized_order_popup = null;
                }
            };
            popup.IsOpen = true;
		}

        /// <summary>
        /// Queries orders at the clicked price for the view model's security. The popup opens only
        /// when the load succeeded and returned at least one order, and the view's RequestClose
        /// closes it.
        /// </summary>
        async Task show_mbo_popup(Point point)
        {
            var span = default(briribex.md.MBOSecurityQueryImmutable).with(_vm.model.security.Id,
                                                                      price_for_point(point),
                                                                      null);
            var model = new MBOPopupModel(_vm.model.mbo_service,
                                          _vm.model.security,
                                          span);
            var result = await model.load_orders();
            if(result.success && result.value.orders.Count > 0)
            {
                var view = new MBOPopupView(model, result.value);
                var popup = new AutoClosePopup
                {
                    PlacementTarget = this,
                    PlacementRectangle = new Rect(point, point),
                    IsOpen = true,
                    Child = new Border { BorderBrush = Brushes.Black, BorderThickness = new Thickness(0.5) }.InitContent
                        (new ScrollViewer
                        {
                            VerticalScrollBarVisibility = ScrollBarVisibility.Hidden,
                            HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
                            Content = view
                        })
                };
                view.RequestClose += (o, _) => { popup.IsOpen = false; };
            }
        }

        /// <summary>
        /// On the price column, a double click with Shift or Alt asks the view model to recenter
        /// every ladder; without a modifier it recenters only this one.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
		{
			var column = _column_for_point(e.GetPosition(this));
			if (column.column_type == ColumnType.Price)
			{
				if (Keyboard.IsKeyDown(Key.LeftShift) ||
					Keyboard.IsKeyDown(Key.RightShift) ||
					Keyboard.IsKeyDown(Key.LeftAlt) ||
					Keyboard.IsKeyDown(Key.RightAlt))
				{
					_vm?.recenter_all_ladders();
				}
				else
				{
					_scroll_to_center();
				}
			}
		}
		internal double price_for_point(Point point) { return _price_for_row(_row_for_point(point)); }
		/// <summary>
		/// Returns null when either array is missing or the row is past the end of the price list;
		/// otherwise it looks up the size at that row's price.
		/// </summary>
		private static long? _size_from_row(int row, double[] price_list, NativePriceSize[] depth, ContractSpecificationImmutable spec)
		{
			if (price_list == null || depth == null)
				return null;
			if (row > price_list.Length)
				return null;
			var price = price_list[row];
			return _size_from_price(price, depth, spec);
		}
		private static long? _size_from_price(double price, NativePriceSize[] depth, ContractSpecificationImmutable spec)
		{
			NativePriceSize nps;
			// A NaN price, as on rows cleared by _clear_visuals, never matches a depth level. The
			// search uses tick equality rather than exact double comparison.
			if (!double.IsNaN(price) && depth.TryGetFirst(nps_ => TickUtils.tick_equals(spec, price, nps_.price), out nps))
				return (long?)nps.size;
			return null;
		}
		/// <summary>
		/// Converts a control-relative point to a content row by adding the scrolled offset. With
		/// offset 1000, y = 35 and 20 px rows: 50 + 1.75 truncates to row 51.
		/// </summary>
		private int _row_for_point(Point point)
		{
			var lo = _scrollViewer.ContentVerticalOffset / _settings.row_height;
			var ri = point.Y / _settings.row_height;
			return (int)(lo + ri);
		}
		/// <summary>
		/// Returns NaN before any price list exists; the row must lie within _price_list.
		/// </summary>
		private double _price_for_row(int row)
		{
			if (_price_list != null)
				return _price_list[row];
			return double.NaN;
		}
		private long? _bid_size_from_row(int row) { return _size_from_row(row, _price_list, _bids, _vm.security.ContractSpec); }
		private long? _ask_size_from_row(int row) { return _size_from_row(row, _price_list, _asks, _vm.security.ContractSpec); }
		private long _volume_from_row(int row)
		{
			long impl()
			{
				return 0;
			}
			var errors = new List<string>(0);
			var max_retries = 3;
			var num_tries = 0;
            // num_tries counts the failed attempts before the current one, so a success on the
            // third try reports num_tries + 1 = 3 attempts. Repeated identical exception texts are
            // reported once.
            void log_errors(bool succeeded)
            {
                var error_string = String.Join("; ", errors.Distinct());
                if (succeeded)
                {
                    Log.Ui.Error($"Ladder '{this.security}' got volume for row at index '{row}' " +
                        $"after {num_tries + 1} attempts (price_list array length is " +
                        $"{_price_list.Length}).  The following exceptions were observed: {error_string}");
                }
                else
                {
                    Log.Ui.Error($"Ladder '{this.security}' failed to get volume for row at index '{row}' " +
                        $"after {max_retries} attempts (price_list array length is " +
                        $"{_price_list.Length}): {error_string}");
                }
            }
			// Up to three attempts. Each failure records the exception text and moves on; after
			// the last failure the errors are logged and 0 is returned.
			while( num_tries < max_retries)
			{
				try
				{
					var rslt = impl();
					if (num_tries > 0)
					{
						log_errors(true);
					}
					return rslt;
				}
				catch (Exception ex)
				{
					errors.Add(ex.ToString());
				}
				num_tries++;
			}

			log_errors(false);
			return 0;
		}
		/// <summary>
		/// Uses the descending tick-equality comparer, so the lookup matches the order in which
		/// _price_list was built.
		/// </summary>
		private int _row_for_price(double price) { return LadderRender.index_of(_price_list, price, _price_comparer); }
		/// <summary>
		/// Picks the first shown column whose right edge lies right of the point. Points beyond all
		/// shown columns get the last column in the array, or Column.Empty when there are no
		/// columns, so callers never see null.
		/// </summary>
		private Column _column_for_point(Point point) { return Enumerable.FirstOrDefault(_visible_columns, c => c.x_right > point.X, columns.Length > 0 ? columns[columns.Length - 1] : Column.Empty); }
		/// <summary>
		/// Sums settings.width over every column that precedes the first column of that type in the
		/// array.
		/// </summary>
		private double _column_start(ColumnType col_type) { return columns.TakeWhile(c => c.column_type != col_type).Sum(c => c.settings.width); }
		/// <summary>
		/// Throws InvalidOperationException when no column has that type; callers pass Bid or Ask,
		/// which _set_columns always creates.
		/// </summary>
		private double _column_width(ColumnType col_type) { return columns.First(c => c.column_type == col_type).settings.width; }
        /// <summary>
        /// Moves each shown column's visual to its x_left. The session range visual copies the
        /// price column's offset because it is drawn in price-column coordinates. _set_columns must
        /// have run first so _price_column is set.
        /// </summary>
        private void _apply_column_visual_offset()
		{
			foreach (var col in columns)
			{
				if (col.settings.show && col.visual_tup != null)
					col.visual_tup.visual.Offset = new Vector(col.x_left, 0);
			}
            _session_range_vis.Offset = _price_column.visual_tup.visual.Offset;
        }
		/// <summary>
		/// Widths for Order, Bid, Price, Ask, Volume, Last and PIQ are taken from their dependency properties.
		/// Any other column adds the adjustment to its current width, with a floor of
		/// ColumnMinWidth (6). A null column is ignored; this happens, for example, while columns
		/// is still empty before settings arrive.
		/// </summary>
		private void _adjust_column_width(Column column, double adjustment)
		{
			if (column == null)
				return;

			uint width;
			switch (column.column_type)
			{
				case ColumnType.Order:
					width = orders_column_width;
					break;
				case ColumnType.Bid:
					width = bid_column_width;
					break;
				case ColumnType.Price:
					width = price_column_width;
					break;
				case ColumnType.Ask:
					width = ask_column_width;
					break;
				case ColumnType.Volume:
					width = VolumeColumnWidth;
					break;
				case ColumnType.Last:
					width = LastColumnWidth;
					break;
				case ColumnType.PIQ:
					width = PIQColumnWidth;
					break;
				default:
					width = (uint)Math.Max(column.settings.width + adjustment, ColumnMinWidth);
					break;
			}
			// Signed change in pixels, computed as ints. A Bid width going from 50 to 60 gives 10.
			var width_difference = (int)width - (int)column.settings.width;
			// The column shares its settings object with _settings, so this width change lands in
			// the live ladder settings too.
			column.settings.width = width;
			column.x_right += width_difference;
			// Reversing and stopping at the adjusted column shifts only the columns to its right.
			// With Bid widened by 10, Price, Ask, Volume and Last each move right by 10. The
			// comparison uses Column's type-based equality.
			foreach (var _c in columns.Reverse().TakeWhile(c => c != column))
			{
				_c.x_left += width_difference;
				_c.x_right += width_difference;
			}

            // Content is only re-rendered once a price list exists. Bid and Ask sizes are anchored
            // on the previous origin row, and prices are redrawn either as net change or in the
            // plain display format.
            if (_price_list != null)
            {
                switch (column.column_type)
                {
                    case ColumnType.Order:
                        _ordershost.set_col_width(column.settings.width);
                        break;
                    case ColumnType.Bid:
                    {
                        var row = LadderRender.index_of(_price_list, _last_origin_price, _price_comparer);
                        LadderRender.render_sizes(column.visual_tup.visual, column.visual_tup.glyph_context, row, _price_list, _bids, _settings.row_height, security.ContractSpec, column.settings, _fmt_size);
                        break;
                    }
                    case ColumnType.Price:
                        if (_settings.net_change != LadderSettings.NetChangeTerms.None)
                        {
                            LadderRender.render_prices(column.visual_tup.visual, column.visual_tup.glyph_context,
                                _row_count, _settings.row_height, _price_list,
                                _vm.md.settlement_price, _settings.net_change == LadderSettings.NetChangeTerms.Ticks,
                                column.settings, security.ContractSpec);
                        }
                        else
                        {
                            LadderRender.render_prices(column.visual_tup.visual, column.visual_tup.glyph_context, 
                                _row_count, _settings.row_height, _price_list, column.settings, security.ContractSpec, _settings.price_display_format);
                        }
                        break;
                    case ColumnType.Ask:
                    {
                        var row = LadderRender.index_of(_price_list, _last_origin_price, _price_comparer);
                        LadderRender.render_sizes(column.visual_tup.visual, column.visual_tup.glyph_context, row, _price_list, _asks, _settings.row_height, security.ContractSpec, column.settings, _fmt_size);
                        break;
                    }
                    default:
                        break;
                }
                // Session lines are drawn at the price column's x_left, so a change in the price
                // column or in any column left of it moves them, and they are redrawn.
                if (Array.IndexOf(columns, column) <= Array.IndexOf(columns, _price_column))
                {
                    if (_mkt_break_lines.low_render_index != null)
                        _render_session_line(_session_low_vis, _mkt_break_lines.low_render_index.Value, _settings.session_low_line.color);
                    if (_mkt_break_lines.high_render_index != null)
                        _render_session_line(_session_high_vis, _mkt_break_lines.high_render_index.Value, _settings.session_high_line.color);
                }
            }
            _apply_column_visual_offset();
			_render_grid_background();
		}
		/// <summary>
		/// Builds the fixed order Order, PIQ, Bid, Price, Ask, Volume, Last. left_right grows only
		/// by the widths of shown columns, so hidden ones take no space. With orders at 112 shown
		/// and PIQ hidden, PIQ and Bid both start at 112 and Price at 162.
		/// </summary>
		private void _set_columns()
		{
			double left_right = 0;
            var settings = new List<Column>
            {
				new Column(_settings.orders_column, ColumnType.Order, null, left_right),
                new Column(_settings.piq_column, ColumnType.PIQ, _piq_vis_tup, left_right += _settings.orders_column.show ? _settings.orders_column.width : 0),
                new Column(_settings.bid_column, ColumnType.Bid, _bid_vis_tup, left_right += _settings.piq_column.show ? _settings.piq_column.width : 0),
                new Column(_settings.price_column, ColumnType.Price, _price_vis_tup, left_right += _settings.bid_column.show ? _settings.bid_column.width : 0),
                new Column(_settings.ask_column, ColumnType.Ask, _ask_vis_tup, left_right += _settings.price_column.show ? _settings.price_column.width : 0),
            };
            var column_list = settings;
            _price_column = column_list.First(c => c.column_type == ColumnType.Price);
			// No contract case of the protocol is a currency, so every ladder gets the Volume and
			// Last columns.
			{
                column_list.Add(new Column(_settings.volume_column.general, ColumnType.Volume, _volume_vis_tup, left_right += _settings.ask_column.show ? _settings.ask_column.width : 0));
                column_list.Add(new Column(_settings.last_column, ColumnType.Last, _last_vis_tup, left_right += _settings.volume_column.general.show ? _settings.volume_column.general.width : 0));
			}
			columns = column_list.ToArray();
            

        }
		/// <summary>
		/// Disposes the old subscriptions before replacing _vm, so OnDisposed is detached from the
		/// previous view model. While invisible, the new model is stored but not subscribed until
		/// visibility changes. A null model clears the visuals instead.
		/// </summary>
		private void _connect_vm()
		{
			_dispose_resources();
			_vm = DataContext as LadderVM;

			if (!IsVisible)
				return;

			if (_vm == null)
			{
                _clear_visuals();
                return;
			}

            _vm.OnDisposed += _on_vm_disposed;

			_prices_updated = 0;
			// The comparer captures security rather than a snapshot, so it always uses the current
			// view model's contract spec for tick equality.
			_price_comparer = Comparer<double>.Create((x, y) => { return TickUtils.tick_equals(security.ContractSpec, x, y) ? 0 : y.CompareTo(x); });
			_price_dirty =_piq_dirty = true;
			_vm.on_tick += _tick;
			// Settings are delivered on the dispatcher because _settings_updated touches visuals
			// and dependency properties.
			_settings_sub = _vm.settings.OnDispatcher().Subscribe(_settings_updated);
			_tick_sub = Disposable.Create(() =>
			{
				_vm.on_tick -= _tick;
			});
		}

        /// <summary>
        /// When the view model disposes itself, settings and tick delivery stop; _vm still
        /// references it until the next _connect_vm.
        /// </summary>
        void _on_vm_disposed(bool obj)
        {
            _dispose_resources();
        }

        void _dispose_resources()
        {
            Disposable.dispose(ref _settings_sub);
            Disposable.dispose(ref _tick_sub);

            if(_vm != null)
            {
                _vm.OnDisposed -= _on_vm_disposed;
            }
        }

        /// <summary>
        /// Centers on the last origin's row, or on the middle row when there is no price list or
        /// the origin is NaN. With row 250, 20 px rows and a 600 px control, the offset is 5000 -
        /// 300 = 4700.
        /// </summary>
        private void _scroll_to_center()
		{
			if(_scrollViewer == null || _settings == null)
				return;
			var middle_row = _price_list != null && !double.IsNaN(_last_origin_price) ?
				LadderRender.index_of(_price_list, _last_origin_price, _price_comparer) : _row_count / 2;
			var offset = middle_row * _settings.row_height - ActualHeight/2.0;
			if (_settings.animate_recenter)
			{
				// The animation drives an attached property from Behavior rather than
				// VerticalOffset itself, easing from the current offset to the target over 0.15 s.
				var ani = new DoubleAnimation();
				ani.From = _scrollViewer.VerticalOffset;
				ani.To = offset;
				ani.Duration = TimeSpan.FromSeconds(0.15);
				var sb = new Storyboard();
				sb.Children.Add(ani);
				Storyboard.SetTarget(ani, _scrollViewer);
				Storyboard.SetTargetProperty(ani, new PropertyPath(Behavior.AnimatedScrollViewerVerticalOffsetProperty));
				sb.Begin();
			}
			else
			{
				_scroll_to_row(middle_row);
			}
		}
		private void _scroll_to_row(int row)
		{
			// Uses the same centering formula as _scroll_to_center: the row's top minus half the
			// control height.
			_scrollViewer.ScrollToVerticalOffset(row * _settings.row_height - ActualHeight / 2.0);
		}
		/// <summary>
		/// Each subscriber first gets the current CanUserSendOrders value, then every later change;
		/// disposing removes the handler.
		/// </summary>
		private IObservable<bool> _subscribe_can_send_orders()
		{
			return Observable.Create<bool>(o =>
			{
				o.OnNext(CanUserSendOrders);
				CanUserSendOrdersChanged += o.OnNext;
				return Disposable.Create(() => { CanUserSendOrdersChanged -= o.OnNext; });
			});
		}
		/// <summary>
		/// Ticks do nothing until settings arrive. Market data is read before
		/// MarketBreakLines.refresh because the break prices come from the freshly filled _bids and
		/// _asks.
		/// </summary>
		private void _tick()
		{
			if (_settings == null)
				return;
			bool last_changed = false, book_changed = false;
			last_changed = _vm.md.get_last_trade(ref _prices_updated, out _last_trade, out DateTime tm, out long tvol);
			book_changed = _vm.md.get_depth(ref _prices_updated, ref _bids, ref _asks, 10);
            _mkt_break_lines.refresh();//NOTE: _last_origin_price will be updated at the end of this tick routine
            // While _price_dirty is true or there is no price list, the short-circuit keeps
            // _price_list from being read, so a tick can run before any price list exists.
            // Otherwise prices are rebuilt when the origin first becomes known, or when it reaches
            // the top or bottom row. A NaN origin fails both edge comparisons.
            var should_refresh_prices = _price_dirty || _price_list == null ||
                (double.IsNaN(_last_origin_price) && !double.IsNaN(_mkt_break_lines.origin)) ||
                _mkt_break_lines.origin >= _price_list[0] || _mkt_break_lines.origin <= _price_list[_price_list.Length - 1];
            // Checking whether the book lies outside the price list only happens when no rebuild
            // is already due, which also guarantees _price_list is non-null here.
            if (!should_refresh_prices && _prices_out_of_range(out double low, out double high))
            {
                should_refresh_prices = _refresh_price_range(low, high);
            }
            // After a rebuild, rows map to new prices, so every overlay and size column is
            // redrawn; otherwise only the pieces whose dirty flags are set, plus last trade and
            // sizes when their data changed.
            if(should_refresh_prices)
            {
                _refresh_prices();
                _refresh_bid_mkt_break();
                _refresh_ask_mkt_break();
                _refresh_mid_mkt_break();
                _refresh_session_low_line();
                _refresh_session_high_line();
                _refresh_session_range();
                _refresh_last_trade();
                _refresh_sizes();
            }
            else
            {
                if (_mkt_break_lines.bid_dirty)
                    _refresh_bid_mkt_break();
                if (_mkt_break_lines.ask_dirty)
                    _refresh_ask_mkt_break();
                if (_mkt_break_lines.mid_dirty)
                    _refresh_mid_mkt_break();
                if (_mkt_break_lines.session_low_dirty)
                    _refresh_session_low_line();
                if (_mkt_break_lines.session_high_dirty)
                    _refresh_session_high_line();
                if (_mkt_break_lines.session_range_dirty)
                    _refresh_session_range();
                if (last_changed)
                {
                    var row = LadderRender.index_of(_price_list, _last_trade.price, _price_comparer);
                    // Drawing happens only for a positive index, so row 0 and any negative index
                    // leave the last-trade column as it was.
                    if(row > 0)
                        LadderRender.render_last(_last_vis_tup.visual, _last_vis_tup.glyph_context, _last_trade, row, _settings.row_height, _settings.last_column);
                }
                if (book_changed)
                    _refresh_sizes();
            }
			// PIQ redraws are driven by order events through _set_piq_dirty, independently of
			// prices, and happen after any rebuild so they use the current price list.
			if(_piq_dirty)
			{
				_refresh_piq();
				_piq_dirty = false;
			}
            // Stored last so the edge and first-origin checks above compare against the previous
            // tick's origin.
            _last_origin_price = _mkt_break_lines.origin;
			_price_dirty = false;
		}

        /// <summary>
        /// The fill needs both session indices; it uses the render indices, so the low edge sits
        /// one row below the low's index.
        /// </summary>
        private void _refresh_session_range()
        {
            if (_mkt_break_lines.low_index != null && _mkt_break_lines.high_index != null)
                LadderRender.render_session_range(_session_range_vis, _settings.session_range_fill.color,
                    _price_column.settings, _mkt_break_lines.low_render_index.Value, _mkt_break_lines.high_render_index.Value,
                    _price_list, _settings.row_height);
        }

        /// <summary>
        /// A hidden break line has a NaN price in MarketBreakLines; the row lookup then decides
        /// where, if anywhere, it is drawn.
        /// </summary>
        private void _refresh_bid_mkt_break()
        {
            _render_mkt_break(_bid_mkt_break_vis, _mkt_break_lines.bid, _settings.bid_break_line.color);
        }
        private void _refresh_ask_mkt_break()
        {
            _render_mkt_break(_ask_mkt_break_vis, _mkt_break_lines.ask, _settings.ask_break_line.color);
        }
        private void _refresh_mid_mkt_break()
        {
            _render_mkt_break(_mid_mkt_break_vis, _mkt_break_lines.mid, _settings.mid_break_line.color);
        }
        /// <summary>
        /// Drawn only when the line is enabled and an index could be computed from the session low.
        /// </summary>
        private void _refresh_session_low_line()
        {
            if (_settings.session_low_line.show && _mkt_break_lines.low_render_index != null)
                _render_session_line(_session_low_vis, _mkt_break_lines.low_render_index.Value, _settings.session_low_line.color);
        }
        private void _refresh_session_high_line()
        {
            if (_settings.session_high_line.show && _mkt_break_lines.high_render_index != null)
                _render_session_line(_session_high_vis, _mkt_break_lines.high_render_index.Value, _settings.session_high_line.color);
        }
        private void _refresh_last_trade()
        {
            var row = LadderRender.index_of(_price_list, _last_trade.price, _price_comparer);
            if (row > 0)
                LadderRender.render_last(_last_vis_tup.visual, _last_vis_tup.glyph_context, _last_trade, row, _settings.row_height, _settings.last_column);
        }
        /// <summary>
        /// Anchored on the current origin row, with the view model's PIQ data, into the PIQ visual;
        /// nothing is drawn while the column is hidden.
        /// </summary>
        private void _refresh_piq()
		{
			if (!_settings.piq_column.show)
				return;
            var row = LadderRender.index_of(_price_list, _mkt_break_lines.origin, _price_comparer);
            LadderRender.render_piqs(_piq_vis_tup.visual, _last_vis_tup.glyph_context, row, _price_list, _vm.price_vs_piq, _settings.row_height, security.ContractSpec, _settings.piq_column);
		}
		/// <summary>
		/// Both sides are anchored on the same origin row, so bid and ask sizes stay aligned with
		/// the freshly built prices.
		/// </summary>
		private void _refresh_sizes()
		{
            var row = LadderRender.index_of(_price_list, _mkt_break_lines.origin, _price_comparer);

            LadderRender.render_sizes(_bid_vis_tup.visual, _bid_vis_tup.glyph_context, row, _price_list, _bids, _settings.row_height, security.ContractSpec, _settings.bid_column, _fmt_size);
            LadderRender.render_sizes(_ask_vis_tup.visual, _ask_vis_tup.glyph_context, row, _price_list, _asks, _settings.row_height, security.ContractSpec, _settings.ask_column, _fmt_size);
		}
		private void _refresh_prices()
		{
            // The old list is kept so the current scroll position can be carried over to the new
            // list.
            var prices = _price_list;
            _price_list = _settings.net_change != LadderSettings.NetChangeTerms.None ? LadderRender.render_prices(_price_vis_tup.visual, _price_vis_tup.glyph_context, _mkt_break_lines.origin, _vm.md.settlement_price, _settings.net_change == LadderSettings.NetChangeTerms.Ticks, _row_count, _settings.row_height, _settings.price_column, security.ContractSpec) 
					: LadderRender.render_prices(_price_vis_tup.visual, _price_vis_tup.glyph_context, _mkt_break_lines.origin, _row_count, _settings.row_height, _settings.price_column, security.ContractSpec, _settings.price_display_format);
			// The orders host gets the new list at once so order rows line up with the new prices.
			_ordershost.update_settings(_price_list, _price_comparer, _settings.row_height, _settings.orders_column);
			if (prices != null)
			{
				// Converts the scroll offset into a row of the old list by fraction: offset 2500
				// of 10000 scrollable with 501 rows gives row 125. That row's price is then
				// located in the new list.
				int row_index = (int)(_scrollViewer.VerticalOffset / _scrollViewer.ScrollableHeight * prices.Length);
				double price;
				if (prices.try_get_at_index(row_index, out price))
				{
					var row = LadderRender.index_of(_price_list, price, _price_comparer);
					if(_price_list.within_range(row))
					{
						// UpdateLayout lets ScrollableHeight reflect any height change from
						// _reset_height before the new offset is computed from it.
						_scrollViewer.UpdateLayout();
						double new_offset = row / (double)_price_list.Length * _scrollViewer.ScrollableHeight;
						_scrollViewer.ScrollToVerticalOffset(new_offset);
					}
				}
			}
		}
        /// <summary>
        /// Recomputes the row count so the whole book fits, at most once per throttle interval. The
        /// count is twice the larger tick distance from the origin plus one: 300 ticks down and 40
        /// up give 601 rows, capped at _max_row_count.
        /// </summary>
        bool _refresh_price_range(double low, double high)
        {
            bool rows_changed = false;
            var now = DateTime.Now;
            if((now - _last_price_range_calc_time) > _price_out_of_range_render_interval)
            {
                string _log_msg(string msg) => $"Ladder {security} (id:{security.Id}, tick:{security.ContractSpec.Tick}): {msg}.";
                // The condition that the origin is a number within low..high is passed to
                // lazy_warn, and the message is only built through the lambda.
                SparkUtils.lazy_warn(!double.IsNaN(_mkt_break_lines.origin) && _mkt_break_lines.origin >= low && _mkt_break_lines.origin <= high,
                    () => _log_msg($"market break ({_mkt_break_lines.origin}) is unacceptable for the market range ({low} - {high})"));
                var prev_row_count = _row_count;
                // A tick distance that cannot be computed counts as 0.
                int ticks_low = TickUtils.tickdiff(security.ContractSpec, _mkt_break_lines.origin, low).GetValueOrDefault();
                int ticks_high = TickUtils.tickdiff(security.ContractSpec, high, _mkt_break_lines.origin).GetValueOrDefault();
                int new_row_count = Math.Max(ticks_low, ticks_high) * 2 + 1; // odd number of rows to make matching price origin trivial
                _row_count = Math.Min(_max_row_count, new_row_count);
                // A new count resizes the hosts and forces a rebuild; an unchanged count rebuilds
                // only when the origin moved since the last tick.
                if (_row_count != prev_row_count)
                {
                    if (new_row_count > _max_row_count)
                    {
                        Log.Ui.Warn(_log_msg($"ticks between market range ({low} - {high}) exceeds the maximum number of rows allowed ({_max_row_count})"));
                    }
                    else
                    {
                        Log.Ui.Info(_log_msg($"increase row count to {_row_count} to accomodate market range ({low} - {high})"));
                    }
                    rows_changed = true;
                    _reset_height();
                }
                else
                {
                    rows_changed = _mkt_break_lines.origin != _last_origin_price;
                }
                _last_price_range_calc_time = now;
            }
            return rows_changed;

        }
        /// <summary>
        /// low and high span both sides of the book. The book is out of range when its lowest price
        /// is below the bottom row or its highest above the top row; _price_list must be non-null.
        /// </summary>
        bool _prices_out_of_range(out double low, out double high)
        {
            low = _bids == null ? double.NaN : TickUtils.low_tick(_bids, _asks);
            high = _asks == null ? double.NaN : TickUtils.high_tick(_bids, _asks);
            return (!double.IsNaN(low) && _price_list[_price_list.Length - 1] > low) || (!double.IsNaN(high) && _price_list[0] < high);
        }

        /// <summary>
        /// Both hosts get the full content height, for example 501 rows at 20 px is 10020 px, so
        /// the scroll viewer can reach every row.
        /// </summary>
        private void _reset_height()
		{
			var height = _row_count * _settings.row_height;
			_visualHost.Height = height;
			_ordershost.Height = height;
			_render_grid_background();
		}
		/// <summary>
		/// Runs only once settings exist. Rows are set to NaN and depth is emptied, then every
		/// overlay is redrawn from that empty state; the next tick is forced to rebuild prices.
		/// </summary>
		private void _clear_visuals()
		{
			if(_settings == null)
				return;
            _price_list = new double[_row_count];
            for (int i = 0; i < _price_list.Length; ++i)
                _price_list[i] = double.NaN;
			Array.Clear(_bids, 0, _bids.Length);
			Array.Clear(_asks, 0, _asks.Length);
            _price_dirty = true;
            LadderRender.clear_prices(_price_vis_tup.visual, _row_count, _settings.row_height, _settings.price_column, _price_vis_tup.glyph_context);
			_refresh_bid_mkt_break();
			_refresh_ask_mkt_break();
			_refresh_mid_mkt_break();
			_refresh_session_low_line();
			_refresh_session_high_line();
			_refresh_session_range();
			_refresh_last_trade();
			_refresh_sizes();
        }
        private void _settings_updated(LadderSettings s)
        {
            //NOTE: never use 's' except here - use _settings for all else
            GlyphContext glyph_context(LadderColumnSettings cs) { return GlyphContext.create(new FontFamily(cs.font_family), cs.font_weight.from_open_type_weight_safe()); }
            // first_tick marks the first settings for this control; only then does the ladder
            // recenter at the end.
            bool first_tick;
            double prev_row_height;
            if (_settings == null)
            {
                first_tick = true;
                prev_row_height = double.NaN;
            }
            else
            {
                first_tick = false;
                prev_row_height = _settings.row_height;
            }
            // The live settings object comes from the view model's save state, and column widths
            // edited through _adjust_column_width are written into it.
            _settings = _vm.get_save_state();
			_bid_vis_tup.glyph_context = glyph_context(s.bid_column);
            _ask_vis_tup.glyph_context = glyph_context(s.ask_column);
            _price_vis_tup.glyph_context = glyph_context(s.price_column);
            _last_vis_tup.glyph_context = glyph_context(s.last_column);
            _piq_vis_tup.glyph_context = glyph_context(s.piq_column);
            _volume_vis_tup.glyph_context = glyph_context(s.volume_column.general);
            _fmt_size = MDDisplayHelper.get_formatter_nps(_settings.size_display);
			// Columns are rebuilt before offsets, heights and visuals because everything below
			// reads their spans and settings.
			_set_columns();
			_apply_column_visual_offset();
			// prev_row_height is NaN on the first call, and NaN never equals a number, so the
			// first settings always set the heights.
			if(prev_row_height != _settings.row_height)
				_reset_height();
            _price_dirty = _settings.price_column.show; //trigger price recalc when this is set
            // Children are re-added in a fixed z-order: grid, shown column visuals, then break
            // lines and session overlays on top.
            _visualHost.Clear();
			_visualHost.AddVisualChild(_gridvis);
			// SetCurrentValue updates the width properties without replacing their bindings. A
			// callback fires only when the value actually changes, and then it moves the column by
			// the difference through _adjust_column_width.
			SetCurrentValue(orders_column_widthProperty, s.orders_column.width);
            _ordershost.update_settings(_price_list, _price_comparer, s.row_height, s.orders_column);
            // Only shown columns get their visuals added and their width properties synced; hidden
            // ones keep their last values.
            foreach (var c in columns)
			{
				if(c.visual_tup != null && c.settings.show)
				{
                    _visualHost.AddVisualChild(c.visual_tup.visual);
                    switch (c.column_type)
                    {
                        case ColumnType.Bid:
                            SetCurrentValue(bid_column_widthProperty, c.settings.width);
                            break;
                        case ColumnType.Price:
                            SetCurrentValue(price_column_widthProperty, c.settings.width);
                            break;
                        case ColumnType.Ask:
                            SetCurrentValue(ask_column_widthProperty, c.settings.width);
                            break;
                        case ColumnType.Last:
                            SetCurrentValue(LastColumnWidthProperty, c.settings.width);
                            break;
                        case ColumnType.PIQ:
                            SetCurrentValue(PIQColumnWidthProperty, c.settings.width);
                            break;
                        case ColumnType.Volume:
                            SetCurrentValue(VolumeColumnWidthProperty, c.settings.width);
                            break;
                    }
                }
			}
			_visualHost.AddVisualChild(_mid_mkt_break_vis);
			_visualHost.AddVisualChild(_ask_mkt_break_vis);
			_visualHost.AddVisualChild(_bid_mkt_break_vis);
			_visualHost.AddVisualChild(_session_low_vis);
			_visualHost.AddVisualChild(_session_high_vis);
			_visualHost.AddVisualChild(_session_range_vis);
			_render_grid_background();
            // The adorner is rebuilt after the visual host is repopulated so it decorates the
            // current host with the new settings.
            _init_tactile_adorner();
			if (_scrollViewer != null)
				_scrollViewer.Background = s.last_column.background.rgb_brush();
			if (first_tick)
				_scroll_to_center();
            // Listeners learn about column changes after all columns, widths and visuals are in
            // place.
            visible_columns_changed?.Invoke();
		}
        /// <summary>
        /// Disposing the old adorner removes its event hooks and detaches it before a new one is
        /// attached, so hover handlers never run twice.
        /// </summary>
        void _init_tactile_adorner()
        {
            Disposable.dispose(ref _tactile_adorner);
            if(_scrollViewer != null)
                _tactile_adorner = new LadderTactileAdorner(this, _visualHost, _scrollViewer);
        }
        private void _render_grid_background()
		{
			LadderRender.render_grid(_gridvis, columns.Where(c => c.settings.show), _row_count, _settings.row_height, _settings.grid_line_color);
		}
		/// <summary>
		/// Index 0 of a depth array is taken as the top of book; a missing or empty array gives
		/// NaN.
		/// </summary>
		static double _get_top_price(NativePriceSize[] prices)
		{
			if (prices == null || prices.Length == 0)
				return double.NaN;
			return prices[0].price;
		}
        /// <summary>
        /// Falls back in order: best bid, then one tick below the best ask, then the view model's
        /// low.
        /// </summary>
        double _get_bid_market_break()
        {
            var bid = _get_top_price(_bids);
            var ask = _get_top_price(_asks);
            if (!double.IsNaN(bid))
                return bid;
            if (!double.IsNaN(ask))
                return TickUtils.tickdown(security.ContractSpec, ask);
            return _vm.low;
        }
        /// <summary>
        /// Uses one tick below the best ask, then the best bid, then one tick below the view
        /// model's high.
        /// </summary>
        double _get_ask_market_break()
        {
            var bid = _get_top_price(_bids);
            var ask = _get_top_price(_asks);
            if (!double.IsNaN(ask))
                return TickUtils.tickdown(security.ContractSpec, ask);
            if (!double.IsNaN(bid))
                return bid;
            return TickUtils.tickdown(security.ContractSpec, _vm.high);
        }
        /// <summary>
        /// Takes the mid tick between best bid and ask when both exist, then the bid alone, then
        /// one tick below the ask, then the average of low and high: low 99 and high 101 give 100.
        /// </summary>
        double _get_mid_market_break()
        {
            var bid = _get_top_price(_bids);
            var ask = _get_top_price(_asks);
            if (!double.IsNaN(bid))
            {
                if (!double.IsNaN(ask))
                    return TickUtils.mid_tick(security.ContractSpec, bid, ask);
                return bid;
            }
            if (!double.IsNaN(ask))
                return TickUtils.tickdown(security.ContractSpec, ask);
            return 0.5 * (_vm.low + _vm.high);
        }
        double _get_session_low()
        {
            return _vm.md.session_low;
        }
        double _get_session_high()
        {
            return _vm.md.session_high;
        }
        /// <summary>
        /// Converts the break price to its row with the ladder's comparer and draws the line there
        /// in the given color.
        /// </summary>
        void _render_mkt_break(DrawingVisual vis, double price, uint color)
        {
            LadderRender.render_mkt_break(vis, _row_for_price(price), _settings.row_height, color);
        }
        /// <summary>
        /// Draws one horizontal line at the row, spanning only the price column's x_left and width.
        /// </summary>
        void _render_session_line(DrawingVisual vis, int row, uint color)
        {
            LadderRender.render_single_grid_line(vis, row, _settings.row_height, color, _price_column.x_left, _settings.price_column.width);
        }
        /// <summary>
        /// Pairs a column's drawing visual, created once and reused, with the glyph context
        /// replaced on each settings update.
        /// </summary>
        class VisualGlyphTuple
        {  
            public GlyphContext glyph_context { get; set; }
            public readonly DrawingVisual visual = new DrawingVisual();
		}
		/// <summary>
		/// Equality and hash code use only column_type, so two Column instances of the same type
		/// are equal. The adorner's change detection and the TakeWhile in _adjust_column_width rely
		/// on this.
		/// </summary>
		class Column: IEquatable<Column>, IColumn
        {
            public readonly ColumnType column_type;
			public LadderColumnSettings settings { get; }
			public readonly VisualGlyphTuple visual_tup;
			public Column(LadderColumnSettings settings, ColumnType column_type, VisualGlyphTuple visual_tup, double x_left)
			{
				this.settings = settings;
                this.column_type = column_type;
				this.visual_tup = visual_tup;
				this.x_left = x_left;
				// x_right starts at x_left plus width and is afterwards kept up to date by
				// _adjust_column_width.
				this.x_right = x_left + settings.width;
			}
			public double x_left { get; set; }
			public double x_right { get; set; }
			/// <summary>
			/// Zero-width, type None, no visual: the fallback that _column_for_point returns when
			/// there are no columns.
			/// </summary>
			public static readonly Column Empty = new Column(new LadderColumnSettings { width=0}, ColumnType.None, null, 0);
			private static bool _non_null_equals(Column x, Column y) { return x.column_type == y.column_type; }
			public bool Equals(Column other) { return other != null && _non_null_equals(this, other); }
			public override bool Equals(object obj) { return Equals(obj as Column); }
            public override int GetHashCode() { return column_type.GetHashCode(); }
			public static bool operator ==(Column x, Column y) { return EqualityComparer.NullCheckEquals(x, y, _non_null_equals); }
			public static bool operator !=(Column x, Column y) { return !(x == y); }
        }
        /// <summary>
        /// Caches the break and session prices between ticks together with per-line dirty flags.
        /// refresh must run once per tick before the flags are read, and the session row indices
        /// are computed lazily and cleared whenever their prices change.
        /// </summary>
        class MarketBreakLines
        {
            readonly LadderGridHost _owner;
            /// <summary>
            /// least aggressive buy price ie best bid or lacking that, the lowest price necessary to get a fill
            /// </summary>
            double _bid;
            public bool bid_dirty { get; private set; }
            /// <summary>
            /// least aggressive sell price ie best ask or lacking that, the highest price necessary to get a fill
            /// </summary>
            double _ask;
            public bool ask_dirty { get; private set; }
            /// <summary>
            /// Arithmetic mean of least aggressive best bid and best ask, or lacking that, the mid point of the range
            /// </summary>
            double _mid;
            public bool mid_dirty { get; private set; }
            /// <summary>
            /// chooses between bid, ask, and mid as the default break line for the ladder
            /// </summary>
            double _origin;
            public bool origin_dirty { get; private set; }
            /// <summary>
            /// Lowest traded price during trading session
            /// </summary>
            double _session_low;
            public bool session_low_dirty { get; private set; }
            /// <summary>
            /// Highest traded price during trading session
            /// </summary>
            double _session_high;
            public bool session_high_dirty { get; private set; }
            /// <summary>
            /// True iff either session low or high are dirty
            /// </summary>
            public bool session_range_dirty { get { return this.session_low_dirty || this.session_high_dirty; } }
            /// <summary>
            /// Lower price index to be used when rendering a line for session low, derived from <see cref="low_index"/>
            /// </summary>
            public int? low_render_index
            {
                get
                {
                    if (low_index == null)
                        return null;
                    return low_index + 1;// one tick up because "index" is defined as the price occupying the lower end of the row;
                    //  and the low should line up with the top of the evrically top of the row (completely covering the low price row)
                }
            }
            /// <summary>
            /// Lower price index where session low occurs, if any.
            /// </summary>
            int? _low_index;
            public int? low_index
            {
                get
                {
                    // When the high index is already known, the low is derived from it plus the
                    // tick range rather than looked up. With a high index of 200 and a range of 8
                    // ticks, the low index is 208, so both lines stay exactly the range apart.
                    if (_low_index == null && !double.IsNaN(_session_low))
                    {
                        if (_high_index != null)
                            _low_index = _high_index.Value + _get_session_range_size();
                        else
                            _low_index = _owner._row_for_price(_session_low);
                    }
                    return _low_index;
                }
            }
            /// <summary>
            /// Higher price index to be used when rendering a line for session high; equal to <see cref="high_index"/>
            /// </summary>
            public int? high_render_index
            {
                get
                {
                    //higher one tick up is unncessary because index is defined as its lower tick
                    //which is the proper place to draw a line for the current best asset
                    //howerver we only need to draw range in this case
                    return high_index;
                }
            }
            /// <summary>
            /// Higher price index where session high occurs, if any.
            /// </summary>
            int? _high_index;
            public int? high_index
            {
                get
                {
                    // Mirror of low_index: derived from a known low index minus the tick range,
                    // otherwise looked up by price.
                    if (_high_index == null && !double.IsNaN(_session_high))
                    {
                        if (_low_index != null)
                            _high_index = _low_index.Value - _get_session_range_size();
                        else
                            _high_index = _owner._row_for_price(_session_high);
                    }
                    return _high_index;
                }
            }
            int _get_session_range_size()
            {
                // Ticks from session high down to session low, or 0 when they cannot be measured.
                return TickUtils.tickdiff(TickUtils.spec_or_default(_owner.security), _session_high, _session_low).GetValueOrDefault();
            }
            public double bid { get { return _bid; } }
            public double ask { get { return _ask; } }
            public double mid { get { return _mid; } }
            public double origin { get { return _origin; } }
            public double session_low { get { return _session_low; } }
            public double session_high { get { return _session_high; } }
            public MarketBreakLines(LadderGridHost owner) { _owner = owner; }
            LadderSettings _settings { get { return _owner._settings; } }
            /// <summary>
            /// A hidden line gets NaN, so turning a line off also marks it dirty. Each dirty flag
            /// takes the result of update_value_type for its new value.
            /// </summary>
            public void refresh()
            {
                bid_dirty = ConvertUtils.update_value_type(ref _bid, _settings.bid_break_line.show ? _owner._get_bid_market_break() : double.NaN);
                ask_dirty = ConvertUtils.update_value_type(ref _ask, _settings.ask_break_line.show ? _owner._get_ask_market_break() : double.NaN);
                mid_dirty = ConvertUtils.update_value_type(ref _mid, _settings.mid_break_line.show ? _owner._get_mid_market_break() : double.NaN);
                session_low_dirty = ConvertUtils.update_value_type(ref _session_low, _settings.session_low_line.show || _settings.session_range_fill.show ? _owner._get_session_low() : double.NaN);
                session_high_dirty = ConvertUtils.update_value_type(ref _session_high, _settings.session_high_line.show || _settings.session_range_fill.show ? _owner._get_session_high() : double.NaN);
                // Clearing a cached index makes the next low_index or high_index read recompute it
                // from the new price.
                if (session_low_dirty)
                    _low_index = null; // invalidate session low index to be recalculated later
                if (session_high_dirty)
                    _high_index = null; // invalidate session high index to be recalculated later
                // The origin prefers bid, then ask, then mid. If all are NaN, for example when
                // every break line is hidden, it falls back to computing the bid break directly so
                // the ladder still has an anchor.
                var market_break = !double.IsNaN(bid) ? bid : (!double.IsNaN(ask) ? ask : mid);
                if (double.IsNaN(market_break))
                    market_break = _owner._get_bid_market_break();
                origin_dirty = ConvertUtils.update_value_type(ref _origin, market_break);
            }
        }
		/// <summary>
		/// Draws interaction outlines over the visual host: the order cell under a drag, the bid or
		/// ask cell under the mouse, and busy cells for orders in flight. The constructor
		/// subscribes to the host's mouse, drag and scroll events, and Dispose removes them all.
		/// </summary>
		class LadderTactileAdorner : Adorner, IDisposable
		{

            enum ResizeColPos
            {
                LeftBorder,
                NoResize,
                RightBorder,
            };
			readonly Pen _bid_pen = new Pen(new SolidColorBrush(Color.FromRgb(102,178,255)), 1).frozen();
            readonly Pen _ask_pen = new Pen(new SolidColorBrush(Color.FromRgb(255,52,52)), 1).frozen();
            readonly Pen _bid_mouse_down_pen = new Pen(new SolidColorBrush(Color.FromRgb(102, 178, 255)), 1).frozen();
            readonly Pen _ask_mouse_down_pen = new Pen(new SolidColorBrush(Color.FromRgb(255, 178, 102)), 1).frozen();
            readonly Pen _bid_busy_stroke = new Pen(Brushes.PaleGreen, 1).frozen();
            readonly Pen _ask_busy_stroke = new Pen(Brushes.PaleGreen, 1).frozen();
            readonly Pen _navy_pen = new Pen(Brushes.Navy, 1).frozen();

            readonly LadderGridHost _host;
			readonly IList<IDisposable> _hooks;
			/// <summary>
			/// Mouse state set by the event handlers below; OnRender reads it to choose what to
			/// outline.
			/// </summary>
			bool _is_mouse_over, _is_mouse_down, _is_mouse_dragging, _can_send_orders;
			int _curr_row;
            Column _curr_column = Column.Empty;
            /// <summary>
            /// Row to (column type to outstanding count). Counting lets two overlapping orders on
            /// the same cell keep it busy until both finish.
            /// </summary>
            readonly Dictionary<int, Dictionary<ColumnType, int>> _busy_cells = new Dictionary<int, Dictionary<ColumnType, int>>();

			public LadderTactileAdorner(LadderGridHost host, VisualHost visual_host, ScrollViewer scroll_viewer) : base(visual_host)
			{
				_host = host;
				_hooks = new List<IDisposable>
				{
					_host._subscribe_can_send_orders().Subscribe(v =>
					{
						_can_send_orders = v;
						_host.Cursor = _evaluate_position();
					}),
					_host.SubscribeMouseEnter(_host_MouseEnter),
					_host.SubscribeMouseMove(_host_MouseMove),
					_host.SubscribeMouseLeave(_host_MouseLeave),
					_host.SubscribePreviewMouseDown(_host_PreviewMouseDown),
					_host.SubscribeMouseUp(_host_MouseUp),
					_host.SubscribePreviewDragOver(_host_DragOver),
					_host.SubscribePreviewDrop(_host_PreviewDrop),
					scroll_viewer.SubscribeScrollChanged(_scroll_viewer_ScrollChanged)
				};
                AdornerHelper.attach(this);
			}

			/// <summary>
			/// Call to change the cursor to 'no drag' state while the mouse drags outside of the host area.
			/// </summary>
			public void drag_out_of_bounds()
			{
				if(_is_mouse_dragging)
				{
					_is_mouse_dragging = false;
					InvalidateVisual();
				}
			}
			/// <summary>
			/// Call to highlight the bid or ask cell during asynchrous actions such as when the system is placing an order.
			/// </summary>
			/// <param name="row">Row to highlight.</param>
			/// <param name="col_type">Bid or ask column to highlight.</param>
			public IDisposable show_busy(int row, ColumnType col_type)
			{
				Dictionary<ColumnType, int> cols;
				if (!_busy_cells.TryGetValue(row, out cols))
					_busy_cells.Add(row, cols = new Dictionary<ColumnType, int> { { col_type, 1 } });
				else
					cols.AddOrUpdate(col_type, c => 1, (c, n) => n + 1);
				InvalidateVisual();
				return Disposable.CreateDisposeOnce(() =>
				{
					if (--cols[col_type] == 0)
						cols.Remove(col_type);
					InvalidateVisual();
				});
			}

			public void Dispose()
			{
				Disposable.dispose(_hooks);
                AdornerHelper.detach(this);
			}
			static void _centered_line(DrawingContext drawingContext, Pen pen, Point top, Point bottom, double width, double lr_pad = 0, bool horz = false)
			{
				if (horz)
				{
					var hpt1 = new Point(Math.Min(top.X, bottom.X), top.Y + width / 2.0);
					var hpt2 = new Point(Math.Max(top.X, bottom.X), top.Y + width / 2.0);
					drawingContext.DrawLine(pen, hpt1, hpt2);
				}
				else
				{
					var vpt1 = new Point(top.X + width / 2.0, Math.Min(top.Y, bottom.Y) + lr_pad);
					var vpt2 = new Point(top.X + width / 2.0, Math.Max(top.Y, bottom.Y) - lr_pad);
					drawingContext.DrawLine(pen, vpt1, vpt2);
				}
			}
            /// <summary>
            /// Rows here are content rows, so row * row_height is measured from the top of the
            /// visual host the adorner decorates. A drag takes precedence over hover, hover
            /// outlines need permission to send orders, and busy cells are drawn in every case.
            /// </summary>
            protected override void OnRender(DrawingContext drawingContext)
			{
				if (_is_mouse_dragging)
				{
					if (_curr_column.column_type == ColumnType.Order)
					{
						var cell_top = _curr_row * _host._settings.row_height;
						var cell_left = _curr_column.x_left;
						_draw_cell(drawingContext, _navy_pen, cell_left, cell_top, _curr_column.settings.width);
                    }
				}
				else if (_is_mouse_over && _can_send_orders)
				{
					if (_curr_column.column_type == ColumnType.Bid || _curr_column.column_type == ColumnType.Ask)
					{
						var cell_top = _curr_row * _host._settings.row_height;
						var cell_left = _curr_column.x_left;
						Pen stroke = null;
						if (_curr_column.column_type == ColumnType.Bid)
							stroke = _is_mouse_down ? _bid_mouse_down_pen : _bid_pen;
						else
							stroke = _is_mouse_down ? _ask_mouse_down_pen : _ask_pen;
						_draw_cell(drawingContext, stroke, cell_left, cell_top, _curr_column.settings.width);
					}
				}
                foreach(var pair in _busy_cells)
				{
					var cell_top = pair.Key * _host._settings.row_height;
					foreach(var inner_pair in pair.Value)
					{
						switch (inner_pair.Key)
						{
							case ColumnType.Bid:
							case ColumnType.Ask:
                                // Busy cells are positioned from column widths at render time, so
                                // they follow columns resized after the order started.
                                _draw_cell(drawingContext, 
                                    inner_pair.Key == ColumnType.Bid ? _bid_busy_stroke : _ask_busy_stroke,
                                    _host._column_start(inner_pair.Key), cell_top,
                                    _host._column_width(inner_pair.Key));
                                break;
                            default:
                                break;
						}
					}
				}
			}
			private Cursor _evaluate_position()
            {
                return _evaluate_position(_host._column_for_point(Mouse.GetPosition(_host)), Mouse.GetPosition(_host), _host.columns);
            }
            /// <summary>
            /// Bid and Ask get a hand cursor, or a no-entry cursor without permission to send;
            /// everything else, and an empty column array, gets the arrow.
            /// </summary>
            Cursor _evaluate_position(Column column, Point point, Column[] columns)
            {
                if (columns.Length == 0)
                    return Cursors.Arrow;
                switch (column.column_type)
                {
                    case ColumnType.Bid:
                    case ColumnType.Ask:
                        if (!_can_send_orders)
                            return Cursors.No;
                        return Cursors.Hand;
                    default:
                        return Cursors.Arrow;
                }
            }
			private void _host_MouseEnter(object sender, MouseEventArgs e)
			{
                _is_mouse_over = true;
                InvalidateVisual();
            }
			private void _host_MouseMove(object sender, MouseEventArgs e)
			{
				// A plain mouse move means no drag is in progress, which drops the drag outline.
				_is_mouse_dragging = false;
                var current_posn = e.GetPosition(_host);                
                _set_current_row_and_column(current_posn);
			}
			private void _host_MouseLeave(object sender, MouseEventArgs e)
			{
				_is_mouse_over = false;
                InvalidateVisual();
			}
			/// <summary>
			/// A middle click on bid or ask shows a no-entry cursor when the selected algo cannot
			/// expand, or flashes the quantity box when the size is zero. When any link in the
			/// chain is null, the algo counts as expandable here. The mouse-down flag then switches
			/// the hover outline to its pressed pen.
			/// </summary>
			private void _host_PreviewMouseDown(object sender, MouseButtonEventArgs e)
			{
				if (_host._vm != null)
				{
                    var lastTradePoint = e.GetPosition(_host);
					var mouseOverColumnType = _host._column_for_point(lastTradePoint).column_type;
                    var canExpand = _host._vm.order_properties_vm?.selected_algo_definition?.algo_root?.can_expand ?? true;

					if(e.MiddleButton == MouseButtonState.Pressed && (mouseOverColumnType == ColumnType.Bid || mouseOverColumnType == ColumnType.Ask))
					{
						if(!canExpand)
						{
							_host.Cursor = Cursors.No;
						}
						if (canExpand)
						{
							if (_host._vm.size_calculator.value.GetValueOrDefault() == 0)
							{
								_host._vm.size_calculator.flash_error();
								_host.Cursor = Cursors.No;
							}
						}
					}
				}
				_is_mouse_down = true;
                InvalidateVisual();
			}
			private void _host_MouseUp(object sender, MouseButtonEventArgs e)
			{
                var current_posn = e.GetPosition(_host);
                _set_current_row_and_column(current_posn);
				_is_mouse_down = false;
				_is_mouse_dragging = false;
                InvalidateVisual();
			}
			/// <summary>
			/// Handling the event claims the drag; moves are accepted only over the Order column.
			/// The adorner redraws only when the cell changes or a drag begins.
			/// </summary>
			private void _host_DragOver(object sender, DragEventArgs e)
			{
				e.Handled = true;
				var pos = e.GetPosition(_host);
				var row = _host._row_for_point(pos);
				var column = _host._column_for_point(pos);
				e.Effects = column.column_type == ColumnType.Order ? DragDropEffects.Move : DragDropEffects.None;
				if (_curr_row != row || _curr_column != column || !_is_mouse_dragging)
				{
					_curr_row = row;
					_curr_column = column;
					_is_mouse_dragging = true;
					InvalidateVisual();
				}
			}
			private void _host_PreviewDrop(object sender, DragEventArgs e)
			{
				_is_mouse_dragging = false;
			}
			/// <summary>
			/// Scrolling moves the host under the pointer, so outlines are redrawn.
			/// </summary>
			private void _scroll_viewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
			{
				InvalidateVisual();
			}
            /// <summary>
            /// Insets the outline one pixel on each side: a 50 px column at x 162 gives a rectangle
            /// from 163 to 211, one row tall.
            /// </summary>
            private void _draw_cell(DrawingContext drawing_context, Pen stroke, double x, double y, double col_width)
			{
				drawing_context.DrawRectangle(null, stroke,
					new Rect(x + 1, y, col_width - 2, _host._settings.row_height));
			}
            /// <summary>
            /// The cursor is re-evaluated on every call, but the adorner redraws only when the row
            /// or column under the pointer changes.
            /// </summary>
            private void _set_current_row_and_column(Point current_posn)
            {
                var row = _host._row_for_point(current_posn);
                var column = _host._column_for_point(current_posn);
                _host.Cursor = _evaluate_position(column, current_posn, _host.columns);
                if (_curr_row != row || _curr_column != column)
                {
                    _curr_row = row;
                    _curr_column = column;
                    InvalidateVisual();
                }
            }
		}
    }
}
