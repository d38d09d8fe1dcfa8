/*
 * Turns saved fill filter states into one row predicate, and stores a fills window's settings in
 * protobuf form. build_predicate pairs each FillsFilterStates field with an accessor that reads
 * the matching value from a FillTuple, then lets ColumnPredicateBuilder combine them.
 * FillsSettings holds order keys, sorting, filters, grid layout and menu display. Its default and
 * mini grid layouts come from the nested DefaultColumns catalogue. The mini layout reuses the full
 * column list and hides every column not listed in its own small table.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using briribex.api;
using briribex.proto;
using pelvario.spark;
using pelvario.spark.filters;
using pelvario.ui;
using pelvario.ui.settings;
using pelvario.ui.spark;
using ProtoBuf;
using Color = System.Windows.Media.Color;

namespace briribex.shell.fills {
    internal static class FillsFilterStatesExtensions {
        /// <summary>
        /// Each add_ call registers one filter state with the accessor that produces the value it
        /// is tested against, and to_predicate turns the registered filters into a single function.
        /// </summary>
        public static Func<FillTuple, bool> build_predicate(this FillsFilterStates fs) {
            var pb = new ColumnPredicateBuilder<FillTuple>();

            pb.add_time_filter(fs.fill_time, ft => ft.fill_time());
            pb.add_security_criteria(fs.security, ft => ft.security);
            pb.add_regex(fs.fill_key,       ft => ft.fill_key.ToString());
            pb.add_regex(fs.order_key,      ft => ft.order_key().ToString());
            // A fill with no security gives null here, because of the null-conditional access.
            pb.add_regex(fs.security_key,   ft => ft.security?.Id.ToString());
            pb.add_discrete_values(fs.user, ft => ft.user());
            pb.add_discrete_values(fs.account, ft => ft.account);
            pb.add_discrete_values(fs.exchange, ft => ft.exchange());
            pb.add_discrete_values(fs.time_in_force, ft => ft.time_in_force());
            pb.add_discrete_values(fs.order_type, ft => ft.order_type());
            // When root_algo is null, AlgoData.empty stands in, so from_algo_key still receives a
            // key.
            pb.add_discrete_values(fs.root_algo_type,       ft => AlgoID.from_algo_key((ft.root_algo ?? AlgoData.empty).key));
            pb.add_discrete_values(fs.side, ft => ft.side);
            pb.add_discrete_values(fs.fill_kind, ft => ft.fill_kind);
            // A fill with no security matches against the empty string, not null.
            pb.add_discrete_values(fs.symbol,       ft => ft.security?.Symbol ?? string.Empty);
            pb.add_discrete_values(fs.fill_status, ft => ft.status);
            pb.add_numeric(fs.size, ft => ft.qty);
            pb.add_numeric(fs.price, ft => ft.price);
            
            return pb.to_predicate();
        }
    }

    /// <summary>
    /// The ProtoMember numbers are the wire tags of saved settings, so changing an existing number
    /// would stop older saved data from mapping onto these fields.
    /// </summary>
    [ProtoContract]
    class FillsSettings {
        public const int Version = 1;
        
        [ProtoMember(1)]
        public uint[]?        orders;
        
        /// <summary>
        /// Kept private so that reads go through sorting_criterion, which fills in a default when
        /// this field is null.
        /// </summary>
        [ProtoMember(2)]
        private List<SortingCriteria>? _sorting_criteria;
        
        [ProtoMember(3)]
        public FillsFilterStates? filters;

        [ProtoMember(4)]
        public GridSettings? grid;

        [ProtoMember(5)]
        public SparkMenuDisplaySettings? menu_display;
        
        /// <summary>
        /// Leaves every field null.
        /// </summary>
        public FillsSettings() { }

        public FillsSettings(uint[]? orders) : this(orders, null, null, null) { }
        
        /// <summary>
        /// Orders, sorting and grid are left null, and only the filters are set.
        /// </summary>
        public FillsSettings(FillsFilterStates filters) : this(null!, null, filters, null) { }

        /// <summary>
        /// No constructor sets menu_display, so it stays null unless it is assigned later or read
        /// from serialized data.
        /// </summary>
        public FillsSettings(
            uint[]?                 orders,
            List<SortingCriteria>?  sorting_criteria,
            FillsFilterStates?      filters,
            GridSettings?           grid = null
        ) {
            this.orders = orders;
            _sorting_criteria = sorting_criteria;
            this.filters = filters;
            this.grid   = grid;
        }

        /// <summary>
        /// Built anew on each access from the full column list and the default fill-time sort.
        /// </summary>
        public static GridSettings DefaultGridSettings =>
            GridSettings.Default.with(DefaultColumns.all, DefaultColumns.default_sorting_criterion);

        /// <summary>
        /// Built anew on each access from the mini column list, which holds the same columns with
        /// most of them hidden.
        /// </summary>
        public static GridSettings MiniGridSettings => GridSettings.Default.with(
            DefaultColumns.Mini.all,
            DefaultColumns.Mini.sorting_criterion
        );
        
        /// <summary>
        /// On the first read while the field is null, a new list holding the fill-time criterion is
        /// stored. Later reads return that same list, and it is serialized under tag 2 from then
        /// on.
        /// </summary>
        public IReadOnlyList<SortingCriteria>? sorting_criterion =>_sorting_criteria ??= DefaultColumns.default_sorting_criterion.ToList();

        /// <summary>
        /// Unlike the parameterless constructor, this gives non-null, fresh filter states, while
        /// all other fields stay null.
        /// </summary>
        public static FillsSettings Default() => new FillsSettings(null, null, new FillsFilterStates(), null);

        /// <summary>
        /// Every property is expression-bodied, so each access builds a new GridColumnSettings.
        /// Column ids come from FillsWindowFactory.col_id applied to the matching FillsView.Columns
        /// value.
        /// </summary>
        private static class DefaultColumns {
            public static GridColumnSettings security => new GridColumnSettings(
                id:           FillsWindowFactory.col_id(FillsView.Columns.Security),
                display_name: "Security",
                is_visible:   true,
                width:        80
            );
            public static GridColumnSettings symbol => new GridColumnSettings(
                id:           FillsWindowFactory.col_id(FillsView.Columns.Symbol),
                display_name: "Symbol",
                is_visible:   true,
                width:        78
            );
            public static GridColumnSettings fill_time => new GridColumnSettings(
                id:           FillsWindowFactory.col_id(FillsView.Columns.FillTime),
                display_name: "Fill Time",
                is_visible:   true,
                width:        112
            );
            public static GridColumnSettings user => new GridColumnSettings(
                FillsWindowFactory.col_id(FillsView.Columns.User),
                "User",
                is_visible: true,
                width:        53
            );
            public static GridColumnSettings account => new GridColumnSettings(
                id:           FillsWindowFactory.col_id(FillsView.Columns.Account),
                display_name: "Account",
                is_visible:   true,
                width:        80
            );
            public static GridColumnSettings exchange => new GridColumnSettings(
                FillsWindowFactory.col_id(FillsView.Columns.Exchange),
                "Exchange",
                is_visible:   true,
                width:        86
            );
            public static GridColumnSettings time_in_force => new GridColumnSettings(
                FillsWindowFactory.col_id(FillsView.Columns.TimeInForce),
                "TIF",
                is_visible:   true,
                width:        47
            );
            public static GridColumnSettings order_type => new GridColumnSettings(
                FillsWindowFactory.col_id(FillsView.Columns.OrderType),
                "Order Type",
                is_visible:   true,
                width:        88
            );
            public static GridColumnSettings root_algo_type => new GridColumnSettings(
                FillsWindowFactory.col_id(FillsView.Columns.RootAlgoType),
                "Root Algo",
                is_visible:   true,
                width:        88
            );
            public static GridColumnSettings side => new GridColumnSettings(
                FillsWindowFactory.col_id(FillsView.Columns.Side),
                "Side",
                is_visible:   true,
                width:        47
            );

            /// <summary>
            /// The quantity column uses the Size column id, and like price it is right-aligned.
            /// </summary>
            public static GridColumnSettings quantity => new GridColumnSettings(
                FillsWindowFactory.col_id(FillsView.Columns.Size),
                "Qty",
                is_visible:           true,
                width:                48,
                horizontal_alignment: HorizontalAlignment.Right
            );
            public static GridColumnSettings price => new GridColumnSettings(
                FillsWindowFactory.col_id(FillsView.Columns.Price),
                "Price",
                is_visible:           true,
                width:                68,
                horizontal_alignment: HorizontalAlignment.Right
            );
            public static GridColumnSettings fill_kind => new GridColumnSettings(
                FillsWindowFactory.col_id(FillsView.Columns.FillKind),
                "Fill Kind",
                is_visible:   true,
                width:        70
            );
            public static GridColumnSettings fill_key => new GridColumnSettings(
                FillsWindowFactory.col_id(FillsView.Columns.FillKey),
                "Fill Key",
                is_visible:   true,
                width:        68
            );
            public static GridColumnSettings order_key => new GridColumnSettings(
                FillsWindowFactory.col_id(FillsView.Columns.OrderKey),
                "Order Key",
                is_visible:   true,
                width:        78
            );
            /// <summary>
            /// This is the only column hidden in the default layout.
            /// </summary>
            public static GridColumnSettings security_key => new GridColumnSettings(
                FillsWindowFactory.col_id(FillsView.Columns.SecurityKey),
                "Security Key",
                is_visible:   false,
                width:        90
            );
            
            /// <summary>
            /// One criterion, keyed on the fill-time column id, with false as its second argument.
            /// </summary>
            public static IEnumerable<SortingCriteria> default_sorting_criterion {
                get {
                    yield return new SortingCriteria(fill_time.id, false);
                }
            }

            /// <summary>
            /// Yields all sixteen columns in the order listed here.
            /// </summary>
            public static IEnumerable<GridColumnSettings> all {
                get {
                    yield return security;
                    yield return symbol;
                    yield return fill_time;
                    yield return user;
                    yield return account;
                    yield return exchange;
                    yield return time_in_force;
                    yield return order_type;
                    yield return root_algo_type;
                    yield return side;
                    yield return quantity;
                    yield return price;
                    yield return fill_kind;
                    yield return fill_key;
                    yield return order_key;
                    yield return security_key;
                }
            }

            public static class Mini {
                /// <summary>
                /// Every default column passes through _convert, so the mini layout keeps the same
                /// sixteen columns and only changes their visibility and the value from
                /// _mini_cols_data.
                /// </summary>
                public static IEnumerable<GridColumnSettings> all =>
                    DefaultColumns.all.Select(_convert);

                /// <summary>
                /// A default criterion survives only if its column is in the mini table and marked
                /// visible. Fill time is listed as (true, 89), so the single fill-time criterion is
                /// kept.
                /// </summary>
                public static IEnumerable<SortingCriteria> sorting_criterion
                    => DefaultColumns.default_sorting_criterion.Where(c => _try_get_data(c.col_name, out var data) && data.is_visible);
                
                /// <summary>
                /// Succeeds only when id_str parses as a FillsView.Columns value and that value has
                /// an entry in _mini_cols_data. In every other case, data is set to default and the
                /// method returns false.
                /// </summary>
                private static bool _try_get_data(string id_str, out (bool is_visible, double? count) data) {
                    if (Enum.TryParse<FillsView.Columns>(id_str, out var col_id)
                    &&  _mini_cols_data.TryGetValue(col_id, out data)) {
                        return true;
                    }

                    data = default;
                    return false;
                }

                /// <summary>
                /// A column missing from the table is hidden through with(null, false). A listed
                /// column takes its visibility from the table and passes the table number as the
                /// sixth argument, with the other arguments null. For example, Side becomes visible
                /// with 27, while Symbol, which is not listed, is hidden.
                /// </summary>
                private static GridColumnSettings _convert(GridColumnSettings default_col) {
                    if (!_try_get_data(default_col.id, out var data)) {
                        return default_col.with(null, false);
                    }
                    
                    return default_col.with(null, data.is_visible, null, null, null, data.count);
                }

                /// <summary>
                /// Lists six columns, all visible. Security carries a null number, so _convert
                /// passes null for it.
                /// </summary>
                private static readonly IReadOnlyDictionary<FillsView.Columns, (bool is_visible, double? count)> _mini_cols_data = Lists.dict(
                    (FillsView.Columns.Security, (true, (double?)null)),
                    (FillsView.Columns.FillTime, (true, 89)),
                    (FillsView.Columns.OrderType, (true, 77)),
                    (FillsView.Columns.Side, (true, 27)),
                    (FillsView.Columns.Size, (true, 35)),
                    (FillsView.Columns.Price, (true, 54))
                );
            }
        }
    }
}
