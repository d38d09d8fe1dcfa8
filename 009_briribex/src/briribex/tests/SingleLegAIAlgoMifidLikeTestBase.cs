/*
 * Shared flow for MifidLike system tests of single-leg algo orders, parameterized by algo name.
 * Subclasses can add duration settings to algoDefinition and then call testAIAlgo. testAIAlgo
 * sends the order and accepts a parent that is either working or already completed, then polls for
 * completion for up to 15 minutes. It checks the completed children's quantities. It can also
 * require an ml_total_time custom-state entry, looked up either in the grandchildren or in the
 * parent and its children.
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
    public class SingleLegAIAlgoMifidLikeTestBase : MifidLikeTestBase
    {
        /// <summary>
        /// Chooses where testAIAlgo looks for ml_total_time; it is fixed at construction.
        /// </summary>
        private bool _mlTimeInGrandChildren;

        public SingleLegAIAlgoMifidLikeTestBase(string algoName, bool mlTimeInGrandChildren, Dictionary<string, string> param) : base(algoName, param)
        {
            _mlTimeInGrandChildren = mlTimeInGrandChildren;
        }

        /// <summary>
        /// Call before testAIAlgo, since the definition is serialized only when the order is built.
        /// For example, (30) yields interval 30, allow_incomplete true and a one-minute maximum
        /// duration.
        /// </summary>
        protected void setDurationBasedOrderParameters(int intervalInSeconds, double maxDurationInMinutes = 1)
        {
            algoDefinition["interval_in_seconds"] = intervalInSeconds;
            algoDefinition["allow_incomplete"] = true;
            // A fresh object replaces any existing duration settings rather than merging into
            // them.
            algoDefinition["duration"] = new JObject();
            algoDefinition["duration"]["max_duration_in_minutes"] = maxDurationInMinutes;
        }

        protected async Task testAIAlgo(uint qty, Side side, bool checkMlTime = false)
        {
            if (security != null)
            {
                OrderDefinition orderDefInput = OrderDefinitionUtilities
                    .create_base_order(security.Value.Id, side, _test_account, _test_user);

                orderDefInput.Algo = algoDefinition.ToString();

                // Buys are priced one tick below bidPrice and sells one tick above askPrice.
                Result<Response> orderResponse = await OrderUtilities.send_order(
                    _order_service, orderDefInput,
                    side == Side.Buy ? bidPrice - tickSize : askPrice + tickSize,
                    qty);

                Assert.IsTrue(orderResponse.success, "Failed to send " + _algoName + " order request.");

                List<OrderRecordImmutable> workingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, orderResponse.value.OrderKey, OrderStatus.Working, TimeSpan.FromMinutes(1));
                List<OrderRecordImmutable> finishedOrderList = new List<OrderRecordImmutable>();

                // The completed lookup is made only when no working record was found. This covers
                // a parent that finished before the first check.
                if (!workingOrderList.Any())
                {
                    finishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, orderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                }
                // Exactly one record in either list is required; the working record is preferred
                // when choosing which one to track.
                Assert.IsTrue(workingOrderList.Count() == 1 || finishedOrderList.Count() == 1, _algoName + " order should have been 'working' or 'completed'");

                OrderRecordImmutable algoOrderResponse = workingOrderList.Count() == 1 ? workingOrderList.First() : finishedOrderList.First();
                testOrders.Add(algoOrderResponse);

                // wait till order is completed, max 15 minutes.
                TimeSpan timeout = TimeSpan.FromMinutes(15);
                DateTime startTime = DateTime.Now;

                // Skipped entirely when the parent was already found completed above.
                while (!finishedOrderList.Any() && DateTime.Now < startTime + timeout)
                {
                    finishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, orderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                }

                // if not completed during timeout period, cancel order and get the latest working == parent order to check its children
                if (DateTime.Now > startTime + timeout)
                {
                    // After a timeout, a parent that is still working is cancelled and the test
                    // returns without checking any children.
                    workingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, orderResponse.value.OrderKey, OrderStatus.Working, TimeSpan.FromMinutes(1));
                    if (workingOrderList.Any())
                    {
                        Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
                        return;
                    }
                }

                // the order is eventually COMPLETED and must be the parent and have only 1 order record.
                Assert.IsTrue(finishedOrderList.Count() == 1, _algoName + " order should have been 'completed'.");

                // get the child orders of the parent
                List<OrderRecordImmutable> filledChildsList = await OrderUtilities.getChildOrderRecords(_order_service, orderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                Assert.IsTrue(filledChildsList.Any(), "Failed to get child orders of " + _algoName + ".");

                // Sum up the childs quantity
                long childQuantitySum = filledChildsList.Where(o => o.HasState).Sum(o => o.State.Quantity);

                // check the quantity sum and make sure that there are no 0 or negative quantity child orders
                Assert.IsTrue(childQuantitySum == qty,
                    String.Format("Incorrect sum of child order quantities. {0} expected {1}", childQuantitySum, qty));

                // Every child must be between 1 and qty units. Together with the sum check, this
                // limits the number of children to at most qty.
                Assert.IsTrue(filledChildsList.Count() == filledChildsList.Count(o => (o.State.Quantity <= qty && o.State.Quantity >= 1L)), "Child orders have incorrect sizes.");

                // checkMlTime defaults to false, so this check runs only when a caller asks for
                // it.
                if (checkMlTime)
                {
                    // In grandchild mode, every completed child needs at least one completed
                    // grandchild carrying the key. Otherwise a single occurrence on the parent or
                    // on any child is enough.
                    if (_mlTimeInGrandChildren)
                    {
                        // check ml_total_time custom state in the grandchildren:
                        foreach (OrderRecordImmutable childOrder in filledChildsList)
                        {
                            // Each child's own completed children are fetched here, so one child
                            // lacking the key fails the whole test.
                            Assert.IsTrue(
                                (await OrderUtilities.getChildOrderRecords(_order_service, childOrder.Key, OrderStatus.Completed, TimeSpan.FromMinutes(1)))
                                .Count(o => o.HasState && o.State.HasCustomState && o.State.CustomState.CustomState.ContainsKey("ml_total_time")) > 0,
                                "No ml_total_time in child orders of " + _algoName + ".");
                        }
                    }
                    else
                    {
                        // check ml_total_time custom state in the algo order or child orders:
                        Assert.IsTrue(finishedOrderList
                            .Count(o => (o.HasState && o.State.HasCustomState && o.State.CustomState.CustomState.ContainsKey("ml_total_time"))) > 0
                            || filledChildsList.Count(o => (o.HasState && o.State.HasCustomState && o.State.CustomState.CustomState.ContainsKey("ml_total_time"))) > 0,
                            "No ml_total_time in " + _algoName + " order.");
                    }                    
                }
            }
            else
            {
                // With no security the test only logs and asserts nothing.
                Log.Testing.error("security is null: " + _algoName + "MifidLikeTests");
            }
        }
    }
}
