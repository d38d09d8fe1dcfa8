/*
 * System tests that send an SLArrival algo parent order of 25 units and check how it was split
 * into child orders. Each test method first adjusts the inherited algoDefinition, then calls
 * testSLArrival. testSLArrival serializes that definition into the order and sends it. It then
 * requires the parent to be working and polls for up to 15 minutes for it to complete. Finally it
 * checks the completed children's quantities and cancels everything recorded in testOrders.
 */
#region USING DIRECTIVES
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.test;
using Newtonsoft.Json.Linq;

#endregion USING DIRECTIVES

namespace briribex.tests
{
    /// <summary>
    /// Runs as a system test group whose settings come from the MifidLike configuration file.
    /// </summary>
    [TestGroup(TestType=TestType.System, ConfigPath="data_files/test_conf/MifidLike.conf")]
    public class SLArrivalMifidLikeTests : MifidLikeTestBase
    {
        /// <summary>
        /// Passes "SLArrival" as the algo name to the shared MifidLike base.
        /// </summary>
        public SLArrivalMifidLikeTests(Dictionary<string, string> param) : base("SLArrival", param) { }

        [Test(Timeout=240)]
        public async Task test_slarrival_simple_buy()
        {
            uint slarrivalQty = 25;
            await testSLArrival(slarrivalQty, Side.Buy);
        }


        [Test(Timeout=240)]
        public async Task test_slarrival_simple_sell()
        {
            uint slarrivalQty = 25;
            await testSLArrival(slarrivalQty, Side.Sell);
        }

        [Test(Timeout=240)]
        public async Task test_slarrival_price_buy_with_positive_gamma_param()
        {
            // Must be set before testSLArrival runs, because the definition is serialized into the
            // order only there.
            algoDefinition["child"]["gamma_factor"] = 5;
            uint slarrivalQty = 25;
            await testSLArrival(slarrivalQty, Side.Buy);
        }

        [Test(Timeout=240)]
        public async Task test_slarrival_price_sell_with_negative_gamma_param()
        {
            // A negative, fractional gamma_factor is paired with the sell side, while the positive
            // one above is paired with buy.
            algoDefinition["child"]["gamma_factor"] = -5.1;
            uint slarrivalQty = 25;
            await testSLArrival(slarrivalQty, Side.Sell);
        }

        private async Task testSLArrival(uint slarrivalQty, Side side)
        {
            // With no security the test only logs an error and asserts nothing, so it does not
            // fail.
            if (security != null)
            {
                OrderDefinition orderDefInput = OrderDefinitionUtilities
                    .create_base_order(security.Value.Id, side, _test_account, _test_user);

                orderDefInput.Algo = algoDefinition.ToString();

                // The limit is one tick outside the quoted side, for example bid 100.00 and tick
                // 0.01 give a buy at 99.99.
                Result<Response> slArrivalOrderResponse = await OrderUtilities.send_order(
                    _order_service, orderDefInput, 
                    side == Side.Buy ? bidPrice - tickSize : askPrice + tickSize, 
                    slarrivalQty);

                Assert.IsTrue(slArrivalOrderResponse.success, "Failed to send SLArrivalPrice order request.");

                // check whether SLArrivalPrice order is working
                List<OrderRecordImmutable> workingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, slArrivalOrderResponse.value.OrderKey, OrderStatus.Working);
                // Here the parent must be found working; an order that completes before this
                // lookup fails the test.
                Assert.IsTrue(workingOrderList.Count() == 1,"SLArrivalPrice order should have been 'working'");
                OrderRecordImmutable slArrivalOrderResponse2 = workingOrderList.First();
                testOrders.Add(slArrivalOrderResponse2);

                // wait till order is completed, max 15 minutes.
                TimeSpan timeout = TimeSpan.FromMinutes(15);
                DateTime startTime = DateTime.Now;
                List<OrderRecordImmutable> slArrivalFinishedOrderList = new List<OrderRecordImmutable>();
                // Each poll passes a one-minute TimeSpan to the lookup, and the loop ends on the
                // first non-empty result or after 15 minutes.
                while(!slArrivalFinishedOrderList.Any() && DateTime.Now < startTime+timeout)
                {
                    // check whether SLArrivalPrice order is completed
                    slArrivalFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, slArrivalOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                }
                // If the deadline passed and the parent is still working, it is cancelled and the
                // test ends without checking any children.
                if(DateTime.Now > startTime+timeout)
                {
                    // timeout period expired
                    if((await OrderUtilities.getParentOrderRecord(_order_service, slArrivalOrderResponse.value.OrderKey, OrderStatus.Working)).Any())
                    {
                            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
                            return;
                    }
                }
                // Also reached after a timeout when the parent is no longer working; an empty list
                // then fails here.
                Assert.IsTrue(slArrivalFinishedOrderList.Count() == 1, "SLArrival order should have been 'completed'.");

                // get the child orders of the parent
                List<OrderRecordImmutable> slarrivalChildsList = await OrderUtilities.getChildOrderRecords(_order_service, slArrivalOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                Assert.IsTrue(slarrivalChildsList.Any(), "Failed to get child orders of SLArrival.");

                // Sum up the childs quantity
                long childQuantitySum = slarrivalChildsList.Where(o => o.HasState).Sum(o => o.State.Quantity);

                // check the quantity sum and make sure that there are no 0 or negative quantity child orders
                Assert.IsTrue(childQuantitySum == slarrivalQty, 
                    String.Format("Incorrect sum of child order quantities. {0} expected {1}", childQuantitySum, slarrivalQty));

                // Counts every child whose quantity lies in 1..qty and requires that to be all of
                // them. With 25 units, children of 10, 10 and 5 pass, while a 0 or a 26 fails.
                Assert.IsTrue(slarrivalChildsList.Count() == slarrivalChildsList.Count(o => (o.State.Quantity <= slarrivalQty && o.State.Quantity >= 1L)), "Child orders have incorrect sizes.");

                // Cancellation runs even after completion, and its result must be true.
                Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
            }
            else
            {
                Log.Testing.error("security is null: SLArrivalMifidLikeTests");
            }
        }
    }
}
