/*
 * Creates synthetic management windows and defines what they save. The constructor listens for
 * ShowSyntheticManagement on the dispatcher. show builds a default StartupData and posts the
 * window, while load rebuilds one from saved data. Both pair the window with a grid settings
 * manager from the user settings hub. StartupData holds the sort, filter, grid and menu settings
 * as protobuf members, and its default column list is what the migration rule compares saved grids
 * against. FilterStates carries the saved filter values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.settings;
using pelvario.spark.filters;
using pelvario.spark;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.spark;
using pelvario.ui.utility;
using JetBrains.Annotations;
using pelvario;
using pelvario.ui.settings;
using pelvario.persist;
using ProtoBuf;
using SortDirection = System.ComponentModel.ListSortDirection;
using static pelvario.ui.settings.GridSettings;
using Disposable = pelvario.Disposable;

namespace briribex.shell
{
    internal class SyntheticManagementWindowFactory
        : ShellWindowFactory<SyntheticManagementWindowFactory.StartupData>
    {
        /// <summary>
        /// Column ids are the enum member names, so Columns.TickSize gives "TickSize" and renaming
        /// a member changes the id of its column.
        /// </summary>
        public static string col_id(SyntheticManagementView.Columns col)
        {
            return col.ToString();
        }

        private readonly IBus _bus;
        private readonly OrdersModel _orders_model;
        private readonly UserSettingsHub _settings_hub;

        public SyntheticManagementWindowFactory(
            SpreaderShellModule module,
            IBus bus,
            UserSettingsHub settings_hub,
            OrdersModel orders_model
        )
            : base(module, "SyntheticManagement", 1)
        {
            _bus = bus;
            _orders_model = orders_model;
            _settings_hub = settings_hub;

            _dispose =
                this._bus.subscribe(SparkTags.ShowSyntheticManagementTag)
                    .OnDispatcher()
                    .Subscribe(show);
        }

        public override Task<IShellWindow> load(StartupData state)
        {
            return Task.FromResult(_create(state));
        }

        /// <summary>
        /// A fresh window starts with no sort criteria, null filters, null grid settings and
        /// default menu display. load returns a completed task, so the await does not yield.
        /// </summary>
        public async void show(SparkTags.Nothing nothing)
        {
            _bus.post(SparkTags.ShowWindow, await load(new StartupData()));
        }

        private IShellWindow _create(StartupData state)
        {
            // state.grid is null for a window opened through show.
            return new SyntheticManagementWindow(
                this,
                _bus,
                _orders_model,
                state,
                _settings_hub.create_synth_settings_manager(state.grid)
            );
        }

        [ProtoContract]
        public class StartupData
        {
            public const int Version = 1;

            public StartupData()
                : this(new List<SortingCriteria>(),
                    null)
            {
            }

            public StartupData(List<SortingCriteria> sorting_criteria, FilterStates filters,
                GridSettings grid = null)
                : this(sorting_criteria, filters, grid, SparkMenuDisplaySettings.Default)
            {
            }

            public StartupData(List<SortingCriteria> sorting_criteria, FilterStates filters,
                GridSettings grid, SparkMenuDisplaySettings menu_display)
            {
                this.sorting_criteria = sorting_criteria;
                this.filters = filters;
                this.grid = grid;
                this.menu_display = menu_display;
            }

            /// <summary>
            /// Member numbers identify each field in saved data; changing one stops earlier saves
            /// from reading into it.
            /// </summary>
            [ProtoMember(1)]
            public readonly List<SortingCriteria> sorting_criteria;

            [ProtoMember(2)]
            public readonly FilterStates filters;

            [ProtoMember(3)]
            public readonly GridSettings grid;

            [ProtoMember(4)]
            public readonly SparkMenuDisplaySettings menu_display;

            /// <summary>
            /// Each null argument keeps the current value, so with() cannot clear a field. For
            /// example, x.with(grid: g) copies the sort, filters and menu settings of x and
            /// replaces only the grid.
            /// </summary>
            public StartupData @with(List<SortingCriteria> sorting_criteria = null, FilterStates filters = null, GridSettings grid = null, SparkMenuDisplaySettings? menu_display = null)
            {
                return new StartupData(sorting_criteria ?? this.sorting_criteria, filters ?? this.filters, grid ?? this.grid, menu_display ?? this.menu_display);
            }

            /// <summary>
            /// Built anew on each read from GridSettings.Default, with all eight columns and
            /// sorting by name.
            /// </summary>
            public static GridSettings DefaultGridSettings
            {
                get
                {
                    return GridSettings.Default.with(
                        columns: DefaultColumns.all,
                        sorting_criterion: DefaultColumns.default_sorting_criterion);
                }
            }

            static class DefaultColumns
            {
                /// <summary>
                /// Each property returns a new GridColumnSettings on every access. Ids come from
                /// col_id, so they follow the enum names.
                /// </summary>
                public static GridColumnSettings name => new GridColumnSettings(col_id(SyntheticManagementView.Columns.Name), "Name", width: 200);
                public static GridColumnSettings description => new GridColumnSettings(col_id(SyntheticManagementView.Columns.Description), "Description", width: 300);
                public static GridColumnSettings tick_size => new GridColumnSettings(col_id(SyntheticManagementView.Columns.TickSize), "Tick Size", width: 100);
                public static GridColumnSettings price_calc => new GridColumnSettings(col_id(SyntheticManagementView.Columns.PriceCalc), "Pricing", width: 120);
                public static GridColumnSettings qty_ratios => new GridColumnSettings(col_id(SyntheticManagementView.Columns.QtyRatios), "Qty Ratios", width: 80);
                public static GridColumnSettings n_legs => new GridColumnSettings(col_id(SyntheticManagementView.Columns.n_legs), "# Legs", width: 68);
                public static GridColumnSettings n_working_orders => new GridColumnSettings(col_id(SyntheticManagementView.Columns.n_working_orders), "# Working Orders", width: 123);
                /// <summary>
                /// Security Key is the only default column created hidden.
                /// </summary>
                public static GridColumnSettings security_key => new GridColumnSettings(col_id(SyntheticManagementView.Columns.SecurityKey), "Security Key", is_visible: false, width: 90);

                public static IEnumerable<SortingCriteria> default_sorting_criterion
                {
                    get
                    {
                        yield return new SortingCriteria(name.id, true);
                    }
                }

                /// <summary>
                /// The yield order is the default column order.
                /// </summary>
                public static IEnumerable<GridColumnSettings> all
                {
                    get
                    {
                        yield return name;

                        yield return description;

                        yield return tick_size;

                        yield return price_calc;

                        yield return qty_ratios;

                        yield return n_legs;

                        yield return n_working_orders;

                        yield return security_key;
                    }
                }
            }
        }

        [Export(typeof(ISyntheticManagementMigrationRule))]
        private class AddMissingColumnsMigrationRule : ISyntheticManagementMigrationRule, ISettingsMigrationRule<GridSettings>
        {
            /// <summary>
            /// Hands the saved settings and the current default column list to
            /// GridSettingsHelper.add_missing_columns and returns its result and output unchanged.
            /// </summary>
            public bool apply(GridSettings settings, out GridSettings new_settings)
            {
                return GridSettingsHelper.add_missing_columns(settings, StartupData.DefaultGridSettings.columns, out new_settings);
            }
        }

        [ProtoContract]
        public class FilterStates
        {
            /// <summary>
            /// No field here uses tag 7. Tags rather than field order identify values in saved
            /// data, so these numbers have to stay as they are for earlier saves to read back.
            /// </summary>
            [ProtoMember(1)] public string description;
            [ProtoMember(2)] public TimeFilterTuple create_time;
            [ProtoMember(3)] public string name;
            [ProtoMember(4)] public IntMinMaxState n_legs;
            [ProtoMember(5)] public UIntMinMaxState n_working_orders;
            [ProtoMember(6)] public string security_key;
            [ProtoMember(8)] public DoubleMinMaxState tick_size;
            [ProtoMember(9)] public SyntheticContract.Types.PriceCalc[] price_calc;
            [ProtoMember(10)] public string qty_ratios;

            public FilterStates()
            {
            }
        }
    }
}
