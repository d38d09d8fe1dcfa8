/*
 * System tests for the PositionBracket algo, which wraps a Profit child algo with up to three
 * Limit target orders. init_algo_def builds the algo definition before each test, and the sell
 * test then overrides the target tick distances. testBracket sends the parent, waits up to 15
 * minutes for it to complete and checks the filled quantity of its children. It reads security,
 * prices and tickSize from the base class, and it records the parent in testOrders so that it can
 * be cancelled at the end.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

using Newtonsoft.Json;

using briribex.api;
using briribex.test;
using ordman = briribex.api.orderman;

namespace briribex.tests
{
    using JToken = Newtonsoft.Json.Linq.JToken;

    [TestGroup(ConfigPath = "data_files/test_conf/MifidLike.conf", TestType = TestType.System)]
    public class PositionBracketMifidLikeTests : MifidLikeTestBase
    {
        public PositionBracketMifidLikeTests(Dictionary<string, string> param) : base("PositionBracket", param) {}
        
        /// <summary>
        /// Sets stop_ticks to 10 and nests a Profit child definition. Target 1 always gets 2 ticks
        /// and 20% of the quantity. Unless only_target_1 is true, target 2 gets 2 ticks and 20%,
        /// and target 3 gets 6 ticks and 60%, for 100% in total. Both tests call it with the
        /// default of false.
        /// </summary>
        void init_algo_def(bool only_target_1 = false)
        {
            // Each target order is itself a Limit algo definition nested under the Profit child.
            algoDefinition["stop_ticks"] = 10;
            algoDefinition["child"] = OrderDefinitionUtilities.create_algo("Profit");
            algoDefinition["child"]["target_1_price_ticks"] = 2;
            algoDefinition["child"]["target_1_qty_pct"] = .2;
            algoDefinition["child"]["target_1_order"] = OrderDefinitionUtilities.create_algo("Limit");
            if (!only_target_1)
            {
                algoDefinition["child"]["target_2_price_ticks"] = 2;
                algoDefinition["child"]["target_2_qty_pct"] = .2;
                algoDefinition["child"]["target_2_order"] = OrderDefinitionUtilities.create_algo("Limit");
                algoDefinition["child"]["target_3_price_ticks"] = 6;
                algoDefinition["child"]["target_3_qty_pct"] = .6;
                algoDefinition["child"]["target_3_order"] = OrderDefinitionUtilities.create_algo("Limit");
            }
        }

        [Test(Timeout = 240)]
        public async Task test_bracket_simple_buy()
        {
            var bracketOrderQty = (uint)25;
            init_algo_def();
            await testBracket(bracketOrderQty, Side.Buy);
        }

        [Test(Timeout = 240)]
        public async Task test_bracket_simple_sell()
        {
            var bracketOrderQty = (uint)25;
            init_algo_def();
            // These overrides rely on init_algo_def having created all three targets. With 0
            // ticks, each target sits at zero ticks of distance.
            algoDefinition["child"]["target_1_price_ticks"] = 0;
            algoDefinition["child"]["target_2_price_ticks"] = 0;
            algoDefinition["child"]["target_3_price_ticks"] = 0;
            await testBracket(bracketOrderQty, Side.Sell);
        }

        /// <summary>
        /// Follows the same send, locate, poll and cleanup sequence as the peg test. The difference
        /// is that it checks FilledQuantity across completed and still-working children rather than
        /// order quantity.
        /// </summary>
        private async Task testBracket(uint bracketQty, Side side)
        {
            if (security != null)
            {
                var bracketRequestParams = OrderDefinitionUtilities.create_base_order(security.Value.Id, side, _test_account, _test_user);
                bracketRequestParams.Algo = algoDefinition.ToString();
                // A buy goes in at bid minus one tick and a sell at ask plus one tick, so the
                // order does not cross the current market.
                var bracketOrderResponse = await OrderUtilities.send_order(_order_service, bracketRequestParams, side == Side.Buy? bidPrice - tickSize: askPrice + tickSize, bracketQty);

                Assert.IsTrue(bracketOrderResponse.success, "Failed to send Bracket order request.");
                var bracketWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, bracketOrderResponse.value.OrderKey, ordman.OrderStatus.Working);
                var bracketFinishedOrderList = new List<ordman.OrderRecordImmutable>();

                // The completed lookup runs only if no working record was found, for example when
                // the order finished before the first query.
                if (!bracketWorkingOrderList.Any())
                    bracketFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, bracketOrderResponse.value.OrderKey, ordman.OrderStatus.Completed);

                // The parent must be found exactly once in one of the two states, and that record
                // is added to testOrders for cleanup.
                Assert.IsTrue(bracketWorkingOrderList.Count() == 1 || bracketFinishedOrderList.Count() == 1, "Bracket order should have been 'working' or 'completed'");
                var bracketOrder = bracketWorkingOrderList.Count() == 1 ? bracketWorkingOrderList.First() : bracketFinishedOrderList.First();
                testOrders.Add(bracketOrder);

                // wait until Bracket order is complete
                var timeout = new TimeSpan(hours: 0, minutes: 15, seconds: 0);
                var startTime = DateTime.Now;
                // Each poll passes a one-minute span to the completed-record query. The loop ends
                // when the parent completes or when 15 minutes have passed.
                while (!bracketFinishedOrderList.Any() && DateTime.Now < startTime + timeout)
                {
                    bracketFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, bracketOrderResponse.value.OrderKey, ordman.OrderStatus.Completed, new TimeSpan(0, 1, 0));
                }

                // After the timeout, a parent that is still working is cancelled and the method
                // returns without checking fills.
                if (DateTime.Now > startTime + timeout)
                {
                    bracketWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, bracketOrderResponse.value.OrderKey, ordman.OrderStatus.Working);
                    if (bracketWorkingOrderList.Any())
                    {
                        Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders, 0), "Failed to cancel test orders."); // cleanup
                        return;
                    }

                }

                // verify Bracket order state
                Assert.IsTrue(bracketFinishedOrderList.Count() == 1, "Bracket order should have been 'completed'.");
                var bracketCompletedChildsList = await OrderUtilities.getChildOrderRecords(_order_service, bracketOrderResponse.value.OrderKey, ordman.OrderStatus.Completed, new TimeSpan(0, 1, 0));
                // This query combines Working and Completed with a bitwise OR, so a single request
                // asks for children in either status.
                var bracketWorkingChildsList  = await OrderUtilities.getChildOrderRecords(_order_service, bracketOrderResponse.value.OrderKey, ordman.OrderStatus.Working | ordman.OrderStatus.Completed, new TimeSpan(0, 1, 0));
                Assert.IsTrue(bracketCompletedChildsList.Any() || bracketWorkingChildsList.Any(), "Failed to get child orders of Bracket.");
                // Children without state are skipped. FilledQuantity is summed over both lists,
                // and the total must equal the parent quantity.
                var filledQty = bracketCompletedChildsList.Where(o => o.HasState)
                                            .Sum(o => o.State.FilledQuantity) 
                    + bracketWorkingChildsList.Where(o => o.HasState)
                                            .Sum(o => o.State.FilledQuantity);

                Assert.IsTrue(filledQty == bracketQty, $"Incorrect sum of child order quantities. {filledQty} expected {bracketQty}");
                // Only completed children are checked for size: each must have a quantity from 1
                // up to the parent quantity.
                Assert.IsTrue(bracketCompletedChildsList.Count() == bracketCompletedChildsList.Count(o => o.State.Quantity <= bracketQty && o.State.Quantity >= 1), "Child orders have incorrect sizes");

                // The parent recorded in testOrders is cancelled with the 0 argument. The
                // assertion requires the cancel call to report success.
                Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders, 0), "Failed to cancel test orders."); // cleanup
            }else{
                Log.Testing.error($"security is null: {GetType().Name}");
            }
        }
    }
}
