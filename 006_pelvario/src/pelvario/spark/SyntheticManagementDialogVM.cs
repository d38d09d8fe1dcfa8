using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using briribex.api;
using briribex.api.core;
using briribex.shell;
using briribex.utils;
using pelvario.persist;
using pelvario.spark.filters;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.settings;
using pelvario.ui.shell;
using pelvario.ui.spark;
using pelvario.utils;
using Columns = pelvario.ui.spark.SyntheticManagementView.Columns;
using FilterStates = briribex.shell.SyntheticManagementWindowFactory.FilterStates;
using StartupData = briribex.shell.SyntheticManagementWindowFactory.StartupData;

namespace pelvario.spark
{
    /// <summary>
    /// The synthetics grid (SyntheticManagementView): one row per synthetic security
    /// (SpreaderModel.synthetic_tuples, from the securities on the bus) with the number of the
    /// user's working orders in it (OrdersModel.on_orders). Rows pass the column filters and are
    /// sorted by the clicked columns; the grid's look follows the window's grid settings.
    /// </summary>
    internal class SyntheticManagementDialogVM : DisposableViewModelBase, IHandleGridSorting, IValueFactory<StartupData>
    {
        /// <summary>
        /// One synthetic in the grid.
        /// </summary>
        public class Row : ViewModelBase, DIYGrid.IRowVM
        {
            public Row(SyntheticTuple tuple, int n_working_orders)
            {
                this.tuple = tuple;
                this.n_working_orders = n_working_orders;
            }

            public SyntheticTuple tuple { get; }
            public int n_working_orders { get; }
            public SecurityImmutable security => tuple.security;

            bool _is_selected;
            public bool is_selected { get => _is_selected; set => Set(ref _is_selected, value); }

            public event Action invalidated;
            public void raise_invalidated() => invalidated?.Invoke();
        }

        readonly IWindowSettingsManager<GridSettings> _settings_manager;
        readonly Property<Row> _current_row;
        readonly Dictionary<Columns, (IDataGridColumnFilter<Row> filter, IComparer<Row> comparer)> _columns = new Dictionary<Columns, (IDataGridColumnFilter<Row>, IComparer<Row>)>();
        readonly FilterStates _other_filters;
        readonly RegexFilterVM<Row> _name_filter, _description_filter, _qty_ratios_filter, _security_key_filter;
        readonly DoubleMinMax<Row> _tick_size_filter;
        readonly IntMinMax<Row> _n_legs_filter;
        readonly UIntMinMax<Row> _n_working_orders_filter;
        IReadOnlyList<(Columns column, ListSortDirection dir)> _sorting;
        IReadOnlyList<Row> _all_rows = Array.Empty<Row>();

        public SyntheticManagementDialogVM(IBus bus, OrdersModel orders_model, IWindowSettingsManager<GridSettings> settings_manager,
                                           List<SortingCriteria> sorting_criteria, FilterStates filters)
        {
            _settings_manager = settings_manager;
            _other_filters = filters;
            _current_row = backing<Row>(nameof(current_row), null);

            _name_filter = new RegexFilterVM<Row>(r => r.tuple.name, nameof(SyntheticTuple.name));
            _description_filter = new RegexFilterVM<Row>(r => r.tuple.description, nameof(SyntheticTuple.description));
            _qty_ratios_filter = new RegexFilterVM<Row>(r => r.tuple.qty_ratios, nameof(SyntheticTuple.qty_ratios));
            _security_key_filter = new RegexFilterVM<Row>(r => r.tuple.security_key.ToString(), nameof(SyntheticTuple.security_key));
            _tick_size_filter = new DoubleMinMax<Row>(r => r.tuple.tick_size, nameof(SyntheticTuple.tick_size));
            _n_legs_filter = new IntMinMax<Row>(r => r.tuple.n_legs, nameof(SyntheticTuple.n_legs));
            _n_working_orders_filter = new UIntMinMax<Row>(r => (uint)r.n_working_orders, nameof(Row.n_working_orders));

            _col(Columns.Name, "Name", 200, r => r.tuple.name, _name_filter, "RegexTemplate");
            _col(Columns.Description, "Description", 300, r => r.tuple.description, _description_filter, "RegexTemplate");
            _col(Columns.TickSize, "Tick Size", 100, r => r.tuple.tick_size.ToString(), _tick_size_filter, "DoubleMinMaxTemplate", Comparer<double>.Default.wrap((Row r) => r.tuple.tick_size));
            _col(Columns.PriceCalc, "Pricing", 120, r => r.tuple.price_calc.ToString(), null, null);
            _col(Columns.QtyRatios, "Qty Ratios", 80, r => r.tuple.qty_ratios, _qty_ratios_filter, "RegexTemplate");
            _col(Columns.n_legs, "# Legs", 68, r => r.tuple.n_legs.ToString(), _n_legs_filter, "IntMinMaxTemplate", Comparer<int>.Default.wrap((Row r) => r.tuple.n_legs));
            _col(Columns.n_working_orders, "# Working Orders", 123, r => r.n_working_orders.ToString(), _n_working_orders_filter, "UIntMinMaxTemplate", Comparer<int>.Default.wrap((Row r) => r.n_working_orders));
            _col(Columns.SecurityKey, "Security Key", 90, r => r.tuple.security_key.ToString(), _security_key_filter, "RegexTemplate", Comparer<uint>.Default.wrap((Row r) => r.tuple.security_key));

            _name_filter.load_state(filters.name);
            _description_filter.load_state(filters.description);
            _qty_ratios_filter.load_state(filters.qty_ratios);
            _security_key_filter.load_state(filters.security_key);
            _tick_size_filter.load_state(filters.tick_size);
            _n_legs_filter.load_state(filters.n_legs);
            _n_working_orders_filter.load_state(filters.n_working_orders);
            _sorting = DIYGridSortHelper.convert_sorting_criterion<Columns>(sorting_criteria ?? new List<SortingCriteria>()).ToList();

            grid_settings_manager = new SimpleGridSettingsManager<Row>(columns, new Dictionary<string, GridColumnSettingsFeatureFlags>(), rows);
            grid_settings_manager.load_from(settings_manager.current_settings());

            foreach (var (filter, _) in _columns.Values.Where(c => c.filter != null))
                filter.filter_changed += _refresh;

            var working = orders_model.on_orders.Select(t => t.state.Values
                .Where(o => o.Item2.HasDef && o.Item2.working_quantity() > 0)
                .GroupBy(o => o.Item2.Def.SecurityKey)
                .ToDictionary(g => g.Key, g => g.Count()));
            _dispose = Disposable.Create(
                orders_model.spreader.synthetic_tuples
                    .CombineLatest(working.StartWith(new Dictionary<uint, int>()), (t, w) => t.state.Values
                        .Select(s => new Row(s, w.TryGetValue(s.security_key, out var n) ? n : 0)).ToList())
                    .OnDispatcher()
                    .Subscribe(all => { _all_rows = all; _refresh(); }),
                settings_manager.subscribe_current().OnDispatcher().Subscribe(grid_settings_manager),
                Disposable.Create(() => { foreach (var (filter, _) in _columns.Values.Where(c => c.filter != null)) filter.filter_changed -= _refresh; }));
        }

        public ObservableCollection<DIYGrid.ColumnBase> columns { get; } = new ObservableCollection<DIYGrid.ColumnBase>();

        public ObservableCollection<Row> rows { get; } = new ObservableCollection<Row>();

        public IEnumerable<Row> row_vms => rows;

        public SimpleGridSettingsManager<Row> grid_settings_manager { get; }

        public Row current_row
        {
            get => _current_row.Value;
            set => _current_row.set(value);
        }

        public IObservable<Row> current_row_observable => _current_row.observe_current(true);

        public IObservable<SecurityImmutable?> current_security_observable =>
            current_row_observable.Select(r => r == null ? (SecurityImmutable?)null : r.security);

        /// <summary>
        /// The window's state: sort order, filters and (when the window has settings of its own)
        /// the grid settings.
        /// </summary>
        public StartupData create() => new StartupData(
            _sorting.Select(s => new SortingCriteria(s.column.ToString(), s.dir == ListSortDirection.Ascending)).ToList(),
            new FilterStates {
                name = _name_filter.get_state(),
                description = _description_filter.get_state(),
                qty_ratios = _qty_ratios_filter.get_state(),
                security_key = _security_key_filter.get_state(),
                tick_size = _tick_size_filter.get_state(),
                n_legs = _n_legs_filter.get_state(),
                n_working_orders = _n_working_orders_filter.get_state(),
                price_calc = _other_filters.price_calc,
                create_time = _other_filters.create_time,
            },
            _settings_manager.instance_settings == null ? null : grid_settings_manager.create());

        public void load_from(StartupData value) { }

        /// <summary>
        /// A click sorts by the column (the other way when it already sorts by it); a shift-click
        /// adds the column as the next sort level.
        /// </summary>
        public void on_sorting(object sender, DIYGridSortingEventArgs e)
        {
            e.Handled = true;
            if (!(e.Column is DIYGrid.IKeyedColumn<Columns> col))
                return;
            var dir = e.Column.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            var others = System.Windows.Input.Keyboard.Modifiers.HasFlag(System.Windows.Input.ModifierKeys.Shift)
                ? _sorting.Where(s => !s.column.Equals(col.key)) : Enumerable.Empty<(Columns, ListSortDirection)>();
            _sorting = others.Append((col.key, dir)).ToList();
            DIYGridSortHelper.set_sort_directions(_sorting, columns);
            _refresh();
        }

        void _col(Columns key, string header, double width, Func<Row, string> text, IDataGridColumnFilter<Row> filter, string filter_template,
                  IComparer<Row> comparer = null)
        {
            columns.Add(new DIYGrid.RenderTextColumn<Row, Columns>(key, text, filter, filter_template)
            {
                id = SyntheticManagementWindowFactory.col_id(key),
                Header = header,
                Width = width,
            });
            _columns[key] = (filter, comparer ?? StringComparer.CurrentCultureIgnoreCase.wrap(text));
        }

        void _refresh()
        {
            var selected = current_row?.tuple.security_key;
            var shown = _all_rows.Where(r => _columns.Values.All(c => c.filter == null || c.filter.filter(r)));
            if (_sorting.Count > 0)
            {
                var comparers = _sorting.Select(s => s.dir == ListSortDirection.Descending ? _columns[s.column].comparer.reverse() : _columns[s.column].comparer).ToList();
                shown = shown.OrderBy(r => r, Comparer<Row>.Create((a, b) => comparers.Select(c => c.Compare(a, b)).FirstOrDefault(c => c != 0)));
            }
            rows.Clear();
            foreach (var r in shown)
                rows.Add(r);
            current_row = rows.FirstOrDefault(r => r.tuple.security_key == selected);
        }
    }
}
