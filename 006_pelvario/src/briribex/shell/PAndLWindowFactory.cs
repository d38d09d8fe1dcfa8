/*
 * Opens profit-and-loss windows. Each PAndLStartupData message on ShowPAndLTag is observed on the
 * dispatcher, turned into a PAndLWindow by load and posted as ShowWindow. The startup data is a
 * protobuf contract that carries sort criteria, filter values, the calculation type and an
 * optional grid layout. It also defines the default columns and default sort. The user settings
 * hub builds the grid settings manager from the stored grid, and a MEF-exported migration rule
 * feeds the default columns to add_missing_columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using briribex.api;
using briribex.settings;
using briribex.spark;
using pelvario;
using pelvario.persist;
using pelvario.spark;
using pelvario.spark.filters;
using pelvario.ui;
using pelvario.ui.settings;
using pelvario.ui.spark;
using ProtoBuf;
using PAndLWindow = pelvario.spark.PAndLWindow;
using static pelvario.spark.SparkTags;
using static pelvario.ui.settings.GridSettingsHelper;

namespace briribex.shell
{
    internal class PAndLWindowFactory : ShellWindowFactory<PAndLWindowFactory.PAndLStartupData>
    {
        /// <summary>
        /// Protobuf member numbers identify fields on the wire, so existing numbers must stay fixed
        /// for stored data to load. The parameterless constructor serves deserialization.
        /// </summary>
        [ProtoContract]
        public class PAndLStartupData
        {
            /// <summary>
            /// Null when nothing was stored or when built by Default(); sorting_criterion then
            /// supplies the default.
            /// </summary>
            [ProtoMember(5)] private List<SortingCriteria>? _sort_criteria;
            [ProtoMember(10)] public FilterStates? filters;
            [ProtoMember(15)] public pnl_calc_type calc_type;
            [ProtoMember(25)] public GridSettings? grid;

            public PAndLStartupData()
            {}

            public PAndLStartupData(List<SortingCriteria>? sorting_criteria, FilterStates? filters, pnl_calc_type calc_type, GridSettings? grid = null)
            {
                _sort_criteria = sorting_criteria;
                this.filters = filters;
                this.calc_type = calc_type;
                this.grid = grid;
            }

            /// <summary>
            /// Evaluated on each access from all fifteen default columns and the default sort
            /// criteria.
            /// </summary>
            public static GridSettings DefaultGridSettings => GridSettings.Default.with(DefaultColumns.all, DefaultColumns.default_sorting_criterion);

            /// <summary>
            /// The first read of a null field assigns the default list, which is account, exchange,
            /// symbol and security. From then on that list sits in the field and is serialized with
            /// the rest.
            /// </summary>
            public IReadOnlyList<SortingCriteria> sorting_criterion => _sort_criteria ??= DefaultColumns.default_sorting_criterion.ToList();

            /// <summary>
            /// No sort criteria, so the default sort applies on first read. Filters are empty,
            /// calculation uses midpoint, and no grid is set.
            /// </summary>
            public static PAndLStartupData Default()
            {
                return new PAndLStartupData(default, new FilterStates(), pnl_calc_type.midpoint);
            }
           
            private static class DefaultColumns
            {
                /// <summary>
                /// Each property creates a new GridColumnSettings on every read. Ids come from
                /// col_id and so equal the PAndLView.Columns member names. Numeric columns are
                /// right-aligned, and Traded Today is centred.
                /// </summary>
                public static GridColumnSettings account => new(col_id(PAndLView.Columns.Account), "Account", true, false, default, default, 80, default);
                public static GridColumnSettings exchange => new(col_id(PAndLView.Columns.Exchange), "Exchange", false, false, default, default, 86, default);
                public static GridColumnSettings symbol => new(col_id(PAndLView.Columns.Symbol), "Symbol", true, false, default, default, 78, default);
                public static GridColumnSettings security => new(col_id(PAndLView.Columns.Security), "Security", true, false, default, default, 80, default);
                public static GridColumnSettings security_type => new(col_id(PAndLView.Columns.SecurityType), "Security Type", true, false, default, default, 96, default);
                public static GridColumnSettings start_net_position => new(col_id(PAndLView.Columns.StartNetPos), "Open Pos", true, false, default, default, 100, HorizontalAlignment.Right);
                public static GridColumnSettings start_pnl => new(col_id(PAndLView.Columns.StartPNL), "Open PnL", false, false, default, default, 80, HorizontalAlignment.Right);
                public static GridColumnSettings day_long_pnl => new(col_id(PAndLView.Columns.DayLong), "Day Long", true, false, default, default, 80, HorizontalAlignment.Right);
                public static GridColumnSettings day_short_pnl => new(col_id(PAndLView.Columns.DayShort), "Day Short", true, false, default, default, 80, HorizontalAlignment.Right);
                public static GridColumnSettings raw_day_net_position => new(col_id(PAndLView.Columns.RawDayPos), "Raw Day Pos", false, false, default, default, 80, HorizontalAlignment.Right);
                public static GridColumnSettings day_pnl => new(col_id(PAndLView.Columns.DayPNL), "Day PnL", true, false, default, default, 80, HorizontalAlignment.Right);
                public static GridColumnSettings total_net_pos => new(col_id(PAndLView.Columns.TotalNetPos), "Total Net Pos", false, false, default, default, 100, HorizontalAlignment.Right);
                public static GridColumnSettings total_pnl => new(col_id(PAndLView.Columns.TotalPNL), "Total PnL", false, false, default, default, 80, HorizontalAlignment.Right);
                public static GridColumnSettings pnl_price => new(col_id(PAndLView.Columns.PNLPrice), "PnL Price", true, false, default, default, 80, HorizontalAlignment.Right);
                public static GridColumnSettings has_day_trades => new(col_id(PAndLView.Columns.TradedToday), "Traded Today", true, false, default, default, 100, HorizontalAlignment.Center);

                /// <summary>
                /// Default criteria are account, exchange, symbol and security, in that order, each
                /// built with true as the second argument.
                /// </summary>
                public static IEnumerable<SortingCriteria> default_sorting_criterion
                {
                    get
                    {
                        yield return new SortingCriteria(account.id, true);
                        yield return new SortingCriteria(exchange.id, true);
                        yield return new SortingCriteria(symbol.id, true);
                        yield return new SortingCriteria(security.id, true);
                    }
                }

	            /// <summary>
	            /// This list's order is the column order handed to GridSettings.with and to
	            /// add_missing_columns.
	            /// </summary>
	            public static IEnumerable<GridColumnSettings> all
	            {
		            get
	                {
	                    yield return account;
	                    yield return exchange;
	                    yield return symbol;
	                    yield return security;
	                    yield return security_type;
	                    yield return start_net_position;
	                    yield return start_pnl;
	                    yield return day_long_pnl;
	                    yield return day_short_pnl;
	                    yield return raw_day_net_position;
	                    yield return day_pnl;
	                    yield return total_net_pos;
	                    yield return total_pnl;
	                    yield return pnl_price;
	                    yield return has_day_trades;
	                }
	            }
            }
        }

        /// <summary>
        /// Saved filter values per column; a null member is left out of the serialized data.
        /// </summary>
        [ProtoContract]
        public class FilterStates
        {
            [ProtoMember(1)] public string? account_regex;
            [ProtoMember(2)] public string? exchange_regex;
            [ProtoMember(3)] public string? symbol_regex;
            [ProtoMember(4)] public string? security_regex;
            [ProtoMember(5)] public QtyMinMaxState? start_net_pos;
            [ProtoMember(6)] public DoubleMinMaxState? start_pnl;
            [ProtoMember(7)] public QtyMinMaxState? day_long_pos;
            [ProtoMember(8)] public QtyMinMaxState? day_short_pos;
            /// <summary>
            /// raw_day_net_pos takes tag 16 although it is declared among the low tags. Tags, not
            /// declaration order, decide the wire layout, so a new field needs a number not used
            /// here.
            /// </summary>
            [ProtoMember(16)] public DoubleMinMaxState? raw_day_net_pos;
            [ProtoMember(9)] public DoubleMinMaxState? day_pnl;
            [ProtoMember(10)] public QtyMinMaxState? total_net_pos;
            [ProtoMember(11)] public DoubleMinMaxState? total_pnl;
            [ProtoMember(12)] public DoubleMinMaxState? pnl_price;
            [ProtoMember(14)] public SecurityType[]? security_types;
            [ProtoMember(15)] public bool[]? has_day_trades;
        }

        /// <summary>
        /// Found through MEF as an IPAndLGridSettingsMigrationRule. It returns add_missing_columns'
        /// result and output for a stored grid against the default column list.
        /// </summary>
        [Export(typeof(IPAndLGridSettingsMigrationRule))]
        private class AddMissingColumnsMigrationRule : IPAndLGridSettingsMigrationRule
        {
            public bool apply(GridSettings settings, out GridSettings new_settings)
            {
                return settings.add_missing_columns(PAndLStartupData.DefaultGridSettings.columns, out new_settings);
            }
        }

        /// <summary>
        /// Ids are enum member names, and stored grids and sort criteria hold these ids, so
        /// renaming a PAndLView.Columns member changes the id those settings must match.
        /// </summary>
        public static string col_id(PAndLView.Columns col)
        {
            return col.ToString();
        }

        private readonly IBus _bus;
        private readonly OrdersModel _orders_model;
        private readonly UserSettingsHub _settings_hub;
       
        public PAndLWindowFactory(IShellModule owner, IBus bus, UserSettingsHub settings_hub, OrdersModel orders_model) : base(owner, "SparkPAndL", 1)
        {
            _bus = bus;
            _orders_model = orders_model;
            _settings_hub = settings_hub;
            // Messages are handled on the dispatcher. show awaits load, whose task is already
            // complete, and posts the window.
            _dispose = bus.subscribe<PAndLStartupData>(ShowPAndLTag).OnDispatcher().Subscribe(show);
        }

        public override Task<IShellWindow> load(PAndLStartupData state)
        {
            return Task.FromResult(_create(state));
        }

        private async void show(PAndLStartupData startup_data)
        {
            _bus.post(ShowWindow, await load(startup_data));
        }

        private IShellWindow _create(PAndLStartupData state)
        {
            // state.grid may be null, as it is after Default(); it is handed to the hub unchanged.
            var settings = _settings_hub.create_pandl_settings_manager(state.grid);
            var pnl_win = new PAndLWindow(
                                            _orders_model,
                                            this,
                                            _bus,
                                            state,
                                            SparkCommands.ShowPAndL.icon,
                                            settings);
            return pnl_win;
        }
    }
}
