/*
 * Runs a spreader order on a two-leg synthetic end to end against the order, market-data and
 * synthetic services. It rests an ask and a bid on the two legs, sends a buy spreader and checks
 * its child prices, then fills those children with crossing orders and waits for hedges. It then
 * cancels and restores the ask to see a child follow it, and finally modifies the spreader and
 * waits for it to complete. Every check polls the order service through
 * OrderUtilities.wait_for_filtered_orders, either directly or through the private helpers at the
 * bottom. Each step relies on the fills and quantities left by the steps before it.
 */
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.api.synthetic;
using briribex.test;
using briribex.tests.utils;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using pelvario;

namespace briribex.tests
{
    public partial class SpreaderTests : SystemTestBase
    {

        [Test(Timeout = 30)]
        public async Task multi_quoting_legs()
        {
            setup_spreader_tests();

            // Item1 is used for the first leg and for the resting ask; Item2 is used for the
            // second leg and for the resting bid.
            var securities = await SpreaderUtilities.GetSecuritiesForCommonSetup(_md_service, test_symbols.Item2, (5u, 7u));
            // The second leg takes the negated arguments of the first, so the two legs are
            // opposite in sign.
            var created_legs = new List<(ContractLeg, JObject)>
            {
                    SpreaderUtilities.create_leg(securities.Item1, 1, 1),
                    SpreaderUtilities.create_leg(securities.Item2, -1, -1)
            };
            // Both parts of the returned pair feed the spreader order definition built further
            // down.
            var synthetic = await SpreaderUtilities.create_synthetic(_synthetic_service, created_legs);

            var askOrderDef = OrderDefinitionUtilities.create_limit_order_def(securities.Item1.Id, Side.Sell, _test_account, _test_user);
            // Quantity 20 at 20.5 on the first leg; this price and the bid's 19.5 are the inputs
            // to the child prices checked after the spreader is sent.
            var askOrderResponse = await OrderUtilities.send_order(_order_service, askOrderDef, 20.5, 20);
            Assert.IsTrue(askOrderResponse.success, "Failed to send ask order request.");
            Assert.IsTrue(await verify_order_price(askOrderResponse.value.OrderKey, 20.5), "Ask order is not working at expected price.");

            var bidOrderDef = OrderDefinitionUtilities.create_limit_order_def(securities.Item2.Id, Side.Buy, _test_account, _test_user);
            var bidResponse = await OrderUtilities.send_order(_order_service, bidOrderDef, 19.5, 20);
            Assert.IsTrue(bidResponse.success, "Failed to send bid order request");
            Assert.IsTrue(await verify_order_price(bidResponse.value.OrderKey, 19.5));
            // Unlike the ask, the bid is also waited on until it is Working before the spreader is
            // sent.
            var (bid_working, _) = await verify_order_status(bidResponse.value.OrderKey, OrderStatus.Working);
            Assert.IsTrue(bid_working, "Bid is not working.");

            var spreaderOrderDef = OrderDefinitionUtilities.create_spreader_order_def(synthetic.Item1, Side.Buy, synthetic.Item2, _test_account, _test_user);
            var spreaderOrderResponse = await OrderUtilities.send_order(_order_service, spreaderOrderDef, 0.7, 5);
            Assert.IsTrue(spreaderOrderResponse.success, "Failed to send spreader order request.");
            var (spreader_working, _) = await verify_order_status(spreaderOrderResponse.value.OrderKey, OrderStatus.Working);
            Assert.IsTrue(spreader_working, "Spreader is not working.");
            // The expected child prices follow from the resting orders: 19.5 + 0.7 = 20.2 and 20.5
            // − 0.7 = 19.8. Both checks use the same parent key, so each passes if any child shows
            // that price at one-decimal truncation.
            Assert.IsTrue(await verify_child_order_price(spreaderOrderResponse.value.OrderKey, 20.2));
            Assert.IsTrue(await verify_child_order_price(spreaderOrderResponse.value.OrderKey, 19.8));

            // Reuses the bid definition on the second leg at 19.8 for quantity 1, the price of the
            // child quoted there, and expects it to complete along with a hedge of quantity 1.
            var resp = await OrderUtilities.send_order(_order_service, bidOrderDef, 19.8, 1);
            Assert.IsTrue(resp.success, "Failed to send order");
            // Local functions capture the variable resp, not its current value, so they see
            // whatever resp holds when they run; these ones are used before resp is reassigned.
            // Each check pairs a row predicate, used as the wait condition, with a per-record
            // filter, and the assertion demands exactly one filtered record.
            bool first_fill_completed_rows(IEnumerable<OrderRecordImmutable> rows) => rows.Count(o => o.HasState ? o.State.Status == OrderStatus.Completed && o.Key == resp.value.OrderKey : false) >= 1;
            bool first_fill_completed(OrderRecordImmutable o) => o.HasState ? o.State.Status == OrderStatus.Completed && o.Key == resp.value.OrderKey : false;
            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service, first_fill_completed_rows, ord => ord.Where(first_fill_completed))).result.or_empty().Count() == 1, "Order should be completed.");
            bool first_hedge_completed_rows(IEnumerable<OrderRecordImmutable> rows) => rows.Count(o => o.HasState ? o.State.Status == OrderStatus.Completed && o.ParentKey == spreaderOrderResponse.value.OrderKey && o.State.Quantity == 1 : false) >= 1;
            bool first_hedge_completed(OrderRecordImmutable o) => o.HasState ? o.State.Status == OrderStatus.Completed && o.ParentKey == spreaderOrderResponse.value.OrderKey && o.State.Quantity == 1 : false;
            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service, first_hedge_completed_rows, ord => ord.Where(first_hedge_completed))).result.or_empty().Count() == 1, "Hedging should be completed.");

            // Sells 2 on the first leg at 20.2, the other child's price, and expects a completed
            // hedge child of quantity 2.
            resp = await OrderUtilities.send_order(_order_service, askOrderDef, 20.2, 2);
            Assert.IsTrue(resp.success, "Failed to send order");
            bool second_fill_completed_rows(IEnumerable<OrderRecordImmutable> rows) => rows.Count(o => o.HasState ? o.State.Status == OrderStatus.Completed && o.Key == resp.value.OrderKey : false) >= 1;
            bool second_fill_completed(OrderRecordImmutable o) => o.HasState ? o.State.Status == OrderStatus.Completed && o.Key == resp.value.OrderKey : false;
            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service, second_fill_completed_rows, ord => ord.Where(second_fill_completed))).result.or_empty().Count() == 1, "Order should be completed.");
            bool second_hedge_completed_rows(IEnumerable<OrderRecordImmutable> rows) => rows.Count(o => o.HasState ? o.State.Status == OrderStatus.Completed && o.ParentKey == spreaderOrderResponse.value.OrderKey && o.State.Quantity == 2 : false) >= 1;
            bool second_hedge_completed(OrderRecordImmutable o) => o.HasState ? o.State.Status == OrderStatus.Completed && o.ParentKey == spreaderOrderResponse.value.OrderKey && o.State.Quantity == 2 : false;
            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service, second_hedge_completed_rows, ord => ord.Where(second_hedge_completed))).result.or_empty().Count() == 1, "Hedging should be completed.");

            // After fills of 1 and 2, a working child of the spreader is expected with quantity 3
            // and 1 filled.
            bool quoting_child_working_rows(IEnumerable<OrderRecordImmutable> rows) => rows.Count(o => o.HasState ? o.State.Status == OrderStatus.Working && o.ParentKey == spreaderOrderResponse.value.OrderKey && o.State.Quantity == 3 && o.State.FilledQuantity == 1 : false) >= 1;
            bool quoting_child_working(OrderRecordImmutable o) => o.HasState ? o.State.Status == OrderStatus.Working && o.ParentKey == spreaderOrderResponse.value.OrderKey && o.State.Quantity == 3 && o.State.FilledQuantity == 1 : false;
            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service, quoting_child_working_rows, ord => ord.Where(quoting_child_working))).result.or_empty().Count() == 1, "Quoting order should have 2 qty.");

            bool spreader_partially_filled_rows(IEnumerable<OrderRecordImmutable> rows) => rows.Count(o => o.HasState ? o.State.Status == OrderStatus.Working && o.Key == spreaderOrderResponse.value.OrderKey : false) >= 1;
            bool spreader_partially_filled(OrderRecordImmutable o) => o.HasState ? o.State.Status == OrderStatus.Working && o.Key == spreaderOrderResponse.value.OrderKey : false;
            // These records are kept because the single match is passed to modify_order below;
            // fills so far total 1 + 2 = 3 of the spreader's 5.
            var partialyFilledSpreaderImmutables = (await OrderUtilities.wait_for_filtered_orders(_order_service, spreader_partially_filled_rows, ord => ord.Where(spreader_partially_filled))).result.or_empty();
            Assert.IsTrue(partialyFilledSpreaderImmutables.Count() == 1, "spreader order should have 3/5 filled qty/qty.");

            var canceled_orders = new List<OrderRecordImmutable>();
            // Cancels the first resting ask at 20.5, the price the 19.8 child was derived from;
            // the canceled records are collected into canceled_orders.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, canceled_orders, askOrderResponse.value.OrderKey));
            bool ask_canceled_rows(IEnumerable<OrderRecordImmutable> rows) => rows.Count(o => o.HasState ? o.State.Status == OrderStatus.Canceled && o.Key == askOrderResponse.value.OrderKey : false) >= 1;
            bool ask_canceled(OrderRecordImmutable o) => o.HasState ? o.State.Status == OrderStatus.Canceled && o.Key == askOrderResponse.value.OrderKey : false;
            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service, ask_canceled_rows, ord => ord.Where(ask_canceled))).result.or_empty().Count() == 1, "Ask order should be canceled.");
            // Only a canceled child of this spreader counts, and exactly one is required.
            bool child_canceled_rows(IEnumerable<OrderRecordImmutable> rows) => rows.Count(o => o.HasState ? o.State.Status == OrderStatus.Canceled && o.ParentKey == spreaderOrderResponse.value.OrderKey : false) >= 1;
            bool child_canceled(OrderRecordImmutable o) => o.HasState ? o.State.Status == OrderStatus.Canceled && o.ParentKey == spreaderOrderResponse.value.OrderKey : false;
            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service, child_canceled_rows, ord => ord.Where(child_canceled))).result.or_empty().Count() == 1, "spreader child order should be canceled.");

            // The ask is resent at the same price and size, and askOrderResponse now holds the new
            // order key.
            askOrderResponse = await OrderUtilities.send_order(_order_service, askOrderDef, 20.5, 20);
            Assert.IsTrue(askOrderResponse.success, "Failed to send ask order request.");
            Assert.IsTrue(await verify_order_price(askOrderResponse.value.OrderKey, 20.5), "Ask order is not working at expected price.");
            bool child_working_rows(IEnumerable<OrderRecordImmutable> rows) => rows.Count(o => o.HasState ? o.State.Status == OrderStatus.Working && o.ParentKey == spreaderOrderResponse.value.OrderKey && o.Def.SecurityKey == securities.Item2.Id : false) >= 1;
            bool child_working(OrderRecordImmutable o) => o.HasState ? o.State.Status == OrderStatus.Working && o.ParentKey == spreaderOrderResponse.value.OrderKey && o.Def.SecurityKey == securities.Item2.Id : false;
            // Exactly one offer child on leg 2 is expected to be working again after the ask is
            // restored; the bid child on leg 1 kept working throughout.
            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service, child_working_rows, ord => ord.Where(child_working))).result.or_empty().Count() == 1, "spreader child order should be working.");


            // Sends the partially filled spreader record with the value 1, which is below the 3
            // already filled; the test then expects the spreader to end Completed instead of
            // staying Working.
            var modifyTask = await OrderUtilities.modify_order(_order_service, partialyFilledSpreaderImmutables.First(), 1);
            Assert.IsTrue(modifyTask.success, "Failed to modify spreader order.");

            // Blocks the thread itself, not just the task, for three seconds before polling again.
            System.Threading.Thread.Sleep(TimeSpan.FromSeconds(3));
            partialyFilledSpreaderImmutables = (await OrderUtilities.wait_for_filtered_orders(_order_service, spreader_partially_filled_rows, ord => ord.Where(spreader_partially_filled))).result.or_empty();
            bool spreader_completed_rows(IEnumerable<OrderRecordImmutable> rows) => rows.Count(o => o.HasState ? o.State.Status == OrderStatus.Completed && o.Key == spreaderOrderResponse.value.OrderKey : false) >= 1;
            bool spreader_completed(OrderRecordImmutable o) => o.HasState ? o.State.Status == OrderStatus.Completed && o.Key == spreaderOrderResponse.value.OrderKey : false;
            // Passes only when the spreader record itself reaches Completed after the modify.
            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service, spreader_completed_rows, ord => ord.Where(spreader_completed))).result.or_empty().Count() == 1, "Spreader should be completed.");
        }

        /// <summary>
        /// Returns any child of the parent in the given status. The status test on the result
        /// repeats the predicate, so success amounts to a record being found before get_order's
        /// timeout.
        /// </summary>
        private async Task<(bool success, OrderRecordImmutable? order)> verify_child_order_status(uint parent_order_key, OrderStatus expected_status)
        {
            var order = await get_order(ordi => ordi.ParentKey == parent_order_key && ordi.State.Status == expected_status);
            return (success: order.HasValue && order.Value.State.Status == expected_status, order: order);
        }

        private async Task<(bool success, OrderRecordImmutable? order)> verify_order_status(uint order_key, OrderStatus expected_status)
        {
            // The status is part of the filter, so this waits for the record to reach that status,
            // not for the first record found.
            var order = await get_order(ordi => ordi.Key == order_key && ordi.State.Status == expected_status);
            return (success: order.HasValue && order.Value.State.Status == expected_status, order: order);
        }

        /// <summary>
        /// Compares at one decimal by default. The live price times precision is truncated and must
        /// equal the expected price times precision exactly: 20.57 gives 205.7, which truncates to
        /// 205 and matches 20.5, but 20.49 truncates to 204 and fails.
        /// </summary>
        private async Task<bool> verify_order_price(uint order_key, double expected_price, double precision = 10)
        {
            var order = await get_order(ordi => ordi.Key == order_key && Math.Truncate(ordi.State.Price * precision) == precision * expected_price);
            return order.HasValue && Math.Truncate(order.Value.State.Price * precision) == precision * expected_price;
        }

        private async Task<bool> verify_child_order_price(uint parent_order_key, double expected_price, double precision = 10)
        {
            // Rounding the expected price to nine decimals drops any digits beyond that before it
            // is scaled and compared exactly as in verify_order_price.
            expected_price = Math.Round(expected_price, 9);
            var order = await get_order(ordi => ordi.ParentKey == parent_order_key && Math.Truncate(ordi.State.Price * precision) == precision * expected_price);
            return order.HasValue && Math.Truncate(order.Value.State.Price * precision) == precision * expected_price;
        }

        /// <summary>
        /// Polls until any record matches the predicate or the timeout runs out, using 60 seconds
        /// when no timeout is passed. A null result yields null; otherwise the first match is
        /// returned through TryFirst.
        /// </summary>
        private async Task<OrderRecordImmutable?> get_order(Func<OrderRecordImmutable, bool> predicate, TimeSpan? timeout = default(TimeSpan?))
        {
            if (timeout == null)
                timeout = TimeSpan.FromSeconds(60.0);
            bool any_matching(IEnumerable<OrderRecordImmutable> o) => o.Where(predicate).Any();
            IEnumerable<OrderRecordImmutable> matching(IEnumerable<OrderRecordImmutable> ord) => ord.Where(predicate);
            var immutables = (await OrderUtilities.wait_for_filtered_orders(_order_service, any_matching, matching, timeout)).result;
            return immutables?.TryFirst();
        }

    }
}
