using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using briribex.api;
using briribex.spark;
using pelvario;
using pelvario.persist;
using pelvario.spark;
using pelvario.ui;
using pelvario.ui.settings;
using ProtoBuf;
using Disposable = pelvario.Disposable;

namespace briribex.shell
{
    /// <summary>
    /// Opens market view windows, on a bus request (SparkTags.ShowMarketViewTag, the launcher's
    /// Market View after the contract picker) or when a saved layout is restored through load.
    /// </summary>
    internal partial class MarketViewWindowFactory : ShellWindowFactory<MarketViewWindowFactory.StartupData>
    {
        private readonly IBus _bus;
        private readonly UserSettingsHub _settings_hub;
        private readonly OrdersModel _orders_model;

        public MarketViewWindowFactory(IShellModule module, IBus bus, UserSettingsHub settings_hub, OrdersModel orders_model)
            : base(module, "MarketView", 1)
        {
            _bus = bus;
            _settings_hub = settings_hub;
            _orders_model = orders_model;
            _dispose = bus.subscribe(SparkTags.ShowMarketViewTag).OnDispatcher().Subscribe(show);
        }

        public override Task<IShellWindow> load(StartupData state)
        {
            return Task.FromResult<IShellWindow>(new MarketViewWindow(this, _bus, _orders_model, state,
                new WindowSettingsManager<GridSettings>(
                    _settings_hub,
                    state.grid,
                    s => s.market_view_grid,
                    (s, g) => s.with(provided_market_view_gridsettings: g))));
        }

        public async void show(SecurityCriteria criteria)
        {
            var window = await load(new StartupData(criteria, new MarketViewFilterStates(), null, null));
            _bus.post(SparkTags.ShowWindow, window);
        }
    }
}
