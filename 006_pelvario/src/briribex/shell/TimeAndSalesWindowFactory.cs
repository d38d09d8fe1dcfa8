/*
 * Creates time and sales windows for a security selection. The constructor reads the time and
 * sales options once and subscribes to two tags: the securities tag, keeping the latest
 * dictionary, and ShowTimeAndSales on the dispatcher. show wraps the request's criteria in new
 * settings, loads a window and posts it to ShowWindow. load gives each window a grid settings
 * manager bound to the time_and_sales_grid entry of the user settings.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using briribex.api;
using briribex.shell.time_and_sales;
using briribex.spark;
using pelvario.spark;
using briribex.config;
using GridSettings = pelvario.ui.settings.GridSettings;
using JetBrains.Annotations;
using pelvario;
using pelvario.config;
using pelvario.ui;
using pelvario.ui.settings;
using pelvario.persist;
using Disposable = pelvario.Disposable;

namespace briribex.shell
{
    internal class TimeAndSalesWindowFactory : ShellWindowFactory<TimeAndSalesSettings>
    {
        private readonly IBus _bus;
        private readonly UserSettingsHub _settings_hub;
        private readonly TimeAndSalesConfig _time_and_sales_conf;
        /// <summary>
        /// Starts empty and is replaced whole with each bus update rather than changed in place.
        /// </summary>
        private IReadOnlyDictionary<uint, SecurityMD> _securities = new Dictionary<uint, SecurityMD>();

        public TimeAndSalesWindowFactory(
            IShellModule module,
            IBus bus,
            UserSettingsHub settings_hub
        ) : base(module, "TimeAndSales", 1)
        {
            _bus = bus;
            _settings_hub = settings_hub;
            _time_and_sales_conf = new TimeAndSalesConfig(Configuration.get<TimeAndSalesOptions>());

            _dispose =
                Disposable.Create(
                    bus.subscribe(SparkTags.SecuritiesTag)
                        .Subscribe(s => { _securities = s; }),
                    bus.subscribe(SparkTags.ShowTimeAndSalesTag)
                        .OnDispatcher()
                        .Subscribe(show)
                );
        }

        public static string col_id(TimeAndSalesView.Columns col)
        {
            return col.ToString();
        }

        public override Task<IShellWindow> load(TimeAndSalesSettings state)
        {
            // The window is built synchronously and returned as a completed task, so the await in
            // show does not yield.
            return Task.FromResult<IShellWindow>(
                new TimeAndSalesWindow(
                    this,
                    _bus,
                    state,
                    SparkCommands.PickTimeAndSales.icon,
                    new WindowSettingsManager<GridSettings>(
                            _settings_hub,
                            state.grid,
                            s => s.time_and_sales_grid,
                            (s, g) => s.with(time_and_sales_grid: g)
                            )
                    , _time_and_sales_conf.can_pause_updates
                    ));
        }

        public async void show(SecurityCriteria criteria)
        {
            var window = await load(new TimeAndSalesSettings(criteria));
            _bus.post(SparkTags.ShowWindow, window);
        }

        /// <summary>
        /// Holds a copy of can_pause_updates taken at construction, so every window this factory
        /// makes gets that value, whatever changes in the configuration later.
        /// </summary>
        readonly struct TimeAndSalesConfig
        {
            public readonly bool can_pause_updates;

            public TimeAndSalesConfig(TimeAndSalesOptions options)
            {
                can_pause_updates = options.can_pause_updates;
            }
        }
    }
}
