/*
 * Async test helpers that send, modify, cancel and detach orders, then wait for the order or fill
 * streams to show the expected records. Each wait_for_filtered_* method subscribes to a stream.
 * The first time match holds for a full snapshot, it completes a TaskCompletionSource with the
 * selector's output, races that task against TestUtils.timeout, and then disposes the
 * subscription. The status and record-lookup helpers pair a send or a known order key with such a
 * wait. create_book sends a batch, pauses, then waits until every order appears. Several
 * operations have one overload for OrderService and one for TestOrderService.
 */
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.api.orderman.algo;
using briribex.spark;
using briribex.test;
using briribex.tests.utils;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using Google.Protobuf;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Reactive.Linq;

namespace briribex.tests
{
    public class OrderUtilities
    {
        /// <summary>
        /// Returns the service's result unchecked, so callers must inspect success themselves.
        /// Price defaults to 0 and size to 1.
        /// </summary>
        public static async Task<Result<Response>> send_order(OrderService order_service, OrderDefinition order_def, double price = 0, long size = 1)
        {
            return await order_service.create_order_async(new Create()
            {
                NewOrder = order_def,
                Price = price,
                Quantity = size
            });
        }

        public static async Task<Result<Response>> send_order(TestOrderService order_service, OrderDefinition order_def, double price, long size)
        {
            return await order_service.create_order_async(new Create()
            {
                NewOrder = order_def,
                Price = price,
                Quantity = size
            });
        }

        public static async Task<Response> send_order_assert_success(OrderService order_service, OrderDefinition order_def, double price, long size)
        {
            var res = await send_order(order_service, order_def, price, size);
            // res.value is read only after this assertion, so a failed send stops the test before
            // the key is logged.
            Assert.IsTrue(res.success, "Got error in response to an order request: " + res.error_message);
            Log.Testing.info($"Order with key {res.value.OrderKey} was sent with {res.error_message}");
            return res.value;
        }

        public static async Task<Response> send_order_assert_success(TestOrderService order_service, OrderDefinition order_def, double price, long size)
        {
            var res = await send_order(order_service, order_def, price, size);
            Assert.IsTrue(res.success, "Got error in response: " + res.error_message);
            return res.value;
        }

        /// <summary>
        /// Waits until a record with the returned key appears, using wait_for_filtered_orders' 3
        /// second default when timeout is null. A timeout yields null, which is replaced by an
        /// empty sequence, so the count assertion reports "got 0". PendingWorking is accepted
        /// alongside the requested status, unlike the TestOrderService overload.
        /// </summary>
        public static async Task<(Response,OrderRecordImmutable)> send_order_assert_success_and_status(OrderService order_service, OrderDefinition order_def, double price, long size, OrderStatus status = OrderStatus.Working, TimeSpan? timeout = null)
        {
            var response = await send_order_assert_success(order_service, order_def, price, size);
            var orders = (await wait_for_filtered_orders(order_service , (rows) => rows.Count(o => o.Key == response.OrderKey) >= 1,
                    (rows) => rows.Where(o => o.Key == response.OrderKey), timeout)).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(orders.Count() == 1, $"unexpected qty of orders with key = {response.OrderKey}, expected 1, got {orders.Count()}");
            var order = orders.First();
            Assert.IsTrue(order.HasState, $"Order has no state. Order key: {order.Key}");
            Assert.IsTrue(order.State.Status == status || order.State.Status == OrderStatus.PendingWorking, $"Order has unexpected status, expected {status} or {OrderStatus.PendingWorking} got {order.State.Status}");
            return (response, order);
        }

        /// <summary>
        /// Same steps as the OrderService overload, but the status must equal the requested one
        /// exactly, with no PendingWorking allowance.
        /// </summary>
        public static async Task<(Response, OrderRecordImmutable)> send_order_assert_success_and_status(TestOrderService order_service, OrderDefinition order_def, double price, long size, OrderStatus status = OrderStatus.Working, TimeSpan? timeout = null)
        {
            var response = await send_order_assert_success(order_service, order_def, price, size);
            var orders = (await wait_for_filtered_orders(order_service, (rows) => rows.Count(o => o.Key == response.OrderKey) >= 1,
                    (rows) => rows.Where(o => o.Key == response.OrderKey), timeout)).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(orders.Count() == 1, $"unexpected qty of orders with key = {response.OrderKey}, expected 1, got {orders.Count()}");
            var order = orders.First();
            Assert.IsTrue(order.HasState, $"Order has no state. Order key: {order.Key}");
            Assert.IsTrue(order.State.Status == status, $"Order has unexpected status, expected {status} got {order.State.Status}");
            return (response, order);
        }

        /// <summary>
        /// Keeps the record's current price and changes only the quantity.
        /// </summary>
        public static async Task<Result<Response>> modify_order(OrderService order_service, OrderRecordImmutable o, long size)
        {
            return await modify_order(order_service, o.Key, o.State.Price, size);
        }

        /// <summary>
        /// Keeps the record's current quantity and changes only the price.
        /// </summary>
        public static async Task<Result<Response>> modify_order(OrderService order_service, OrderRecordImmutable o, double price)
        {
            return await modify_order(order_service, o.Key, price, o.State.Quantity);
        }

        public static async Task<Result<Response>> modify_order(OrderService order_service, OrderRecordImmutable o, double price, long size)
        {
            return await modify_order(order_service, o.Key, price, size);
        }

        /// <summary>
        /// Resends the record's current price and quantity together with the new algo string.
        /// </summary>
        public static async Task<Result<Response>> modify_order(OrderService order_service, OrderRecordImmutable o, string algo)
        {
            return await modify_order(order_service, o.Key, o.State.Price, o.State.Quantity, algo);
        }

        public static async Task<Result<Response>> modify_order(OrderService order_service, uint order_key, double price, long size, string algo = null)
        {
            var updatep = new Update()
            {
                OrderKey = order_key,
                Price = price,
                Quantity = size
            };

            // Algo is assigned only when it is non-null, so a null algo leaves the field untouched
            // on the Update.
            if (algo != null)
            {
                updatep.Algo = algo;
            }

            return await order_service.update_order_async(updatep);
        }

        public static async Task<bool> cancel_orders(OrderService order_service, IEnumerable<OrderRecordImmutable> orders, uint key=0)
        {
            // A positive key cancels only that order and ignores the orders argument entirely.
            if (key > 0)
            {
                var res = await order_service.cancel_order_async(new Cancel()
                {
                    OrderKey = key
                });
                return res.success;
            }
            bool suc = true;
            // Only Working orders get cancel requests. Every one is tried even after a failure,
            // and the result is true only if all succeed, which includes the case of none.
            var actives = orders.Where(x => x.State.Status == OrderStatus.Working);
            foreach (var order in actives)
            {
                Result<Response> res = await order_service.cancel_order_async(new Cancel()
                {
                    OrderKey = order.Key
                });
                suc = suc && res.success;
            }
            return suc;
        }

        public static async Task<List<OrderRecordImmutable>> getParentOrderRecord(OrderService _order_service, uint orderKey, OrderStatus orderStatus, TimeSpan? timeout = null)
        {
                // The match needs exactly one record with this key in the given status, but the
                // selector does not check HasState. On timeout the method returns an empty list.
                var res = (await wait_for_filtered_orders(_order_service, (rows) => (rows.Count( o => o.Key == orderKey && o.HasState && 
                o.State.Status == orderStatus)) == 1,
                (rows) => rows.Where(o => o.Key == orderKey && o.State.Status == orderStatus), timeout)).result;
                return res != null ? res.ToList() : new List<OrderRecordImmutable>();
        }

        public async static Task<List<OrderRecordImmutable>> getChildOrderRecords(OrderService _order_service, uint orderKey, OrderStatus orderStatus, TimeSpan? timeout = null)
        {
                // Waits for at least one child, then returns every child of this parent that is
                // currently in the status.
                var res = (await wait_for_filtered_orders(_order_service, (rows) => rows.Count(o => o.ParentKey == orderKey && o.HasState && 
                o.State.Status == orderStatus) >= 1,
                (rows) => rows.Where(o => o.ParentKey == orderKey && o.State.Status == orderStatus), timeout)).result;
                return res != null ? res.ToList() : new List<OrderRecordImmutable>();
        }


        public async static Task detachOrderAndAssertSuccess(OrderService order_service, OrderRecordImmutable order)
        {
            // detach child
            Result<Response> res = await order_service.detach_order_async(new Detach
            {
                OrderKey = order.Key
            });

            // expect SUCCESS
            Assert.IsTrue(res.success, $"Sending DETACH of order with key={order.Key} failed due to {res.error_message}");
        }

        public async static Task<utils.TestUtils.TimeoutResult<IEnumerable<OrderRecordImmutable>>>
        wait_for_filtered_orders(OrderService order_service, Func<IEnumerable<OrderRecordImmutable>, bool> match,
            Func<IEnumerable<OrderRecordImmutable>, IEnumerable<OrderRecordImmutable>> selector, TimeSpan? timeout = null)
        {
            // With no timeout given, the wait defaults to 3 seconds.
            timeout = timeout ?? TimeSpan.FromSeconds(3);
            TaskCompletionSource<IEnumerable<OrderRecordImmutable>> tcs = new TaskCompletionSource<IEnumerable<OrderRecordImmutable>>();
            IDisposable sub = order_service.subscribei_orders().Subscribe(update =>
            {
                // match sees the whole snapshot in update.all on every callback, not only the rows
                // that changed.
                if (match(update.all))
                {
                    // TrySetResult keeps the first matching snapshot, and later matching updates
                    // are ignored.
                    tcs.TrySetResult(selector(update.all));
                }
            });
            var res = await utils.TestUtils.timeout(tcs.Task, timeout.Value);
            // The subscription is disposed whether the wait matched or timed out, which stops
            // further callbacks.
            sub.Dispose();
            // A null result is treated as a timeout here and is only logged. The caller still
            // receives res and must check it.
            if (res.result == null)
            {
                Console.WriteLine("Timed out while retreving orders.");
            }

            return res;
        }

        public async static Task<utils.TestUtils.TimeoutResult<IEnumerable<OrderRecordImmutable>>>
        wait_for_filtered_orders(TestOrderService order_service, Func<IEnumerable<OrderRecordImmutable>, bool> match,
            Func<IEnumerable<OrderRecordImmutable>, IEnumerable<OrderRecordImmutable>> selector, TimeSpan? timeout = null)
        {
            timeout = timeout ?? TimeSpan.FromSeconds(3);
            TaskCompletionSource<IEnumerable<OrderRecordImmutable>> tcs = new TaskCompletionSource<IEnumerable<OrderRecordImmutable>>();
            // Mirrors the OrderService version, but reads the test orders stream.
            IDisposable sub = order_service.subscribei_test_orders_stream().Subscribe(update =>
            {
                if (match(update.all))
                {
                    tcs.TrySetResult(selector(update.all));
                }
            });
            var res = await utils.TestUtils.timeout(tcs.Task, timeout.Value);
            sub.Dispose();
            if (res.result == null)
            {
                Console.WriteLine("Timed out while retreving orders.");
            }

            return res;
        }

        /// <summary>
        /// Works like the order waits but over the fill stream, and prints nothing on timeout.
        /// </summary>
        public async static Task<utils.TestUtils.TimeoutResult<IEnumerable<FillImmutable>>>
        wait_for_filtered_fills(OrderService order_service, Func<IEnumerable<FillImmutable>, bool> match,
            Func<IEnumerable<FillImmutable>, IEnumerable<FillImmutable>> selector, TimeSpan? timeout = null)
        {
            timeout = timeout ?? TimeSpan.FromSeconds(3);
            TaskCompletionSource<IEnumerable<FillImmutable>> tcs = new TaskCompletionSource<IEnumerable<FillImmutable>>();
            IDisposable sub = order_service.subscribei_fills().Subscribe(update =>
            {
                if (match(update.all))
                {
                    tcs.TrySetResult(selector(update.all));
                }
            });
            var res = await utils.TestUtils.timeout(tcs.Task, timeout.Value);
            sub.Dispose();
            return res;
        }

        // this function sends the orders and ensures they are all in the system up to 30 seconds, and returns the record views
        public async static Task<IEnumerable<OrderRecordImmutable>> create_book(OrderService order_service, (OrderDefinition, double, long)[] order_defs)
        {
            
            List<Result<Response>> results = new List<Result<Response>>();

            // Orders are sent one at a time, and each send is awaited before the next, so the
            // results keep the input order.
            foreach (var order_def in order_defs)
            {
                // A null definition fails the test before any later orders are sent.
                Assert.IsTrue(order_def.Item1 != null, "Order definition can not be null");
                results.Add(await send_order(order_service, order_def.Item1, order_def.Item2, order_def.Item3));
            }

            var selector = new Func<IEnumerable<OrderRecordImmutable>, IEnumerable<OrderRecordImmutable>>((existing_orders) =>
            {
                // Keeps only the records whose key matches an OrderKey returned by one of this
                // batch's sends.
                return existing_orders.Where(z => results.Exists(y => z.Key == y.value.OrderKey));
            });

            Func<IEnumerable<OrderRecordImmutable>, bool> match = (existing_orders) =>
            {
                var current = selector(existing_orders);
                // Matches only once every book order has appeared; the count assertion below
                // still checks that each appears exactly once.
                return current.Count() >= order_defs.Length;
            };
            // Fixed 5 second pause so more of the book arrives before the first update is
            // examined.
            await Task.Delay(5000);
            // Waits up to 30 seconds, much longer than the 3 second default.
            var res = await wait_for_filtered_orders(order_service, match, selector, TimeSpan.FromSeconds(30));
            Assert.IsNotNull(res.result, "Book is incomplete");
            // The count must equal the number of definitions exactly. For example, 3 definitions
            // require exactly 3 matching records.
            Assert.IsTrue(res.result.Count() == order_defs.Length, "Book is incomplete");
            return res.result;
        }
    }
}
