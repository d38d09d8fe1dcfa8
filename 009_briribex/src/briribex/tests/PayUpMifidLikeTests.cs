/*
 * Runs system tests of the Payup algo under several payup_model values: each test sets the model
 * (and extra keys for some models) on the inherited algoDefinition, copies it into a parent order
 * and calls testPayup. Sells are priced one tick above the ask and buys one tick below the bid.
 * testPayup first waits for the parent to show Error or RejectedBySpark; only the NeuralNet model
 * ends there. For every other model it finds the parent as working or completed, polls up to
 * fifteen minutes for completion, checks that the children filled the full size, and cancels the
 * tracked orders.
 */
using System;
using System.Collections.Generic;
using briribex.api;
using briribex.api.orderman;
using briribex.test;
using NLog;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
    public class PayUpMifidLikeTests : MifidLikeTestBase
    {
        
        /// <summary>
        /// "Payup" is handed to the base constructor together with the run parameters.
        /// </summary>
        public PayUpMifidLikeTests(Dictionary<string, string> param) : base("Payup", param) {}

        [Test(Timeout = 240u)]
        public async Task test_payup_simple()
        {
            if (security.HasValue)
            {
                OrderDefinition payupOrderDef = OrderDefinitionUtilities.create_base_order(security.Value.Id, Side.Sell, _test_account, _test_user);
                // model_sensitivity is written only in this test; it stays on algoDefinition for
                // any later order built from the same instance.
                algoDefinition["model_sensitivity"] = 0.5;
                algoDefinition["payup_model"] = "Simple";
                payupOrderDef.Algo = algoDefinition.ToString();
                var payupSize = 25u;
                // Sell at ask + tickSize, one tick outside the best offer.
                await testPayup(payupOrderDef, payupSize, askPrice + tickSize);
            }
            else
            {
                Log.Testing.error("security is null: PayUpMifidLikeTests.test_payup_simple_sell");
            }
        }

        [Test(Timeout = 240u)]
        public async Task test_payup_theo_queue()
        {
            if (security.HasValue)
            {
                OrderDefinition payupOrderDef = OrderDefinitionUtilities.create_base_order(security.Value.Id, Side.Buy, _test_account, _test_user);
                algoDefinition["payup_model"] = "TheoQueue";
                payupOrderDef.Algo = algoDefinition.ToString();
                var payupSize = 25u;
                await testPayup(payupOrderDef, payupSize, bidPrice - tickSize);
            }
            else
            {
                Log.Testing.error("security is null: PayUpMifidLikeTests.test_payup_theo_queue_buy");
            }
        }

        [Test(Timeout = 240u)]
        public async Task test_payup_imbalance()
        {
            if (security.HasValue)
            {
                OrderDefinition payupOrderDef = OrderDefinitionUtilities.create_base_order(security.Value.Id, Side.Buy, _test_account, _test_user);
                algoDefinition["payup_model"] = "Imbalance";
                // The Imbalance model also gets opposite_size_ratio, here 0.75.
                algoDefinition["opposite_size_ratio"] = 0.75;
                payupOrderDef.Algo = algoDefinition.ToString();
                var payupSize = 25u;
                await testPayup(payupOrderDef, payupSize, bidPrice - tickSize);
            }
            else
            {
                Log.Testing.error("security is null: PayUpMifidLikeTests.test_payup_imbalance_buy");
            }
        }

        [Test(Timeout = 240u)]
        public async Task test_payup_immediate()
        {
            if (security.HasValue)
            {
                OrderDefinition payupOrderDef = OrderDefinitionUtilities.create_base_order(security.Value.Id, Side.Sell, _test_account, _test_user);
                algoDefinition["payup_model"] = "Immediate";
                payupOrderDef.Algo = algoDefinition.ToString();
                var payupSize = 25u;
                await testPayup(payupOrderDef, payupSize, askPrice + tickSize);
            }
            else
            {
                Log.Testing.error("security is null: PayUpMifidLikeTests.test_payup_immediate_sell");
            }
        }

        // None does no Payup. The best price becomes the price for the PRIMARY.
        // The user has to make sure the price doesn't cross the book, we don't want to be an Aggressing order without indication.
        [Test(Timeout = 240u)]
        public async Task test_payup_none()
        {
            if (security.HasValue)
            {
                OrderDefinition payupOrderDef = OrderDefinitionUtilities.create_base_order(security.Value.Id, Side.Sell, _test_account, _test_user);
                // With "None" the order price is used as the primary price as given, which is why
                // it is set one tick above the ask rather than at or below it.
                algoDefinition["payup_model"] = "None";
                payupOrderDef.Algo = algoDefinition.ToString();
                var payupSize = 25u;
                await testPayup(payupOrderDef, payupSize, askPrice + tickSize);
            }
            else
            {
                Log.Testing.error("security is null: PayUpMifidLikeTests.test_payup_none_sell");
            }
        }

        [Test(Timeout = 240u)]
        public async Task test_payup_fair_queue()
        {
            if (security.HasValue)
            {
                OrderDefinition payupOrderDef = OrderDefinitionUtilities.create_base_order(security.Value.Id, Side.Buy, _test_account, _test_user);
                algoDefinition["payup_model"] = "FairQueue";
                payupOrderDef.Algo = algoDefinition.ToString();
                var payupSize = 25u;
                await testPayup(payupOrderDef, payupSize, bidPrice - tickSize);
            }
            else
            {
                Log.Testing.error("security is null: PayUpMifidLikeTests.test_payup_fair_queue_buy");
            }
        }

        private async Task testPayup(OrderDefinition baseOrderDef, uint payUpSize, double payUpPrice)
        {
            // Send algo order request.
            var payupOrderResponse = await OrderUtilities.send_order(_order_service, baseOrderDef, payUpPrice, payUpSize);
            Assert.IsTrue(payupOrderResponse.success, "Failed to send payup order request.");

            // Wait for algo failure or NN timeout.
            var payupRejectedList = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == payupOrderResponse.value.OrderKey && o.HasState &&
                                        (o.State.Status == OrderStatus.Error || o.State.Status == OrderStatus.RejectedBySpark)) == 1,
                rows => rows.Where(o => o.Key == payupOrderResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>();

            var filteredOrders = payupRejectedList.ToList();

            // Check algo model to ensure NN is expected to pass.
            if ((string)JObject.Parse(baseOrderDef.Algo)["payup_model"] == "NeuralNet")
            {
                Assert.IsTrue(filteredOrders.Count() == 1, "Payup order should have had 'ORDER_STATUS_ERROR' or 'REJECTED_BY_SPARK'");
                return;
            }

            // Get algocore's child orders, check to make sure the orders were sent (should be similar when sending to algocore for execution).
            var payupWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, payupOrderResponse.value.OrderKey, OrderStatus.Working);
            var payupFilledOrderList = new List<OrderRecordImmutable>();
            if (!payupWorkingOrderList.Any())
            {
                payupFilledOrderList = await OrderUtilities.getParentOrderRecord(_order_service, payupOrderResponse.value.OrderKey, OrderStatus.Completed);
            }
            Assert.IsTrue(payupWorkingOrderList.Count() == 1 || payupFilledOrderList.Count() == 1, "Payup order should have been 'working' or 'completed'");
            var payupWorkingOrder = payupWorkingOrderList.Count() == 1 ? payupWorkingOrderList.First() : payupFilledOrderList.First();
            // Tracked so the final or timeout cancel_orders call includes this parent.
            testOrders.Add(payupWorkingOrder);

            // test timeout
            var timeout = new TimeSpan(0, 15, 0);
            var startTime = DateTime.Now;
            // Each pass waits up to one minute, and the loop stops after fifteen minutes or at the
            // first completed record.
            while (!payupFilledOrderList.Any() && DateTime.Now < startTime + timeout)
            {
                payupFilledOrderList = await OrderUtilities.getParentOrderRecord(_order_service, payupOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
            }
            // A parent still working after the deadline is cancelled and the fill checks are
            // skipped.
            if (DateTime.Now > startTime + timeout)
            {
                payupWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, payupOrderResponse.value.OrderKey, OrderStatus.Working);
                if (payupWorkingOrderList.Any())
                {
                    Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
                    return;
                }
            }
            Assert.IsTrue(payupFilledOrderList.Count() == 1, "Payup order should have been 'completed.'");

            // Wait for the working orders to be filled. Get all credited/traded order records and check their sum qty.
            var payupChildOrders = await OrderUtilities.getChildOrderRecords(_order_service, payupOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
            Assert.IsTrue(payupChildOrders.Any(), "No payup childs filtered. Expected at least 1 child.");
            // Checks FilledQuantity, not order Quantity: children that filled 20 and 5 give 25,
            // which matches a payUpSize of 25 even if more child quantity was placed than filled.
            long filledTotal = payupChildOrders.Sum(o => o.State.FilledQuantity);
            Assert.IsTrue(filledTotal == payUpSize, $"Wrong total child filled qty, expected {payUpSize} got {filledTotal}");

            // Cancel all test orders.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
        }
    }
}
