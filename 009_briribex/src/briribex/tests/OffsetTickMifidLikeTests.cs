/*
 * Runs system tests of the OffsetTick algo: each test writes its settings into the inherited
 * algoDefinition JSON, copies that JSON as text into a parent order and sends the order one tick
 * away from the touch. testOffSetTickOrder then polls the order service until the parent is
 * working or completed, waits up to fifteen minutes for completion, and checks that the completed
 * children add up to the sent quantity. Parents are added to the inherited testOrders list, which
 * is handed to cancel_orders at the end. The CANCEL test uses its own flow and accepts a parent
 * that ends Canceled or Completed.
 */
using briribex.api;
using briribex.api.orderman;
using briribex.test;
using Google.Protobuf.WellKnownTypes;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using briribex.api.core;
using Newtonsoft.Json.Linq;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
    public class OffsetTickMifidLikeTests : MifidLikeTestBase
    {
        public OffsetTickMifidLikeTests(Dictionary<string, string> param) : base("OffsetTick", param) {}

        [Test(Timeout = 1200u)]
        public async Task test_offsettick_simple_buy()
        {
            // Passed as the last argument of send_order, and the child quantities are later
            // checked to sum to it, so it serves as the order size (25) rather than a tick count.
            var offsetTicks = 25u;

            // SparkOrderRequest parameters for 'OffSetTick'
            setOrderParameters(1, true, "NO_CHANGE");
            // Buys at bid minus one tick, so the parent starts passive instead of crossing the
            // book.
            await testOffSetTickOrder(offsetTicks, Side.Buy);
        }

        [Test(Timeout = 1200u)]
        public async Task test_offsettick_simple_sell()
        {
            uint offsetTicks = 25u;

            // SparkOrderRequest parameters for 'OffSetTick'
            setOrderParameters(1, true, "NO_CHANGE");
            // Sells at ask plus one tick, the mirror of the buy test.
            await testOffSetTickOrder(offsetTicks, Side.Sell);
        }

        [Test(Timeout = 240u)]
        public async Task test_offsettick_buy_trade_toward_behavior_cancel()
        {
            uint offsetTicks = 25u;

            // SparkOrderRequest parameters for 'OffSetTick'
            setOrderParameters(1, true, "CANCEL");

            // setup and send to Algo
            OrderDefinition offSetTickOrderDef = OrderDefinitionUtilities.create_base_order(security.Value.Id, Side.Buy, _test_account, _test_user);
            // The settings must be written before this ToString, because the order carries a text
            // copy of the JSON at that moment.
            offSetTickOrderDef.Algo = algoDefinition.ToString();
            // Example: bid 100.00 and tick size 0.01 give 99.99, one tick below the best bid.
            double orderPrice = bidPrice - tickSize;
            Response offSetTickOrderResponse = await OrderUtilities.send_order_assert_success(_order_service, offSetTickOrderDef, orderPrice, offsetTicks);

            // Planned behavior is that 'Trade_toward' check will force a parent cancel due to this 'Trade'.
            // Generate a 'Trade' and order status filter on the parent orders (filters use the acceptor order id to match)
            await Task.Delay(2000); // give time for algo order to reach spark
            // Waits up to one minute until exactly one row carries the parent's key; the second
            // lambda selects those rows as the result.
            var filteredOrders = (await OrderUtilities.wait_for_filtered_orders(_order_service, 
                rows => rows.Count(o => o.Key == offSetTickOrderResponse.OrderKey) == 1,
                rows => rows.Where(o => o.Key == offSetTickOrderResponse.OrderKey),
                new TimeSpan(0, 1, 0))
                ).result;

            // A null result becomes an empty list, so the count assertion below reports 0 orders
            // instead of throwing.
            List<OrderRecordImmutable> offSetTickOrderList = filteredOrders != null ? filteredOrders.ToList() : new List<OrderRecordImmutable>();
            Assert.IsTrue(offSetTickOrderList.Count() == 1, $"Expected 1 order, got {offSetTickOrderList.Count()} orders.");

            // Check final orders, only 1 order should exist, the canceled parent
            var orderRecord = offSetTickOrderList.First();
            // Either end state passes: the algo may cancel the parent on the trade, or the parent
            // may have filled before that.
            Assert.IsTrue(orderRecord.HasState &&
                (orderRecord.State.Status == OrderStatus.Canceled || orderRecord.State.Status == OrderStatus.Completed),
                $"Order status should be 'Canceled(Unexpected child cancel)' or Completed: {orderRecord}");
        }

        [Test(Timeout = 1200u)]
        public async Task test_offsettick_buy_trade_toward_behavior_reprice()
        {
            uint offsetTicks = 25u;

            // SparkOrderRequest parameters for 'OffSetTick'
            setOrderParameters(1, true, "REPRICE");
            // Same flow as the simple buy; only the trade_toward_behavior value differs.
            await testOffSetTickOrder(offsetTicks, Side.Buy);
        }

        public async Task testOffSetTickOrder(uint offSetTickQty, Side side)
        {
            // Without a security the method only logs an error and sends nothing.
            if (security.HasValue)
            {
                // setup and send to Algo
                OrderDefinition offSetTickOrderDef = OrderDefinitionUtilities.create_base_order(security.Value.Id, side, _test_account, _test_user);
                offSetTickOrderDef.Algo = algoDefinition.ToString();
                // Side picks the price: buys at bid - tickSize, sells at ask + tickSize, both one
                // tick outside the touch.
                var response = await OrderUtilities.send_order(_order_service, offSetTickOrderDef, side == Side.Buy ? bidPrice - tickSize : askPrice + tickSize, offSetTickQty);
                Assert.IsTrue(response.success, "Failed to send OffSetTick order request.");

                // Get algocore's child orders, check to make sure the orders were sent (should be similar when sending to algocore for execution).
                var offSetTickWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, response.value.OrderKey, OrderStatus.Working);
                var offSetTickFinishedOrderList = new List<OrderRecordImmutable>();
                if (!offSetTickWorkingOrderList.Any())
                {
                    offSetTickFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, response.value.OrderKey, OrderStatus.Completed);
                }
                // Exactly one parent must be found in one of the two lists.
                Assert.IsTrue(offSetTickWorkingOrderList.Count() == 1 || offSetTickFinishedOrderList.Count() == 1, "OffSetTick order should have been 'working' or 'completed'");
                // Prefers the working record; otherwise the completed list must hold the single
                // record.
                var offSetTickWorkingOrder = offSetTickWorkingOrderList.Count() == 1 ? offSetTickWorkingOrderList.First() : offSetTickFinishedOrderList.First();
                // Adding the parent to testOrders lets cancel_orders clean it up at the end or on
                // the timeout path.
                testOrders.Add(offSetTickWorkingOrder);

                // test timeout
                var timeout = new TimeSpan(0, 15, 0);
                var startTime = DateTime.Now;
                // Polls for completion for up to fifteen minutes; each call is given a one-minute
                // wait, so one pass can take about that long.
                while (!offSetTickFinishedOrderList.Any() && DateTime.Now < startTime + timeout)
                {
                    offSetTickFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, response.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                }
                // After the deadline, a parent still working is cancelled and the method returns
                // without checking its children.
                if (DateTime.Now > startTime + timeout)
                {
                    offSetTickWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, response.value.OrderKey, OrderStatus.Working);
                    if (offSetTickWorkingOrderList.Any())
                    {
                        Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
                        return;
                    }
                }
                // Reached when the parent completed, or when the deadline passed and no working
                // parent was found; in the second case this assertion fails if completion was
                // never seen.
                Assert.IsTrue(offSetTickFinishedOrderList.Count() == 1, "OffSetTick order should have been 'completed'.");

                // Wait for the working orders to be filled. Get all credited/traded order records and check their sum qty.
                var offSetTickChildOrders = await OrderUtilities.getChildOrderRecords(_order_service, response.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                Assert.IsTrue(offSetTickChildOrders.Any(), "Failed to get child orders of OffSetTick.");
                // Sums State.Quantity over children that have a state; example: children of 10, 10
                // and 5 give 25, which matches an order of 25.
                var totalVolume = offSetTickChildOrders.Where(o => o.HasState).Sum(o => o.State.Quantity);
                Assert.IsTrue(totalVolume == offSetTickQty, $"Incorrect sum of child order quantities. {totalVolume} expected {offSetTickQty}");
                // Each child must size between 1 and the full order quantity, so a single child
                // for the whole order still passes.
                Assert.IsTrue(offSetTickChildOrders.Count() == offSetTickChildOrders.Count(o => o.State.Quantity <= offSetTickQty && o.State.Quantity >= 1), $"Child orders have incorrect sizes.");

                // Cancel all test orders.
                Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
            }
            else
            {
                Log.Testing.error("security is null: OffsetTickMifidLikeTests");
            }
        }
        /// <summary>
        /// Writes into the shared algoDefinition, so the values stay in place for any order built
        /// later from the same instance; tick_offset is always 1 and enable_imbalance always true
        /// in these tests.
        /// </summary>
        private void setOrderParameters(int tickOffset, bool enableImbalance, string tradeTowardBehavior)
        {
            algoDefinition["tick_offset"] = tickOffset;
            algoDefinition["child"]["enable_imbalance"] = enableImbalance;
            algoDefinition["child"]["trade_toward_behavior"] = tradeTowardBehavior;

        }

    }
}
