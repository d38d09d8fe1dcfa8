/*
 * Checks end to end that a working spreader whose quantity is cut below what it has already filled
 * ends up completed. The test rests an ask on the first security and a bid on the second, then
 * starts a buy spreader for 5 at 0.7 over a two-leg synthetic of those securities. It trades
 * against each child quote until 3 lots are filled, and cancels and re-sends the first-leg ask to
 * see the offer child pulled and re-quoted. Last, it modifies the spreader quantity to 1. Each
 * step waits on order-service updates and relies on the book state left by the step before, so the
 * order of steps matters.
 */
using briribex;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.tests.utils;
using briribex.test;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Reactive.Linq;
using Newtonsoft.Json.Linq;

namespace briribex.tests
{
    public partial class SpreaderTests : SystemTestBase
    {
        async Task do_test()
        {
            // Runs first, because everything below uses the fixture's services, test account and
            // user.
            setup_spreader_tests();
            // The returned pair supplies the two legs in order: Item1 is the first leg and Item2
            // is the second.
            var securities = await SpreaderUtilities.GetSecuritiesForCommonSetup(_md_service, test_symbols.Item2, (5u, 7u));
            var legsjs = new List<(ContractLeg, JObject)>()
            {
                // The two legs get opposite signs, so the synthetic's price relates the two
                // securities' prices in opposite directions.
                SpreaderUtilities.create_leg(securities.Item1, 1, 1),
                SpreaderUtilities.create_leg(securities.Item2, -1, -1)
            };

            var synthetic = await SpreaderUtilities.create_synthetic(_synthetic_service, legsjs);
            
            var leg_1_def = OrderDefinitionUtilities.create_limit_order_def(
                securities.Item1.Id,  
                Side.Sell,  
                _test_account, 
                _test_user);
            // The third argument is the price and the fourth is the quantity. This sells 20 at
            // 20.5 on the first security, making the resting offer that the spreader's offer-side
            // child is priced against.
            var askOrderResponse = await OrderUtilities.send_order(_order_service, leg_1_def, 20.5, 20);
            Assert.IsTrue(askOrderResponse.success, "Failed to send ask order request.");

            Assert.IsTrue(await verify_order_price(askOrderResponse.value.OrderKey, 20.5, 10),
                "Ask order is not working at expected price.");

            var leg_2_def = OrderDefinitionUtilities.create_limit_order_def(
                securities.Item2.Id,  
                Side.Buy,  
                _test_account, 
                _test_user);
            // Buys 20 at 19.5 on the second security, making the resting bid that the bid-side
            // child is priced against.
            var orderResponse = await OrderUtilities.send_order(_order_service, leg_2_def, 19.5, 20);
            Assert.IsTrue(orderResponse.success, "Failed to send bid order request");

            Assert.IsTrue(await verify_order_price(orderResponse.value.OrderKey, 19.5, 10));
            // The status check returns a tuple whose Item1 is the pass flag.
            Assert.IsTrue((await verify_order_status(orderResponse.value.OrderKey, OrderStatus.Working)).Item1, "Bid is not working.");

            //create spreader
            var spreader_def = OrderDefinitionUtilities.create_spreader_order_def(
                synthetic.Item1, Side.Buy, synthetic.Item2,
                _test_account, _test_user);

            // A buy spreader for 5 lots at 0.7. The check further down expects this 5 to remain as
            // the spreader's Quantity.
            var spreaderOrderResponse = await OrderUtilities.send_order(_order_service, spreader_def, 0.7, 5);
            Assert.IsTrue(spreaderOrderResponse.success, "Failed to send spreader order request.");
            Assert.IsTrue((await verify_order_status(spreaderOrderResponse.value.OrderKey, OrderStatus.Working)).Item1, "Spreader is not working.");

            //spreader child quotes should be adjusted
            Assert.IsTrue(await verify_child_order_price(spreaderOrderResponse.value.OrderKey, 20.2, 10));
            // Each expected child price sits 0.7 from a resting order on the other leg: 20.2 is
            // 0.7 above the 19.5 bid, and 19.8 is 0.7 below the 20.5 ask.
            Assert.IsTrue(await verify_child_order_price(spreaderOrderResponse.value.OrderKey, 19.8, 10));

            //hedging trades (lift offer, hit bid) for one and two volume respectively
            var resp = await OrderUtilities.send_order(_order_service, leg_2_def, 19.8, 1);
            Assert.IsTrue(resp.success, "Failed to send order");
            // The buy of 1 above is priced at the 19.8 child quote, so the spreader should show 1
            // filled while still working. The second lambda narrows the orders to the spreader's
            // key, and the first is the condition being waited for.
            var working_spreader_orders = await OrderUtilities.wait_for_filtered_orders(_order_service,
                o => o.Count() == 1 && o.First().Status == OrderStatus.Working && o.First().FilledQuantity == 1,
                o => o.Where(od => od.OrderKey == spreaderOrderResponse.value.OrderKey));
            // A null result is turned into an empty sequence, so a failed wait fails the assert
            // instead of throwing.
            Assert.IsTrue((working_spreader_orders.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "Spreader should be working with 1 lot filled.");
            // The 1-lot order must itself complete, confirming that it traded in full against the
            // child.
            var complete_hedging_orders_2 = await OrderUtilities.wait_for_filtered_orders(_order_service,
                o => o.Count() == 1 && o.First().Status == OrderStatus.Completed,
                o => o.Where(od => od.OrderKey == resp.value.OrderKey));
            Assert.IsTrue((complete_hedging_orders_2.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "Hedging should be completed.");
            
            // Selling 2 at 20.2 on the first security is priced at the bid child quote, which
            // should raise the spreader's fill from 1 to 3.
            resp = await OrderUtilities.send_order(_order_service, leg_1_def, 20.2, 2);
            Assert.IsTrue(resp.success, "Failed to send order");
            var working_spreader_orders_2 = await OrderUtilities.wait_for_filtered_orders(_order_service,
                o => o.Count() == 1 && o.First().Status == OrderStatus.Working && o.First().FilledQuantity == 3,
                o => o.Where(od => od.OrderKey == spreaderOrderResponse.value.OrderKey));
            Assert.IsTrue((working_spreader_orders_2.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "Spreader should be working with 3 lots filled.");
            var complete_hedging_orders_4 = await OrderUtilities.wait_for_filtered_orders(_order_service,
                o => o.Count() == 1 && o.First().Status == OrderStatus.Completed,
                o => o.Where(od => od.OrderKey == resp.value.OrderKey));
            Assert.IsTrue((complete_hedging_orders_4.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "Hedging should be completed.");

            // 5 - 3 = 2 lots left unfilled, so the offer child, which filled 1 lot, should quote 2.
            // The bid child, which filled 2, works as well and is not counted here.
            var quoting_orders = await OrderUtilities.wait_for_filtered_orders(_order_service,
                o => o.Count() == 1 && o.First().WorkingQuantity == 2,
                o => o.Where(od => od.ParentOrderKey == spreaderOrderResponse.value.OrderKey && od.Status == OrderStatus.Working && od.FilledQuantity == 1));
            Assert.IsTrue((quoting_orders.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "Quoting order should have 2 qty.");

            // This snapshot, 3 filled of 5, is kept because its first record is the one passed to
            // modify_order near the end.
            var spreader_orders = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                o => o.Count() == 1 && o.First().FilledQuantity == 3 && o.First().Quantity == 5,
                o => o.Where(od => od.OrderKey == spreaderOrderResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(spreader_orders.Count() == 1, "spreader order should have 3/5 filled qty/qty.");
            
            //replace ask order, will cause a partial fill for spreader order as 2 qty orders has hit
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, new List<OrderRecordImmutable>(), askOrderResponse.value.OrderKey));
         
            var canceled_ask_orders = await OrderUtilities.wait_for_filtered_orders(_order_service,
                o => o.Count() == 1 && o.First().Status == OrderStatus.Canceled,
                o => o.Where(od => od.OrderKey == askOrderResponse.value.OrderKey));
            Assert.IsTrue((canceled_ask_orders.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "Ask order should be canceled.");

            //should cancel child order ask order as well because of the cancellation
            var canceled_child_orders = await OrderUtilities.wait_for_filtered_orders(_order_service,
                o => o.Count() == 1 && o.First().Status == OrderStatus.Canceled,
                o => o.Where(od => od.OrderKey == spreaderOrderResponse.value.ChildOrders.Last().OrderKey));
            // The child checked is the last entry of ChildOrders from the spreader's send
            // response. The test expects that entry to be the offer child.
            Assert.IsTrue((canceled_child_orders.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "spreader child order should be canceled.");
            
            //put ask order on again
            askOrderResponse = await OrderUtilities.send_order(_order_service, leg_1_def, 20.5, 20);
            // The ask is re-sent at the same 20.5 and 20 lots, so the offer child has its original
            // reference price again.
            Assert.IsTrue(askOrderResponse.success, "Failed to send ask order request.");
            Assert.IsTrue(await verify_order_price(askOrderResponse.value.OrderKey, 20.5, 10),
                "Ask order is not working at expected price.");

            // The new offer child should be working with no exposure
            var working_child_orders = await OrderUtilities.wait_for_filtered_orders(_order_service, 
                o => o.Count() == 1 && o.First().Status == OrderStatus.Working,
                o => o.Where(od => od.ParentOrderKey == spreaderOrderResponse.value.OrderKey && od.Status == OrderStatus.Working && od.FilledQuantity == 0));
            // Requiring Working and FilledQuantity 0 excludes the canceled offer child and the bid
            // child that filled 2, which leaves only the newly quoted offer child.
            Assert.IsTrue((working_child_orders.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "spreader child order should be working.");
            
            // Reduce the spreader quantity below its filled quantity, it should complete.
            var modify_response = await OrderUtilities.modify_order(_order_service, spreader_orders.First(), 1);
            // The new quantity of 1 is below the 3 already filled. The modify is sent against the
            // 3-of-5 snapshot taken earlier.
            Assert.IsTrue(modify_response.success, "Failed to modify spreader order.");
            Thread.Sleep(3000);
            spreader_orders = (await OrderUtilities.wait_for_filtered_orders(_order_service, 
                o => o.Count() == 1 && o.First().Quantity == 1,
                o => o.Where(od => od.OrderKey == spreaderOrderResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>();
            
            // Completed status decides the outcome: with 3 filled against a quantity of 1, nothing
            // remains for the spreader to work.
            var completed_spreader_orders = await OrderUtilities.wait_for_filtered_orders(_order_service,
                o => o.Count() == 1 && o.First().Status == OrderStatus.Completed,
                o => o.Where(od => od.OrderKey == spreaderOrderResponse.value.OrderKey));
            Assert.IsTrue((completed_spreader_orders.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "Spreader should be completed.");
        }
    }
}
