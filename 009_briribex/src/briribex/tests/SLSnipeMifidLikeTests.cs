/*
 * Runs a system test that sends one SLSnipe buy order for 50 units at the last filled price and
 * checks how it turns out. The algo JSON inherited from the base class is edited and then
 * serialized into the order definition. The parent order is looked up as working or completed,
 * added to testOrders, and polled until it completes or fifteen minutes pass. The test then checks
 * the completed child orders for their total and per-child quantities and cancels every tracked
 * test order at the end.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.orderman;
using briribex.test;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
    public class SLSnipeMifidLikeTests : MifidLikeTestBase
    {
        public SLSnipeMifidLikeTests(Dictionary<string, string> param) : base("SLSnipe", param) { }

        [Test(Timeout = 240)]
        public async Task test_slsnipe_simple_buy()
        {
            if (security.HasValue)
            {
                var lastFilledPrice = await getLastFilledPrice(Side.Buy);
                var buyOrderDef = OrderDefinitionUtilities.create_base_order(security.Value.Id, Side.Buy, _test_account, _test_user);
                // Sets a 3000 ms pause between child orders two levels down in the algo JSON. This
                // has to happen before the definition is serialized into buyOrderDef.Algo, or the
                // setting is not sent with the order.
                algoDefinition["child"]["child"]["pause_between_orders_ms"] = 3000;
                uint slsnipeQty = 50;

                buyOrderDef.Algo = algoDefinition.ToString();
                var slsnipeOrderResponse = await OrderUtilities.send_order(_order_service, buyOrderDef, lastFilledPrice, slsnipeQty);
                Assert.IsTrue(slsnipeOrderResponse.success, "Failed to send SLSnipe order request.");

                var slSnipeWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, slsnipeOrderResponse.value.OrderKey, OrderStatus.Working, TimeSpan.FromMinutes(1));
                var slSnipeFinishedOrderList = new List<OrderRecordImmutable>();
                // The parent may finish before the first lookup, so when no working record comes
                // back the test looks for a completed one instead, and the assert below accepts
                // either.
                if (!slSnipeWorkingOrderList.Any())
                {
                    slSnipeFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, slsnipeOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                }
                Assert.IsTrue(slSnipeWorkingOrderList.Count() == 1 || slSnipeFinishedOrderList.Count() == 1, "SLSnipe order should have been 'working' or 'completed'");

                var slSnipeITAOrder = slSnipeWorkingOrderList.Count() == 1 ? slSnipeWorkingOrderList.First() : slSnipeFinishedOrderList.First();
                // Recording the parent in testOrders lets the final cancel_orders call cover it,
                // including on the early-return path.
                testOrders.Add(slSnipeITAOrder);

                var timeout = new TimeSpan(0, 15, 0);
                var startTime = System.DateTime.Now;
                // Each pass asks for a completed parent record. The loop stops at the first hit or
                // once fifteen minutes have passed since startTime.
                while (!slSnipeFinishedOrderList.Any() && System.DateTime.Now < startTime + timeout)
                {
                    slSnipeFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, slsnipeOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                }
                // If time ran out and the parent still shows as working, the orders are cancelled
                // and the test returns without checking the children.
                if (System.DateTime.Now > startTime + timeout)
                {
                    slSnipeWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, slsnipeOrderResponse.value.OrderKey, OrderStatus.Working, TimeSpan.FromMinutes(1));
                    if (slSnipeWorkingOrderList.Any())
                    {
                        Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
                        return;
                    }
                }

                Assert.IsTrue(slSnipeFinishedOrderList.Count() == 1, "SLSnipe order should have been 'completed.'");

                var slSnipeFilledChildsList = await OrderUtilities.getChildOrderRecords(_order_service, slsnipeOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                Assert.IsTrue(slSnipeFilledChildsList.Any(), "Failed to get child orders of Snipe.");

                // Children without state are left out of the sum. For example, completed children
                // of 20 and 30 units sum to 50, which matches slsnipeQty.
                var slSnipeespectedTotalQty = slSnipeFilledChildsList.Where(o => o.HasState).Sum(o => o.State.Quantity);
                Assert.IsTrue(slSnipeespectedTotalQty == slsnipeQty, $"Incorrect sum of child order quantities. {slSnipeespectedTotalQty} expected {slsnipeQty}");

                // Every child must hold between 1 and slsnipeQty (50) units. A single child of 0
                // or 60 units makes the two counts differ and fails the assert.
                Assert.IsTrue(slSnipeFilledChildsList.Count() == slSnipeFilledChildsList.Count(o => o.State.Quantity <= slsnipeQty && o.State.Quantity >= 1), "Child orders have incorrect sizes.");

                Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
            }
            else
            {
                // Without a security value the test only logs an error and runs no asserts.
                Log.Testing.error("security is null: SLSnipeMifidLikeTests.test_slsnipe_simple_buy");
            }
        }
    }
}
