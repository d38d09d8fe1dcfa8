/*
 * Keeps the order book grid's columns together with their filter and sort state, so that state can
 * be saved, restored and turned into a row predicate and a sort order. Each ICVOrderBookColumn's
 * filter is hooked when the column is inserted and unhooked when it is removed or cleared, and
 * every change is passed on through filter_changed. Sort order is held in _active_comparers, an
 * ordered list of columns that on_sorting edits on header clicks and get_sorting_data turns into
 * OrderBookSortingData, falling back to time created descending when nothing is sorted. create and
 * load_from carry the combined filter and sort state out and back in, and OrderbookColumnBase is a
 * shared base that gives a column its filter, comparer and glyph contexts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using briribex;
using briribex.api;
using briribex.api.orderman;
using briribex.shell.orderbook;
using briribex.utils;
using pelvario.spark.filters;
using pelvario.ui;
using pelvario.ui.controls;
using static pelvario.ui.controls.DIYGrid;
using pelvario.ui.shell;
using pelvario.ui.utility;
using pelvario.ui.utility.text;
using pelvario.utils;

namespace pelvario.spark
{


    internal partial class OrderBookVM : DisposableViewModelBase, IHandleRowSelection,
        IHandleGridSorting, IRequestRowSelection
    {
        public partial class OrderBookColumnCollection
            : ObservableCollection<ColumnBase>
            , IValueFactory<(FilterStates, IReadOnlyList<SortingCriteria>)>
            , IDisposable
        {
            ///<summary>
            ///  Available columns that can be cell edited.
            ///</summary>
            public static IEnumerable<ColumnBase> editable_columns =>
                new ColumnBase[]
                {
                    new DetachColumn(typeof(MiniOrderBookView))
                    ,
                    new CommitColumn()
                    ,
                    new EditablePriceColumn()
                    ,
                    new EditableQtyColumn()
                    ,
                    new UpdateColumn(typeof(MiniOrderBookView))
                    ,
                    new CancelColumn("cancel_command")
                    ,
                    new CheckColumn("is_selected")
                    ,
                };

            /// <summary>
            /// Typed handles on individual columns, which create_filter_states and load_from read
            /// by name rather than by searching the collection.
            /// </summary>
            public OrderBookVM.SecurityColumn security_column { get; }
            public OrderBookVM.SimpleTextColumn<string[]> symbol_column { get; }
            public OrderBookVM.SimpleTextColumn<TimeFilterTuple> time_created_column { get; }
            public OrderBookVM.SimpleTextColumn<TimeFilterTuple> last_change_column { get; }
            public OrderBookVM.SimpleTextColumn<string[]> user_column { get; }
            public OrderBookVM.SimpleTextColumn<string[]> account_column { get; }
            public OrderBookVM.SimpleTextColumn<Venue[]> exchange_column { get; }
            public OrderBookVM.SimpleTextColumn<TimeInForce[]> time_in_force_column { get; }
            public OrderBookVM.OrderBookOrderTypeColumn order_type_column { get; }
            public OrderBookVM.OrderBookOrderTypeColumn root_algo_type_column { get; }
            public OrderBookVM.SimpleTextColumn<OrderSubType[]> sub_type_column { get; }
            public OrderBookVM.SideColumn side_column { get; }
            public OrderBookVM.SizeColumn qty_column { get; }

            public OrderBookVM.EditableQtyColumn edit_qty_column { get; }

            public OrderBookVM.SimpleTextColumn<DoubleMinMaxState> price_column { get; }
            public OrderBookVM.FilledColumn filled_qty_column { get; }
            public OrderBookVM.SimpleTextColumn<DoubleMinMaxState> last_price_column { get; }
            public OrderBookVM.SimpleTextColumn<DoubleMinMaxState> avg_price_column { get; }
            public OrderBookVM.SimpleTextColumn<OrderStatus[]> status_column { get; }
            public OrderBookVM.OrderBookLastMessageColumn last_message_column { get; }
            public OrderBookVM.SimpleTextColumn<string> security_key_column { get; }
            public OrderBookVM.SimpleTextColumn<string> order_key_column { get; }
            public OrderBookVM.SimpleTextColumn<string> parent_key_column { get; }
            public OrderBookVM.PiqColumn piq_column { get; }

            /// <summary>
            /// Raised once for each filter_changed from any hooked column filter, without saying
            /// which column changed, so listeners must re-read the state, for example through
            /// get_filter.
            /// </summary>
            public event Action filter_changed;

            /// <summary>
            /// Takes a snapshot of each named column's filter state, one FilterStates member per
            /// column, whether or not that filter is active.
            /// </summary>
            public FilterStates create_filter_states()
            {
                return new FilterStates
                {
                    order_key_regex = order_key_column.filter.get_state(),
                    parent_key_regex = parent_key_column.filter.get_state(),
                    time_created = time_created_column.filter
                        .get_state(),
                    users = user_column.filter.get_state(),
                    accounts = account_column.filter.get_state(),
                    exchanges = exchange_column.filter.get_state(),
                    tifs = time_in_force_column.filter.get_state(),
                    order_types = order_type_column.filter.get_state(),
                    root_algo_types = root_algo_type_column.filter.get_state(),
                    order_sub_types = sub_type_column.filter.get_state(),
                    sides = side_column.filter.get_state(),
                    qty = qty_column.filter.get_state(),
                    price = price_column.filter.get_state(),
                    qty_filled = filled_qty_column.filter.get_state(),
                    avg_price = avg_price_column.filter.get_state(),
                    last_price = last_price_column.filter.get_state(),
                    statuses = status_column.filter.get_state(),
                    exchange_message_regex = last_message_column.filter.get_state(),
                    last_change = last_change_column.filter.get_state(),
                    security_criteria = security_column.filter.get_state(),
                    symbols = symbol_column.filter.get_state(),
                    piq = piq_column.filter.get_state(),
                };
            }

            /// <summary>
            /// Captures the state that load_from accepts. get_sorting_data can also reset the sort
            /// to time created descending as a side effect when no column is sorted.
            /// </summary>
            public (FilterStates, IReadOnlyList<SortingCriteria>) create()
            {
                return (create_filter_states(), get_sorting_data().sorting_criterion);
            }

            /// <summary>
            /// Restores filters first, then rebuilds the sort from scratch, so the sort order in
            /// the state always replaces any sort already on screen.
            /// </summary>
            public void load_from((FilterStates, IReadOnlyList<SortingCriteria>) state)
            {
                var s = state.Item1;
                // A null FilterStates leaves every filter as it is, while the sort is still reset
                // below.
                if (s != null)
                {
                    security_column.filter.load_state(s.security_criteria);
                    symbol_column.filter.load_state(s.symbols);
                    time_created_column.filter.load_state(s.time_created);
                    user_column.filter.load_state(s.users);
                    account_column.filter.load_state(s.accounts);
                    price_column.filter.load_state(s.price);
                    qty_column.filter.load_state(s.qty);
                    filled_qty_column.filter.load_state(s.qty_filled);
                    side_column.filter.load_state(s.sides);
                    order_type_column.filter.load_state(s.order_types);
                    root_algo_type_column.filter.load_state(s.root_algo_types);
                    sub_type_column.filter.load_state(s.order_sub_types);
                    time_in_force_column.filter.load_state(s.tifs);
                    exchange_column.filter.load_state(s.exchanges);
                    order_key_column.filter.load_state(s.order_key_regex);
                    parent_key_column.filter.load_state(s.parent_key_regex);
                    avg_price_column.filter.load_state(s.avg_price);
                    last_price_column.filter.load_state(s.last_price);
                    status_column.filter.load_state(s.statuses);
                    last_message_column.filter.load_state(s.exchange_message_regex);
                    last_change_column.filter.load_state(s.last_change);
                    piq_column.filter.load_state(s.piq);
                }

                _active_comparers.Clear();

                // Clears the arrows on all columns, including non-ICV ones, so only columns named
                // in the saved criteria show a direction afterwards.
                foreach (ColumnBase c in this)
                {
                    c.SortDirection = null;
                }

                if (state.Item2 is { } sort_states)
                {
                    // Criteria are applied in saved order, which rebuilds _active_comparers as the
                    // same primary, secondary and later keys. A col_name that matches no column's
                    // key text is skipped.
                    foreach (SortingCriteria sc in sort_states)
                    {
                        this.OfType<ICVOrderBookColumn>().ApplyToFirst(c => c.key.ToString() == sc.col_name, col =>
                        {
                            col.SortDirection = sc.is_ascending ? ListSortDirection.Ascending : ListSortDirection.Descending;
                            _active_comparers.Add(col);
                        });
                    }
                }

                // Saved sorts that are missing or match no column fall back to time created
                // descending, the same default get_sorting_data uses.
                if (_active_comparers.Count == 0)
                {
                    time_created_column.SortDirection = ListSortDirection.Descending;
                    _active_comparers.Add(time_created_column);
                }
            }

            /// <summary>
            /// Only filters whose active is exactly true take part. A row passes when every one of
            /// them accepts it. With no active filter the result is null rather than an always-true
            /// predicate, so callers must treat null as no filtering.
            /// </summary>
            public Func<OrderSecurityRootPair, bool> get_filter()
            {
                IDataGridColumnFilter<OrderSecurityRootPair>[] active_filters
                    = this.OfType<ICVOrderBookColumn>().Where(c => c.filter.active == true).Select(c => c.filter)
                        .ToArray();

                if (active_filters.Length != 0)
                {
                    return r => active_filters.All(f => f.filter(r));
                }

                return null;
            }

            public OrderBookSortingData get_sorting_data()
            {
                // Drops entries whose arrow has been cleared, keeping the remaining ones in their
                // click order.
                var active_comparers = _active_comparers.Where(c => c.SortDirection.HasValue).ToList();

                // With nothing sorted, the list itself is reset, not only the returned copy, so
                // later calls and the grid's arrow agree on time created descending.
                if (active_comparers.Count == 0)
                {
                    time_created_column.SortDirection = ListSortDirection.Descending;
                    _active_comparers.Clear();
                    _active_comparers.Add(time_created_column);
                    active_comparers = _active_comparers;
                }

                return new OrderBookSortingData(active_comparers);
            }


            /// <summary>
            /// Called for a header click. clear_current_sort true gives a single-column sort; false
            /// appends the column as a further sort key.
            /// </summary>
            public void on_sorting(ICVOrderBookColumn col, bool clear_current_sort)
            {
                // Toggles the arrow: Ascending becomes Descending, while Descending or no
                // direction becomes Ascending, so repeated clicks alternate after the first.
                col.SortDirection = col.SortDirection is { } x && (x == ListSortDirection.Ascending) ? ListSortDirection.Descending : ListSortDirection.Ascending;

                // Membership is checked by column key, not by reference.
                if (_active_comparers.Contains(col, EqualityComparer.Create<ICVOrderBookColumn, OrderBookGridView.ColumnKeys>(r => r.key)))
                {
                    // An already sorted column clicked with clear_current_sort false keeps its
                    // place in the order and only flips its direction.
                    if (clear_current_sort)
                    {
                        _reset_active_comparer(col);
                    }
                }
                else if (clear_current_sort) //the clicked column is not in the active list but the control key is not held down so clear any existing active sorting
                {
                    _reset_active_comparer(col);
                }
                else
                {
                    // Example: with price already sorted, a click on qty with clear_current_sort
                    // false gives the keys price then qty, qty ascending.
                    _active_comparers.Add(col);
                }

            }


            /// <summary>
            /// Filters are disposed before Clear, and ClearItems then unhooks their filter_changed
            /// handlers.
            /// </summary>
            public void Dispose()
            {
                Disposable.dispose(ref _resources);

                foreach (ICVOrderBookColumn c in this.OfType<ICVOrderBookColumn>())
                {
                    (c.filter as IDisposable)?.Dispose();
                }

                Clear();
            }

            /// <summary>
            /// Hooking happens before the base insert so no column is ever in the collection
            /// without its handler. If the insert throws, the handler is removed again before
            /// rethrowing so a failed insert leaves no subscription behind.
            /// </summary>
            protected override void InsertItem(int index, ColumnBase item)
            {
                if (item is ICVOrderBookColumn col)
                {
                    try
                    {
                        _hook(col);
                        base.InsertItem(index, item);
                    }
                    catch
                    {
                        _unhook(col);
                        throw;
                    }
                    return;
                }
                // Other column types are still inserted, but they are never hooked, filtered or
                // sorted through this collection, because those paths only look at
                // ICVOrderBookColumn.
                briribex.Log.Ui.Warn($"{nameof(OrderBookColumnCollection)} added a column that is not of type {nameof(ICVOrderBookColumn)}");
                base.InsertItem(index, item);
            }

            protected override void RemoveItem(int index)
            {
                // The bounds check only keeps the indexer from throwing here. An out-of-range
                // index still reaches base.RemoveItem, which raises the error.
                if (Count > index && this[index] is ICVOrderBookColumn col)
                {
                    _unhook(col);
                }

                base.RemoveItem(index);
            }

            protected override void ClearItems()
            {
                // The list is copied before unhooking so it is not enumerated while
                // base.ClearItems empties it. The log shows hooked columns over all columns.
                var columns = this.OfType<ICVOrderBookColumn>().ToList();

                briribex.Log.Ui.Info($"{nameof(OrderBookColumnCollection)} is unhooking all columns of type {nameof(ICVOrderBookColumn)} ({columns.Count}/{Count}).");

                foreach (ICVOrderBookColumn col in columns)
                {
                    _unhook(col);
                }

                base.ClearItems();
            }

            private void _hook(ICVOrderBookColumn new_item)
            {
                new_item.filter.filter_changed += _on_column_filter_changed;
            }

            private void _unhook(ICVOrderBookColumn old_item)
            {
                old_item.filter.filter_changed -= _on_column_filter_changed;
            }

            private void _on_column_filter_changed()
            {
                filter_changed?.Invoke();
            }

            /// <summary>
            /// Clears the arrows of every other column in the list, leaving the given column's new
            /// direction alone, then makes it the only sort key.
            /// </summary>
            private void _reset_active_comparer(ICVOrderBookColumn column)
            {
                foreach (var c in _active_comparers)
                {
                    if (c.Equals(column) == false)
                        c.SortDirection = null;
                }

                _active_comparers.Clear();
                _active_comparers.Add(column);
            }
        }

		#region Columns

        public abstract partial class OrderbookColumnBase<T> : ColumnBase<OrderBookGridView.ColumnKeys>, ICVOrderBookColumn
        {
            /// <summary>
            /// The column key gives the id, and the filter and comparer passed in are kept for the
            /// life of the column.
            /// </summary>
            protected OrderbookColumnBase(OrderBookGridView.ColumnKeys col_key
                , string header
                , Func<OrderBookRowVM, string> get_text
                , double width
                , IDataGridColumnPersistentFilter<OrderSecurityRootPair, T> filter
                , string filter_template
                , IComparer<OrderBookRowVM> comparer) : base(col_key)
            {
                id = key.ToString();
                Width = width;
                Header = header;
                _get_text = get_text;
                this.filter = filter;
                _filter_template = filter_template;
                // Records the sort direction as it stands at construction. No later update of this
                // field appears here.
                _cached_sort_direction = SortDirection;
                this.comparer = comparer;

                // Glyph contexts are rebuilt whenever the font changes, and built once now so they
                // exist before the first change.
                font_params_changed += _refresh_glyph_contexts;

                _refresh_glyph_contexts();

                void _refresh_glyph_contexts()
                {
                    _root_glyph_context = GlyphContext.create(font_family, RenderUtils.root_font_weight);
                    _child_glyph_context = GlyphContext.create(font_family, RenderUtils.child_font_weight);
                }
            }

            public IDataGridColumnPersistentFilter<OrderSecurityRootPair, T> filter { get; }
            /// <summary>
            /// The explicit interface members expose the same typed filter instance through the
            /// non-generic interfaces used by the collection and the grid.
            /// </summary>
            IDataGridColumnFilter<OrderSecurityRootPair> ICVOrderBookColumn.filter => filter;
            IDataGridColumnFilter IFilterableColumn.filter => filter;
            public IComparer<OrderBookRowVM> comparer { get; }

            private System.ComponentModel.ListSortDirection? _cached_sort_direction;
            private readonly string _filter_template;
            /// <summary>
            /// Row text getter kept for derived columns.
            /// </summary>
            protected readonly Func<OrderBookRowVM, string> _get_text;

            #region GlyphContextBase
            /// <summary>
            /// Two contexts for the same font family: one at the root row weight and one at the
            /// child row weight, both replaced together by _refresh_glyph_contexts.
            /// </summary>
            private GlyphContext _root_glyph_context;
            private GlyphContext _child_glyph_context;
            #endregion GlyphContextBase
        }

		#endregion
    }
}
