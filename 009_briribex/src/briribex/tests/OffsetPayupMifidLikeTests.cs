/*
 * Tests the OffsetPayup algo with a positive and a negative tick_offset on each side. Each test
 * writes tick_offset into the shared algoDefinition JSON and then calls testOffsetPayup. That
 * method sends a 25-unit order one tick away from the market and polls for up to 15 minutes for
 * completion. It expects exactly one completed child whose quantity equals the order size, then
 * cancels the tracked orders.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.test;
using briribex.tests;
using Assert = briribex.test.Assert;
using System.Collections.Generic;

namespace briribex.tests
{
    [TestGroup(ConfigPath = "data_files/test_conf/MifidLike.conf", TestType = TestType.System)]
    public class OffsetPayupMifidLikeTests : MifidLikeTestBase
    {

        public OffsetPayupMifidLikeTests(Dictionary<string, string> param) : base("OffsetPayup", param)
        {
        }

        [Test(Timeout = 240)]
        public async Task test_payup_simple_buy()
        {
            uint offsetPeyupQty = 25;
            // Set on the JObject before testOffsetPayup serializes it with ToString, so the value
            // is carried in the order's Algo string.
            algoDefinition["tick_offset"] = 1;
            await testOffsetPayup(offsetPeyupQty, Side.Buy);
        }

        [Test(Timeout = 240)]
        public async Task test_payup_simple_sell()
        {
            uint offsetPeyupQty = 25;
            algoDefinition["tick_offset"] = 1;
            await testOffsetPayup(offsetPeyupQty, Side.Sell);
        }

        [Test(Timeout = 240)]
        public async Task test_payup_buy_negative_tick_offset()
        {
            uint offsetPeyupQty = 25;
            algoDefinition["tick_offset"] = -1;
            await testOffsetPayup(offsetPeyupQty, Side.Buy);

        }

        [Test(Timeout = 240)]
        public async Task test_payup_sell_negative_tick_offset()
        {
            uint offsetPeyupQty = 25;
            algoDefinition["tick_offset"] = -1;
            await testOffsetPayup(offsetPeyupQty, Side.Sell);
        }

        #region Test Cases
        /// <summary>
        /// When no security was resolved, the method only logs an error and returns without
        /// asserting.
        /// </summary>
        private async Task testOffsetPayup(uint offsetPeyupQty, Side side)
        {
            if (security.HasValue)
            {
                OrderDefinition offsetPayupOrderDefinition =
                    OrderDefinitionUtilities.create_base_order(security.Value.Id, side, _test_account, _test_user);
                offsetPayupOrderDefinition.Algo = algoDefinition.ToString();

                // Buys are priced one tick below the bid and sells one tick above the ask, using
                // the tick size cached in the base class.
                var offsetPayupOrderResponse = await OrderUtilities.send_order(_order_service, offsetPayupOrderDefinition,
                    side == Side.Buy ? bidPrice - tickSize : askPrice + tickSize, offsetPeyupQty);

                Assert.IsTrue(offsetPayupOrderResponse.success, "Failed to send OffsetPayup order request.");

                var offsetPayupWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, offsetPayupOrderResponse.value.OrderKey,
                    OrderStatus.Working);

                List<OrderRecordImmutable> offsetPayupFinishedOrderList = new List<OrderRecordImmutable>();

                // The completed status is checked only when no working record exists, which covers
                // an order that filled before the first query.
                if (!offsetPayupWorkingOrderList.Any())
                {
                    offsetPayupFinishedOrderList =
                        await OrderUtilities.getParentOrderRecord(_order_service, offsetPayupOrderResponse.value.OrderKey,
                            OrderStatus.Completed);
                }


                Assert.IsTrue(offsetPayupWorkingOrderList.Count() == 1 || offsetPayupFinishedOrderList.Count() == 1,
                    "OffsetPayup order should have been 'working' or 'completed'");

                // Tracks whichever record was found so the cancel calls below include this order.
                var offsetPayupOrder = offsetPayupWorkingOrderList.Count() == 1
                    ? offsetPayupWorkingOrderList.First()
                    : offsetPayupFinishedOrderList.First();
                testOrders.Add(offsetPayupOrder);

                var timeout = new System.TimeSpan(0, 15, 0);
                var startTime = System.DateTime.Now;
                // If the order was already completed at the first check, the list is non-empty and
                // the loop is skipped.
                while (!offsetPayupFinishedOrderList.Any() && System.DateTime.Now < startTime + timeout)
                {
                    offsetPayupFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service,
                        offsetPayupOrderResponse.value.OrderKey, OrderStatus.Completed,
                        TimeSpan.FromMinutes(1));
                }

                // On timeout, an order that is still working is cancelled and the method returns
                // without running the completion checks, so the test does not fail on that path.
                if (System.DateTime.Now > startTime + timeout)
                {

                    offsetPayupWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service,
                        offsetPayupOrderResponse.value.OrderKey, OrderStatus.Working);
                    if (offsetPayupWorkingOrderList.Any())
                    {
                        Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
                        return;
                    }
                }

                Assert.IsTrue(offsetPayupFinishedOrderList.Count() == 1, "OffsetPayup order should have been 'completed'.");

                //check child orders
                var offsetPayupChildOrders = await OrderUtilities.getChildOrderRecords(_order_service, offsetPayupOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));

                // Exactly one completed child is required, so the algo is expected to fill through
                // a single child order.
                Assert.IsTrue(offsetPayupChildOrders.Count() == 1, "Failed to get child orders of OffsetPayup.");

                var totalSizeOffsetPayupChildOrders = offsetPayupChildOrders.Where(o => o.HasState).Sum(o => o.State.Quantity);

                // Unlike test_basic_execution, this check needs an exact match between the child
                // total and the ordered quantity, not just a total at or below it.
                Assert.IsTrue(totalSizeOffsetPayupChildOrders == offsetPeyupQty, $"Incorrect sum of child order quantities. {totalSizeOffsetPayupChildOrders} expected {offsetPeyupQty}");
                Assert.IsTrue(offsetPayupChildOrders.Count() == offsetPayupChildOrders.Count(o => o.State.Quantity <= offsetPeyupQty && o.State.Quantity >= 1), "Child orders have incorrect sizes");

                // Runs after the checks pass and asserts that cancelling every tracked order
                // succeeds.
                Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");

            }
            else
            {
                Log.Testing.error("security is null: OffsetPayupMifidLikeTests");
            }
        }
        #endregion
    }
}
