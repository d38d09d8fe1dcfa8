/*
 * Feeds a fills grid. It builds one column per FillsView.Columns entry, and each column pairs a
 * renderer, a persisted filter and a comparer. All of them go to a DIYGridRowsManager, which turns
 * the filter and sort state into a predicate and a comparer. Fill updates from fills_source are
 * handled on the dispatcher: each one is cached as the latest table, sets total_row_count and is
 * broadcast through a private event to an internal observable, which replays the cached table as a
 * snapshot to every new subscriber. RXCollection.connect filters and sorts that stream into rows,
 * creating a Row for each new tuple and updating existing rows in place.
 */
using briribex.api;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Data;
using System.Windows.Media;
using briribex.api.core;
using briribex.api.orderman;
using briribex.collections;
using briribex.shell;
using briribex.shell.fills;
using briribex.spark;
using briribex.utils;
using briribex.utils.csv;
using pelvario.collections;
using pelvario.persist;
using pelvario.spark.filters;
using pelvario.spark.utilities;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.converters;
using pelvario.ui.settings;
using pelvario.ui.shell;
using pelvario.ui.spark;
using pelvario.ui.utility;
using static briribex.api.core.ObservableUpdateExtensions;
using static briribex.shell.FillsWindowFactory;
using static pelvario.spark.filters.DiscreteValuesFilterVM;
using static pelvario.spark.utilities.OrderDataHelper;
using static pelvario.utils.TableUpdateTransformExtensions;

namespace pelvario.spark
{
    /// <summary>
    /// Grid view model that handles sorting requests by forwarding them to the rows manager, which
    /// also owns the current filter and sort state.
    /// </summary>
    internal class FillsVM : DisposableViewModelBase, IHandleGridSorting
    {
        /// <summary>
        /// Supplies the algo order list, user and account subscriptions, all-algo updates and the
        /// order metadata that each Row looks up.
        /// </summary>
        private readonly OrdersModel _model;
        /// <summary>
        /// Built at the end of the constructor from the column data; get_filters,
        /// get_sorting_criterion and on_sorting all read or change its state.
        /// </summary>
        private readonly DIYGridRowsManager<FillTuple, FillsView.Columns, FillsFilterStates> _rows_manager;
        private readonly ObservableKeyedCollection<DIYGrid.ColumnBase, FillsView.Columns> _columns =
            new ObservableKeyedCollection<DIYGrid.ColumnBase, FillsView.Columns>(_col_key);
        /// <summary>
        /// Kept in step with the column data by ObservableAutoWrapper.connect in the constructor,
        /// so columns are never added here directly.
        /// </summary>
        public ObservableCollection<DIYGrid.ColumnBase> columns { get; } =
            new ObservableCollection<DIYGrid.ColumnBase>();

        /// <summary>
        /// Filled and reordered by RXCollection.connect, so it holds only the fills that pass the
        /// current filters.
        /// </summary>
        public ObservableCollection<Row> rows { get; } = new ObservableCollection<Row>();

        /// <summary>
        /// Counts every fill in the latest update's state before any grid filter is applied, so it
        /// can be larger than rows.Count.
        /// </summary>
        public int total_row_count
        {
            get { return _total_row_count; }
        }

        /// <summary>
        /// May be null; each use below is guarded, and without it no layout is loaded, saved or
        /// followed.
        /// </summary>
        private IWindowSettingsManager<GridSettings> _settings_manager;
        private int _total_row_count;
        /// <summary>
        /// Subscribers are added and removed only by the unfiltered_fills observable built in the
        /// constructor.
        /// </summary>
        private event Action<TableUpdate<FillTuple, string>> _unfiltered_fills_changed;

        public SimpleGridSettingsManager<Row> grid_settings_manager { get; }
        /// <summary>
        /// Returns null when no instance settings have been assigned; otherwise it returns a fresh
        /// snapshot of the current column layout.
        /// </summary>
        public GridSettings get_grid_save_state() =>
            _settings_manager?.instance_settings is null ? null : grid_settings_manager.create();

        public FillsFilterStates get_filters() => _rows_manager.get_filters();
        public IEnumerable<SortingCriteria> get_sorting_criterion() => _rows_manager.get_sorting_criterion();
        public void on_sorting(object sender, DIYGridSortingEventArgs e) => _rows_manager.on_sorting(e);

        /// <summary>
        /// Derives the fill source from the settings, restricting it to the listed orders when any
        /// are given, then defers to the main constructor.
        /// </summary>
        public FillsVM(IBus bus, OrdersModel model, FillsSettings settings,
            IWindowSettingsManager<GridSettings> settings_manager) : this(bus, model, settings,
            _get_observable(bus, model, settings), settings_manager)
        {
        }

        public FillsVM(IBus bus, OrdersModel model, FillsSettings settings,
            IObservable<TableUpdate<FillTuple, string>> fills_source,
            IWindowSettingsManager<GridSettings> settings_manager)
        {
            _model = model;
            _settings_manager = settings_manager;

            var col_tups =
                new ObservableKeyedCollection<DIYGridColumnData<FillTuple, FillsView.Columns, FillsFilterStates>,
                        FillsView.Columns>(c => c.key);

            // Builds a text column with its persisted id, header and width, then registers it
            // through _col2 with the same filter the column shows.
            void col<TFilter>(FillsView.Columns col_key, string header, Func<Row, string> get_text,
                IDataGridColumnPersistentFilter<FillTuple, TFilter> filter, string filter_template,
                double width) => _col2(col_key,
                new DIYGrid.RenderTextColumn<Row, FillsView.Columns>(col_key, get_text, filter, filter_template)
                {
                    id = col_id(col_key),
                    Header = header,
                    Width = width
                }, filter);

            // Pairs the column with its filter and the comparer for its key, so display, filtering
            // and sorting of one column stay together under one key.
            void _col2<TFilter>(FillsView.Columns col_key, DIYGrid.ColumnBase col,
                IDataGridColumnPersistentFilter<FillTuple, TFilter> filter) => col_tups.Add(col_key,
                DIYGridColumnData.create<FillTuple, FillsView.Columns, FillsFilterStates, TFilter>(col, filter,
                    _get_column_comparer(col_key)));

            #region I. create columns

            // The security options come from distinct securities in the fill stream, keyed by
            // symbol. Added and changed values add options, and removed values and the old side of
            // changes remove them. A fill without a security maps to the default security both
            // here and in the row value.
            col(FillsView.Columns.Security, "Security", r => r.security.ToString(),
                DiscreteValuesFilterVM.Create<FillTuple, SecurityImmutable, SecurityCriteria>(
                    pelvario.utils.TableUpdateTransformExtensions.distinct_on(fills_source,
                            ft => ft.security?.Symbol ?? string.Empty,
                            ft => ft.security ?? SecurityDataHelper.Defaults.SecurityImmutable, s => s.Id)
                        .Select(t => (t.added.Concat(t.changed), t.removed.Concat(t.changes.Select(ch => ch.Old)))),
                    r => r.security ?? SecurityDataHelper.Defaults.SecurityImmutable,
                    SecurityCriteria.from_securities, SecurityCriteriaExtensions.get_to_securities(bus), null,
                    SecurityDataHelper.EqualityComparer.IDComparer, Comparer<SecurityImmutable>.Default),
                "DiscreteValuesTemplate", 80d);

            // Uses the same distinct stream projected to symbols. Empty symbols are dropped, so a
            // fill with no security is never offered as an option, although its row value is an
            // empty string.
            col(FillsView.Columns.Symbol, "Symbol", r => r.security.Symbol,
                DiscreteValuesFilterVM.Create<FillTuple, string, string[]>(
                    pelvario.utils.TableUpdateTransformExtensions.distinct_on(fills_source,
                            ft => ft.security?.Symbol ?? string.Empty,
                            ft => (ft.security ?? SecurityDataHelper.Defaults.SecurityImmutable).Symbol, s => s)
                        .Filter(s => !s.IsNullOrEmpty())
                        .Select(t => (t.added.Concat(t.changed), t.removed.Concat(t.changes.Select(ch => ch.Old)))),
                    ft => ft.security?.Symbol ?? string.Empty, vals => vals.ToArray(),
                    vals => Observable.Return(vals), "symbol", null, null),
                "DiscreteValuesTemplate", 78d);

            // One comparer and one grouping on the "group" property are shared by the order-type
            // and root-algo option lists.
            var algo_data_cmp = AlgoCollectionHelper.algo_data_vm_comparer.to_non_generic();
            var group_desc = new PropertyGroupDescription("group");

            // Persists its state as order-type strings. On load each string becomes an AlgoID
            // through AlgoKey.from_order_type. On save, only keys whose mode is OrderType are
            // kept, and a null array or list counts as empty.
            var expanding_algos_filter =
                pelvario.spark.filters.DiscreteValuesFilterVM.CreateTableUpdate<FillTuple, AlgoDataVM, AlgoID, string[]>(
                    ft => new AlgoDataVM(ft.algo ?? AlgoData.empty, null), AlgoDataVM.id_fn,
                    ots => Array.ConvertAll(ots ?? Array.Empty<string>(),
                        ot => AlgoID.from_algo_key(AlgoKey.from_order_type(ot))),
                    ids => ids.empty_if_null().Select(AlgoID.to_algo_key)
                        .Where(k => k.mode == AlgoKey.Mode.OrderType).Select(k => k.order_type).ToArray(),
                    out var exp_algo_src, out var exp_algo_list, null);
            exp_algo_list.CustomSort = algo_data_cmp;
            exp_algo_list.GroupDescriptions.Add(group_desc);
            // Seeds the order-type options once, with every algo order the factory knows when the
            // view model is built.
            exp_algo_src.OnNext(TableUpdate<AlgoDataVM, AlgoID>.mk_empty(AlgoDataVM.id_fn)
                .with_added(_model.factory.all_algo_orders().Select(kv =>
                    AlgoDataVM.from_data(kv.Value, default))));

            // Binds to Row.badge_fill and Row.display_name, and sorts through the order_type
            // property.
            _col2(FillsView.Columns.OrderType,
                new DIYGrid.OrderTypeColumn<FillsView.Columns>(FillsView.Columns.OrderType,
                    new Binding("badge_fill"), new Binding("display_name"), expanding_algos_filter, "Order Type")
                { id = col_id(FillsView.Columns.OrderType), sort_member_path = "order_type" }, expanding_algos_filter);

            // The root-algo options start empty and are filled by the subscribe_all_algos
            // subscription added to _dispose below.
            var root_expanding_algos_filter =
                pelvario.spark.filters.DiscreteValuesFilterVM.CreateTableUpdate<FillTuple, AlgoDataVM, AlgoID>(
                    ft => new AlgoDataVM(ft.root_algo ?? AlgoData.empty, null), AlgoDataVM.id_fn,
                    out var root_exp_algo_src, out var root_exp_algo_list, null);
            root_exp_algo_list.CustomSort = algo_data_cmp;
            root_exp_algo_list.GroupDescriptions.Add(group_desc);

            // Row exposes root_algo_badge_color as a Color, so the binding needs
            // ColorToBrushConverter to produce a brush.
            _col2(FillsView.Columns.RootAlgoType, new DIYGrid.OrderTypeColumn<FillsView.Columns>(
                FillsView.Columns.RootAlgoType,
                new Binding("root_algo_badge_color") { Converter = new ColorToBrushConverter() },
                new Binding("root_algo_display_name"), root_expanding_algos_filter, "Root Algo")
            {
                id = col_id(FillsView.Columns.RootAlgoType),
                sort_member_path = "root_algo_order_type",
            }, root_expanding_algos_filter);

            // Offers only Buy and Sell. The same filter instance drives both the column's filter
            // UI and the row predicate.
            var side_filter = discrete(new[] { Side.Buy, Side.Sell }, ft => ft.fill.Side);
            _col2(FillsView.Columns.Side, new DIYGrid.SideColumn<Row, FillsView.Columns>(FillsView.Columns.Side,
                r => r.side, side_filter)
            { id = col_id(FillsView.Columns.Side) }, side_filter);

            // Shows, for example, "3/7 2:05:09 PM". The time filter tests the fill timestamp
            // converted to UTC, the same value Row.fill_time shows.
            col(FillsView.Columns.FillTime, "Fill Time", r => r.fill_time.ToString("M/d h:mm:ss tt"),
                new TimeFilterVM<FillTuple>(ft => ft.fill.Timestamp.to_utc_time(), null), "TimeFilterTemplate", 112d);

            // The user options track the factory's user list, ordered. A fill without an order is
            // filtered as the empty string.
            col(FillsView.Columns.User, "User", r => r.user,
                discrete_observed(_model.factory.subscribe_users().Select(d => d.Values.Ordered()),
                    ft => (ft.order.HasValue ? OrderUtils.user(ft.order.Value) : null) ?? string.Empty),
                "DiscreteValuesTemplate", 53d);

            // The account options track the factory's account subscription, ordered, and each fill
            // is tested on its own account string.
            col(FillsView.Columns.Account, "Account", r => r.account,
                discrete_observed(_model.factory.subscribe_accounts().Select(d => d.Values.Ordered()),
                    ft => ft.account),
                "DiscreteValuesTemplate", 80d);

            // Offers every Venue value, whether or not any fill uses it.
            col(FillsView.Columns.Exchange, "Exchange", r => r.exchange.ToString(),
                discrete(EnumHelper.get_values<Venue>().ToArray(), ft => ft.security.exchange_or_default()),
                "DiscreteValuesTemplate", 86d);

            // A fill without an order is filtered and sorted as default(TimeInForce), and
            // Row.time_in_force reads the default order record, so all three agree.
            col(FillsView.Columns.TimeInForce, "TIF", r => r.time_in_force.ToString(),
                discrete(EnumHelper.get_values<TimeInForce>().ToArray(),
                    ft => ft.order.HasValue ? ft.order.Value.time_in_force() : default(TimeInForce)),
                "DiscreteValuesTemplate", 47d);


            // Filters on the fill's LastShares as a double, shown with the unsigned-integer
            // min/max template.
            col(FillsView.Columns.Size, "Qty", r => r.size.ToString(),
                new DoubleMinMax<FillTuple>(ft => ft.fill.LastShares, null), "UIntMinMaxTemplate", 48);

            // The displayed price goes through the row's own format_price, while the filter tests
            // the raw LastPrice.
            col(FillsView.Columns.Price, "Price", r => r.format_price(r.price),
                new DoubleMinMax<FillTuple>(ft => ft.fill.LastPrice, null), "DoubleMinMaxTemplate",
                68);

            // Offers every FillKind value and tests each fill's own kind.
            col(FillsView.Columns.FillKind, "Fill Kind", r => r.fill_kind.ToString(),
                discrete(EnumHelper.get_values<Fill.Types.FillKind>().ToArray(), ft => ft.fill.FillKind),
                "DiscreteValuesTemplate", 70d);

            // Offers every FillStatus value and tests each fill's own status.
            col(FillsView.Columns.FillStatus, "Fill Status", r => r.fill_status.ToString(),
                discrete(EnumHelper.get_values<Fill.Types.FillStatus>().ToArray(), ft => ft.fill.FillStatus),
                "DiscreteValuesTemplate", 70d);

            // The regex filter tests the raw FillKey string.
            col(FillsView.Columns.FillKey, "Fill Key", r => r.fill_key.ToString(), new RegexFilterVM<FillTuple>(ft =>
                    ft.fill.FillKey,
                null), "RegexTemplate", 68);

            // A fill without an order yields a null string for the regex to test.
            col(FillsView.Columns.OrderKey, "Order Key", r => r.order_key.ToString(),
                new RegexFilterVM<FillTuple>(ft => ft.order?.Key.ToString(), null), "RegexTemplate", 78);

            // A fill without a security yields a null string for the regex to test.
            col(FillsView.Columns.SecurityKey, "Security Key", r => r.security_key.ToString(),
                new RegexFilterVM<FillTuple>(ft => ft.security?.Id.ToString(), null), "RegexTemplate", 90);

            #endregion

            // The selector exposes each entry as its (column, key) pair, and the row predicate
            // comes from FillsFilterStates.build_predicate.
            _rows_manager = DIYGridRowsManager.create("Fills", FillsView.Columns.FillKey, col_tups,
                col_tups.WrapSelector(t => (t.col, t.key)), _get_column_comparer, fs => fs.build_predicate());

            // Saves and restores layout for the columns and rows above, and starts with an empty
            // feature-flag map.
            grid_settings_manager = new SimpleGridSettingsManager<Row>(columns,
                new Dictionary<string, GridColumnSettingsFeatureFlags>(), rows);

            // Loads the manager's current settings before any saved instance settings are assigned
            // below.
            if (_settings_manager != null)
                grid_settings_manager.load_from(_settings_manager.current_settings());


            // Starts empty, so a subscriber that arrives before the first fill update gets an
            // empty snapshot instead of nothing.
            var last_unfiltered_fills = TableUpdate<FillTuple, string>.mk_empty(FillTuple.key_fn);
            // Each subscriber first gets a snapshot of the latest table and then every later
            // update, so the rows pipeline can rebuild from full state. Disposing the subscription
            // detaches its handler from the event.
            var unfiltered_fills = Observable.Create<TableUpdate<FillTuple, string>>(o =>
            {
                o.OnNext(last_unfiltered_fills.as_snapshot());

                _unfiltered_fills_changed += o.OnNext;
                return Disposable.Create(() => { _unfiltered_fills_changed -= o.OnNext; });
            });

            // Saved grid settings are applied only when they exist and a settings manager is
            // present to hold them.
            if (settings.grid != null && _settings_manager != null)
            {
                _settings_manager.instance_settings = settings.grid;
            }

            // With no saved filters, fill time defaults to CMEOpen mode from today to tomorrow,
            // both taken from the local date at construction.
            _rows_manager.on_settings(settings.filters ?? new FillsFilterStates { fill_time =
                    new TimeFilterTuple(TimeFilterMode.CMEOpen, TimeTextTuple.FromDateTime(DateTime.Today), TimeTextTuple.FromDateTime(DateTime.Today.AddDays(1))) },
                settings.sorting_criterion);


            // Everything is disposed together. The rows pipeline subscribes to unfiltered_fills
            // before fills_source is subscribed, so it sees the empty seed and then every update.
            _dispose = new CompositeDisposable(
                ObservableAutoWrapper.connect(col_tups, columns, ct => ct.col),
                ObservableAutoWrapper.connect_item_hooks(col_tups, ct => ct.filter as IDisposable),
                RXCollection.connect(rows,
                    unfiltered_fills.Filter(DIYGridRowsManager.observe_filter(_rows_manager), FillTuple.key_fn),
                    DIYGridRowsManager.observe_comparer(_rows_manager),
                    ft => new Row(ft, _model), r => r.fill_tuple, Row.update, r => r.is_selected,
                    (r, b) => r.is_selected = b),

                fills_source.OnDispatcher().Subscribe(t =>
                {
                    // Stored before the event fires, so any subscriber that joins later starts
                    // from this table.
                    last_unfiltered_fills = t;
                    // t.state.Count is the whole unfiltered table after this update.
                    Set(ref _total_row_count, t.state.Count, nameof(total_row_count));
                    // The null check covers the time when no rows pipeline is subscribed.
                    _unfiltered_fills_changed?.Invoke(t);
                }),

                _model.subscribe_all_algos()
                    .SelectKeyValue(AlgoDataVM.from_data, d => AlgoID.from_algo_key(d.data.key))
                    .OnDispatcher().Subscribe(root_exp_algo_src),

                settings_manager != null
                    ? settings_manager.subscribe_current().OnDispatcher().Subscribe(grid_settings_manager)
                    : Disposable.empty);
        }

        private static FillsView.Columns _col_key(DIYGrid.ColumnBase column) =>
            ((DIYGrid.IKeyedColumn<FillsView.Columns>)column).key;

        /// <summary>
        /// When the settings list order keys, only fills whose order key is in that set pass, and
        /// fills with no order are dropped. A null or empty list passes every fill.
        /// </summary>
        private static IObservable<TableUpdate<FillTuple, string>> _get_observable(IBus bus, OrdersModel model,
            FillsSettings state)
        {
            if (!state.orders.is_null_or_empty())
            {
                // Duplicate keys in the settings collapse here, and each fill is tested with one
                // set lookup.
                var orders_hash = new HashSet<uint>(state.orders);
                return model.on_fill_tuples_with_root.Filter(ft =>
                    ft.order.HasValue && orders_hash.Contains(ft.order.Value.Key));
            }

            return model.on_fill_tuples_with_root;
        }

        private static IObservable<TableUpdate<FillTuple, string>> _get_observable(IBus bus, OrdersModel model,
            IObservable<FillsSettings> state) => state.SelectManyInSeries(s => _get_observable(bus, model, s));

        private static IComparer<FillTuple> _get_column_comparer(FillsView.Columns col) => col switch
        {
            FillsView.Columns.Account => compare_by(ft => ft.account ?? string.Empty),
            FillsView.Columns.Exchange => compare_by_default(ft => ft.security.exchange_or_default()),
            FillsView.Columns.FillKey => compare_by(ft => ft.fill.FillKey),
            FillsView.Columns.FillKind => compare_by_default(ft => ft.fill.FillKind),
            FillsView.Columns.FillStatus => compare_by_default(ft => ft.fill.FillStatus),
            FillsView.Columns.FillTime => compare_by(ft => ft.fill.Timestamp.to_utc_time()),
            FillsView.Columns.OrderKey => compare_by(ft => ft.order?.Key ?? 0),
            FillsView.Columns.OrderType => compare_by_default(ft => ft.order_security?.order_type ?? "None"),
            FillsView.Columns.RootAlgoType =>
                compare_by_default(ft => ft.root_algo.HasValue ? ft.root_algo.Value.order_type : "Undefined"),
            FillsView.Columns.Price => compare_by(ft => ft.fill.LastPrice),
            FillsView.Columns.Security => compare_by(ft => ft.security ?? SecurityDataHelper.Defaults.SecurityImmutable),
            FillsView.Columns.SecurityKey => compare_by(ft => ft.security?.Id ?? 0),
            FillsView.Columns.Side => compare_by_default(ft => ft.fill.Side),
            FillsView.Columns.Size => compare_by(ft => ft.fill.LastShares),
            FillsView.Columns.Symbol => compare_by(ft => ft.security?.Symbol ?? string.Empty),
            FillsView.Columns.TimeInForce => compare_by_default(ft =>
                ft.order.HasValue ? ft.order.Value.time_in_force() : default(TimeInForce)),
            FillsView.Columns.User => compare_by(ft =>
                (ft.order.HasValue ? OrderUtils.user(ft.order.Value) : null) ?? string.Empty),
            _ => compare_by(ft => ft.fill.Timestamp.to_utc_time())
        };

        /// <summary>
        /// Wraps a fixed list of options.
        /// </summary>
        internal static IDataGridColumnPersistentFilter<FillTuple, T[]> discrete<T>(IReadOnlyCollection<T> items,
            Func<FillTuple, T> get_row_val) => DiscreteValuesFilterVM.Create<FillTuple, T>(items, get_row_val, null);

        /// <summary>
        /// Wraps an option list that is replaced whenever the observable emits.
        /// </summary>
        internal static IDataGridColumnPersistentFilter<FillTuple, T[]> discrete_observed<T>(
            IObservable<IEnumerable<T>> items, Func<FillTuple, T> get_row_val) =>
            DiscreteValuesFilterVM.Create<FillTuple, T>(items, get_row_val, null);

        /// <summary>
        /// Requires T to implement IComparable&lt;T&gt;, while compare_by_default below drops that
        /// constraint for enums and other types that Comparer&lt;T&gt;.Default still orders.
        /// </summary>
        internal static IComparer<FillTuple> compare_by<T>(Func<FillTuple, T> selector) where T : IComparable<T> =>
            briribex.utils.CompareUtils.wrap(Comparer<T>.Default, selector);

        internal static IComparer<FillTuple> compare_by_default<T>(Func<FillTuple, T> selector) =>
            briribex.utils.CompareUtils.wrap(Comparer<T>.Default, selector);

        /// <summary>
        /// Wraps one FillTuple, and most properties are computed from it on each read. The badge
        /// fill, root badge color and order metadata are cached and cleared by update when the
        /// tuple changes.
        /// </summary>
        public class Row : SecurityRow, IEquatable<Row>, DIYGrid.IRowVM
        {
            private readonly OrdersModel _model;

            /// <summary>
            /// A fill without a security passes the default security to the base row, so
            /// security-based properties never see null.
            /// </summary>
            public Row(FillTuple fill_tuple, OrdersModel model) : base(fill_tuple.security ?? SecurityDataHelper.Defaults.SecurityImmutable)
            {
                _model = model;
                this.fill_tuple = fill_tuple;
            }

            public FillTuple fill_tuple
            {
                get;
                private set;
            }

            public DateTime fill_time => _fill.Timestamp.to_utc_time();
            public TimeInForce time_in_force => _order.time_in_force();
            public string order_type => fill_tuple.order_security?.order_type ?? string.Empty;
            public string display_name => OrderUtils.display_name(order_type, fill_tuple.algo);

            private Brush _badge_fill;

            /// <summary>
            /// Looked up once per tuple from the factory using order_type, then reused by
            /// badge_fill.
            /// </summary>
            public OrderMetadata order_metadata =>
                _order_metadata ?? (_order_metadata = _model.factory.get_metadata(order_type));

            /// <summary>
            /// Cached, and recomputed only after update clears it.
            /// </summary>
            public Brush badge_fill => _badge_fill ?? (_badge_fill =
                                           OrderUtils.badge_fill(fill_tuple.algo_meta, order_metadata));

            public string account => fill_tuple.account;
            public string user => OrderUtils.user(_order);
            /// <summary>
            /// Reads the base security, which is the default one when the fill has none.
            /// </summary>
            public Venue exchange => security.Exchange;
            public Side side => _fill.Side;
            public double price => _fill.LastPrice;
            public double size => _fill.LastShares;
            public Fill.Types.FillKind fill_kind => _fill.FillKind;
            public Fill.Types.FillStatus fill_status => _fill.FillStatus;
            public string fill_key => _fill.FillKey;
            /// <summary>
            /// Uses the default order record's key when the fill has no order.
            /// </summary>
            public string order_key => _order.Key.ToString();
            public string symbol => fill_tuple.security?.Symbol;

            public bool is_selected
            {
                get { return _is_selected; }
                set { Set(ref _is_selected, value); }
            }

            private bool _is_selected;

            public string root_algo_order_type => _root_algo.HasValue ? _root_algo.Value.order_type : "Undefined";

            /// <summary>
            /// Not cached, so the factory is asked again on each read.
            /// </summary>
            public OrderMetadata root_algo_order_metadata =>
                _model.factory.get_metadata(AlgoOrderSchema.get_order_type(_root_algo?.json_value));


            private Color? _root_algo_badge_color;

            /// <summary>
            /// Cached on first read, and cleared by update together with the other caches.
            /// </summary>
            public Color root_algo_badge_color => _root_algo_badge_color ?? (_root_algo_badge_color =
                                                      OrderUtils.badge_color(_root_algo_meta,
                                                          root_algo_order_metadata)).Value;

            /// <summary>
            /// Falls back to "Undefined" when the tuple has no root order security.
            /// </summary>
            public string root_algo_display_name => fill_tuple.root_order_security?.display_name() ?? "Undefined";

            /// <summary>
            /// Two rows are equal when both the fill and the order match. A missing order is
            /// compared as the default order record.
            /// </summary>
            public bool Equals(Row other)
            {
                if (other != null)
                    return other._fill.Equals(_fill) && other._order.Equals(_order);
                return false;
            }

            public override bool Equals(object obj) => Equals(obj as Row);

            /// <summary>
            /// XORs the fill key and order key hashes, the same two parts Equals compares.
            /// </summary>
            public override int GetHashCode() => _fill.FillKey.GetHashCode() ^ _order.Key.GetHashCode();

            /// <summary>
            /// Lists the row properties in the order they are written as CSV columns.
            /// </summary>
            public static OrderedDictionary csv_ordered_properties =>
                briribex.utils.csv.CsvHelper.create_ordering_maintainer(typeof(Row), nameof(security), nameof(symbol), nameof(order_type),
                    nameof(root_algo_display_name), nameof(side), nameof(fill_time), nameof(user),
                    nameof(account), nameof(exchange), nameof(time_in_force), nameof(size), nameof(price),
                    nameof(fill_kind), nameof(fill_status), nameof(fill_key), nameof(order_key),
                    nameof(security_key));

            private FillImmutable _fill => fill_tuple.fill;
            /// <summary>
            /// The default order record lets the order-based properties read without null checks.
            /// </summary>
            private OrderRecordImmutable _order => fill_tuple.order ?? OrderDataHelper.Defaults.OrderRecordImmutable;
            private AlgoData? _root_algo => fill_tuple.root_algo;
            private AlgoDefinitionMetadata? _root_algo_meta => fill_tuple.root_algo_meta;

            public event Action invalidated;
            /// <summary>
            /// Lets the grid force a row to redraw through the invalidated event without any
            /// property changing.
            /// </summary>
            void DIYGrid.IRowVM.raise_invalidated() => invalidated?.Invoke();

            /// <summary>
            /// Replaces the tuple inside a change-detection scope, so the detector compares
            /// property values from before and after. Clearing the three caches first makes the
            /// derived values come from the new tuple. It returns the same instance, so the grid
            /// updates the row in place.
            /// </summary>
            public static readonly Func<Row, FillTuple, Row> update = (r, ft) =>
            {
                using (_change_detector.detect_changes(r))
                {
                    r._badge_fill = null;
                    r._root_algo_badge_color = null;
                    r._order_metadata = null;
                    r.fill_tuple = ft;
                }

                return r;
            };

            private OrderMetadata _order_metadata;

            /// <summary>
            /// Leaves fill_key and is_selected out of change detection.
            /// </summary>
            private static readonly IPropertyChangedDetector<Row> _change_detector =
                ObjectSnapshot.build_detector_except<Row>(nameof(fill_key), nameof(is_selected));
        }
    }
}
