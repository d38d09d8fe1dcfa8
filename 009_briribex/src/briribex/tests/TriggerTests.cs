/*
 * Drives the Trigger algorithm end to end against a live order service and checks the child orders
 * it spawns. Each test first rests a plain limit order, then sends a Trigger parent built by
 * create_trigger_order_definition, then moves the plain order to the trigger's price and waits for
 * a child at an expected price. Every step polls wait_for_filtered_orders until the expected state
 * holds before the next step runs, so the steps must stay in this order. The prices all derive
 * from bidPrice and tickSize, which the constructor sets once. Each test collects its orders in
 * test_orders so one cancel at the end clears them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.orderman;
using briribex.test;
using briribex.tests.utils;
using Newtonsoft.Json.Linq;

namespace briribex.tests
{
    /// <summary>
    /// Runs as a system test using the NoSimMD configuration, so the tests depend on the order and
    /// market-data services the base class connects to.
    /// </summary>
    [briribex.test.TestGroup(TestType = briribex.test.TestType.System,
        ConfigPath = "data_files/test_conf/NoSimMD.conf")]
    public class TriggerTests : NormalSystemTestBase
    {
        /// <summary>
        /// Fixed reference price of 20.0; every other price in the tests is this value shifted by
        /// whole multiples of tickSize.
        /// </summary>
        private double bidPrice;
        /// <summary>
        /// Tick size the contract spec gives at bidPrice. Price checks pass it to
        /// test_price_equality as the comparison tolerance.
        /// </summary>
        private double tickSize;
        /// <summary>
        /// One tick above bidPrice, so a resting ask here sits directly above the reference bid.
        /// </summary>
        private double askPrice;

        public TriggerTests(Dictionary<string, string> param) : base(param)
        {
            bidPrice = 20.0;
            // The tick size is looked up at bidPrice rather than being fixed, so all the offsets
            // below scale with the security's contract spec.
            tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
            askPrice = bidPrice + tickSize;
            Console.WriteLine("Setup done.");
        }

        /// <summary>
        /// Builds a Trigger order definition whose algo travels as a JSON string. condition, action
        /// and exit are plain objects turned into JSON objects, and child is the nested algo run
        /// once the trigger fires.
        /// </summary>
        static OrderDefinition create_trigger_order_definition(uint security_id,
            Side side,
            (string foo, uint account) account,
            (string foo, uint user) user,
            object trigger_condition,
            object trigger_action,
            object trigger_exit_condition,
            JObject child = null)
        {
            OrderDefinition order = OrderDefinitionUtilities.create_base_order(security_id, side, account, user);
            JObject algo = OrderDefinitionUtilities.create_algo("Trigger");
            algo["trigger_condition"] = JObject.FromObject(trigger_condition);
            algo["trigger_action"] = JObject.FromObject(trigger_action);
            // A null exit condition is stored as an explicit null entry rather than being left out
            // of the JSON.
            algo["exit_condition"] = trigger_exit_condition == null ? null : JObject.FromObject(trigger_exit_condition);
            // With no child supplied, the trigger wraps a plain Limit algo. The iceberg test
            // passes its own nested algo here instead.
            algo["child"] = child ?? OrderDefinitionUtilities.create_algo("Limit");
            // The whole algo tree is serialized once, after every field is set, so later edits to
            // the JObject would not reach the order.
            order.Algo = algo.ToString();
            return order;
        }

        /// <summary>
        /// Buy-side trigger with an absolute child price and no exit condition. The child is
        /// canceled by hand, and cancelling it is expected to cancel the parent trigger too.
        /// </summary>
        [briribex.test.Test(Timeout = 25)]
        public async Task test_trigger_buy_limit()
        {
            // With an assumed tick of 0.25, conditionPrice is 19.5 and triggerPrice is 20.5.
            var conditionPrice = bidPrice - 2 * tickSize;
            var triggerPrice = bidPrice + 2 * tickSize;
            uint triggerQuantity = 2;

            List<OrderRecordImmutable> test_orders = new List<OrderRecordImmutable>();

            var buyDef = OrderDefinitionUtilities.create_limit_order_def(
                securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);

            // Rests a buy at bidPrice. This is the order later moved up to triggerPrice to set off
            // the trigger.
            var orderResponse = await OrderUtilities.send_order(_order_service, buyDef, bidPrice);

            // Wait until working
            var bidOrder = (await OrderUtilities.wait_for_filtered_orders(_order_service, rows =>
                rows.Count(o => o.Key == orderResponse.value.OrderKey &&
                        o.HasState &&
                        o.State.Status == OrderStatus.Working) ==
                1, rows => rows.Where(o => o.Key == orderResponse.value.OrderKey)))
            .result ?? Enumerable.Empty<OrderRecordImmutable>();

            // If the wait yields a null result, the empty fallback makes this count 0, so the
            // assertion fails with its message instead of throwing on null.
            Assert.IsTrue(bidOrder.Count() == 1, $"New bid order should have been working at {bidPrice}");
            test_orders.Add(bidOrder.First());

            // Condition type BID with action value conditionPrice; the test later expects the
            // child to work at exactly this absolute price.
            var triggerOrderDef = create_trigger_order_definition(securityImmutable.Value.Id,
                Side.Buy,
                _test_account,
                _test_user,
                new {
                    type = "BID"
                },
                new
                {
                    value = conditionPrice
                },
                null
            );

            // Sends the trigger at triggerPrice for quantity 2. While the bid is still at
            // bidPrice, the test expects it only to be Working, with no child yet.
            var triggerOrderResponse = await OrderUtilities.send_order(_order_service, triggerOrderDef, triggerPrice, triggerQuantity);

            var triggerOrder =  (await OrderUtilities.wait_for_filtered_orders(_order_service, rows =>
                rows.Count(o => o.Key == triggerOrderResponse.value.OrderKey &&
                        o.HasState &&
                        o.State.Status == OrderStatus.Working) ==
                1, rows => rows.Where(o => o.Key == triggerOrderResponse.value.OrderKey)))
            .result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(triggerOrder.Count() == 1, "The trigger order should have 'working'");
            test_orders.Add(triggerOrder.First());

            double newPrice = triggerPrice;

            // Moves the resting bid up to triggerPrice. This is the market change the test expects
            // to fire the trigger.
            orderResponse = await OrderUtilities.modify_order(_order_service, bidOrder.First(), newPrice);

            // Confirms the modify landed before the test looks for children. Prices are compared
            // within a tick tolerance rather than exactly.
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service, rows =>
                rows.Count(o => o.Key == orderResponse.value.OrderKey
                    && o.HasState
                    && o.State.Status == OrderStatus.Working
                    && TestUtils.test_price_equality(o.State.Price, newPrice, tickSize)) ==
                1, rows => rows.Where(o => o.Key == orderResponse.value.OrderKey)))
            .result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1,
                $"Modify of bid order to price = {newPrice} failed.");

            // The predicate needs exactly one working child at conditionPrice. The projection
            // returns every child of the trigger, so the count check below also fails if extra
            // children exist.
            var childOrder =  (await OrderUtilities.wait_for_filtered_orders(_order_service, rows =>
                rows.Count(o => o.ParentKey == triggerOrder.First().Key &&
                        o.HasState &&
                        o.State.Status == OrderStatus.Working &&
                        TestUtils.test_price_equality(o.State.Price, conditionPrice, tickSize)) ==
                1, rows => rows.Where(o => o.ParentKey == triggerOrder.First().Key)))
            .result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(childOrder.Count() == 1,
                $"The limit child order should have been 'working' at {conditionPrice}");

            test_orders.Add(childOrder.First());

            // Cancels only the child, leaving the parent alone; the next wait expects the parent
            // to go Canceled as a result.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service,
                (new List<OrderRecordImmutable>{childOrder.First()})),
                    "Unable to cancel child order");

            // Reuses the trigger's order key and waits for its status to become Canceled.
            triggerOrder =  (await OrderUtilities.wait_for_filtered_orders(_order_service, rows =>
                rows.Count(o => o.Key == triggerOrderResponse.value.OrderKey &&
                        o.HasState &&
                        o.State.Status == OrderStatus.Canceled) ==
                1, rows => rows.Where(o => o.Key == triggerOrderResponse.value.OrderKey)))
            .result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(triggerOrder.Count() == 1, "The trigger order should have 'Canceled'");

            // Final cleanup over every order gathered, including ones already canceled; the
            // assertion needs cancel_orders to report success for the whole list.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }

        [briribex.test.Test(Timeout = 25)]
        public async Task test_trigger_buy_limit_with_timeout()
        {
            // Requires the market-data service to find a future for symbol with no market, and
            // stops the test if none is found.
            var security = await MarketDataUtilities.getSecurityWithNoMarket(_md_service, symbol, SecurityType.Future);

            Assert.IsTrue(security.HasValue, "Could not find security " + symbol + " with no market.");

            var triggerPrice = bidPrice + 2 * tickSize;
            uint triggerQuantity = 2;

            List<OrderRecordImmutable> test_orders = new List<OrderRecordImmutable>();

            var buyDef = OrderDefinitionUtilities.create_limit_order_def(
                securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);

            var orderResponse = await OrderUtilities.send_order(_order_service, buyDef, bidPrice);

            // Wait until working
            var bidOrder = (await OrderUtilities.wait_for_filtered_orders(_order_service, rows =>
                rows.Count(o => o.Key == orderResponse.value.OrderKey &&
                        o.HasState &&
                        o.State.Status == OrderStatus.Working) ==
                1, rows => rows.Where(o => o.Key == orderResponse.value.OrderKey)))
            .result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(bidOrder.Count() == 1, $"New bid order should have been working at {bidPrice}");
            test_orders.Add(bidOrder.First());

            var conditionType = new {
                    type = "BID"
                };

            // The child price comes from an offset of -3 ticks from the BID rather than a fixed
            // value. With the bid moved to triggerPrice, the child is expected at triggerPrice
            // minus 3 ticks.
            var conditionAction = new {
                offset = new {
                    type = "BID",
                    ticks = -3
                }
            };

            // Exit condition with enabled, a ticks value of 20 and remove set. The later waits
            // expect it to end the trigger as Completed and cancel its child.
            var exitCondition = new {
                enabled = true,
                ticks = 20,
                remove = true
            };

            var triggerOrderDef = create_trigger_order_definition(securityImmutable.Value.Id,
                Side.Buy,
                _test_account,
                _test_user,
                conditionType,
                conditionAction,
                exitCondition
            );

            // Marks the time just before the trigger is sent, so the delay below can be measured
            // from that moment.
            var now = DateTime.Now;

            orderResponse = await OrderUtilities.send_order(_order_service, triggerOrderDef, triggerPrice, triggerQuantity);

            var triggerOrder =  (await OrderUtilities.wait_for_filtered_orders(_order_service, rows =>
                rows.Count(o => o.Key == orderResponse.value.OrderKey &&
                        o.HasState &&
                        o.State.Status == OrderStatus.Working) ==
                1, rows => rows.Where(o => o.Key == orderResponse.value.OrderKey)))
            .result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(triggerOrder.Count() == 1, "Trigger order should have 'working'");
            test_orders.Add(triggerOrder.First());

            double newPrice = triggerPrice;

            // Lifts the bid to triggerPrice, which also sets the BID reference the child's offset
            // is measured from.
            orderResponse = await OrderUtilities.modify_order(_order_service, bidOrder.First(), newPrice);

            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service, rows =>
                rows.Count(o => o.Key == orderResponse.value.OrderKey &&
                        o.HasState &&
                        o.State.Status == OrderStatus.Working &&
                        TestUtils.test_price_equality(o.State.Price, newPrice, tickSize)) ==
                1, rows => rows.Where(o => o.Key == orderResponse.value.OrderKey)))
            .result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1,
                $"Modify of bid order to price = {newPrice} failed.");

            // With an assumed tick of 0.25, triggerPrice is 20.5 and the child is expected at
            // 19.75.
            var conditionPrice = triggerPrice - 3 * tickSize;
            var childOrder =  (await OrderUtilities.wait_for_filtered_orders(_order_service, rows =>
                rows.Count(o =>
                    (o.ParentKey == triggerOrder.First().Key &&
                        o.HasState &&
                        o.State.Status == OrderStatus.Working) &&
                        TestUtils.test_price_equality(o.State.Price, conditionPrice, tickSize)) ==
                1, rows => rows.Where(o => o.ParentKey == triggerOrder.First().Key)))
            .result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(childOrder.Count() == 1,
                $"The limit child order should have been 'working' at {conditionPrice}");

            test_orders.Add(childOrder.First());
            // Sleeps as long again as has passed since the trigger was sent, plus one second. For
            // example, 3 s elapsed gives a further 4 s wait, leaving time for the exit condition
            // to act.
            await Task.Delay((int)(DateTime.Now - now).TotalMilliseconds + 1000);

            // After the exit condition fires, the parent is expected to reach Completed, not
            // Canceled, despite the assertion text.
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service, rows =>
                rows.Count(o => o.Key == triggerOrder.First().Key &&
                        o.HasState &&
                        o.State.Status == OrderStatus.Completed) ==
                1, rows => rows.Where(o => o.Key == triggerOrder.First().Key)))
            .result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1,
                "The trigger order should have 'Canceled'");

            // The exit condition's remove flag is expected to cancel the working child, so exactly
            // one child must show Canceled.
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service, rows =>
                rows.Count(o => o.ParentKey == triggerOrder.First().Key &&
                        o.HasState &&
                        o.State.Status == OrderStatus.Canceled) ==
                1, rows => rows.Where(o => o.ParentKey == triggerOrder.First().Key)))
            .result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1,
                "The limit child order should have been 'Canceled'.");

            // Cleanup runs on every collected order even though the exit has already ended the
            // trigger and its child.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }

        [briribex.test.Test(Timeout = 25)]
        public async Task test_trigger_sell_iceberg_with_timeout()
        {
            // triggerPrice sits two ticks below the ask, which is one tick below bidPrice; with a
            // 0.25 tick that is 20.25 minus 0.5, so 19.75.
            var triggerPrice = askPrice - 2 * tickSize;

            List<OrderRecordImmutable> test_orders = new List<OrderRecordImmutable>();

            var buyDef = OrderDefinitionUtilities.create_limit_order_def(
                securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);

            // Rests a sell at askPrice; despite the variable's name the side is Sell. This order
            // is later lowered to triggerPrice.
            var orderResponse = await OrderUtilities.send_order(_order_service, buyDef, askPrice);

            // Wait until working
            var askOrder = (await OrderUtilities.wait_for_filtered_orders(_order_service, rows =>
                rows.Count(o => o.Key == orderResponse.value.OrderKey &&
                        o.HasState &&
                        o.State.Status == OrderStatus.Working) ==
                1, rows => rows.Where(o => o.Key == orderResponse.value.OrderKey)))
            .result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(askOrder.Count() == 1, $"New ask order should have been working at {askPrice}");
            test_orders.Add(askOrder.First());

             // Sell-side trigger conditioned on the ASK, with an iceberg child instead of a plain
             // limit.
             var conditionType = new {
                    type = "ASK"
                };

            // Offset of +3 ticks from the ASK. The test still expects the child three ticks below
            // triggerPrice, so the expected price is set by conditionPrice below, not by this
            // sign.
            var conditionAction = new
            {
                offset = new
                {
                    type = "ASK",
                    ticks = 3
                }
            };

            // Exit condition with a ticks value of 120 rather than 20. This test expects the
            // trigger to finish through a fill instead of the exit.
            var exitCondition = new
            {
                enabled = true,
                ticks = 120,
                remove = true
            };

            // Iceberg child showing quantity 1 of the trigger's 2, itself wrapping a Limit algo,
            // giving a three-level algo tree.
            var icebergAlgo = OrderDefinitionUtilities.create_algo("Iceberg");
            icebergAlgo["show_quantity"] = 1;
            icebergAlgo["child"] = OrderDefinitionUtilities.create_algo("Limit");

            var triggerOrderDef = create_trigger_order_definition(securityImmutable.Value.Id,
                Side.Sell,
                _test_account,
                _test_user,
                conditionType,
                conditionAction,
                exitCondition,
                icebergAlgo
            );

            // Sends the trigger for quantity 2 at triggerPrice.
            orderResponse = await OrderUtilities.send_order(_order_service, triggerOrderDef, triggerPrice, 2);

            var triggerOrder =  (await OrderUtilities.wait_for_filtered_orders(_order_service, rows =>
                rows.Count(o => o.Key == orderResponse.value.OrderKey &&
                        o.HasState &&
                        o.State.Status == OrderStatus.Working) ==
                1, rows => rows.Where(o => o.Key == orderResponse.value.OrderKey)))
            .result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(triggerOrder.Count() == 1, "Trigger order should have 'working'");
            test_orders.Add(triggerOrder.First());

            double newPrice = triggerPrice;

            // Lowers the resting ask to triggerPrice, the move the test expects to fire the sell
            // trigger.
            orderResponse = await OrderUtilities.modify_order(_order_service, askOrder.First(), newPrice);

            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service, rows =>
                rows.Count(o => o.Key == orderResponse.value.OrderKey &&
                        o.HasState &&
                        o.State.Status == OrderStatus.Working &&
                        TestUtils.test_price_equality(o.State.Price, newPrice, tickSize)) ==
                1, rows => rows.Where(o => o.Key == orderResponse.value.OrderKey)))
            .result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1,
                $"Modify of ask order to price = {newPrice} failed.");

            // With a 0.25 tick, conditionPrice is 19.75 minus 0.75, so 19.0.
            var conditionPrice = triggerPrice - 3 * tickSize;
            // The predicate accepts one or more matching children, but the assertion below still
            // needs exactly one child in total under the trigger.
            var childOrder = (await OrderUtilities.wait_for_filtered_orders(_order_service, rows =>
                rows.Count(o =>
                    (o.ParentKey == triggerOrder.First().Key &&
                        o.HasState &&
                        o.State.Status == OrderStatus.Working) &&
                        TestUtils.test_price_equality(o.State.Price, conditionPrice, tickSize)) >=
                1, rows => rows.Where(o => o.ParentKey == triggerOrder.First().Key)))
            .result ?? Enumerable.Empty<OrderRecordImmutable>();

            // Only the first child is kept for cleanup, which is enough since exactly one is
            // asserted.
            Assert.IsTrue(childOrder.Count() == 1,
                $"The iceberg child order should have been 'working' at {conditionPrice}");

            test_orders.Add(childOrder.First());

            // Send a bid at the conditionPrice
            var bidDef = OrderDefinitionUtilities.create_limit_order_def(
                securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);

            // Sends a buy of 2 at conditionPrice, the iceberg child's price, so it can trade
            // against the child; the next waits expect everything to complete.
            orderResponse = await OrderUtilities.send_order(_order_service, bidDef, conditionPrice, 2);

            // Wait until working
            var bidOrder = (await OrderUtilities.wait_for_filtered_orders(_order_service, rows =>
                rows.Count(o => o.Key == orderResponse.value.OrderKey &&
                        o.HasState &&
                        o.State.Status == OrderStatus.Working) ==
                1, rows => rows.Where(o => o.Key == orderResponse.value.OrderKey)))
            .result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(bidOrder.Count() == 1, $"New bid order should have been working at {conditionPrice}");
            test_orders.Add(bidOrder.First());

             // The full fill is expected to move the trigger parent to Completed.
             Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service, rows =>
                 rows.Count(o => o.Key == triggerOrder.First().Key &&
                         o.HasState &&
                         o.State.Status == OrderStatus.Completed) ==
                 1, rows => rows.Where(o => o.Key == triggerOrder.First().Key)))
             .result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1,
                 "The trigger order should have 'Completed'");


             // The predicate allows several completed children, but the assertion still needs
             // exactly one child row under the trigger.
             Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service, rows =>
                 rows.Count(o => o.ParentKey == triggerOrder.First().Key &&
                         o.HasState &&
                         o.State.Status == OrderStatus.Completed) >=
                 1, rows => rows.Where(o => o.ParentKey == triggerOrder.First().Key)))
             .result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1,
                 "The iceberg child order should have been 'Completed'.");

             // Cleanup cancel over every collected order, most of which are expected to be
             // completed by now.
             Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }
    }
}
