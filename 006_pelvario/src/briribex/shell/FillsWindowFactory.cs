/*
 * Builds Fills windows from FillsSettings, either when the shell restores a saved window or when a
 * ShowFillsTag message arrives on the bus, handled on the dispatcher. Before a window is made, the
 * saved sort criterion is normalized against a map from lowercase member names to column ids, and
 * the grid settings are wrapped in a WindowSettingsManager tied to the fills_grid slot of the user
 * settings hub. A MEF-exported migration rule adds grid columns that saved settings lack, taking
 * them from the default column set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using briribex;
using briribex.api;
using briribex.settings;
using pelvario;
using pelvario.spark;
using pelvario.ui;
using pelvario.ui.spark;
using pelvario.ui.settings;
using pelvario.persist;
using briribex.shell.fills;
using pelvario.ui.shell;
using briribex.persist;

namespace briribex.shell
{
    class FillsWindowFactory : ShellWindowFactory<FillsSettings>
    {
        public FillsWindowFactory(TradingShellModule module, IBus bus,
            UserSettingsHub settings_hub, OrdersModel orders_model)
            : base(module, "Fills", 1)
        {
            _bus = bus;
            _orders_model = orders_model;
            _settings_hub = settings_hub;

            _dispose = _bus.subscribe(SparkTags.ShowFillsTag).
                OnDispatcher().Subscribe(show);
        }

        /// <summary>
        /// Maps sort member names, as they may appear in saved sorting criteria, to
        /// FillsView.Columns values; for example "root_algo_order_type" becomes RootAlgoType, whose
        /// col_id is "RootAlgoType".
        /// </summary>
        static readonly IReadOnlyDictionary<string, FillsView.Columns> _sort_member_to_id
            = new Dictionary<string, FillsView.Columns>
            {
                { "account", FillsView.Columns.Account },
                { "exchange", FillsView.Columns.Exchange },
                { "fill_key", FillsView.Columns.FillKey },
                { "fill_kind", FillsView.Columns.FillKind },
                { "fill_time", FillsView.Columns.FillTime },
                { "order_key", FillsView.Columns.OrderKey },
                { "order_type", FillsView.Columns.OrderType },
                { "root_algo_order_type", FillsView.Columns.RootAlgoType },
                { "price", FillsView.Columns.Price },
                { "security", FillsView.Columns.Security },
                { "security_key", FillsView.Columns.SecurityKey },
                { "side", FillsView.Columns.Side },
                { "size", FillsView.Columns.Size},
                { "time_in_force", FillsView.Columns.TimeInForce },
                { "user", FillsView.Columns.User },
                { "fill_status", FillsView.Columns.FillStatus }
            };

        [Export(typeof(IFillsGridSettingsMigrationRule))]
        class AddMissingColumnsMigrationRule : IFillsGridSettingsMigrationRule
        {
            /// <summary>
            /// Delegates to GridSettingsHelper, comparing against
            /// FillsSettings.DefaultGridSettings.columns; its bool result and new_settings go
            /// straight back to the caller.
            /// </summary>
            public bool apply(GridSettings settings, out GridSettings new_settings)
            {
                return GridSettingsHelper.add_missing_columns(
                    settings, 
                    FillsSettings.DefaultGridSettings.columns, 
                    out new_settings);
            }
        }

        /// <summary>
        /// Column ids are the enum member names, so FillsView.Columns.FillKey gives "FillKey".
        /// </summary>
        public static string col_id(FillsView.Columns col) { return col.ToString(); }

        public override Task<IShellWindow> load(FillsSettings state)
        {
            return Task.FromResult(_create(state));
        }

        public async void show(FillsSettings state)
        {
            _bus.post(SparkTags.ShowWindow, await load(state));
        }

        IShellWindow _create(FillsSettings state)
        {
            // Done before the window is created so the FillsWindow receives the criterion after
            // normalization.
            GridSettingsHelper.normalize_sorting_criterion(state.sorting_criterion, _sort_member_to_id);

            // Starts from the saved state.grid and reads and writes the user's fills_grid settings
            // through the two lambdas, with writes built by with(fills_grid: gs).
            var window_settings = new WindowSettingsManager<GridSettings>(
                _settings_hub, state.grid,
                us => us.fills_grid,
                (us, gs) => us.@with(fills_grid: gs));

            return new FillsWindow(this, _bus, 
                _orders_model, state, window_settings);
        }

        readonly IBus _bus;
        readonly OrdersModel _orders_model;
        readonly UserSettingsHub _settings_hub;

    } // /class
} // /namespace
