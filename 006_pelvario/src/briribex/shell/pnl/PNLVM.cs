/*
 * Keeps a WPF view model for a P&L grid up to date from a stream of keyed table updates. Each
 * incoming table is tagged with the chosen calculation type and split into a filtered and a raw
 * table by a predicate built from the column filters. It is then applied on the dispatcher to a
 * key-sorted row collection, with running totals kept alongside. Row selection updates a separate
 * selected aggregate and raises a private event. The class also builds fills and order book view
 * models scoped to a row, a group or a header; their sources follow the visible keys (through the
 * private _updated event) or the selected keys (through the private _selection_changed event).
 * Pausing holds back the latest update and replays it as a diff on resume, and disposal detaches
 * the filter handlers and disposes rows and groups.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.collections;
using briribex.shell.fills;
using briribex.shell.orderbook;
using briribex.utils;
using pelvario;
using pelvario.persist;
using pelvario.spark;
using pelvario.spark.filters;
using pelvario.ui;
using pelvario.ui.controls;
using static pelvario.ui.controls.DIYGrid;
using pelvario.ui.settings;
using pelvario.ui.shell;
using pelvario.ui.utility;
using pelvario.utils;
using static System.TimeSpan;

namespace briribex.shell.pnl
{
   using _Rows_View = PNLRowCollectionView;
   using _Group = PNLRowCollectionViewGroup;
   using _Rows_Coll = ObservableCollection<PNLRowVM>;
   using _Update_Tup = ValueTuple<TableUpdate<PNLRowData, PNLKey>, TableUpdate<PNLRowData, PNLKey>>;
   using _OrderBook_Filters = briribex.shell.orderbook.FilterStates;

   internal partial class PNLVM : DisposableViewModelBase, IHandleRowSelection
   {
      #region Static Things

      static PNLVM()
      {
         // Collects getters for the filter-typed properties of this class once per type, so
         // _all_filters can enumerate every instance's filters without naming each one.
         var props = ObjectSnapshot.property_delegates_of_type<PNLVM, IDataGridColumnFilter<PNLRowData>>();
         _filter_getters = props.ToReadOnlyList();

         // Throttle for selection-driven auxiliary grids: rapid selection changes rebuild their
         // filter at most once per 0.2 seconds.
         _auxiliary_grid_update_throttle = FromSeconds(0.2);
         // Orders and fills are mapped to the same PNLKey shape (account id, security key) as grid
         // rows, so they can be matched against the set of visible or selected row keys.
         _order_pnl_key_fn = o => new PNLKey(OrderUtils.account_id(o.order.order), OrderUtils.security_key(o.order.order));
         _fill_pnl_key_fn = _fill_pnl_key;
      }

      /// <summary>
      /// Filled once by the static constructor; each entry takes an instance and returns one of its
      /// column filters.
      /// </summary>
      private static readonly IReadOnlyList<Func<PNLVM, IDataGridColumnFilter<PNLRowData>>> _filter_getters;
      private static readonly TimeSpan _auxiliary_grid_update_throttle;
      private static readonly Func<OrderSecurityRootPair, PNLKey> _order_pnl_key_fn;
      private static readonly Func<FillTuple, PNLKey> _fill_pnl_key_fn;
      private static PNLKey _fill_pnl_key(FillTuple f) => new PNLKey(f.fill.AccountId, f.fill.SecurityKey);

      #endregion


      #region Data Members

      private readonly IBus _bus;
      private readonly OrdersModel _orders_model;

      /// <summary>
      /// Selected rows are kept sorted by row key and only ever added or removed, never reordered.
      /// </summary>
      private readonly IObservableCollectionAddRemoveOnly<PNLRowVM> _selected_rows
         = new ObservableSortedCollection<PNLRowVM>(PNLRowVM.key_comparer);

      /// <summary>
      /// Projection of rows onto their data, used in _update to binary-search by row key. This
      /// relies on rows staying sorted by PNLRowVM.key_comparer, which must order the same way as
      /// PNLRowData.key_comparer.
      /// </summary>
      private readonly IList<PNLRowData> _rows_data_wrapper;
      private readonly IList<PNLKey> _rows_key_wrapper;

      /// <summary>
      /// Shared by every column filter's filter_changed event. Each run rebuilds the predicate from
      /// all current filter states and pushes it through _filter_changed into the pipeline.
      /// </summary>
      private readonly DeferrableActionWrapper _refresh_filter;

      /// <summary>
      /// Observed by the subscription pipeline, so setting calculation_type re-tags the P&amp;L
      /// data flowing into the grid.
      /// </summary>
      private readonly Property<PNLCalculationType> _calculation_type;

      private PNLHeaderRowDisplay _header_row_display = PNLHeaderRowDisplay.Total;

      private _Rows_View _rows_view;

      private IReadOnlyList<(PNLView.Columns, ListSortDirection)> _sorting_hierarchy;

      private Brush _selection_highlight;
      private Color _grid_background_color = Colors.Transparent;
      private bool _is_paused;

      /// <summary>
      /// Appearance and trigger fields are read when a row, header or view is constructed. Rows
      /// created in _update therefore pick up whatever values these fields hold at that moment.
      /// </summary>
      private ImmutableDictionary<PNLView.Columns, PNLCellAppearance>
         _default_appearances = ImmutableDictionary<PNLView.Columns, PNLCellAppearance>.Empty;

      private ImmutableDictionary<PNLView.Columns, PNLCellAppearance>
         _default_group_appearances = ImmutableDictionary<PNLView.Columns, PNLCellAppearance>.Empty;

      private ImmutableDictionary<PNLView.Columns, PNLCellAppearance>
         _default_header_appearances = ImmutableDictionary<PNLView.Columns, PNLCellAppearance>.Empty;

      private IReadOnlyList<IPNLAnimationTrigger<PNLRowData>> _triggers
         = Array.Empty<IPNLAnimationTrigger<PNLRowData>>();

      private IReadOnlyList<IPNLAnimationTrigger<PNLNormalizedData>> _group_triggers
         = Array.Empty<IPNLAnimationTrigger<PNLNormalizedData>>();

      private IReadOnlyList<IPNLAnimationTrigger<PNLNormalizedData>> _header_triggers
         = Array.Empty<IPNLAnimationTrigger<PNLNormalizedData>>();

      /// <summary>
      /// Holds only the most recent update tuple received while paused; each newer tuple overwrites
      /// the previous one.
      /// </summary>
      private _Update_Tup? _resume;
      /// <summary>
      /// Last filtered table applied to the grid. It starts empty, so visible-item filters match
      /// nothing before the first update arrives.
      /// </summary>
      private TableUpdate<PNLRowData, PNLKey> _last_table
         = TableUpdate<PNLRowData, PNLKey>.mk_empty(PNLRowData.key_fn);

      private AlternationConverter _group_background_converter = new AlternationConverter();

      #endregion


      #region Events

      /// <summary>
      /// Raised by the sorting_hierarchy setter after the new comparers are installed on the view
      /// and its group descriptions.
      /// </summary>
      public event Action<IReadOnlyList<(PNLView.Columns, ListSortDirection)>> sorting_changed;

      /// <summary>
      /// Private events act as in-process broadcasts that auxiliary observables subscribe to and
      /// unsubscribe from.
      /// </summary>
      private event Action<SelectionChangedEventArgs> _selection_changed;
      private event Action<TableUpdate<PNLRowData, PNLKey>> _updated;
      private event Action<Func<PNLRowData, bool>> _filter_changed;

      #endregion


      #region Properties

      public _Rows_Coll rows { get; } = new _Rows_Coll();
      public ICollectionView rows_view => _rows_view;

      /// <summary>
      /// rows holds only rows that pass the filters. The unfiltered count is tracked separately in
      /// total_row_count.
      /// </summary>
      public int filtered_row_count => rows.Count;

      public int total_row_count { get; private set; }

      public IReadOnlyObservableCollection<PNLRowVM> selected_rows => _selected_rows;

      public IReadOnlyList<(PNLView.Columns, ListSortDirection)> sorting_hierarchy
      {
         // Lazily defaults to an empty hierarchy, so the getter never returns null.
         get => _sorting_hierarchy ?? (_sorting_hierarchy = Array.Empty<(PNLView.Columns, ListSortDirection)>());

         set
         {
            _sorting_hierarchy = value;

            // Rebuilds the row comparer from the new hierarchy. Account and Security are also
            // passed to the helper alongside it.
            comparer = DIYGridSortHelper.build_comparer(sorting_hierarchy,
               get_column_comparer,
               PNLView.Columns.Account, PNLView.Columns.Security);

            // Maps each sorted column to a direction-aware comparer. ToDictionary throws if the
            // same column appears twice in the hierarchy.
            var column_comp_map
               = sorting_hierarchy.ToDictionary(keySelector: c => c.Item1, elementSelector: c => _get_column_comparer(c.Item1, c.Item2));

            IPNLColumnComparer _get_comparer(PNLView.Columns col)
            {
               // Columns that are not in the hierarchy fall back to their ascending comparer.
               return column_comp_map.TryGetValue(col, out var v) ? v : _get_column_comparer(col);
            }

            var custom_comparer = new PNLSuperRowComparer(comparer, _get_comparer);
            // The same comparer instance is installed on the view and on every group description,
            // so rows and groups are ordered consistently. This dereferences _rows_view, so the
            // setter must not run before the constructor assigns it.
            _rows_view.CustomSort = custom_comparer;

            foreach (var g in _rows_view.GroupDescriptions)
               g.CustomSort = _rows_view.CustomSort;

            sorting_changed?.Invoke(sorting_hierarchy);
         } /* setter */
      } /* sorting_hierarchy */


      public static IComparer<PNLRowVM> get_column_comparer(PNLView.Columns column)
      {
         return _get_column_comparer(column).row_comparer;
      } /* get_column_comparer */

      /// <summary>
      /// Set only by the sorting_hierarchy setter; it stays null until a hierarchy is assigned.
      /// </summary>
      public IComparer<PNLRowVM> comparer { get; private set; }

      public PNLHeaderRowDisplay header_row_display
      {
         get => _header_row_display;
         set => Set(ref _header_row_display, value, nameof(header_row_display));
      } /* header_row_display */

      public ObservableCollection<PNLView.Columns> anchors { get; }

      public PNLCalculationType calculation_type
      {
         get => _calculation_type.Value;
         // Setting this pushes the new value into the observable that the subscription pipeline
         // combines with each table.
         set => _calculation_type.set(value);
      } /* calculation_type */

      public PNLHeaderRowVM total_aggregate { get; }
      public PNLHeaderRowVM selected_aggregate { get; }

      public bool is_paused
      {
         get => _is_paused;

         set
         {
            // Set returns true only on an actual change. Pausing just flips the flag, and resuming
            // does nothing when no update arrived in the meantime.
            if (Set(ref _is_paused, value, nameof(is_paused)))
            {
               if (value)
                  return;

               if (!_resume.HasValue)
                  return;

               // Snapshots what the grid currently shows, keyed by row key. The local name shadows
               // the rows property.
               var rows = this.rows.Select(r => new KeyValuePair<PNLKey, PNLRowData>(r.key, r.data)).ToImmutableDictionary();

               TableUpdate<PNLRowData, PNLKey> _mk_table_update()
               {
                  var table = new TableUpdate<PNLRowData, PNLKey>(rows, rows.Values, Enumerable.Empty<Change<PNLRowData>>(), Enumerable.Empty<PNLRowData>(), PNLRowData.key_fn);

                  // The buffered update's own delta is relative to a state the grid never applied,
                  // so it is recomputed as a diff from the displayed rows to the buffered state.
                  // For example, if A and B are shown and the buffered state is {A, C}, the diff
                  // removes B and adds C.
                  return TableUpdate<PNLRowData, PNLKey>.update(table, _resume.Value.Item1.state, EqualityComparer<PNLRowData>.Default);
               } /* _mk_table_update */

               // The raw table passes through unchanged, because _update uses it only for
               // total_row_count. _is_paused is already false here, so _update applies the diff
               // instead of buffering it.
               _update((_mk_table_update(), _resume.Value.Item2));
               _resume = null;
            } /* if:  value changed */
         } /* setter */
      } /* is_paused */


      public Brush selection_highlight
      {
         get => _selection_highlight;
         set => Set(ref _selection_highlight, value, nameof(selection_highlight));
      }

      public Color grid_background_color
      {
         get => _grid_background_color;
         set => Set(ref _grid_background_color, value, nameof(grid_background_color));
      }

      /// <summary>
      /// Holds the alternating group background colours, which the constructor adds.
      /// </summary>
      public IValueConverter group_background_converter => _group_background_converter;

      public ICommand set_anchor_cmd { get; }
      public ICommand append_anchor_cmd { get; }
      public ICommand show_working_orders_cmd { get; }

      public IDataGridColumnPersistentFilter<PNLRowData, uint[]> account_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, Venue[]> exchange_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, string> symbol_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, string> security_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, string> security_key_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, Security.ContractOneofCase[]> security_type_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> cpp_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> sod_pnl_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> sod_long_pos_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> sod_long_avg_price_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> sod_short_pos_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> sod_short_avg_price_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> sod_net_pos_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> day_pnl_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> day_long_pos_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> day_long_avg_price_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> day_short_pos_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> day_short_avg_price_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> day_net_pos_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, bool[]> has_day_trades_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> raw_day_long_pos_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> raw_day_short_pos_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> raw_day_net_pos_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> working_long_pos_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> working_long_avg_price_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> working_short_pos_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> working_short_avg_price_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> working_net_pos_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> total_pnl_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> total_long_pos_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> total_long_avg_price_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> total_short_pos_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> total_short_avg_price_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> total_net_pos_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> bid_price_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> ask_price_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> mid_price_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> last_price_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> settlement_price_filter { get; }
      public IDataGridColumnPersistentFilter<PNLRowData, DoubleMinMaxState> pnl_price_filter { get; }

      /// <summary>
      /// Calls each getter on every enumeration, so it always returns this instance's current
      /// filter objects.
      /// </summary>
      private IEnumerable<IDataGridColumnFilter<PNLRowData>> _all_filters
         => _filter_getters.Select(get => get(this));

      #endregion


      #region Construction

      /// <summary>
      /// Uses the orders model's per-security, per-account P&amp;L stream as the row source.
      /// </summary>
      public PNLVM(IBus bus, OrdersModel orders_model, PNLSettings settings) : this(bus, orders_model, settings, orders_model.security_account_pnl) {}


      private PNLVM(IBus bus, OrdersModel orders_model, PNLSettings settings,
                    IObservable<TableUpdate<PNLRowData, PNLKey>> pnl_source)
      {
         _bus = bus;
         _orders_model = orders_model;
         // The key wrapper is a key-only projection. The data wrapper builds a new PNLRowVM from
         // the current appearance fields when data is written through it.
         _rows_data_wrapper = rows.WrapSelector(r => r.data, d => new PNLRowVM(d, _default_appearances, _triggers));
         _rows_key_wrapper = rows.WrapSelector(r => r.key);
         _rows_view = new PNLRowCollectionView(rows, _default_group_appearances, _group_triggers);
         // The calculation type defaults to Waterfall until settings or the user change it.
         _calculation_type = backing(nameof(calculation_type), PNLCalculationType.Waterfall);

         anchors = new ObservableCollection<PNLView.Columns>();
         // Anchors are the grouping columns. A group at level n corresponds to anchors[n - 1] in
         // the drill-down filters.
         anchors.SetItems(settings.anchors);

         foreach (var c in BRIRIBEXColors.PNL.group_alternating_background_colors) _group_background_converter.Values.Add(c);

         // Replaces every anchor with the one chosen column.
         set_anchor_cmd = new DelegateCommand<PNLView.Columns>(key => anchors.SetItems(new[] { key }));

         append_anchor_cmd = new DelegateCommand<PNLView.Columns>(key =>
         {
            // Toggles the column: it is removed if already anchored, otherwise appended as the
            // deepest grouping level.
            if (!anchors.Remove(key))
               anchors.Add(key);
         });

         // The account filter works on (account id, account name) pairs rather than names alone.
         account_filter = DiscreteValuesFilterVM.Common.account<PNLRowData>(orders_model, r => new AccountTuple(r.key.account_id, r.account_name), nameof(PNLRowData.account_name));
         exchange_filter = DiscreteValuesFilterVM.Common.exchange<PNLRowData>(r => r.security.exchange_or_default(), nameof(PNLRowData.exchange));
         symbol_filter = new RegexFilterVM<PNLRowData>(r => r.security?.Symbol, nameof(PNLRowData.symbol));
         security_filter = new RegexFilterVM<PNLRowData>(r => r.security?.ToString(), nameof(PNLRowData.security));
         security_key_filter = new RegexFilterVM<PNLRowData>(r => r.key.security_id.ToString(), null);

         security_type_filter = DiscreteValuesFilterVM.Create<PNLRowData, Security.ContractOneofCase>(
            _get_filterable_sec_types(),
            r => r.security?.ContractCase ?? default(Security.ContractOneofCase),
            nameof(PNLRowData.security)
         );

         cpp_filter = new DoubleMinMax<PNLRowData>(r => r.cpp);

         sod_pnl_filter = new DoubleMinMax<PNLRowData>(r => r.sod_pnl);
         sod_long_pos_filter = new DoubleMinMax<PNLRowData>(r => r.sod.long_pos);
         sod_long_avg_price_filter = new DoubleMinMax<PNLRowData>(r => r.sod_long_avg_price_raw);
         sod_short_pos_filter = new DoubleMinMax<PNLRowData>(r => r.sod.short_pos);
         sod_short_avg_price_filter = new DoubleMinMax<PNLRowData>(r => r.sod_short_avg_price_raw);
         sod_net_pos_filter = new DoubleMinMax<PNLRowData>(r => r.sod.net_pos);

         day_pnl_filter = new DoubleMinMax<PNLRowData>(r => r.day_pnl);
         day_long_pos_filter = new DoubleMinMax<PNLRowData>(r => r.day_long_pos);
         day_long_avg_price_filter = new DoubleMinMax<PNLRowData>(r => r.day_long_avg_price_raw);
         day_short_pos_filter = new DoubleMinMax<PNLRowData>(r => r.day_short_pos);
         day_short_avg_price_filter = new DoubleMinMax<PNLRowData>(r => r.day_short_avg_price_raw);
         day_net_pos_filter = new DoubleMinMax<PNLRowData>(r => r.day_net_pos);
         has_day_trades_filter = DiscreteValuesFilterVM.Create<PNLRowData, bool>(new[] { true, false }, r => r.has_day_trades, nameof(PNLRowData.has_day_trades));

         raw_day_long_pos_filter = new DoubleMinMax<PNLRowData>(r => r.raw_day_long_pos);
         raw_day_short_pos_filter = new DoubleMinMax<PNLRowData>(r => r.raw_day_short_pos);
         raw_day_net_pos_filter = new DoubleMinMax<PNLRowData>(r => r.raw_day_net_pos);

         working_long_pos_filter = new DoubleMinMax<PNLRowData>(r => r.working_long_pos);
         working_long_avg_price_filter = new DoubleMinMax<PNLRowData>(r => r.working_long_avg_price_raw);
         working_short_pos_filter = new DoubleMinMax<PNLRowData>(r => r.working_short_pos);
         working_short_avg_price_filter = new DoubleMinMax<PNLRowData>(r => r.working_short_avg_price_raw);
         working_net_pos_filter = new DoubleMinMax<PNLRowData>(r => r.working_net_pos);

         total_pnl_filter = new DoubleMinMax<PNLRowData>(r => r.total_pnl);
         total_long_pos_filter = new DoubleMinMax<PNLRowData>(r => r.total_long_pos);
         total_long_avg_price_filter = new DoubleMinMax<PNLRowData>(r => r.total_long_avg_price_raw);
         total_short_pos_filter = new DoubleMinMax<PNLRowData>(r => r.total_short_pos);
         total_short_avg_price_filter = new DoubleMinMax<PNLRowData>(r => r.total_short_avg_price_raw);
         total_net_pos_filter = new DoubleMinMax<PNLRowData>(r => r.total_net_pos);

         bid_price_filter = new DoubleMinMax<PNLRowData>(r => r.bid_price);
         ask_price_filter = new DoubleMinMax<PNLRowData>(r => r.ask_price);
         mid_price_filter = new DoubleMinMax<PNLRowData>(r => r.mid_price);
         last_price_filter = new DoubleMinMax<PNLRowData>(r => r.last_price);
         settlement_price_filter = new DoubleMinMax<PNLRowData>(r => r.settlement_price);
         pnl_price_filter = new DoubleMinMax<PNLRowData>(r => r.pnl_price);


         // Each run builds the predicate from fresh filter states rather than caching one, so the
         // latest value of every filter is always used.
         _refresh_filter = new DeferrableActionWrapper(
            () => _filter_changed?.Invoke(get_filters_states().build_predicate())
         );

         // On subscription, emits the current predicate right away, then every predicate raised by
         // _filter_changed. Disposing the subscription detaches the handler.
         var filter_update =
            Observable.Create<Func<PNLRowData, bool>>(o =>
            {
               o.OnNext(get_filters_states().build_predicate());

               _filter_changed += o.OnNext;

               return Disposable.Create(() => _filter_changed -= o.OnNext);
            } /* observable factory */);

         foreach (var f in _all_filters)
            f.filter_changed += _refresh_filter.execute;

         // Both header rows start with the same background colour, appearances and triggers; they
         // differ only in the data assigned later.
         total_aggregate = new PNLHeaderRowVM(settings.header_background_color, _default_header_appearances, _header_triggers);
         selected_aggregate = new PNLHeaderRowVM(settings.header_background_color, _default_header_appearances, _header_triggers);

         // Runs before the pipeline is built, so the initial predicate given to FilterWithRaw
         // below reflects whatever filter state loading leaves. A filter change raised during
         // loading reaches no pipeline, because _filter_changed has no subscriber yet.
         load_from(settings);

         // Each table is combined with the latest calculation type, then split into a filtered and
         // a raw table by the current predicate, then marshalled to the dispatcher and applied by
         // _update. One disposable tears down both the subscription and the row and group cleanup.
         _dispose = Disposable.Create(
            pnl_source
               .Operate(_calculation_type.observe_current(true),
                  (data, calc) => data.with(calculation_type: calc), PNLCalculationType.None)
               .FilterWithRaw(filter_update, PNLRowData.key_fn, get_filters_states().build_predicate())
               .OnDispatcher()
               .Subscribe(_update),

            Disposable.Create(_dispose_pnl)
         ); /* _dispose */

         #pragma warning disable SA1114
         // Every enum value is offered, because the exclusion list is empty.
         Security.ContractOneofCase[] _get_filterable_sec_types()
            => EnumHelper.get_values_except(
               except: Array.Empty<Security.ContractOneofCase>()
            ).ToArray();


         void _dispose_pnl()
         {
            // Detaches the shared refresh handler from every filter, then disposes each row, then
            // disposes any view groups that implement IDisposable.
            foreach (var f in _all_filters)
               f.filter_changed -= _refresh_filter.execute;

            rows.DisposeAll();

            _rows_view.Groups.OfTypeSafe<IDisposable>().DisposeAll();
         }
         #pragma warning restore SA1114
      } /* ctor */

      #endregion


      #region Public Functions

      /// <summary>
      /// A snapshot of every column filter's state. Its build_predicate feeds both the pipeline's
      /// initial filter and each refresh.
      /// </summary>
      public FilterStates get_filters_states()
      {
         return new FilterStates
         {
            account = account_filter.get_state(),
            exchange = exchange_filter.get_state(),
            symbol = symbol_filter.get_state(),
            security_type = security_type_filter.get_state(),
            security = security_filter.get_state(),
            security_key = security_key_filter.get_state(),
            cpp = cpp_filter.get_state(),
            sod_pnl = sod_pnl_filter.get_state(),
            sod_long_pos = sod_long_pos_filter.get_state(),
            sod_long_avg_price = sod_long_avg_price_filter.get_state(),
            sod_short_pos = sod_short_pos_filter.get_state(),
            sod_short_avg_price = sod_short_avg_price_filter.get_state(),
            sod_net_pos = sod_net_pos_filter.get_state(),
            day_pnl = day_pnl_filter.get_state(),
            day_long_pos = day_long_pos_filter.get_state(),
            day_long_avg_price = day_long_avg_price_filter.get_state(),
            day_short_pos = day_short_pos_filter.get_state(),
            day_short_avg_price = day_short_avg_price_filter.get_state(),
            day_net_pos = day_net_pos_filter.get_state(),
            has_day_trades = has_day_trades_filter.get_state(),
            raw_day_long_pos = raw_day_long_pos_filter.get_state(),
            raw_day_short_pos = raw_day_short_pos_filter.get_state(),
            raw_day_net_pos = raw_day_net_pos_filter.get_state(),
            total_pnl = total_pnl_filter.get_state(),
            total_long_pos = total_long_pos_filter.get_state(),
            total_long_avg_price = total_long_avg_price_filter.get_state(),
            total_short_pos = total_short_pos_filter.get_state(),
            total_short_avg_price = total_short_avg_price_filter.get_state(),
            total_net_pos = total_net_pos_filter.get_state(),
            working_long_pos = working_long_pos_filter.get_state(),
            working_long_avg_price = working_long_avg_price_filter.get_state(),
            working_short_pos = working_short_pos_filter.get_state(),
            working_short_avg_price = working_short_avg_price_filter.get_state(),
            working_net_pos = working_net_pos_filter.get_state(),
            bid_price = bid_price_filter.get_state(),
            ask_price = ask_price_filter.get_state(),
            mid_price = mid_price_filter.get_state(),
            last_price = last_price_filter.get_state(),
            settlement_price = settlement_price_filter.get_state(),
            pnl_price = pnl_price_filter.get_state()
         };
      } /* get_filters_states */


      /// <summary>
      /// Scopes fills to one row: the column decides fill kind and side, and the row decides
      /// account and security. Anchor columns are hidden because the row already fixes them. No
      /// source is passed, so FillsVM uses its own.
      /// </summary>
      public FillsVM mk_fills_vm(PNLRowVM row, PNLView.Columns key)
      {
         var fills_settings = PNLSettings.DefaultAuxiliaryFills;

         _append_key_filters(fills_settings.filters, key);
         _append_row_filters(fills_settings.filters, row);

         fills_settings.grid = _hide_cols(fills_settings.grid, anchors);

         return new FillsVM(_bus, _orders_model, fills_settings,
            new WindowSettingsManager<GridSettings>.DisconnectedImpl(fills_settings.grid));
      } /* mk_fills_vm */


      /// <summary>
      /// Scopes fills to a group by adding one filter for each anchor level from the group up to
      /// the root. Only the anchors down to the group's level are hidden. The source is limited to
      /// fills whose key is currently visible in the grid.
      /// </summary>
      public FillsVM mk_fills_vm(_Group group, PNLView.Columns key)
      {
         var fills_settings = PNLSettings.DefaultAuxiliaryFills;

         _append_key_filters(fills_settings.filters, key);
         _append_group_filters(fills_settings.filters, group, anchors);

         fills_settings.grid = _hide_cols(fills_settings.grid, anchors.WrapSubRange(0, group.level));

         return new FillsVM(_bus, _orders_model, fills_settings, _visible_fills_source(),
            new WindowSettingsManager<GridSettings>.DisconnectedImpl(fills_settings.grid));
      } /* mk_fills_vm */


      /// <summary>
      /// Header drill-down starts from the general fills grid with empty filters and hides every
      /// anchor column.
      /// </summary>
      public FillsVM mk_fills_vm(PNLHeaderRowDisplay header, PNLView.Columns key)
      {
         var fills_settings = FillsSettings.Default();

         fills_settings.grid = OrderBookStartupData.DefaultFillsGrid.general;
         fills_settings.filters = new FillsFilterStates();
         fills_settings.grid = _hide_cols(OrderBookStartupData.DefaultFillsGrid.general, anchors);

         _append_key_filters(fills_settings.filters, key);

         var fills_source = _orders_model.on_fill_tuples;

         switch (header)
         {
         case PNLHeaderRowDisplay.Total:
         {
            // Total shows fills for the currently visible rows, and the filter is refreshed after
            // each applied update.
            fills_source = fills_source.Filter(_visible_items_filter_source(_fill_pnl_key_fn), FillTuple.key_fn);

            break;
         }

         case PNLHeaderRowDisplay.SelectedTotal:
         {
            // SelectedTotal rebuilds the key filter from the current selection on each selection
            // change, at most once per throttle interval.
            var selection_filter = System.Reactive.Linq.ObservableExtensions.FromEventThrottle<SelectionChangedEventArgs, Func<FillTuple, bool>>(
               cb => _selection_changed += cb,
               cb => _selection_changed -= cb,
               _ => _mk_selected_items_filter(_fill_pnl_key_fn),
               _auxiliary_grid_update_throttle
            );

            // The current selection is used as the initial predicate, so the grid is filtered
            // before any selection change occurs. Other header values leave the fills source
            // unfiltered.
            fills_source = fills_source.Filter(selection_filter, FillTuple.key_fn, _mk_selected_items_filter(_fill_pnl_key_fn));

            break;
         }
         } /* switch:  header */

         return new FillsVM(_bus, _orders_model, fills_settings, fills_source,
            new WindowSettingsManager<GridSettings>.DisconnectedImpl(fills_settings.grid));
      } /* mk_fills_vm */


      /// <summary>
      /// Same scoping as the header fills overload, applied to orders. No columns are hidden,
      /// because a header does not fix any anchor.
      /// </summary>
      public OrderBookVM mk_orderbook_vm(PNLHeaderRowDisplay header, PNLView.Columns key)
      {
         var filters = new _OrderBook_Filters();

         _append_key_filters(filters, key);

         var orders_source = _orders_model.on_order_tuples_with_root_and_piq;

         switch (header)
         {
         case PNLHeaderRowDisplay.Total:
         {
            orders_source = orders_source.Filter(_visible_items_filter_source(_order_pnl_key_fn), OrderSecurityHelper.root_pair_key_fn);

            break;
         }

         case PNLHeaderRowDisplay.SelectedTotal:
         {
            var selection_filter = System.Reactive.Linq.ObservableExtensions.FromEventThrottle<SelectionChangedEventArgs, Func<OrderSecurityRootPair, bool>>(
               cb => _selection_changed += cb,
               cb => _selection_changed -= cb,
               _ => _mk_selected_items_filter(_order_pnl_key_fn),
               _auxiliary_grid_update_throttle
            );

            orders_source = orders_source.Filter(selection_filter, OrderSecurityHelper.root_pair_key_fn, _mk_selected_items_filter(_order_pnl_key_fn));

            break;
         }
         } /* switch:  header */

         return _mk_orderbook_vm_common(filters, Enumerable.Empty<PNLView.Columns>(), orders_source);
      } /* mk_orderbook_vm */


      /// <summary>
      /// Orders are limited to the visible rows and filtered along the group's anchor chain. Only
      /// the anchors down to the group's level are hidden.
      /// </summary>
      public OrderBookVM mk_orderbook_vm(_Group group, PNLView.Columns key)
      {
         var filters = new _OrderBook_Filters();

         _append_key_filters(filters, key);
         _append_group_filters(filters, group, anchors);

         return _mk_orderbook_vm_common(filters, anchors.WrapSubRange(0, group.level), _visible_orders_source());
      } /* mk_orderbook_vm */


      public OrderBookVM mk_orderbook_vm(PNLRowVM row, PNLView.Columns key)
      {
         var filters = new _OrderBook_Filters();

         _append_key_filters(filters, key);
         _append_row_filters(filters, row);

         // Besides the anchors, the columns a row fixes (account, symbol, security) are hidden.
         // Distinct removes overlaps such as an Account anchor.
         var hidden = anchors
            .Concat(new[] { PNLView.Columns.Account, PNLView.Columns.Symbol, PNLView.Columns.Security })
            .Distinct();

         // A null source makes the common helper use the order book's own default source.
         return _mk_orderbook_vm_common(filters, hidden, null);
      } /* mk_orderbook_vm */


      public void set_all_expanded(bool is_expanded)
      {
         _rows_view.set_all_expanded(is_expanded);
      } /* set_all_expanded */


      void IHandleRowSelection.row_selection_changed(SelectionChangedEventArgs e)
      {
         // _selected_rows must be updated before the event below, because listeners rebuild their
         // filters from _selected_rows.
         RowSelectionHelper.apply_changes(_selected_rows, e);

         // Recomputed from zero over the whole selection. For example, selected rows with P&L 3
         // and -1 give an aggregate P&L of 2, and an empty selection gives zero.
         selected_aggregate.data = _selected_rows.Aggregate(PNLNormalizedData.zero, (d, r) => d + r.normalized_data);

         _selection_changed?.Invoke(e);
      } /* row_selection_changed */


      internal static void apply_column_appearances(ref ImmutableDictionary<PNLView.Columns, PNLCellAppearance> appearances,
                                                    IEnumerable<GridColumnSettings> col_settings,
                                                    PNLCellAppearance fallback_appearance)
      {
         // Only columns found in col_settings are overwritten. Each gets its overrides merged with
         // the fallback, and entries for columns without settings are kept as they were.
         var builder = appearances.ToBuilder();

         foreach (var column in EnumHelper.get_values<PNLView.Columns>())
         {
            if (GridSettingsHelper.try_find_column(col_settings, column, out var col))
            {
               builder[column] = new PNLCellAppearance(col.font_color_override, col.background_color_override, col.font_weight_override, null, double.NaN)
                  .merge(fallback_appearance);
            }
         }

         appearances = builder.ToImmutable();
      } /* apply_column_appearances */

      #endregion


      #region Private Functions

      private static IPNLColumnComparer _get_column_comparer(PNLView.Columns column, ListSortDirection direction)
      {
         var result = _get_column_comparer(column);

         // Descending order is produced by wrapping the ascending comparer instead of keeping a
         // second table.
         if (direction == ListSortDirection.Descending)
            result = new ReversePNLColumnComparer(result);

         return result;
      } /* _get_column_compare */

      private static IPNLColumnComparer _get_column_comparer(PNLView.Columns column)
      {
         // Each column compares rows by the row view model's display value. Any column not listed
         // throws, so new columns must be added here.
         switch (column)
         {
         case PNLView.Columns.Account:
         {
            return by_value(r => r.account_name);
         }

         case PNLView.Columns.Exchange:
         {
            return by_value(r => r.exchange);
         }

         case PNLView.Columns.SecurityType:
         {
            return by_value(r => r.security?.ContractCase ?? default(Security.ContractOneofCase));
         }

         case PNLView.Columns.Symbol:
         {
            return by_value(r => r.symbol);
         }

         case PNLView.Columns.Security:
         {
            return by_value(r => r.security);
         }

         case PNLView.Columns.SecurityKey:
         {
            return by_value(r => r.security_key);
         }

         case PNLView.Columns.CPP:
         {
            return by_value(r => r.cpp);
         }

         case PNLView.Columns.SODPNL:
         {
            return by_value(r => r.sod_pnl);
         }

         case PNLView.Columns.SODLongPos:
         {
            return by_value(r => r.sod_long_pos);
         }

         case PNLView.Columns.SODLongAvgPrice:
         {
            return by_value(r => r.sod_long_avg_price);
         }

         case PNLView.Columns.SODShortPos:
         {
            return by_value(r => r.sod_short_pos);
         }

         case PNLView.Columns.SODShortAvgPrice:
         {
            return by_value(r => r.sod_short_avg_price);
         }

         case PNLView.Columns.SODNetPos:
         {
            return by_value(r => r.sod_net_pos);
         }

         case PNLView.Columns.DayPNL:
         {
            return by_value(r => r.day_pnl);
         }

         case PNLView.Columns.DayLongPos:
         {
            return by_value(r => r.day_long_pos);
         }

         case PNLView.Columns.DayLongAvgPrice:
         {
            return by_value(r => r.day_long_avg_price);
         }

         case PNLView.Columns.DayShortPos:
         {
            return by_value(r => r.day_short_pos);
         }

         case PNLView.Columns.DayShortAvgPrice:
         {
            return by_value(r => r.day_short_avg_price);
         }

         case PNLView.Columns.DayNetPos:
         {
            return by_value(r => r.day_net_pos);
         }

         case PNLView.Columns.HasDayTrades:
         {
            return by_value(r => r.has_day_trades);
         }

         case PNLView.Columns.RawDayLongPos:
         {
            return by_value(r => r.raw_day_long_pos);
         }

         case PNLView.Columns.RawDayShortPos:
         {
            return by_value(r => r.raw_day_short_pos);
         }

         case PNLView.Columns.RawDayNetPos:
         {
            return by_value(r => r.raw_day_net_pos);
         }

         case PNLView.Columns.TotalPNL:
         {
            return by_value(r => r.total_pnl);
         }

         case PNLView.Columns.TotalLongPos:
         {
            return by_value(r => r.total_long_pos);
         }

         case PNLView.Columns.TotalLongAvgPrice:
         {
            return by_value(r => r.total_long_avg_price);
         }

         case PNLView.Columns.TotalShortPos:
         {
            return by_value(r => r.total_short_pos);
         }

         case PNLView.Columns.TotalShortAvgPrice:
         {
            return by_value(r => r.total_short_avg_price);
         }

         case PNLView.Columns.TotalNetPos:
         {
            return by_value(r => r.total_net_pos);
         }

         case PNLView.Columns.WorkingLongPos:
         {
            return by_value(r => r.working_long_pos);
         }

         case PNLView.Columns.WorkingLongAvgPrice:
         {
            return by_value(r => r.working_long_avg_price);
         }

         case PNLView.Columns.WorkingShortPos:
         {
            return by_value(r => r.working_short_pos);
         }

         case PNLView.Columns.WorkingShortAvgPrice:
         {
            return by_value(r => r.working_short_avg_price);
         }

         case PNLView.Columns.WorkingNetPos:
         {
            return by_value(r => r.working_net_pos);
         }

         case PNLView.Columns.BidPrice:
         {
            return by_value(r => r.bid_price);
         }

         case PNLView.Columns.MidPrice:
         {
            return by_value(r => r.mid_price);
         }

         case PNLView.Columns.AskPrice:
         {
            return by_value(r => r.ask_price);
         }

         case PNLView.Columns.LastPrice:
         {
            return by_value(r => r.last_price);
         }

         case PNLView.Columns.SettlementPrice:
         {
            return by_value(r => r.settlement_price);
         }

         case PNLView.Columns.PNLPrice:
         {
            return by_value(r => r.pnl_price);
         }

         default:
            throw ExceptionBuilder.Argument.unexpected_case(column, nameof(column));
         }

         // Lets each case infer T from its selector.
         PNLColumnComparer<T> by_value<T>(Func<PNLRowVM, T> selector)
         {
            return new PNLColumnComparer<T>(selector);
         }
      } /* _get_column_compare */


      private static GridSettings _hide_cols(GridSettings grid, IEnumerable<PNLView.Columns> columns)
      {
         return grid.with(
            columns: _hide_cols(grid.columns, columns)
         );
      } /* hide_cols */


      private static IEnumerable<GridColumnSettings> _hide_cols(IEnumerable<GridColumnSettings> cols,
                                                                IEnumerable<PNLView.Columns> columns)
      {
         // Grid column ids are matched against enum member names, so ids must equal the
         // PNLView.Columns names exactly.
         var col_hash = new HashSet<string>(columns.Select(k => k.ToString()));

         // Yields lazily, so the column sets are read when the result is enumerated. Columns that
         // don't match are returned unchanged.
         foreach (var col in cols)
            yield return col_hash.Contains(col.id)
               ? col.with(is_visible: false)
               : col;
      } /* hide_cols */


      /// <summary>
      /// The two switches are independent, so one column can set both fill kind and side. For
      /// example, DayLongPos gives Standard fills on the Buy side. Net and Working
      /// columns add no side, and columns outside these cases add nothing at all.
      /// </summary>
      private static void _append_key_filters(FillsFilterStates f, PNLView.Columns key)
      {
         switch (key)
         {
         case PNLView.Columns.SODLongPos:
         case PNLView.Columns.SODShortPos:
         case PNLView.Columns.SODNetPos:
         {
            f.fill_kind = new[] { Fill.Types.FillKind.Sod };

            break;
         }

         case PNLView.Columns.DayLongPos:
         case PNLView.Columns.DayShortPos:
         case PNLView.Columns.DayNetPos:
         {
            f.fill_kind = new[] { Fill.Types.FillKind.Standard };

            break;
         }

         case PNLView.Columns.RawDayLongPos:
         case PNLView.Columns.RawDayShortPos:
         case PNLView.Columns.RawDayNetPos:
         {
            f.fill_kind = new[] { Fill.Types.FillKind.Standard };

            break;
         }
         } /* inner switch:  key */

         // Total long and short columns set only the side here, leaving fill_kind untouched.
         switch (key)
         {
         case PNLView.Columns.SODLongPos:
         case PNLView.Columns.DayLongPos:
         case PNLView.Columns.RawDayLongPos:
         case PNLView.Columns.TotalLongPos:
         {
            f.side = new[] { Side.Buy };

            break;
         }

         case PNLView.Columns.SODShortPos:
         case PNLView.Columns.DayShortPos:
         case PNLView.Columns.RawDayShortPos:
         case PNLView.Columns.TotalShortPos:
         {
            f.side = new[] { Side.Sell };

            break;
         }
         } /* inner switch:  key */
      } /* _append_filters */


      private static void _append_group_filters(FillsFilterStates f, _Group group,
                                                IReadOnlyList<PNLView.Columns> anchors)
      {
         // A null group adds nothing. Otherwise the walk goes from the group up through its
         // parents, pairing the group at level n with anchors[n - 1].
         if (group != null)
         {
            // For example, with anchors [Account, Symbol] and a level-2 group "X" under parent
            // "Y": cnt is 1, so Symbol is set to X, then Account is set to Y, and the loop stops
            // when cnt reaches 0.
            var cnt = group.level - 1;

            if (cnt < 0)
               throw new InvalidOperationException("Group level is less than 1.");
            if (cnt >= anchors.Count)
               throw new InvalidOperationException("Group level is greater than the number of anchors.");

            _append_fills_filter(f, group, anchors[cnt]);

            group = group.parent;

            // The walk also stops early if the parent chain ends before level 1.
            while (cnt-- > 0 && group != null)
            {
               _append_fills_filter(f, group, anchors[cnt]);
               group = group.parent;
            }
         } /* if */
      } /* _append_filters */


      private static void _append_fills_filter(FillsFilterStates filter, _Group group, PNLView.Columns key)
      {
         switch (key)
         {
         case PNLView.Columns.Account:
         {
            // Account and symbol groups are matched by the string form of the group name.
            filter.account = new[] { group.Name.ToString() };

            break;
         }

         case PNLView.Columns.Symbol:
         {
            filter.symbol = new[] { group.Name.ToString() };

            break;
         }

         case PNLView.Columns.Exchange:
         {
            // Assumes an Exchange group's name is a Venue; any other type makes the cast throw.
            filter.exchange = new[] { (Venue)group.Name };

            break;
         }

         case PNLView.Columns.Security:
         {
            // Security groups add a filter only when the name is a SecurityImmutable; otherwise
            // nothing is added.
            if (group.Name is SecurityImmutable sec)
            {
               filter.security = new SecurityCriteria(new[] { sec });
            }

            break;
         }

         default:
            // Anchoring on any other column makes group drill-down throw here.
            throw new NotImplementedException();
         } /* switch:  key */
      } /* _append_fills_filter */


      private static void _append_row_filters(FillsFilterStates f, PNLRowVM row)
      {
         // Overwrites any account and security filters set earlier, pinning the result to this
         // row's account name and security key.
         f.account = new[] { row.account_name };
         f.security = SecurityCriteria.from_keys(new[] { row.key.security_id });
      } /* _append_row_filters */


      private static void _append_key_filters(_OrderBook_Filters f, PNLView.Columns key)
      {
         // Unlike the fills version, working columns also set a side, and SOD columns add nothing.
         switch (key)
         {
         case PNLView.Columns.DayLongPos:
         case PNLView.Columns.RawDayLongPos:
         case PNLView.Columns.WorkingLongPos:
         case PNLView.Columns.TotalLongPos:
         {
            f.sides = new[] { Side.Buy };

            break;
         }

         case PNLView.Columns.DayShortPos:
         case PNLView.Columns.RawDayShortPos:
         case PNLView.Columns.WorkingShortPos:
         case PNLView.Columns.TotalShortPos:
         {
            f.sides = new[] { Side.Sell };

            break;
         }
         } /* inner switch:  key */

         // Working columns additionally restrict orders to Working status. WorkingNetPos sets the
         // status only, with no side.
         switch (key)
         {
         case PNLView.Columns.WorkingLongPos:
         case PNLView.Columns.WorkingShortPos:
         case PNLView.Columns.WorkingNetPos:
         {
            f.statuses = new[] { OrderStatus.Working };

            break;
         }
         } /* inner switch:  key */
      } /* _append_key_filters */


      /// <summary>
      /// Walks the same group-to-root chain as the fills overload, with the same level checks, but
      /// sets order book filter fields.
      /// </summary>
      private static void _append_group_filters(_OrderBook_Filters f, PNLRowCollectionViewGroup group,
                                                IReadOnlyList<PNLView.Columns> anchors)
      {
         if (group != null)
         {
            var cnt = group.level - 1;

            if (cnt < 0)
               throw new InvalidOperationException("Group level is less than 1.");
            if (cnt >= anchors.Count)
               throw new InvalidOperationException("Group level is greater than the number of anchors.");

            _append_orderbook_filter(f, group, anchors[cnt]);

            group = group.parent;

            while (cnt-- > 0 && group != null)
            {
               _append_orderbook_filter(f, group, anchors[cnt]);
               group = group.parent;
            }
         } /* if */
      } /* _append_filters */


      private static void _append_row_filters(_OrderBook_Filters f, PNLRowVM row)
      {
         f.accounts = new[] { row.account_name };
         f.security_criteria = SecurityCriteria.from_keys(new[] { row.key.security_id });
      } /* _append_row_filters */


      /// <summary>
      /// Uses the same group-name rules as _append_fills_filter, including the Venue cast and the
      /// throw for unsupported anchor columns.
      /// </summary>
      private static void _append_orderbook_filter(_OrderBook_Filters filter, _Group g, PNLView.Columns key)
      {
         switch (key)
         {
         case PNLView.Columns.Account:
         {
            filter.accounts = new[] { g.Name.ToString() };

            break;
         }

         case PNLView.Columns.Symbol:
         {
            filter.symbols = new[] { g.Name.ToString() };

            break;
         }

         case PNLView.Columns.Exchange:
         {
            filter.exchanges = new[] { (Venue)g.Name };

            break;
         }

         case PNLView.Columns.Security:
         {
            if (g.Name is SecurityImmutable sec)
            {
               filter.security_criteria = new SecurityCriteria(new[] { sec });
            }

            break;
         }

         default:
            throw new NotImplementedException();
         } /* switch:  key */
      } /* _append_filter */


      private static Func<T, bool> _mk_items_filter<T>(IEnumerable<PNLKey> keys, Func<T, PNLKey> key_selector)
      {
         // Keys are copied into a set when the filter is made, so later selection or grid changes
         // do not affect the returned predicate.
         var key_set = new HashSet<PNLKey>(keys);

         return v => key_set.Contains(key_selector(v));
      } /* _mk_items_filter */

      private Func<T, bool> _mk_selected_items_filter<T>(Func<T, PNLKey> key_selector)
      {
         return _mk_items_filter(_selected_rows.Select(r => r.key), key_selector);
      } /* _mk_selected_items_filter */


      private OrderBookVM _mk_orderbook_vm_common(_OrderBook_Filters filters,
                                                  IEnumerable<PNLView.Columns> hide_counterparts,
                                                  IObservable<TableUpdate<OrderSecurityRootPair, uint>> orders_source = null)
      {
         var orderbookStartupData = new OrderBookStartupData(
            filters,
            OrderBookStartupData.default_mini_grid
         );

         // Hides the counterpart columns in the general order book grid only; the mini grid keeps
         // its defaults.
         orderbookStartupData.orderbook_grid = orderbookStartupData.orderbook_grid.with(_hide_cols(orderbookStartupData.orderbook_grid.general, hide_counterparts));
         var orderbook_settings = new WindowSettingsManager<OrderBookGridSettings>.DisconnectedImpl(orderbookStartupData.orderbook_grid);

         var result = orders_source == null
            ? new OrderBookVM(_bus, null, _orders_model, orderbook_settings)
            : new OrderBookVM(_bus, null, _orders_model, orders_source, orderbook_settings);
         // Each editable column is inserted at index 0, so they end up in reverse enumeration
         // order ahead of the existing columns.
         foreach (var item in OrderBookVM.OrderBookColumnCollection.editable_columns)
         {
            result.columns.Insert(0, item);
         }

         // Startup data is loaded after the columns are inserted, so the filters and grid settings
         // apply to the full column set.
         result.load_from(orderbookStartupData);

         return result;
      } /* _mk_orderbook_vm_common */


      private IObservable<TableUpdate<FillTuple, string>> _visible_fills_source()
      {
         return _orders_model.on_fill_tuples.Filter(
            _visible_items_filter_source(_fill_pnl_key_fn),
            FillTuple.key_fn
         );
      } /* _visible_fills_source */


      private IObservable<TableUpdate<OrderSecurityRootPair, uint>> _visible_orders_source()
      {
         return _orders_model.on_order_tuples_with_root_and_piq.Filter(
            _visible_items_filter_source(_order_pnl_key_fn),
            OrderSecurityHelper.root_pair_key_fn
         );
      } /* _visible_orders_source */


      /// <summary>
      /// Emits a predicate built from the latest applied table right away and again after each
      /// applied update. While the grid is paused no updates are applied, so the predicate stays at
      /// the pre-pause rows.
      /// </summary>
      private IObservable<Func<T, bool>> _visible_items_filter_source<T>(Func<T, PNLKey> key_selector)
      {
         return Observable.Create<Func<T, bool>>(o =>
         {
            o.OnNext(_visible_items_filter_snapshot(key_selector));

            void _on_updated(TableUpdate<PNLRowData, PNLKey> _)
            {
               o.OnNext(_visible_items_filter_snapshot(key_selector));
            } /* _on_updated */


            _updated += _on_updated;

            return Disposable.Create(
               () => _updated -= _on_updated
            );
         }); /* Observable.Create */
      } /* _visible_items_filter_source */

      private Func<T, bool> _visible_items_filter_snapshot<T>(Func<T, PNLKey> key_selector)
      {
         // Copies the field so the predicate stays tied to this table even after _last_table is
         // replaced. The table is the filtered one, so rows hidden by filters are excluded.
         var table = _last_table;

         return o => table.state.ContainsKey(key_selector(o));
      } /* _visible_items_filter_snapshot */


      private void _update(_Update_Tup tup)
      {
         // While paused, only the newest tuple is kept; is_paused replays it as a diff when
         // resumed.
         if (_is_paused)
         {
            _resume = tup;

            return;
         }

         var (update, _) = tup;

         // Stored before the rows change. Listeners of _updated, raised at the end, read it.
         _last_table = update;

         var orig_total_row_count = total_row_count;
         var orig_filtered_row_count = filtered_row_count;

         // The total is maintained incrementally instead of summed again. For example, a total of
         // 10 where one row changes from 3 to 5 becomes 10 - 3 + 5 = 12.
         var total = total_aggregate.data;

         foreach (var d in update.removed)
         {
            var idx = _rows_data_wrapper.binary_search(d, PNLRowData.key_comparer);

            // A removed key missing from the grid is logged by the assertion and otherwise
            // skipped.
            Log.assert(idx >= 0, $"{typeof(PNLVM)} received an update with a removed item that was not found via binary search.");

            if (idx >= 0)
            {
               total -= rows[idx].normalized_data;
               rows.RemoveAt(idx);
            }
         } /* foreach:  removed row datum */

         foreach (var d in update.added)
         {
            // Added rows are tagged with the current calculation type. Rows in the changed set are
            // passed to update without re-tagging.
            var r = new PNLRowVM(d.with(calculation_type: calculation_type), _default_appearances, _triggers);

            // Inserted in key order to preserve the sort that the binary searches depend on.
            rows.InsertSorted(r, PNLRowVM.key_comparer);
            total += r.normalized_data;
         } /* foreach:  added row datum */

         foreach (var d in update.changed)
         {
            var idx = _rows_data_wrapper.binary_search(d, PNLRowData.key_comparer);

            // A changed key missing from the grid is skipped silently.
            if (idx < 0)
               continue;

            var r = rows[idx];

            total -= r.normalized_data;
            r.update(d);
            total += r.normalized_data;
         } /* foreach:  changed row datum */

         // Recomputed only when something is selected. Once the selection empties,
         // row_selection_changed has already set the aggregate to zero.
         if (_selected_rows.Count > 0)
            selected_aggregate.data = _selected_rows.Aggregate(PNLNormalizedData.zero, (acc, r) => acc + r.normalized_data);

         total_aggregate.data = total;

         // Counts rows in the raw table before filtering, whereas filtered_row_count counts the
         // displayed rows.
         total_row_count = tup.Item2.state.Count;

         if (total_row_count != orig_total_row_count)
            RaisePropertyChanged(nameof(total_row_count));

         // filtered_row_count is computed rather than stored, so its change notification must be
         // raised here explicitly.
         if (filtered_row_count != orig_filtered_row_count)
            RaisePropertyChanged(nameof(filtered_row_count));


         // Raised last, so visible-item filters rebuilt by listeners see the new _last_table.
         _updated?.Invoke(update);
      } /* _update */

      #endregion
   } /* class PNLVM */
} /* namespace briribex.shell.pnl */
