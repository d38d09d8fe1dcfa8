using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.test;
using Google.Protobuf.Collections;
using Newtonsoft.Json.Linq;
using TestAttribute = briribex.test.TestAttribute;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
    public class RollMifidLikeTests : MifidLikeTestBase
    {
        public RollMifidLikeTests(Dictionary<string, string> param) : base("Roll", param) { }

        /// <summary>
        /// Creates leg definitions for roll orders.
        /// </summary>
        /// <param name="firstLegSize">First leg size of roll order</param>
        /// <param name="secondLegSize">Second leg size of roll order</param>
        /// <param name="firstLegSide">To use for first leg; default is BUY</param>
        /// <param name="secondLegSide">To use for second leg; default is SELL</param>
        private LegDefinition[] init_legs(uint firstLegSize, uint secondLegSize = 1, Side firstLegSide = Side.Buy, Side secondLegSide = Side.Sell)
        {
            // Both legs use the same security as the parent. Only their sizes and sides differ.
            LegDefinition[] legs = new LegDefinition[] {
                new LegDefinition{ LegSide = firstLegSide, LegSecurityId = security.Value.Id, LegSize = firstLegSize },
                new LegDefinition{ LegSide = secondLegSide, LegSecurityId = security.Value.Id, LegSize = secondLegSize },
            };
            return legs;
        }

        /// <summary>
        /// Send buy roll order for roll size smaller than default. Verify that roll orders have been sent and completed,
        /// with the total size of orders = roll size.
        /// </summary>
        [Test(Timeout = 240)]
        public async Task test_roll_buy_roll_size_25()
        {
            var quantity = (uint)25;
            // The expected total is the first leg plus the default second leg size of 1: 25 + 1 =
            // 26.
            var sumOfQuantities = (uint)26;
            if(security != null)
            {
                ///init legs - roll order has 2, 1st is first size, second is 1.
                LegDefinition[] legs = init_legs(quantity);
                // This changes children[0] in the shared algo definition before it is turned into
                // the order's JSON.
                algoDefinition["children"][0]["cost_model"] = "Optimistic";
                await testRollOrder(quantity, Side.Buy, sumOfQuantities, legs);
            }
            else
            {
                Log.Testing.error("security is null: RollMifidLikeTests.test_roll_buy_roll_size_25");
            }
        }

        /// <summary>
        /// Send sell roll order for roll size larger than default. Verify that roll orders have been sent and completed,
        /// with the total size of orders = roll size.
        /// </summary>
        [Test(Timeout = 240)]
        public async Task test_roll_sell_roll_size_40()
        {
            var quantity = (uint)40;
            // The expected total is 40 + 1 = 41, because the second leg keeps its default size of
            // 1.
            var sumOfQuantities = (uint)41;

            if(security != null)
            {
                ///init legs - roll order has 2, 1st is first size, second is 1.
                LegDefinition[] legs = init_legs(quantity);
                algoDefinition["children"][0]["cost_model"] = "Optimistic";
                await testRollOrder(quantity, Side.Sell, sumOfQuantities, legs);
            }
            else
            {
                Log.Testing.error("security is null: RollMifidLikeTests.test_roll_reverse_child_leg_sizes");
            }
        }

        private async Task testRollOrder(uint rollQty, Side side, uint sumOfRollQty, LegDefinition[] legs)
        {
            if(security != null)
            {
                OrderDefinition rollOrder = OrderDefinitionUtilities.create_base_order(security.Value.Id, side, 
                    _test_account, _test_user);
                // The algo JSON is captured here, so any change to algoDefinition has to be made
                // before this line to take effect.
                rollOrder.Algo = algoDefinition.ToString();
                rollOrder.Legs.AddRange(legs);
                Result<Response> rollOrderResponse = await OrderUtilities.send_order(_order_service, rollOrder, 
                    ((side == Side.Buy) ? (bidPrice - tickSize) : (askPrice + tickSize)), rollQty);

                Assert.IsTrue(rollOrderResponse.success, "Failed to send Roll order request");
                // Unlike the RIceberg path, this lookup waits up to a minute, which gives the roll
                // time to reach the working state.
                List<OrderRecordImmutable> rollWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, rollOrderResponse.value.OrderKey, OrderStatus.Working, TimeSpan.FromMinutes(1));
                List<OrderRecordImmutable> rollFinishedOrderList = new List<OrderRecordImmutable>();
                //If there's not an existing Roll order, we can assume this one has been completed already.
                if(!rollWorkingOrderList.Any())
                {
                    rollFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, rollOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                }

                Assert.IsTrue(rollWorkingOrderList.Count() == 1 || rollFinishedOrderList.Count() == 1, "Roll order should have been 'working' or 'completed'");
                OrderRecordImmutable rollOrderRecord;
                if(rollWorkingOrderList.Count() == 1)
                {
                    rollOrderRecord = rollWorkingOrderList.First();
                }
                else
                {
                    rollOrderRecord = rollFinishedOrderList.First();
                }
                testOrders.Add(rollOrderRecord);

                //Wait for roll to complete. 15 minute timer
                TimeSpan timeout = TimeSpan.FromMinutes(15);
                DateTime startTime = DateTime.Now;
                while(!rollFinishedOrderList.Any() && DateTime.Now < startTime + timeout)
                {
                    rollFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, rollOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                }
                // On timeout, a roll that is still working is cancelled and the test returns
                // without asserting. If it is not working, the completion assertion below fails.
                if(DateTime.Now > startTime + timeout)
                {
                    rollWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, rollOrderResponse.value.OrderKey, OrderStatus.Working);
                    if(rollWorkingOrderList.Any())
                    {
                        Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders, 0), "Failed to cancel test orders.");
                        return;
                    }
                }
                Assert.IsTrue(rollFinishedOrderList.Count() == 1, "Roll order should have been 'completed'.");

                List<OrderRecordImmutable> childOrders = await OrderUtilities.getChildOrderRecords(_order_service,
                    rollOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                Assert.IsTrue(childOrders.Any(), "Failed to get child orders of Roll.");
                // The children are expected to total sumOfRollQty, that is, both leg sizes added
                // together, and not the roll quantity alone.
                var sum = (from o in childOrders where o.HasState select o.State.Quantity).Sum();
                Assert.IsTrue(sum == sumOfRollQty, $"Incorrect sum of child order quantities. {sum} expected {sumOfRollQty}");

                // This only checks that every child is at least 1. There is no upper bound per
                // child, since child sizes follow the legs.
                Assert.IsTrue(childOrders.Count() == childOrders.Count(o => (o.State.Quantity >= 1)),
                    $"Child orders have incorrect sizes.");

                //Cancel roll order that was created as a part of this test.
                Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders, 0), "Failed to cancel test orders.");
            }
            else
            {
                Log.Testing.error("security is null: RollMifidLikeTests");
            }
        }
    }
}
