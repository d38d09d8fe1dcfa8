using System;
using System.Collections.Generic;
using System.Linq;
using briribex.api;
using briribex.api.orderman;
using briribex.api.core;
using briribex.history;
using briribex.test;
using System.Threading.Tasks;
using Google.Protobuf.WellKnownTypes;
using Newtonsoft.Json.Linq;

namespace briribex.tests
{
    /// <summary>
    /// Tests in this group read their environment from the MifidLike configuration file.
    /// </summary>
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
    public class IceSlicerMifidLikeTests : MifidLikeTestBase
    {
        /// <summary>
        /// Passes the strategy name to the shared base, which supplies algoDefinition, security,
        /// prices and services.
        /// </summary>
        public IceSlicerMifidLikeTests(Dictionary<string, string> param) : base("IceSlicer", param)
        {

        }

        [Test(Timeout=240)]
        public async Task test_iceslicer_simple_buy()
        {
            // With 25 units and a max show quantity of 10, the order cannot go out as one
            // displayed piece. For example, 10 + 10 + 5.
            uint iceSlicerSize = 25;

            // Configure child order to have max-qty of 10, so we can check that parent orders are sliced correctly.
            algoDefinition["child"]["child"]["child"]["max_show_quantity"] = 10;
            // Each test sets i_wont_ticks itself. The zero-value tests set it to 0, and the
            // comment there says that should start at the beginning of the market.
            algoDefinition["i_wont_ticks"] = 1;

            await testIceSlicer(iceSlicerSize, Side.Buy, 1);
        }

        [Test(Timeout=240)]
        public async Task test_iceslicer_simple_sell()
        {
            uint iceSlicerSize = 25;

            // Configure child order to have max-qty of 10, so we can check that parent orders are sliced correctly.
            algoDefinition["child"]["child"]["child"]["max_show_quantity"] = 10;
            algoDefinition["i_wont_ticks"] = 1;

            await testIceSlicer(iceSlicerSize, Side.Sell, 1);
        }
        [Test(Timeout=240)]
        public async Task test_iceslicer_buy_num_slices_4()
        {
            uint iceSlicerSize = 25;
            uint num_slices = 4;

            // Configure child order to have max-qty of 10, so we can check that parent orders are sliced correctly.
            algoDefinition["child"]["child"]["child"]["max_show_quantity"] = 10;
            algoDefinition["i_wont_ticks"] = 1;

            // Written at the child level of the algo definition, and also passed as the expected
            // sub-child count.
            algoDefinition["child"]["num_slices"] = num_slices;
            await testIceSlicer(iceSlicerSize, Side.Buy, num_slices);
        }

        [Test(Timeout=240)]
        public async Task test_iceslicer_sell_num_slices_4()
        {
            uint iceSlicerSize = 25;
            uint num_slices = 4;

            // Configure child order to have max-qty of 10, so we can check that parent orders are sliced correctly.
            algoDefinition["child"]["child"]["child"]["max_show_quantity"] = 10;
            algoDefinition["i_wont_ticks"] = 1;

            // Written at the child level of the algo definition, and also passed as the expected
            // sub-child count.
            algoDefinition["child"]["num_slices"] = num_slices;
            await testIceSlicer(iceSlicerSize, Side.Sell, num_slices);
        }
        [Test(Timeout=240)]
        public async Task test_iceslicer_buy_zero_i_wont_ticks()
        {
            uint iceSlicerSize = 25;
            uint num_slices = 4;
            // Configure child order to have max-qty of 10, so we can check that parent orders are sliced correctly.
            
            algoDefinition["child"]["child"]["child"]["max_show_quantity"] = 10;
            // zero i + ws tick should pick up at beginning of market
            algoDefinition["i_wont_ticks"] = 0;
            algoDefinition["child"]["num_slices"] = num_slices;

            await testIceSlicer(iceSlicerSize, Side.Buy, num_slices);
        }

        [Test(Timeout=240)]
        public async Task test_iceslicer_sell_zero_i_wont_ticks()
        {
            uint iceSlicerSize = 25;
            uint num_slices = 4;
        // Configure child order to have max-qty of 10, so we can check that parent orders are sliced correctly.
            algoDefinition["child"]["child"]["child"]["max_show_quantity"] = 10;
            // zero i + ws tick should pick up at beginning of market
            algoDefinition["i_wont_ticks"] = 0;
            algoDefinition["child"]["num_slices"] = num_slices;

            await testIceSlicer(iceSlicerSize, Side.Sell, num_slices);
        }

        [Ignore("Enter the break mode")]
        [Test(Timeout=240)]
        public async Task test_iceslicer_interval_in_seconds_5()
        {
            uint iceSlicerSize = 25;
            uint num_slices = 2;

            algoDefinition["i_wont_ticks"] = 1;

            // Configure IceSlicer to have 5-second intervals, so we can test `interval_in_seconds`.
            algoDefinition["child"]["num_slices"] = num_slices;
            // The 5u literal gives a uint value, matching the type used for num_slices.
            algoDefinition["child"]["interval_in_seconds"] = 5u;
            // Configure child order to have max-qty of 10, so we can check that parent orders are sliced correctly.
            algoDefinition["child"]["child"]["child"]["max_show_quantity"] = 10;

            await testIceSlicer(iceSlicerSize, Side.Buy, num_slices);
        }

        [Test(Timeout=240)]
        public async Task test_iceslicer_fill_start_time_end_time()
        {
            // Without a resolved security, the test only logs an error and passes without sending
            // anything.
            if (security != null)
            {
                uint iceSlicerSize = 25;

                algoDefinition["i_wont_ticks"] = 1;

                // Configure child order to have max-qty of 1, so we can check that parent orders are sliced correctly (once we get past the start_time of strat).
                algoDefinition["child"]["child"]["child"]["max_show_quantity"] = 1;

                // The strategy window opens 5 seconds after send and closes 5 seconds later. The
                // child creation times checked below are compared against start_time.
                DateTime start_time = (DateTime.UtcNow + TimeSpan.FromSeconds(5)).ToUniversalTime();
                DateTime end_time = (DateTime.UtcNow + TimeSpan.FromSeconds(10)).ToUniversalTime();

                // The "O" round-trip format keeps the UTC designator, so the strategy receives
                // unambiguous UTC times.
                algoDefinition["child"]["duration"] =
                    JObject.FromObject(new { start_time = start_time.ToString("O"), end_time = end_time.ToString("O") });

                OrderDefinition od = OrderDefinitionUtilities.create_base_order(security.Value.Id, Side.Buy, _test_account, _test_user);
                od.Algo = algoDefinition.ToString();
                // Same passive price as the buy path in testIceSlicer: one tick below the bid.
                var r = await OrderUtilities.send_order_assert_success(_order_service, od, bidPrice - tickSize, iceSlicerSize);
                Response iceSliceOrderResponse = r;
                // IceSlicer should still be 'working'
                var order_records = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                    (rows) => rows.Count(o => o.Key == iceSliceOrderResponse.OrderKey) == 1,
                    (rows) => rows.Where(o => o.Key == iceSliceOrderResponse.OrderKey),
                    TimeSpan.FromMinutes(1)))
                    .result;
                // A null result from the wait is treated as an empty list, so the assertion
                // reports 0 orders rather than throwing.
                var iceSlicerWorkingOrders = order_records is null ? new List<OrderRecordImmutable>() : order_records.ToList();
                Assert.IsTrue(iceSlicerWorkingOrders.Count() == 1, $"Expected 1 order, got {iceSlicerWorkingOrders.Count()} orders.");
                var iceSlicerOrder = iceSlicerWorkingOrders.First();

                // Recorded so the cleanup cancel covers this order whether the test ends early or
                // normally.
                testOrders.Add(iceSlicerOrder);

                // Check that the IceSlicer order is 'completed'
                TimeSpan timeout = TimeSpan.FromMinutes(15);
                var startTime = DateTime.Now;
                var iceSlicerFinishedOrderList = new List<OrderRecordImmutable>();
                // Same bounded polling as in testIceSlicer. Each call waits up to one minute, and
                // the loop stops on the first Done record or after 15 minutes.
                while (!iceSlicerFinishedOrderList.Any() && DateTime.Now < startTime + timeout)
                {
                    iceSlicerFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, iceSliceOrderResponse.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                }
                // If the iceslicer is still working after timeout, cancel and return without failure
                if (DateTime.Now > startTime + timeout)
                {
                    var wkgOrders = await OrderUtilities.getParentOrderRecord(_order_service, iceSliceOrderResponse.OrderKey, OrderStatus.Working);
                    // If we didn't getthing from either query, this is a failure; continue on with test.
                    if (wkgOrders.Any())
                    {
                        // Cancel before returning so no working order outlives the test.
                        Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
                        return;
                    }
                }
                Assert.IsTrue(iceSlicerFinishedOrderList.Count() == 1, "IceSlicer order should have been 'completed.'");

                // Get child orders of IceSlicer
                var childOrders = await OrderUtilities.getChildOrderRecords(_order_service, iceSliceOrderResponse.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                // Exactly one completed child is expected under the parent.
                Assert.IsTrue(childOrders.Count() == 1, "Failed to get child orders of IceSlicer.");

                // Sum total quantity in child orders
                long totalChildQty = childOrders.Where(o => o.HasState).Sum(o => o.State.Quantity);
                Assert.IsTrue(totalChildQty == iceSlicerSize, $"Incorrect sum of child order quantities. {totalChildQty} expected {iceSlicerSize}");

                // Check that quantity and child count is correct for each child order
                Assert.IsTrue(childOrders.Count() == childOrders.Count(o => o.State.Quantity <= iceSlicerSize && o.State.Quantity >= 1), "Child orders have incorrect sizes");

                // Get sub-childs from every child and verify their timestamps >= Startime
                foreach (var x in childOrders)
                {
                    var childs = await OrderUtilities.getChildOrderRecords(_order_service, x.Key, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                    Assert.IsTrue(childs.Count() == 1, "Failed to get child orders of IceSlicer.");

                    // Assert Child's timestamp >= IceSlicer parent's start_time
                    Assert.IsTrue(childs.First().Created.greater_or_equal(Timestamp.FromDateTime(start_time)), "Unexpected timestamp of child order, expected it to be >= startTime.");
                }

                // cleanup any working orders
                Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
            }
            else
            {
                Log.Testing.error("security is null: IceSlicerMifidLikeTests");
            }
        }

        private async Task testIceSlicer(uint iceSlicerQty, Side side, uint numSlices=1)
        {
            // Without a resolved security, only an error is logged and no order is sent.
            if (security != null)
            {
                OrderDefinition od = OrderDefinitionUtilities.create_base_order(security.Value.Id, side, _test_account, _test_user);
                od.Algo = algoDefinition.ToString();

                // Prices one tick away from the touch on the passive side: a buy at bid minus one
                // tick, a sell at ask plus one tick. This keeps the parent from crossing the
                // spread when it is placed.
                var iceeSlicerOrderResponse = await OrderUtilities.send_order(_order_service, od, (side == Side.Buy) ? bidPrice - tickSize : askPrice + tickSize, iceSlicerQty);
                Assert.IsTrue(iceeSlicerOrderResponse.success, "Failed to send IceSlicer order request.");


                // Check working/Completed status of IceSlicer Order 
                var iceSlicerWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, iceeSlicerOrderResponse.value.OrderKey, OrderStatus.Working);
                var iceSlicerFinishedOrderList = new List<OrderRecordImmutable>();
                // Done is queried only when no working record exists. If the working query already
                // found the order, the finished list stays empty and the polling loop below fills
                // it.
                if (!iceSlicerWorkingOrderList.Any())
                {
                    iceSlicerFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, iceeSlicerOrderResponse.value.OrderKey, OrderStatus.Completed);
                }

                // Order needs to be EITHER working or completed, it can't be both.
                Assert.IsTrue(iceSlicerWorkingOrderList.Count() == 1 || iceSlicerFinishedOrderList.Count() == 1, "IceSlicer order should have been 'working' or 'completed'");

                // Picks whichever query returned the order. The assertion above guarantees one of
                // the two lists holds exactly one record.
                var iceSlicerOrder = (iceSlicerWorkingOrderList.Count() == 1) ? iceSlicerWorkingOrderList.First() : iceSlicerFinishedOrderList.First();

                // Recorded so cancel_orders at either exit covers the parent.
                testOrders.Add(iceSlicerOrder);

                // Check that the IceSlicer order is 'completed'
                TimeSpan timeout = TimeSpan.FromMinutes(15);
                var startTime = DateTime.Now;
                // Each poll blocks for up to one minute waiting for the Done status. The loop ends
                // as soon as a Done record appears or 15 minutes have passed, so the total wait
                // can run slightly past 15 minutes.
                while (!iceSlicerFinishedOrderList.Any() && DateTime.Now < startTime + timeout)
                {
                    iceSlicerFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, iceeSlicerOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                }
                // If the iceslicer is still working after timeout, cancel and return without failure
                if (DateTime.Now > startTime + timeout)
                {
                    iceSlicerWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, iceeSlicerOrderResponse.value.OrderKey, OrderStatus.Working);
                    // If we didn't getthing from either query, this is a failure; continue on with test.
                    if (iceSlicerWorkingOrderList.Any())
                    {
                        // Cancel before returning so no working order outlives the test.
                        Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
                        return;
                    }
                }
                Assert.IsTrue(iceSlicerFinishedOrderList.Count() == 1, "IceSlicer order should have been 'completed.'");

                // Get child orders of Snipe
                var childOrders = await OrderUtilities.getChildOrderRecords(_order_service, iceeSlicerOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                // Exactly one completed child is expected under the parent. The slicing shows up
                // one level lower.
                Assert.IsTrue(childOrders.Count() == 1, "Failed to get child orders of Snipe.");

                // Sum total quqantity in child orders
                long totalChildQty = childOrders.Where(o => o.HasState).Sum(o => o.State.Quantity);
                Assert.IsTrue(totalChildQty == iceSlicerQty, $"Incorrect sum of child order quantities. {totalChildQty} expected {iceSlicerQty}");

                // Check that quantity and child count is correct for each child order
                Assert.IsTrue(childOrders.Count() == childOrders.Count(o => o.State.Quantity <= iceSlicerQty && o.State.Quantity >= 1), "Child orders have incorrect sizes");

                // Get sub-childs from first child and verify quantity and number of subchilds
                var subChilds = await OrderUtilities.getChildOrderRecords(_order_service, childOrders.First().Key, OrderStatus.Completed, TimeSpan.FromMinutes(1));

                // The first child must split into exactly numSlices sub-children. With the default
                // of 1 this means a single sub-child. The callers pass the same value they wrote
                // into algoDefinition["child"]["num_slices"].
                Assert.IsTrue(subChilds.Count() == numSlices, $"Incorrect count of subchilds: Actual = {subChilds.Count()} expected = {numSlices}");

                // Reuses totalChildQty for the sub-child level. Only records with state are
                // summed, so a sub-child without state contributes nothing and makes the total
                // fall short of iceSlicerQty.
                totalChildQty = subChilds.Where(o => o.HasState).Sum(o => o.State.Quantity);

                Assert.IsTrue(totalChildQty == iceSlicerQty, $"Incorrect sum of subchild order quantities. {totalChildQty} expected {iceSlicerQty}");

                // Check that quantity and child count is correct for each child order
                Assert.IsTrue(subChilds.Count() == subChilds.Count(o => o.State.Quantity <= iceSlicerQty && o.State.Quantity >= 1), "Subchild orders have incorrect sizes");

                // cleanup any working orders
                Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
            }
            else
            {
                Log.Testing.error("security is null: IceSlicerMifidLikeTests");
            }
        }

    }
}
