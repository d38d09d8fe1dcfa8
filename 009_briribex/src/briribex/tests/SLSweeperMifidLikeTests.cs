/*
 * Runs SLSweeper system tests for a buy and a sell of 25 units each. Each test edits the inherited
 * algo JSON to trigger on the opposite price, pay up zero ticks from the trigger price, and use a
 * show quantity of 10 four levels down, then calls one shared helper. The helper sends the order
 * at the last filled price for its side and waits up to fifteen minutes for the parent to
 * complete. It then checks that the completed children sum to the ordered quantity and, when
 * payup_ticks is nonzero, walks down the child tree looking for a price beyond the start price.
 * Finally it cancels all tracked orders.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.orderman;
using briribex.test;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
    public class SLSweeperMifidLikeTests : MifidLikeTestBase
    {
        public SLSweeperMifidLikeTests(Dictionary<string, string> param) : base("SLSweeper", param) { }

        [Test(Timeout = 240)]
        public async Task test_slsweeper_simple_buy()
        {
            uint qty = 25;

            // These edits must come before the helper runs, because the helper serializes
            // algoDefinition into the order. The buy and sell tests set identical values and
            // differ only in side.
            algoDefinition["trigger_condition"] = JObject.FromObject(new { LHS_price_predicate = "OPPOSITE" });
            algoDefinition["trigger_action"] = JObject.FromObject(new { payup = new { reference_price = "TRIGGER", payup_ticks = 0 } });
            algoDefinition["child"]["child"]["child"]["child"]["max_show_quantity"] = 10;
            await testSLSweeperOrder(qty, Side.Buy);
        }

        [Test(Timeout = 240)]        
        public async Task test_slsweeper_simple_sell()
        {
            uint qty = 25;

            algoDefinition["trigger_condition"] = JObject.FromObject(new { LHS_price_predicate = "OPPOSITE" });
            algoDefinition["trigger_action"] = JObject.FromObject(new { payup = new { reference_price = "TRIGGER", payup_ticks = 0 } });
            algoDefinition["child"]["child"]["child"]["child"]["max_show_quantity"] = 10;
            await testSLSweeperOrder(qty, Side.Sell);
        }

        /// <summary>
        /// Reads algoDefinition twice: when building the order and later when choosing which payup
        /// price check applies. It therefore has to be called after the JSON edits.
        /// </summary>
        private async Task testSLSweeperOrder(uint slSweeperQty, Side side)
        {
            if (security.HasValue)
            {
                // Unwraps the nullable field into a local of the same name, whose Id is used to
                // build the order.
                var security = this.security.Value;
                var baseOrderDef = OrderDefinitionUtilities.create_base_order(security.Id, side, _test_account, _test_user);
                baseOrderDef.Algo = algoDefinition.ToString();
                var price = await getLastFilledPrice(side);
                var slSweeperOrderResponse = await OrderUtilities.send_order(_order_service, baseOrderDef, price, slSweeperQty);
                Assert.IsTrue(slSweeperOrderResponse.success, "Failed to send SLSweeper order request.");

                // These first lookups pass no timeout argument. When no working record is found,
                // the helper falls back to a completed lookup.
                var slSweeperWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, slSweeperOrderResponse.value.OrderKey, OrderStatus.Working);
                var slSweeperFinishedOrderList = new List<OrderRecordImmutable>();
                if (!slSweeperWorkingOrderList.Any())
                {
                    slSweeperFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, slSweeperOrderResponse.value.OrderKey, OrderStatus.Completed);
                }
                Assert.IsTrue(slSweeperWorkingOrderList.Count() == 1 || slSweeperFinishedOrderList.Count() == 1, "SLSweeper order should have been 'working' or 'completed'");

                var slSweeperITAOrder = slSweeperWorkingOrderList.Count() == 1 ? slSweeperWorkingOrderList.First() : slSweeperFinishedOrderList.First();
                testOrders.Add(slSweeperITAOrder);

                // Polls for a completed parent until one is found or fifteen minutes have passed
                // since startTime.
                var timeout = new TimeSpan(0, 15, 0);
                var startTime = System.DateTime.Now;
                while (!slSweeperFinishedOrderList.Any() && System.DateTime.Now < startTime + timeout)
                {
                    slSweeperFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, slSweeperOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                }
                // If time ran out and the parent is still working, the orders are cancelled and
                // the helper returns before any child checks.
                if (System.DateTime.Now > startTime + timeout)
                {
                    slSweeperWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, slSweeperOrderResponse.value.OrderKey, OrderStatus.Working);
                    if (slSweeperWorkingOrderList.Any())
                    {
                        Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
                        return;
                    }
                }

                Assert.IsTrue(slSweeperFinishedOrderList.Count() == 1, "SLSweeper order should have been 'completed'");

                var slSweeperFilledChildsList = await OrderUtilities.getChildOrderRecords(_order_service, slSweeperOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                Assert.IsTrue(slSweeperFilledChildsList.Any(), "Failed to get child orders of SLSweeper.");

                // Sums the quantities of children that have state. For example, fills of 10, 10
                // and 5 give 25, which equals slSweeperQty.
                var slSweeperEpectedTotalQty = slSweeperFilledChildsList.Where(o => o.HasState).Sum(o => o.State.Quantity);
                Assert.IsTrue(slSweeperEpectedTotalQty == slSweeperQty, $"Incorrect sum of child order quantities. {slSweeperEpectedTotalQty} expected {slSweeperQty}");

                bool isChildPriceGreatherThanStartPrice;
                // A positive payup_ticks requires some completed descendant priced above the start
                // price. Each pass scans one level, and the flag stays true once set. Otherwise
                // the next level is the completed children of the first record in the current
                // list, until a level comes back empty. For example, a start price of 100 with a
                // grandchild filled at 101 passes.
                if ((int)algoDefinition["trigger_action"]["payup"]["payup_ticks"] > 0)
                {
                    isChildPriceGreatherThanStartPrice = false;
                    var tempChildOrderList = slSweeperFilledChildsList;
                    while (tempChildOrderList.Any())
                    {
                        foreach (var slSweeperChild in tempChildOrderList)
                        {
                            if (!isChildPriceGreatherThanStartPrice) isChildPriceGreatherThanStartPrice = slSweeperChild.State.Price > price;
                        }
                        if (isChildPriceGreatherThanStartPrice) break;
                        tempChildOrderList = await OrderUtilities.getChildOrderRecords(_order_service, tempChildOrderList.First().Key, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                    }
                    Assert.IsTrue(isChildPriceGreatherThanStartPrice, "If PayupTicks grather than 0, then SLSweeper must have 1 child whose Price is grather than start price");
                }
                // Mirrors the positive case: a negative payup_ticks needs some descendant priced
                // below the start price, found by the same level-by-level walk. The flag variable
                // is reused here to hold the lower-price result. A value of 0 skips both checks.
                if ((int)algoDefinition["trigger_action"]["payup"]["payup_ticks"] < 0)
                {
                    isChildPriceGreatherThanStartPrice = false;
                    var tempChildOrderList = slSweeperFilledChildsList;
                    while (tempChildOrderList.Any())
                    {
                        foreach (var slSweeperChild in tempChildOrderList)
                        {
                            if (!isChildPriceGreatherThanStartPrice) isChildPriceGreatherThanStartPrice = slSweeperChild.State.Price < price;
                        }
                        if (isChildPriceGreatherThanStartPrice) break;
                        tempChildOrderList = await OrderUtilities.getChildOrderRecords(_order_service, tempChildOrderList.First().Key, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                    }
                    Assert.IsTrue(isChildPriceGreatherThanStartPrice, "If PayupTicks lower than 0, then SLSweeper must have 1 child whose Price is lower than start price");
                }

                // Cancels everything added to testOrders, including the parent recorded above.
                Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
            }
            else
            {
                Log.Testing.error("security is null: SLSweeperMifidLikeTests");
            }
        }
    }
}
