using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Media;
using briribex.api;
using briribex.api.orderman;
using briribex.shell;
using briribex.shell.orderbook;
using briribex.spark;
using briribex.view;
using pelvario.persist;
using pelvario.ui;

namespace pelvario.spark
{
    /// <summary>
    /// The order book window (OrderBookWindowFactory, ShowOrderBookTag): OrderBookView over an
    /// OrderBookVM of the user's orders, loaded from and saved to OrderBookStartupData.
    /// </summary>
    class OrderBookWindow : SparkWindow<OrderBookStartupData>
    {
        public const string window_type_name = "OrderBook";
        readonly OrderBookVM _vm;
        readonly OrderBookView _view;
        readonly SparkMenuDisplayVM _menu_display_vm = new SparkMenuDisplayVM();
        readonly IWindowSettingsManagerNonShared<OrderBookGridSettings> _settings_manager;
        readonly IReadOnlyList<SparkCommand> _commands;

        /// <summary>
        /// can_edit_specific_algo_params (OrderBookOptions) lets the details panel edit the values
        /// of the selected orders' algo parameters.
        /// </summary>
        public OrderBookWindow(OrdersModel model, OrderBookWindowFactory factory, IBus bus, INotificationService notification_service,
                               OrderBookStartupData state, ImageSource icon, IWindowSettingsManagerNonShared<OrderBookGridSettings> settings_manager,
                               bool can_edit_specific_algo_params)
            : base(window_type_name, bus, factory, icon)
        {
            _settings_manager = settings_manager;
            _vm = new OrderBookVM(bus, notification_service, model, settings_manager);
            if (can_edit_specific_algo_params)
                _vm.algo_vm.editing_permissions_mask = AlgoEditingPermissions.AllowEditValues;
            _vm.load_from(state);
            _menu_display_vm.load_from(state.menu_display);
            _view = new OrderBookView(_vm);
            // Modify opens the order modification dialog on the current row's order.
            var current_order_key = Observable.FromEvent<OrderRecordImmutable?>(h => _vm.selected_order_changed += h, h => _vm.selected_order_changed -= h)
                                              .Select(_ => _vm.current_row?.order_key);
            _commands = new List<SparkCommand>
            {
                SparkCommands.ShowModifyOrder.complete(current_order_key, key => key.HasValue, key => key.GetValueOrDefault()),
                _menu_display_vm.spark_cmd
            };
        }

        public override string window_type => window_type_name;
        public override UIElement Content => _view;
        public override IEnumerable<SparkCommand> Commands => _commands;

        public override OrderBookStartupData SaveState
        {
            get
            {
                var state = _vm.create();
                state.menu_display = _menu_display_vm.safe_create();
                return state;
            }
        }

        public override void Dispose()
        {
            _commands.OfType<IDisposable>().DisposeAll();
            _vm.Dispose();
            _settings_manager.Dispose();
        }

        protected override void OnParentViewCreated(SparkWindowView parent_view) => _menu_display_vm.safe_bind_to_view(parent_view);
    }
}
