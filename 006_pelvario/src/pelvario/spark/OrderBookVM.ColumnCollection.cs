/*
 * Builds the order book grid's column set. The constructor adds the columns in collection order,
 * and most of them pair three things: what a row shows, a filter view model that tests an
 * OrderSecurityRootPair field under a string key, and a sort comparer that _wrap_comparer makes
 * from a row property. The security and symbol filters get their choices from the caller's
 * observables, the user and account filters from the model factory's subscriptions, and the enum
 * filters from fixed value lists. The two algo columns share one stream of all algos from the
 * model. Their subscriptions are kept in _resources, so they can be ended together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.shell;
using briribex.shell.orderbook;
using briribex.utils;
using pelvario.spark;
using pelvario.spark.filters;
using pelvario.ui;
using pelvario.ui.controls;
using static pelvario.ui.controls.DIYGrid;
using pelvario.ui.shell;
using pelvario.ui.utility;
using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace pelvario.spark
{
    partial class OrderBookVM : DisposableViewModelBase, IHandleRowSelection, IHandleGridSorting, IRequestRowSelection
    {
        public partial class OrderBookColumnCollection : ObservableCollection<ColumnBase>, IValueFactory<(FilterStates, IReadOnlyList<SortingCriteria>)>, IDisposable
        {
            readonly List<ICVOrderBookColumn> _active_comparers = new List<ICVOrderBookColumn>();
            /// <summary>
            /// Holds the subscriptions that feed the two algo filter collections; disposing it
            /// stops their updates.
            /// </summary>
            CompositeDisposable _resources = new CompositeDisposable();

            /// <summary>
            /// order_securities and order_symbols come as pairs of to_ and from_ sequences, which
            /// feed the security and symbol filter choices directly.
            /// </summary>
            public OrderBookColumnCollection(IBus bus, OrdersModel model, IObservable<(IEnumerable<SecurityImmutable> to_securities, IEnumerable<SecurityImmutable> from_securities)> order_securities, IObservable<(IEnumerable<string> to_symbols, IEnumerable<string> from_symbols)> order_symbols)
            {
                // Security choices count as equal when their Id matches, so two instances of one
                // security give a single choice; SecurityCriteria.from_securities and the
                // bus-bound get_to_securities convert between the selection and its criteria.
                Add(security_column = new SecurityColumn(
                    DiscreteValuesFilterVM.Create<OrderSecurityRootPair, SecurityImmutable, SecurityCriteria>(
                        order_securities,
                        x => x.security,
                        SecurityCriteria.from_securities,
                        SecurityCriteriaExtensions.get_to_securities(bus),
                        "security",
                        EqualityComparer.Create<SecurityImmutable, uint>(x => x.Id),
                        SecurityHelper.Comparer.InstanceImmutable
                    )));

                // The symbol filter turns the selected strings into an array criteria and turns it
                // back by wrapping the array in a one-value observable; it passes null where the
                // security filter passes its Id equality and comparer.
                Add(symbol_column = new SimpleTextColumn<string[]>(
                    OrderBookGridView.ColumnKeys.Symbol,
                    "Symbol",
                    e => e.symbol,
                    78,
                    DiscreteValuesFilterVM.Create<OrderSecurityRootPair, string, string[]>(
                        order_symbols,
                        x => x.symbol,
                        x => x.ToArray(),
                        x => Observable.Return<IEnumerable<string>>(x),
                        "symbol",
                        null,
                        null
                    ),
                    "DiscreteValuesTemplate",
                    _wrap_comparer(e => e.symbol)
                ));

                // The cell shows time_created_text, but sorting uses the raw time_created value
                // rather than the text.
                Add(time_created_column = new SimpleTextColumn<TimeFilterTuple>(
                    OrderBookGridView.ColumnKeys.Time,
                    "Time",
                    e => e.time_created_text,
                    112,
                    new TimeFilterVM<OrderSecurityRootPair>(x => x.time_created, "time_created"),
                    "TimeFilterTemplate",
                    _wrap_comparer(e => e.time_created)
                ));

                // Shows last_change_text like the time column, and sorts and filters on the raw
                // last_change value.
                Add(last_change_column = new SimpleTextColumn<TimeFilterTuple>(
                    OrderBookGridView.ColumnKeys.LastChange,
                    "Last Change",
                    e => e.last_change_text,
                    112,
                    new TimeFilterVM<OrderSecurityRootPair>(x => x.last_change, "last_change"),
                    "TimeFilterTemplate",
                    _wrap_comparer(e => e.last_change)
                ));

                // User choices come from the factory's user subscription, ordered by name on each
                // emission, through the single-type Create overload.
                Add(user_column = new SimpleTextColumn<string[]>(
                    OrderBookGridView.ColumnKeys.User,
                    "User",
                    e => e.user,
                    53,
                    DiscreteValuesFilterVM.Create<OrderSecurityRootPair, string>(model.factory.subscribe_users().Select(e => e.OrderByName()), x => x.user, "user"),
                    "DiscreteValuesTemplate",
                    _wrap_comparer(e => e.user)
                ));

                // Account choices come from the factory's account subscription, ordered by name,
                // and use the same array conversion as the symbol filter.
                Add(account_column = new SimpleTextColumn<string[]>(
                    OrderBookGridView.ColumnKeys.Account,
                    "Account",
                    e => e.account,
                    80,
                    DiscreteValuesFilterVM.Create<OrderSecurityRootPair, string, string[]>(
                        model.factory.subscribe_accounts().Select(e => e.OrderByName()),
                        x => x.account,
                        x => x.ToArray(),
                        x => Observable.Return<IEnumerable<string>>(x),
                        "account"
                    ),
                    "DiscreteValuesTemplate",
                    _wrap_comparer(e => e.account)
                ));

                // default(Venue) is left out of the offered choices; the filter reads the pair's
                // venue while the cell shows the row's exchange.
                Add(exchange_column = new SimpleTextColumn<Venue[]>(
                    OrderBookGridView.ColumnKeys.Exchange,
                    "Exchange",
                    e => e.exchange.ToString(),
                    86,
                    DiscreteValuesFilterVM.Create<OrderSecurityRootPair, Venue>(EnumHelper.get_values_except(new[] { default(Venue) }).ToList(), x => x.venue, "exchange"),
                    "EnumValuesTemplate",
                    _wrap_comparer(e => e.exchange)
                ));

                // Every TimeInForce value is offered as a choice, with none excluded.
                Add(time_in_force_column = new SimpleTextColumn<TimeInForce[]>(
                    OrderBookGridView.ColumnKeys.TimeInForce,
                    "TIF",
                    e => e.time_in_force.ToString(),
                    47,
                    DiscreteValuesFilterVM.Create<OrderSecurityRootPair, TimeInForce>(EnumHelper.get_values<TimeInForce>().ToList(), x => x.time_in_force, "time_in_force"),
                    "EnumValuesTemplate",
                    _wrap_comparer(e => e.time_in_force)
                ));

                // One keyed stream of all algos, built with AlgoDataVM.from_data and keyed by ID
                // and then passed through OnDispatcher, later feeds both algo filter collections
                // through two separate subscriptions.
                var update_flow = model.subscribe_all_algos().SelectKeyValue(AlgoDataVM.from_data, x => x.ID).OnDispatcher();

                // CustomSort takes a non-generic comparer, so the typed algo comparer is converted
                // once and shared by both collections.
                var algo_comparer = AlgoCollectionHelper.algo_data_vm_comparer.to_non_generic();

                // This one group description, on the "group" property, is added to both algo
                // collections.
                var status_group = new PropertyGroupDescription("group");
                // CreateTableUpdate hands back, through out parameters, an observer that takes
                // algo updates and the collection the filter shows. Each row's value is an
                // AlgoDataVM from the order's algo, with AlgoData.empty in place of a null algo,
                // and it is matched by AlgoDataVM.id_fn.
                Add(order_type_column = new OrderBookOrderTypeColumn(
                    OrderBookGridView.ColumnKeys.OrderType,
                    nameof(AlgoDataVM.badge_fill),
                    "order_type",
                    _wrap_comparer(e => e.order_type),
                    DiscreteValuesFilterVM.CreateTableUpdate<OrderSecurityRootPair, AlgoDataVM, AlgoID>(e => new AlgoDataVM(e.order.algo ?? AlgoData.empty, e.order.meta), AlgoDataVM.id_fn, out var order_type_observer, out var order_type_collection, null),
                    "Order Type"
                ));

                // Without this subscription the order type collection never receives algo updates;
                // the handle goes to _resources for disposal.
                _resources.Add(update_flow.Subscribe(order_type_observer));

                // Sorting and grouping are set on the collection after the subscription, and both
                // settings apply to the collection object itself.
                order_type_collection.CustomSort = algo_comparer;
                order_type_collection.GroupDescriptions.Add(status_group);


                // Mirrors the order type column but builds its AlgoDataVM from the root's algo and
                // meta, and takes badge fill and display name from OrderBookRowVM's root_algo
                // members.
                Add(root_algo_type_column = new OrderBookOrderTypeColumn(
                    OrderBookGridView.ColumnKeys.RootAlgoType,
                    nameof(OrderBookRowVM.root_algo_badge_fill),
                    nameof(OrderBookRowVM.root_algo_display_name),
                    _wrap_comparer(e => e.root_algo_order_type),
                    DiscreteValuesFilterVM.CreateTableUpdate<OrderSecurityRootPair, AlgoDataVM, AlgoID>(e => new AlgoDataVM(e.root.algo ?? AlgoData.empty, e.root.meta), AlgoDataVM.id_fn, out var root_algo_observer, out var root_algo_collection, null),
                    "Root Algo"
                ));

                // A second subscription to the same update flow, this time feeding the root algo
                // collection.
                _resources.Add(update_flow.Subscribe(root_algo_observer));

                // Uses the same comparer and group description as the order type collection, so
                // both lists sort and group alike.
                root_algo_collection.CustomSort = algo_comparer;
                root_algo_collection.GroupDescriptions.Add(status_group);


                // Every OrderSubType value is offered. The cell shows order_sub_type_text and uses
                // its own SubTypeFilterTemplate.
                Add(sub_type_column = new SimpleTextColumn<OrderSubType[]>(
                    OrderBookGridView.ColumnKeys.SubType,
                    "Sub Type",
                    e => e.order_sub_type_text,
                    80,
                    DiscreteValuesFilterVM.Create<OrderSecurityRootPair, OrderSubType>(EnumHelper.get_values<OrderSubType>().ToList(), x => x.order_sub_type, "order_sub_type"),
                    "SubTypeFilterTemplate",
                    _wrap_comparer(e => e.order_sub_type)
                ));

                // Only Buy and Sell are offered as side choices, not the full enum.
                Add(side_column = new SideColumn(DiscreteValuesFilterVM.Create<OrderSecurityRootPair, Side>(new[] { Side.Buy, Side.Sell }, x => x.side, "side")));

                // Quantity filters by a min and max range over the pair's qty.
                Add(qty_column = new SizeColumn(
                   new QtyMinMax<OrderSecurityRootPair>(x => x.qty, "quantity")
                ));

                // Filled quantity uses the same kind of range filter, over filled_qty.
                Add(filled_qty_column = new FilledColumn(
                    new QtyMinMax<OrderSecurityRootPair>(x => x.filled_qty, "filled_quantity")
                ));

                // The range filter tests precise_price, sorting uses price, and the cell shows
                // price_text; the average and last price columns follow the same split.
                Add(price_column = new SimpleTextColumn<DoubleMinMaxState>(
                    OrderBookGridView.ColumnKeys.Price,
                    "Price",
                    e => e.price_text,
                    68,
                    new PriceMinMax<OrderSecurityRootPair>(x => x.precise_price, "price"),
                    "DoubleMinMaxTemplate",
                    _wrap_comparer(e => e.price)
                ));

                Add(avg_price_column = new SimpleTextColumn<DoubleMinMaxState>(
                    OrderBookGridView.ColumnKeys.AvgFilled,
                    "Avg Price",
                    e => e.avg_price_text,
                    68,
                    new PriceMinMax<OrderSecurityRootPair>(x => x.precise_avg_price, "avg_price"),
                    "DoubleMinMaxTemplate",
                    _wrap_comparer(e => e.avg_price)
                ));

                Add(last_price_column = new SimpleTextColumn<DoubleMinMaxState>(
                    OrderBookGridView.ColumnKeys.LastPrice,
                    "Last Filled",
                    e => e.last_price_text,
                    68,
                    new PriceMinMax<OrderSecurityRootPair>(x => x.precise_last_price, "last_price"),
                    "DoubleMinMaxTemplate",
                    _wrap_comparer(e => e.last_price)
                ));

                // PIQ uses an unsigned integer range filter over piq.
                Add(piq_column = new PiqColumn(
                    new UIntMinMax<OrderSecurityRootPair>(x => x.piq, "piq")
                ));

                // The filter reads the pair's order_status under the key "status", and every
                // OrderStatus value is offered.
                Add(status_column = new SimpleTextColumn<OrderStatus[]>(
                    OrderBookGridView.ColumnKeys.Status,
                    "Status",
                    e => e.status.ToString(),
                    80,
                    DiscreteValuesFilterVM.Create<OrderSecurityRootPair, OrderStatus>(EnumHelper.get_values<OrderStatus>().ToList(), x => x.order_status, "status"),
                    "EnumValuesTemplate",
                    _wrap_comparer(e => e.status)
                ));

                // The last message column filters by a regular expression over last_msg.
                Add(last_message_column = new OrderBookLastMessageColumn(
                    new RegexFilterVM<OrderSecurityRootPair>(x => x.last_msg, "last_msg")
                ));

                // The key columns filter by regular expression on the pair's key field and show
                // the row's key through ToString.
                Add(security_key_column = new SimpleTextColumn<string>(
                    OrderBookGridView.ColumnKeys.SecurityKey,
                    "Security Key",
                    e => e.security_key.ToString(),
                    90,
                    new RegexFilterVM<OrderSecurityRootPair>(x => x.security_key, "security_key"),
                    "RegexTemplate",
                    _wrap_comparer(e => e.security_key)
                ));

                Add(order_key_column = new SimpleTextColumn<string>(
                    OrderBookGridView.ColumnKeys.OrderKey,
                    "Order Key",
                    e => e.order_key.ToString(),
                    78,
                    new RegexFilterVM<OrderSecurityRootPair>(x => x.order_key, "order_key"),
                    "RegexTemplate",
                    _wrap_comparer(e => e.order_key)
                ));

                // The parent key column comes last: its filter tests parent_order_key and its cell
                // shows the row's parent_order_key through ToString.
                Add(parent_key_column = new SimpleTextColumn<string>(
                    OrderBookGridView.ColumnKeys.ParentKey,
                    "Parent Key",
                    e => e.parent_order_key.ToString(),
                    100,
                    new RegexFilterVM<OrderSecurityRootPair>(x => x.parent_order_key, "parent_order_key"),
                    "RegexTemplate",
                    _wrap_comparer(e => e.parent_order_key)
                ));
            }
        }
    }
}
