/*
 * Runs system tests of spreader and iceberg orders on a two-leg synthetic, using the order,
 * market-data and synthetic services held by the partial SpreaderTests class. Each test calls
 * setup_spreader_tests, fetches two securities and builds a synthetic with its legs. It then sends
 * a parent order and polls the parent and its children for the expected statuses and prices. The
 * timed-cross test runs a spreader twice, the second time with post-hedge parameters written into
 * the hedge leg. The iceberg test checks a sell fills at its limit, and the fractional test feeds
 * staged bids into the quoting leg and checks each hedge child's size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.api.synthetic;
using briribex.tests.utils;
using Newtonsoft.Json.Linq;
using briribex.test;

namespace briribex.tests
{
    public partial class SpreaderTests : SystemTestBase
    {
        /// <summary>
        /// Runs two rounds on one synthetic. The first ends by canceling the hedge child, which
        /// must also leave the parent canceled. The second adds timed post-hedge parameters and
        /// waits past their expiry for the hedge to complete at a different price.
        /// </summary>
        [Test(Timeout = 30)]
        public async Task spreader_test_post_hedge_timed_cross()
        {
            // same as the spreader with timed post hedges but with an avg entry price of "0"
            // this should cause the post hedge to be placed within the market

            setup_spreader_tests();
            // Expected price of the quoting child once the spreader at -0.30 is working.
            double quotingPrice = 18.6;
            // Expected price of the hedge child after the quote fills, and the same in both
            // rounds.
            double hedgingPrice = 18.2; // when it hits the market

            // Returns the two securities that CommonSetupTwo turns into a synthetic.
            var (sec2, sec3) = await SpreaderUtilities.GetSecuritiesForCommonSetup(_md_service, test_symbols.Item2);

            // Item2 of the result holds the synthetic (Item1) and its legs (Item2). The legs
            // object is changed later by get_hedge_leg, so both rounds share it.
            var setupProduct = await SpreaderUtilities.CommonSetupTwo(_order_service, _synthetic_service, (sec2, sec3),
                _test_account, _test_user);

            OrderDefinition spreaderOrderDef = OrderDefinitionUtilities.create_spreader_order_def(setupProduct.Item2.Item1,
                Side.Buy, setupProduct.Item2.Item2, _test_account, _test_user);

            // No quantity argument is passed here, unlike the calls in the other tests.
            var spreaderOrder1Response = await OrderUtilities.send_order(_order_service, spreaderOrderDef, -0.30);
            Assert.IsTrue(spreaderOrder1Response.success, "Failed to send spreader order");

            Thread.Sleep(2000);

            var spreaderOrder1Status = await verify_order_status(spreaderOrder1Response.value.OrderKey, OrderStatus.Working);
            Assert.IsTrue(spreaderOrder1Status.Item1, "Spreader order is not working.");

            // Check quoting child Order is working
            var quoting1Status = await verify_child_order_status(spreaderOrder1Response.value.OrderKey,
                OrderStatus.Working);
            // Holds the matched quoting child record, which the modify call below needs.
            var quote1OrderImmutable = quoting1Status.Item2;
            Assert.IsTrue(quoting1Status.Item1, "Quoting child order should have been working.");

            Assert.IsTrue(await verify_child_order_price(spreaderOrder1Response.value.OrderKey, quotingPrice, 10),
                "Quoting order incorrect or not found");

            // Modify quoting child order to different price to trigger post hedge
            double newPrice = 18.5;
            // After repricing to 18.5, the test expects the quote to end Completed and a hedge
            // child to appear at hedgingPrice.
            var modify_order = await OrderUtilities.modify_order(_order_service, quote1OrderImmutable.Value, newPrice);
            Assert.IsTrue(modify_order.success, $"Failed to modify quoting order to price = {newPrice}");

            // Verify child order is updated to new price
            Assert.IsTrue(await verify_child_order_price(spreaderOrder1Response.value.OrderKey, newPrice, 10), "");

            // Check quoting child Order is filled
            var filled_quoting = await verify_child_order_status(spreaderOrder1Response.value.OrderKey,
                OrderStatus.Completed);
            Assert.IsTrue(filled_quoting.Item1, $"Quoting order is not completed at {newPrice}");

            // With the quote completed, the child price check now looks for the hedge child at
            // 18.2 rather than the quote.
            Assert.IsTrue(await verify_child_order_price(spreaderOrder1Response.value.OrderKey, hedgingPrice, 10),
                "Hedging order incorrect or not found");

            // Check hedging 1 child Order is working
            var hedging1Status = await verify_child_order_status(spreaderOrder1Response.value.OrderKey,
                OrderStatus.Working);
            var WorkingHedgingOrderImmutable = hedging1Status.Item2;

            Assert.IsTrue(hedging1Status.Item1, $"Hedging order is not working at {hedgingPrice}");

            // Only the hedge child is canceled, yet the checks below expect the spreader parent to
            // end Canceled too.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service,
                new List<OrderRecordImmutable>() {WorkingHedgingOrderImmutable.Value}));

            Thread.Sleep(3000);

            var hedge1_cancelled = await verify_order_status(WorkingHedgingOrderImmutable.Value.Key, OrderStatus.Canceled);

            Assert.IsTrue(hedge1_cancelled.Item1, "Failed to cancel hedging order.");

            var cancelled_spreader = await verify_order_status(spreaderOrder1Response.value.OrderKey, OrderStatus.Canceled);

            Assert.IsTrue(cancelled_spreader.Item1, "Spreader order should be cancelled.");

            // Quantity for the timed post-hedge parameters, set next to expireTime 10000. The
            // hedge leg object is changed in place, so the spreader definition is rebuilt
            // afterwards to carry these parameters.
            uint post_hedge_qty = 5;

            // Adding post-hedge qty 5
            get_hedge_leg(setupProduct.Item2.Item2)["post_hedge_params"] =
                JObject.FromObject(new {timed = new {expireTime = 10000, qty = post_hedge_qty}});

            // Send modified spreader order
            spreaderOrderDef = OrderDefinitionUtilities.create_spreader_order_def(setupProduct.Item2.Item1, Side.Buy, setupProduct.Item2.Item2,
                _test_account, _test_user);

            // Same price as the first round; only the hedge leg's post-hedge parameters differ.
            var spreaderOrder2Response = await OrderUtilities.send_order(_order_service, spreaderOrderDef, -0.30);
            Assert.IsTrue(spreaderOrder2Response.success, "Failed to send spreader order");

            Assert.IsTrue((await verify_order_status(spreaderOrder2Response.value.OrderKey, OrderStatus.Working)).Item1,
                "Spreader order should be working.");

            // Check quoting child Order is working
            var quoting2Status = await verify_child_order_status(spreaderOrder2Response.value.OrderKey,
                OrderStatus.Working);
            var quoting2OrderImmutable = quoting2Status.Item2;
            Assert.IsTrue(quoting2Status.Item1, "Quoting child order should have been working.");

            Assert.IsTrue(await verify_child_order_price(spreaderOrder2Response.value.OrderKey, quotingPrice, 10),
                "Quoting order incorrect or not found");

            // Repeats the first round's repricing to 18.5 so the second quote fills the same way.
            var modify_order_2 = await OrderUtilities.modify_order(_order_service, quoting2OrderImmutable.Value, newPrice);
            Assert.IsTrue(modify_order_2.success, $"Failed to modify quoting order to price = {newPrice}");

            Assert.IsTrue(await verify_child_order_price(spreaderOrder2Response.value.OrderKey, newPrice, 10), "");

            Assert.IsTrue((await verify_child_order_status(spreaderOrder2Response.value.OrderKey, OrderStatus.Completed))
                .Item1, $"Quoting order is not completed at {newPrice}");

            // Check the hedging child order is working
            var hedging_2_status = await verify_child_order_status(spreaderOrder2Response.value.OrderKey,
                OrderStatus.Working);


            Assert.IsTrue(await verify_child_order_price(spreaderOrder2Response.value.OrderKey, hedgingPrice, 10),
                "Hedging order incorrect or not found");
            Assert.IsTrue(hedging_2_status.Item1, $"Hedging order is not working at {hedgingPrice}");

            // The 10000 ms sleep equals the expireTime given in the post-hedge parameters, so the
            // timed step has elapsed before the final checks.
            System.Threading.Thread.Sleep(10000);

            // Hedging should be filled

            var hedge_filled =
                await verify_child_order_status(spreaderOrder2Response.value.OrderKey, OrderStatus.Completed);

            Assert.IsTrue(hedge_filled.Item1, "Hedging order should be completed.");

            // The completed hedge is expected at 18.35, not at the 18.2 it worked at. This price
            // lies midway between 18.2 and the 18.5 quote fill.
            Assert.IsTrue(await verify_child_order_price(spreaderOrder2Response.value.OrderKey, 18.35),
                "Hedging order incorrect or not found");
        }


        /// <summary>
        /// Sells an iceberg on the synthetic for quantity 5, with 2 passed to the iceberg
        /// definition, and expects it Completed at -0.27. The fourth send_order argument is the
        /// quantity, as the bid calls in the fractional test show.
        /// </summary>
        [Test(Timeout = 30)]
        public async Task iceberg_spreader_test()
        {
            setup_spreader_tests();

            var (sec2, sec3) = await SpreaderUtilities.GetSecuritiesForCommonSetup(_md_service, test_symbols.Item2);

            var setupProduct = await SpreaderUtilities.CommonSetupTwo(_order_service, _synthetic_service, (sec2, sec3),
                _test_account, _test_user);

            System.Threading.Thread.Sleep(5000);

            OrderDefinition orderDef =
                OrderDefinitionUtilities.create_iceberg_order_def(setupProduct.Item2.Item1.Id, Side.Sell, _test_account,
                    _test_user, 2, setupProduct.Item2.Item2);

            var response = await OrderUtilities.send_order(_order_service, orderDef, -0.27, 5);


            Assert.IsTrue(response.success, "Failed to send iceberg order");

            System.Threading.Thread.Sleep(5000);

            var order_status = await verify_order_status(response.value.OrderKey, OrderStatus.Completed);
            Assert.IsTrue(order_status.Item1, "Iceberg order should've been filled.");

            // Compares the average fill price using the synthetic's tick size instead of exact
            // double equality.
            Assert.IsTrue(
                TestUtils.test_price_equality(order_status.Item2.Value.State.AvgPrice, -0.27, setupProduct.Item2.Item1.ContractSpec.Tick));
        }

        /// <summary>
        /// Checks that hedge children are sized from cumulative quoting fills when the second leg
        /// uses a fractional value of 1.5. It also checks that the spreader still completes its
        /// full quantity of 10.
        /// </summary>
        [Test(Timeout = 30)]
        public async Task fractional_hedging_test()
        {
            setup_spreader_tests();
            var securities = await SpreaderUtilities.GetSecuritiesForCommonSetup(_md_service, test_symbols.Item2);

            // The second leg is built with -1.5 values and a true flag. The hedge sizes in the
            // table below fit a 1.5 ratio against the first leg.
            var var_legs = new List<(ContractLeg leg, JObject pp)>
            {
                SpreaderUtilities.create_leg(securities.Item1),
                SpreaderUtilities.create_leg(securities.Item2, -1.5d, -1.5d, true)
            };

            var synthetic = await SpreaderUtilities.create_synthetic(_synthetic_service, var_legs);

            OrderDefinition spreaderOrderDef = OrderDefinitionUtilities.create_spreader_order_def(
                synthetic.synthetic, Side.Buy, synthetic.syntheticLegs, _test_account,
                _test_user);

            System.Threading.Thread.Sleep(1000);

            // Expected price of the quoting child, and the price at which the staged bids on the
            // second security are sent so they complete against it.
            double quoting_leg2_price = 19.94;

            OrderDefinition ask_order_def = OrderDefinitionUtilities.create_limit_order_def(securities.Item1.Id, Side.Sell, _test_account, _test_user);
            // A resting sell of 10 at 20 on the first security. Its quantity equals the total of
            // the expected hedge sizes below.
            var ask_response = await OrderUtilities.send_order(_order_service, ask_order_def, 20, 10);
            Assert.IsTrue(ask_response.success, "Failed to send ask order request.");
            Assert.IsTrue(await verify_order_price(ask_response.value.OrderKey, 20, 10), "Ask order is not working at expected price.");

            // The spreader buys 10 at -9.90; the last check expects exactly this quantity filled.
            var spreaderOrderResponse = await OrderUtilities.send_order(_order_service, spreaderOrderDef, -9.90, 10);
            Assert.IsTrue(spreaderOrderResponse.success, "Failed to send spreader order request.");
            Assert.IsTrue(await verify_order_price(spreaderOrderResponse.value.OrderKey, -9.90, 10));

            var spreader_order_status = await verify_order_status(spreaderOrderResponse.value.OrderKey, OrderStatus.Working);
            var spreaderOrderImmutable = spreader_order_status.Item2;
            Assert.IsTrue(spreader_order_status.Item1, "Spreader order is not working.");

            // Check quoting child Order is working
            
            var quoting1Status = await verify_child_order_status(spreaderOrderImmutable.Value.Key, OrderStatus.Working);
            Assert.IsTrue(quoting1Status.Item1, "Quoting order is not working");
            Assert.IsTrue(await verify_child_order_price(spreaderOrderImmutable.Value.Key, quoting_leg2_price));


            OrderDefinition bid_order_def = OrderDefinitionUtilities.create_limit_order_def(securities.Item2.Id, Side.Buy, _test_account, _test_user);

            // Each pair holds the bid quantity sent and the new hedge size expected. Cumulative
            // bids run 1, 2, 3, 7, 12, 14, 15 and cumulative hedges run 0, 1, 2, 4, 8, 9, 10, each
            // the floor of bids divided by 1.5. For example, 12/1.5 = 8, and 8 minus the 4 already
            // hedged gives the step of 4.
            var hedger_orders = new List<(uint, uint)>
            {
                (1, 00), //no hedge
                (1, 01), //1 result
                (1, 01), //0 result
                (4, 02), //2 result
                (5, 04), //1 result
                (2, 01), //0 result
                (1, 01), //0 result
            };

            // Used only in the failure message, to show the hedged total expected so far.
            uint cumulative_qty = 0;

            // Keys of hedge children already matched. Steps with the same size, such as the
            // repeated 1s, must find a new child and not the earlier one.
            var hedging_order_ids = new List<uint>();

            foreach (var items in hedger_orders)
            {
                var bid_qty = items.Item1;
                var hedger_order_qty = items.Item2;

                // The bid quantity goes in as the fourth argument, cast to long.
                var bid_response = await OrderUtilities.send_order(_order_service, bid_order_def, quoting_leg2_price,
                    (long) bid_qty);
                cumulative_qty += hedger_order_qty;

                Assert.IsTrue(bid_response.success, "Failed to send bid order request");

                Assert.IsTrue(await verify_order_price(bid_response.value.OrderKey, quoting_leg2_price));

                // Each bid must fully complete against the quoting child before its hedge is
                // checked.
                var bid_status = await verify_order_status(bid_response.value.OrderKey, OrderStatus.Completed);
                Assert.IsTrue(bid_status.Item1, "Bid should've been completed."); // Sanity check

                // We don't need to wait if the hedger order quantity is less than 1
                if (hedger_order_qty >= 1)
                {
                    // Waits until a completed child of the spreader with exactly this quantity
                    // appears that was not matched before, then selects those children. A null
                    // result becomes an empty sequence, so the count check fails with its message
                    // instead of throwing.
                    var hedging_orders = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                        rows => rows.Count((o
                                => o.ParentKey == spreaderOrderImmutable.Value.Key &&
                                   o.HasState &&
                                   o.State.Quantity == hedger_order_qty &&
                                   o.State.Status == OrderStatus.Completed &&
                                   !hedging_order_ids.Contains(o.Key))) >= 1,
                        rows => rows.Where(o
                            => o.ParentKey == spreaderOrderImmutable.Value.Key &&
                               o.HasState &&
                               o.State.Quantity == hedger_order_qty &&
                               o.State.Status == OrderStatus.Completed &&
                               !hedging_order_ids.Contains(o.Key)))).result ??
                                          Enumerable.Empty<OrderRecordImmutable>();
                    // Exactly one new child must match; two unseen children of the same size would
                    // also fail here.
                    Assert.IsTrue(hedging_orders.Count() == 1, $"Hedging order is not found, expected cumulative qty is {cumulative_qty}");

                    hedging_order_ids.Add(hedging_orders.First().Key);
                }
            }

            // After all 15 bid units, waits for the parent itself to show quantity 10, filled 10
            // and Completed.
            var fills = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count((o
                        => o.Key == spreaderOrderImmutable.Value.Key &&
                           o.HasState &&
                           o.State.Quantity == 10 &&
                           o.State.FilledQuantity == 10 &&
                           o.State.Status == OrderStatus.Completed)) == 1,
                rows => rows.Where(o
                    => o.Key == spreaderOrderImmutable.Value.Key &&
                       o.HasState &&
                       o.State.Quantity == 10 &&
                       o.State.FilledQuantity == 10 &&
                       o.State.Status == OrderStatus.Completed))).result ??
                       Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(fills.Count() == 1, "Filled spreader is not found");

            // Checks the parent's State.Price, where the iceberg test checked AvgPrice, against
            // -9.90 within the synthetic's tick.
            Assert.IsTrue(TestUtils.test_price_equality(fills.First().State.Price, -9.90, synthetic.synthetic.ContractSpec.Tick));
        }
    }
}
