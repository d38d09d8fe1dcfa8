/*
 * Keeps a capped, live time-and-sales grid of trades that can be filtered, sorted and paused.
 * Incoming trades go through on_new_trades. While live, they are appended to _all_rows, the full
 * history of at most 1000 rows. Only those that pass the current predicate are inserted, in sorted
 * order, into the bound rows collection. While paused, trades collect in _buffered_trades and are
 * replayed when the pause ends. When a filter or the column sorting changes, the predicate or
 * comparer is rebuilt, and its setter patches rows in place instead of rebuilding the collection.
 */
namespace briribex.shell.time_and_sales
{
    using briribex.api;
    using briribex.co2;
    using briribex.collections;
    using briribex.utils;
    using pelvario;
    using pelvario.persist;
    using pelvario.ui;
    using pelvario.spark;
    using pelvario.spark.filters;
    using pelvario.ui.controls;
    using pelvario.ui.settings;
    using pelvario.ui.shell;
    using pelvario.utils;
    using NLog;
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using TradeInfos = System.Collections.Immutable.ImmutableList<pelvario.spark.TradeInfo>;
    using static pelvario.ui.controls.DIYGrid;
    using pelvario.ui.utility;


    /// <summary>
    /// View model behind the time-and-sales grid. It also handles the grid's sorting clicks and row
    /// selection events.
    /// </summary>
    internal class TimeAndSalesVM :
        DisposableViewModelBase,
        IHandleGridSorting,
        IHandleRowSelection
    {
        /// <summary>
        /// Raised with the whole selection as an immutable snapshot, through the deferrable
        /// _refresh_selected_rows wrapper.
        /// </summary>
        public event Action<ImmutableHashSet<TimeAndSalesRowVM>> selected_rows_changed;

        public event Action<TimeAndSalesRowVM> current_row_changed;

        public event Action< TimeAndSalesRowVM> request_show_ladder;

        /// <summary>
        /// Filters are created first because _add_column attaches each one to its column. The sort
        /// manager is built over the columns collection, which is still empty and fills later.
        /// </summary>
        public TimeAndSalesVM( IWindowSettingsManager< GridSettings> settings_manager)
        {
            columns = new ObservableCollection< ColumnBase>();
            rows = new ObservableCollection< TimeAndSalesRowVM>();

            time_filter = new pelvario.spark.filters.TimeFilterVM<TimeAndSalesRowVM>(r => r.time, null);
            security_filter = new RegexFilterVM<TimeAndSalesRowVM>(r => r.security.ToString(), "security");
            price_filter = new DoubleMinMax< TimeAndSalesRowVM>(r => r.price, null);
            size_filter = new QtyMinMax< TimeAndSalesRowVM>(r => r.size, "size");
            aggressor_filter = DiscreteValuesFilterVM.Create< TimeAndSalesRowVM, AggressorSide>(EnumHelper.get_values< AggressorSide>().ToArray(), r => r.aggressor_side, null);
            security_key_filter = new RegexFilterVM< TimeAndSalesRowVM>(r => r.security_key.ToString(), null);

            // The second argument names RowKey through the same enum as the columns. That ties it
            // to the RowKey case of _get_column_comparer.
            _sort_manager = new ColumnSortManager(columns.WrapSelector( c => (ISortableDIYGridColumn)c), TimeAndSalesView.Columns.RowKey.ToString());
            // Writes the backing field directly, so none of the _comparer setter's re-sorting runs
            // here. At this point _log has not been assigned yet.
            _comparer_backing = _sort_manager.BuildComparer(_get_column_comparer, null);

            // Interlocked.Increment on the static counter gives each instance a distinct logger
            // name, even when windows are created on different threads.
            _log = LogManager.GetLogger( $"Time And Sales VM ({Interlocked.Increment(ref _id_counter)})");
            _settings_manager = settings_manager;
            _refresh_filter = new DeferrableActionWrapper(_refresh_filter_impl);
            _refresh_sort = new DeferrableActionWrapper(_refresh_sort_impl);
            _refresh_selected_rows = new DeferrableActionWrapper( () => 
            { 
                selected_rows_changed?.Invoke(_selected_rows); 
            });

            grid_settings_manager = new SimpleGridSettingsManager< TimeAndSalesRowVM>(columns, new Dictionary< string, GridColumnSettingsFeatureFlags>(), rows);
            // Applies the settings that are current now. Later changes arrive through the
            // dispatcher subscription set up below.
            grid_settings_manager.load_from( settings_manager.current_settings());

            _add_column(TimeAndSalesView.Columns.Security, r => r.security.ToString(), "Security", 80, security_filter, RegexFilterTemplateKey);
            _add_column(TimeAndSalesView.Columns.Time, r => r.time.ToString("MMM dd yyyy h:mm:ss tt"), "Time", 112, time_filter, TimeFilterTemplateKey);
            _add_column(TimeAndSalesView.Columns.Price, r => TickUtils.format( r.security.spec_or_default(), r.price), "Price", 68, price_filter, DoubleMinMaxTemplateKey, HorizontalAlignment.Right);
            _add_column(TimeAndSalesView.Columns.Size, r => r.size.ToString(), "Qty", 48, size_filter, UIntMinMaxTemplateKey, HorizontalAlignment.Right);
            _add_column(TimeAndSalesView.Columns.Aggressor, r => r.aggressor_side.ToString(), "Aggressor", 80, aggressor_filter, EnumValuesTemplateKey);
            _add_column(TimeAndSalesView.Columns.SecurityKey, r => r.security_key.ToString(), "Security Key", 90, security_key_filter, RegexFilterTemplateKey);

            settings_manager.subscribe_current().OnDispatcher().Subscribe(grid_settings_manager);

            // Does nothing while no row is current.
            show_ladder_cmd = new DelegateCommand(() =>
            {
                if (current_row != null)
                {
                    request_show_ladder?.Invoke(current_row);
                }
            });

            // ToArray forces the lazy Select to run now, so each filter is subscribed immediately.
            // Each subscription is paired with a disposable that removes the same handler.
            var filter_subscriptions = _filters.Select( f =>
                        {
                            f.filter_changed += _refresh_filter.execute;
                            return Disposable.Create(() =>
                            {
                                f.filter_changed -= _refresh_filter.execute;
                            });
                        })
                        .ToArray();

            _sort_manager.active_sorting_changed += _refresh_sort.execute;

            // Disposing this composite detaches every filter handler and the sort-change handler
            // attached above.
            _dispose = Disposable.Create( 
                filter_subscriptions
                        .Concat( new[] 
                        {
                            Disposable.Create( () =>
                                _sort_manager.active_sorting_changed -= _refresh_sort.execute)
                        })
                        .ToArray());
        }

        /// <summary>
        /// Turns a column id string back into the enum and delegates to the overload. This overload
        /// is the one the sort manager calls.
        /// </summary>
        private static IComparer<TimeAndSalesRowVM> _get_column_comparer(string column_name)
        {
            return _get_column_comparer( EnumHelper.parse< TimeAndSalesView.Columns>(column_name));
        }

        /// <summary>
        /// Maps each column to a comparer on the matching row property, using that type's default
        /// ordering. An enum value without a case throws, so any new column needs a case here.
        /// </summary>
        private static IComparer<TimeAndSalesRowVM> _get_column_comparer( TimeAndSalesView.Columns column)
        {
            switch( column)
            {
                case TimeAndSalesView.Columns.Aggressor: return _make_comparer(r => r.aggressor_side);
                case TimeAndSalesView.Columns.Time: return _make_comparer(r => r.time);
                case TimeAndSalesView.Columns.Security: return _make_comparer(r => r.security);
                case TimeAndSalesView.Columns.Price: return _make_comparer(r => r.price);
                case TimeAndSalesView.Columns.Size: return _make_comparer(r => r.size);
                case TimeAndSalesView.Columns.SecurityKey: return _make_comparer(r => r.security_key);
                case TimeAndSalesView.Columns.RowKey: return _make_comparer(r => r.row_key);

                default: throw ExceptionBuilder.Argument.unexpected_case(column, nameof(column));
            }
        }
        public ObservableCollection< ColumnBase> columns { get; }
        /// <summary>
        /// current_row_changed fires only when Set reports that the value actually changed.
        /// Assigning the same row again is silent.
        /// </summary>
        public TimeAndSalesRowVM current_row
        {
            get { return _current_row; }
            set 
            { 
                if( Set( ref _current_row, value))
                {
                    current_row_changed?.Invoke(value);
                }
            }
        }
        public ObservableCollection< TimeAndSalesRowVM> rows { get; }
        public ImmutableHashSet< TimeAndSalesRowVM> selected_rows => _selected_rows;
        /// <summary>
        /// Counts every row kept in _all_rows, including rows the filter hides. rows.Count gives
        /// only the visible ones.
        /// </summary>
        public int total_row_count => _all_rows.Count;
        public SimpleGridSettingsManager< TimeAndSalesRowVM> grid_settings_manager { get; }

        /// <summary>
        /// Pausing starts an empty buffer. Unpausing clears _is_paused first and then passes the
        /// buffered trades to on_new_trades. Because the flag is already false, they take the live
        /// path and become rows. The buffer is left null while not paused.
        /// </summary>
        public bool is_paused
        {
            get { return _is_paused; }
            set
            {
                if( _is_paused != value)
                {
                    _is_paused = value;
                    if( value)
                    {
                        _buffered_trades = ImmutableList< TradeInfo>.Empty;
                    }
                    else
                    {
                        var trades = _buffered_trades;
                        _buffered_trades = null;
                        on_new_trades( trades);
                    }
                }
            }
        }

        public IDataGridColumnPersistentFilter<TimeAndSalesRowVM, TimeFilterTuple> time_filter { get; }
        public IDataGridColumnPersistentFilter< TimeAndSalesRowVM, string> security_filter { get; }
        public IDataGridColumnPersistentFilter< TimeAndSalesRowVM, DoubleMinMaxState> price_filter { get; }
        public IDataGridColumnPersistentFilter< TimeAndSalesRowVM, QtyMinMaxState> size_filter { get; }
        public IDataGridColumnPersistentFilter< TimeAndSalesRowVM, AggressorSide[]> aggressor_filter { get; }
        public IDataGridColumnPersistentFilter< TimeAndSalesRowVM, string> security_key_filter { get; }

        public ICommand show_ladder_cmd { get; }

        /// <summary>
        /// Setting a null comparer logs a warning and falls back to ordering by trade time, then by
        /// row key. Either way, the visible rows are re-sorted to match.
        /// </summary>
        private IComparer< TimeAndSalesRowVM> _comparer
        {
            get => _comparer_backing;
            set
            {
                if( value == null)
                {
                    _log.Warn( "Comparer should not be set to null, will use the default comparer instead (based on trade time, then row key).");
                    _comparer_backing = new ComparerBuilder< TimeAndSalesRowVM>( new[]
                                            {
                                                _make_comparer( r => r.time),
                                                _make_comparer( r => r.row_key)
                                            }).to_comparer().to_safe();
                }
                else
                {
                    _comparer_backing = value;
                }

                // Sorts a copy, then writes back only the positions whose row key differs. An
                // unchanged order therefore leaves the collection untouched.
                var old_rows = rows.ToArray< TimeAndSalesRowVM>();

                Array.Sort( old_rows, _comparer_backing);

                // The per-slot replacements can trigger selection changes from the grid. Deferring
                // _refresh_selected_rows keeps those grouped while the loop runs.
                using (_refresh_selected_rows.defer_execution())
                {
                    for( var i=0; i<old_rows.Length; ++i)
                    {
                        if( rows[i].row_key != old_rows[i].row_key)
                        {
                            rows[ i] = old_rows[ i];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates rows by difference instead of rebuilding. A null predicate means every row is
        /// shown.
        /// </summary>
        private Func< TimeAndSalesRowVM, bool> _filter
        {
            get => _filter_backing;
            set
            {
                var old_filter = _filter_backing;
                var new_filter = value;
                _filter_backing = new_filter;

                if( new_filter != null)
                {
                    /* remove unwanted */
                    {
                        for( var i=0; i< rows.Count; ++i)
                        {
                            if( !new_filter( rows[ i]))
                            {
                                rows.RemoveAt( i);
                            }
                        }

                        // RemoveWhere then drops any remaining visible rows that the new predicate
                        // rejects.
                        rows.RemoveWhere( r => !new_filter( r));
                    }

                    /* add wanted */
                    if( old_filter != null)
                    {
                        foreach (var r in _all_rows)
                        {
                            if (!old_filter(r) && new_filter(r))
                            {
                                rows.InsertSorted(r, _comparer);
                            }
                        }
                    }
                }
                else if( old_filter != null)
                {
                    foreach (var r in _all_rows)
                    {
                        if (!old_filter(r))
                        {
                            rows.InsertSorted(r, _comparer);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Built once per type. _filters then applies each getter to this instance every time it is
        /// enumerated.
        /// </summary>
        private static IReadOnlyList< Func< TimeAndSalesVM, IDataGridColumnFilter< TimeAndSalesRowVM>>> _filter_getters =
            ObjectSnapshot.property_delegates_of_type<TimeAndSalesVM, IDataGridColumnFilter<TimeAndSalesRowVM>>();

        private IEnumerable< IDataGridColumnFilter<TimeAndSalesRowVM>> _filters => _filter_getters.Select( fn => fn( this));

        /// <summary>
        /// Snapshots the current filter states, the sorting criteria captured at the last sort
        /// refresh, and the grid layout. load takes these back in.
        /// </summary>
        public (FilterStates filters, IReadOnlyList<SortingCriteria> sort, GridSettings)
            create()
        {
            return (_get_filter_states(), _sorting_criteria, grid_settings_manager.create());
        }

        /// <summary>
        /// Loads the layout, sorting and all six filter states under defer_execution scopes on both
        /// refresh wrappers. The change events raised by these loads then go through the deferred
        /// wrappers rather than running a refresh for each call.
        /// </summary>
        public void load( FilterStates filters, IEnumerable< SortingCriteria> sorting_criteria, GridSettings grid_settings)
        {
            using (_refresh_filter.defer_execution())
            using (_refresh_sort.defer_execution())
            {
                _log.Info( $"begin load settings ({++_load_settings_count})...");
                var stopwatch = new Stopwatch();
                stopwatch.Start();
               
                grid_settings_manager.load_from( grid_settings);
                _sort_manager.SortingCriteria = sorting_criteria;
                time_filter.load_state( filters.time);
                security_filter.load_state( filters.security);
                price_filter.load_state( filters.price);
                size_filter.load_state( filters.size);
                aggressor_filter.load_state( filters.aggressor_sides);
                security_key_filter.load_state( filters.security_key);

                stopwatch.Stop();

                _log.Info( $"load settings ({_load_settings_count}) took {stopwatch.ElapsedMilliseconds:0.00}ms.");
            }
        }

        private static int _id_counter = 0;

        /// <summary>
        /// Hands out an increasing sequence number with each new row. The counter belongs to the
        /// view model and is not reset when rows are cleared.
        /// </summary>
        private class RowFactory
        {
            private int _row_id_counter = 0;
            public TimeAndSalesRowVM create( TradeInfo trade_info)
            {
                return new TimeAndSalesRowVM( _row_id_counter++, trade_info.security, trade_info.trade);
            }

            public TimeAndSalesRowVM create( SecurityImmutable security, TradeMessageImmutable trade)
            {
                return new TimeAndSalesRowVM( _row_id_counter++, security, trade);
            }
        }
        private readonly RowFactory _row_factory = new RowFactory();

        /// <summary>
        /// The cap applies both to _all_rows while live and to _buffered_trades while paused.
        /// </summary>
        private const int _max_row_count = 1000;

        /// <summary>
        /// Keeps only the newest 1000 trades. Example while paused: with 800 buffered and 300
        /// arriving, n = 100. The 100 oldest buffered trades are dropped, leaving 1000. A batch of
        /// 1000 or more replaces the buffer with its last 1000 entries.
        /// </summary>
        public void on_new_trades( IReadOnlyList<TradeInfo> trades)
        {
            if( is_paused)
            {
                if( _buffered_trades == null)
                    _buffered_trades = TradeInfos.Empty;

                if( trades.Count >= _max_row_count)
                {
                    _buffered_trades = _buffered_trades.Clear().AddRange( ReadOnlyListSubRangeWrapper.Create( trades, trades.Count - _max_row_count, _max_row_count));
                }
                else
                {
                    var n = _buffered_trades.Count + trades.Count - _max_row_count;
                    if( n > 0)
                    {
                        _buffered_trades = _buffered_trades.RemoveRange( 0, n);
                    }

                    _buffered_trades = _buffered_trades.AddRange( trades);
                }
            }
            else
            {
                // A batch of 1000 or more replaces everything. Only its last 1000 trades are kept,
                // and both collections are cleared before they are added.
                if( trades.Count >= _max_row_count)
                {
                    trades = ReadOnlyListSubRangeWrapper.Create( trades, trades.Count - _max_row_count, _max_row_count);

                    _all_rows = _all_rows.Clear();
                    rows.Clear();
                }
                else
                {
                    // Example: with 900 rows held and 250 arriving, n = 150. The 150 oldest rows
                    // leave _all_rows, and also leave rows if they were visible, so 1000 remain
                    // after the append.
                    var n = _all_rows.Count + trades.Count - _max_row_count;
                    if( n > 0)
                    {
                        // The sub-range wraps the list as it was before RemoveRange. Because the
                        // list is immutable, to_remove still sees the rows being dropped.
                        var to_remove = _all_rows.WrapSubRange( 0, n);
                        _all_rows = _all_rows.RemoveRange( 0, n);

                        rows.RemoveSorted( to_remove, _comparer);
                    }
                }

                // A builder avoids creating a new immutable list for every trade. Each new row is
                // added to the history and, if the current predicate accepts it, inserted at its
                // sorted place in rows.
                var tmp_rows = _all_rows.ToBuilder();
                
                foreach (var trade in trades)
                {
                    var row_vm = _row_factory.create( trade.security, trade.trade);
                    tmp_rows.Add( row_vm);

                    if (_filter_backing == null || _filter_backing( row_vm))
                    {
                        rows.InsertSorted( row_vm, _comparer);
                    }
                }

                _all_rows = tmp_rows.ToImmutable();


                RaisePropertyChanged( nameof( total_row_count));
            }
        }

        /// <summary>
        /// A click with Shift held is passed to the sort manager as a flag along with the column.
        /// The comparer is then rebuilt at once. Columns that are not sortable are only logged. Any
        /// exception is logged and not rethrown, so a failed sort leaves the grid as it was.
        /// </summary>
        public void on_sorting( object sender, DIYGridSortingEventArgs e)
        {
            try
            {
                if( e.Column is ISortableDIYGridColumn sortable_column)
                {
                    _log.Info( $"handling sort event for column {sortable_column.id}.");

                    _sort_manager.OnColumnClick( sortable_column, KeyboardExtensions.IsShiftDown());

                    _refresh_sort_impl();

                }
                else
                {
                    _log.Warn( $"ignoring sort event because column '{e.Column?.id}' does not implement {nameof( ISortableDIYGridColumn)}.");
                }
            }
            catch (Exception e_)
            {
                _log.Error($"error handling sort event: {e_}.");
            }
        }

        /// <summary>
        /// Applies the grid's added and removed items to a builder over the current set. Only
        /// TimeAndSalesRowVM items are kept. The result becomes a new immutable snapshot before
        /// listeners are told.
        /// </summary>
        public void row_selection_changed( SelectionChangedEventArgs e)
        {
            var selected_rows = _selected_rows.ToBuilder();
            if( e.AddedItems != null)
            {
                briribex.collections.CollectionExtensions.AddRange( selected_rows, e.AddedItems.OfType<TimeAndSalesRowVM>());
            }
            if( e.RemovedItems != null)
            {
                selected_rows.removeRange( e.RemovedItems.OfType<TimeAndSalesRowVM>());
            }
            _selected_rows = selected_rows.ToImmutable();
            _refresh_selected_rows.execute();
        }

        /// <summary>
        /// Buy aggressors get the bid colour, Sell aggressors the ask colour, and anything else is
        /// transparent, all at 0.33 opacity. A new brush is created for each call. Freezing it
        /// makes it read-only, so WPF can share it across threads.
        /// </summary>
        private Brush _get_aggressor_brush( TimeAndSalesRowVM r)
        {
            var c = r.aggressor_side == AggressorSide.Buy ? BRIRIBEXColors.MarketData.bid :
                    r.aggressor_side == AggressorSide.Sell ? BRIRIBEXColors.MarketData.ask :
                    (BRIRIBEXColor) Brushes.Transparent;

            var brush = new SolidColorBrush( c){ Opacity = 0.33};
            brush.Freeze();
            return brush;
        }

        private FilterStates _get_filter_states()
        {
            return new FilterStates
            {
                time = time_filter.get_state(),
                security = security_filter.get_state(),
                price = price_filter.get_state(),
                size = size_filter.get_state(),
                security_key = security_key_filter.get_state(),
                aggressor_sides = aggressor_filter.get_state()
            };
        }

        /// <summary>
        /// Rebuilds the comparer from the active sorting criteria, with
        /// TimeAndSalesRowVM.key_comparer as the second argument. Assigning _comparer re-sorts rows
        /// through its setter. The criteria are copied so that create returns a stable list.
        /// </summary>
        private void _refresh_sort_impl()
        {
            _log.Info( $"begin change sort ({++_sort_change_count})...");
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            _comparer = _sort_manager.BuildComparer( _get_column_comparer, TimeAndSalesRowVM.key_comparer);
            _sorting_criteria = ImmutableList.CreateRange( _sort_manager.SortingCriteria);

            stopwatch.Stop();
            _log.Info( $"sort change ({_sort_change_count}) took {stopwatch.ElapsedMilliseconds:0.00}ms."); 
       }

        /// <summary>
        /// Builds one predicate from all current filter states. Assigning it through _filter
        /// patches the visible rows.
        /// </summary>
        private void _refresh_filter_impl()
        {
            _log.Info( $"begin change filter ({++_filter_change_count})...");
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            _filter = _get_filter_states().build_predicate();

            stopwatch.Stop();
            _log.Info( $"filter change ({_filter_change_count}) took {stopwatch.ElapsedMilliseconds:0.00}ms.");
        }

        /// <summary>
        /// Compares rows by the selected key with that type's default comparer. The time fallback
        /// and the per-column comparers use it.
        /// </summary>
        internal static IComparer< TimeAndSalesRowVM> _make_comparer<T>( Func<TimeAndSalesRowVM, T> selector)
        {
            return briribex.utils.CompareUtils.wrap( Comparer<T>.Default, selector);
        }

        private readonly NLog.Logger _log;
        private readonly IWindowSettingsManager< GridSettings> _settings_manager;
        private readonly DeferrableActionWrapper _refresh_filter;
        private readonly DeferrableActionWrapper _refresh_sort;
        private readonly DeferrableActionWrapper _refresh_selected_rows;

        /* Sort */
        private readonly ColumnSortManager _sort_manager;
        private IComparer<TimeAndSalesRowVM> _comparer_backing;

        /* Filter */
        private Func<TimeAndSalesRowVM, bool> _filter_backing;

        /* Row selection */
        private ImmutableHashSet< TimeAndSalesRowVM> _selected_rows = ImmutableHashSet< TimeAndSalesRowVM>.Empty;

        private const string RegexFilterTemplateKey = "RegexTemplate";
        private const string DoubleMinMaxTemplateKey = "DoubleMinMaxTemplate";
        private const string UIntMinMaxTemplateKey = "UIntMinMaxTemplate";
        private const string TimeFilterTemplateKey = "TimeFilterTemplate";
        private const string EnumValuesTemplateKey = "EnumValuesTemplate";
        private ImmutableList< TimeAndSalesRowVM> _all_rows = ImmutableList< TimeAndSalesRowVM>.Empty;
        /// <summary>
        /// Null whenever the view is not paused. It holds the pending trades while is_paused is
        /// true.
        /// </summary>
        private ImmutableList< TradeInfo> _buffered_trades;
        private ImmutableList< SortingCriteria> _sorting_criteria = ImmutableList<SortingCriteria>.Empty;

        private TimeAndSalesRowVM _current_row;

        /// <summary>
        /// Every column renders its cell text through get_cell_text and carries its filter with the
        /// named template. Each column is also given _get_aggressor_brush, so all columns share the
        /// same per-row brush chosen by aggressor side.
        /// </summary>
        private void _add_column( TimeAndSalesView.Columns col_key, Func< TimeAndSalesRowVM, string> get_cell_text, string header, double width, IDataGridColumnFilter filter, string filter_template, HorizontalAlignment h_alignment = HorizontalAlignment.Left)
        {
            columns.Add( 
                new RenderTextColumn< TimeAndSalesRowVM, TimeAndSalesView.Columns>(col_key, get_cell_text, filter, filter_template, _get_aggressor_brush)
                {
                    id = col_key.col_id(),
                    Header = header,
                    Width = width,
                    horizontal_alignment = h_alignment
                });
        }
        private bool _is_paused;
        /// <summary>
        /// These three counters only number the begin and end log lines so the two lines can be
        /// matched up.
        /// </summary>
        private int _load_settings_count = 0;
        private int _filter_change_count = 0;
        private int _sort_change_count = 0;
    }
}
