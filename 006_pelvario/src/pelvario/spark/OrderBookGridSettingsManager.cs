using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Disposables;
using briribex.api;
using briribex.api.orderman;
using briribex.shell;
using briribex.shell.orderbook;
using pelvario.ui;
using pelvario.ui.settings;
using static pelvario.ui.controls.DIYGrid;

namespace pelvario.spark
{
    /// <summary>
    /// The order book grid's look and alerts (order rules with their animations, sounds and
    /// toasts through the notification service; none without one), and how the algo order tree
    /// is shown.
    /// </summary>
    internal sealed class OrderBookGridSettingsManager
        : GridSettingsManager<OrderBookRowVM, OrderSecurity, OrderRecordTuplePredicate, OrderBookGridSettings>, IObserver<OrderBookGridSettings>
    {
        AlgoTreeDisplayMode _algo_tree_display_mode;

        /// <summary>
        /// The control columns (buttons, check box): their header and text look stay fixed.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, GridColumnSettingsFeatureFlags> hard_column_flags =
            new[] { OrderBookGridView.ColumnKeys.Detach, OrderBookGridView.ColumnKeys.Update, OrderBookGridView.ColumnKeys.Commit,
                    OrderBookGridView.ColumnKeys.Cancel, OrderBookGridView.ColumnKeys.Check }
            .ToDictionary(k => k.ToString(), _ => GridColumnSettingsFeatureFlags.ImmutableHeader | GridColumnSettingsFeatureFlags.ImmutableFontColor |
                                                  GridColumnSettingsFeatureFlags.ImmutableFontWeight);

        public OrderBookGridSettingsManager(IBus bus, INotificationService notification_service, OrdersModel model,
                                            IEnumerable<OrderBookRowVM> rows, ObservableCollection<ColumnBase> columns)
            : base(bus, model, rows, columns,
                   () => new OrderRecordTuplePredicate(),
                   () => _predicate_vm(bus, model),
                   _ => _predicate_vm(bus, model),
                   (general, animations) => new OrderBookGridSettings(general, animations),
                   p => p.create_predicate(notification_service?.data_cache),
                   p => p.create_notification_predicate(notification_service?.data_cache),
                   (p, sound) => notification_service?.link_to_order(p, sound) ?? Disposable.empty,
                   toast => notification_service?.link_to_order(toast) ?? Disposable.empty)
        { }

        public event Action algo_tree_display_mode_changed;

        public AlgoTreeDisplayMode algo_tree_display_mode
        {
            get => _algo_tree_display_mode;
            set
            {
                if (Set(ref _algo_tree_display_mode, value))
                    algo_tree_display_mode_changed?.Invoke();
            }
        }

        /// <summary>
        /// The settings with the grid's current sort and tree mode.
        /// </summary>
        public OrderBookGridSettings create(IReadOnlyList<SortingCriteria> sorting_criterion)
        {
            var settings = create();
            return new OrderBookGridSettings(settings.general.with(sorting_criterion: sorting_criterion), settings.predicate_animations)
                   { algo_tree_display_mode = algo_tree_display_mode };
        }

        public new void load_from(OrderBookGridSettings settings)
        {
            base.load_from(settings);
            algo_tree_display_mode = settings.algo_tree_display_mode;
        }

        void IObserver<OrderBookGridSettings>.OnNext(OrderBookGridSettings settings) => load_from(settings);
        void IObserver<OrderBookGridSettings>.OnError(Exception error) { }
        void IObserver<OrderBookGridSettings>.OnCompleted() { }

        static IPropertyWrapperVM<OrderRecordTuplePredicate> _predicate_vm(IBus bus, OrdersModel model) =>
            PredicateVMWrapper.create<OrderSecurity, OrderRecordTuplePredicate, OrderRecordTuplePredicate.PredicateTypeOneofCase>(
                OrderRecordTuplePredicateVMFactory.get_oneofs(bus, model), p => p.predicate_type_case,
                p => p.is_toast_enabled, (p, on) => p.is_toast_enabled = on);
    }
}
