/*
 * Turns a stream of table updates of order/security/root pairs into a hierarchical, filtered and
 * sorted grid of order rows. It tracks which rows the grid has selected and feeds that selection
 * into aggregators that drive a right-hand panel holding order parameters, a ladder and fills. The
 * constructor wires every subscription and registers each one for disposal, so the instance is
 * live as soon as it is built. Grid events arrive through row_selection_changed and on_sorting,
 * and row view models call back through the internal methods, which mostly post messages on the
 * bus. Layout, filter and grid state round-trip through create and load_from.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using briribex;
using briribex.api;
using briribex.api.core;
using pelvario.persist;
using pelvario.ui;
using pelvario.ui.controls;
using static pelvario.ui.controls.DIYGrid;
using pelvario.ui.settings;
using pelvario.ui.shell;
using pelvario.ui.utility;
using briribex.api.orderman;
using briribex.collections;
using briribex.shell.fills;
using briribex.shell.orderbook;
using briribex.spark;
using briribex.utils;
using briribex.shell;
namespace pelvario.spark {
    partial class OrderBookVM : DisposableViewModelBase, pelvario.ui.controls.IHandleRowSelection, pelvario.ui.controls.IHandleGridSorting, IRequestRowSelection {

        /// <summary>
        /// Raised with current_order, which is null when there is no current row, whenever
        /// current_row is assigned and after every selection batch.
        /// </summary>
        public event Action<OrderRecordImmutable?> selected_order_changed;
        public event System.Action orders_changed;
        /// <summary>
        /// Raised by all_rows_selected with the whole row collection and its new flag, and by each
        /// row with just that row and the selected state it asks for.
        /// </summary>
        public event Action<(System.Collections.IEnumerable items, bool include_children)> request_selection;

        /// <summary>
        /// Only the width bound is applied in this class: right_panel_width never reports less than
        /// 200, although the stored raw value may be smaller.
        /// </summary>
        const double _min_right_panel_width = 200.0;
        const double _min_order_params_height = 300.0;
        const double _min_ladder_height = 100.0;
        const double _min_fills_height = 100.0;

        readonly IBus _bus;
        readonly OrdersModel _model;
        readonly ViewModelBase.Property<OrderBookRowVM> _current_row;
        /// <summary>
        /// Kept ordered by OrderBookRowVM.key_comparer rather than by the order rows were clicked,
        /// so selected_orders and the bulk actions enumerate in that order.
        /// </summary>
        readonly ObservableSortedCollection<OrderBookRowVM> _selected_rows = new ObservableSortedCollection<OrderBookRowVM>(OrderBookRowVM.key_comparer);
        readonly DelegateProperty<bool> _show_order_params;
        readonly DelegateProperty<bool> _show_ladder;
        readonly DelegateProperty<bool> _show_fills;
        readonly DelegateProperty<bool> _can_detach_selected_orders;
        /// <summary>
        /// Type arguments are the row view model, the source pair it is built from, and the uint
        /// order key used to link parents and children.
        /// </summary>
        readonly OperableHierarchicalCollection<OrderBookRowVM, OrderSecurityRootPair, uint> _row_collection;
        readonly OrderBookColumnCollection _columns;
        readonly IWindowSettingsManager<OrderBookGridSettings> _settings_manager;
        /// <summary>
        /// A disconnected manager seeded twice with the mini fills grid defaults; load_from
        /// overwrites its instance settings, and it is disposed together with this view model.
        /// </summary>
        readonly IWindowSettingsManager<GridSettings> _fills_settings_manager =
            new WindowSettingsManager<GridSettings>.DisconnectedImpl(FillsSettings.MiniGridSettings, FillsSettings.MiniGridSettings);
        readonly OrderParamsAggregator _selected_params_mon;
        readonly CommonValueMonitor<SecurityImmutable?> _selected_security_mon = new CommonValueMonitor<SecurityImmutable?>();
        readonly RightPanelModel _right_panel = new RightPanelModel();
        readonly CustomStateSynchronizer _custom_state_sync;

        /// <summary>
        /// Starts at the default fills grid and is replaced only when load_from receives state
        /// carrying fills settings.
        /// </summary>
        OrderBookFillsGridSettings _cached_fills_settings = OrderBookStartupData.DefaultFillsGrid;

        /// <summary>
        /// Holds the width exactly as it was set, below the minimum too, so create persists the
        /// unclamped value.
        /// </summary>
        double _raw_right_panel_width     = OrderBookStartupData.Default.right_panel_width;
        double _order_params_height       = OrderBookStartupData.Default.order_params_height;
        double _ladder_height             = OrderBookStartupData.Default.ladder_height;
        double _fills_height              = OrderBookStartupData.Default.fills_height;
        bool   _show_right_panel          = OrderBookStartupData.Default.show_right_panel;

        bool _is_row_collection_populated = false;
        bool _all_rows_selected = false;
        /// <summary>
        /// Last snapshots keyed by order key, for the orders and for their detachability flags;
        /// both start empty rather than null.
        /// </summary>
        IReadOnlyDictionary<uint, OrderSecurityRootPair> _cached_orders     = DictionaryHelper.empty<uint, OrderSecurityRootPair>();
        IReadOnlyDictionary<uint, bool>                  _cached_detachable = DictionaryHelper.empty<uint, bool>();
        /// <summary>
        /// Keys of selected rows that were detachable when they were selected. The detach flag is
        /// true when this set is non-empty, and because a HashSet raises no notifications, the flag
        /// is refreshed by hand after each selection batch.
        /// </summary>
        readonly HashSet<uint>                             _detachable_selected_orders = new HashSet<uint>();
        /// <summary>
        /// Last filter applied by load_from; an equal new filter skips rebuilding the row
        /// predicate.
        /// </summary>
        FilterData _cached_filter_data;

        public ObservableCollection<pelvario.ui.controls.DIYGrid.ColumnBase> core_columns {get{return _columns;}}
        public ObservableAppendCollection<ColumnBase> columns { get; }
        public IReadOnlyObservableCollection<OrderBookRowVM> rows { get { return _row_collection; } }

        /// <summary>
        /// The event fires on every assignment, even when the same row is assigned again; the
        /// _current_row subscription set up in the constructor also runs _on_selected_row_change.
        /// </summary>
        public OrderBookRowVM current_row {
            get { return _current_row.Value; }
            set { _current_row.Value = value;
                  selected_order_changed?.Invoke(current_order);
            }
        }
        public OrderRecordImmutable? current_order {
            get { return current_row?.order; }
        }
        public ObservableCollection<NamedValueVM> current_algo_custom_state {get;} = new ObservableCollection<NamedValueVM>();
        public AlgoDefinitionVM algo_vm { get { return order_mod_vm.algo_vm; } }
        public OrderParamsVM order_mod_vm { get; }
        public FillsVMContainer fills_vm { get; } = new FillsVMContainer();

        public IReadOnlyObservableCollection<OrderBookRowVM> selected_rows { get { return _selected_rows; } }
        /// <summary>
        /// A lazy projection, rebuilt on each enumeration from the current selection.
        /// </summary>
        public IEnumerable<OrderRecordImmutable> selected_orders {
            get { return selected_rows.Select(r => r.order); }
        }
        public IEnumerable<OrderBookRowVM> selected_hierarchical_rows {
            get { return selected_rows.SelectMany(_row_and_descendants); }
        }

        public OrderBookGridSettingsManager grid_settings_manager { get; }
        public ICommand collapse_all_rows_command { get; }
        public ICommand expand_all_rows_command { get; }
        public ICommand modify_selected_orders_cmd { get; }
        public ICommand revert_selected_orders_cmd { get; }
        public ICommand detach_selected_orders_cmd { get; }
        public ICommand toggle_show_right_panel_cmd { get; }
        public ICommand toggle_show_fills_cmd { get; }
        public ICommand launch_fills_settings_cmd { get; }

        /// <summary>
        /// Turning the panel on while all three components are off also turns on order params, so
        /// the panel never opens empty. Turning it off, or setting the same value again, changes
        /// nothing else.
        /// </summary>
        public bool show_right_panel {
            get { return _show_right_panel; }
            set {

                if (Set(ref _show_right_panel, value) && value && !show_order_params && !show_ladder && !show_fills) {
                    show_order_params = true;
                }
            }
        }
        /// <summary>
        /// Raises the change notification on every set, with no equality check.
        /// </summary>
        public OrderBookRightPanelSettings.ViewMode right_panel_view_mode {
            get { return _right_panel.mode; }
            set {
                _right_panel.mode = value;
                RaisePropertyChanged(nameof(right_panel_view_mode));
            }
        }
        /// <summary>
        /// Example: a stored width of 150 reads back as 200, while 320 reads back as 320.
        /// </summary>
        public double right_panel_width {
            get { return Math.Max(_raw_right_panel_width, _min_right_panel_width); }
            set { Set(ref _raw_right_panel_width, value); }
        }
        public double order_params_height {
            get { return _order_params_height; }
            set { Set(ref _order_params_height, value); }
        }
        public double fills_height {
            get { return _fills_height;        }
            set { Set(ref _fills_height, value); }
        }
        public double ladder_height {
            get { return _ladder_height;       }
            set { Set(ref _ladder_height, value); }
        }
        public bool is_row_collection_populated {
            get { return _is_row_collection_populated;       }
            set { Set(ref _is_row_collection_populated, value); }
        }

        /// <summary>
        /// The three setters never write their DelegateProperty directly; they route through
        /// _right_panel.on_checked, and the getters read the backing properties created in the
        /// constructor.
        /// </summary>
        public bool show_order_params {
            get { return _show_order_params.Value; }
            set {
                _right_panel.on_checked(OrderBookRightPanelSettings.Components.Params, value);
            }
        }
        public bool show_ladder {
            get { return _show_ladder.Value; }
            set {
                _right_panel.on_checked(OrderBookRightPanelSettings.Components.Ladder, value);
            }
        }
        public bool show_fills {
            get { return _show_fills.Value; }
            set {
                _right_panel.on_checked(OrderBookRightPanelSettings.Components.Fills, value);
            }
        }
        public bool can_user_modify_selected_orders { get; private set; }
        public bool can_detach_selected_orders      { get { return _can_detach_selected_orders.Value; } }
        public Plurality security_plurality         {get;private set;}

        /// <summary>
        /// Always raises request_selection over the entire row collection, even when the value is
        /// unchanged, so the view can apply select-all or deselect-all again.
        /// </summary>
        public bool all_rows_selected {
            get { return _all_rows_selected; }
            set {
                Set(ref _all_rows_selected, value);
                request_selection?.Invoke((_row_collection, _all_rows_selected));
            }
        }

        public LadderVMContainer                             ladder_vm { get; }

        /// <summary>
        /// Builds a row comparer from a key selector, using the default comparer of the key type or
        /// the one supplied.
        /// </summary>
        static IComparer<OrderBookRowVM> _wrap_comparer<T>(Func<OrderBookRowVM, T> get)
            => CompareUtils.wrap(Comparer<T>.Default, get);
        static IComparer<OrderBookRowVM> _wrap_comparer<T>(Func<OrderBookRowVM, T> get, IComparer<T> comparer)
            => CompareUtils.wrap(comparer, get);

        /// <summary>
        /// Makes a key binding whose Command is data-bound by property path, so it resolves against
        /// the DataContext of the element it is attached to rather than against a fixed command
        /// instance.
        /// </summary>
        static System.Windows.Input.KeyBinding _create_keyinput_binding(Key k, string command_path) {
            var result = new KeyBinding {
                Key     = k
            };
            System.Windows.Data    .BindingOperations.SetBinding(result, InputBinding.CommandProperty, new System.Windows.Data.Binding {
                Path    = new System.Windows.PropertyPath(command_path)
            });
            return                  result;
        }

        /// <summary>
        /// Picks the order stream from the static OrdersModel.piq_enabled flag before delegating to
        /// the main constructor.
        /// </summary>
        public OrderBookVM(IBus bus, INotificationService notification_service, OrdersModel model,
                           IWindowSettingsManager<OrderBookGridSettings> settings_manager, bool rows_are_initially_expanded = false)
            : this(bus, notification_service, model,
                   OrdersModel.piq_enabled
                       ? model.on_order_tuples_with_root_and_piq
                       : model.on_order_tuples_with_root,
                   settings_manager, rows_are_initially_expanded) {}

        public OrderBookVM(IBus bus, INotificationService notification_service, OrdersModel model,
                           IObservable<TableUpdate<OrderSecurityRootPair, uint>> orders_source,
                           IWindowSettingsManager<OrderBookGridSettings> settings_manager,
                           bool rows_are_initially_expanded = false) {
            _bus = bus;
            _model = model;

            // Created first because the revert command and several subscriptions below read it; it
            // throttles with _selection_change_throttle and looks up algos through _get_algo.
            _selected_params_mon = new OrderParamsAggregator(_selection_change_throttle, _get_algo);
            ladder_vm = new LadderVMContainer(bus, model);

            order_mod_vm = new OrderParamsVM(this, AlgoFormats.Exchange, AlgoEditingPermissions.AllowEditValues);
            // Editing is masked off and the algo root cleared, so the algo view shows nothing
            // editable until algos arrive through on_algos.
            order_mod_vm.algo_vm.editing_permissions_mask = AlgoEditingPermissions.None;
            order_mod_vm.algo_vm.algo_root = null;

            // Each panel component flag is a DelegateProperty built over show_right_panel; changes
            // reach the _adjust_*_visibility handlers subscribed further down.
            _show_order_params = backing("show_order_params", () => show_right_panel);
            _show_ladder       = backing("show_ladder",       () => show_right_panel);
            _show_fills        = backing("show_fills",        () => show_right_panel);

            // Every component visibility change from the panel model is forwarded to
            // _adjust_command_visibility with true.
            _right_panel.visible_changed += (c => _adjust_command_visibility(c, true));


            _can_detach_selected_orders = backing("can_detach_selected_orders", () => !_detachable_selected_orders.IsEmpty());

            _settings_manager = settings_manager;
            // Security and symbol updates are reduced to pairs of current entries (added plus
            // changed) and stale entries (removed plus the old side of each change), so the
            // columns can drop outdated values before adding new ones.
            _columns          = new OrderBookColumnCollection(bus, model,
                                                              _model.on_order_securities.Select(t => (t.added.Concat(t.changed), t.removed.Concat(t.changes.Select(ch => ch.Old)))),
                                                              _model.on_order_symbols.Select(t => (t.added.Concat(t.changed), t.removed.Concat(t.changes.Select(ch => ch.Old)))));
            columns           = new ObservableAppendCollection<ColumnBase>(_columns);


            // Rows are built from each pair, linked to parents by parent_key, keyed by order_key
            // and sorted by the columns' current sort. A row's own selection change (its Check
            // cell, Update, Commit) asks the view to select or deselect that row in the grid.
            _row_collection = new OperableHierarchicalCollection<OrderBookRowVM, OrderSecurityRootPair, uint>(
                pair => { OrderBookRowVM row = null;
                          // row is declared before construction so the selection callback can
                          // capture it; the callback runs only after the constructor has returned
                          // and row has been assigned.
                          return row = new OrderBookRowVM(this, pair, rows_are_initially_expanded,
                                                          selected => request_selection?.Invoke((new[] { row }, selected))); },
                pair => pair.order.parent_key,
                pair => pair.order.order_key,
                _columns.get_sorting_data().comparer,
                0);
            // Kept in step on every change so bindings can show an empty-grid state.
            _row_collection.CollectionChanged += _row_collection_CollectionChanged;

            _current_row = backing("current_row", (OrderBookRowVM) null);

            _columns.filter_changed += _on_filter_changed;
            _custom_state_sync      =  new CustomStateSynchronizer(this);

            collapse_all_rows_command  = new DelegateCommand(() => _row_collection.collapse_all());
            expand_all_rows_command    = new DelegateCommand(() => _row_collection.expand_all());
            // Can execute while detachable_selected_orders has any entry; its CanExecute is
            // re-raised from the _can_detach_selected_orders subscription below.
            var modify_selected_orders_async_cmd = new AsyncCommand(_modify_selected_orders_async, () => detachable_selected_orders.Any(), false);
            modify_selected_orders_cmd = modify_selected_orders_async_cmd;
            // Enabled while the aggregator reports any active order; re-evaluated whenever the
            // all-active stream emits.
            var revert_cmd             = new DelegateCommand(order_mod_vm.revert, () => _selected_params_mon.any_active());
            revert_selected_orders_cmd = revert_cmd;
            // Reads selected_rows when executed, not when built, so it always acts on the
            // selection of that moment.
            var detach_orders_cmd      = new ObservantAsyncCommand(() => _detach_orders_async(selected_rows), false);
            detach_selected_orders_cmd = detach_orders_cmd;
            toggle_show_right_panel_cmd = new DelegateCommand(()=> show_right_panel = !show_right_panel);
            toggle_show_fills_cmd = new DelegateCommand(() => show_fills = !show_fills);
            // The dialog command is tied to this view model's lifetime through
            // concated_disposable.
            launch_fills_settings_cmd  = this.concated_disposable(new DialogCommand(() => _fills_settings_manager.create_edit_window()));

            // The grid settings manager sees the live rows and columns, and changes to the algo
            // tree display mode rerun the filter handler.
            grid_settings_manager = new OrderBookGridSettingsManager(bus, notification_service, model, rows, core_columns);
            grid_settings_manager.algo_tree_display_mode_changed += _on_filter_changed;

            IDisposable subscribe_modify_can_execute() =>
                _can_detach_selected_orders.observe_current(false)
                    .Subscribe(_ => modify_selected_orders_async_cmd.RaiseCanExecuteChanged());

            // Every subscription and owned object is registered here, so disposing the view model
            // tears them all down. The detach command observes the detach flag directly, the
            // ladder follows throttled security selection on the dispatcher, and order and
            // detachability updates are marshalled onto the dispatcher before they reach this view
            // model.
            concat_disposable(subscribe_modify_can_execute(),
                              _can_detach_selected_orders.observe_current(false).Subscribe(detach_orders_cmd),

                              _show_ladder
                                  .Subscribe(a => _adjust_ladder_visibility(a.Item2, a.Item1 != a.Item2)),

                              _show_order_params
                                  .Subscribe(a => _adjust_order_params_visibility(a.Item2)),

                              _show_fills
                                  .Subscribe(a => _adjust_fills_visibility(a.Item2)),

                              _selected_security_mon.SubscribeThrottled(_selection_change_throttle)
                                  .to_security_md(bus)
                                  .OnDispatcher()
                                  .Subscribe(ladder_vm._on_selected_sec),
                              _subscribe_throttled_selected_rows()
                                  .OnDispatcher()
                                  .Subscribe(rows => _update_order_mod(cv => cv.update(toptick_time_ns: bus.get_ts()))),

                              _selected_params_mon.subscribe_all_active().Subscribe(b => {
                                  // The all-active flag both updates the order modification view
                                  // and re-checks whether revert may run.
                                  _update_order_mod(cv => cv.update(are_all_orders_active: b));
                                  revert_cmd.RaiseCanExecuteChanged();
                              }),
                              _selected_params_mon.subscribe_security_plurality().Subscribe(plur => security_plurality = plur),
                              _selected_params_mon.subscribe_algos().Subscribe(order_mod_vm.on_algos),

                              _current_row.Subscribe(tuple => _on_selected_row_change(tuple.Item2)),

                              orders_source.OnDispatcher().Subscribe(_on_orders_update),
                              _model.on_orders_can_detach.OnDispatcher().Subscribe(update => _handle_orders_can_detach(update)),

                              grid_settings_manager,
                              order_mod_vm,

                              _show_fills.observe_current(true).Subscribe(_fills_response),
                              Disposable.Create(() => {
                                  // On disposal the fills settings manager is released and Cleanup
                                  // is called on each column.
                                  _fills_settings_manager.Dispose();
                                  foreach (var item in columns)
                                      item.Cleanup();
                              }),
                              _columns);

            // With no settings manager there is no settings subscription, and create then marks
            // its snapshot as lacking instance settings.
            if (settings_manager != null)
                concat_disposable(settings_manager.subscribe_current().OnDispatcher().Subscribe(grid_settings_manager));
        }
        
        /// <summary>
        /// Recomputed on every change from the current count, so it is false again once the last
        /// row is removed.
        /// </summary>
        void _row_collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {

            is_row_collection_populated = _row_collection.Count != 0;
        }

        public IObservable<bool> subscribe_show_fills()  => _show_fills .observe_current(true);
        public IObservable<bool> subscribe_show_ladder() => _show_ladder.observe_current(true);
        public IObservable<bool> subscribe_show_order_params() => _show_order_params.observe_current(true);
        public IObservable<OrderSecurityAlgo?> subscribe_single_selected_order() => _subscribe_single_selected_order();

        /// <summary>
        /// Both monitors defer their updates for the whole batch, so a selection of many rows
        /// produces one aggregated emission. Removals run before additions, so a row both removed
        /// and added ends up selected. Exceptions are logged and swallowed, so a failure leaves the
        /// selection partly applied instead of reaching the grid.
        /// </summary>
        public void row_selection_changed(SelectionChangedEventArgs e) {
            try {
                using (_selected_params_mon.defer_updates())
                using (_selected_security_mon.defer_updates()) {

                    // Either list may be null, and OfType skips any item that is not a row.
                    if (e.RemovedItems != null)
                        foreach (var row in e.RemovedItems.OfType<OrderBookRowVM>()) {
                            row.is_selected = false;
                            _selected_rows.Remove(row);
                            _selected_params_mon.Remove(row.order_tuple.root);
                            _selected_security_mon.remove(row.security);
                            // Removed whether or not the row was detachable; removing an absent
                            // key has no effect.
                            _detachable_selected_orders.Remove(row.order_key);
                        }

                    if (e.AddedItems != null)
                        foreach (var row in e.AddedItems.OfType<OrderBookRowVM>()) {
                            row.is_selected = true;
                            _selected_rows.Add(row);
                            _selected_params_mon.Add(row.order_tuple.root);
                            _selected_security_mon.add(row.security);

                            // Only rows detachable at the moment of selection count toward
                            // detaching.
                            if (row.is_detachable)
                                _detachable_selected_orders.Add(row.order_key);
                        }
                }

                // The flag is refreshed, the event raised and the custom state synced once per
                // batch, after both monitors have flushed.
                _can_detach_selected_orders.refresh();
                selected_order_changed?.Invoke(current_order);
                _custom_state_sync.sync(false);
            } catch (Exception ex) {
                Log.Ui.Error($"[{nameof(OrderBookVM)}] Error handling selection change: {ex}");
            }
        }

        /// <summary>
        /// The columns yield filters and sortings, and the sortings feed the grid snapshot. The
        /// last constructor argument is true when there is no settings manager or it has no
        /// instance settings.
        /// </summary>
        public OrderBookStartupData create() {
            var (filters, sortings) = _columns.create();
            var grid = grid_settings_manager.create(sortings);

            return new OrderBookStartupData(filters, grid, show_right_panel, _raw_right_panel_width, fills_height, show_fills, _settings_manager?.instance_settings == null) {
                order_params_height = order_params_height,
                show_ladder         = show_ladder,
                show_order_params   = show_order_params,
                ladder_height       = ladder_height,
                fills_settings      = _get_fills_settings(fills_vm.value),
                right_panel         = { mode = right_panel_view_mode, tab = _right_panel.last_selected }
            };
        }
        /// <summary>
        /// A null state is ignored. Flags, sizes and grid settings are restored before the columns,
        /// and the filter handlers are detached while the columns load, so loading does not fire
        /// _on_filter_changed halfway through; the filter and comparer are then applied once at the
        /// end.
        /// </summary>
        public void load_from(OrderBookStartupData state) {
            if (state == null) return;
            if (state.fills_settings != null) {
                _cached_fills_settings = state.fills_settings;
                _fills_settings_manager.instance_settings = state.fills_settings.general;
            }

            right_panel_view_mode = state.right_panel.mode;
            show_right_panel      = state.right_panel.show;
            // Stack mode restores each component flag; Tab mode checks only the saved tab; any
            // other mode leaves the components as they are.
            switch (state.right_panel.mode) {
                case OrderBookRightPanelSettings.ViewMode.Stack: {
                    show_order_params = state.right_panel.stack.show_order_params;
                    show_ladder       = state.right_panel.stack.show_ladder;
                    show_fills        = state.right_panel.stack.show_fills;
                    break;
                }
                case OrderBookRightPanelSettings.ViewMode.Tab:
                    _right_panel.on_checked(state.right_panel.tab, true);
                    break;
                default:
                    break;
            }

            fills_height   = state.fills_height;
            ladder_height  = state.ladder_height;
            order_params_height = state.order_params_height;
            // Goes through the setter, which stores the raw value; clamping happens only when the
            // value is read.
            right_panel_width   = state.right_panel_width;


            var orderbook_settings = state.grid_settings_wrapper();
            if (orderbook_settings != null)
                grid_settings_manager.load_from(orderbook_settings);

            // Sortings are captured before loading so a change of sort order can be detected
            // afterwards.
            var old_sortings  = _columns.create().Item2;
            _columns.filter_changed -= _on_filter_changed;
            grid_settings_manager.algo_tree_display_mode_changed -= _on_filter_changed;
            // When the state has no order book grid, the default grid's sorting criterion is used.
            _columns.load_from((state.filters, (state.orderbook_grid?.general ?? OrderBookStartupData.DefaultGrid.general).sorting_criterion));
            _columns.filter_changed += _on_filter_changed;
            grid_settings_manager.algo_tree_display_mode_changed += _on_filter_changed;


            // filter has to be set before comparer to prevent unwanted culling

            var new_data = new FilterData(grid_settings_manager.algo_tree_display_mode, _columns.create_filter_states());


            // Four cases: filter and sort both changed are applied under one deferred refresh;
            // filter only sets the predicate; sort only swaps the comparer; neither leaves the
            // rows untouched.
            var comp = _columns.get_sorting_data();

            if (!new_data.Equals(_cached_filter_data)) {
                _cached_filter_data = new_data;

                if (!comp.sorting_criterion.safe_sequence_equals(old_sortings))
                    using (_row_collection.defer_refresh()) {
                        _row_collection.filter     = new_data.build_predicate();
                        _row_collection.comparer   = comp.comparer;
                    }
                else
                    _row_collection.filter = new_data.build_predicate();

            } else if (!comp.sorting_criterion.safe_sequence_equals(old_sortings)) {
                _row_collection.comparer   = comp.comparer;
            }
        }

        /// <summary>
        /// Only columns of type ICVOrderBookColumn are handled; the flag passed is true when Shift
        /// is not held, so plain and Shift clicks reach _columns.on_sorting differently. Replacing
        /// the comparer re-sorts the rows. Other columns leave the event unhandled and log a
        /// warning.
        /// </summary>
        public void on_sorting(object sender, DIYGridSortingEventArgs e) {
            if (e.Column is ICVOrderBookColumn c) {
                e.Handled = true;
                _columns.on_sorting(c, !KeyboardExtensions.IsShiftDown());
                var comp = _columns.get_sorting_data();
                Log.Ui.Info($"{nameof(OrderBookRowVM)} begin resort: {comp}");
                _row_collection.comparer = comp.comparer;
            }
            else
                Log.Ui.Warn("OrderBookVM failed to process sorting event: Column was not of type ICVOrderBookColumn");
        }

        /// <summary>
        /// A selected row acts for the whole selection, an unselected row only for itself; the task
        /// is started without being awaited.
        /// </summary>
        internal void detach_orders(OrderBookRowVM row) {
            if (row.is_selected)
                _detach_orders_async(selected_rows).ignore();
            else
                _detach_orders_async(new[] { row }).ignore();
        }
        /// <summary>
        /// Metadata is resolved through the model's factory by order type string.
        /// </summary>
        public OrderMetadata get_metadata(string order_type) {
            return _model.factory.get_metadata(order_type);
        }

        public OrderMetadata get_metadata(OrderBookRowVM row) {
            return _model.factory.get_metadata(row.order_tuple.order.order_type);
        }

        /// <summary>
        /// Posts only the order key; the bus handler opens the modify view.
        /// </summary>
        internal void show_order_modify(OrderBookRowVM row) {
            _bus.post(SparkTags.ShowModifyOrderTag, row.order_key);
        }

        /// <summary>
        /// Same rule as detach: a selected row cancels every selected order, otherwise only its
        /// own, posted as a list of keys.
        /// </summary>
        internal void cancel_order(OrderBookRowVM row) {
            if (row.is_selected)
                _bus.post(SparkTags.CancelOrders, selected_rows.Select(r => r.order_key).ToList());
            else
                _bus.post(SparkTags.CancelOrders, new List<uint>{row.order_key});
        }

        /// <summary>
        /// Posts the row's current price with the new size, so only the quantity changes.
        /// </summary>
        internal void modify_order_quantity(OrderBookRowVM row, long size) {
            _bus.post(SparkTags.UpdateOrder, (row.order_key, row.price, size));
        }
    }
}
