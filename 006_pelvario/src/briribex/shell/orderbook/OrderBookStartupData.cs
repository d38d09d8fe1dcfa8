/*
 * Holds the order book window's saved layout and its defaults as a protobuf-net contract: filters,
 * grid settings, fills grid settings, menu display settings and right panel sizes. Most panel
 * properties read and write through a lazily created OrderBookRightPanelSettings, so those values
 * are stored through that one object. grid_settings_wrapper turns older data, which carries only
 * the obsolete grid and predicate animations, into an OrderBookGridSettings and keeps it. The
 * static members build fresh default objects on each access, with DefaultColumns supplying the
 * full and mini column sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using briribex.api.orderman;
using briribex.proto;
using briribex.shell.fills;
using pelvario;
using pelvario.spark;
using pelvario.ui;
using pelvario.ui.settings;
using ProtoBuf;

namespace briribex.shell.orderbook
{
    [ProtoContract]
    class OrderBookStartupData
    {
        /// <summary>
        /// Defaults written by the parameterless constructor; Default reuses the width, the fills
        /// height, and the order params flag and height.
        /// </summary>
        private const bool _default_show_right_panel = true;
        private const bool _default_show_order_params = true;
        private const double _default_right_panel_width = 400;
        private const double _default_order_params_height = 250;
        private const double _default_fills_height = 300;
        private const double _default_ladder_height = 350;
        /// <summary>
        /// Only members tagged with ProtoMember are written by protobuf-net, and each tag number
        /// identifies a field in stored data, so a number already in use must keep its meaning.
        /// </summary>
        [ProtoMember (16)]
        private OrderBookRightPanelSettings _right_panel;
        /// <summary>
        /// Order filters; Default limits them to Working orders.
        /// </summary>
        [ProtoMember (10)]
        public FilterStates filters;
        /// <summary>
        /// Obsolete storage still read so grid_settings_wrapper can pass old animations into a new
        /// OrderBookGridSettings; it is null after deserialisation through the parameterless
        /// constructor when member 20 is absent.
        /// </summary>
        [ProtoMember (20), Obsolete]
        private List<OrderRecordTuplePredicateAnimations> _predicate_animations;
        /// <summary>
        /// When true, grid_settings_wrapper returns null instead of any stored grid.
        /// </summary>
        [ProtoMember (25)]
        public bool use_defaults;
        /// <summary>
        /// Created on first access, so the wrapper properties below never see a null _right_panel;
        /// reading any of them on a new instance allocates it.
        /// </summary>
        public OrderBookRightPanelSettings right_panel { get { return _right_panel ?? (_right_panel = new OrderBookRightPanelSettings ()); }}
        public bool show_right_panel { get { return right_panel.show; } set { right_panel.show = value; }}
        public double right_panel_width { get { return right_panel.width; } set { right_panel.width = value; }}
        public bool show_order_params { get { return right_panel.stack.show_order_params; } set { right_panel.stack.show_order_params = value; }}
        /// <summary>
        /// order_params_height and show_ladder are plain auto-properties, not routed through
        /// right_panel and without a ProtoMember tag, so protobuf-net does not write them.
        /// </summary>
        public double order_params_height { get; set; }
        public bool show_ladder { get; set; }
        public double ladder_height { get { return right_panel.stack.ladder_height; } set { right_panel.stack.ladder_height = value; }}
        public bool show_fills { get { return right_panel.stack.show_fills; } set { right_panel.stack.show_fills = value; }}
        public double fills_height { get { return right_panel.stack.fills_height; } set { right_panel.stack.fills_height = value; }}
        /// <summary>
        /// Obsolete grid read from older data; grid_settings_wrapper uses it to build
        /// orderbook_grid when that is missing.
        /// </summary>
        [ProtoMember (15), Obsolete]
        public GridSettings grid { get; set; }
        /// <summary>
        /// Current grid settings; when null, grid_settings_wrapper builds one and stores it here.
        /// </summary>
        [ProtoMember (17)]
        public OrderBookGridSettings orderbook_grid { get; set; }
        [ProtoMember (26)]
        public OrderBookFillsGridSettings fills_settings { get; set; }
        [ProtoMember (27)]
        public SparkMenuDisplaySettings menu_display { get; set; }

        /// <summary>
        /// Sets panel defaults through the right_panel wrappers; when protobuf-net builds an
        /// instance with this constructor, members absent from the data keep these values and a
        /// stored _right_panel replaces them.
        /// </summary>
        [Obsolete]
        public OrderBookStartupData ()
        {
            show_right_panel = _default_show_right_panel;
            show_order_params = _default_show_order_params;
            right_panel_width = _default_right_panel_width;
            order_params_height = _default_order_params_height;
            fills_height = _default_fills_height;
            ladder_height = _default_ladder_height;
        }

        /// <summary>
        /// Builds startup data from explicit values, with the panel flag and sizes going through
        /// right_panel. order_params_height and show_ladder keep false and 0, and right-panel
        /// values not passed keep whatever a new OrderBookRightPanelSettings holds, not the
        /// constants above.
        /// </summary>
        public OrderBookStartupData (FilterStates filters,
            OrderBookGridSettings orderbook_grid = null,
            bool show_right_panel = false, double right_panel_width = 0, double fills_height = 0, bool show_fills = false,
            bool use_defaults = false)
        {
            this.filters = filters;
            this.use_defaults = use_defaults;
            this.show_right_panel = show_right_panel;
            this.right_panel_width = right_panel_width;
            this.fills_height = fills_height;
            this.show_fills = show_fills;
            this.orderbook_grid = orderbook_grid;
            // Starts with an empty list so the obsolete member is not null on an object built
            // here.
            _predicate_animations = new List<OrderRecordTuplePredicateAnimations> ();
            if (predicate_animations != null) _predicate_animations.AddRange (predicate_animations);
        }

        /// <summary>
        /// Lazily creates an empty list, so callers get a list even when member 20 was absent from
        /// the data.
        /// </summary>
        [Obsolete]
        public IReadOnlyList<OrderRecordTuplePredicateAnimations> predicate_animations { get { return _predicate_animations ?? (_predicate_animations = new List<OrderRecordTuplePredicateAnimations> ()); }}

        /// <summary>
        /// Resolves the grid settings to use. It returns null when use_defaults is set; otherwise
        /// it returns orderbook_grid, building it first from the obsolete grid and animations if it
        /// is null. The built object is kept in orderbook_grid, so later calls return the same
        /// instance and a later save writes it under member 17.
        /// </summary>
        public OrderBookGridSettings grid_settings_wrapper ()
        {
            if (use_defaults) return null;
            if (orderbook_grid == null)
            {
                // Assigning the default back to grid means the obsolete member is no longer null
                // after this call.
                if (grid == null) grid = _default_general_grid;
                // The grid is cloned rather than shared, and _predicate_animations is passed as
                // stored, which can be null for data without member 20.
                orderbook_grid = new OrderBookGridSettings (grid.clone (), _predicate_animations);
            }
            return orderbook_grid;
        }

        /// <summary>
        /// Built fresh on each access: Working orders only, DefaultGrid, and the right panel shown
        /// at width 400. Fills are hidden with a height of 300, order params are shown at height
        /// 250, and the default fills grid is used. use_defaults is true, so grid_settings_wrapper
        /// returns null on this object although orderbook_grid is set.
        /// </summary>
        public static OrderBookStartupData Default { get { return new OrderBookStartupData (new FilterStates { statuses = new[]{OrderStatus.Working} }, DefaultGrid, true, _default_right_panel_width, _default_fills_height, false, true) { show_order_params = _default_show_order_params, order_params_height = _default_order_params_height, fills_settings = DefaultFillsGrid }; }}
        /// <summary>
        /// Standard columns with Time sorting, no predicate animations, and root and leaf algo
        /// nodes shown.
        /// </summary>
        public static OrderBookGridSettings DefaultGrid { get { return new OrderBookGridSettings (_default_general_grid, null) {algo_tree_display_mode = AlgoTreeDisplayMode.RootAndLeafNodes}; }}
        public static OrderBookFillsGridSettings DefaultFillsGrid
        {
            get
            {
                // Reads a new FillsSettings default; ToList copies its sorting criteria into a
                // separate list, and the general grid comes from FillsSettings.MiniGridSettings.
                var fills_settings = FillsSettings.Default ();
                return new OrderBookFillsGridSettings
                {
                    sorting_criterion = fills_settings.sorting_criterion.ToList (),
                    filters = fills_settings.filters,
                    general = FillsSettings.MiniGridSettings
                };
            }
        }
        /// <summary>
        /// Built anew on every access from GridSettings.Default with the standard columns and the
        /// Time sorting criterion.
        /// </summary>
        private static GridSettings _default_general_grid { get { return GridSettings.Default.with (DefaultColumns.standard, DefaultColumns.sorting_criterion); }}
        /// <summary>
        /// Same as DefaultGrid except for the mini column set.
        /// </summary>
        public static OrderBookGridSettings default_mini_grid { get { return new OrderBookGridSettings (GridSettings.Default.with (DefaultColumns.mini, DefaultColumns.sorting_criterion), null) {algo_tree_display_mode = AlgoTreeDisplayMode.RootAndLeafNodes}; }}

        /// <summary>
        /// Column definitions keyed by OrderBookGridView.ColumnKeys names. Each property returns a
        /// new GridColumnSettings on every access with its header, width and alignment. The
        /// read-only numeric columns are right-aligned and the rest are left-aligned.
        /// </summary>
        private static class DefaultColumns
        {
            public static GridColumnSettings security { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.Security.ToString (), "Security", true, false, null, null, 80, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            public static GridColumnSettings symbol { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.Symbol.ToString (), "Symbol", true, false, null, null, 78, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            public static GridColumnSettings time_created { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.Time.ToString (), "Time", true, false, null, null, 112, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            public static GridColumnSettings last_change { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.LastChange.ToString (), "Last Change", true, false, null, null, 112, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            public static GridColumnSettings user { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.User.ToString (), "User", true, false, null, null, 53, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            public static GridColumnSettings account { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.Account.ToString (), "Account", true, false, null, null, 80, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            public static GridColumnSettings exchange { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.Exchange.ToString (), "Exchange", true, false, null, null, 86, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            public static GridColumnSettings time_in_force { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.TimeInForce.ToString (), "TIF", true, false, null, null, 47, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            public static GridColumnSettings order_type { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.OrderType.ToString (), "Order Type", true, false, null, null, 88, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            public static GridColumnSettings root_algo_type { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.RootAlgoType.ToString (), "Root Algo", true, false, null, null, 88, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            public static GridColumnSettings sub_type { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.SubType.ToString (), "Sub Type", true, false, null, null, 80, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            public static GridColumnSettings side { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.Side.ToString (), "B/S", true, false, null, null, 47, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            public static GridColumnSettings quantity { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.Size.ToString (), "Qty", true, false, null, null, 48, System.Windows.HorizontalAlignment.Right, 0.0, null); }}
            public static GridColumnSettings price { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.Price.ToString (), "Price", true, false, null, null, 68, System.Windows.HorizontalAlignment.Right, 0.0, null); }}
            public static GridColumnSettings filled_quantity { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.Filled.ToString (), "Filled Qty", true, false, null, null, 56, System.Windows.HorizontalAlignment.Right, 0.0, null); }}
            public static GridColumnSettings avg_price { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.AvgFilled.ToString (), "Avg Filled", true, false, null, null, 76, System.Windows.HorizontalAlignment.Right, 0.0, null); }}
            public static GridColumnSettings last_price { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.LastPrice.ToString (), "Last Filled", true, false, null, null, 78, System.Windows.HorizontalAlignment.Right, 0.0, null); }}
            public static GridColumnSettings status { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.Status.ToString (), "Status", true, false, null, null, 80, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            public static GridColumnSettings last_message { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.LastMessage.ToString (), "Last Message", true, false, null, null, 100, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            /// <summary>
            /// The only column in this list whose third argument is false.
            /// </summary>
            public static GridColumnSettings security_key { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.SecurityKey.ToString (), "Security Key", false, false, null, null, 90, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            public static GridColumnSettings order_key { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.OrderKey.ToString (), "Order Key", true, false, null, null, 78, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            public static GridColumnSettings parent_key { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.ParentKey.ToString (), "Parent Key", true, false, null, null, 100, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            public static GridColumnSettings piq { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.Piq.ToString (), "PIQ", true, false, null, null, 48, System.Windows.HorizontalAlignment.Right, 0.0, null); }}

            /// <summary>
            /// Action and editing columns used only by the mini set, which lists them before the
            /// standard ones.
            /// </summary>
            public static GridColumnSettings cancel { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.Cancel.ToString (), "Cancel", true, false, null, null, 41, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            public static GridColumnSettings detach { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.Detach.ToString (), "Detach", true, false, null, null, 45, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            public static GridColumnSettings update { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.Update.ToString (), "Update", true, false, null, null, 45, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            public static GridColumnSettings edit_quantity { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.EditableQty.ToString (), "Qty", true, false, null, null, 40, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            public static GridColumnSettings edit_price { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.EditablePrice.ToString (), "Price", true, false, null, null, 64, System.Windows.HorizontalAlignment.Left, 0.0, null); }}
            /// <summary>
            /// Has a null header and the narrowest width, 20.
            /// </summary>
            public static GridColumnSettings commit { get { return new GridColumnSettings (OrderBookGridView.ColumnKeys.Commit.ToString (), null, true, false, null, null, 20, System.Windows.HorizontalAlignment.Left, 0.0, null); }}

            /// <summary>
            /// A single criterion on the Time column, taken from time_created's id.
            /// </summary>
            public static IEnumerable<SortingCriteria> sorting_criterion { get { yield return new SortingCriteria (time_created.id, false); }}
            /// <summary>
            /// Column order for the standard grid; the mini set keeps this order after its six
            /// editable columns.
            /// </summary>
            public static IEnumerable<GridColumnSettings> standard
            {
                get
                {
                    yield return security;
                    yield return symbol;
                    yield return time_created;
                    yield return last_change;
                    yield return user;
                    yield return account;
                    yield return exchange;
                    yield return time_in_force;
                    yield return order_type;
                    yield return root_algo_type;
                    yield return sub_type;
                    yield return side;
                    yield return quantity;
                    yield return price;
                    yield return piq;
                    yield return filled_quantity;
                    yield return avg_price;
                    yield return last_price;
                    yield return status;
                    yield return last_message;
                    yield return security_key;
                    yield return order_key;
                    yield return parent_key;
                }
            }
            public static IEnumerable<GridColumnSettings> editable
            {
                get
                {
                    yield return cancel;
                    yield return update;
                    yield return edit_quantity;
                    yield return edit_price;
                    yield return commit;
                    yield return detach;
                }
            }
            /// <summary>
            /// Yields the six editable columns, then all 23 standard columns. A standard column
            /// that _mini_mode_columns_to_hide contains comes back through with(is_visible: false),
            /// and the others come back unchanged. If all 13 listed columns match, ten standard
            /// columns stay visible: security, time, user, account, TIF, order type, root algo,
            /// side, PIQ and filled qty.
            /// </summary>
            public static IEnumerable<GridColumnSettings> mini
            {
                get
                {
                    foreach (var column in editable) yield return column;
                    foreach (var column in standard)
                        if (_mini_mode_columns_to_hide.Contains (column))
                            yield return column.with (is_visible: false);
                        else yield return column;
                }
            }
            /// <summary>
            /// Filled once at type initialisation with instances of its own, while standard yields
            /// new instances each time, so Contains matches by how GridColumnSettings defines
            /// equality rather than by identity.
            /// </summary>
            static HashSet<GridColumnSettings> _mini_mode_columns_to_hide = new HashSet<GridColumnSettings> { symbol, last_change, exchange, sub_type, quantity, price, avg_price, last_price, status, last_message, security_key, order_key, parent_key };
        }
    }
}
