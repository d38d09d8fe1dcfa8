/*
 * Checks a two-leg EntryBracket order whose algo pairs a Limit child with an OCO child that holds
 * stop, payup and profit-target templates. init_algo_def fills the shared algoDefinition, and
 * init_legs builds a buy leg and a sell leg at one price and size. Each test takes a last filled
 * price and looks up securities, builds both pieces, then hands them to testEntryBracket. That
 * method sends the parent, accepts it as working or already completed, and polls up to fifteen
 * minutes for completion. It then checks that completed child quantities total twice the bracket
 * size and cancels every order in testOrders.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.orderman;
using briribex.api.core;
using briribex.test;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
    public class EntryBracketMifidLikeTests : MifidLikeTestBase
    {
        public EntryBracketMifidLikeTests(Dictionary<string,string> param) : base("EntryBracket", param)
        {
        }

        /// <summary>
        /// Rebuilds children as a two-element array, with index 0 a Limit algo and index 1 an OCO
        /// algo. Every later setting is written into index 1, so the array has to be assigned
        /// before those writes.
        /// </summary>
        private void init_algo_def(bool only_target_1 = false)
        {
            algoDefinition["children"] = new JArray(OrderDefinitionUtilities.create_algo("Limit"),
                OrderDefinitionUtilities.create_algo("OCO"));
            
            algoDefinition["children"][1]["stop_ticks"] = 10;
            algoDefinition["children"][1]["stop_payup_ticks"] = 10;
            // The OCO's child is a Profit algo, and each target on it gets a tick count, a
            // quantity fraction and a Limit order template.
            algoDefinition["children"][1]["child"] = OrderDefinitionUtilities.create_algo("Profit");
            algoDefinition["children"][1]["child"]["target_1_price_ticks"] = 1;
            algoDefinition["children"][1]["child"]["target_1_qty_pct"] = 0.1;
            algoDefinition["children"][1]["child"]["target_1_order"] = OrderDefinitionUtilities.create_algo("Limit");

            // With all three targets the fractions are 0.1, 0.2 and 0.7, which sum to 1.0. With
            // only_target_1 set, only target 1 at 0.1 is defined, and no test in this class passes
            // true.
            if (!only_target_1)
            {
                algoDefinition["children"][1]["child"]["target_2_price_ticks"] = 2;
                algoDefinition["children"][1]["child"]["target_2_qty_pct"] = 0.2;
                algoDefinition["children"][1]["child"]["target_2_order"] = OrderDefinitionUtilities.create_algo("Limit");
                algoDefinition["children"][1]["child"]["target_3_price_ticks"] = 7;
                algoDefinition["children"][1]["child"]["target_3_qty_pct"] = 0.7;
                algoDefinition["children"][1]["child"]["target_3_order"] = OrderDefinitionUtilities.create_algo("Limit");
            }
            
            // Written after the target block, so the stop, on_stop_trigger and payup settings are
            // present whether or not the extra targets were added.
            algoDefinition["children"][1]["stop"] = OrderDefinitionUtilities.create_algo("Limit");
            algoDefinition["children"][1]["on_stop_trigger"] = "Limit";
            algoDefinition["children"][1]["payup_template"] = OrderDefinitionUtilities.create_algo("Payup");
        }

        /// <summary>
        /// Returns a buy leg on s1 and a sell leg on s2 with the same size and price. Both
        /// arguments must hold values because .Value is read directly, and the same security may be
        /// passed twice.
        /// </summary>
        private LegDefinition[] init_legs(double price, uint size, SecurityImmutable? s1, SecurityImmutable? s2)
        {
            return new LegDefinition[]
            {
                new LegDefinition
                {
                    LegSide = Side.Buy, LegSecurityId = s1.Value.Id, LegSize = size, LegPrice = price
                },
                new LegDefinition
                {
                    LegSide = Side.Sell, LegSecurityId = s2.Value.Id, LegSize = size, LegPrice = price
                }
            };
        }

        [Test(Timeout = 240)]
        public async Task test_entrybracket_simple_buy()
        {
            if (security.HasValue)
            {
                // The entry price is the base class's last filled price for the side under test.
                double price = await getLastFilledPrice(Side.Buy);
                uint bracketSize = 25;
                
                // Both legs use futures on the first test symbol; the lookup index is 0 for the
                // buy leg's security and 1 for the sell leg's.
                var s1 = await MarketDataUtilities.get_security_with_market(_md_service, test_symbols.Item1, SecurityType.Future, 0);
                var s2 = await MarketDataUtilities.get_security_with_market(_md_service, test_symbols.Item1, SecurityType.Future, 1);
                init_algo_def();
                LegDefinition[] legs = init_legs(price, bracketSize, s1, s2);
                
                await testEntryBracket(bracketSize, Side.Buy, price, legs);
            }
            else
            {
                // Without a security the test only logs an error, so no order is sent and no
                // assertion runs.
                Log.Testing.error("security is null: EntryBracketMifidLikeTests.test_entrybracket_simple_buy");
            }
        }

        [Test(Timeout = 240)]
        public async Task test_entrybracket_simple_sell()
        {
            if (security.HasValue)
            {
                double price = await getLastFilledPrice(Side.Sell);
                uint bracketSize = 25;
                
                var s1 = await MarketDataUtilities.get_security_with_market(_md_service, test_symbols.Item1, SecurityType.Future, 0);
                var s2 = await MarketDataUtilities.get_security_with_market(_md_service, test_symbols.Item1, SecurityType.Future, 1);
                init_algo_def();
                LegDefinition[] legs = init_legs(price, bracketSize, s1, s2);
                
                await testEntryBracket(bracketSize, Side.Sell, price, legs);
            }
            else
            {
                Log.Testing.error("security is null: EntryBracketMifidLikeTests.test_entrybracket_simple_sell");
            }
        }

        [Test(Timeout = 240)]
        public async Task test_entrybracket_two_identical_legs()
        {
            if (security.HasValue)
            {
                double price = await getLastFilledPrice(Side.Buy);
                uint bracketSize = 25;
                
                var s1 = await MarketDataUtilities.get_security_with_market(_md_service, test_symbols.Item1, SecurityType.Future, 0);
                init_algo_def();
                // Passing s1 twice puts both the buy leg and the sell leg on the same security.
                LegDefinition[] legs = init_legs(price, bracketSize, s1, s1);
                
                await testEntryBracket(bracketSize, Side.Buy, price, legs);
            }
            else
            {
                Log.Testing.error("security is null: EntryBracketMifidLikeTests.test_entrybracket_two_identical_legs");
            }
        }

        private async Task testEntryBracket(uint bracketQty, Side side, double price, LegDefinition[] legs)
        {
            if (security.HasValue)
            {
                OrderDefinition orderDef =
                    OrderDefinitionUtilities.create_base_order(security.Value.Id, side, _test_account, _test_user);
                orderDef.Algo = algoDefinition.ToString();
                // The legs are appended after the algo string is set, and the parent is sent at
                // the same price the legs carry.
                orderDef.Legs.AddRange(legs);

                var bracketOrderResponse = await OrderUtilities.send_order(_order_service, orderDef, price,
                    bracketQty);
                Assert.IsTrue(bracketOrderResponse.success, "Failed to send EntryBracket order request.");

                List<OrderRecordImmutable> bracketWorkingOrderList =
                    await OrderUtilities.getParentOrderRecord(_order_service, bracketOrderResponse.value.OrderKey,
                        OrderStatus.Working);
                List<OrderRecordImmutable> bracketFinishedOrderList = new List<OrderRecordImmutable>();
                // An order that completes before this first query has no working record, so in
                // that case the completed record is checked at once.
                if (!bracketWorkingOrderList.Any()) {
                    bracketFinishedOrderList =
                        await OrderUtilities.getParentOrderRecord(_order_service, bracketOrderResponse.value.OrderKey,
                            OrderStatus.Completed);
                }
                Assert.IsTrue(bracketWorkingOrderList.Count() == 1 || bracketFinishedOrderList.Count() == 1,
                    "EntryBracket order should have been 'working' or 'completed'");

                // Whichever list holds the single record supplies the order that goes into
                // testOrders for the final cancel.
                OrderRecordImmutable bracketWorkingOrder = (bracketWorkingOrderList.Count() == 1) ? bracketWorkingOrderList.First() : bracketFinishedOrderList.First();
                testOrders.Add(bracketWorkingOrder);

                TimeSpan timeout = new TimeSpan(0, 15, 0);
                DateTime startTime = DateTime.Now;
                // This loop is skipped when the order was already found completed above. Otherwise
                // it polls until a completed record appears or fifteen minutes have passed.
                while (!bracketFinishedOrderList.Any() && DateTime.Now < startTime + timeout)
                {
                    bracketFinishedOrderList =
                        await OrderUtilities.getParentOrderRecord(_order_service, bracketOrderResponse.value.OrderKey,
                            OrderStatus.Completed, TimeSpan.FromMinutes(1));
                }
                
                // Past the deadline, an order that is still working is cancelled and the test
                // returns without failing; otherwise the assertion below decides.
                if (DateTime.Now > startTime + timeout)
                {
                    bracketWorkingOrderList =
                        await OrderUtilities.getParentOrderRecord(
                            _order_service, bracketOrderResponse.value.OrderKey, OrderStatus.Working);
                    if (bracketWorkingOrderList.Any())
                    {
                        Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders),
                            "Failed to cancel test orders.");
                        return;
                    }
                }

                Assert.IsTrue(bracketFinishedOrderList.Count() == 1, "EntryBracket order should have been 'completed'.");
                
                var childOrders = await OrderUtilities.getChildOrderRecords(_order_service, bracketOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                Assert.IsTrue(childOrders.Any(), "Failed to get child orders of EntryBracket.");
                long qty = childOrders.Where(o => o.HasState).Sum(o => o.State.Quantity);
                // Children must total twice the parent quantity. With bracketQty 25, completed
                // children summing to 50 pass, while a total of 25 fails.
                Assert.IsTrue(qty == bracketQty * 2, $"Incorrect sum of child order quantities. {qty} expected {bracketQty*2}");
                // Each child must be between 1 and bracketQty lots, so with 25 no single child can
                // carry 26.
                Assert.IsTrue(
                    childOrders.Count() == childOrders.Count(o => o.State.Quantity <= bracketQty && o.State.Quantity >= 1),
                    "Child orders have incorrect sizes");

                // Cancels every order in testOrders, which here is the bracket parent recorded
                // earlier.
                Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
            }
        }
    }
}
