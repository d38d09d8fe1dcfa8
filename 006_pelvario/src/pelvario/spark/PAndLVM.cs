/*
 * Builds the view model for a P&L grid. Each fills update from the orders model is regrouped into
 * one summary row per account, exchange, symbol, security, market data and security type. The rows
 * are then priced with the selected calculation type. Rows sit in an observable collection shown
 * through its default collection view, whose filter requires every column filter to pass, and any
 * filter change refreshes that view. Each change the view reports recomputes the aggregate totals
 * from the rows that pass, so the totals follow the filtering. Filter, sorting and grid-layout
 * states are read back through get_filters_states, get_sorting_states and get_grid_save_state so
 * the window can persist them.
 */
using briribex;
using briribex.api;
using briribex.api.orderman;
using briribex.api.position;
using briribex.shell;
using briribex.spark;
using pelvario.spark.filters;
using pelvario.config;
using pelvario.persist;
using briribex.config;
using GridSettings = pelvario.ui.settings.GridSettings;
using pelvario.ui;
using pelvario.ui.controls;
using static pelvario.ui.controls.DIYGrid;
using pelvario.ui.settings;
using pelvario.ui.shell;
using pelvario.ui.utility;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace pelvario.spark
{
    partial class PAndLVM : DisposableViewModelBase
    {
        /// <summary>
        /// Minimum gap between repricing passes in _calculate_pnl: a pass runs only when more than
        /// one second has gone by since _last_pnl_update_time.
        /// </summary>
        private static readonly TimeSpan _UPDATE_PERIOD = TimeSpan.FromSeconds(1);
        private static readonly TimeSpan _POSITION_UPDATE_PERIOD = TimeSpan.FromMilliseconds(333);

        private bool _use_position_service = false;

        private readonly IBus _bus;
        private readonly OrdersModel _orders_model;
        /// <summary>
        /// Market-data lookup fed by the bus's securities subscription; it is disposed together
        /// with the fills subscription through set_dispose.
        /// </summary>
        private readonly MDLookup _mdlookup;
        private IWindowSettingsManager<GridSettings> _settings_manager;

        #region Aggregate Fields

        /// <summary>
        /// Notifying backing property for the calculation type; its Changed event triggers a
        /// repricing pass over all rows.
        /// </summary>
        private readonly ViewModelBase.Property<pnl_calc_type> _selected_pnl_calc_type;
        /// <summary>
        /// Sums shown for the grid; _update_totals computes them from the rows the view currently
        /// lets through, not from every row.
        /// </summary>
        private double _total_aggregate_pnl;
        private double _total_aggregate_day_pnl;
        private double _total_aggregate_net_pos;
        private double _total_aggregate_buy_qty;
        private double _total_aggregate_sell_qty;

        #endregion

        /// <summary>
        /// Compared against _UPDATE_PERIOD to throttle _calculate_pnl; at its default value of
        /// DateTime.MinValue the elapsed time is huge, so the check passes.
        /// </summary>
        private DateTime _last_pnl_update_time;

        /// <summary>
        /// Rebuilt wholesale on each fills update; pnl_view wraps it, so the grid sees the filtered
        /// and sorted rows rather than this list directly.
        /// </summary>
        private ObservableCollection<PnLSummaryRow> _pnl_data;

        /// <summary>
        /// Filled by add_column in display order; it is also the source for sorting states and for
        /// the grid settings manager.
        /// </summary>
        public ObservableCollection<ColumnBase> columns { get; }

        public ICollectionView pnl_view { get; }

        public List<pnl_calc_type> pnl_calc_types { get; }

        public pnl_calc_type selected_pnl_calc_type
        { get { return _selected_pnl_calc_type.Value; }
          set { _selected_pnl_calc_type.Value = value; }}

        /// <summary>
        /// Each total setter raises change notification even when the value is unchanged, so every
        /// _update_totals pass notifies all five bindings.
        /// </summary>
        public double total_aggregate_pnl
        { get { return _total_aggregate_pnl; }
          set { _total_aggregate_pnl = value;  RaisePropertyChanged(nameof(total_aggregate_pnl)); }}
        
        public double total_aggregate_day_pnl
        { get { return _total_aggregate_day_pnl; }
          set { _total_aggregate_day_pnl = value;  RaisePropertyChanged(nameof(total_aggregate_day_pnl)); }}

        public double total_aggregate_net_pos
        { get { return _total_aggregate_net_pos; }
          set { _total_aggregate_net_pos = value;  RaisePropertyChanged(nameof(total_aggregate_net_pos)); }}

        public double total_aggregate_buy_qty
        { get { return _total_aggregate_buy_qty; }
          set { _total_aggregate_buy_qty = value;  RaisePropertyChanged(nameof(total_aggregate_buy_qty)); }}

        public double total_aggregate_sell_qty
        { get { return _total_aggregate_sell_qty; }
          set { _total_aggregate_sell_qty = value;  RaisePropertyChanged(nameof(total_aggregate_sell_qty)); }}

        /// <summary>
        /// Each filter reads one row field and is named after that field's property; the same
        /// instances feed the columns, the view filter and the persisted state.
        /// </summary>
        public IDataGridColumnPersistentFilter<PnLSummaryRow, string> account_filter { get; }
        public IDataGridColumnPersistentFilter<PnLSummaryRow, string> exchange_string_filter { get; }
        public IDataGridColumnPersistentFilter<PnLSummaryRow, string> symbol_filter { get; }
        public IDataGridColumnPersistentFilter<PnLSummaryRow, string> security_filter { get; }
        /// <summary>
        /// Integer quantity fields use the QtyMinMaxState range, while double-valued fields use
        /// DoubleMinMaxState.
        /// </summary>
        public IDataGridColumnPersistentFilter<PnLSummaryRow, QtyMinMaxState> start_position_filter { get; }
        public IDataGridColumnPersistentFilter<PnLSummaryRow, DoubleMinMaxState> start_pnl_filter { get; }
        public IDataGridColumnPersistentFilter<PnLSummaryRow, QtyMinMaxState> day_long_quantity_filter { get; }
        public IDataGridColumnPersistentFilter<PnLSummaryRow, QtyMinMaxState> day_short_quantity_filter { get; }
        public IDataGridColumnPersistentFilter<PnLSummaryRow, DoubleMinMaxState> raw_day_net_position_filter { get; }
        public IDataGridColumnPersistentFilter<PnLSummaryRow, DoubleMinMaxState> day_pnl_filter { get; }
        public IDataGridColumnPersistentFilter<PnLSummaryRow, QtyMinMaxState> total_net_position_filter { get; }
        public IDataGridColumnPersistentFilter<PnLSummaryRow, DoubleMinMaxState> total_pnl_filter { get; }
        public IDataGridColumnPersistentFilter<PnLSummaryRow, DoubleMinMaxState> pnl_price_filter { get; }
        /// <summary>
        /// The two weighted-average filters take part in the view filter but are given no column of
        /// their own.
        /// </summary>
        public IDataGridColumnPersistentFilter<PnLSummaryRow, DoubleMinMaxState> weighted_average_buy_filter { get; }
        public IDataGridColumnPersistentFilter<PnLSummaryRow, DoubleMinMaxState> weighted_average_sell_filter { get; }
        public IDataGridColumnPersistentFilter<PnLSummaryRow, SecurityType[]> security_type_filter { get; }
        public IDataGridColumnPersistentFilter<PnLSummaryRow, bool[]> has_day_trades_filter { get; }

        /// <summary>
        /// Snapshots each filter's current state for persistence; the constructor's load_state
        /// calls read the same FilterStates fields back.
        /// </summary>
        public PAndLWindowFactory.FilterStates get_filters_states()
            => new PAndLWindowFactory.FilterStates
            {
                account_regex = this.account_filter.get_state(),
                exchange_regex = this.exchange_string_filter.get_state(),
                symbol_regex = this.symbol_filter.get_state(),
                security_regex = this.security_filter.get_state(),
                start_net_pos = this.start_position_filter.get_state(),
                start_pnl = this.start_pnl_filter.get_state(),
                day_long_pos = this.day_long_quantity_filter.get_state(),
                day_short_pos = this.day_short_quantity_filter.get_state(),
                raw_day_net_pos = this.raw_day_net_position_filter.get_state(),
                day_pnl = this.day_pnl_filter.get_state(),
                total_net_pos = this.total_net_position_filter.get_state(),
                total_pnl = this.total_pnl_filter.get_state(),
                pnl_price = this.pnl_price_filter.get_state(),
                security_types = this.security_type_filter.get_state(),
                has_day_trades = this.has_day_trades_filter.get_state(),
            };

        /// <summary>
        /// Derives sorting criteria from the view's current sort, matched against the column list.
        /// </summary>
        public List<SortingCriteria> get_sorting_states()
            => pnl_view.get_sorting_criteria(columns);

        public SimpleGridSettingsManager<PnLSummaryRow> grid_settings_manager { get; }

        /// <summary>
        /// Returns null when the settings manager holds no per-instance settings; otherwise it
        /// returns what grid_settings_manager.create produces for the current columns.
        /// </summary>
        public GridSettings get_grid_save_state()
        {
            if (_settings_manager.instance_settings == null) {
                return null; }
            return grid_settings_manager.create();
        }

        /// <summary>
        /// Rows are the fills of on_fill_tuples grouped by account and security, priced with the
        /// bus's market data; filters, sorting and the calculation type start from startup_data.
        /// </summary>
        public PAndLVM(IBus bus, OrdersModel orders_model, PAndLWindowFactory.PAndLStartupData startup_data,
            IWindowSettingsManager<GridSettings> settings_manager)
        {
            _bus = bus;
            _orders_model = orders_model;
            _settings_manager = settings_manager;
            // The lookup receives, from the bus, a dictionary of security market data keyed by
            // uint; _get_security_md reads it by security id.
            _mdlookup = new MDLookup(bus.subscribe<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag));
            // Registers the calculation type as a notifying property seeded from the startup data,
            // then hooks repricing to its changes.
            _selected_pnl_calc_type = backing(nameof(selected_pnl_calc_type), startup_data.calc_type);
            _selected_pnl_calc_type.Changed += pnl_calc_type_changed;
            // Lists every value of the enum for the calculation type selector.
            pnl_calc_types = EnumHelper.get_values<pnl_calc_type>().ToList();
            _pnl_data = new ObservableCollection<PnLSummaryRow>();
            columns = new ObservableCollection<ColumnBase>();

            // Every filter is built before its saved state is loaded and before any column binds
            // to it.
            account_filter = new RegexFilterVM<PnLSummaryRow>(r => r.account, nameof(PnLSummaryRow.account));
            exchange_string_filter = new RegexFilterVM<PnLSummaryRow>(r => r.exchange_string, nameof(PnLSummaryRow.exchange_string));
            symbol_filter = new RegexFilterVM<PnLSummaryRow>(r => r.symbol, nameof(PnLSummaryRow.symbol));
            security_filter = new RegexFilterVM<PnLSummaryRow>(r => r.security_text, nameof(PnLSummaryRow.security_text));
            start_position_filter = new QtyMinMax<PnLSummaryRow>(r => r.start_net_position, nameof(PnLSummaryRow.start_net_position));
            start_pnl_filter = new DoubleMinMax<PnLSummaryRow>(r => r.start_pnl, nameof(PnLSummaryRow.start_pnl));
            day_long_quantity_filter = new QtyMinMax<PnLSummaryRow>(r => r.day_long_quantity, nameof(PnLSummaryRow.day_long_quantity));
            day_short_quantity_filter = new QtyMinMax<PnLSummaryRow>(r => r.day_short_quantity, nameof(PnLSummaryRow.day_short_quantity));
            raw_day_net_position_filter = new DoubleMinMax<PnLSummaryRow>(r => r.raw_day_net_position, nameof(PnLSummaryRow.raw_day_net_position));
            day_pnl_filter = new DoubleMinMax<PnLSummaryRow>(r => r.day_pnl, nameof(PnLSummaryRow.day_pnl));
            total_net_position_filter = new QtyMinMax<PnLSummaryRow>(r => r.total_net_position, nameof(PnLSummaryRow.total_net_position));
            total_pnl_filter = new DoubleMinMax<PnLSummaryRow>(r => r.total_pnl, nameof(PnLSummaryRow.total_pnl));
            pnl_price_filter = new DoubleMinMax<PnLSummaryRow>(r => r.pnl_price, nameof(PnLSummaryRow.pnl_price));
            weighted_average_buy_filter = new DoubleMinMax<PnLSummaryRow>(r => r.weighted_average_buy, nameof(PnLSummaryRow.weighted_average_buy));
            weighted_average_sell_filter = new DoubleMinMax<PnLSummaryRow>(r => r.weighted_average_sell, nameof(PnLSummaryRow.weighted_average_sell));
            security_type_filter = DiscreteValuesFilterVM.Create<PnLSummaryRow, SecurityType>(EnumHelper.get_values<SecurityType>().ToArray(), r => r.security_type, nameof(PnLSummaryRow.security_type));
            has_day_trades_filter = DiscreteValuesFilterVM.Create<PnLSummaryRow, bool>(new[] { true, false }, r => r.has_day_trades, nameof(PnLSummaryRow.has_day_trades));

            // Saved filter states are applied only when the startup data carries them; otherwise
            // the filters keep their initial state.
            var f = startup_data.filters;
            if (f != null)
            {
                account_filter.load_state(f.account_regex);
                exchange_string_filter.load_state(f.exchange_regex);
                symbol_filter.load_state(f.symbol_regex);
                security_filter.load_state(f.security_regex);
                start_position_filter.load_state(f.start_net_pos);
                start_pnl_filter.load_state(f.start_pnl);
                day_long_quantity_filter.load_state(f.day_long_pos);
                day_short_quantity_filter.load_state(f.day_short_pos);
                raw_day_net_position_filter.load_state(f.raw_day_net_pos);
                day_pnl_filter.load_state(f.day_pnl);
                total_net_position_filter.load_state(f.total_net_pos);
                total_pnl_filter.load_state(f.total_pnl);
                pnl_price_filter.load_state(f.pnl_price);
                security_type_filter.load_state(f.security_types);
                has_day_trades_filter.load_state(f.has_day_trades);
            }

            // Names of the filter templates the columns use, one for each filter kind.
            const string regex = "RegexTemplate", qty = "UIntMinMaxTemplate", dbl = "DoubleMinMaxTemplate", discrete = "DiscreteValuesTemplate";
            var right = HorizontalAlignment.Right;
            // Each column pairs a display-text getter with the row property used for sorting, a
            // width, its filter and its template; the three P&L columns also take a background
            // brush getter.
            add_column(PAndLView.Columns.Account, "Account", r => r.account, nameof(PnLSummaryRow.account), 80, account_filter, regex);
            add_column(PAndLView.Columns.Exchange, "Exchange", r => r.exchange_string, nameof(PnLSummaryRow.exchange_string), 86, exchange_string_filter, regex);
            add_column(PAndLView.Columns.Symbol, "Symbol", r => r.symbol, nameof(PnLSummaryRow.symbol), 78, symbol_filter, regex);
            add_column(PAndLView.Columns.Security, "Security", r => r.security_text, nameof(PnLSummaryRow.security_text), 80, security_filter, regex);
            add_column(PAndLView.Columns.SecurityType, "Security Type", r => r.security_type.ToString(), nameof(PnLSummaryRow.security_type), 96, security_type_filter, discrete);
            // Numeric columns are right-aligned, and Traded Today is centred.
            add_column(PAndLView.Columns.StartNetPos, "Open Pos", r => r.start_net_position.ToString(), nameof(PnLSummaryRow.start_net_position), 100, start_position_filter, qty, right);
            add_column(PAndLView.Columns.StartPNL, "Open PnL", r => r.start_pnl_text, nameof(PnLSummaryRow.start_pnl), 80, start_pnl_filter, dbl, right, r => r.start_pnl_background);
            add_column(PAndLView.Columns.DayLong, "Day Long", r => r.day_long_quantity.ToString(), nameof(PnLSummaryRow.day_long_quantity), 80, day_long_quantity_filter, qty, right);
            add_column(PAndLView.Columns.DayShort, "Day Short", r => r.day_short_quantity.ToString(), nameof(PnLSummaryRow.day_short_quantity), 80, day_short_quantity_filter, qty, right);
            add_column(PAndLView.Columns.RawDayPos, "Raw Day Pos", r => r.raw_day_net_position.ToString(), nameof(PnLSummaryRow.raw_day_net_position), 80, raw_day_net_position_filter, dbl, right);
            add_column(PAndLView.Columns.DayPNL, "Day PnL", r => r.day_pnl_text, nameof(PnLSummaryRow.day_pnl), 80, day_pnl_filter, dbl, right, r => r.day_pnl_background);
            add_column(PAndLView.Columns.TotalNetPos, "Total Net Pos", r => r.total_net_position.ToString(), nameof(PnLSummaryRow.total_net_position), 100, total_net_position_filter, qty, right);
            add_column(PAndLView.Columns.TotalPNL, "Total PnL", r => r.total_pnl_text, nameof(PnLSummaryRow.total_pnl), 80, total_pnl_filter, dbl, right, r => r.total_pnl_background);
            add_column(PAndLView.Columns.PNLPrice, "PnL Price", r => r.pnl_price_text, nameof(PnLSummaryRow.pnl_price), 80, pnl_price_filter, dbl, right);
            add_column(PAndLView.Columns.TradedToday, "Traded Today", r => r.has_day_trades_text, nameof(PnLSummaryRow.has_day_trades), 100, has_day_trades_filter, discrete, HorizontalAlignment.Center);

            // All seventeen filters, including the two weighted-average ones, take part in row
            // filtering.
            var filters = new IDataGridColumnFilter<PnLSummaryRow>[] { account_filter, exchange_string_filter, symbol_filter, security_filter,
                start_position_filter, start_pnl_filter, day_long_quantity_filter, day_short_quantity_filter, raw_day_net_position_filter,
                day_pnl_filter, total_net_position_filter, total_pnl_filter, pnl_price_filter, weighted_average_buy_filter,
                weighted_average_sell_filter, security_type_filter, has_day_trades_filter };
            // Uses the default view of the row collection, so any other binding to _pnl_data
            // shares this same filter and sort.
            pnl_view = System.Windows.Data.CollectionViewSource.GetDefaultView(_pnl_data);
            // A row is shown only when every filter accepts it; All stops at the first filter that
            // rejects the row.
            pnl_view.Filter = o => filters.All(flt => flt.filter((PnLSummaryRow)o));
            // Any filter change re-evaluates every row, and the reset the view raises recomputes
            // the totals.
            foreach (var flt in filters)
                flt.filter_changed += () => pnl_view.Refresh();
            pnl_view.SetSortingCriteria(startup_data.sorting_criterion);
            // Totals are recomputed on each change the view reports, including each row added
            // during a fills update.
            pnl_view.CollectionChanged += Pnl_view_CollectionChanged;

            // Applies saved grid settings to the columns when a settings manager is supplied;
            // without one the columns keep the widths given above.
            grid_settings_manager = new SimpleGridSettingsManager<PnLSummaryRow>(columns);
            if (_settings_manager != null)
                grid_settings_manager.load_from(_settings_manager.current_settings());

            // Each fills update regroups every fill into the rows (one per account and security).
            set_dispose(new CompositeDisposable(_mdlookup,
                orders_model.on_fill_tuples.OnDispatcher().Subscribe(u => {
                    // The handler runs on the dispatcher, and clearing first means rows are
                    // rebuilt from the full fill state each time rather than patched.
                    _pnl_data.Clear();
                    // Fills share a row only when all six key fields are equal under tuple
                    // equality, including the looked-up market data, so differing market data
                    // gives separate rows.
                    foreach (var g in u.state.Values.Select(create_pnl_data)
                                 .GroupBy(d => (d.account, d.exchange, d.symbol, d.security, d.sec_md, d.security_type)))
                        _pnl_data.Add(create_fills_row(g));
                    // Repricing after the rebuild is still subject to the one-second throttle in
                    // _calculate_pnl.
                    _calculate_pnl();
                })));
        }

        #region Calculation methods

        /// <summary>
        /// Keeps the totals in step with whatever the filtered view currently holds.
        /// </summary>
        private void Pnl_view_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            _update_totals();
        }

        /// <summary>
        /// Reprices all rows with the new type, subject to the same throttle as fills updates.
        /// </summary>
        private void pnl_calc_type_changed(pnl_calc_type oldval, pnl_calc_type newval)
        {
            _calculate_pnl();
        }

        /// <summary>
        /// Detaches the view and calculation-type handlers so that neither event source keeps
        /// calling into this instance.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            pnl_view.CollectionChanged -= Pnl_view_CollectionChanged;
            _selected_pnl_calc_type.Changed -= pnl_calc_type_changed;
        }

        /// <summary>
        /// Sums over the view rather than _pnl_data, so rows hidden by filters are excluded; the
        /// null check covers calls made before pnl_view is assigned.
        /// </summary>
        private void _update_totals()
        {
            if(pnl_view != null)
            {
                // Rows whose total P&L is NaN are skipped for both P&L sums, because one NaN would
                // make the whole sum NaN; for example, rows of 10, NaN and -4 total 6.
                total_aggregate_pnl = pnl_view.Cast<PnLSummaryRow>()
                                          .Where(r => !double.IsNaN(r.total_pnl))
                                          .Sum(r => r.total_pnl);
                total_aggregate_day_pnl = pnl_view.Cast<PnLSummaryRow>()
                                                .Where(r => !double.IsNaN(r.total_pnl))
                                                .Sum(r => r.day_pnl);
                // Position and quantity sums take every visible row, with no NaN check.
                total_aggregate_net_pos = pnl_view.Cast<PnLSummaryRow>()
                                                .Sum(r => r.total_net_position);
                total_aggregate_buy_qty = pnl_view.Cast<PnLSummaryRow>()
                                                .Sum(r => r.day_long_quantity);
                total_aggregate_sell_qty = pnl_view.Cast<PnLSummaryRow>()
                                                .Sum(r => r.day_short_quantity);
            }
        }

        /// <summary>
        /// Runs a pass only when more than _UPDATE_PERIOD has elapsed since _last_pnl_update_time;
        /// any pass that clears the time check recomputes the totals.
        /// </summary>
        private void _calculate_pnl()
        {
            if(DateTime.Now.Subtract(_last_pnl_update_time) > _UPDATE_PERIOD)
            {
                foreach(var r in _pnl_data)
                {
                    // With none selected, rows keep their current P&L values and only the totals
                    // are recomputed.
                    if(_selected_pnl_calc_type.Value != pnl_calc_type.none)
                    {
                        r.update_pnl(_selected_pnl_calc_type.Value);
                    }
                }
                _update_totals();
            }
        }
        #endregion

        /// <summary>
        /// A null security passes a null id to the lookup.
        /// </summary>
        private SecurityMD? _get_security_md(SecurityImmutable? si)
                => _mdlookup.get_md(si?.Id);

        /// <summary>
        /// Pairs a fill tuple with its security's market data, which then becomes part of the
        /// grouping key.
        /// </summary>
        private PnLData create_pnl_data(FillTuple ft) 
                => new PnLData(ft, _get_security_md(ft.security));

        /// <summary>
        /// Day long and day short exclude start-of-day fills, total net counts every fill, and
        /// start net counts only start-of-day fills. For example, a Sod buy of 100 with day fills
        /// buying 30 and selling 50 gives day long 30, day short 50, total net 80 and start net
        /// 100. The NaN pair fills the raw day long and short slots that position rows supply.
        /// Average buy and sell prices weight LastPrice by buy or sell quantity.
        /// </summary>
        private PnLSummaryRow create_fills_row(
                IGrouping<(string, Venue?, string, SecurityImmutable?, SecurityMD?, SecurityType?), PnLData> grouping) 
                => new PnLSummaryRow(
                        _selected_pnl_calc_type.Value, grouping.Key,
                        grouping.Where(y => y.fill.FillKind != Fill.Types.FillKind.Sod)
                                .Sum(y => (long)y.buy_quantity),
                        grouping.Where(y => y.fill.FillKind != Fill.Types.FillKind.Sod)
                                .Sum(y => (long)y.sell_quantity),
                        grouping.Sum(y => (long)(y.buy_quantity - y.sell_quantity)),
                        grouping.Where(y => y.fill.FillKind == Fill.Types.FillKind.Sod)
                                .Sum(y => (long)(y.buy_quantity - y.sell_quantity)),
                        double.NaN, double.NaN,
                        grouping.weighted_average(
                                    y => y.fill.LastPrice,
                                    y => y.buy_quantity),
                        grouping.weighted_average(
                                    y => y.fill.LastPrice,
                                    y => y.sell_quantity),
                        grouping.Select(i => i.fill), null);

        /// <summary>
        /// Builds a row from a security and a position unit instead of fills. Key fields come from
        /// the security, null-propagated when it is absent, plus the position's account.
        /// Quantities, raw day positions and average prices come from the position unit, and no
        /// fills are attached.
        /// </summary>
        private PnLSummaryRow create_position_row(
                (SecurityImmutable?, PositionUnitImmutable) p) 
            => new PnLSummaryRow(
                    this._selected_pnl_calc_type.Value,
                    (p.Item2.Account, p.Item1?.Exchange, p.Item1?.Symbol, p.Item1, this._get_security_md(p.Item1),
                     p.Item1?.security_type()),
                    (long)p.Item2.DayLongPos, (long)p.Item2.DayShortPos,
                    (long)p.Item2.total_pos(), (long)p.Item2.sod_pos(),
                    p.Item2.raw_day_long_pos(), p.Item2.raw_day_short_pos(),
                    p.Item2.DayLongAvgPrice, p.Item2.DayShortAvgPrice,
                    null, p.Item2);

        /// <summary>
        /// Creates a text column keyed by the view's column enum, with its id from the window
        /// factory's col_id. It binds the column's filter and template and appends it, so call
        /// order sets the initial column order.
        /// </summary>
        private void add_column(
                PAndLView.Columns key,
                string header, Func<PnLSummaryRow, string> get_text,
                string sort_prop,
                double width,
                IDataGridColumnFilter filter,
                string filter_template,
                HorizontalAlignment h_align=HorizontalAlignment.Left,
                Func<PnLSummaryRow, Brush> get_background=null)
        {
            var new_column = new RenderTextColumn<PnLSummaryRow, PAndLView.Columns>(
                        key,
                        get_text,
                        filter, filter_template,
                        get_background)
                { Header=header,
                    Width=width,
                    sort_member_path=sort_prop,
                    horizontal_alignment=h_align,
                    id=PAndLWindowFactory.col_id(key) };

            columns.Add(new_column);
        }
    }
}
