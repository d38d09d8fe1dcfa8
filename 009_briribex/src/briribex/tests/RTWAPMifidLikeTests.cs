/*
 * Sends an RTWAP parent order through the order service and checks the child orders it produced.
 * Each test writes the interval, size override and max duration into the shared algoDefinition
 * JSON. It then calls test_rtwap with a price one tick past the touch, below the bid for a buy and
 * above the ask for a sell. test_rtwap copies that JSON into the order's Algo field, checks that
 * the parent is working or completed, and polls for completion for up to fifteen minutes. It then
 * checks child spacing against the configured interval and child quantities against the parent
 * quantity, and finally cancels everything held in testOrders.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.test;
using Google.Protobuf.WellKnownTypes;
using Newtonsoft.Json.Linq;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
    public class RTWAPMifidLikeTests : MifidLikeTestBase
    {
        /// <summary>
        /// Allowed deviation, in nanoseconds, of each gap between consecutive child creation times
        /// from the configured interval: 2,025,000,000 ns is 2.025 seconds either way.
        /// </summary>
        private long tolerance = 2025000000L;

        /// <summary>
        /// Passes "RTWAP" and the runner's parameters to the shared MifidLike base.
        /// </summary>
        public RTWAPMifidLikeTests(Dictionary<string, string> param) : base("RTWAP", param)
        { }

        /// <summary>
        /// Requires setOrderParameters to have filled algoDefinition first, because its JSON text
        /// becomes the order's Algo string and interval_in_seconds is read back from it below.
        /// </summary>
        private async Task test_rtwap(double rtwapPrice, uint rtwapQty, Side side = Side.Buy)
        {
            // Without a security, nothing is sent and the test only logs an error, so it does not
            // fail.
            if (security.HasValue)
            {
                var baseOrderDef = OrderDefinitionUtilities.create_base_order(security.Value.Id, side, _test_account, _test_user);
                baseOrderDef.Algo = algoDefinition.ToString();
                var rtwapOrderResponse = await OrderUtilities.send_order(_order_service, baseOrderDef, rtwapPrice, rtwapQty);
                Assert.IsTrue(rtwapOrderResponse.success, "Failed to send RTWAP order request. " + rtwapOrderResponse.error_message);
                // The parent may already be finished by the first lookup, so completed records are
                // fetched only when no working record exists.
                var rtwapWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, rtwapOrderResponse.value.OrderKey,
                    OrderStatus.Working);
                var rtwapFilledOrderList = new List<OrderRecordImmutable>();
                if (!rtwapWorkingOrderList.Any())
                {
                    rtwapFilledOrderList = await OrderUtilities.getParentOrderRecord(_order_service, rtwapOrderResponse.value.OrderKey, OrderStatus.Completed);
                }
                Assert.IsTrue(rtwapWorkingOrderList.Count() == 1 || rtwapFilledOrderList.Count() == 1, "RTWAP order should have been 'working' or 'completed'");
                var rtwapOrder = rtwapWorkingOrderList.Count() == 1 ? rtwapWorkingOrderList.First() : rtwapFilledOrderList.First();
                // Recording the parent here lets both the timeout path and the final step cancel
                // it.
                testOrders.Add(rtwapOrder);
                var timeout = new System.TimeSpan(0, 15, 0);
                var startTime = System.DateTime.Now;
                // Stops as soon as a completed record appears or fifteen minutes pass since
                // startTime; each lookup is given a one-minute wait.
                while (!rtwapFilledOrderList.Any() && System.DateTime.Now < startTime + timeout)
                {
                    rtwapFilledOrderList = await OrderUtilities.getParentOrderRecord(_order_service, rtwapOrderResponse.value.OrderKey, OrderStatus.Completed, new System.TimeSpan(0, 1, 0));
                }
                // Past the limit, a parent that is still working is cancelled and the method
                // returns without any child checks.
                if (System.DateTime.Now > startTime + timeout)
                {
                    if ((await OrderUtilities.getParentOrderRecord(_order_service, rtwapOrderResponse.value.OrderKey, OrderStatus.Working)).Any())
                    {
                        Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
                        return;
                    }
                }
                Assert.IsTrue(rtwapFilledOrderList.Count() == 1, "RTWAP order should have been 'completed.'");
                var rtwapChildWorkings = await OrderUtilities.getChildOrderRecords(_order_service,
                    rtwapOrderResponse.value.OrderKey, OrderStatus.Completed, new System.TimeSpan(0, 1, 0));
                Assert.IsTrue(rtwapChildWorkings.Any(), "Failed to get child orders of RTWAP order.");
                // Children without state add nothing to the total.
                var totalChildQty = rtwapChildWorkings.Where(o => o.HasState).Sum(o => o.State.Quantity);
                Timestamp previousTime = null;
                // Worked example: an interval of 5 gives 5,000,000,000 ns, so with the tolerance
                // each gap must lie between 2,975,000,000 and 7,025,000,000 ns.
                var expectedSpacingInNanoSeconds = (long)JObject.Parse(baseOrderDef.Algo)["interval_in_seconds"] * 1000L * 1000L * 1000L;

                // Sorting by Seconds * 10^9 + Nanos makes every difference a gap between
                // neighbouring children; the first child only sets previousTime.
                foreach (var rtwapChildWorking in rtwapChildWorkings.OrderBy(o => o.Created.Seconds * 1000L * 1000L * 1000L + o.Created.Nanos))
                {
                    var currentTime = rtwapChildWorking.Created;
                    if (previousTime != null)
                    {
                        var difference = currentTime.Seconds * 1000L * 1000L * 1000L +
                                         currentTime.Nanos -
                                         (previousTime.Seconds * 1000L * 1000L * 1000L + previousTime.Nanos);
                        Log.Testing.info($"Diff between child orders is {difference} ns. While expected is about {expectedSpacingInNanoSeconds} ns.");
                        Assert.IsTrue(difference >= expectedSpacingInNanoSeconds - tolerance && difference <= expectedSpacingInNanoSeconds + tolerance,
                            "Unexpected time diff between child orders of RTWAP. " + $"{difference} but expected >= {expectedSpacingInNanoSeconds - tolerance} and <= {expectedSpacingInNanoSeconds + tolerance}");
                    }
                    previousTime = currentTime;
                }
                // The total does not have to match the parent quantity; any value from 1 up to it
                // passes.
                Assert.IsTrue(totalChildQty <= rtwapQty && totalChildQty > 0, $"Incorrect sum of child order quantities. {totalChildQty} expected: sum <= {rtwapQty} && sum > 0");
                // Every completed child must individually hold between 1 and the parent quantity.
                Assert.IsTrue(rtwapChildWorkings.Count() == rtwapChildWorkings.Count(o => o.State.Quantity <= rtwapQty && o.State.Quantity >= 1), "Child orders have incorrect sizes.");

                Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");

            }
            else
                Log.Testing.error("security is null: RTWAPMifidLikeTests");
        }

        /// <summary>
        /// The nested "duration" object is replaced on every call, so only max_duration_in_minutes
        /// remains inside it.
        /// </summary>
        private async Task setOrderParameters(int intervalInSeconds, int orderSizeOverride, int maxDurationInMinutes)
        {
            algoDefinition["interval_in_seconds"] = intervalInSeconds;
            algoDefinition["order_size_override"] = orderSizeOverride;
            algoDefinition["duration"] = new JObject();
            algoDefinition["duration"]["max_duration_in_minutes"] = maxDurationInMinutes;
        }

        [Test(Timeout = 240)]
        public async Task test_rtwap_simple_buy()
        {
            // Buys 20 units one tick below the bid with a 5-second interval and no size override.
            await setOrderParameters(intervalInSeconds: 5, orderSizeOverride: 0, maxDurationInMinutes: 1);
            await test_rtwap(bidPrice - tickSize, 20u, Side.Buy);
        }

        [Test(Timeout = 240)]

        public async Task test_rtwap_simple_sell()
        {
            // A 10-second interval makes the expected child gap 10,000,000,000 ns, accepted from
            // 7,975,000,000 to 12,025,000,000 ns.
            await setOrderParameters(intervalInSeconds: 10, orderSizeOverride: 0, maxDurationInMinutes: 1);
            uint rtwapQty = 10u;
            await test_rtwap(askPrice + tickSize, rtwapQty, Side.Sell);
        }
    }
}
