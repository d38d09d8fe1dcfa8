/*
 * System tests for an RTWAP algo order placed through the order service. Each test first rests a
 * 10-lot buy at bidPrice and a sell one tick higher at askPrice, and waits until both are Working.
 * It then sends a 25-lot parent whose Algo field is the shared definition JSON with per-test
 * overrides, and polls order records to follow the child orders it spawns. Children are told apart
 * by price, a non-Visible display status, and keys not yet seen, so the resting orders must be in
 * place first. Each test ends by cancelling every record it collected in test_orders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using briribex.api.core;
using briribex.api.orderman;
using briribex.api.orderman.algo;
using briribex.tests.utils;
using briribex.test;
using briribex.api;
using Newtonsoft.Json.Linq;

namespace briribex.tests
{
    /// <summary>
    /// Every test method here is limited to a 120 timeout and polls live order records, so the
    /// group depends on the order service named by this config.
    /// </summary>
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/NoSimMD.conf")]
    public class RTWAPOrderTests : NormalSystemTestBase
    {
        /// <summary>
        /// Located from the test context in the constructor and used only to fetch the RTWAP
        /// definition.
        /// </summary>
        private AlgoDefinitionService algoDefService;
        /// <summary>
        /// One JObject shared by all test methods. Tests write override keys into it before
        /// serializing it, and nothing here resets them, so keys such as rand_min or tick_offset
        /// stay on the object afterwards.
        /// </summary>
        JObject rtwapOrderDef;
        /// <summary>
        /// Fixed at 20.0 in the constructor. Child orders in the buy tests are detected by matching
        /// this price within a tick.
        /// </summary>
        double bidPrice;
        /// <summary>
        /// Tick size for the contract at bidPrice. It is the tolerance passed to every price
        /// comparison, and it sets how far askPrice sits above bidPrice.
        /// </summary>
        double tickSize;
        /// <summary>
        /// One tick above bidPrice, so the two resting orders leave a one-tick spread. For example,
        /// a tick of 0.01 gives askPrice 20.01.
        /// </summary>
        double askPrice;

        /// <summary>
        /// Fetches the RTWAP definition and derives the three prices before any test runs. The
        /// non-null assertion comes after the prices are computed, so a missing definition fails
        /// construction rather than a single test.
        /// </summary>
        public RTWAPOrderTests(Dictionary<string, string> param) : base(param)
        {
            Console.WriteLine("Waiting for algo definition service.");
            algoDefService = _context.locate<AlgoDefinitionService>();
            // The string "RTWAP" selects the algo definition. The boolean and 90 are passed
            // through unchanged to the utility.
            rtwapOrderDef = OrderDefinitionUtilities.getAlgoDefinition(algoDefService, "RTWAP", true, 90);
            bidPrice = 20.0;
            // The tick size is taken from the contract spec at bidPrice, so askPrice depends on
            // the instrument configured for the test group.
            tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
            askPrice = bidPrice + tickSize;
            Assert.IsTrue(rtwapOrderDef != null, "");
            Console.WriteLine("Setup done.");
        }

        /// <summary>
        /// Buy parent for 25 at 19.5. Its children are expected to rest at bidPrice one at a time,
        /// each 1 to 10 in size, until their sizes add up to 25. A 35-lot sell at bidPrice then
        /// crosses them, and both that sell and the parent must end Completed.
        /// </summary>
        [Test(Timeout = 120)]
        public async Task test_rtwap_simple_buy()
        {
            // Limit-order templates for each side. askOrderDef is reused later to send the
            // crossing sell.
            OrderDefinition bidOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            OrderDefinition askOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            // Both resting orders are 10 lots. The bid shares bidPrice with the children, which is
            // why the child search below excludes its key.
            var bidOrderResponse = await OrderUtilities.send_order(_order_service, bidOrderDef, bidPrice, 10);
            var askOrderResponse = await OrderUtilities.send_order(_order_service, askOrderDef, askPrice, 10);

            // Both sends must succeed before any waiting, otherwise the response values used in
            // the predicates would be meaningless.
            Assert.IsTrue(bidOrderResponse.success && askOrderResponse.success, "failed to send order request.");

            // The predicate counts the working ask at askPrice, and the selector returns that order,
            // so Count() == 1 below means it reached the book at the expected price.
            var filteredOrders = await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == askOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, askPrice, tickSize)) == 1, r => r.Where(o => o.Key == askOrderResponse.value.OrderKey));
            // A null result becomes an empty sequence, so the assertion below fails with its
            // message instead of a null reference.
            var orders = filteredOrders.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(orders.Count() == 1, "Ask order should have been 'working'");
            var askNewOrder = orders.First();
            // Recorded for the cleanup cancel at the end of the test.
            test_orders.Add(askNewOrder);

            // Same wait as for the ask, here keyed on the bid and checked at bidPrice.
            filteredOrders = await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == bidOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize)) == 1, r => r.Where(o => o.Key == bidOrderResponse.value.OrderKey));
            orders = filteredOrders.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(orders.Count() == 1, "Bid order should have been 'working'");
            var bidNewOrder = orders.First();
            test_orders.Add(bidNewOrder);

            // Overrides on the shared definition: a 5-second interval matches the 5000 ms sleep in
            // the loop below, and a size of 10 is the upper bound asserted for each child.
            rtwapOrderDef["interval_in_seconds"] = 5;
            rtwapOrderDef["order_size_override"] = 10;
            rtwapOrderDef["child"]["use_mbo"] = false;

            // A base order carries no price. The price and quantity are supplied by send_order
            // below.
            var rtwapOrder = OrderDefinitionUtilities.create_base_order(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            // The algo configuration travels as the JSON text of the JObject, so the overrides
            // must be written before this line to take effect.
            rtwapOrder.Algo = this.rtwapOrderDef.ToString();
            // Parent limit is bidPrice - 0.5, which is 19.5, for 25 lots.
            var rtwapOrderResponse = await OrderUtilities.send_order(_order_service, rtwapOrder, bidPrice - 0.5, 25);
            Assert.IsTrue(rtwapOrderResponse.success, "Failed to send rtwap order request.");

            // The parent is matched only by key and Working status. Its price is not checked here.
            filteredOrders = await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == rtwapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1, r => r.Where(o => o.Key == rtwapOrderResponse.value.OrderKey));
            orders = filteredOrders.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(orders.Count() == 1, "RTWAP order should have been 'working'");
            var newOrder = orders.First();
            test_orders.Add(newOrder);


            // Keys of children already counted. The predicate skips them so that each pass finds
            // only the next new child.
            List<uint> prevChildIds = new List<uint>();
            long totalQty = 0;

            // confirms that child orders are sent.
            while (totalQty < 25)
            {
                // A child here is any record with state, a non-Visible display status, Working at
                // bidPrice, not seen before, and not the resting bid. The wait accepts one or more
                // matches, but the assertion below demands exactly one, so two children appearing
                // between polls fail the test.
                filteredOrders = await OrderUtilities.wait_for_filtered_orders(_order_service,
                                                                               r => r.Count(o => o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize) && !prevChildIds.Contains(o.Key) && o.Key != bidOrderResponse.value.OrderKey) >= 1,
                                                                               r => r.Where(o => o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize) && !prevChildIds.Contains(o.Key) && o.Key != bidOrderResponse.value.OrderKey));

                orders = filteredOrders.result ?? Enumerable.Empty<OrderRecordImmutable>();
                Assert.IsTrue(orders.Count() == 1, $"There are more/less orders than expected. {orders.Count()}");

                var childOrder = orders.First();

                // Example of a run: children of 10, 10 and 5 give totals of 10, 20 and 25, so the
                // loop makes three passes.
                long qty = childOrder.State.Quantity;
                Assert.IsTrue(qty >= 1 && qty <= 10, "Unexpected qty of child order.");
                // Must be added before the next pass, or the same working child would match again
                // and be counted twice.
                prevChildIds.Add(childOrder.Key);

                // The loop stops as soon as the total reaches or passes 25. An overshoot such as
                // 10+10+10 leaves the loop with 30, and the assertion after it then fails.
                totalQty += qty;
                // Thread.Sleep blocks the test thread for one algo interval so that the next child
                // has time to appear.
                Thread.Sleep(5000);
            }

            // The children must add up to exactly the parent quantity.
            Assert.IsTrue(totalQty == 25, $"Total qty of child orders is {totalQty} expected: 25");

            // A 35-lot sell at bidPrice, equal to the 10-lot resting bid plus the 25 lots of
            // children at that price.
            var offsetOrderGiveAwayResponse = await OrderUtilities.send_order(_order_service, askOrderDef, bidPrice, 35);
            // Only the send is checked here. The fill is awaited next.
            Assert.IsTrue(offsetOrderGiveAwayResponse.success, "Failed to send order to cross rtwap.");

            // wait for the ask order to be filled.
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == offsetOrderGiveAwayResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Completed && TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize)) == 1, r => r.Where(o => o.Key == offsetOrderGiveAwayResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "Ask order should have been 'completed'");
            // Pauses 2000 ms after the sell completes before the parent's status is checked.
            Thread.Sleep(2000);

            // check that the RTWAP order was completed.
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == rtwapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Completed) == 1, r => r.Where(o => o.Key == rtwapOrderResponse.value.OrderKey && o.State.Status == OrderStatus.Completed))).result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "RTWAP order should have been 'completed.'");

            // Cancels every collected record, including ones already completed, and the test
            // requires the call to report success.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Failed to cancel test orders.");
        }

        /// <summary>
        /// During these tests market data is not used.
        /// </summary>
        [Test(Timeout = 120)]
        public async Task test_rtwap_offset_buy()
        {
            // Offset variant: the resting ask is 25 lots, and the children are configured with
            // rand_min 6 and a tick_offset of -1. Children are detected as Completed at askPrice
            // rather than Working at bidPrice. No crossing order is sent, and the parent is
            // expected to complete from the children alone.
            OrderDefinition bidOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            OrderDefinition askOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            var bidOrderResponse = await OrderUtilities.send_order(_order_service, bidOrderDef, bidPrice, 10);
            // The ask size of 25 equals the parent quantity, so this single resting order can take
            // every child.
            var askOrderResponse = await OrderUtilities.send_order(_order_service, askOrderDef, askPrice, 25);

            Assert.IsTrue(bidOrderResponse.success && askOrderResponse.success, "failed to send order request.");

            var filteredOrders = await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == askOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, askPrice, tickSize)) == 1, r => r.Where(o => o.Key == askOrderResponse.value.OrderKey));
            var orders = filteredOrders.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(orders.Count() == 1, "Ask order should have been 'working'");
            var askNewOrder = orders.First();
            test_orders.Add(askNewOrder);

            filteredOrders = await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == bidOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize)) == 1, r => r.Where(o => o.Key == bidOrderResponse.value.OrderKey));
            orders = filteredOrders.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(orders.Count() == 1, "Bid order should have been 'working'");
            var bidNewOrder = orders.First();
            test_orders.Add(bidNewOrder);

            rtwapOrderDef["interval_in_seconds"] = 5; // ~T/N

            // fixed size for each child.
            rtwapOrderDef["order_size_override"] = 10; // ~(S/T) * N

            // use stock specific but not a lot of variance
            rtwapOrderDef["child"]["use_mbo"] = false;
            // The lower bound of 6 asserted for children inside the loop below matches this
            // rand_min value.
            rtwapOrderDef["child"]["rand_min"] = 6; // time variety -/+ 10% must be greater than this. 5.5

            // place all child orders at bid - 1 (opposite of parent)
            rtwapOrderDef["child"]["child"]["tick_offset"] = -1;

            var rtwapOrder = OrderDefinitionUtilities.create_base_order(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            rtwapOrder.Algo = this.rtwapOrderDef.ToString();
            // Same parent as the simple buy: 25 lots at 19.5.
            var rtwapOrderResponse = await OrderUtilities.send_order(_order_service, rtwapOrder, bidPrice - 0.5, 25);
            Assert.IsTrue(rtwapOrderResponse.success, "Failed to send rtwap order request.");

            // Parent must be Working before the child loop starts. Only the key and status are
            // checked.
            filteredOrders = await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == rtwapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1, r => r.Where(o => o.Key == rtwapOrderResponse.value.OrderKey));
            orders = filteredOrders.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(orders.Count() == 1, "RTWAP order should have been 'working'");
            var newOrder = orders.First();
            test_orders.Add(newOrder);


            // Keys of completed children already counted. Excluding them keeps each pass from
            // re-counting an earlier fill.
            List<uint> prevChildIds = new List<uint>();
            long totalQty = 0;

            // confirms that child orders are sent.
            while (totalQty <= 24)
            {
                // This search differs from the simple buy: it looks for children in Completed
                // status at askPrice and excludes the resting ask's key. As before, the wait
                // accepts one or more matches while the assertion demands exactly one new match
                // per pass.
                filteredOrders = await OrderUtilities.wait_for_filtered_orders(_order_service,
                                                                               r => r.Count(o => o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible && o.State.Status == OrderStatus.Completed && TestUtils.test_price_equality(o.State.Price, askPrice, tickSize) && !prevChildIds.Contains(o.Key) && o.Key != askOrderResponse.value.OrderKey) >= 1,
                                                                               r => r.Where(o => o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible && o.State.Status == OrderStatus.Completed && TestUtils.test_price_equality(o.State.Price, askPrice, tickSize) && !prevChildIds.Contains(o.Key) && o.Key != askOrderResponse.value.OrderKey));

                orders = filteredOrders.result ?? Enumerable.Empty<OrderRecordImmutable>();
                Assert.IsTrue(orders.Count() == 1, $"There are more/less orders than expected. {orders.Count()}");

                var childOrder = orders.First();

                // Read from the completed child's state and added to the running total.
                long qty = childOrder.State.Quantity;
                prevChildIds.Add(childOrder.Key);
                // The loop condition totalQty <= 24 is the same as < 25 for integer totals.
                totalQty += qty;

                // the last child may not follow this rule.
                if (totalQty < 25)
                    Assert.IsTrue(qty >= 6 && qty <= 10, "Unexpected qty of child order.");

                // Waits one 5-second algo interval before looking for the next completed child.
                Thread.Sleep(5000);
            }
            // The children must add up to exactly the parent's 25 lots.
            Assert.IsTrue(totalQty == 25, $"Total qty differs from expected, actual {totalQty} expected: 25.");

            // check that the RTWAP order was completed.
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == rtwapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Completed) == 1, r => r.Where(o => o.Key == rtwapOrderResponse.value.OrderKey && o.State.Status == OrderStatus.Completed))).result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "RTWAP order should have been 'completed.'");

            // Cleanup cancels every collected order, and the call must report success.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Failed to cancel test orders.");
        }

        /// <summary>
        /// Sends a 25-lot buy parent and follows its children until they add up to at least 10. It
        /// then cancels only the parent, and expects the parent and every child seen so far to
        /// reach Canceled.
        /// </summary>
        [Test(Timeout = 120)]
        public async Task test_rtwap_cancel_parent_buy()
        {
            OrderDefinition bidOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            OrderDefinition askOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            // Same 10-lot resting bid and ask as the simple buy.
            var bidOrderResponse = await OrderUtilities.send_order(_order_service, bidOrderDef, bidPrice, 10);
            var askOrderResponse = await OrderUtilities.send_order(_order_service, askOrderDef, askPrice, 10);

            Assert.IsTrue(bidOrderResponse.success && askOrderResponse.success, "failed to send order request.");

            var filteredOrders = await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == askOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, askPrice, tickSize)) == 1, r => r.Where(o => o.Key == askOrderResponse.value.OrderKey));
            var orders = filteredOrders.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(orders.Count() == 1, "Ask order should have been 'working'");
            var askNewOrder = orders.First();
            test_orders.Add(askNewOrder);

            filteredOrders = await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == bidOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize)) == 1, r => r.Where(o => o.Key == bidOrderResponse.value.OrderKey));
            orders = filteredOrders.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(orders.Count() == 1, "Bid order should have been 'working'");
            var bidNewOrder = orders.First();
            test_orders.Add(bidNewOrder);

            rtwapOrderDef["interval_in_seconds"] = 5;
            rtwapOrderDef["order_size_override"] = 10;
            rtwapOrderDef["child"]["use_mbo"] = false;

            var rtwapOrder = OrderDefinitionUtilities.create_base_order(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            rtwapOrder.Algo = this.rtwapOrderDef.ToString();
            // Parent for 25 lots at 19.5. Only part of it is watched before the cancel.
            var rtwapOrderResponse = await OrderUtilities.send_order(_order_service, rtwapOrder, bidPrice - 0.5, 25);
            Assert.IsTrue(rtwapOrderResponse.success, "Failed to send rtwap order request.");

            filteredOrders = await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == rtwapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1, r => r.Where(o => o.Key == rtwapOrderResponse.value.OrderKey));
            orders = filteredOrders.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(orders.Count() == 1, "RTWAP order should have been 'working'");
            // Kept so that the parent alone can be passed to cancel_orders after the loop.
            var rtwapOrderImmutable = orders.First();
            test_orders.Add(rtwapOrderImmutable);

            // Keys of the children seen so far. The foreach after the cancel checks each of them.
            List<uint> prevChildIds = new List<uint>();
            long totalQty = 0;

            // monitor child orders until their qty adds up to 10.
            while (totalQty < 10)
            {
                // Same child search as the simple buy: non-Visible, Working at bidPrice, new, and
                // not the resting bid.
                filteredOrders = await OrderUtilities.wait_for_filtered_orders(_order_service,
                                                                               r => r.Count(o => o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize) && !prevChildIds.Contains(o.Key) && o.Key != bidOrderResponse.value.OrderKey) >= 1,
                                                                               r => r.Where(o => o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize) && !prevChildIds.Contains(o.Key) && o.Key != bidOrderResponse.value.OrderKey));

                orders = filteredOrders.result ?? Enumerable.Empty<OrderRecordImmutable>();
                // Exactly one new child is required on each pass.
                Assert.IsTrue(orders.Count() == 1, $"There are more/less orders than expected. {orders.Count()}");

                var childOrder = orders.First();

                long qty = childOrder.State.Quantity;
                // Each child must be between 1 and 10 lots, in line with order_size_override 10.
                Assert.IsTrue(qty >= 1 && qty <= 10, "Unexpected qty of child order.");
                prevChildIds.Add(childOrder.Key);

                // The total can exceed 10; for example, 6 + 6 gives 12 and ends the loop after two
                // passes.
                totalQty += qty;

                // wait for next child order to appear.
                if (totalQty < 10) Thread.Sleep(5000);
            }

            // cancel the RTWAP (id returned).
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, new List<OrderRecordImmutable> { rtwapOrderImmutable }), "");

            // ensure the parent is cancelled
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == rtwapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Canceled) == 1, r => r.Where(o => o.Key == rtwapOrderResponse.value.OrderKey && o.State.Status == OrderStatus.Canceled))).result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "RTWAP order should have been 'Canceled.'");

            // ensure that all child order were cancelled.
            foreach (uint orderKey in prevChildIds)
            {
                // Each child is awaited separately and must be Canceled at bidPrice. The wait
                // accepts one or more matches, but the selected records must number exactly one.
                Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == orderKey && o.HasState && o.State.Status == OrderStatus.Canceled && TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize)) >= 1, r => r.Where(o => o.Key == orderKey && o.HasState && o.State.Status == OrderStatus.Canceled && TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize)))).result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, $"Childs should be canceled. Order key: {orderKey}");
            }

            // The parent is canceled by now but is still in test_orders, so cleanup asks to cancel
            // it again along with the resting orders.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Failed to cancel test orders.");
        }

        /// <summary>
        /// Cancels the first child directly, then checks that the child is Canceled while the
        /// parent is still Working. After that it cancels the parent and expects the parent and
        /// every child seen to be Canceled.
        /// </summary>
        [Test(Timeout = 120)]
        public async Task test_twap_cancel_child_during_execution()
        {
            OrderDefinition bidOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            OrderDefinition askOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            // Same resting orders as the other buy tests: 10 lots each at bidPrice and askPrice.
            var bidOrderResponse = await OrderUtilities.send_order(_order_service, bidOrderDef, bidPrice, 10);
            var askOrderResponse = await OrderUtilities.send_order(_order_service, askOrderDef, askPrice, 10);

            Assert.IsTrue(bidOrderResponse.success && askOrderResponse.success, "failed to send order request.");

            var filteredOrders = await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == askOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, askPrice, tickSize)) == 1, r => r.Where(o => o.Key == askOrderResponse.value.OrderKey));
            var orders = filteredOrders.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(orders.Count() == 1, "Ask order should have been 'working'");
            var askNewOrder = orders.First();
            test_orders.Add(askNewOrder);

            filteredOrders = await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == bidOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize)) == 1, r => r.Where(o => o.Key == bidOrderResponse.value.OrderKey));
            orders = filteredOrders.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(orders.Count() == 1, "Bid order should have been 'working'");
            var bidNewOrder = orders.First();
            test_orders.Add(bidNewOrder);

            rtwapOrderDef["interval_in_seconds"] = 5;
            rtwapOrderDef["order_size_override"] = 10;
            rtwapOrderDef["child"]["use_mbo"] = false;

            var rtwapOrder = OrderDefinitionUtilities.create_base_order(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            rtwapOrder.Algo = this.rtwapOrderDef.ToString();
            // Parent for 25 lots at 19.5, with the same overrides as the simple buy.
            var rtwapOrderResponse = await OrderUtilities.send_order(_order_service, rtwapOrder, bidPrice - 0.5, 25);
            Assert.IsTrue(rtwapOrderResponse.success, "Failed to send rtwap order request.");

            filteredOrders = await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == rtwapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1, r => r.Where(o => o.Key == rtwapOrderResponse.value.OrderKey));
            // Kept as the whole sequence, which the assertion below requires to hold one record,
            // so it can later be passed as-is to cancel the parent.
            var rtwapOrderImmutables = filteredOrders.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(rtwapOrderImmutables.Count() == 1, "RTWAP order should have been 'working'");
            var rtwapOrderImmutable = rtwapOrderImmutables.First();
            test_orders.Add(rtwapOrderImmutable);

            // Keys in the order their children appeared. Index 0 is the first child, which is the
            // one cancelled on its own.
            List<uint> prevChildIds = new List<uint>();
            long totalQty = 0;

            // monitor child orders until their qty adds up to 10.
            while (totalQty < 10)
            {
                // Same child search as the other buy tests: non-Visible, Working at bidPrice, not
                // seen before, and not the resting bid.
                filteredOrders = await OrderUtilities.wait_for_filtered_orders(_order_service,
                                                                               r => r.Count(o => o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize) && !prevChildIds.Contains(o.Key) && o.Key != bidOrderResponse.value.OrderKey) >= 1,
                                                                               r => r.Where(o => o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize) && !prevChildIds.Contains(o.Key) && o.Key != bidOrderResponse.value.OrderKey));

                orders = filteredOrders.result ?? Enumerable.Empty<OrderRecordImmutable>();
                // Exactly one new child must match on each pass.
                Assert.IsTrue(orders.Count() == 1, $"There are more/less orders than expected. {orders.Count()}");

                var childOrder = orders.First();

                long qty = childOrder.State.Quantity;
                Assert.IsTrue(qty >= 1 && qty <= 10, "Unexpected qty of child order.");
                prevChildIds.Add(childOrder.Key);

                // The loop stops once the running total reaches 10; a single 10-lot child ends it
                // after one pass.
                totalQty += qty;

                // wait for next child order to appear.
                if (totalQty < 10) Thread.Sleep(5000);
            }

            // An empty list plus one key asks cancel_orders to cancel only the first child.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, new List<OrderRecordImmutable>(), prevChildIds[0]), "");
            // The child must reach Canceled before the parent's state is checked.
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == prevChildIds[0] && o.HasState && o.State.Status == OrderStatus.Canceled) == 1, r => r.Where(o => o.Key == prevChildIds[0] && o.State.Status == OrderStatus.Canceled))).result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "RTWAP child order should have been 'cancelled.'");

            // After losing a child, the parent must still be Working, which shows that cancelling
            // one child does not end the parent.
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == rtwapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1, r => r.Where(o => o.Key == rtwapOrderResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "RTWAP order should have been 'working'");

            // cancel the RTWAP (id returned).
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, rtwapOrderImmutables), "");

            // ensure the parent is cancelled
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == rtwapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Canceled) == 1, r => r.Where(o => o.Key == rtwapOrderResponse.value.OrderKey && o.State.Status == OrderStatus.Canceled))).result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "RTWAP order should have been 'cancelled.'");

            // ensure that all child order were cancelled.
            foreach (uint orderKey in prevChildIds)
            {
                // Each child, including the one cancelled first, must be Canceled with exactly one
                // matching record.
                Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == orderKey && o.HasState && o.State.Status == OrderStatus.Canceled) == 1, r => r.Where(o => o.Key == orderKey && o.State.Status == OrderStatus.Canceled))).result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "RTWAP child order should have been 'cancelled.'");
            }

            // Cleanup cancels the collected resting orders and the parent, and the call must
            // report success.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Failed to cancel test orders.");
        }

        /// <summary>
        /// Mostly exactly the same as 'test_rtwap_simple_buy'. Just different prices.
        /// </summary>
        [Test(Timeout = 120)]
        public async Task test_rtwap_simple_sell()
        {
            // Sell-side mirror of the simple buy: the parent is a sell, its children rest at
            // askPrice, and a 35-lot buy at askPrice crosses them.
            OrderDefinition bidOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            OrderDefinition askOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            var bidOrderResponse = await OrderUtilities.send_order(_order_service, bidOrderDef, bidPrice, 10);
            // The resting ask shares askPrice with the children, which is why the child search
            // below excludes its key.
            var askOrderResponse = await OrderUtilities.send_order(_order_service, askOrderDef, askPrice, 10);

            Assert.IsTrue(bidOrderResponse.success && askOrderResponse.success, "failed to send order request.");

            var filteredOrders = await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == askOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, askPrice, tickSize)) == 1, r => r.Where(o => o.Key == askOrderResponse.value.OrderKey));
            var orders = filteredOrders.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(orders.Count() == 1, "Ask order should have been 'working'");
            var askNewOrder = orders.First();
            test_orders.Add(askNewOrder);

            filteredOrders = await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == bidOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize)) == 1, r => r.Where(o => o.Key == bidOrderResponse.value.OrderKey));
            orders = filteredOrders.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(orders.Count() == 1, "Bid order should have been 'working'");
            var bidNewOrder = orders.First();
            test_orders.Add(bidNewOrder);

            rtwapOrderDef["interval_in_seconds"] = 5;
            rtwapOrderDef["order_size_override"] = 10;
            rtwapOrderDef["child"]["use_mbo"] = false;

            // Side.Sell makes this the sell mirror of the simple buy.
            var rtwapOrder = OrderDefinitionUtilities.create_base_order(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            rtwapOrder.Algo = this.rtwapOrderDef.ToString();
            // Parent limit is askPrice + 0.5. With a 0.01 tick that would be 20.51, for 25 lots.
            var rtwapOrderResponse = await OrderUtilities.send_order(_order_service, rtwapOrder, askPrice + 0.5, 25);
            Assert.IsTrue(rtwapOrderResponse.success, "Failed to send rtwap order request.");

            filteredOrders = await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == rtwapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1, r => r.Where(o => o.Key == rtwapOrderResponse.value.OrderKey));
            orders = filteredOrders.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(orders.Count() == 1, "RTWAP order should have been 'working'");
            var newOrder = orders.First();
            test_orders.Add(newOrder);

            // Keys of sell children already counted, so the search never counts one twice.
            List<uint> prevChildIds = new List<uint>();
            long totalQty = 0;

            // confirms that child orders are sent.
            while (totalQty < 25)
            {
                // Children are Working at askPrice, non-Visible, new, and not the resting ask.
                // Exactly one new match is required per pass.
                filteredOrders = await OrderUtilities.wait_for_filtered_orders(_order_service,
                                                                               r => r.Count(o => o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, askPrice, tickSize) && !prevChildIds.Contains(o.Key) && o.Key != askOrderResponse.value.OrderKey) >= 1,
                                                                               r => r.Where(o => o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, askPrice, tickSize) && !prevChildIds.Contains(o.Key) && o.Key != askOrderResponse.value.OrderKey));

                orders = filteredOrders.result ?? Enumerable.Empty<OrderRecordImmutable>();
                Assert.IsTrue(orders.Count() == 1, $"There are more/less orders than expected. {orders.Count()}");

                var childOrder = orders.First();

                long qty = childOrder.State.Quantity;
                // Each sell child must be 1 to 10 lots, in line with the size override.
                Assert.IsTrue(qty >= 1 && qty <= 10, "Unexpected qty of child order.");
                prevChildIds.Add(childOrder.Key);

                totalQty += qty;
                // Blocks for one 5-second interval before looking for the next child.
                Thread.Sleep(5000);
            }

            // The sell children must add up to exactly 25.
            Assert.IsTrue(totalQty == 25, $"Total qty of child orders is {totalQty} expected: 25");

            // A 35-lot buy at askPrice, sent through the buy template. It equals the 10-lot
            // resting ask plus 25 lots of children.
            var offsetOrderGiveAwayResponse = await OrderUtilities.send_order(_order_service, bidOrderDef, askPrice, 35);
            Assert.IsTrue(offsetOrderGiveAwayResponse.success, "Failed to send order to cross rtwap.");

            // wait for the bid order to be filled.
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == offsetOrderGiveAwayResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Completed && TestUtils.test_price_equality(o.State.Price, askPrice, tickSize)) == 1, r => r.Where(o => o.Key == offsetOrderGiveAwayResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "Ask order should have been 'completed'");
            // Pauses 2000 ms after the crossing buy completes before the parent is checked.
            Thread.Sleep(2000);

            // check that the RTWAP order was completed.
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service, r => r.Count(o => o.Key == rtwapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Completed) == 1, r => r.Where(o => o.Key == rtwapOrderResponse.value.OrderKey && o.State.Status == OrderStatus.Completed))).result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "RTWAP order should have been 'completed.'");

            // Cleanup cancels every collected record, and the call must report success.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Failed to cancel test orders.");
        }
    }
}
