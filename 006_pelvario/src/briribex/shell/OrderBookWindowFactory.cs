/*
 * Creates order book windows and opens one for each OrderBookStartupData message on
 * ShowOrderBookTag, observed on the dispatcher. show awaits load and posts the result as
 * ShowWindow. load wraps the startup state's grid settings in a manager tied to the user settings
 * hub and passes it, non-shared, to OrderBookWindow together with the algo-parameter editing
 * option.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.shell.orderbook;
using briribex.spark;
using pelvario;
using pelvario.config;
using pelvario.persist;
using pelvario.spark;
using briribex.config;
using pelvario.ui;
using Microsoft.Win32;
using static pelvario.spark.SparkTags;

namespace briribex.shell
{
    internal class OrderBookWindowFactory : ShellWindowFactory<OrderBookStartupData>
    {
        private readonly IBus _bus;
        private readonly INotificationService _notification_service;
        private readonly INotificationServiceDataCache _notification_service_data_cache;
        private readonly OrdersModel _model;
        private readonly UserSettingsHub _settings_hub;
        private readonly OrderBookConfig _config;

        public OrderBookWindowFactory(IShellModule owner, IBus bus, INotificationService notification_service, INotificationServiceDataCache notification_service_data_cache, OrdersModel model, UserSettingsHub settings_hub) : base(owner, "SparkOrderBookWindow", 1)
        {
            // OrderBookOptions are read once here, so later changes do not reach windows built by
            // this factory instance.
            var config = Configuration.get<OrderBookOptions>();
            _config = new OrderBookConfig(config.can_edit_specific_algo_params);
            
            _bus = bus;
            _notification_service = notification_service;
            _notification_service_data_cache = notification_service_data_cache;
            _model = model;
            _settings_hub = settings_hub;
            _dispose = bus.subscribe<OrderBookStartupData>(ShowOrderBookTag).OnDispatcher().Subscribe(show);
        }

        public override Task<IShellWindow> load(OrderBookStartupData state)
        {
            // The manager reads the grid from user settings, falling back to
            // OrderBookStartupData.DefaultGrid when none is stored, and writes changes back
            // through a copy made by with.
            var settings = new WindowSettingsManager<OrderBookGridSettings>(_settings_hub, state.grid_settings_wrapper(), us => us.order_book_grid ?? OrderBookStartupData.DefaultGrid, (us, s) => us.with(order_book_grid: s));
            return Task.FromResult<IShellWindow>
            (new OrderBookWindow(
                            _model,
                            this,
                            _bus,
                            _notification_service,
                            state,
                            SparkCommands.ShowOrders.icon,
                            settings.as_non_shared(),
							_config.can_edit_specific_algo_params)
            );
        }

        private async void show(OrderBookStartupData startup_data)
        {
            // load returns an already completed task, so the await continues at once and the
            // window is posted on the dispatcher thread.
            _bus.post(ShowWindow, await load(startup_data));
        }
        
        private readonly struct OrderBookConfig
        {
            public readonly bool can_edit_specific_algo_params;

            public OrderBookConfig(bool can_edit_specific_algo_params)
            {
                this.can_edit_specific_algo_params = can_edit_specific_algo_params;
            }
        }
    }
}
