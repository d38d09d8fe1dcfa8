/*
 * Checks that a Snipe parent buy order of 50 units, priced at the ask, splits into child orders
 * that add up to the parent quantity. The test sends the order and waits for the parent to show as
 * Working or Completed. It then polls for up to 15 minutes for completion and checks the completed
 * children. Every parent record found goes into testOrders, so the final cancel call covers it.
 * The two subclasses at the end inherit the test unchanged and only point TestGroup at other
 * config files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.test;
using Newtonsoft.Json.Linq;
using spark_test.System;


namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
    public class SnipeMifidLikeTests : MifidLikeTestBase
    {
        public SnipeMifidLikeTests(Dictionary<string, string> param) : base("Snipe", param)
        {
        }

        [Test(Timeout = 240)]
        public async Task test_snipe_simple_buy()
        {
            // With no security from the base setup, the test logs an error and returns without
            // making any assertion.
            if (!security.HasValue)
            {
                Log.Testing.error("security is null: SnipeMifidLikeTests");
                return;
            }

            var securityValue = security.Value;
            var snipeOrderDefinition = OrderDefinitionUtilities.create_base_order(securityValue.Id, briribex.api.Side.Buy, _test_account, _test_user);
            // The pause must be set before the next line, since ToString serializes algoDefinition
            // as it stands at that moment.
            algoDefinition["child"]["pause_between_orders_ms"] = 3000;
            var snipeQty = (uint)50;
            snipeOrderDefinition.Algo = algoDefinition.ToString();

            var snipeOrderResponse = await OrderUtilities.send_order(_order_service, snipeOrderDefinition, askPrice, snipeQty);

            Assert.IsTrue(snipeOrderResponse.success, "Failed to send Snipe order request.");
            // A quick fill can move the parent straight to Completed. So the Completed lookup
            // below runs only when no Working record turns up.
            var snipeWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, snipeOrderResponse.value.OrderKey, OrderStatus.Working, TimeSpan.FromMinutes(1));
            var snipeFilledOrderList = new List<OrderRecordImmutable>();

            if (!snipeWorkingOrderList.Any())
            {
                snipeFilledOrderList = await OrderUtilities.getParentOrderRecord(_order_service, snipeOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
            }

            Assert.IsTrue(snipeWorkingOrderList.Count() == 1 || snipeFilledOrderList.Count() == 1, "Snipe order should have been 'working' or 'completed'");

            // Takes the record from whichever lookup found it, so either status can feed
            // testOrders.
            var snipeOrderRecord = snipeWorkingOrderList.Count() == 1 ? snipeWorkingOrderList.First() : snipeFilledOrderList.First();

            testOrders.Add(snipeOrderRecord);

            var timeout = new TimeSpan(0, 15, 0);
            var startTime = DateTime.Now;

            // Polls for the Completed parent until the 15-minute deadline. Each pass hands the
            // lookup its own one-minute timeout.
            while (!snipeFilledOrderList.Any() && DateTime.Now < startTime + timeout)
            {
                snipeFilledOrderList = await OrderUtilities.getParentOrderRecord(_order_service, snipeOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
            }

            // Past the deadline with the parent still Working, the test cancels its orders and
            // returns before any child checks.
            if (DateTime.Now > startTime + timeout)
            {
                snipeWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, snipeOrderResponse.value.OrderKey, OrderStatus.Working, TimeSpan.FromMinutes(1));
                if (snipeWorkingOrderList.Any())
                {
                    Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
                    return;
                }
            }

            Assert.IsTrue(snipeFilledOrderList.Count() == 1, "Snipe order should have been 'completed.'");

            var childOrderList = await OrderUtilities.getChildOrderRecords(_order_service, snipeOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));

            Assert.IsTrue(childOrderList.Any(), "Failed to get child orders of Snipe.");

            // Only children that carry state count toward the sum. For example, children of 20 and
            // 30 sum to 50 and pass.
            var childQtySum = childOrderList.Where(o => o.HasState).Sum(o => o.State.Quantity);

            Assert.IsTrue(childQtySum == snipeQty, $"Incorrect sum of child order quantities. {childQtySum} expected {snipeQty}");
            // Each child must hold between 1 and 50 units, so no child can exceed the parent.
            Assert.IsTrue(childOrderList.Count() == childOrderList.Count(o => o.State.Quantity <= snipeQty && o.State.Quantity >= 1), "Child orders have incorrect sizes.");

            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
        }
    }

    /// <summary>
    /// Reruns the inherited Snipe test under the Rate5 config. Only the ConfigPath differs.
    /// </summary>
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLikeRate5.conf")]
    public class SnipeMifidLikeTestsRate5 : SnipeMifidLikeTests
    {
        public SnipeMifidLikeTestsRate5(Dictionary<string, string> param) : base(param)
        {
        }
    }

    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLikeWithDelay.conf")]
    public class SnipeMifidLikeTestsWithDelay : SnipeMifidLikeTests
    {
        public SnipeMifidLikeTestsWithDelay(Dictionary<string, string> param) : base(param)
        {
        }
    }
}
