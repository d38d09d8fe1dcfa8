using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.api.orderman.algo;
using briribex.test;
using briribex.tests.utils;
using Newtonsoft.Json.Linq;

namespace briribex.tests
{
    /// <summary>
    /// The tests run against the NoSimMD configuration. Child reactions depend only on the resting
    /// ask placed here.
    /// </summary>
    [TestGroup(TestType= TestType.System, ConfigPath = "data_files/test_conf/NoSimMD.conf")]
    public class TickOrderTests : NormalSystemTestBase
    {
        private OrderDefinition _tickOrderDefinition;
        private readonly AlgoDefinitionService _algoDefinitionService;
        private readonly double askOrderPrice = 21.0;
        private JObject tickDefinition;
        private readonly double tickSize;

        public TickOrderTests(Dictionary<string, string> param) : base(param)
        {
            _algoDefinitionService = _context.locate<AlgoDefinitionService>();
            // tickDefinition is fetched once per test instance and then changed in place by
            // setup_orders. Each call overwrites opposite_size_raw and trade_toward_behavior
            // before serialising.
            tickDefinition = OrderDefinitionUtilities.getAlgoDefinition(_algoDefinitionService, "Tick");
            // The tick size is looked up at the ask price. Every price below is expressed in
            // multiples of it.
            tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, askOrderPrice);
        }

        /// <summary>
        /// Extract the opposite_size_raw for Tick order records.
        /// </summary>
        /// <param name="def"></param>
        /// <returns></returns>
        private static uint? extract_opposite_size_raw(OrderDefinitionImmutable def)
        {
            // Def.Algo holds the algo as a JSON string. It is parsed on every call from the row
            // filter below.
            var algoObject = JObject.Parse(def.Algo);
            // A null is returned when the algo has no opposite_size_raw. The caller compares with
            // ==, so such rows never match the expected threshold.
            if (algoObject["opposite_size_raw"] != null)
            {
                // The value is cast to uint. A non-numeric value throws rather than returning
                // null.
                return (uint)algoObject["opposite_size_raw"];
            }

            return null;
        }

        /// <summary>
        /// Common logic for setting up orders for tests.
        /// </summary>
        /// <param name="onToward"></param>
        /// <returns></returns>
        private async Task setup_orders(string onToward = "NO_CHANGE")
        {
            uint orderQuantity = 10;

            // Submit a non-crossing ask Limit order, perform setup checks
            var orderDefinition = OrderDefinitionUtilities.create_limit_order_def(
                securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);

            var askOrderResponse =
                await OrderUtilities.send_order(_order_service, orderDefinition, askOrderPrice, orderQuantity);
            // Fixed pause after sending the ask, before polling for it to be Working.
            Thread.Sleep(5000);
            // A null result is turned into an empty sequence, so the Count check below fails with
            // a message instead of throwing.
            var order =
                 (await OrderUtilities.wait_for_filtered_orders(_order_service,
                     rows => rows.Count(o => o.Key == askOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                     rows => rows.Where(o => o.Key == askOrderResponse.value.OrderKey))).result
                 ?? Enumerable.Empty<OrderRecordImmutable>();
            // Exactly one Working row for this key is required, not just at least one.
            Assert.IsTrue(order.Count() == 1, "Limit ask order should have been 'working'");
            // The ask is always stored at index 0. The tests read test_orders[0] as the ask and
            // test_orders[1] as the tick parent.
            test_orders.Add(order.First());

            // Submit Tick order; opposite_size_raw is the number of qty that hit the bid to be a sell
            // stop_price is 2 ticks away from the ask order, i.e. 21-(2*0.25)= 20.5
            var crossSizeRaw = (uint)5;
            // The child is expected to rest two ticks below the ask. With askOrderPrice at 21,
            // that is 21 - 2 * tickSize.
            var initialPrice = askOrderPrice - (2 * tickSize);
            // Despite the name, this goes into the quantity position of send_order, so the tick
            // order is for 1 unit.
            var bidOrderPrice = (uint)1;
            _tickOrderDefinition = OrderDefinitionUtilities.create_base_order(
                securityImmutable.Value.Id,
                Side.Buy, _test_account, _test_user);

            // The threshold is 5 against a resting ask of 10. The child keeps working while the
            // ask size is at 5 and trades once the ask drops to 4, which is the boundary the
            // size-change test walks across.
            tickDefinition["opposite_size_raw"] = crossSizeRaw;
            // Each test picks the toward behaviour here: NO_CHANGE, REPRICE, CANCEL or DETACH. The
            // default is NO_CHANGE.
            tickDefinition["trade_toward_behavior"] = onToward;
            _tickOrderDefinition.Algo = tickDefinition.ToString();
            // The tick order is sent on the bid side at initialPrice. The threshold and toward
            // behaviour travel inside the Algo JSON set just above.
            var tickOrderResponse = await OrderUtilities.send_order(_order_service, _tickOrderDefinition, initialPrice, bidOrderPrice);
            Assert.IsTrue(tickOrderResponse.success, $"Failed to send tick order: {tickOrderResponse.error_message}");

            // Submit Tick order, perform setup checks
            var tickOrder = (
                await OrderUtilities.wait_for_filtered_orders(_order_service,
                    rows => rows.Count(o => o.Key == tickOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                    rows => rows.Where(o => o.Key == tickOrderResponse.value.OrderKey))).result
                 ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(tickOrder.Count() == 1, "The tick order should have 'working'");
            // The tick parent is stored at index 1.
            test_orders.Add(tickOrder.First());

            // Wait for the tick child order to be active at 20.5
            var tickChildOrder =
                 (await OrderUtilities.wait_for_filtered_orders(_order_service,
                     rows => rows.Count(o => 
                         o.ParentKey == tickOrder.First().Key && 
                         o.HasState &&
                         o.State.Status == OrderStatus.Working &&
                         TestUtils.test_price_equality(o.State.Price, initialPrice, tickSize)
                         )== 1,
                     rows => rows.Where(o => o.ParentKey == tickOrder.First().Key))).result
                 ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(tickChildOrder.Count() == 1, $"The tick child order should have been 'working' at {initialPrice}");
            // The child is stored at index 2. The list is later passed whole to cancel_orders for
            // cleanup.
            test_orders.Add(tickChildOrder.First());
        }

        /// <summary>
        /// 1. Modify the resting ask order such that it reduces in order quantity.
        /// 2. Verify that the tick child order is working after the ask order was reduced.
        /// 3. Modify the ask order quantity to reduce the size further.
        /// 4. Wait for the child order to be filled.
        /// 5. Wait for the parent order to be filled.
        /// </summary>
        /// <returns></returns>
        [Test(Timeout=30)]
        public async Task test_tick_change_cross_order_count()
        {
            await setup_orders();
            var askOrderImmutable = test_orders[0];
            var tickOrder = test_orders[1];
            // 5 equals the threshold, so the child is expected to stay working rather than fill.
            // That is checked before the size drops below the threshold.
            var newAskOrderQuantity = (uint)5;

            // Change the ask order count
            var askModifyOrderResult = await OrderUtilities.modify_order(_order_service, askOrderImmutable, (long)newAskOrderQuantity);
            // The wait is on the key returned by the modify, and it requires the new quantity to
            // be visible, so later steps see the changed ask.
            var modifiedAskOrder = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == askModifyOrderResult.value.OrderKey && o.HasState && o.State.Quantity == newAskOrderQuantity) == 1,
                rows => rows.Where(o => o.Key == askModifyOrderResult.value.OrderKey))).result
                                    ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(modifiedAskOrder.Count() == 1, "Modification of ask to count=5 order failed.");

            // Verify that the tick child order adjusts accordingly
            var tickChildOrder =
                 (await OrderUtilities.wait_for_filtered_orders(_order_service,
                     rows => rows.Count(o => o.ParentKey == tickOrder.Key && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                     rows => rows.Where(o => o.ParentKey == tickOrder.Key))).result
                                    ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(tickChildOrder.Count() == 1, "The tick child order should have been 'working' after ask_order.count=5 setting");

            // bring the tick child order to zero
            newAskOrderQuantity = 4;
            // The second modify starts from the record returned after the first, not the original
            // one.
            askModifyOrderResult = await OrderUtilities.modify_order(_order_service, modifiedAskOrder.First(), (long)newAskOrderQuantity);
            modifiedAskOrder = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == askModifyOrderResult.value.OrderKey && o.HasState && o.State.Quantity == newAskOrderQuantity) == 1,
                rows => rows.Where(o => o.Key == askModifyOrderResult.value.OrderKey))).result
                                    ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(modifiedAskOrder.Count() == 1, "Modification of ask order to count=4 failed.");

            // Wait for the tick child order to finish (4 fills)
            var fillResult = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.ParentKey == tickOrder.Key && o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                rows => rows.Where(o => o.ParentKey == tickOrder.Key))).result
                             ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(fillResult.Count() == 1, "Fill failed.");

            // Verify that the tick order is filled:
            var bidOrderComplete = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == tickOrder.Key && o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                rows => rows.Where(o => o.Key == tickOrder.Key))).result
                                    ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(bidOrderComplete.Count() == 1, "The tick order should have 'Completed'");

            // Cancel any remaining open orders
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }

        /// <summary>
        /// 1. Modify the tick order cross_threshold to something larger
        /// 2. Verify that the child order begins to trade
        /// 3. Wait for the parent order to be filled.
        /// </summary>
        /// <returns></returns>
        [Test(Timeout = 30)]
        public async Task test_tick_modify_tick_treshold()
        {
            await setup_orders();
            var tickOrder = test_orders[1];
            // 15 is above the ask's full size of 10. Raising the threshold past the resting size
            // should make the child trade without touching the ask.
            var newTickOrderThreshold = (uint)15;

            // Update to cross_threshold and modify the order
            var jsonAlgoDefinition = JObject.Parse(_tickOrderDefinition.Algo);
            // The change is made on a copy parsed from the definition sent in setup_orders. Only
            // the threshold differs from what is working.
            jsonAlgoDefinition["opposite_size_raw"] = newTickOrderThreshold;
            var tick_modify_result = await OrderUtilities.modify_order(_order_service, tickOrder, jsonAlgoDefinition.ToString());

            // Wait for the order to be modified
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == tick_modify_result.value.OrderKey && o.Key == tickOrder.Key && o.HasState && extract_opposite_size_raw(o.Def) == newTickOrderThreshold) == 1,
                rows => rows.Where(o => o.Key == tick_modify_result.value.OrderKey))).result
                             ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "Modification of tick order to cross_threshold=15 failed.");

            // Wait for the tick child order to be filled
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service,
                     rows => rows.Count(o => o.ParentKey == tickOrder.Key && o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                     rows => rows.Where(o => o.ParentKey == tickOrder.Key))).result
                                    ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "Child order fill failed.");

            // Wait for completion
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == tickOrder.Key && o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                rows => rows.Where(o => o.Key == tickOrder.Key))).result
                                    ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "The tick order should have 'Completed'");

            // Cancel any remaining open orders
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }

        /// <summary>
        /// 1. Modify the resting ask order such that it has a new price which is less than or equal to the tick order's stop price (crossing order)
        /// 2. Verify that the ask order is modified and a crossing child order of the appropriate side and price is created.
        /// 3. When the crossing child order is filled then modify the crossing ask order further to quantity 2.
        /// 4. Verify that the ask order is modified and a crossing child order of the appropriate side and quantity-2 is created.
        /// 5. When crossing child order 2 is filled, check for the tick order to be filled as well.
        /// </summary>
        /// <returns></returns>
        [Test(Timeout = 30)]
        public async Task test_tick_no_change_on_toward()
        {

            await setup_orders();
            var askOrderImmutable = test_orders[0];
            var tickOrder = test_orders[1];
            // One tick below the ask price, 21 - tickSize, which is still one tick above the
            // child's bid at 21 - 2 * tickSize. The ask moves toward the tick order without
            // crossing the child.
            var newAskOrderPrice = askOrderImmutable.State.Price - tickSize;

            // Change the ask order price
            var askModifyOrderResult = await OrderUtilities.modify_order(_order_service, askOrderImmutable, newAskOrderPrice);
            // A tick-size tolerance is used here because newAskOrderPrice is derived by
            // subtraction.
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == askModifyOrderResult.value.OrderKey && o.HasState && TestUtils.test_price_equality(o.State.Price, newAskOrderPrice, tickSize)) == 1,
                rows => rows.Where(o => o.Key == askModifyOrderResult.value.OrderKey))).result
                                    ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "Modification of ask to count=5 order failed.");

            // Verify that the tick child order adjusts accordingly
            var tickChildOrder =
                 (await OrderUtilities.wait_for_filtered_orders(_order_service,
                     rows => rows.Count(o => o.ParentKey == tickOrder.Key && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                     rows => rows.Where(o => o.ParentKey == tickOrder.Key))).result
                 ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(tickChildOrder.Count() == 1, "The tick child order should have been 'working' after ask_order.count=5 setting");
            // The child found after the reprice is also added. test_orders may then hold the same
            // child twice for cleanup.
            test_orders.Add(tickChildOrder.First());

            // bring the tick child order to zero
            var newAskOrderQuantity = (uint)2;
            // This modify uses the ask record from before the reprice.
            askModifyOrderResult = await OrderUtilities.modify_order(_order_service, askOrderImmutable, (long)newAskOrderQuantity);
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == askModifyOrderResult.value.OrderKey && o.HasState && o.State.Quantity == newAskOrderQuantity) == 1,
                rows => rows.Where(o => o.Key == askModifyOrderResult.value.OrderKey))).result
                                    ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "Modification of ask order to count=4 failed.");

            // Wait for the tick child order to finish
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.ParentKey == tickOrder.Key && o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                rows => rows.Where(o => o.ParentKey == tickOrder.Key))).result
                                    ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "Fill failed.");

            // Verify that the tick order is filled:
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == tickOrder.Key && o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                rows => rows.Where(o => o.Key == tickOrder.Key))).result
                                    ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "The tick order should have 'Completed'");

            // Cancel any remaining open orders
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }

        /// <summary>
        /// 1. Modify the resting ask order such that it has a new price which is less than or equal to the tick order's stop price (crossing order)
        /// 2. Verify that the ask order is modified and a crossing child order of the appropriate side and price is created.
        /// 3. When the crossing child order is working then modify the crossing ask order further to quantity 4.
        /// 4. Verify that the ask order is modified and the crossing child order is filled.
        /// 5. Check for the tick order to be filled as well.
        /// </summary>
        /// <returns></returns>
        [Test(Timeout = 30)]
        public async Task test_tick_reprice_on_toward()
        {

            await setup_orders(onToward: "REPRICE");
            var askOrderImmutable = test_orders[0];
            var tickOrder = test_orders[1];
            // Same one-tick move toward the child as the no-change case. Here the REPRICE
            // behaviour decides how the child reacts.
            var newAskOrderPrice = askOrderImmutable.State.Price - tickSize;

            // Change the ask order price
            var askModifyOrderResult = await OrderUtilities.modify_order(_order_service, askOrderImmutable, newAskOrderPrice);
            // The result is kept because the quantity change below must start from the repriced
            // ask.
            var modifiedAskOrder = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == askModifyOrderResult.value.OrderKey && o.HasState && TestUtils.test_price_equality(o.State.Price, newAskOrderPrice, tickSize)) == 1,
                rows => rows.Where(o => o.Key == askModifyOrderResult.value.OrderKey))).result
                                    ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(modifiedAskOrder.Count() == 1, "Modification of ask to price=20.75 failed.");

            // Verify that the tick child order adjusts accordingly
            var tickChildOrder =
                 (await OrderUtilities.wait_for_filtered_orders(_order_service,
                     rows => rows.Count(o => o.ParentKey == tickOrder.Key && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                     rows => rows.Where(o => o.ParentKey == tickOrder.Key))).result
                 ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(tickChildOrder.Count() == 1, "The tick child order should have been 'working' after ask repricing setting");
            test_orders.Add(tickChildOrder.First());

            // bring the tick child order to zero
            var newAskOrderQuantity = (uint)4;
            // Unlike the no-change case, this uses the record returned after the reprice.
            askModifyOrderResult = await OrderUtilities.modify_order(_order_service, modifiedAskOrder.First(), (long)newAskOrderQuantity);
            modifiedAskOrder = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == askModifyOrderResult.value.OrderKey && o.HasState && o.State.Quantity == newAskOrderQuantity) == 1,
                rows => rows.Where(o => o.Key == askModifyOrderResult.value.OrderKey))).result
                                    ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(modifiedAskOrder.Count() == 1, "Modification of ask order to count=4 failed.");

            // Wait for the tick child order to finish (4 fills)
            var fillResult = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.ParentKey == tickOrder.Key && o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                rows => rows.Where(o => o.ParentKey == tickOrder.Key))).result
                             ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(fillResult.Count() == 1, "Fill failed.");

            // Verify that the tick order is filled:
            var bidOrderComplete = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == tickOrder.Key && o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                rows => rows.Where(o => o.Key == tickOrder.Key))).result
                                   ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(bidOrderComplete.Count() == 1, "The tick order should have 'Completed'");

            // Cancel any remaining open orders
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }

        /// <summary>
        /// 1. Modify the resting ask order such that it has a new price which is less than or equal to the tick order's stop price - CANCEL tick order (crossing order)
        /// 2. Verify that the ask order is modified and tick order is canceled.
        /// 3. Ensure that the tick child orders are canceled as well.
        /// 4. Cancel the resting order to clean-up
        /// </summary>
        /// <returns></returns>
        [Test(Timeout = 30)]
        public async Task test_tick_cancel_on_toward()
        {

            await setup_orders(onToward: "CANCEL");
            var askOrderImmutable = test_orders[0];
            var tickOrder = test_orders[1];
            // A one-tick move toward the child. With CANCEL behaviour, both the child and the
            // parent tick order are expected to end as Canceled.
            var newAskOrderPrice = askOrderImmutable.State.Price - tickSize;

            // Change the ask order price
            var askModifyOrderResult = await OrderUtilities.modify_order(_order_service, askOrderImmutable, newAskOrderPrice);
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == askModifyOrderResult.value.OrderKey && o.HasState && TestUtils.test_price_equality(o.State.Price, newAskOrderPrice, tickSize)) == 1,
                rows => rows.Where(o => o.Key == askModifyOrderResult.value.OrderKey))).result
                                    ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "Modification of ask to price=20.75 failed.");

            // Verify that the tick child order canceled
            Assert.IsTrue(((
                 await OrderUtilities.wait_for_filtered_orders(_order_service,
                     rows => rows.Count(o => o.ParentKey == tickOrder.Key && o.HasState && o.State.Status == OrderStatus.Canceled) == 1,
                     rows => rows.Where(o => o.ParentKey == tickOrder.Key))).result
                 ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "The tick child order should have been 'Canceled' after ask repricing.");

            // Verify that the tick order is canceled
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == tickOrder.Key && o.HasState && o.State.Status == OrderStatus.Canceled) == 1,
                rows => rows.Where(o => o.Key == tickOrder.Key))).result
                                   ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "The tick order should have 'Canceled status'");

            // Cancel any remaining open orders
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }

        /// <summary>
        /// 1. Modify the resting ask order such that it has a new price which is less than or equal to the tick order's stop price
        /// (crossing order), DETACH the tick order from the crossing child order.
        /// 2. Verify that the ask order is modified.
        /// 3. Ensure that the tick child order is still working and that the tick order is canceled
        /// 4. Cancel the resting order to clean-up
        /// </summary>
        /// <returns></returns>
        [Test(Timeout = 30)]
        [Ignore("Detach is not implemented.")]
        public async Task test_tick_detach_on_toward()
        {

            await setup_orders(onToward: "DETACH");
            var askOrderImmutable = test_orders[0];
            var tickOrder = test_orders[1];
            // Index 2 is the child that setup_orders added after the ask (0) and the tick parent
            // (1). Its key is kept so the same child can be found after the reprice.
            var tickChildOrderKey = test_orders[2].Key;
            // Same one-tick move toward the child. With DETACH, the original child key must stay
            // working while the parent is canceled.
            var newAskOrderPrice = askOrderImmutable.State.Price - tickSize;

            // Change the ask order price
            var askModifyOrderResult = await OrderUtilities.modify_order(_order_service, askOrderImmutable, newAskOrderPrice);
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == askModifyOrderResult.value.OrderKey && o.HasState && TestUtils.test_price_equality(o.State.Price, newAskOrderPrice, tickSize)) == 1,
                rows => rows.Where(o => o.Key == askModifyOrderResult.value.OrderKey))).result
                                    ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "Modification of ask to price=20.75 failed.");

            // Verify that the tick child order is the same and is still active
            Assert.IsTrue(((
                 await OrderUtilities.wait_for_filtered_orders(_order_service,
                     rows => rows.Count(o => o.Key == tickChildOrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                     rows => rows.Where(o => o.Key == tickChildOrderKey))).result
                 ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "The tick child order should have been 'working' after ask repricing setting");

            //  Verify that the parent tick order is in status CANCELED
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == tickOrder.Key && o.HasState && o.State.Status == OrderStatus.Canceled) == 1,
                rows => rows.Where(o => o.Key == tickOrder.Key))).result
                                    ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "The tick order should have 'Canceled' status.");

            // Cancel any remaining open orders
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }
    }
}
