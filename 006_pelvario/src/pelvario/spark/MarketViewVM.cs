using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using briribex.api;
using briribex.shell;
using pelvario.co2;
using pelvario.persist;
using pelvario.spark.filters;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.settings;
using static pelvario.ui.controls.DIYGrid;

namespace pelvario.spark
{
    /// <summary>
    /// The market view's rows: one per security of the window's criteria (SparkTags.SecuritiesTag
    /// through SecurityCriteria.subscribe_md), each showing the top of book and the last trade of
    /// its market data handle, refreshed on a poll. The state stream carries the criteria, the
    /// filters, the grid settings and the sort.
    /// </summary>
    internal class MarketViewVM : SecurityMDGrid<MarketViewVM.Row, SecurityMD>, IHandleGridSorting
    {
        public MarketViewVM(IBus bus, OrdersModel orders_model, IObservable<MarketViewWindowFactory.StartupData> state,
                            IWindowSettingsManager<GridSettings> settings_manager)
            : base(state.Select(s => s.security_criteria.subscribe_md(bus)).Switch(), null)
        {
            security_filter = new RegexFilterVM<Row>(r => r.Security, nameof(Row.Security));
            security_filter.filter_changed += _refresh_filter;

            grid_settings_manager = new SimpleGridSettingsManager<Row>(columns);
            grid_settings_manager.load_from(settings_manager.current_settings());

            _add_column(MarketViewView.Columns.Security, r => r.Security, "Security", 120, security_filter);
            _add_column(MarketViewView.Columns.Exchange, r => r.Exchange, "Exchange", 70);
            _add_column(MarketViewView.Columns.BidQty, r => r.BidQty.ToString(), "Bid Qty", 60, alignment: HorizontalAlignment.Right);
            _add_column(MarketViewView.Columns.Bid, r => r.format_price(r.Bid), "Bid", 70, alignment: HorizontalAlignment.Right);
            _add_column(MarketViewView.Columns.Ask, r => r.format_price(r.Ask), "Ask", 70, alignment: HorizontalAlignment.Right);
            _add_column(MarketViewView.Columns.AskQty, r => r.AskQty.ToString(), "Ask Qty", 60, alignment: HorizontalAlignment.Right);
            _add_column(MarketViewView.Columns.Last, r => r.format_price(r.Last), "Last", 70, alignment: HorizontalAlignment.Right);
            _add_column(MarketViewView.Columns.LastQty, r => r.LastQty.ToString(), "Last Qty", 60, alignment: HorizontalAlignment.Right);
            _add_column(MarketViewView.Columns.Volume, r => r.Volume.ToString(), "Volume", 70, alignment: HorizontalAlignment.Right);
            _add_column(MarketViewView.Columns.SecurityKey, r => r.SecurityKey.ToString(), "Security Key", 90);

            _resources.Add(settings_manager.subscribe_current().OnDispatcher().Subscribe(grid_settings_manager));
            // Each new state brings its filters, grid settings and sort (a null sort keeps the
            // current one).
            _resources.Add(state.OnDispatcher().Subscribe(s =>
            {
                security_filter.load_state(s.filters?.security);
                if (s.grid != null) grid_settings_manager.load_from(s.grid);
                if (s.sorting_criteria != null) rows_view.SetSortingCriteria(s.sorting_criteria);
            }));
            _resources.Add(Observable.Interval(TimeSpan.FromSeconds(0.1)).OnDispatcher().Subscribe(_ =>
            {
                foreach (var row in row_vms) row.refresh();
            }));
        }

        public ObservableCollection<ColumnBase> columns { get; } = new ObservableCollection<ColumnBase>();

        public SimpleGridSettingsManager<Row> grid_settings_manager { get; }

        public RegexFilterVM<Row> security_filter { get; }

        public MarketViewFilterStates get_filter_states() => new MarketViewFilterStates { security = security_filter.get_state() };

        public GridSettings get_grid_save_state() => grid_settings_manager.create();

        protected override Row row_factory(SecurityMD row_model) => new Row(row_model);

        protected override IEnumerable<SortingCriteria> get_default_sorting()
        {
            yield return new SortingCriteria(nameof(MarketViewView.Columns.Security), true);
        }

        /// <summary>
        /// A header click sorts by that column alone, or adds it to the sort with Shift; clicking
        /// a sorted column turns its direction.
        /// </summary>
        public void on_sorting(object sender, DIYGridSortingEventArgs e)
        {
            var id = e.Column?.id;
            if (id == null) return;

            var sorting = rows_view.get_sorting_criteria(columns);
            var current = sorting.FirstOrDefault(sc => sc.col_name == id);
            var next = new SortingCriteria(id, current == null || !current.is_ascending);
            if (!KeyboardExtensions.IsShiftDown())
                sorting.Clear();
            else if (current != null)
                sorting.Remove(current);
            sorting.Add(next);

            rows_view.SetSortingCriteria(sorting);
        }

        public static IComparer<Row> get_column_comparer(MarketViewView.Columns column)
        {
            switch (column)
            {
                case MarketViewView.Columns.Security: return briribex.utils.CompareUtils.wrap(Comparer<string>.Default, (Row r) => r.Security);
                case MarketViewView.Columns.Exchange: return briribex.utils.CompareUtils.wrap(Comparer<string>.Default, (Row r) => r.Exchange);
                case MarketViewView.Columns.BidQty: return briribex.utils.CompareUtils.wrap(Comparer<long>.Default, (Row r) => r.BidQty);
                case MarketViewView.Columns.Bid: return briribex.utils.CompareUtils.wrap(Comparer<double>.Default, (Row r) => r.Bid);
                case MarketViewView.Columns.Ask: return briribex.utils.CompareUtils.wrap(Comparer<double>.Default, (Row r) => r.Ask);
                case MarketViewView.Columns.AskQty: return briribex.utils.CompareUtils.wrap(Comparer<long>.Default, (Row r) => r.AskQty);
                case MarketViewView.Columns.Last: return briribex.utils.CompareUtils.wrap(Comparer<double>.Default, (Row r) => r.Last);
                case MarketViewView.Columns.LastQty: return briribex.utils.CompareUtils.wrap(Comparer<long>.Default, (Row r) => r.LastQty);
                case MarketViewView.Columns.Volume: return briribex.utils.CompareUtils.wrap(Comparer<long>.Default, (Row r) => r.Volume);
                case MarketViewView.Columns.SecurityKey: return briribex.utils.CompareUtils.wrap(Comparer<uint>.Default, (Row r) => r.SecurityKey);
                default: return null;
            }
        }

        void _refresh_filter() => rows_view.Filter = o => security_filter.filter((Row)o);

        void _add_column(MarketViewView.Columns key, Func<Row, string> get_text, string header, double width,
                         IDataGridColumnFilter filter = null, HorizontalAlignment alignment = HorizontalAlignment.Left)
        {
            columns.Add(new RenderTextColumn<Row, MarketViewView.Columns>(key, get_text, filter, filter == null ? null : "RegexTemplate")
            {
                id = key.ToString(),
                Header = header,
                Width = width,
                horizontal_alignment = alignment
            });
        }

        /// <summary>
        /// One security's top of book and last trade. The property names are the column ids, so
        /// the rows' collection view sorts by them.
        /// </summary>
        internal class Row : SecurityMDRow, IRowVM
        {
            ulong _book_version, _trade_version;

            public Row(SecurityMD md) : base(md)
            {
                refresh();
            }

            public string Security => security.ToString();
            public string Exchange => security.DisplayExchange();
            public uint SecurityKey => security_key;
            public long BidQty { get; private set; }
            public double Bid { get; private set; } = double.NaN;
            public double Ask { get; private set; } = double.NaN;
            public long AskQty { get; private set; }
            public double Last { get; private set; } = double.NaN;
            public long LastQty { get; private set; }
            public long Volume { get; private set; }

            /// <summary>
            /// Reads the handle; the row is redrawn only when the book or the last trade changed.
            /// </summary>
            public void refresh()
            {
                if (md.md == null) return;

                var changed = false;
                if (md.md.get_bbo(ref _book_version, out var bid, out var ask))
                {
                    (Bid, BidQty, Ask, AskQty) = (bid.price, bid.size, ask.price, ask.size);
                    changed = true;
                }
                if (md.md.get_last_trade(ref _trade_version, out var last, out _, out var volume))
                {
                    (Last, LastQty, Volume) = (last.price, last.size, volume);
                    changed = true;
                }
                if (changed)
                {
                    RaisePropertyChanged((string)null);
                    raise_invalidated();
                }
            }

            public event Action invalidated;

            public void raise_invalidated() => invalidated?.Invoke();
        }
    }
}
