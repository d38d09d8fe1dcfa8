/*
 * Exercises the Cover algorithm end to end against a running order service. TestCoverOrder is run
 * once per side. It rests a market-side limit order and places a Cover order whose Limit child
 * rests at the cover price. It then amends the price and hedge_ticks, fills the child in three
 * lots and checks that hedge orders appear on the market side, offset by hedge_ticks ticks, before
 * crossing them until the Cover order completes. Two further tests contrast detaching a Cover
 * order, which leaves its child working without a parent, with cancelling it, which cancels the
 * child too. Every step sends an order or amendment, polls wait_for_filtered_orders until the
 * expected state shows up, and records touched orders in test_orders for cancellation at the end.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.orderman;
using briribex.test;
using briribex.tests.utils;
using Assert = NUnit.Framework.Assert;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace briribex.tests {
    /// <summary>
    /// Runs as a system test using the configuration file named here, so the order book only moves
    /// through the orders these tests send.
    /// </summary>
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/NoSimMD.conf")]
    public class CoverAlgoTests : NormalSystemTestBase {
        /// <summary>
        /// The parameter dictionary is handed straight to the base class, which supplies the order
        /// service, security, account, user and test_orders used below.
        /// </summary>
        public CoverAlgoTests(Dictionary<string, string> param) : base(param) { }

        /// <summary>
        /// Builds a Cover order definition on top of a base order for the given security, side,
        /// account and user. The Cover algo JSON carries hedge_ticks (default 3) plus two nested
        /// Limit algos, "child" and "hedge", and is stored as a string in Algo. Amendments later
        /// parse that string back and change only hedge_ticks, so the nested algos stay as built
        /// here.
        /// </summary>
        static OrderDefinition create_cover_definition(
            uint security_id, Side side, (string, uint) account, (string, uint) user,
            uint hedgeTicks = 3) {
            var order_definition = OrderDefinitionUtilities.create_base_order(security_id, side, account, user);
            var algo = OrderDefinitionUtilities.create_algo("Cover");
            algo["hedge_ticks"] = hedgeTicks;
            algo["child"] = (JObject)OrderDefinitionUtilities.create_algo("Limit");
            algo["hedge"] = (JObject)OrderDefinitionUtilities.create_algo("Limit");
            order_definition.Algo = algo.ToString();
            return order_definition;
        }

        static uint? extract_hedge_ticks(OrderDefinitionImmutable def) {
            var algo = JObject.Parse(def.Algo);
            if ((string)algo["@type"] == "Cover") {
                return (uint)algo["hedge_ticks"];
            }

            return null;
        }

        /// <summary>
        /// Shared scenario behind cover_buy_test and cover_sell_test. marketSide is the side of the
        /// resting order and of every fill order sent against the cover child; coverSide is the
        /// Cover order's side and the side of the final order that crosses the hedges. coverPrice
        /// must not cross marketPrice, otherwise the child would trade at once instead of resting.
        /// newCoverPrice is the amended price that the later fill orders target. Every order that
        /// is checked is appended to test_orders and cancelled in one call at the end.
        /// </summary>
        public async Task TestCoverOrder(
            Side marketSide, Side coverSide,
            double coverPrice,
            double marketPrice,
            double newCoverPrice) {

            // The resting market-side order sits at marketPrice with 50 lots, so the cover child
            // at coverPrice stays working until a fill order is sent at its own price.
            var askPrice = marketPrice;
            // Ten cover lots are later consumed as 1 + 1 + 8 fills, which is why the child's
            // filled quantity is checked at 1, 2 and then 10.
            var askQuantity = 50u;
            var coverQuantity = 10u;
            var hedgeTicks = 3u;

            // A single tick size, taken at coverPrice, serves every price comparison and also the
            // hedge offset, so the code treats all prices here as lying in one tick band.
            var tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, coverPrice);

            // Place a standard limit order at higher price to trap cover orders at
            // a particular price level.
            var orderDefiniton =
                OrderDefinitionUtilities.create_limit_order_def(
                    securityImmutable.Value.Id, marketSide, _test_account, _test_user);

            // send_order's response carries the new order key in value.OrderKey, and every later
            // lookup keys on that value.
            var askOrderResponse = await OrderUtilities.send_order(
                _order_service, orderDefiniton, askPrice, askQuantity);

            // The first lambda decides when polling may stop, requiring exactly one row for this
            // key that is Working at askPrice within tick tolerance; the second picks the rows
            // returned in result.
            var ordersImmutables = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.Key == askOrderResponse.value.OrderKey &&
                    o.HasState && o.State.Status == OrderStatus.Working &&
                    TestUtils.test_price_equality(o.State.Price, askPrice, tickSize)) == 1,
                rows => rows.Where(o => o.Key == askOrderResponse.value.OrderKey));

            // A null result becomes an empty sequence, so a timeout shows up as Count() == 0 and
            // fails the assertion with its message instead of a null dereference.
            var askOrderImmutables = ordersImmutables.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(
                askOrderImmutables.Count() == 1,
                $"New ask order should have been working at {askPrice}");
            // Recorded so the final cancel_orders call removes it from the book.
            test_orders.Add(askOrderImmutables.First());

            // Step 1 - Confirm that we can place a cover order on the book.
            // ----------------------------------------------------------------------

            var coverOrderDefinition = create_cover_definition(
                securityImmutable.Value.Id, coverSide,
                _test_account, _test_user, hedgeTicks);

            // The Cover order goes out at coverPrice with coverQuantity lots, using the definition
            // from create_cover_definition with hedgeTicks = 3.
            var coverOrderResponse = await OrderUtilities.send_order(
                _order_service, coverOrderDefinition,
                coverPrice, coverQuantity);

            // The parent Cover order itself must reach Working at coverPrice before its child is
            // looked up.
            ordersImmutables = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.Key == coverOrderResponse.value.OrderKey &&
                    o.HasState && o.State.Status == OrderStatus.Working &&
                    TestUtils.test_price_equality(o.State.Price, coverPrice, tickSize)) == 1,
                rows => rows.Where(o => o.Key == coverOrderResponse.value.OrderKey));

            // This record is needed later because modify_order amends from an existing order
            // record, not from a key.
            var coverOrderImmutables = ordersImmutables.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(coverOrderImmutables.Count() == 1,
                $"Cover order should be working at {coverPrice}");
            // Only the parent is added to test_orders here; the child is looked up by ParentKey
            // instead.
            test_orders.Add(coverOrderImmutables.First());

            // The child is found by ParentKey, not by its own key. At this point no fill has
            // happened, so the single Working child at coverPrice can only be the Limit child.
            ordersImmutables = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.ParentKey == coverOrderResponse.value.OrderKey &&
                    o.HasState && o.State.Status == OrderStatus.Working &&
                    TestUtils.test_price_equality(o.State.Price, coverPrice, tickSize)) == 1,
                rows => rows.Where(o => o.ParentKey == coverOrderResponse.value.OrderKey));

            // The child's key is kept so that later checks can tell it apart from hedge orders,
            // which carry the same ParentKey.
            var CoverChildImmutables = ordersImmutables.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(CoverChildImmutables.Count() == 1,
                $"Cover order should be working at {coverPrice}");

            // Step 2 - Confirm that we can amend the cover order price, and the
            // cover child order price also changes.
            // ----------------------------------------------------------------------

            var newPrice = newCoverPrice;
            // Amends only the price of the parent Cover order; the following two waits expect the
            // child to follow.
            var modifyOrderResult = await OrderUtilities.modify_order(
                _order_service, coverOrderImmutables.First(), newPrice);

            // The predicate requires the row key to equal both the original key and the key in the
            // modify response, so it only matches if the amendment keeps the same order key.
            ordersImmutables = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.Key == coverOrderResponse.value.OrderKey && o.HasState &&
                    o.Key == modifyOrderResult.value.OrderKey && o.HasState &&
                    o.State.Status == OrderStatus.Working &&
                    TestUtils.test_price_equality(o.State.Price, newPrice, tickSize)) == 1,
                rows => rows.Where(o => o.Key == coverOrderResponse.value.OrderKey));

            // Reused in step 4 as the base record for the hedge_ticks amendment.
            var modifiedCoverOrderImmutables = ordersImmutables.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(modifiedCoverOrderImmutables.Count() == 1,
                $"Modify of cover order to price = {newPrice} failed.");

            // Check that the child order also got modified
            ordersImmutables = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.ParentKey == coverOrderResponse.value.OrderKey &&
                    o.HasState && o.State.Status == OrderStatus.Working &&
                    TestUtils.test_price_equality(o.State.Price, newPrice, tickSize)) == 1,
                rows => rows.Where(o => o.ParentKey == coverOrderResponse.value.OrderKey));

            // The selector returns every row under the parent, but the predicate has already
            // required exactly one Working child at newPrice.
            var modifiedChildOrderImmutables = ordersImmutables.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(modifiedChildOrderImmutables.Count() == 1,
                $"Child order should have been also modified to price {newPrice}.");

            // Step 3 - Place a limit order to execute against this modified child.
            // We should see this execute.
            // ----------------------------------------------------------------------

            var askFillQuantity = 1u;
            // A fresh market-side limit definition; the same object is sent again in steps 5 and 6
            // to make new fill orders.
            var askFillOrderDefinition =
                OrderDefinitionUtilities.create_limit_order_def(
                    securityImmutable.Value.Id, marketSide, _test_account, _test_user);

            // One lot at newPrice on marketSide is expected to trade against the child resting at
            // newPrice.
            var askFillOrderResponse = await OrderUtilities.send_order(
                _order_service, askFillOrderDefinition, newPrice, askFillQuantity);

            // The fill order reaching Completed at newPrice is the sign that it traded.
            ordersImmutables = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.Key == askFillOrderResponse.value.OrderKey &&
                    o.HasState && o.State.Status == OrderStatus.Completed &&
                    TestUtils.test_price_equality(o.State.Price, newPrice, tickSize)) == 1,
                rows => rows.Where(o => o.Key == askFillOrderResponse.value.OrderKey));

            // The same null-to-empty pattern, here for the first one-lot fill order.
            var askFillOrderImmutables = ordersImmutables.result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(askFillOrderImmutables.Count() == 1,
                $"New ask order should have been completed at {newPrice} to cross cover child.");
            // Completed orders are still added to test_orders, so the final cancel covers every
            // order this scenario touched.
            test_orders.Add(askFillOrderImmutables.First());

            // Check the fill quantity on the child to be 1.
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.ParentKey == coverOrderResponse.value.OrderKey &&
                    o.Key == CoverChildImmutables.First().Key &&
                    o.HasState && o.State.Status == OrderStatus.Working &&
                    TestUtils.test_price_equality(o.State.Price, newPrice, tickSize) &&
                    o.State.FilledQuantity == 1) == 1,
                rows => rows.Where(
                    o => o.ParentKey == coverOrderResponse.value.OrderKey &&
                    o.Key == modifiedChildOrderImmutables.First().Key)))
                .result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1,
                $"Child order should have been working at price {newPrice} and have 1 filled lot.");

            // Check a hedge order is created with quantity and price as expected.
            var expectedHedgePrice = newPrice + hedgeTicks * tickSize * (coverSide == Side.Buy ? 1 : -1);
            // Expected hedge price is newPrice plus hedgeTicks ticks for a buy cover, minus for a
            // sell. For example, in cover_buy_test with newPrice 15.3, 3 ticks and a tick size of
            // 0.01, this would be 15.33. The predicate insists on a Working order on marketSide
            // under the parent, which excludes the child on coverSide, while the selector narrows
            // rows by quantity 1.
            var hedgeOrderImmutables = (await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.ParentKey == coverOrderResponse.value.OrderKey &&
                    o.HasState && o.State.Status == OrderStatus.Working && o.HasDef && o.Def.Side == marketSide &&
                    TestUtils.test_price_equality(o.State.Price, expectedHedgePrice, tickSize)) == 1,
                rows => rows.Where(
                    o => o.ParentKey == coverOrderResponse.value.OrderKey && o.State.Quantity == 1)))
                .result ?? Enumerable.Empty<OrderRecordImmutable>();
            // Exactly one hedge for the single lot filled so far is required.
            Assert.IsTrue(hedgeOrderImmutables.Count() == 1,
                        $"There should be a hedge order working at {expectedHedgePrice} with quantity == 1.");
            test_orders.Add(hedgeOrderImmutables.First());

            // Step 4 - Modify the hedge_ticks for this order and make sure this
            // is reflected.
            // ----------------------------------------------------------------------

            var coverOrderWithNewHedgeTicks = JObject.Parse(coverOrderDefinition.Algo);
            // Five ticks replaces the three ticks that were used at creation.
            var newHedgeTicksValue = 5U;
            coverOrderWithNewHedgeTicks["hedge_ticks"] = newHedgeTicksValue;

            // Sends the original Algo JSON with only hedge_ticks replaced, through the
            // modify_order overload that takes a definition string instead of a price.
            var modifyCoverOrderNewHedgeTicksResponse =
                await OrderUtilities.modify_order(
                    _order_service, modifiedCoverOrderImmutables.First(),
                    coverOrderWithNewHedgeTicks.ToString());

            // Success is read back from the stored definition with extract_hedge_ticks, and the
            // selector also requires the modify response to carry the same key.
            ordersImmutables = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.Key == coverOrderResponse.value.OrderKey && o.HasState &&
                    o.State.Status == OrderStatus.Working && o.HasDef &&
                    extract_hedge_ticks(o.Def) == newHedgeTicksValue) == 1,
                rows => rows.Where(o => o.Key == coverOrderResponse.value.OrderKey &&
                                        modifyCoverOrderNewHedgeTicksResponse.value.OrderKey == o.Key));

            // Overwrites the record from step 2 with the amended one, which now holds hedge_ticks
            // 5.
            modifiedCoverOrderImmutables = ordersImmutables.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(
                modifiedCoverOrderImmutables.Count() == 1,
                $"Modify of cover order to new hedge ticks value = {newHedgeTicksValue} failed.");

            // Step 5 - Do one more child fill and ensure that the Hedge order
            // price is updated as expected.
            // We should see this execute.
            // ----------------------------------------------------------------------

            askFillOrderResponse = await OrderUtilities.send_order(
                _order_service, askFillOrderDefinition, newPrice, askFillQuantity);

            // The second one-lot fill order must also complete at newPrice for the child's filled
            // quantity to reach 2.
            ordersImmutables = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(o => o.Key == askFillOrderResponse.value.OrderKey &&
                                         o.HasState && o.State.Status == OrderStatus.Completed &&
                                         TestUtils.test_price_equality(o.State.Price, newPrice, tickSize)) == 1,
                rows => rows.Where(o => o.Key == askFillOrderResponse.value.OrderKey));

            // Same null-to-empty pattern for the second fill order.
            askFillOrderImmutables = ordersImmutables.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(
                askFillOrderImmutables.Count() == 1,
                $"New ask order should have been completed at {newPrice} to cross cover child.");
            // The second fill order is kept for the final cancel as well.
            test_orders.Add(askFillOrderImmutables.First());

            // Check the fill quantity on the child to be 2.
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.ParentKey == coverOrderResponse.value.OrderKey &&
                    o.Key == CoverChildImmutables.First().Key &&
                    o.HasState && o.State.Status == OrderStatus.Working &&
                    TestUtils.test_price_equality(o.State.Price, newPrice, tickSize) &&
                    o.State.FilledQuantity == 2) == 1,
                rows => rows.Where(
                    o => o.ParentKey == coverOrderResponse.value.OrderKey &&
                    o.Key == modifiedChildOrderImmutables.First().Key)))
                .result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1,
                $"Child order should have been working at price {newPrice} and have 2 filled lot.");

            // Recomputed with the new hedge_ticks. With the earlier example numbers, 15.3 + 5 ×
            // 0.01 = 15.35 for a buy cover, or 15.6 − 5 × tick for cover_sell_test.
            expectedHedgePrice = newPrice + newHedgeTicksValue * tickSize * (coverSide == Side.Buy ? 1 : -1);
            // Here the selector also filters on the new price, so a hedge at the old three-tick
            // price cannot be picked up as the result.
            hedgeOrderImmutables = (await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.ParentKey == coverOrderResponse.value.OrderKey &&
                    o.HasState && o.State.Status == OrderStatus.Working && o.HasDef && o.Def.Side == marketSide &&
                    TestUtils.test_price_equality(o.State.Price, expectedHedgePrice, tickSize)) == 1,
                rows => rows.Where(
                    o => o.ParentKey == coverOrderResponse.value.OrderKey &&
                    o.State.Quantity == 1 &&
                    TestUtils.test_price_equality(o.State.Price, expectedHedgePrice, tickSize))))
                .result ?? Enumerable.Empty<OrderRecordImmutable>();
            // The hedge for the second lot must sit at the five-tick price with quantity 1.
            Assert.IsTrue(hedgeOrderImmutables.Count() == 1,
                        $"There should be a hedge order working at {expectedHedgePrice} with quantity == 1.");
            // This second hedge is kept for the final cancel.
            test_orders.Add(hedgeOrderImmutables.First());

            // Step 6 - Fill the cover child completely and make sure the hedge
            // order has the correct quantity.
            // ----------------------------------------------------------------------

            var remainingAskFillQuantity = 8u;
            // Eight lots is what remains of the ten: 1 + 1 + 8 = coverQuantity, which should fully
            // fill the child.
            askFillOrderResponse =
                await OrderUtilities.send_order(
                    _order_service, askFillOrderDefinition, newPrice, remainingAskFillQuantity);

            // The predicate only needs the fill order to be Completed; the price check sits in the
            // selector instead, so a wrong price makes the result empty and fails the assertion.
            ordersImmutables = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(o => o.Key == askFillOrderResponse.value.OrderKey &&
                                         o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                rows => rows.Where(o => o.Key == askFillOrderResponse.value.OrderKey &&
                                        TestUtils.test_price_equality(o.State.Price, newPrice, tickSize)));

            // After this eight-lot fill, the checks that follow expect the child to be Completed
            // with FilledQuantity 10, and a single hedge of exactly 8 lots at the five-tick price.
            askFillOrderImmutables = ordersImmutables.result ?? Enumerable.Empty<OrderRecordImmutable>();
            // Same completion check as the earlier fills, now for the eight-lot order.
            Assert.IsTrue(
                askFillOrderImmutables.Count() == 1,
                $"New ask order should have been completed at {newPrice} to cross cover child.");

            // Check the fill quantity on the child to be 10.
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.ParentKey == coverOrderResponse.value.OrderKey &&
                    o.Key == CoverChildImmutables.First().Key &&
                    o.HasState && o.State.Status == OrderStatus.Completed &&
                    o.State.FilledQuantity == 10) == 1,
                rows => rows.Where(
                    o => o.ParentKey == coverOrderResponse.value.OrderKey &&
                    o.Key == modifiedChildOrderImmutables.First().Key)))
                .result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1,
                $"Child order should be filled now.");

            // Check a hedge order is created with quantity and price as expected.
            hedgeOrderImmutables = (await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.ParentKey == coverOrderResponse.value.OrderKey &&
                    o.HasState && o.State.Status == OrderStatus.Working && o.HasDef && o.Def.Side == marketSide &&
                    o.State.Quantity == remainingAskFillQuantity &&
                    TestUtils.test_price_equality(o.State.Price, expectedHedgePrice, tickSize)) == 1,
                rows => rows.Where(
                    o => o.ParentKey == coverOrderResponse.value.OrderKey &&
                    o.State.Quantity == remainingAskFillQuantity &&
                    TestUtils.test_price_equality(o.State.Price, expectedHedgePrice, tickSize))))
                .result ?? Enumerable.Empty<OrderRecordImmutable>();
            // Matching on quantity 8 singles out the hedge for the last fill from the two one-lot
            // hedges.
            Assert.IsTrue(hedgeOrderImmutables.Count() == 1,
                        $"There should be a hedge order working at {expectedHedgePrice} with quantity == {remainingAskFillQuantity}.");
            // The eight-lot hedge is the last hedge added to test_orders.
            test_orders.Add(hedgeOrderImmutables.First());

            // Place an order at the hedge order price to cross it and hedge the cover order.
            var exit_qty = 10U;
            // The exit order is on coverSide at the five-tick hedge price for 10 lots, the sum of
            // all hedge quantities (1 + 1 + 8).
            var hedgeOrderDefinition =
                OrderDefinitionUtilities.create_limit_order_def(
                    securityImmutable.Value.Id, coverSide, _test_account, _test_user);

            // Sent at expectedHedgePrice, which still holds the five-tick value computed for step
            // 5.
            var bidOrderResponse = await OrderUtilities.send_order(
                _order_service, hedgeOrderDefinition, expectedHedgePrice, exit_qty);

            // The exit order reaching Completed means all ten of its lots traded.
            ordersImmutables = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.Key == bidOrderResponse.value.OrderKey &&
                    o.HasState && o.State.Status == OrderStatus.Completed &&
                    TestUtils.test_price_equality(o.State.Price, expectedHedgePrice, tickSize)) == 1,
                rows => rows.Where(o => o.Key == bidOrderResponse.value.OrderKey));

            // After the exit order, the scenario requires the Cover parent to be Completed with
            // hedge_ticks still 5 in its stored definition.
            var bidOrderImmutables = ordersImmutables.result ?? Enumerable.Empty<OrderRecordImmutable>();
            // A failure here means the exit order did not trade in full at the hedge price.
            Assert.IsTrue(
                bidOrderImmutables.Count() == 1,
                $"New bid order should have been completed at {expectedHedgePrice}");

            // Cover order should now have completed!
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.Key == coverOrderResponse.value.OrderKey &&
                    o.HasState && o.State.Status == OrderStatus.Completed && o.HasDef &&
                    extract_hedge_ticks(o.Def) == newHedgeTicksValue) == 1,
                rows => rows.Where(o => o.Key == coverOrderResponse.value.OrderKey)))
                .result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1,
                $"Cover order should be completed now.");

            // cancel_orders returns a bool, and it is asserted so that cleanup failures fail the
            // test too.
            Assert.IsTrue(
                await OrderUtilities.cancel_orders(_order_service, test_orders),
                $"Unable to cancel test orders.");
        }

        /// <summary>
        /// Buy-side run: the market order sells at 15.5, the cover buys at 15.4 and is amended down
        /// to 15.3, so the one-lot fills sell at 15.3 and the hedges sell above it.
        /// </summary>
        [Test(Timeout = 30)]
        public async Task cover_buy_test() {
            // Positional sides come first; the named prices keep coverPrice below marketPrice so
            // the buy child does not cross the resting sell.
            await TestCoverOrder(Side.Sell /* market */, Side.Buy /* cover */,
                                 coverPrice: 15.4 /* buy - buy this price or below */,
                                 marketPrice: 15.5 /* sell - sell this price or above */,
                                 newCoverPrice: 15.4 - 0.1);
        }

        /// <summary>
        /// Mirror of the buy test: the market order buys at 15.4, the cover sells at 15.5 and is
        /// amended up to 15.6, so the hedges are priced below 15.6.
        /// </summary>
        [Test(Timeout = 30)]
        public async Task cover_sell_test() {
            // Here coverPrice sits above marketPrice so the sell child rests instead of trading.
            await TestCoverOrder(Side.Buy /* market */, Side.Sell /* cover */,
                                 coverPrice: 15.5 /* sell - sell this price or above */,
                                 marketPrice: 15.4 /* buy - buy this price or below */,
                                 newCoverPrice: 15.5 + 0.1);
        }

        /// <summary>
        /// Places a five-lot buy Cover at 20.0 with one hedge tick and no opposing order, then
        /// detaches it. The parent must end Canceled while its child stays Working with ParentKey
        /// 0.
        /// </summary>
        [Test(Timeout = 30)]
        public async Task detach_cover_child_test() {
            // Place a cover order and the corresponding cover child order on
            // the book.
            var coverOrderPrice = 20.0;
            // Quantity and hedge ticks only need to produce a resting child; no fills happen in
            // this test.
            var coverOrderQty = 5u;
            var hedgeTicks = 1u;
            // Buy side with nothing on the book to trade against, so the child should simply rest
            // at 20.0.
            var coverOrderDefinition = create_cover_definition(
                securityImmutable.Value.Id, Side.Buy,
                _test_account, _test_user, hedgeTicks);
            // The response key identifies the parent in every wait below.
            var coverOrderResponse =
                await OrderUtilities.send_order(
                    _order_service, coverOrderDefinition,
                    coverOrderPrice, coverOrderQty);

            // Only Working status is required for the parent here, with no price check.
            var ordersImmutables = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.Key == coverOrderResponse.value.OrderKey &&
                    o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => rows.Where(o => o.Key == coverOrderResponse.value.OrderKey));

            // Same null-to-empty pattern for the parent lookup.
            var coverOrderImmutables = ordersImmutables.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(coverOrderImmutables.Count() == 1,
                $"Cover order should be working.");
            // Kept as a record because detachOrderAndAssertSuccess and cancel_orders both take
            // records, not keys.
            var coverOrder = coverOrderImmutables.First();
            // Only the parent is added to test_orders; the detached child is not on that list.
            test_orders.Add(coverOrder);

            // The tick size for the tolerance is taken at the child's own reported price rather
            // than from a fixed value.
            ordersImmutables = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.ParentKey == coverOrder.Key &&
                    o.HasState && o.State.Status == OrderStatus.Working &&
                    TestUtils.test_price_equality(
                        o.State.Price,
                        coverOrderPrice,
                        TestUtils.ticksize(securityImmutable.Value.ContractSpec, o.State.Price))) == 1,
                rows => rows.Where(o => o.ParentKey == coverOrder.Key));

            // The child's key is needed after detaching, when it no longer has a ParentKey to
            // search by.
            var coverChildOrderImmutables = ordersImmutables.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(coverChildOrderImmutables.Count() == 1,
                $"The cover child order should have been 'working' at {coverOrderPrice}");

            // detach the cover order from the purview of this algo engine.
            await OrderUtilities.detachOrderAndAssertSuccess(
                _order_service, coverOrder);

            // Detaching is expected to show up as the parent moving to Canceled.
            ordersImmutables = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.Key == coverOrderResponse.value.OrderKey &&
                    o.HasState && o.State.Status == OrderStatus.Canceled) == 1,
                rows => rows.Where(o => o.Key == coverOrderResponse.value.OrderKey));

            // The parent lookup is reused here to read its Canceled state.
            coverOrderImmutables = ordersImmutables.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(coverOrderImmutables.Count() == 1,
                "The cover order should have 'Cancelled'");

            // ParentKey == 0 is how the code recognises an order that no longer has a parent, and
            // Working shows the child outlived its parent.
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.Key == coverChildOrderImmutables.First().Key &&
                    o.HasState && o.State.Status == OrderStatus.Working &&
                    o.ParentKey == 0) == 1,
                rows => rows.Where(o => o.Key == coverChildOrderImmutables.First().Key)))
                .result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1,
                "The cover child order should have been detached.");

            // Cleans up whatever test_orders holds, and fails the test if cancellation reports
            // failure.
            Assert.IsTrue(
                await OrderUtilities.cancel_orders(_order_service, test_orders),
                $"Unable to cancel test orders");
        }

        /// <summary>
        /// Same setup as detach_cover_child_test, but it cancels the Cover order outright. Unlike
        /// detaching, the child is then expected to reach Canceled as well.
        /// </summary>
        [Test(Timeout = 30)]
        public async Task cancel_cover_order_test() {
            // Place a cover order and the corresponding cover child order on
            // the book.
            var coverOrderPrice = 20.0;
            // Five lots and one hedge tick, as in the detach test, so the two outcomes can be
            // compared directly.
            var coverOrderQty = 5u;
            var hedgeTicks = 1u;
            // Buy-side Cover built by the shared helper.
            var coverOrderDefinition = create_cover_definition(
                securityImmutable.Value.Id, Side.Buy,
                _test_account, _test_user, hedgeTicks);
            // Sent at 20.0 with no opposing order, so the child should rest.
            var coverOrderResponse =
                await OrderUtilities.send_order(
                    _order_service, coverOrderDefinition,
                    coverOrderPrice, coverOrderQty);

            // Waits for the parent to be Working before looking for its child.
            var ordersImmutables = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.Key == coverOrderResponse.value.OrderKey &&
                    o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => rows.Where(o => o.Key == coverOrderResponse.value.OrderKey));

            // Same null-to-empty pattern for the parent lookup.
            var coverOrderImmutables = ordersImmutables.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(coverOrderImmutables.Count() == 1,
                $"Cover order should be working.");
            // Needed both for the targeted cancel and for the final cleanup list.
            var coverOrder = coverOrderImmutables.First();
            // The parent is added to test_orders even though it is cancelled below.
            test_orders.Add(coverOrder);

            // Same tick tolerance as in the detach test, taken at the child's reported price.
            ordersImmutables = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.ParentKey == coverOrder.Key &&
                    o.HasState && o.State.Status == OrderStatus.Working &&
                    TestUtils.test_price_equality(
                        o.State.Price,
                        coverOrderPrice,
                        TestUtils.ticksize(securityImmutable.Value.ContractSpec, o.State.Price))) == 1,
                rows => rows.Where(o => o.ParentKey == coverOrder.Key));

            // The child's key is kept to check its status after its parent is cancelled.
            var coverChildOrderImmutables = ordersImmutables.result ?? Enumerable.Empty<OrderRecordImmutable>();
            // One resting child is the precondition for the cascade check.
            Assert.IsTrue(coverChildOrderImmutables.Count() == 1,
                $"The cover child order should have been 'working' at {coverOrderPrice}");

            // Cancel the cover order.
            await OrderUtilities.cancel_orders(
                _order_service, new List<OrderRecordImmutable>() { coverOrder });

            // The cancel call above is not asserted; success is judged by the parent reaching
            // Canceled here.
            ordersImmutables = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.Key == coverOrderResponse.value.OrderKey &&
                    o.HasState && o.State.Status == OrderStatus.Canceled) == 1,
                rows => rows.Where(o => o.Key == coverOrderResponse.value.OrderKey));

            // Same null-to-empty pattern for the cancelled parent.
            coverOrderImmutables = ordersImmutables.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(coverOrderImmutables.Count() == 1,
                "The cover order should have 'Cancelled' status.");

            // The child is looked up by its own key and must also be Canceled, the opposite of the
            // detach outcome.
            Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(
                    o => o.Key == coverChildOrderImmutables.First().Key &&
                    o.HasState && o.State.Status == OrderStatus.Canceled) == 1,
                rows => rows.Where(o => o.Key == coverChildOrderImmutables.First().Key)))
                .result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1,
                "The cover child order should have been cancelled.");

            // Final cleanup over test_orders, which here holds only the already-cancelled parent.
            Assert.IsTrue(
                await OrderUtilities.cancel_orders(_order_service, test_orders),
                $"Unable to cancel test orders");
        }
    }
}
