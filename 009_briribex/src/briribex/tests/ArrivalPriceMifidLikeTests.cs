/*
 * Sends one arrival-price parent order for 25 lots on either side and checks its lifecycle,
 * sometimes with a gamma_factor added to the shared algo definition first. testArrivalOrder builds
 * the order from the base class's security, account and user, and requires it to be working. It
 * then polls for up to fifteen minutes for completion. A completed order must have child orders
 * whose quantities add up to the parent quantity, and every order recorded in testOrders is
 * cancelled at the end.
 */
using System;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.orderman;
using briribex.api.core;
using briribex.test;
using System.Collections.Generic;
using System.Linq;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
    public class ArrivalPriceMifidLikeTests : MifidLikeTestBase
    {
        public ArrivalPriceMifidLikeTests(Dictionary<string,string> param) : base("ArrivalPrice", param)
        {
        }

        [Test(Timeout = 1200)]
        public async Task test_arrival_simple_buy()
        {
            uint qty = 25;
            await testArrivalOrder(qty,Side.Buy);
        }

        [Test(Timeout = 1200)]
        public async Task test_arrival_simple_sell()
        {
            uint qty = 25;
            await testArrivalOrder(qty, Side.Sell);
        }

        [Test(Timeout = 1200)]
        public async Task test_arrival_price_buy_with_positive_gamma_param()
        {
            // Set on the shared algoDefinition before testArrivalOrder runs, so the value is
            // serialised into the order's Algo string when the order is built.
            algoDefinition["gamma_factor"] = 5;
            uint qty = 25;
            await testArrivalOrder(qty,Side.Buy);
        }

        [Test(Timeout = 1200)]
        public async Task test_arrival_price_sell_with_negative_gamma_param()
        {
            algoDefinition["gamma_factor"] = -5;
            uint qty = 25;
            await testArrivalOrder(qty, Side.Sell);
        }

        private async Task testArrivalOrder(uint arrivalQty, Side side = Side.Buy)
        {
            if (security.HasValue)
            {
                OrderDefinition orderDef = OrderDefinitionUtilities.create_base_order(security.Value.Id, side, _test_account, _test_user);
                orderDef.Algo = algoDefinition.ToString();

                var arrivalOrderResponse = await OrderUtilities.send_order(_order_service, orderDef,
                    side == Side.Buy ? bidPrice - tickSize : askPrice + tickSize, arrivalQty);
                Assert.IsTrue(arrivalOrderResponse.success, "Failed to send arrivalPrice order request.");

                var arrivalWorkingOrderList =
                    await OrderUtilities.getParentOrderRecord(_order_service, arrivalOrderResponse.value.OrderKey,
                        OrderStatus.Working);

                // Exactly one working parent record is required; zero records or several both fail
                // here.
                Assert.IsTrue(arrivalWorkingOrderList.Count() == 1, "ArrivalPrice order should have been 'working'");

                OrderRecordImmutable arrivalWorkingOrder = arrivalWorkingOrderList.First();
                // Recorded so that the final cancel_orders call covers this order.
                testOrders.Add(arrivalWorkingOrder);

                TimeSpan timeout = new TimeSpan(0, 15, 0);
                DateTime startTime = DateTime.Now;
                List<OrderRecordImmutable> arrivalFinishedOrderList = new List<OrderRecordImmutable>();
                // Polls until a completed record appears or fifteen minutes have passed since
                // startTime; each query passes a one-minute span.
                while (!arrivalFinishedOrderList.Any() && DateTime.Now < startTime + timeout)
                {
                    arrivalFinishedOrderList =
                        await OrderUtilities.getParentOrderRecord(_order_service, arrivalOrderResponse.value.OrderKey,
                            OrderStatus.Completed, TimeSpan.FromMinutes(1));
                }

                // After the deadline, an order that is still working is cancelled and the test
                // returns without failing. If it is no longer working, execution falls through and
                // the completion assertion below decides the result.
                if (DateTime.Now > startTime + timeout)
                {
                    if ((await OrderUtilities.getParentOrderRecord(_order_service, arrivalOrderResponse.value.OrderKey, OrderStatus.Working)).Any())
                    { 
                        Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders),
                            "Failed to cancel test orders.");
                        return;
                    }
                }

                Assert.IsTrue(arrivalFinishedOrderList.Count() == 1, "Arrival order should have been 'completed.'");
                
                var childOrders =
                    await OrderUtilities.getChildOrderRecords(_order_service, arrivalOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                Assert.IsTrue(childOrders.Any(), "Failed to get child orders of Snipe.");

                // Only children that have state are summed. For example, children of 10, 10 and 5
                // give 25, which matches a 25-lot parent.
                long qty = childOrders.Where(o => o.HasState).Sum(o => o.State.Quantity);
                Assert.IsTrue(qty == arrivalQty, $"Incorrect sum of child order quantities. {qty} expected {arrivalQty}");
                // Every child must lie between 1 and arrivalQty, so with 25 lots a 26-lot or 0-lot
                // child fails this check.
                Assert.IsTrue(childOrders.Count() == childOrders.Count(o => (o.State.Quantity <= arrivalQty) && (o.State.Quantity >= 1)) , "Child orders have incorrect sizes.");
                
                Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");                
            }
            else
            {
                // Without a security the test only logs an error, and no order is sent and no
                // assertion runs.
                Log.Testing.error("security is null: ArrivalPriceMifidLikeTests");
            }
        }
    }
}
