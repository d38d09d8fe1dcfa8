/*
 * Exercises the Join order algo against a live order service, one scenario per test method. Each
 * test places plain limit bids and asks to build a price level, then submits a Join parent that
 * wraps a Limit child. It then moves or resizes the other orders, or edits the Join threshold, and
 * checks the price the child order is working at. create_join_order_definition builds the Join
 * JSON that every test submits. extract_threshold reads the threshold back from a stored
 * definition. Every wait has the same shape: a readiness condition over all order rows, a selector
 * for the rows of interest, and a null result replaced by an empty sequence so that the count
 * assertion fails cleanly.
 */
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.spark;
using briribex.tests.utils;
using briribex.test;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace briribex.tests
{
    /// <summary>
    /// Every test in this group runs as a system test using the NoSimMD configuration file named
    /// here. The security, account, user and order service the tests use come from the base class
    /// set up with that configuration.
    /// </summary>
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/NoSimMD.conf")]
    public class JoinAlgoTests : NormalSystemTestBase
    {

        /// <summary>
        /// Passes the runner-supplied parameter dictionary straight to the base test class; this
        /// class adds no state of its own.
        /// </summary>
        public JoinAlgoTests(Dictionary<string, string> param) : base(param) { }

        /// <summary>
        /// Builds an order definition whose Algo is a Join wrapping a Limit child. Only the side,
        /// identity and threshold are fixed here; price and quantity are supplied later when the
        /// definition is passed to send_order. The threshold is serialized through
        /// quantity_measure_to_json, and the multiple-orders test later edits
        /// join_threshold.absolute in the stored JSON directly, so that path must stay stable.
        /// </summary>
        private static OrderDefinition create_join_order_definition(uint security_id,
                                                                    Side side,
                                                                    (string account_name, uint account_id) account,
                                                                    (string user_name, uint user_id) user,
                                                                    QuantityMeasure join_threshold)

        {
            // The security, side, account and user are fixed on the base definition; the Join JSON
            // below is attached to it as a string.
            var definition = OrderDefinitionUtilities.create_base_order(
                    security_id, side, account, user);

            // The Join algo object carries its threshold and nests the child algo that actually
            // works in the market.
            JObject algo = OrderDefinitionUtilities.create_algo("Join");
            algo["join_threshold"] = OrderDefinitionUtilities.quantity_measure_to_json(join_threshold);

            // The child is a plain Limit algo. The tests look for it as a separate order whose
            // ParentKey is the Join order's key.
            algo["child"] = OrderDefinitionUtilities.create_algo("Limit");
            // Algo is stored as serialized JSON text, which is why extract_threshold and the
            // threshold edits parse it back with JObject.Parse.
            definition.Algo = algo.ToString();
            return definition;

        }

        private static uint? extract_threshold(OrderDefinitionImmutable def)
        {
            // Def.Algo holds the JSON string written by create_join_order_definition or by a later
            // modify, so it is parsed fresh on every call.
            var algo = JObject.Parse(def.Algo);
            // The type tag decides whether a threshold is read at all. A Limit or any other algo
            // yields null, and null never equals the expected threshold in the caller's
            // comparison.
            if ((string)algo["@type"] == "Join")
            {
                // Reads join_threshold.absolute and converts it to uint. The ?. guards only the
                // indexer chain, not the cast.
                return (uint)algo["join_threshold"]?["absolute"];
            }

            return null;
        }

        /// <summary>
        /// Checks that a Join child repriced to a better bid level. The child starts one tick below
        /// the mid price and moves to askPrice once the plain bid is modified to that price.
        /// </summary>
        [Test(Timeout = 25)]
        public async Task test_join_price()
        {
            // The ladder is built around a mid price of 20. With a tick of, say, 0.25,
            // initial_price is 19.75 and askPrice is 20.25, leaving the plain bid at 20 one tick
            // above the join's own starting price.
            Double midPrice = 20;
            // The tick size is taken from the contract spec at the mid price and reused as the
            // tolerance for every price comparison in this test.
            var tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, midPrice);
            var initial_price = midPrice - tickSize;
            var askPrice = midPrice + tickSize;

            // Collects the send results for the plain bid and ask so that both can be awaited to
            // Working in one loop.
            var orders_response_list = new List<Result<Response>>();
            // One limit definition per side. The price and quantity are not part of the
            // definition; they go into send_order.
            var bidOrderDef = OrderDefinitionUtilities.create_limit_order_def(
                securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            var askOrderDef = OrderDefinitionUtilities.create_limit_order_def(
                securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);

            // Plain bid of 10 lots at the mid price, one tick above where the join parent will be
            // placed.
            orders_response_list.Add(
                    await OrderUtilities.send_order(_order_service, bidOrderDef, midPrice, 10));
            // Plain ask of 1 lot one tick above the mid price; askPrice is later reused as the
            // bid's new price.
            orders_response_list.Add(
                    await OrderUtilities.send_order(_order_service, askOrderDef, askPrice, 1));

            // A local list that records every order to cancel at the end: the bid, the ask, the
            // join parent and the repriced child.
            var test_orders = new List<OrderRecordImmutable>();
            // The bid and ask are checked in send order, so test_orders receives the bid first and
            // the ask second. The side lookup further down depends on this order.
            foreach (var response in orders_response_list)
            {
                // The condition is true only when exactly one row has this order's key, has state,
                // and is Working. The selector then returns just that row. A null result becomes
                // an empty sequence so that the assertion below reports failure instead of
                // throwing.
                var bidOrder = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                                rows => rows.Count(o => o.Key == response.value.OrderKey
                                                      && o.HasState
                                                      && o.State.Status == OrderStatus.Working) == 1,
                                rows => rows.Where(o => o.Key == response.value.OrderKey))).result
                    ?? Enumerable.Empty<OrderRecordImmutable>();

                // Exactly one matching row is required; zero means the order never reached Working
                // within the wait.
                Assert.IsTrue(bidOrder.Count() == 1,
                              $"This order should have been 'working'");
                test_orders.AddRange(bidOrder);
            }

            // Join buy with an absolute threshold of 1 lot.
            var joinDef = create_join_order_definition(
                            securityImmutable.Value.Id,
                            Side.Buy,
                            _test_account,
                            _test_user,
                            new QuantityMeasure { Absolute = 1 });

            // The join parent is sent at initial_price for 1 lot; the child Limit is expected to
            // start at that same price.
            var join_order_response = await OrderUtilities.send_order(_order_service, joinDef, initial_price, 1);

            // The parent is keyed by the send response's OrderKey and must reach Working before
            // its child is looked up.
            var join_order = await OrderUtilities.wait_for_filtered_orders(_order_service,
                                rows => rows.Count(o => o.Key == join_order_response.value.OrderKey
                                                         && o.HasState
                                                         && o.State.Status == OrderStatus.Working)
                                        == 1,
                                rows => rows.Where(o => o.Key == join_order_response.value.OrderKey));

            // The null-to-empty fallback means join.First() below runs only after the count
            // assertion has passed.
            var join = join_order.result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(join.Count() == 1,
                          "The join order should have 'working'");
            // The parent is added so that the final cancel_orders call covers it too.
            test_orders.Add(join.First());

            // Children are found by ParentKey equal to the join order's key. Exactly one child
            // must be Working at initial_price, compared through test_price_equality with the tick
            // size rather than with ==.
            var bidChildOrders = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                                                        rows => rows.Count(o =>
                                                                   o.ParentKey == join.First().Key
                                                                   && o.HasState
                                                                   && o.State.Status == OrderStatus.Working
                                                                   && TestUtils.test_price_equality(
                                                                             o.State.Price,
                                                                             initial_price,
                                                                             tickSize)) == 1,
                                                        rows => rows.Where(o => o.ParentKey == join.First().Key))).result
                                    ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(bidChildOrders.Count() == 1,
                        $"The join child order should have been 'working' at {initial_price}");

            // Both the plain bid and the join parent are Buy orders. First returns the plain bid
            // because the loop above added it before the join parent.
            var modifiedOrder = test_orders.Where(o => o.Def.Side == Side.Buy).First();
            // Moves the plain bid from the mid price up to askPrice. That creates a new best bid
            // level two ticks above the join child.
            var bid_order_response = await OrderUtilities.modify_order(_order_service, modifiedOrder, askPrice);

            // The modify response's key must show exactly one row priced at askPrice. Status is
            // not part of this condition, only the price.
            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service,
                                rows => rows.Count(o => o.Key == bid_order_response.value.OrderKey
                                                         && o.HasState
                                                         && TestUtils.test_price_equality(
                                                                     o.State.Price,
                                                                     askPrice,
                                                                     tickSize)) == 1,
                                rows => rows.Where(o => o.Key == bid_order_response.value.OrderKey))).result?.Count() == 1,
                        "The working bid should have become the best offer");

            // The join child must now be Working at askPrice. This is the repricing the test
            // exists to show: the child follows the bid level from initial_price to askPrice.
            var modified_bid_order = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                                        rows => rows.Count(o => o.ParentKey == join.First().Key
                                                                 && o.HasState
                                                                 && o.State.Status == OrderStatus.Working
                                                                 && TestUtils.test_price_equality(
                                                                             o.State.Price,
                                                                             askPrice,
                                                                             tickSize)) == 1,
                                        rows => rows.Where(o => o.ParentKey == join.First().Key))).result
                                     ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(modified_bid_order.Count() == 1,
                        $"The join child order should now have been 'working' at {askPrice}");
            // The child is only now added to the cancel list, because its record is fetched
            // through this last wait.
            test_orders.Add(modified_bid_order.First());
            // Cancels everything collected in test_orders and fails the test if the cancel does
            // not succeed.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }

        /// <summary>
        /// Checks that the Join threshold gates repricing by quantity. A 10-lot bid at the better
        /// price does not move a child whose threshold is 15, but resizing that bid to 16 does.
        /// </summary>
        [Test(Timeout = 25)]
        public async Task test_join_qty_threshold()
        {
            // This test, unlike the others, first asserts that the security lookup produced a
            // value before reading securityImmutable.Value.
            Assert.IsTrue(securityImmutable.HasValue, "Could not find a security with no maket");

            // Same ladder as test_join_price: bid at 20, ask one tick above, join starting one
            // tick below.
            Double midPrice = 20;
            var tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, midPrice);
            var initial_price = midPrice - tickSize;
            var askPrice = midPrice + tickSize;
            // The Join threshold in absolute lots. It is larger than the 10-lot plain bid, so the
            // bid alone is not expected to pull the child up.
            long qty_threshold = 15;
            // Size of the plain ask. It is also added to the threshold to get the bid's final
            // size.
            long new_ask_order_size = 1;

            var orders_response_list = new List<Result<Response>>();
            var bidOrderDef = OrderDefinitionUtilities.create_limit_order_def(
                securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            var askOrderDef = OrderDefinitionUtilities.create_limit_order_def(
                securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);

            orders_response_list.Add(
                    await OrderUtilities.send_order(_order_service, bidOrderDef, midPrice, 10));
            // The ask is sent for new_ask_order_size (1 lot) at askPrice.
            orders_response_list.Add(
                    await OrderUtilities.send_order(_order_service, askOrderDef, askPrice, new_ask_order_size));

            var test_orders = new List<OrderRecordImmutable>();
            // The bid and ask reach Working and are added in send order, so the bid is found by
            // side later.
            foreach (var response in orders_response_list)
            {
                var bidOrder = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                                rows => rows.Count(o => o.Key == response.value.OrderKey
                                                      && o.HasState
                                                      && o.State.Status == OrderStatus.Working) == 1,
                                rows => rows.Where(o => o.Key == response.value.OrderKey))).result
                    ?? Enumerable.Empty<OrderRecordImmutable>();

                Assert.IsTrue(bidOrder.Count() == 1,
                              $"This order should have been 'working'");
                test_orders.AddRange(bidOrder);
            }

            // Join buy with a 15-lot absolute threshold; all other steps match the price test.
            var joinDef = create_join_order_definition(
                            securityImmutable.Value.Id,
                            Side.Buy,
                            _test_account,
                            _test_user,
                            new QuantityMeasure { Absolute = qty_threshold });

            // The parent is sent for 1 lot at initial_price, where its child is expected to start.
            var join_order_response = await OrderUtilities.send_order(_order_service, joinDef, initial_price, 1);

            var join_order = await OrderUtilities.wait_for_filtered_orders(_order_service,
                                rows => rows.Count(o => o.Key == join_order_response.value.OrderKey
                                                         && o.HasState
                                                         && o.State.Status == OrderStatus.Working) == 1,
                                rows => rows.Where(o => o.Key == join_order_response.value.OrderKey));

            var join = join_order.result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(join.Count() == 1,
                          "The join order should have 'working'");
            test_orders.Add(join.First());

            // Before anything moves, exactly one child must be Working at initial_price.
            var bidChildOrders = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                                                        rows => rows.Count(o =>
                                                                    o.ParentKey == join.First().Key
                                                                    && o.HasState
                                                                    && o.State.Status == OrderStatus.Working
                                                                    && TestUtils.test_price_equality(
                                                                                o.State.Price,
                                                                                initial_price,
                                                                                tickSize)) == 1,
                                                        rows => rows.Where(o => o.ParentKey == join.First().Key))).result
                                    ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(bidChildOrders.Count() == 1,
                        $"The join child order should have been 'working' at {initial_price}");

            // The plain bid, added first, is picked by side ahead of the join parent.
            var modifiedOrder = test_orders.Where(o => o.Def.Side == Side.Buy).First();
            // Moves the 10-lot bid to askPrice. At 10 lots it is still below the 15-lot threshold.
            var bid_order_response = await OrderUtilities.modify_order(_order_service, modifiedOrder, askPrice);

            // The modified bid is re-read so that its fresh record can be passed to the quantity
            // modify below.
            var modified_bid_order = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                            rows => rows.Count(o => o.Key == bid_order_response.value.OrderKey
                                                     && o.HasState
                                                     && TestUtils.test_price_equality(
                                                                 o.State.Price,
                                                                 askPrice,
                                                                 tickSize)) == 1,
                            rows => rows.Where(o => o.Key == bid_order_response.value.OrderKey))).result
                            ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(modified_bid_order.Count() == 1,
                        "The working bid should have become the best offer");

            // The child is expected to remain at initial_price because only 10 lots rest at the
            // better price, against a threshold of 15.
            var bidChildOrder = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                                            rows => rows.Count(o => o.ParentKey == join.First().Key
                                                                     && o.HasState
                                                                     && o.State.Status == OrderStatus.Working
                                                                     && TestUtils.test_price_equality(
                                                                                 o.State.Price,
                                                                                 initial_price,
                                                                                 tickSize)) == 1,
                                            rows => rows.Where(o => o.ParentKey == join.First().Key))).result
                                         ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(bidChildOrder.Count() == 1,
                        $"The join child order should still have been 'working' at {initial_price}");
            // The target size is 15 + 1 = 16 lots, one more than the threshold.
            var target_qty = qty_threshold + new_ask_order_size;
            // This modify_order overload takes a quantity and is applied to the re-read bid
            // record, not the original one, so the record matches the current price.
            bid_order_response = await OrderUtilities.modify_order(_order_service, modified_bid_order.First(), target_qty);

            // Waits for the bid's key to show Quantity equal to 16. The comparison is exact
            // because quantities are whole lots.
            modified_bid_order = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                                        rows => rows.Count(o => o.Key == bid_order_response.value.OrderKey
                                                                 && o.HasState
                                                                 && o.State.Quantity == target_qty) == 1,
                                        rows => rows.Where(o => o.Key == bid_order_response.value.OrderKey))).result
                                                    ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(modified_bid_order.Count() == 1,
                        $"The working bid should have its quantity modified to {target_qty}");

            // With 16 lots now at askPrice, the child is expected to have moved up to askPrice.
            var modifiedChildOrder = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                                        rows => rows.Count(o => o.ParentKey == join.First().Key
                                                                 && o.HasState
                                                                 && o.State.Status == OrderStatus.Working
                                                                 && TestUtils.test_price_equality(
                                                                             o.State.Price,
                                                                             askPrice,
                                                                             tickSize)) == 1,
                                        rows => rows.Where(o => o.ParentKey == join.First().Key))).result
                                        ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(modifiedChildOrder.Count() == 1,
                        $"The join child order should now have been 'working' at {askPrice}");
            // The repriced child joins the cancel list alongside the bid, ask and parent.
            test_orders.Add(modifiedChildOrder.First());
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }

        /// <summary>
        /// Low-threshold case. A 5-lot Join with a 1-lot threshold starts one tick below a 10-lot
        /// bid, then follows that bid when it moves up to the old ask price.
        /// </summary>
        [Test(Timeout = 25)]
        public async Task test_join_algo_low_threshold()
        {
            // Both plain orders are 10 lots. The bid price is an int here, and the ask is one tick
            // above it.
            uint askOrderQuantity = 10;
            uint bidOrderQuantity = 10;
            int bidOrderPrice = 20;
            var tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidOrderPrice);
            // For example, with a tick of 0.25 the bid rests at 20 and the ask at 20.25.
            double askOrderPrice = bidOrderPrice + tickSize;

            var bidOrderDef = OrderDefinitionUtilities.create_limit_order_def(
                securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            var askOrderDef = OrderDefinitionUtilities.create_limit_order_def(
                securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);

            // Both plain orders are sent before either is awaited. The waits below find them by
            // their response keys regardless of completion order.
            var bidOrderResponse = await OrderUtilities.send_order(_order_service, bidOrderDef, bidOrderPrice, bidOrderQuantity);
            var askOrderResponse = await OrderUtilities.send_order(_order_service, askOrderDef, askOrderPrice, askOrderQuantity);

            // test_orders in this test is not a local variable, so additions go to the test
            // instance's list that the final cancel uses.
            var askOrder = await OrderUtilities.wait_for_filtered_orders(_order_service,
                                    rows => rows.Count(o => o.Key == askOrderResponse.value.OrderKey
                                                             && o.HasState
                                                             && o.State.Status == OrderStatus.Working) == 1,
                                    rows => rows.Where(o => o.Key == askOrderResponse.value.OrderKey));
            var askOrderImmutable = askOrder.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(askOrderImmutable.Count() == 1,
                          "Ask order should have been 'working'");
            // askMinusMax holds the ask's Working record, used later to modify its price.
            var askMinusMax = askOrderImmutable.First();
            test_orders.Add(askMinusMax);

            var bidOrder = await OrderUtilities.wait_for_filtered_orders(_order_service,
                                    rows => rows.Count(o => o.Key == bidOrderResponse.value.OrderKey
                                                             && o.HasState
                                                             && o.State.Status == OrderStatus.Working) == 1,
                                    rows => rows.Where(o => o.Key == bidOrderResponse.value.OrderKey));
            var bidOrderImmutables = bidOrder.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(bidOrderImmutables.Count() == 1,
                          "Ask order should have been 'working'");
            // The bid's record is kept for the price modify that triggers repricing.
            OrderRecordImmutable bidOrderImmutable = bidOrderImmutables.First();
            test_orders.Add(bidOrderImmutable);

            // The join starts one tick below the plain bid, at 19.75 in the 0.25-tick example.
            double joinOrderPrice = bidOrderPrice - tickSize;
            // The join works 5 lots and needs only 1 lot at a level to reprice to it.
            uint joinOrderQuantity = 5;
            uint joinOrderAbsThreshold = 1;
            var joinOrderDef = create_join_order_definition(
                                    securityImmutable.Value.Id,
                                    Side.Buy,
                                    _test_account,
                                    _test_user,
                                    new QuantityMeasure { Absolute = joinOrderAbsThreshold });
            // The parent is sent with the Join definition at joinOrderPrice for 5 lots.
            var joinOrderResponse = (await OrderUtilities.send_order(_order_service, joinOrderDef, joinOrderPrice, joinOrderQuantity));

            var join_order = await OrderUtilities.wait_for_filtered_orders(_order_service,
                                        rows => rows.Count(o => o.Key == joinOrderResponse.value.OrderKey
                                                                 && o.HasState
                                                                 && o.State.Status == OrderStatus.Working) == 1,
                                        rows => rows.Where(o => o.Key == joinOrderResponse.value.OrderKey));

            var join = join_order.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(join.Count() == 1,
                          "The join order should have 'working'");
            var joinOrder = join.First();
            test_orders.Add(joinOrder);

            // Here the tolerance tick size is recomputed at each row's own price, not taken from
            // the tickSize computed at the bid price.
            var bidJoinOrder = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                                        rows => rows.Count(o => o.ParentKey == joinOrder.Key
                                                                 && o.HasState
                                                                 && o.State.Status == OrderStatus.Working
                                                                 && TestUtils.test_price_equality(
                                                                             o.State.Price,
                                                                             joinOrderPrice,
                                                                             TestUtils.ticksize(
                                                                                 securityImmutable.Value.ContractSpec,
                                                                                 o.State.Price))) == 1,
                                        rows => rows.Where(o => o.ParentKey == joinOrder.Key))).result
                                    ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(bidJoinOrder.Count() == 1,
                          $"The join child order should have been 'working' at {joinOrderPrice}");

            // newAskPrice is two ticks above the original bid and newBidPrice is the old ask
            // price, 20.5 and 20.25 in the example.
            double newAskPrice = askOrderPrice + tickSize;
            double newBidPrice = askOrderPrice;
            // The ask is moved up first, so that when the bid moves to the old ask price no ask is
            // resting there.
            askOrderResponse = await OrderUtilities.modify_order(_order_service, askMinusMax, newAskPrice);

            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service,
                                rows => rows.Count(o => o.Key == askOrderResponse.value.OrderKey
                                                            && o.HasState
                                                            && TestUtils.test_price_equality(
                                                                        o.State.Price,
                                                                        newAskPrice,
                                                                        tickSize)) == 1,
                                rows => rows.Where(o => o.Key == askOrderResponse.value.OrderKey))).result?.Count() == 1,
                        $"The working ask price should've been modified to price {newAskPrice}");

            // Moves the 10-lot bid to the old ask price; this is the level the child should join.
            bidOrderResponse = await OrderUtilities.modify_order(_order_service, bidOrderImmutable, newBidPrice);

            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service,
                                            rows => rows.Count(o => o.Key == bidOrderResponse.value.OrderKey
                                                                     && o.HasState
                                                                     && TestUtils.test_price_equality(
                                                                                 o.State.Price,
                                                                                 newBidPrice,
                                                                                 tickSize)) == 1,
                                            rows => rows.Where(o => o.Key == bidOrderResponse.value.OrderKey))).result?.Count() == 1,
                                    $"The working bid price should've been modified to price {newBidPrice}");

            // With a threshold of 1 and 10 lots at newBidPrice, the child is expected Working at
            // newBidPrice.
            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service,
                                    rows => rows.Count(o => o.ParentKey == joinOrder.Key
                                                             && o.HasState
                                                             && o.State.Status == OrderStatus.Working
                                                             && TestUtils.test_price_equality(
                                                                         o.State.Price,
                                                                         newBidPrice,
                                                                         tickSize)) == 1,
                                    rows => rows.Where(o => o.ParentKey == joinOrder.Key))).result?.Count() == 1,
                        $"The join child order should still have been 'working' at {newBidPrice}");
            // Cancels the ask, bid and join parent collected in test_orders.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }

        /// <summary>
        /// High-threshold case. The join needs 15 lots at a level, so a single 10-lot bid at the
        /// better price leaves the child in place, and adding a second 10-lot bid there moves it.
        /// </summary>
        [Test(Timeout = 25)]
        public async Task test_join_algo_high_threshold()
        {
            uint askOrderQuantity = 10;
            uint bidOrderQuantity = 10;
            int bidOrderPrice = 20;
            var tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidOrderPrice);
            // Same prices as the low-threshold test: bid at 20, ask one tick above.
            double askOrderPrice = bidOrderPrice + tickSize;

            var bidOrderDef = OrderDefinitionUtilities.create_limit_order_def(
                securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            var askOrderDef = OrderDefinitionUtilities.create_limit_order_def(
                securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);

            var bidOrderResponse = await OrderUtilities.send_order(_order_service, bidOrderDef, bidOrderPrice, bidOrderQuantity);
            var askOrderResponse = await OrderUtilities.send_order(_order_service, askOrderDef, askOrderPrice, askOrderQuantity);

            var askOrder = await OrderUtilities.wait_for_filtered_orders(_order_service,
                                    rows => rows.Count(o => o.Key == askOrderResponse.value.OrderKey
                                                             && o.HasState
                                                             && o.State.Status == OrderStatus.Working) == 1,
                                    rows => rows.Where(o => o.Key == askOrderResponse.value.OrderKey));
            var askOrderImmutable = askOrder.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(askOrderImmutable.Count() == 1,
                          "Ask order should have been 'working'");
            var askMinusMax = askOrderImmutable.First();
            test_orders.Add(askMinusMax);

            var bidOrder = await OrderUtilities.wait_for_filtered_orders(_order_service,
                                    rows => rows.Count(o => o.Key == bidOrderResponse.value.OrderKey
                                                             && o.HasState
                                                             && o.State.Status == OrderStatus.Working) == 1,
                                    rows => rows.Where(o => o.Key == bidOrderResponse.value.OrderKey));
            var bidOrderImmutables = bidOrder.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(bidOrderImmutables.Count() == 1,
                          "Ask order should have been 'working'");
            OrderRecordImmutable bidOrderImmutable = bidOrderImmutables.First();
            test_orders.Add(bidOrderImmutable);

            double joinOrderPrice = bidOrderPrice - tickSize;
            // The join works 1 lot with an absolute threshold of 15.
            uint joinOrderQuantity = 1;
            uint joinOrderAbsThreshold = 15;
            var joinOrderDef = create_join_order_definition(
                                    securityImmutable.Value.Id,
                                    Side.Buy,
                                    _test_account,
                                    _test_user,
                                    new QuantityMeasure { Absolute = joinOrderAbsThreshold });
            // The parent is sent at one tick below the bid.
            var joinOrderResponse = (await OrderUtilities.send_order(_order_service, joinOrderDef, joinOrderPrice, joinOrderQuantity));

            var join_order = await OrderUtilities.wait_for_filtered_orders(_order_service,
                                        rows => rows.Count(o => o.Key == joinOrderResponse.value.OrderKey
                                                                 && o.HasState
                                                                 && o.State.Status == OrderStatus.Working) == 1,
                                        rows => rows.Where(o => o.Key == joinOrderResponse.value.OrderKey));

            var join = join_order.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(join.Count() == 1,
                          "The join order should have 'working'");
            var joinOrder = join.First();
            test_orders.Add(joinOrder);

            // Initial child placement is checked with a tick size derived from each row's own
            // price.
            var bidJoinOrder = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                                        rows => rows.Count(o => o.ParentKey == joinOrder.Key
                                                                 && o.HasState
                                                                 && o.State.Status == OrderStatus.Working
                                                                 && TestUtils.test_price_equality(
                                                                             o.State.Price,
                                                                             joinOrderPrice,
                                                                             TestUtils.ticksize(
                                                                                 securityImmutable.Value.ContractSpec,
                                                                                 o.State.Price))) == 1,
                                        rows => rows.Where(o => o.ParentKey == joinOrder.Key))).result
                                    ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(bidJoinOrder.Count() == 1,
                          $"The join child order should have been 'working' at {joinOrderPrice}");

            double newAskPrice = askOrderPrice + tickSize;
            double newBidPrice = askOrderPrice;
            // The ask is moved up a tick before the bid moves into its old price.
            askOrderResponse = await OrderUtilities.modify_order(_order_service, askMinusMax, newAskPrice);

            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service,
                                rows => rows.Count(o => o.Key == askOrderResponse.value.OrderKey
                                                            && o.HasState
                                                            && TestUtils.test_price_equality(
                                                                        o.State.Price,
                                                                        newAskPrice,
                                                                        tickSize)) == 1,
                                rows => rows.Where(o => o.Key == askOrderResponse.value.OrderKey))).result?.Count() == 1,
                        $"The working ask price should've been modified to price {newAskPrice}");

            // After this modify, 10 lots sit at newBidPrice, below the 15-lot threshold.
            bidOrderResponse = await OrderUtilities.modify_order(_order_service, bidOrderImmutable, newBidPrice);

            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service,
                                            rows => rows.Count(o => o.Key == bidOrderResponse.value.OrderKey
                                                                     && o.HasState
                                                                     && TestUtils.test_price_equality(
                                                                                 o.State.Price,
                                                                                 newBidPrice,
                                                                                 tickSize)) == 1,
                                            rows => rows.Where(o => o.Key == bidOrderResponse.value.OrderKey))).result?.Count() == 1,
                                    $"The working bid price should've been modified to price {newBidPrice}");

            // The child must still be Working at joinOrderPrice, because 10 lots at the better
            // level do not meet a threshold of 15.
            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service,
                                    rows => rows.Count(o => o.ParentKey == joinOrder.Key
                                                             && o.HasState
                                                             && o.State.Status == OrderStatus.Working
                                                             && TestUtils.test_price_equality(
                                                                         o.State.Price,
                                                                         joinOrderPrice,
                                                                         tickSize)) == 1,
                                    rows => rows.Where(o => o.ParentKey == joinOrder.Key))).result?.Count() == 1,
                        $"The join child order should still have been 'working' at {joinOrderPrice}");

            // A second 10-lot bid reuses the same limit definition at newBidPrice, bringing the
            // plain bids there to 10 + 10 = 20 lots, above the threshold of 15.
            var secondBidOrderResponse = await OrderUtilities.send_order(_order_service, bidOrderDef, newBidPrice, bidOrderQuantity);
            // The second bid is awaited to Working and added to the cancel list like the first.
            var secondBidOrder = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                        rows => rows.Count(o => o.Key == secondBidOrderResponse.value.OrderKey
                                                 && o.HasState
                                                 && o.State.Status == OrderStatus.Working) == 1,
                        rows => rows.Where(o => o.Key == secondBidOrderResponse.value.OrderKey))).result
                        ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(secondBidOrder.Count() == 1,
                          "Second ask order should have been 'working'");
            var secondBidOrderImmutable = secondBidOrder.First();
            test_orders.Add(secondBidOrderImmutable);

            // With 20 lots at newBidPrice, the child is now expected Working at that price.
            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service,
                                    rows => rows.Count(o => o.ParentKey == joinOrder.Key
                                                             && o.HasState
                                                             && o.State.Status == OrderStatus.Working
                                                             && TestUtils.test_price_equality(
                                                                         o.State.Price,
                                                                         newBidPrice,
                                                                         tickSize)) == 1,
                                    rows => rows.Where(o => o.ParentKey == joinOrder.Key))).result?.Count() == 1,
                        $"The join child order should still have been 'working' at {newBidPrice} after threshold met.");

            // Cancels both plain bids, the ask and the join parent.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }

        /// <summary>
        /// Runs ten Join orders side by side. All start with a 1000-lot threshold and stay below
        /// the 10-lot bid after it moves up. Lowering the threshold to 10 on a subset moves only
        /// those children, and the untouched ones stay until their thresholds are lowered too.
        /// </summary>
        [Test(Timeout = 25)]
        public async Task test_join_multiple_join_orders()
        {
            uint askOrderQuantity = 10;
            uint bidOrderQuantity = 10;
            int bidOrderPrice = 20;
            var tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidOrderPrice);
            // Same ladder as the other threshold tests: bid at 20, ask one tick above.
            double askOrderPrice = bidOrderPrice + tickSize;

            var bidOrderDef = OrderDefinitionUtilities.create_limit_order_def(
               securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            var askOrderDef = OrderDefinitionUtilities.create_limit_order_def(
                securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);

            var bidOrderResponse = await OrderUtilities.send_order(_order_service, bidOrderDef, bidOrderPrice, bidOrderQuantity);
            var askOrderResponse = await OrderUtilities.send_order(_order_service, askOrderDef, askOrderPrice, askOrderQuantity);

            var askOrder = await OrderUtilities.wait_for_filtered_orders(_order_service,
                                    rows => rows.Count(o => o.Key == askOrderResponse.value.OrderKey
                                                             && o.HasState
                                                             && o.State.Status == OrderStatus.Working) == 1,
                                    rows => rows.Where(o => o.Key == askOrderResponse.value.OrderKey));
            var askOrderImmutable = askOrder.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(askOrderImmutable.Count() == 1,
                          "Ask order should have been 'working'");
            var askMinusMax = askOrderImmutable.First();
            test_orders.Add(askMinusMax);
            
            var bidOrder = await OrderUtilities.wait_for_filtered_orders(_order_service,
                                   rows => rows.Count(o => o.Key == bidOrderResponse.value.OrderKey
                                                            && o.HasState
                                                            && o.State.Status == OrderStatus.Working) == 1,
                                   rows => rows.Where(o => o.Key == bidOrderResponse.value.OrderKey));
            var bidOrderImmutables = bidOrder.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(bidOrderImmutables.Count() == 1,
                          "Ask order should have been 'working'");
            OrderRecordImmutable bidOrderImmutable = bidOrderImmutables.First();
            test_orders.Add(bidOrderImmutable);

            // Keeps the ten join parents in creation order so they can be modified by index
            // afterwards.
            var joinOrderList = new List<OrderRecordImmutable>();
            double joinOrderPrice = bidOrderPrice - tickSize;
            uint joinOrderQuantity = 1;
            // A threshold far above the 10-lot bid, so no child is expected to move while it
            // holds.
            uint joinOrderAbsThreshold = 1000;
            // Each pass sends one 1-lot join parent at joinOrderPrice and waits for both it and
            // its child to be Working before sending the next.
            for (int i = 0; i < 10; i++)
            {
                var joinOrderDef = create_join_order_definition(
                                       securityImmutable.Value.Id,
                                       Side.Buy,
                                       _test_account,
                                       _test_user,
                                       new QuantityMeasure { Absolute = joinOrderAbsThreshold });
                // Every pass builds a fresh definition and sends it; the parents differ only by
                // key.
                var joinOrderResponse = (await OrderUtilities.send_order(_order_service, joinOrderDef, joinOrderPrice, joinOrderQuantity));

                var join_order = await OrderUtilities.wait_for_filtered_orders(_order_service,
                                            rows => rows.Count(o => o.Key == joinOrderResponse.value.OrderKey
                                                                     && o.HasState
                                                                     && o.State.Status == OrderStatus.Working) == 1,
                                            rows => rows.Where(o => o.Key == joinOrderResponse.value.OrderKey));

                var join = join_order.result ?? Enumerable.Empty<OrderRecordImmutable>();
                Assert.IsTrue(join.Count() == 1,
                              "The join order should have 'working'");

                var joinOrder = join.First();
                // Each parent goes into both lists: test_orders for cleanup and joinOrderList for
                // the index-based threshold edits.
                test_orders.Add(joinOrder);
                joinOrderList.Add(joinOrder);

                // Each child is checked on its own, so exactly one child per parent must sit at
                // joinOrderPrice.
                var bidJoinOrder = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                                            rows => rows.Count(o => o.ParentKey == joinOrder.Key
                                                                     && o.HasState
                                                                     && o.State.Status == OrderStatus.Working
                                                                     && TestUtils.test_price_equality(
                                                                                 o.State.Price,
                                                                                 joinOrderPrice,
                                                                                 TestUtils.ticksize(
                                                                                     securityImmutable.Value.ContractSpec,
                                                                                     o.State.Price))) == 1,
                                            rows => rows.Where(o => o.ParentKey == joinOrder.Key))).result
                                        ?? Enumerable.Empty<OrderRecordImmutable>();

                Assert.IsTrue(bidJoinOrder.Count() == 1,
                              $"The join child order should have been 'working' at {joinOrderPrice}");
            }

            double newAskPrice = askOrderPrice + tickSize;
            double newBidPrice = askOrderPrice;
            // The ask moves up one tick first, clearing the old ask price for the bid.
            askOrderResponse = await OrderUtilities.modify_order(_order_service, askMinusMax, newAskPrice);

            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service,
                                rows => rows.Count(o => o.Key == askOrderResponse.value.OrderKey
                                                            && o.HasState
                                                            && TestUtils.test_price_equality(
                                                                        o.State.Price,
                                                                        newAskPrice,
                                                                        tickSize)) == 1,
                                rows => rows.Where(o => o.Key == askOrderResponse.value.OrderKey))).result?.Count() == 1,
                        $"The working ask price should've been modified to price {newAskPrice}");

            // The 10-lot bid moves to newBidPrice. Under the 1000-lot threshold no child is
            // expected to follow yet.
            bidOrderResponse = await OrderUtilities.modify_order(_order_service, bidOrderImmutable, newBidPrice);

            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service,
                                rows => rows.Count(o => o.Key == bidOrderResponse.value.OrderKey
                                                         && o.HasState
                                                         && TestUtils.test_price_equality(
                                                                     o.State.Price,
                                                                     newBidPrice,
                                                                     tickSize)) == 1,
                                rows => rows.Where(o => o.Key == bidOrderResponse.value.OrderKey))).result?.Count() == 1,
                        $"The working bid price should've been modified to price {newBidPrice}");

            //Set new threshold value that realign all join orders
            uint newJoinThreshold = 10;
            // Indices 0 through 6 (seven orders) get the lower threshold; indices 7 to 9 are left
            // at 1000 for the next loop to check.
            for (int i = 0; i < 7; i++)
            {
                // The record comes from the list built during creation, so its Def.Algo still
                // holds the original 1000-lot threshold JSON.
                var joinOrder = joinOrderList[i];
                // The stored Algo string is parsed, edited in place and re-serialized, so only the
                // threshold changes and the Limit child definition is kept.
                var join_def = JObject.Parse(joinOrder.Def.Algo);
                join_def["join_threshold"]["absolute"] = newJoinThreshold;
                // This modify_order overload takes an algo JSON string rather than a price or
                // quantity.
                var modifyOrderResponse = await OrderUtilities.modify_order(_order_service, joinOrder,
                                                     join_def.ToString());
                // The modify response key must match the original join key, and extract_threshold
                // on the stored definition must read back 10, which confirms the new JSON was
                // accepted.
                Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service,
                                            rows => rows.Count(o => o.Key == modifyOrderResponse.value.OrderKey
                                                                    && o.Key == joinOrder.Key
                                                                    && o.HasState
                                                                    && extract_threshold(o.Def) == newJoinThreshold) == 1,
                                            rows => rows.Where(o => o.Key == modifyOrderResponse.value.OrderKey))).result?.Count() == 1,
                                $"Modification of join order with idx={i} to cross threshold={newJoinThreshold} failed.");

                // With 10 lots resting at newBidPrice and a threshold of 10, this child is
                // expected to have moved to newBidPrice.
                Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service,
                        rows => rows.Count(o => o.ParentKey == joinOrder.Key
                                                 && o.HasState
                                                 && o.State.Status == OrderStatus.Working
                                                 && TestUtils.test_price_equality(
                                                             o.State.Price,
                                                             newBidPrice,
                                                             TestUtils.ticksize(
                                                                 securityImmutable.Value.ContractSpec,
                                                                 o.State.Price))) == 1,
                        rows => rows.Where(o => o.ParentKey == joinOrder.Key))).result?.Count() == 1,
                    $"The join child order should still have been 'working' at {newBidPrice} after threshold met.");
            }

            //Chec that all remaining join orders are on their own thresholds
            for (int i = 7; i < 10; i++)
            {
                // Orders 7 to 9 still carry the 1000-lot threshold, so their children must remain
                // at joinOrderPrice even after seven other children moved.
                var joinOrder = joinOrderList[i];
                Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service,
                            rows => rows.Count(o => o.ParentKey == joinOrder.Key
                                                     && o.HasState
                                                     && o.State.Status == OrderStatus.Working
                                                     && TestUtils.test_price_equality(
                                                                 o.State.Price,
                                                                 joinOrderPrice,
                                                                 TestUtils.ticksize(
                                                                     securityImmutable.Value.ContractSpec,
                                                                     o.State.Price))) == 1,
                            rows => rows.Where(o => o.ParentKey == joinOrder.Key))).result?.Count() == 1,
                        $"The join child order should still have been 'working' at {newBidPrice} after threshold met.");
            }
            //set new threshold to qualify the remaining orders and check they moved to the new bid price
            for (int i = 7; i < 10; i++)
            {
                // The same threshold edit is applied to the remaining three, starting from their
                // original stored definitions.
                var joinOrder = joinOrderList[i];
                var join_def = JObject.Parse(joinOrder.Def.Algo);
                join_def["join_threshold"]["absolute"] = newJoinThreshold;
                var modifyOrderResponse = await OrderUtilities.modify_order(_order_service, joinOrder,
                                                     join_def.ToString());
                // Confirms that each of these parents now stores a threshold of 10 under its
                // unchanged key.
                Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service,
                                            rows => rows.Count(o => o.Key == modifyOrderResponse.value.OrderKey
                                                                    && o.Key == joinOrder.Key
                                                                    && o.HasState
                                                                    && extract_threshold(o.Def) == newJoinThreshold) == 1,
                                            rows => rows.Where(o => o.Key == modifyOrderResponse.value.OrderKey))).result?.Count() == 1,
                                $"Modification of join order with idx={i} to cross threshold={newJoinThreshold} failed.");

                // Once their threshold drops to 10, these last three children are also expected at
                // newBidPrice.
                Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service,
                        rows => rows.Count(o => o.ParentKey == joinOrder.Key
                                                 && o.HasState
                                                 && o.State.Status == OrderStatus.Working
                                                 && TestUtils.test_price_equality(
                                                             o.State.Price,
                                                             newBidPrice,
                                                             TestUtils.ticksize(
                                                                 securityImmutable.Value.ContractSpec,
                                                                 o.State.Price))) == 1,
                        rows => rows.Where(o => o.ParentKey == joinOrder.Key))).result?.Count() == 1,
                    $"The join child order should still have been 'working' at {newBidPrice} after threshold met.");
            }
            // Cancels the ask, bid and all ten join parents collected during the test.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }

        /// <summary>
        /// Detaches a working join child from its parent and checks that the parent goes Inactive
        /// while the child keeps working on its own key.
        /// </summary>
        [Test(Timeout = 25)]
        public async Task test_join_algo_detach_child()
        {
            // There are no plain orders in this test; the join sits one tick below 20 with a 1-lot
            // threshold.
            int midPrice = 20;
            var tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, midPrice);
            double joinOrderPrice = midPrice - tickSize;
            uint joinOrderQuantity = 5;
            uint joinOrderAbsThreshold = 1;

            var joinOrderDef = create_join_order_definition(
                                    securityImmutable.Value.Id,
                                    Side.Buy,
                                    _test_account,
                                    _test_user,
                                    new QuantityMeasure { Absolute = joinOrderAbsThreshold });

            // The 5-lot join parent is sent at joinOrderPrice.
            var joinOrderResponse = (await OrderUtilities.send_order(_order_service, joinOrderDef, joinOrderPrice, joinOrderQuantity));

            var join_order = await OrderUtilities.wait_for_filtered_orders(_order_service,
                                        rows => rows.Count(o => o.Key == joinOrderResponse.value.OrderKey
                                                                 && o.HasState
                                                                 && o.State.Status == OrderStatus.Working) == 1,
                                        rows => rows.Where(o => o.Key == joinOrderResponse.value.OrderKey));

            var join = join_order.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(join.Count() == 1,
                          "The join order should have 'working'");
            var joinOrder = join.First();
            test_orders.Add(joinOrder);

            // The child is found by ParentKey; its own key is reused after detaching, when
            // ParentKey can no longer be relied on.
            var bidJoinOrder = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                                        rows => rows.Count(o => o.ParentKey == joinOrder.Key
                                                                 && o.HasState
                                                                 && o.State.Status == OrderStatus.Working
                                                                 && TestUtils.test_price_equality(
                                                                             o.State.Price,
                                                                             joinOrderPrice,
                                                                             TestUtils.ticksize(
                                                                                 securityImmutable.Value.ContractSpec,
                                                                                 o.State.Price))) == 1,
                                        rows => rows.Where(o => o.ParentKey == joinOrder.Key))).result
                                    ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(bidJoinOrder.Count() == 1,
                          $"The join child order should have been 'working' at {joinOrderPrice}");

            // Detaches the parent; this helper asserts success itself, so its result is not
            // checked here.
            await OrderUtilities.detachOrderAndAssertSuccess(_order_service, joinOrder);

            // After the detach, the parent's key must show exactly one row with status Inactive.
            join_order = await OrderUtilities.wait_for_filtered_orders(_order_service,
                                        rows => rows.Count(o => o.Key == joinOrderResponse.value.OrderKey
                                                                 && o.HasState
                                                                 && o.State.Status == OrderStatus.Inactive) == 1,
                                        rows => rows.Where(o => o.Key == joinOrderResponse.value.OrderKey));

            join = join_order.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(join.Count() == 1,
                          "The join order should have 'working'");

            // The former child is looked up by its own key and must still be Working. This shows
            // that the detach left it live rather than cancelling it along with the parent.
            Assert.IsTrue((await OrderUtilities.wait_for_filtered_orders(_order_service,
                                            rows => rows.Count(o => o.Key == bidJoinOrder.First().Key
                                                                     && o.HasState
                                                                     && o.State.Status == OrderStatus.Working) == 1,
                                            rows => rows.Where(o => o.Key == bidJoinOrder.First().Key))).result?.Count() == 1,
                        "The join child order should have been detached.");

            // Cancels what test_orders holds; in this test that is the join parent.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }
    }
}
