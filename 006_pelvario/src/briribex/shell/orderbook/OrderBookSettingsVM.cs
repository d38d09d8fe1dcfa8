/*
 * Wraps a generic order grid settings view model and adds one order-book setting, the algo tree
 * display mode. The core VM is either handed in or built from the factories passed to the second
 * constructor. load pushes a settings object into both the core VM and the extra property, and
 * get_result reads them back in the same split, so the mode survives a load and get_result round
 * trip.
 */
using System;
using System.Collections.Generic;
using briribex.api;
using briribex.api.orderman;
using pelvario;
using pelvario.spark;
using pelvario.ui;
using pelvario.ui.settings;
using pelvario.ui.shell;

namespace briribex.shell.orderbook
{
    class OrderBookSettingsVM : DisposableViewModelBase, IWindowSettingsVM<OrderBookGridSettings>, ITemplateSelectorKey
    {
        AlgoTreeDisplayMode _algo_tree_display_mode;

        public OrderBookSettingsVM (GridSettingsVM<OrderSecurity, OrderRecordTuplePredicate, OrderBookGridSettings> core_settings_vm)
        {
            this.core_settings_vm = core_settings_vm;
        }

        public OrderBookSettingsVM (IBus bus,
            OrdersModel orders_model,
            Func<OrderRecordTuplePredicate> predicate_data_factory,
            Func<OrderRecordTuplePredicate, INotificationPredicate<OrderSecurity>> notification_predicate_factory,
            Func<IPropertyWrapperVM<OrderRecordTuplePredicate>> create_predicate_vm,
            Func<string, IPropertyWrapperVM<OrderRecordTuplePredicate>> create_column_predicate_vm,
            Func<GridSettings, IEnumerable<IPredicateAnimationsData<OrderSecurity, OrderRecordTuplePredicate>>, OrderBookGridSettings> create_settings_obj,
            IReadOnlyDictionary<string, GridColumnSettingsFeatureFlags> column_flags = null)
        {
            // All factories and column_flags are passed straight through; column_flags stays null
            // when omitted.
            core_settings_vm = new GridSettingsVM<OrderSecurity, OrderRecordTuplePredicate, OrderBookGridSettings> (bus, orders_model, predicate_data_factory, notification_predicate_factory, create_predicate_vm, create_column_predicate_vm, create_settings_obj, column_flags);
        }

        public GridSettingsVM<OrderSecurity, OrderRecordTuplePredicate, OrderBookGridSettings> core_settings_vm { get; }

        public AlgoTreeDisplayMode algo_tree_display_mode
        {
            get { return _algo_tree_display_mode; }
            // Goes through the base Set helper under the property's own name, so bindings to
            // algo_tree_display_mode are keyed by that string.
            set { Set (ref _algo_tree_display_mode, value, nameof (algo_tree_display_mode)); }
        }

        /// <summary>
        /// Explicit implementation: the key "OrderBook" is reachable only through
        /// ITemplateSelectorKey, not on the class itself.
        /// </summary>
        string ITemplateSelectorKey.key { get { return "OrderBook"; } }

        /// <summary>
        /// grid_settings must not be null, since its display mode is read directly after the core
        /// VM loads it.
        /// </summary>
        public void load (OrderBookGridSettings grid_settings)
        {
            core_settings_vm.load (grid_settings);
            algo_tree_display_mode = grid_settings.algo_tree_display_mode;
        }

        public OrderBookGridSettings get_result ()
        {
            // The core VM builds the settings object first; the display mode is then written onto
            // that same object before it is returned.
            var result = core_settings_vm.get_result ();
            result.algo_tree_display_mode = algo_tree_display_mode;
            return result;
        }
    }
}
