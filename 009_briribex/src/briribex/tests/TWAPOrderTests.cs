/*
 * Runs system tests that send a time-sliced parent order through the order service and check,
 * slice by slice, the child orders it spawns against a fixed one-tick market. Each test first
 * calls prepareBidAskOrders to rest a bid and an ask one tick apart. It then builds a nested algo
 * definition with createTWAPOrderDefinition, sometimes patching fields of the parsed JSON, sends
 * it, and polls with wait_for_filtered_orders for the states, prices and quantities it expects.
 * Slice loops remember the keys of children already matched, so each pass must find a new child,
 * and they sleep one interval between passes. Orders the tests create go into the shared
 * test_orders list, which is cancelled at the end of each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;

using briribex.api;
using briribex.api.core;
using briribex.api.orderman;

using briribex.history;
using briribex.test;
using briribex.tests.utils;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;



namespace briribex.tests
{
	/// <summary>
	/// Runs as a system test with the configuration file named here; every test shares
	/// _order_service, _test_account, _test_user and securityImmutable, and checks fills as exact
	/// counts.
	/// </summary>
	[TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/NoSimMD.conf")]
    public class TWAPOrderTests : NormalSystemTestBase
    {
		/// <summary>
		/// The parameter dictionary goes unchanged to the base constructor; this class declares no
		/// fields of its own.
		/// </summary>
		public TWAPOrderTests(Dictionary<string, string> param)
			: base(param)
		{ }

		/// <summary>
		/// Builds an order definition whose Algo holds a JSON chain nested through "child" keys:
		/// TimeSlice, then Offset, Payup, LimitPrice and finally Limit. intervalInSeconds and
		/// orderSizeOverride set the TimeSlice level and tickOffset sets Offset; every other value
		/// is fixed here. Tests that need other values parse Algo back and overwrite fields by
		/// path. Those paths count levels: algo["child"]["child"] is the Payup node and one more
		/// ["child"] is LimitPrice. Inserting or reordering a level would silently retarget those
		/// edits.
		/// </summary>
		private static OrderDefinition createTWAPOrderDefinition(uint securityId, Side side, ( string account, uint accountId ) account,
            ( string user, uint userId ) user, uint intervalInSeconds = 1, uint orderSizeOverride = 1, int tickOffset = 0)
		{
			 // The base definition carries security, side, account and user; the algo string
			 // attached below is the only thing this method adds to it.
			 var order_def = OrderDefinitionUtilities.create_base_order(securityId, side, account, user);

             var twap_algo = OrderDefinitionUtilities.create_algo("TimeSlice");
             // Tests pass 5 or 10 here and sleep that same number of seconds between slice checks,
             // so the two values have to change together.
             twap_algo["interval_in_seconds"] = intervalInSeconds;
             // Each test's expected child quantity equals this value except for a remainder slice.
             // With 3 and a total of 25, tests expect eight children of 3 and a last one of 1.
             twap_algo["order_size_override"] = orderSizeOverride;
             twap_algo["impact_model"] = "Schedule";
             // duration is a separate object so that tests can reach max_duration_in_minutes
             // through algo["duration"]; the value here is 0, and the time-limited tests raise it
             // to 1.
             twap_algo["duration"] = new JObject();
             twap_algo["duration"]["max_duration_in_minutes"] = 0;
             twap_algo["child"] = OrderDefinitionUtilities.create_algo("Offset");
             // test_twap_payup_buy passes -1 here and then expects children to complete one tick
             // above the bid instead of resting at it.
             twap_algo["child"]["tick_offset"] = tickOffset;
             twap_algo["child"]["child"] = OrderDefinitionUtilities.create_algo("Payup");
             // The Imbalance tests replace this through algo["child"]["child"]["payup_model"];
             // with "None" the simple tests expect their children to rest unfilled at the bid.
             twap_algo["child"]["child"]["payup_model"] = "None";
             twap_algo["child"]["child"]["success_probability"] = 0.6;
             twap_algo["child"]["child"]["opposite_size_ratio"] = 1.5;
             twap_algo["child"]["child"]["opposite_size_raw"] = 0;
             twap_algo["child"]["child"]["child"] = OrderDefinitionUtilities.create_algo("LimitPrice");
             twap_algo["child"]["child"]["child"]["limit_price"] = 0;
             // The limit-price tests set should_limit to true and limit_price to one tick below
             // the bid together; with the values here, children in the other tests are expected at
             // the bid.
             twap_algo["child"]["child"]["child"]["should_limit"] = false;
             twap_algo["child"]["child"]["child"]["child"] = OrderDefinitionUtilities.create_algo("Limit");

             // JObject.ToString writes indented JSON text into Algo, so a test that wants a
             // different value must parse the string, change the object and assign the string
             // again.
             order_def.Algo = twap_algo.ToString();

             return order_def;
		}

		/// <summary>
		/// Sends a 25-lot buy with a 5-second interval and slices of 3, and expects nine successive
		/// non-visible children at the bid: eight of 3 and one of 1. A crossing sell then fills the
		/// book at the bid, after which the parent must reach Completed.
		/// </summary>
		[Test(Timeout = 120)]
		public async Task test_twap_simple_buy()
		{
            double bidPrice = 20;
            // The tick size is looked up at the bid price and the ask is placed exactly one tick
            // higher, so no tradable price lies between the two resting orders.
            double tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
            double askPrice = bidPrice + tickSize;

            // Rests a bid of 25 at bidPrice and an ask of 25 at askPrice before the parent is
            // sent, and registers both for the final cancel.
            await prepareBidAskOrders(bidPrice, askPrice, tickSize);

            // Act 1: send buy order that executes in time slices of 5 seconds
            var order_def = createTWAPOrderDefinition(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user, 5, 3);
            // The 25 here is the total the slice loop splits up: 8 × 3 + 1 = 25. The loop still
            // expects every child at bidPrice, not at this price half a unit below it.
            var twapOrderResponse = await OrderUtilities.send_order(_order_service, order_def, bidPrice - 0.5, 25);
            Assert.IsTrue(twapOrderResponse.success, "Failed to send twap order request.");

            // Waits until exactly one row with the parent's key is Working. A null result becomes
            // an empty sequence, so the Count() assertion below fails with its own message instead
            // of throwing ArgumentNullException.
            var orderStateRows = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == twapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => rows.Where(o => o.Key == twapOrderResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(orderStateRows.Count() == 1, "TWAP order should have been 'working'");
            var twapOrderImmutable = orderStateRows.First();
            // Adding the parent puts it in the set given to the final cancel_orders call, next to
            // the prepared bid and ask.
            this.test_orders.Add(twapOrderImmutable);

            // Holds the keys of children already matched; each pass excludes them, so a pass can
            // only succeed on a child it has not seen.
            var prevChildIds = new List<uint>() { };

            // Nine passes cover the 25-lot: passes 0 to 7 expect 3 each (24 in total) and pass 8
            // expects the remaining 1.
            for (var i = 0; i < 9; i++)
            {
                uint expectedQty = i < 8 ? (uint)3 : 1;
                // The predicate and the selector repeat the same five conditions, so the count
                // that ends the wait and the rows handed back agree. The wait ends once at least
                // one fresh, non-visible child is Working at the bid with the expected quantity.
                var r = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                    rows => rows.Count(o =>
                        (o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible) &&
                        o.State.Status == OrderStatus.Working &&
                        TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize) &&
                        !prevChildIds.Contains(o.Key) &&
                        o.State.Quantity == expectedQty) >= 1,
                    rows => rows.Where(o =>
                        (o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible) &&
                        o.State.Status == OrderStatus.Working &&
                        TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize) &&
                        !prevChildIds.Contains(o.Key) &&
                        o.State.Quantity == expectedQty))).result ?? Enumerable.Empty<OrderRecordImmutable>();

                // The wait needs only one match, but this asserts exactly one, so two fresh
                // matching children inside a single interval fail the test.
                Assert.IsTrue(r.Count() == 1, "There are more orders than expected.");
                // Recording the key before the sleep keeps the next pass from matching this same
                // child again.
                prevChildIds.Add(r.First().Key);

                // Blocks for one full 5-second interval so the next pass looks for the next slice;
                // the nine passes therefore take at least 45 seconds.
                Thread.Sleep(5000);
            }

            //
            // send sell to clear out the twap order
            //

            var sellOrder_def = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            // 50 is the prepared bid's 25 plus the TWAP children's 25, all resting at bidPrice.
            // The wait below requires this sell to end Completed at that price.
            var askFillOrderResponse = await OrderUtilities.send_order(_order_service, sellOrder_def, bidPrice, 50);
            Assert.IsTrue(askFillOrderResponse.success, "Failed to send order to cross twap.");

            var bid_order_rows = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == askFillOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Completed && TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize)) == 1,
                rows => rows.Where(o => o.Key == askFillOrderResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(bid_order_rows.Count() == 1, "Ask order should have been 'completed'");

            // A fixed 2-second pause separates the sell's completion from the poll of the parent's
            // state.
            Thread.Sleep(2000);

            // The selector also filters on Completed, so the row returned is the parent's final
            // state and not an earlier Working row.
            var twap_order_rows = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == twapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                rows => rows.Where(o => o.Key == twapOrderResponse.value.OrderKey && o.State.Status == OrderStatus.Completed))).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(twap_order_rows.Count() == 1, "TWAP order should have been 'completed.'");

            // Cancels everything gathered in test_orders, including the prepared bid and ask; the
            // assertion fails if cancel_orders returns false.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, this.test_orders), "Failed to cancel test orders.");

        }


        /// <summary>
        /// Same setup and schedule as the simple buy, but with tick_offset set to -1. Each child is
        /// expected to complete at bidPrice + tickSize, the prepared ask's price, so no crossing
        /// order is sent.
        /// </summary>
        [Test(Timeout = 120)]
        public async Task test_twap_payup_buy()
        {
            double bidPrice = 20;
            double tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
            double askPrice = bidPrice + tickSize;

            await prepareBidAskOrders(bidPrice, askPrice, tickSize);

            // Act 1: send buy order that executes in time slices of 5 seconds
            var order_def = createTWAPOrderDefinition(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user, 5, 3, -1);
            var twapOrderResponse = await OrderUtilities.send_order(_order_service, order_def, bidPrice - 0.5, 25);
            Assert.IsTrue(twapOrderResponse.success, "Failed to send twap order request.");

            var orderStateRows = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == twapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => rows.Where(o => o.Key == twapOrderResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(orderStateRows.Count() == 1, "TWAP order should have been 'working'");
            var twapOrderImmutable = orderStateRows.First();
            this.test_orders.Add(twapOrderImmutable);

            var prevChildIds = new List<uint>() { };
            // Nine passes again, eight children of 3 and one of 1, adding up to the 25 sent.
            for (var i = 0; i < 9; i++)
            {
                uint expectedQty = i < 8 ? (uint)3 : 1;
                // Children are matched as Completed one tick above the bid, which is the prepared
                // ask's price. That ask offers 25, exactly the TWAP's total, so every slice can
                // fill against it.
                var r = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                    rows => rows.Count(o =>
                        (o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible) &&
                        o.State.Status == OrderStatus.Completed &&
                        TestUtils.test_price_equality(o.State.Price, bidPrice + tickSize, tickSize) &&
                        !prevChildIds.Contains(o.Key) &&
                        o.State.Quantity == expectedQty) >= 1,
                    rows => rows.Where(o =>
                        (o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible) &&
                        o.State.Status == OrderStatus.Completed &&
                        TestUtils.test_price_equality(o.State.Price, bidPrice + tickSize, tickSize) &&
                        !prevChildIds.Contains(o.Key) &&
                        o.State.Quantity == expectedQty))).result ?? Enumerable.Empty<OrderRecordImmutable>();

                Assert.IsTrue(r.Count() == 1, "There are more orders than expected.");
                prevChildIds.Add(r.First().Key);

                Thread.Sleep(5000);
            }

            // With no crossing order in this test, the parent has to reach Completed from its own
            // filled children alone.
            var twap_order_rows = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == twapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                rows => rows.Where(o => o.Key == twapOrderResponse.value.OrderKey && o.State.Status == OrderStatus.Completed))).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(twap_order_rows.Count() == 1, "TWAP order should have been 'completed.'");

            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, this.test_orders), "Failed to cancel test orders.");
        }


        /// <summary>
        /// Lets four children of 3 go Working, cancels the parent, and checks that the parent and
        /// all four children end Canceled.
        /// </summary>
        [Test(Timeout = 120)]
        public async Task test_twap_cancel_during_execution()
        {
            double bidPrice = 20;
            double tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
            double askPrice = bidPrice + tickSize;

            await prepareBidAskOrders(bidPrice, askPrice, tickSize);

            // Act 1: send buy order that executes in time slices of 5 seconds
            var order_def = createTWAPOrderDefinition(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user, 5, 3);
            var twapOrderResponse = await OrderUtilities.send_order(_order_service, order_def, bidPrice - 0.5, 25);
            Assert.IsTrue(twapOrderResponse.success, "Failed to send twap order request.");

            var twap_order_rows = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == twapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => rows.Where(o => o.Key == twapOrderResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(twap_order_rows.Count() == 1, "TWAP order should have been 'working'");
            var twapOrderImmutable = twap_order_rows.First();
            this.test_orders.Add(twapOrderImmutable);

            var prevChildIds = new List<uint>() { };
            // Only four passes: 4 × 3 = 12 of the 25 are posted before the cancel, so the parent
            // is still partway through its schedule.
            for (var i = 0; i < 4; i++)
            {
                // The remainder slice of 1 would come only after eight children of 3, so every
                // child seen here has quantity 3.
                uint expectedQty = 3;
                var r = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                    rows => rows.Count(o =>
                        (o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible) &&
                        o.State.Status == OrderStatus.Working &&
                        TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize) &&
                        !prevChildIds.Contains(o.Key) &&
                        o.State.Quantity == expectedQty) >= 1,
                    rows => rows.Where(o =>
                        (o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible) &&
                        o.State.Status == OrderStatus.Working &&
                        TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize) &&
                        !prevChildIds.Contains(o.Key) &&
                        o.State.Quantity == expectedQty))).result ?? Enumerable.Empty<OrderRecordImmutable>();

                Assert.IsTrue(r.Count() == 1, "There are more orders than expected.");
                prevChildIds.Add(r.First().Key);

                // We only want to wait for the last one so we can cancel it
                if (i < 3)
                {
                    // The pause is 100 ms longer than the 5-second interval used elsewhere.
                    Thread.Sleep(5100);
                }
            }

            // Cancels only the parent, using the row captured when it went Working. The children
            // are not named here, so the test expects their Canceled states to come from the
            // parent's cancellation.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, twap_order_rows, 0), "");

            // Reuses twap_order_rows for the parent's Canceled row; the selector keeps only
            // Canceled rows.
            twap_order_rows = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == twapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Canceled) == 1,
                rows => rows.Where(o => o.Key == twapOrderResponse.value.OrderKey && o.State.Status == OrderStatus.Canceled))).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(twap_order_rows.Count() == 1, "TWAP order should have been 'cancelled.'");

            // Each of the four recorded child keys must reach Canceled; a child that filled or
            // stayed Working leaves its wait without a match, and the assertion fails.
            foreach (var orderKey in prevChildIds)
            {
                Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service,
                    rows => rows.Count(o => o.Key == orderKey && o.HasState && o.State.Status == OrderStatus.Canceled) == 1,
                    rows => rows.Where(o => o.Key == orderKey && o.State.Status == OrderStatus.Canceled))).result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "TWAP child order should have been 'cancelled.'");
            }

            // The parent is already Canceled at this point; the sweep still includes it along with
            // the prepared bid and ask.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, this.test_orders), "Failed to cancel test orders.");
        }

        /// <summary>
        /// Cancels only the first of four Working children and checks that the parent stays
        /// Working. It then cancels the parent and expects every child, the first one included, to
        /// show Canceled.
        /// </summary>
        [Test(Timeout = 120)]
        public async Task test_twap_cancel_child_during_execution()
        {
            double bidPrice = 20;
            double tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
            double askPrice = bidPrice + tickSize;

            await prepareBidAskOrders(bidPrice, askPrice, tickSize);

            // Act 1: send buy order that executes in time slices of 5 seconds
            var order_def = createTWAPOrderDefinition(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user, 5, 3);
            var twapOrderResponse = await OrderUtilities.send_order(_order_service, order_def, bidPrice - 0.5, 25);
            Assert.IsTrue(twapOrderResponse.success, "Failed to send twap order request.");

            var twap_order_rows = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == twapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => rows.Where(o => o.Key == twapOrderResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(twap_order_rows.Count() == 1, "TWAP order should have been 'working'");
            var twapOrderImmutable = twap_order_rows.First();
            this.test_orders.Add(twapOrderImmutable);

            var prevChildIds = new List<uint>() { };

            // Same four passes of 3 as the parent-cancel test, recording each child's key in
            // order.
            for (var i = 0; i < 4; i++)
            {
                uint expectedQty = 3;
                var r = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                    rows => rows.Count(o =>
                        (o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible) &&
                        o.State.Status == OrderStatus.Working &&
                        TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize) &&
                        !prevChildIds.Contains(o.Key) &&
                        o.State.Quantity == expectedQty) >= 1,
                    rows => rows.Where(o =>
                        (o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible) &&
                        o.State.Status == OrderStatus.Working &&
                        TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize) &&
                        !prevChildIds.Contains(o.Key) &&
                        o.State.Quantity == expectedQty))).result ?? Enumerable.Empty<OrderRecordImmutable>();

                Assert.IsTrue(r.Count() == 1, "There are more orders than expected.");
                prevChildIds.Add(r.First().Key);

                // We only want to wait for the last one so we can cancel it
                if (i < 3)
                {
                    Thread.Sleep(5000);
                }
            }

            // An empty order list together with the first child's key targets that one child; the
            // parent and the other three children are not named.
            Assert.IsTrue(
                await OrderUtilities.cancel_orders(
                    _order_service, new List<OrderRecordImmutable>() { }, prevChildIds[0]), "");

            // 
            // Need to wait for the interval to elapse for twap to resume.
            //

            var orderStateRows = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == prevChildIds[0] && o.HasState && o.State.Status == OrderStatus.Canceled) == 1,
                rows => rows.Where(o => o.Key == prevChildIds[0] && o.State.Status == OrderStatus.Canceled), null)).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(orderStateRows.Count() == 1, "TWAP child order should have been 'cancelled.'");

            // The parent must still be Working after losing one child; if it was cancelled or
            // completed along with that child, this assertion fails.
            var twap_working_rows = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == twapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => rows.Where(o => o.Key == twapOrderResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(twap_working_rows.Count() == 1, "TWAP order should have been 'working'");

            // twap_order_rows still holds the parent's row from when it first went Working, so
            // this call cancels the parent.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, twap_order_rows), "");

            twap_order_rows = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == twapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Canceled) == 1,
                rows => rows.Where(o => o.Key == twapOrderResponse.value.OrderKey && o.State.Status == OrderStatus.Canceled))).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(twap_order_rows.Count() == 1, "TWAP order should have been 'cancelled.'");

            // The first key is already Canceled and matches at once; the other three children must
            // have been cancelled with the parent.
            foreach (var orderKey in prevChildIds)
            {
                Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(_order_service,
                    rows => rows.Count(o => o.Key == orderKey && o.HasState && o.State.Status == OrderStatus.Canceled) == 1,
                    rows => rows.Where(o => o.Key == orderKey && o.State.Status == OrderStatus.Canceled))).result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "TWAP child order should have been 'cancelled.'");
            }

            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, this.test_orders), "Failed to cancel test orders.");
        }

        /// <summary>
        /// Mirrors the simple buy on the sell side. Children rest at askPrice, and then a buy of 50
        /// at askPrice trades against the prepared ask and the TWAP children.
        /// </summary>
        [Test(Timeout = 120)]
        public async Task test_twap_simple_sell()
        {
            double bidPrice = 20;
            double tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
            double askPrice = bidPrice + tickSize;

            await prepareBidAskOrders(bidPrice, askPrice, tickSize);

            // Act 1: send sell order that executes in time slices of 5 seconds
            var order_def = createTWAPOrderDefinition(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user, 5, 3);
            // Priced half a unit above the ask, but the loop still expects every child at
            // askPrice.
            var twapOrderResponse = await OrderUtilities.send_order(_order_service, order_def, askPrice + 0.5, 25);
            Assert.IsTrue(twapOrderResponse.success, "Failed to send twap order request.");

            var orderStateRows = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == twapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => rows.Where(o => o.Key == twapOrderResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(orderStateRows.Count() == 1, "TWAP order should have been 'working'");
            var twapOrderImmutable = orderStateRows.First();
            this.test_orders.Add(twapOrderImmutable);

            var prevChildIds = new List<uint>() { };

            // Nine passes: eight children of 3 and one of 1, 25 in total, as on the buy side.
            for (var i = 0; i < 9; i++)
            {
                uint expectedQty = i < 8 ? (uint)3 : 1;
                // Price equality here uses the tick size looked up at askPrice, the same way
                // prepareBidAskOrders checks the ask.
                var r = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                    rows => rows.Count(o =>
                        (o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible) &&
                        o.State.Status == OrderStatus.Working &&
                        TestUtils.test_price_equality(o.State.Price, askPrice, TestUtils.ticksize(securityImmutable.Value.ContractSpec, askPrice)) &&
                        !prevChildIds.Contains(o.Key) &&
                        o.State.Quantity == expectedQty) >= 1,
                    rows => rows.Where(o =>
                        (o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible) &&
                        o.State.Status == OrderStatus.Working &&
                        TestUtils.test_price_equality(o.State.Price, askPrice, TestUtils.ticksize(securityImmutable.Value.ContractSpec, askPrice)) &&
                        !prevChildIds.Contains(o.Key) &&
                        o.State.Quantity == expectedQty))).result ?? Enumerable.Empty<OrderRecordImmutable>();

                Assert.IsTrue(r.Count() == 1, "There are more orders than expected.");
                prevChildIds.Add(r.First().Key);

                Thread.Sleep(5000);
            }

            //
            // send buy to clear out the twap order
            //

            var buyOrder_def = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            // 50 = 25 from the prepared ask + 25 from the TWAP children, all at askPrice, and the
            // wait below requires this buy to complete at that price.
            var askFillOrderResponse = await OrderUtilities.send_order(_order_service, buyOrder_def, askPrice, 50);
            Assert.IsTrue(askFillOrderResponse.success, "Failed to send order to cross twap.");

            var fill_order_rows = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == askFillOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Completed && TestUtils.test_price_equality(o.State.Price, askPrice, TestUtils.ticksize(securityImmutable.Value.ContractSpec, askPrice))) == 1,
                rows => rows.Where(o => o.Key == askFillOrderResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(fill_order_rows.Count() == 1, "Ask order should have been 'completed'");

            // Same fixed 2-second pause as the buy side before the parent's state is polled.
            Thread.Sleep(2000);

            // Same final check as the buy side: the parent must be Completed, and the selector
            // keeps only that row.
            var twap_order_rows = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == twapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                rows => rows.Where(o => o.Key == twapOrderResponse.value.OrderKey && o.State.Status == OrderStatus.Completed))).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(twap_order_rows.Count() == 1, "TWAP order should have been 'completed.'");

            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, this.test_orders), "Failed to cancel test orders.");
		}
		/// <summary>
		/// Uses a one-minute duration and 10-second slices of 1, which makes room for only six
		/// children against the 25 ordered. With no payup the children rest at the bid, and the
		/// parent must still reach a terminal state.
		/// </summary>
		[Test(Timeout = 30000)]
		public async Task test_twap_buy_less_time_than_needed_no_payup()
		{
			double bidPrice = 20;
			double tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
			double askPrice = bidPrice + tickSize;

			await prepareBidAskOrders(bidPrice, askPrice, tickSize);

			// Act 1: send buy order that executes in time slices of 10 seconds
			var order_def = createTWAPOrderDefinition(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user, 10, 1);
			var algo = JObject.Parse(order_def.Algo);
			// Raises the duration from 0 to 1 minute; 60 s / 10 s gives the six children the loop
			// expects.
			algo["duration"]["max_duration_in_minutes"] = 1;
			order_def.Algo = algo.ToString();

			// The parent is priced two ticks below the bid, yet its children are expected at
			// bidPrice.
			var twapOrderResponse = await OrderUtilities.send_order(_order_service, order_def, bidPrice - 2 * tickSize, 25);
			Assert.IsTrue(twapOrderResponse.success, "Failed to send twap order request.");

			var twap_order_rows = (await OrderUtilities.wait_for_filtered_orders(_order_service,
				rows => rows.Count(o => o.Key == twapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1,
				rows => rows.Where(o => o.Key == twapOrderResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>();
			Assert.IsTrue(twap_order_rows.Count() == 1, "TWAP order should have been 'working'");
			var twapOrderImmutable = twap_order_rows.First();
			this.test_orders.Add(twapOrderImmutable);

			var prevChildIds = new List<uint>() { };
			// Six passes, one for each 10-second slice in the minute.
			for (var i = 0; i < 6; i++)
			{
				uint expectedQty = 1;
				var r = (await OrderUtilities.wait_for_filtered_orders(_order_service,
					rows => rows.Count(o =>
						(o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible) &&
						o.State.Status == OrderStatus.Working &&
						TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize) &&
						!prevChildIds.Contains(o.Key) &&
						o.State.Quantity == expectedQty) >= 1,
					rows => rows.Where(o =>
						(o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible) &&
						o.State.Status == OrderStatus.Working &&
						TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize) &&
						!prevChildIds.Contains(o.Key) &&
						o.State.Quantity == expectedQty))).result ?? Enumerable.Empty<OrderRecordImmutable>();

				Assert.IsTrue(r.Count() == 1, "There are more orders than expected.");
				prevChildIds.Add(r.First().Key);

				// Matches the 10-second interval, just as the 5-second sleeps match the interval
				// in the shorter tests.
				Thread.Sleep(10000);
			}

            // One more interval after the sixth child, so the minute has passed before the
            // parent's state is polled.
            Thread.Sleep(10000);

            // Accepts any status for which AlgoTestNativeMethods.state_is_terminal is true rather
            // than Completed alone; the assertion message below still says "completed".
            var twap_order_rows_end = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == twapOrderResponse.value.OrderKey && o.HasState && AlgoTestNativeMethods.state_is_terminal(o.State.Status)) == 1,
				rows => rows.Where(o => o.Key == twapOrderResponse.value.OrderKey && AlgoTestNativeMethods.state_is_terminal(o.State.Status)))).result ?? Enumerable.Empty<OrderRecordImmutable>();
			 
			Assert.IsTrue(twap_order_rows_end.Count() == 1, "TWAP order should have been 'completed.'");

			// The six slices rest at the bid and nothing crosses them, so the filled quantity must be 0.
			Assert.IsTrue(twap_order_rows_end.First().State.FilledQuantity==0,
				$"Unexpected filled qty {twap_order_rows_end.First().State.FilledQuantity}, should be 0");
					
			Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, this.test_orders), "Failed to cancel test orders.");
		}
		/// <summary>
		/// Uses the same one-minute, six-slice schedule, but with the Imbalance payup model. Each
		/// child of 1 is expected to complete at the ask, so the parent ends with 6 filled.
		/// </summary>
		[Test(Timeout = 30000)]
		public async Task test_twap_buy_less_time_than_needed_payup_imbalance()
			{
			double bidPrice = 20;
			double tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
			double askPrice = bidPrice + tickSize;

			await prepareBidAskOrders(bidPrice, askPrice, tickSize);

			// Act 1: send buy order that executes in time slices of 10 seconds
			var order_def = createTWAPOrderDefinition(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user, 10, 1);
			var algo = JObject.Parse(order_def.Algo);
			algo["duration"]["max_duration_in_minutes"] = 1;
			// Path ["child"]["child"] reaches the Payup node built in createTWAPOrderDefinition.
			algo["child"]["child"]["payup_model"] = "Imbalance";
			order_def.Algo = algo.ToString();

			var twapOrderResponse = await OrderUtilities.send_order(_order_service, order_def, bidPrice - 2 * tickSize, 25);
			Assert.IsTrue(twapOrderResponse.success, "Failed to send twap order request.");

			var twap_order_rows = (await OrderUtilities.wait_for_filtered_orders(_order_service,
				rows => rows.Count(o => o.Key == twapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1,
				rows => rows.Where(o => o.Key == twapOrderResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>();
			Assert.IsTrue(twap_order_rows.Count() == 1, "TWAP order should have been 'working'");
			var twapOrderImmutable = twap_order_rows.First();
			this.test_orders.Add(twapOrderImmutable);

			var prevChildIds = new List<uint>() { };
			for (var i = 0; i < 6; i++)
			{
				uint expectedQty = 1;
				// Children are matched as Completed at askPrice here, not as Working at the bid
				// like in the no-payup test.
				var r = (await OrderUtilities.wait_for_filtered_orders(_order_service,
					rows => rows.Count(o =>
						(o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible) &&
						o.State.Status == OrderStatus.Completed &&
						TestUtils.test_price_equality(o.State.Price, askPrice, tickSize) &&
						!prevChildIds.Contains(o.Key) &&
						o.State.Quantity == expectedQty) >= 1,
					rows => rows.Where(o =>
						(o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible) &&
						o.State.Status == OrderStatus.Completed &&
						TestUtils.test_price_equality(o.State.Price, askPrice, tickSize) &&
						!prevChildIds.Contains(o.Key) &&
						o.State.Quantity == expectedQty))).result ?? Enumerable.Empty<OrderRecordImmutable>();

				Assert.IsTrue(r.Count() == 1, "There are more orders than expected.");
				prevChildIds.Add(r.First().Key);

				Thread.Sleep(10000);
			}

			Thread.Sleep(10000);

			var twap_order_rows_end = (await OrderUtilities.wait_for_filtered_orders(_order_service,
				rows => rows.Count(o => o.Key == twapOrderResponse.value.OrderKey && o.HasState && AlgoTestNativeMethods.state_is_terminal(o.State.Status)) == 1,
				rows => rows.Where(o => o.Key == twapOrderResponse.value.OrderKey && AlgoTestNativeMethods.state_is_terminal(o.State.Status)))).result ?? Enumerable.Empty<OrderRecordImmutable>();

			Assert.IsTrue(twap_order_rows_end.Count() == 1, "TWAP order should have been 'completed.'");
			// 6 children × 1 each = 6; any other filled quantity fails.
			Assert.IsTrue(twap_order_rows_end.First().State.FilledQuantity == 6,
				$"Unexpected filled qty {twap_order_rows_end.First().State.FilledQuantity}, should be 6");

			Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, this.test_orders), "Failed to cancel test orders.");
		}

        /// <summary>
        /// Runs the six-slice, one-minute schedule with the LimitPrice node active at one tick
        /// below the bid. Children are expected to rest at that limit, and nothing fills.
        /// </summary>
        [Test(Timeout = 30000)]
        public async Task test_twap_buy_less_time_than_needed_no_payup_limit_price()
        {
            double bidPrice = 20;
            double tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
            double askPrice = bidPrice + tickSize;

            await prepareBidAskOrders(bidPrice, askPrice, tickSize);

            // Act 1: send buy order that executes in time slices of 10 seconds
            var order_def = createTWAPOrderDefinition(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user, 10, 1);
            var algo = JObject.Parse(order_def.Algo);
            algo["duration"]["max_duration_in_minutes"] = 1;
            // Path ["child"]["child"]["child"] reaches the LimitPrice node; both of its fields are
            // set together.
            algo["child"]["child"]["child"]["should_limit"] = true;
            // With a bid of 20 and tick t the limit is 20 − t, and the loop below expects every
            // child at that price rather than at the bid.
            algo["child"]["child"]["child"]["limit_price"] = bidPrice - tickSize;
            order_def.Algo = algo.ToString();

            var twapOrderResponse = await OrderUtilities.send_order(_order_service, order_def, bidPrice - 2 * tickSize, 25);
            Assert.IsTrue(twapOrderResponse.success, "Failed to send twap order request.");

            var twap_order_rows = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == twapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => rows.Where(o => o.Key == twapOrderResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(twap_order_rows.Count() == 1, "TWAP order should have been 'working'");
            var twapOrderImmutable = twap_order_rows.First();
            this.test_orders.Add(twapOrderImmutable);

            var prevChildIds = new List<uint>() { };
            for (var i = 0; i < 6; i++)
            {
                uint expectedQty = 1;
                // Children are matched as Working at bidPrice − tickSize, the limit set above.
                var r = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                    rows => rows.Count(o =>
                        (o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible) &&
                        o.State.Status == OrderStatus.Working &&
                        TestUtils.test_price_equality(o.State.Price, bidPrice - tickSize, tickSize) &&
                        !prevChildIds.Contains(o.Key) &&
                        o.State.Quantity == expectedQty) >= 1,
                    rows => rows.Where(o =>
                        (o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible) &&
                        o.State.Status == OrderStatus.Working &&
                        TestUtils.test_price_equality(o.State.Price, bidPrice - tickSize, tickSize) &&
                        !prevChildIds.Contains(o.Key) &&
                        o.State.Quantity == expectedQty))).result ?? Enumerable.Empty<OrderRecordImmutable>();

                Assert.IsTrue(r.Count() == 1, "There are more orders than expected.");
                prevChildIds.Add(r.First().Key);

                Thread.Sleep(10000);
            }

            Thread.Sleep(10000);

            var twap_order_rows_end = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == twapOrderResponse.value.OrderKey && o.HasState && AlgoTestNativeMethods.state_is_terminal(o.State.Status)) == 1,
                rows => rows.Where(o => o.Key == twapOrderResponse.value.OrderKey && AlgoTestNativeMethods.state_is_terminal(o.State.Status)))).result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(twap_order_rows_end.Count() == 1, "TWAP order should have been 'completed.'");

            // The only sell this test places is the ask at 20 + t, above the children at 20 − t,
            // so zero filled is expected.
            Assert.IsTrue(twap_order_rows_end.First().State.FilledQuantity == 0,
                $"Unexpected filled qty {twap_order_rows_end.First().State.FilledQuantity}, should be 0");

            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, this.test_orders), "Failed to cancel test orders.");
        }
        /// <summary>
        /// Combines the Imbalance payup with a limit one tick below the bid. The test expects the
        /// limit to govern: children rest at bid − tick and nothing fills, unlike the
        /// Imbalance-only test where all six fill.
        /// </summary>
        [Test(Timeout = 30000)]
        public async Task test_twap_buy_less_time_than_needed_payup_imbalance_limit_price()
        {
            double bidPrice = 20;
            double tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
            double askPrice = bidPrice + tickSize;

            await prepareBidAskOrders(bidPrice, askPrice, tickSize);

            // Act 1: send buy order that executes in time slices of 10 seconds
            var order_def = createTWAPOrderDefinition(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user, 10, 1);
            var algo = JObject.Parse(order_def.Algo);
            algo["duration"]["max_duration_in_minutes"] = 1;
            algo["child"]["child"]["child"]["should_limit"] = true;
            algo["child"]["child"]["child"]["limit_price"] = bidPrice - tickSize;
            // Same two limit edits as the previous test plus the payup model from the Imbalance
            // test; each edit changes a different node of the parsed object.
            algo["child"]["child"]["payup_model"] = "Imbalance";
            order_def.Algo = algo.ToString();

            var twapOrderResponse = await OrderUtilities.send_order(_order_service, order_def, bidPrice - 2 * tickSize, 25);
            Assert.IsTrue(twapOrderResponse.success, "Failed to send twap order request.");

            var twap_order_rows = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == twapOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => rows.Where(o => o.Key == twapOrderResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(twap_order_rows.Count() == 1, "TWAP order should have been 'working'");
            var twapOrderImmutable = twap_order_rows.First();
            this.test_orders.Add(twapOrderImmutable);

            var prevChildIds = new List<uint>() { };
            for (var i = 0; i < 6; i++)
            {
                uint expectedQty = 1;
                // Even with Imbalance payup, children are expected Working at bidPrice − tickSize
                // and not Completed at the ask.
                var r = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                    rows => rows.Count(o =>
                        (o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible) &&
                        o.State.Status == OrderStatus.Working &&
                        TestUtils.test_price_equality(o.State.Price, bidPrice - tickSize, tickSize) &&
                        !prevChildIds.Contains(o.Key) &&
                        o.State.Quantity == expectedQty) >= 1,
                    rows => rows.Where(o =>
                        (o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible) &&
                        o.State.Status == OrderStatus.Working &&
                        TestUtils.test_price_equality(o.State.Price, bidPrice - tickSize, tickSize) &&
                        !prevChildIds.Contains(o.Key) &&
                        o.State.Quantity == expectedQty))).result ?? Enumerable.Empty<OrderRecordImmutable>();

                Assert.IsTrue(r.Count() == 1, "There are more orders than expected.");
                prevChildIds.Add(r.First().Key);

                Thread.Sleep(10000);
            }

            Thread.Sleep(10000);

            var twap_order_rows_end = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == twapOrderResponse.value.OrderKey && o.HasState && AlgoTestNativeMethods.state_is_terminal(o.State.Status)) == 1,
                rows => rows.Where(o => o.Key == twapOrderResponse.value.OrderKey && AlgoTestNativeMethods.state_is_terminal(o.State.Status)))).result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(twap_order_rows_end.Count() == 1, "TWAP order should have been 'completed.'");
            // Zero filled here, against 6 in test_twap_buy_less_time_than_needed_payup_imbalance
            // with the same schedule and no limit.
            Assert.IsTrue(twap_order_rows_end.First().State.FilledQuantity == 0,
                $"Unexpected filled qty {twap_order_rows_end.First().State.FilledQuantity}, should be 0");

            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, this.test_orders), "Failed to cancel test orders.");
        }

        /// <summary>
        /// Sends a buy of 25 at bidPrice and a sell of 25 at askPrice, waits until each is Working
        /// at its own price, and appends both to test_orders. Every test passes askPrice = bidPrice
        /// + tickSize, giving a one-tick spread that the TWAP children either join or trade
        /// against.
        /// </summary>
        private async Task prepareBidAskOrders(double bidPrice, double askPrice, double tickSize)
        {
            // Setup a bid and an ask
            var bidOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            var askOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            // Both orders are sent before either wait, so the ask and the bid go out back to back.
            var bidOrderResponse = await OrderUtilities.send_order(_order_service, bidOrderDef, bidPrice, 25);
            var askOrderResponse = await OrderUtilities.send_order(_order_service, askOrderDef, askPrice, 25);
            // A single assertion covers both send responses.
            Assert.IsTrue(bidOrderResponse.success && askOrderResponse.success, "failed to send order request.");

            // The ask's price is compared using the tick size at askPrice, while the bid below
            // uses the tickSize argument.
            var ask_order_rows = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == askOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, askPrice, TestUtils.ticksize(securityImmutable.Value.ContractSpec, askPrice))) == 1,
                rows => rows.Where(o => o.Key == askOrderResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(ask_order_rows.Count() == 1, "Ask order should have been 'working'");
            var askOrderImmutable = ask_order_rows.First();
            // Registering the ask puts it in each test's final cancel_orders sweep.
            this.test_orders.Add(askOrderImmutable);

            var bid_order_rows = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == bidOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize)) == 1,
                rows => rows.Where(o => o.Key == bidOrderResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(bid_order_rows.Count() == 1, "Bid order should have been 'working'");
            var bidOrderImmutable = bid_order_rows.First();
            // The bid is registered the same way, after its own Working check has passed.
            this.test_orders.Add(bidOrderImmutable);
        }
    }
}
