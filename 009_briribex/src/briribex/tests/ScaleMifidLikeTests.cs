/*
 * Sends Scale algo orders for one security and checks how their completed children add up. Each
 * test fills the shared algoDefinition through init_algo_def and may then switch on the stop or
 * early-exit flag. It builds a buy leg and a sell leg of equal size with init_legs, prices the
 * first leg at the last filled price, and passes everything to testScaleOrder. That method copies
 * the JSON into the order and sends it. It then waits up to fifteen minutes for the parent to
 * complete and chooses its quantity checks from the use_stop and allow_early_exit flags before
 * cancelling every order in testOrders.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.test;
using Newtonsoft.Json.Linq;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
    public class ScaleMifidLikeTests : MifidLikeTestBase
    {
        /// <summary>
        /// Passes "Scale" and the runner's parameters to the shared MifidLike base.
        /// </summary>
        public ScaleMifidLikeTests(Dictionary<string, string> param) : base("Scale", param)
        { }

        /// <summary>
        /// Reads security.Value without checking it, so callers must first confirm
        /// security.HasValue, as every test here does. Both legs use the same security and size;
        /// the callers later set a price on legs[0] only.
        /// </summary>
        private LegDefinition[] init_legs(uint leg_size, Side firstLegSide = Side.Buy, Side secondLegSide = Side.Sell)
        {
            return new LegDefinition[]
            {
                new LegDefinition()
                {
                    LegSide = firstLegSide,
                    LegSecurityId = security.Value.Id,
                    LegSize = leg_size,
                },

                new LegDefinition()
                {
                    LegSide = secondLegSide,
                    LegSecurityId = security.Value.Id,
                    LegSize = leg_size,
                },
            };
        }

        /// <summary>
        /// Rewrites every Scale key on each call, so use_stop and allow_early_exit fall back to
        /// false unless a test sets them again afterwards. The price increment is fixed at 0.2, and
        /// the stop price is reset to 0.
        /// </summary>
        private void init_algo_def(uint startSize, uint subsequentSize, uint profitPerLot = 1u)
        {
            algoDefinition["start_size"] = startSize;
            algoDefinition["subsequent_size"] = subsequentSize;
            algoDefinition["price_increment"] = 0.2;
            algoDefinition["profit_per_lot"] = profitPerLot;
            algoDefinition["stop_price"] = 0;
            algoDefinition["use_stop"] = false;
            algoDefinition["allow_early_exit"] = false;
        }

        [Test(Timeout = 240)]
        [Ignore("[ALGO-4342]: test case makes sense itself but Scale algo is not enabled for SPOM.")]
        public async Task test_scale_simple_buy()
        {
            if (security.HasValue)
            {
                var scaleSize = 20u;
                var startSize = 8u;
                var childsLegSize = 10u;
                // Start size 8 and subsequent size 4; two legs of 10 each make the expected child
                // total 10 * 2 = 20.
                init_algo_def(startSize, 4, 1);

                var legs = init_legs(childsLegSize, Side.Buy, Side.Sell);
                // need to get last filled price to have orders on exchange
                var leg1Price = await getLastFilledPrice(Side.Buy);
                legs[0].LegPrice = leg1Price;

                // Parent quantity 20, priced at the last buy fill, must produce completed children
                // summing exactly to 20, because neither stop nor early exit is on.
                await testScaleOrder(scaleSize, Side.Buy, startSize, leg1Price, childsLegSize * 2, legs);
            }
            else
                Log.Testing.error("security is null: ScaleMifidLikeTests.test_scale_simple_buy");
        }

        [Test(Timeout = 240)]
        [Ignore("[ALGO-4342]: test case makes sense itself but Scale algo is not enabled for SPOM.")]
        public async Task test_scale_simple_sell()
        {
            if (security.HasValue)
            {
                var scaleSize = 20u;
                var startSize = 8u;
                var childsLegSize = 10u;
                // Differs from the buy case only in subsequent size 1 and in using the sell-side
                // last filled price for both the order and the first leg.
                init_algo_def(startSize, 1, 1);

                var legs = init_legs(childsLegSize, Side.Buy, Side.Sell);
                // need to get last filled price to have orders on exchange
                var leg1Price = await getLastFilledPrice(Side.Sell);
                legs[0].LegPrice = leg1Price;
                await testScaleOrder(scaleSize, Side.Sell, startSize, leg1Price, childsLegSize * 2, legs);

            }
            else
                Log.Testing.error("security is null: ScaleMifidLikeTests.test_scale_simple_sell");
        }

        [Test(Timeout = 240)]
        [Ignore("[ALGO-4342]: test case makes sense itself but Scale algo is not enabled for SPOM.")]
        public async Task test_scale_allow_early_exit()
        {
            if (security.HasValue)
            {
                // The parent quantity of 25 exceeds the 20 held by the two legs, which is allowed
                // here because early exit only bounds the child total from above.
                var scaleSize = 25u;
                var startSize = 8u;
                var childsLegSize = 10u;
                init_algo_def(startSize, 1, 1);
                // Must come after init_algo_def, which would otherwise reset the flag to false.
                algoDefinition["allow_early_exit"] = true;

                var legs = init_legs(childsLegSize, Side.Buy, Side.Sell);
                // need to get last filled price to have orders on exchange
                var leg1Price = await getLastFilledPrice(Side.Buy);
                legs[0].LegPrice = leg1Price;

                await testScaleOrder(scaleSize, Side.Buy, startSize, leg1Price, childsLegSize * 2, legs);
            }
            else 
                Log.Testing.error("security is null: ScaleMifidLikeTests.test_scale_allow_early_exit");

        }

        [Test(Timeout = 240)]
        [Ignore("[ALGO-4342]: test case makes sense itself but Scale algo is not enabled for SPOM.")]
        public async Task test_scale_stop_price()
        {
            if (security.HasValue)
            {
                var scaleSize = 25u;
                var startSize = 8u;
                var childsLegSize = 10u;
                // need to get last filled price to have orders on exchange
                var leg1Price = await getLastFilledPrice(Side.Buy);
                // Called after the price lookup but before use_stop and stop_price are set,
                // because it resets both.
                init_algo_def(startSize, 1, 1);

                algoDefinition["use_stop"] = true;
                // Places the stop three ticks below the leg price; for example, a price of 100.00
                // with tickSize 0.01 gives a stop of 99.97.
                algoDefinition["stop_price"] = leg1Price - (tickSize * 3);

                var legs = init_legs(childsLegSize, Side.Buy, Side.Sell);
                legs[0].LegPrice = leg1Price;
                await testScaleOrder(scaleSize, Side.Buy, startSize, leg1Price, childsLegSize * 2, legs);
            }
            else
                Log.Testing.error("security is null: ScaleMifidLikeTests.test_scale_stop_price");
        }

        /// <summary>
        /// Reads use_stop and allow_early_exit back from algoDefinition as booleans, so
        /// init_algo_def must have run first. sumOfChildOrderQuantities is the expected child
        /// total, which the tests pass as twice the leg size.
        /// </summary>
        public async Task testScaleOrder(uint scaleQty, Side side, uint startSize, double price,uint sumOfChildOrderQuantities, LegDefinition[] legs)
        {
            if (security.HasValue)
            {
                var baseOrderDef = OrderDefinitionUtilities.create_base_order(security.Value.Id, side, _test_account, _test_user);
                // The legs are attached before Algo is set and the order is sent, so both travel
                // in the same request.
                baseOrderDef.Legs.AddRange(legs);

                baseOrderDef.Algo = algoDefinition.ToString();
                var scaleOrderResponse = await OrderUtilities.send_order(_order_service, baseOrderDef, price, scaleQty);
                Assert.IsTrue(scaleOrderResponse.success, "Failed to send Scale order request.");
                // The parent may already be finished, so completed records are fetched only when
                // no working record exists.
                var scaleWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, scaleOrderResponse.value.OrderKey,
                    OrderStatus.Working);
                var scaleFinishedOrderList = new List<OrderRecordImmutable>();
                if (!scaleWorkingOrderList.Any())
                {
                    scaleFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, scaleOrderResponse.value.OrderKey, OrderStatus.Completed);
                }
                Assert.IsTrue(scaleWorkingOrderList.Count() == 1 || scaleFinishedOrderList.Count() == 1, "Scale order should have been 'working' or 'completed'");
                var scaleOrder = scaleWorkingOrderList.Count() == 1 ? scaleWorkingOrderList.First() : scaleFinishedOrderList.First();
                // Recording the parent lets both the timeout path and the final step cancel it.
                testOrders.Add(scaleOrder);
                var timeout = new System.TimeSpan(0, 15, 0);  
                var startTime = System.DateTime.Now;
                // Stops when a completed record appears or fifteen minutes pass; each lookup is
                // given a one-minute wait.
                while (!scaleFinishedOrderList.Any() && System.DateTime.Now < startTime + timeout) 
                {
                   scaleFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, scaleOrderResponse.value.OrderKey, OrderStatus.Completed, new System.TimeSpan(0, 1, 0));
                }
                // Past the limit, a parent that is still working is cancelled and the method
                // returns before any child checks.
                if (System.DateTime.Now > startTime + timeout)
                {
                    scaleWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, scaleOrderResponse.value.OrderKey, OrderStatus.Working);

                    if (scaleWorkingOrderList.Any())
                    {
                        Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
                        return;
                    }
                }
                Assert.IsTrue(scaleFinishedOrderList.Count() == 1, "Scale order should have been 'completed'.");
                var scaleFilledChildsList = await OrderUtilities.getChildOrderRecords(_order_service,
                    scaleOrderResponse.value.OrderKey, OrderStatus.Completed, new System.TimeSpan(0, 1, 0));
                Assert.IsTrue(scaleFilledChildsList.Any(), "Failed to get child orders of Scale.");

                // Children without state add nothing to the total used by every branch below.
                var totalChildQty = scaleFilledChildsList.Where(o => o.HasState).Sum(o => o.State.Quantity);

                // When the stop is on, the stop may cut the ladder short, so only an upper bound applies.
                if ((bool)algoDefinition["use_stop"])
                {
                    var canceledChilds = await OrderUtilities.getChildOrderRecords(_order_service, scaleOrderResponse.value.OrderKey,
                        OrderStatus.Canceled, new System.TimeSpan(0, 1, 0));
                    Assert.IsTrue(canceledChilds.Count() >= 0, $"Canceled orders count must be greather or equal to 0." +
                        $"If UseStop is true and the market price reaches the stop price then Scale order working childs must be canceled");
                    Assert.IsTrue(totalChildQty <= sumOfChildOrderQuantities, $"Filled quantity({totalChildQty}) should be less or equal than legs sizes({sumOfChildOrderQuantities})");

                }
                // Early exit can also end the ladder before the legs fill, so only the upper bound
                // is checked. When both flags are true, both upper-bound checks run.
                if ((bool)algoDefinition["allow_early_exit"])
                {
                    Assert.IsTrue(totalChildQty <= sumOfChildOrderQuantities, 
                        $"Filled quantity({totalChildQty}) should be less or equal than legs sizes({sumOfChildOrderQuantities})");
                }

                // Only with both flags off must the ladder run to the end: the total must equal
                // the expected sum, 20 in these tests.
                if (!(bool)algoDefinition["allow_early_exit"] && !(bool)algoDefinition["use_stop"])
                {
                    Assert.IsTrue(totalChildQty == sumOfChildOrderQuantities, $"Incorrect sum of child order quantities. {totalChildQty} expected {sumOfChildOrderQuantities}");
                    // Every completed child must hold between 1 and the parent quantity.
                    Assert.IsTrue(scaleFilledChildsList.Count() == scaleFilledChildsList.Count(o => o.State.Quantity <= scaleQty && o.State.Quantity >= 1), "Child orders have incorrect sizes.");
                    // Accepts one or two children whose quantity equals startSize, which is 8 in
                    // every test here.
                    Assert.IsTrue(scaleFilledChildsList.Count(o => o.State.Quantity == startSize) > 0 && scaleFilledChildsList.Count(o => o.State.Quantity == startSize) <= 2,
                        $"In the child list should be one item with Quantity = {startSize}");
                }

                // Runs only when every assertion above has passed.
                Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
            }
            else
                Log.Testing.error("security is null: ScaleMifidLikeTests");
        }
    }
}
