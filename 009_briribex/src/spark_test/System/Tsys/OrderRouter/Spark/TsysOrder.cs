/*
 * Places, cancels and modifies orders through the Spark order service for one trading system, and
 * reports updates to the orders it placed as order_changed events tagged with the caller's request
 * id. initialize must run first to log in and subscribe; place then maps each new order key to its
 * request id. The subscription callback and place share _working_orders and _last_orders under one
 * lock, and events are raised outside it. An entry is dropped once its order reaches a final
 * status, so later updates for that order are not reported.
 */
using briribex.api;
using briribex.api.core;
using briribex.api.md;
using briribex.api.orderman;
using static briribex.Log;
using briribex.tests;
using OrderUtilities = briribex.tests.OrderUtilities;
using pelvario;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace spark_test.System.Tsys.OrderRouter.Spark
{
    /// <summary>
    /// Don't use this class, use IOrderRouter & OrderRouterFactory
    /// </summary>
    [Obsolete("Don't use this class, use IOrderRouter & OrderRouterFactory")]
    internal class TsysOrder : ITsysOrder
    {
        private readonly string _tsys_name;
        private readonly (string, uint) _user;
        private readonly ServiceContext _context;
        private readonly OrderService _order_service;
        private IDisposable _orders_sub;
        private readonly Dictionary<uint, uint> _working_orders = new Dictionary<uint, uint>(); // (OrderKey, RequestId)
        /// <summary>
        /// The order table of the latest update, so place can raise an update that came before its
        /// key was recorded.
        /// </summary>
        private IEnumerable<OrderRecordImmutable> _last_orders = Enumerable.Empty<OrderRecordImmutable>();
        public event EventHandler<OrderEventArgs> order_changed;

        /// <summary>
        /// Only sets up the service context and locates the order service; no login or subscription
        /// happens until initialize.
        /// </summary>
        public TsysOrder((string, uint) user, string tsys_name)
        {
            _context = new ServiceContext();
            _order_service = _context.locate<OrderService>("");
            _user = user;
            _tsys_name = tsys_name;
        }

        /// <summary>
        /// Each step sits in its own block so that both can declare txt.
        /// </summary>
        public async Task initialize()
        {
            {
                var txt = $"TsysOrder {_tsys_name}, logging in Spark server";
                Console.WriteLine($"{DateTime.UtcNow:o} | {txt}");
                Testing.info(txt);

                var login_result = await _context.login(_user.Item1, "<password>");
                if (login_result.success)
                {
                    txt = $"TsysOrder {_tsys_name}, login successful";
                    Console.WriteLine($"{DateTime.UtcNow:o} | {txt}");
                    Testing.info(txt);
                }
                else
                {
                    txt = $"TsysOrder {_tsys_name}, login failed {login_result.reason}";
                    Console.WriteLine($"{DateTime.UtcNow:o} | {txt}");
                    Testing.error(txt);
                    // A failed login returns before subscribing, so order_changed is never raised
                    // for this instance.
                    return;
                }
            }

            {
                var txt = $"TsysOrder {_tsys_name}, subscribing to OrderService";
                Console.WriteLine($"{DateTime.UtcNow:o} | {txt}");
                Testing.info(txt);

                // Each update carries the whole order table. It is stored first so that place can
                // find orders it has not recorded yet, and then every order is checked against the
                // recorded keys.
                _orders_sub = _order_service.subscribei_orders().Subscribe(update =>
                {
                    lock (_working_orders)
                    {
                        _last_orders = update.all;
                    }
                    foreach (var order in update.all)
                    {
                        // Stays 0 when the key is unknown, so orders not placed here produce no
                        // event.
                        uint request_id = 0;
                        lock (_working_orders)
                        {
                            // A final status removes the key, but request_id has already been
                            // read, so that last update is still raised and later ones are not.
                            if (_working_orders.TryGetValue(order.Key, out request_id) &&
                                order.HasState)
                            {
                                switch (order.State.Status)
                                {
                                    case OrderStatus.Canceled:
                                    case OrderStatus.Completed:
                                    case OrderStatus.RejectedBySpark:
                                    {
                                        _working_orders.Remove(order.Key);
                                        break;
                                    }
                                }
                            }
                        }

                        if (request_id > 0)
                        {
                            // Raised outside the lock, so handlers run without holding it.
                            order_changed?.Invoke(this, new OrderEventArgs()
                            {
                                order = order,
                                request_id = request_id,
                            });
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Logs the request, sends the order and, only on success, records the new order key
        /// against request_id. A failed send returns its result with nothing recorded.
        /// </summary>
        public async Task<Result<Response>> place(uint request_id, OrderDefinition order_def, double price, long size)
        {
            var side_txt = order_def.Side == Side.Sell ? "sell" : "buy";
            var txt = $"TsysOrder {_tsys_name}, request counter:{request_id} {side_txt} order {price}:{size}";
            Console.WriteLine($"{DateTime.UtcNow:o} | {txt}");
            Testing.info(txt);

            var place_result = await OrderUtilities.send_order(_order_service, order_def, price, size);
            if (place_result.success)
            {
                OrderRecordImmutable? early_order;
                lock (_working_orders)
                {
                    // Indexer assignment replaces any earlier mapping for the same key.
                    _working_orders[place_result.value.OrderKey] = request_id;
                    // An update that came before the key was recorded was dropped by the callback,
                    // so it is raised here, and a final one ends the entry at once.
                    early_order = _last_orders.Where(o => o.Key == place_result.value.OrderKey).TryFirst();
                    // Example: if the stored table already lists the key as Completed, the entry
                    // is removed here and the event below reports it once.
                    if (early_order?.HasState == true && early_order.Value.State.Status is OrderStatus.Canceled or OrderStatus.Completed or OrderStatus.RejectedBySpark)
                        _working_orders.Remove(place_result.value.OrderKey);
                }
                // Raised after leaving the lock, and only when the key was already in the stored
                // table.
                if (early_order.HasValue)
                    order_changed?.Invoke(this, new OrderEventArgs() { order = early_order.Value, request_id = request_id });
            }

            return place_result;
        }

        /// <summary>
        /// Logs the keys of all given orders, then delegates the cancel. _working_orders is not
        /// changed here; keys are dropped only when updates report final states.
        /// </summary>
        public Task<bool> cancel(List<OrderRecordImmutable> orders)
        {
            var cancel_keys = orders.Select(order => order.Key).ToArray();
            var txt = $"TsysOrder {_tsys_name}, canceling orders: {string.Join(", ", cancel_keys)}";
            Console.WriteLine($"{DateTime.UtcNow:o} | {txt}");
            Testing.info(txt);

            return OrderUtilities.cancel_orders(_order_service, orders);
        }

        /// <summary>
        /// Each modify overload logs the new value and delegates to the matching OrderUtilities
        /// overload for price, size or both.
        /// </summary>
        public Task<Result<Response>> modify(OrderRecordImmutable order, double price)
        {
            var txt = $"TsysOrder {_tsys_name}, modifying order {order.Key}, new price {price}";
            Console.WriteLine($"{DateTime.UtcNow:o} | {txt}");
            Testing.info(txt);

            return OrderUtilities.modify_order(_order_service, order, price);
        }
        public Task<Result<Response>> modify(OrderRecordImmutable order, long size)
        {
            var txt = $"TsysOrder {_tsys_name}, modifying order {order.Key}, new size {size}";
            Console.WriteLine($"{DateTime.UtcNow:o} | {txt}");
            Testing.info(txt);

            return OrderUtilities.modify_order(_order_service, order, size);
        }
        public Task<Result<Response>> modify(OrderRecordImmutable order, double price, long size)
        {
            var txt = $"TsysOrder {_tsys_name}, modifying order {order.Key}, new price {price}, new size {size}";
            Console.WriteLine($"{DateTime.UtcNow:o} | {txt}");
            Testing.info(txt);

            return OrderUtilities.modify_order(_order_service, order, price, size);
        }
        public void ping() => throw new NotSupportedException();

        /// <summary>
        /// Disposes the context, the order service and then the subscription, which is null if
        /// initialize never reached the subscribe step.
        /// </summary>
        public void Dispose()
        {
            _context.Dispose();
            _order_service.Dispose();
            _orders_sub?.Dispose();
        }
    }
}
