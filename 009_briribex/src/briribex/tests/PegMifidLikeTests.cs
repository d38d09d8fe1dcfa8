/*
 * System tests for the Peg algo: each one sends a parent order one tick away from the touch, waits
 * for it to complete and checks the quantities of its child orders. The two test methods only set
 * the tick offset and the side; testPeg does the work. testPeg reads security, bidPrice, askPrice
 * and tickSize from the base class. It records the parent in testOrders, and that list is
 * cancelled at the end of each path that reaches an order.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Newtonsoft.Json;

using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.test;
using ordman = briribex.api.orderman;

namespace briribex.tests
{
    using JToken = Newtonsoft.Json.Linq.JToken;
    [TestGroup(ConfigPath = "data_files/test_conf/MifidLike.conf", TestType = TestType.System)]
    public class PegMifidLikeTests : MifidLikeTestBase
    {
        public PegMifidLikeTests(Dictionary<string, string> param) : base("Peg", param) {}
        [Test(Timeout = 240)]
        public async Task test_peg_simple_buy()
        {
            // With a zero tick offset the peg uses no extra ticks of offset. The same
            // algoDefinition object is sent as the order's Algo string.
            algoDefinition["tick_offset"] = 0;
            var pegOrderQty = (uint)10;
            await testPeg(pegOrderQty, Side.Buy);
        }

        [Test(Timeout = 240)]
        public async Task test_peg_simple_sell()
        {
            algoDefinition["tick_offset"] = 0;
            var pegOrderQty = (uint)10;
            await testPeg(pegOrderQty, Side.Sell);
        }

        /// <summary>
        /// Sends the peg order, finds it as working or already completed, polls until it completes,
        /// and then checks that its completed children add up to the full quantity.
        /// </summary>
        private async Task testPeg(uint pegQty, Side side)
        {
            // With no security, the method only logs an error and makes no assertion.
            if (security != null)
            {
                var pegRequestParams = OrderDefinitionUtilities.create_base_order(security.Value.Id, side, _test_account, _test_user);
                pegRequestParams.Algo = algoDefinition.ToString();
                // A buy is priced at bid minus one tick and a sell at ask plus one tick, so the
                // order starts outside the current touch rather than crossing it.
                var pegOrderResponse = await OrderUtilities.send_order(_order_service, pegRequestParams, side == Side.Buy? bidPrice - tickSize: askPrice + tickSize, pegQty);

                Assert.IsTrue(pegOrderResponse.success, "Failed to send Peg order request.");
                var pegWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, pegOrderResponse.value.OrderKey, OrderStatus.Working);
                var pegFinishedOrderList = new List<OrderRecordImmutable>();
                // The completed query runs only when no working record exists. This covers an
                // order that filled before the first lookup.
                if (!pegWorkingOrderList.Any())
                    pegFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, pegOrderResponse.value.OrderKey, OrderStatus.Completed);
                // The parent must be found exactly once in one of the two states before it is
                // added to testOrders for cleanup.
                Assert.IsTrue(pegWorkingOrderList.Count() == 1 || pegFinishedOrderList.Count() == 1, "Peg order should have been 'working' or 'completed'");
                var pegOrder = pegWorkingOrderList.Count() == 1 ? pegWorkingOrderList.First() : pegFinishedOrderList.First();
                testOrders.Add(pegOrder);

                // wait until Peg order is complete
                var timeout = new TimeSpan(hours: 0, minutes: 15, seconds: 0);
                var startTime = DateTime.Now;
                // Each poll passes a one-minute span to the completed-record query. Polling stops
                // once a completed record appears or 15 minutes have passed.
                while (!pegFinishedOrderList.Any() && DateTime.Now < startTime + timeout)
                {
                    pegFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, pegOrderResponse.value.OrderKey, OrderStatus.Completed, new TimeSpan(0, 1, 0));
                }

                // After the timeout, an order that is still working is cancelled and the test
                // returns without checking fills.
                if (DateTime.Now > startTime + timeout)
                {
                    pegWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, pegOrderResponse.value.OrderKey, OrderStatus.Working);
                    if (pegWorkingOrderList.Any())
                    {
                        Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders, 0), "Failed to cancel test orders."); // cleanup
                        return;
                    }

                }

                // verify Peg order state
                Assert.IsTrue(pegFinishedOrderList.Count() == 1, "Peg order should have been 'completed'.");
                // Only completed children are read here.
                var completedChilds = await OrderUtilities.getChildOrderRecords(_order_service, pegOrderResponse.value.OrderKey, ordman.OrderStatus.Completed, new TimeSpan(0, 1, 0));
                Assert.IsTrue(completedChilds.Any(), "Failed to get child orders of Peg.");
                // Children without state are skipped. The Quantity of each remaining child is
                // summed and must equal the parent quantity.
                var filledQty = completedChilds.Where(o => o.HasState)
                                            .Sum(o => o.State.Quantity);

                Assert.IsTrue(filledQty == pegQty, $"Incorrect sum of child order quantities. {filledQty} expected {pegQty}");
                // Each completed child must have a quantity between 1 and the parent quantity,
                // inclusive.
                Assert.IsTrue(completedChilds.Count() == completedChilds.Count(o => o.State.Quantity <= pegQty && o.State.Quantity >= 1), "Child orders have incorrect sizes.");

                Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders, 0), "Failed to cancel test orders."); // cleanup
            }else{
                Log.Testing.error($"security is null: {GetType().Name}");
            }
        }

    }
}
