/*
 * A system test of a four-leg synthetic spread. It builds the synthetic from two securities pairs
 * and sends a buy spreader order. It then places sell limit orders on three legs and expects the
 * spreader to quote one child order on the fourth leg. It cancels and restores one leg's ask to
 * check that the quote is withdrawn and comes back. Finally it crosses the quote with bids and
 * expects completed hedge children on the other legs, followed by a completed spreader. Services,
 * account and user are shared fields of the partial class, used after the setup call.
 */
using System;
using System.Collections.Generic;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.api.synthetic;
using briribex.tests.utils;
using briribex.test;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace briribex.tests
{
    /// <summary>
    /// N Leg Test
    /// </summary>
    public partial class SpreaderTests : SystemTestBase
    {
        [Test(Timeout = 30)]
        public async Task n_legs_test()
        {
            // Runs before any of the shared service, account or user fields are read below.
            setup_spreader_tests();
            // Each call returns an anchor and a second security from the market data service for
            // the given symbol, with a different number pair, so the synthetic gets four distinct
            // legs.
            var (anchor0, right0) = await SpreaderUtilities.GetSecuritiesForCommonSetup(_md_service, test_symbols.Item2, (3, 7));
            var (anchor1, right1) = await SpreaderUtilities.GetSecuritiesForCommonSetup(_md_service, test_symbols.Item2, (5, 12));
            var securities = (anchor0, right0, anchor1, right1);

            var jsons = new List<(ContractLeg, Newtonsoft.Json.Linq.JObject)>
            {
                // The first three legs share the same arguments, and only right1 is created with
                // negative values and true; right1 is also the leg the spreader later quotes on.
                SpreaderUtilities.create_leg(securities.anchor0, 1, 1, false),
                SpreaderUtilities.create_leg(securities.right0, 1, 1, false),
                SpreaderUtilities.create_leg(securities.anchor1, 1, 1, false),
                SpreaderUtilities.create_leg(securities.right1, -1, -1, true)
            };

            // Returns the synthetic and its security JSON; both feed the spreader order definition
            // below.
            var (spreader, spreader_security_json) = await SpreaderUtilities.create_synthetic(_synthetic_service, jsons);

            // 1. Creating spreader order
            var spreaderOrderDef = OrderDefinitionUtilities.create_spreader_order_def(spreader, Side.Buy, spreader_security_json, _test_account, _test_user);
            // A fixed one-second wait, not a readiness check, between creating the synthetic and
            // sending the order.
            Thread.Sleep(1000);
            // Spreader buy at price 40 for quantity 10; its order key is the ParentKey every child
            // filter below matches on.
            var spreaderOrderResponse = await OrderUtilities.send_order(_order_service, spreaderOrderDef, 40, 10);
            Assert.IsTrue(spreaderOrderResponse.success, "Failed to send spreader order request.");
            Assert.IsTrue(await verify_order_price(spreaderOrderResponse.value.OrderKey, 40, 10), "");
            var (spreaderOrderCheckSucceeded, _) = await verify_order_status(spreaderOrderResponse.value.OrderKey, OrderStatus.Working);
            Assert.IsTrue(spreaderOrderCheckSucceeded, "Spreader order is not working."); 

            // 2. Creating legs order
            var askOrderDef0 = OrderDefinitionUtilities.create_limit_order_def(securities.right0.Id, Side.Sell, _test_account, _test_user);
            // The three sell orders give the spreader prices for right0 (19.95), anchor1 (20.2)
            // and anchor0 (20), the legs it pays for.
            var askOrderResponse0 = await OrderUtilities.send_order(_order_service, askOrderDef0, 19.95, 10);
            Assert.IsTrue(askOrderResponse0.success, "Failed to send ask order request.");
            Assert.IsTrue(await verify_order_price(askOrderResponse0.value.OrderKey, 19.95, 100), "Ask order is not working at expected price.");

            var askOrderDef1 = OrderDefinitionUtilities.create_limit_order_def(securities.anchor1.Id, Side.Sell, _test_account, _test_user);
            var askOrderResponse1 = await OrderUtilities.send_order(_order_service, askOrderDef1, 20.2, 10);
            Assert.IsTrue(askOrderResponse1.success, "Failed to send ask order request.");
            Assert.IsTrue(await verify_order_price(askOrderResponse1.value.OrderKey, 20.2, 10), "Ask order is not working at expected price.");

            var askOrderDef2 = OrderDefinitionUtilities.create_limit_order_def(securities.anchor0.Id, Side.Sell, _test_account, _test_user);
            // Sent with quantity 1 here; after the cancel in step 4 the same definition is resent
            // with 10.
            var askOrderResponse = await OrderUtilities.send_order(_order_service, askOrderDef2, 20, 1);
            Assert.IsTrue(askOrderResponse.success, "Failed to send ask order request.");
            Assert.IsTrue(await verify_order_price(askOrderResponse.value.OrderKey, 20, 10), "Ask order is not working at expected price.");

            // 3. Verifying quoting order
            var tick_size = TestUtils.ticksize(securities.right1.ContractSpec, 20.15);
            // The first lambda is the wait condition (exactly one working child of the spreader at
            // 20.15 within a tick), and the second selects those rows. 20.15 matches 20 + 19.95 +
            // 20.2 − 40, the three ask prices minus the spreader price.
            var workingQuotingImmutablesResult = await OrderUtilities.wait_for_filtered_orders(_order_service, rows => rows.Count(o => o.ParentKey == spreaderOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(20.15, o.State.Price, tick_size)) == 1, rows => rows.Where(o => o.ParentKey == spreaderOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(20.15, o.State.Price, tick_size)));
            // A null result, as when the wait gives up, becomes an empty sequence, so the count
            // assert fails with its message instead of throwing.
            IEnumerable<OrderRecordImmutable> workingQuotingImmutables = workingQuotingImmutablesResult.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(workingQuotingImmutables.Count() == 1, "No quoting order found.");
            Assert.IsTrue(workingQuotingImmutables.First().Def.SecurityKey == securities.right1.Id, "Quoting order was sent to incorrect security.");

            // 4. Cancel
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, new List<OrderRecordImmutable>(), askOrderResponse.value.OrderKey), "Failed to cancel order.");
            Thread.Sleep(1000);
            // With anchor0's ask gone, the quote on right1 is expected to be withdrawn.
            var (quotingOrderWasCancelled, _) = await verify_order_status(workingQuotingImmutables.First().Key, OrderStatus.Canceled);
            Assert.IsTrue(quotingOrderWasCancelled, "Quoting order should've been cancelled.");
            // Restoring the anchor0 ask at 20 should bring the quote back at the same 20.15 price.
            askOrderResponse = await OrderUtilities.send_order(_order_service, askOrderDef2, 20, 10);
            Assert.IsTrue(askOrderResponse.success, "Failed to send ask order request.");
            Assert.IsTrue(await verify_order_price(askOrderResponse.value.OrderKey, 20, 10), "Ask order is not working at expected price.");
            workingQuotingImmutablesResult = await OrderUtilities.wait_for_filtered_orders(_order_service,
                        rows => rows.Count(o => o.ParentKey == spreaderOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(20.15, o.State.Price, tick_size)) == 1,
                        rows => rows.Where(o => o.ParentKey == spreaderOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(20.15, o.State.Price, tick_size)));
            workingQuotingImmutables = workingQuotingImmutablesResult.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(workingQuotingImmutables.Count() == 1, "Quoting order is not working");
            Assert.IsTrue(workingQuotingImmutables.First().Def.SecurityKey == securities.right1.Id, "Quoting order was sent to incorrect security.");
            // The restored quote is expected at quantity 10.
            Assert.IsTrue(workingQuotingImmutables.First().HasState && workingQuotingImmutables.First().State.Quantity == 10, "Quoting order has incorrect qty.");

            // 5. Hedging
            var bidOrderDef = OrderDefinitionUtilities.create_limit_order_def(securities.right1.Id, Side.Buy, _test_account, _test_user);
            double bidOrderPrice = 20.15;
            // A buy of 1 on right1 at 20.15 crosses the quote. Three completed children are
            // expected, one hedge for each of the other legs.
            var bidOrderResponse = await OrderUtilities.send_order(_order_service, bidOrderDef, bidOrderPrice, 1);
            Assert.IsTrue(bidOrderResponse.success, "Failed to send bid order.");
            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service, rows => rows.Count(o => o.ParentKey == spreaderOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Completed) == 3,
                                                                                    rows => rows.Where(o => o.ParentKey == spreaderOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Completed)) 
                                                                                            is var hedgingOrders && (hedgingOrders.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 3), "3 hedging orders expected.");
            // After 1 of the quote's 10 is filled, 9 remain. This bid of 10 is expected to produce
            // three more completed hedges of quantity 9 each.
            bidOrderResponse = await OrderUtilities.send_order(_order_service, bidOrderDef, bidOrderPrice, 10);
            Assert.IsTrue(bidOrderResponse.success, "Failed to send bid order.");
            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service, rows => rows.Count(o => o.ParentKey == spreaderOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Completed && o.State.Quantity == 9) == 3,
                                                                                    rows => rows.Where(o => o.ParentKey == spreaderOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Completed && o.State.Quantity == 9))
                                                                                            is var hedgingOrders1 && (hedgingOrders1.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 3), "3 hedging orders expected.");
            // Fills of 1 and 9 total the spreader's quantity of 10, so the parent is expected to
            // be Completed.
            var (spreaderWasCompleted, _) = await verify_order_status(spreaderOrderResponse.value.OrderKey, OrderStatus.Completed);
            Assert.IsTrue(spreaderWasCompleted, "Spreader should be completed after crossing quoting order.");
        }
    }
}
