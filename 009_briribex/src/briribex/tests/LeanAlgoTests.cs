/*
 * System tests for the Lean algorithm: each test rests limit orders on one security, sends a Lean
 * buy order whose JSON algo wraps a Limit child, then changes the sell side's quantity or price,
 * or the Lean's own threshold, and waits for the parent and child to reach expected states.
 * create_lean_order_definition builds the algo JSON; setup_orders appends a shared ask, Lean
 * parent and child to test_orders in that order, and later tests read them by index. Most waits
 * call wait_for_filtered_orders and then assert exactly one matching row; each test ends by
 * cancelling everything in test_orders.
 */
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.spark;
using briribex.tests.utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using briribex.test;
using static briribex.tests.OrderDefinitionUtilities;

namespace briribex.tests
{

    /// <summary>
    /// Registers the class in the System test group, configured from the named conf file; each test
    /// carries its own timeout in its Test attribute, 25 or 30.
    /// </summary>
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/NoSimMD.conf")]
    public class LeanAlgoTests : NormalSystemTestBase
    {
        /// <summary>
        /// The Lean definition most recently sent by setup_orders or test_lean_relative_ratio;
        /// test_lean_controlled_modify_lean_treshold parses its Algo as the base for a modified
        /// algo, so setup_orders must have run before that read.
        /// </summary>
        private OrderDefinition _leanOrderDef;

        public LeanAlgoTests(Dictionary<string, string> param) : base(param)
        {
        }

        /// <summary>
        /// Builds a Lean order definition on top of create_base_order: the Lean's parameters go
        /// into a JSON algo object whose child is a Limit algo, and the object is serialized into
        /// Algo. Both the ratio and the absolute threshold from lean_threshold are written, so
        /// callers set only the one they want; the tests here pass Absolute 9 or 5, or Ratio 2.0.
        /// ontoward_behavor receives NO_CHANGE, REPRICE, CANCEL or DETACH in these tests.
        /// </summary>
        private static OrderDefinition create_lean_order_definition(uint security_id, Side side, (string, uint) account, (string, uint) user, QuantityMeasure lean_threshold,
            uint max_chase_ticks = 2, string ontoward_behavor = "NO_CHANGE")
        {
            var order_definition = create_base_order(security_id, side, account, user);
            JObject algo = create_algo("Lean");

            algo["opposite_size_ratio"] = lean_threshold.Ratio;
            algo["opposite_size_raw"] = lean_threshold.Absolute;
            // max_chase_ticks is 2 for every caller in this class, either by default or passed
            // explicitly.
            algo["max_chase_ticks"] = max_chase_ticks;
            algo["trade_toward_behavior"] = ontoward_behavor;
            // The nested Limit algo describes the child the Lean places; the tests find that child
            // through a ParentKey equal to the Lean's key.
            algo["child"] = create_algo("Limit");

            // Algo holds the JSON as text, so changing a parameter later means parsing it back, as
            // test_lean_controlled_modify_lean_treshold does.
            order_definition.Algo = algo.ToString();

            return order_definition;
        }

        private static uint? extract_opposite_size_raw(OrderDefinitionImmutable def)
        {
            var algo = JObject.Parse(def.Algo);
            if ((string) algo["@type"] == "Lean")
                return (uint) algo["opposite_size_raw"];

            return null;
        }

        /// <summary>
        /// Builds a ladder: a 1-lot bid at 55 and 10-lot asks at 55 plus 1, 2, 3 and 4 ticks, then
        /// a 30-lot Lean buy at 55 minus 1 tick with an absolute threshold of 9. Cutting each ask
        /// level to 8 lots, below 9, is expected to make the Lean take it, up to its chase limit.
        /// </summary>
        [Test(Timeout = 25)]
        public async Task test_lean_price()
        {
            var initial_price = 55.0;
            // One tick size, taken at 55, is used for every price in the ladder; with tick t the
            // Lean sits at 55 − t and the first two asks at 55 + t and 55 + 2t.
            var initial_tick = TestUtils.ticksize(securityImmutable.Value.ContractSpec, initial_price);
            var initial_bid_price = initial_price - initial_tick;
            var initial_ask_price_1 = initial_price + initial_tick;
            var initial_ask_price_2 = initial_price + 2 * initial_tick;

            var initial_ask_quantity = 10U;
            var initial_lean_order_quantity = 30U;
            // The threshold sits one lot under each 10-lot ask, so no level triggers the Lean
            // until a modify cuts it to initial_cross_threshold − 1 = 8.
            var initial_cross_threshold = initial_ask_quantity - 1U;


            // Responses of the five setup orders, a 1-lot bid at 55, which is above the Lean's
            // price, and four 10-lot asks, kept so each can be awaited into the working state
            // below.
            var orders_response_list = new List<Result<Response>>();

            // Each definition is reused for several sends; price and quantity come from the
            // send_order arguments.
            var initial_bid_order_def = create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            var inital_ask_order_def = create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);

            //Orders to change market price
            orders_response_list.Add(
                await OrderUtilities.send_order(_order_service, initial_bid_order_def, initial_price, 1)
            );

            // Best ask at 55 + tick; the deeper levels continue in one-tick steps up to 55 + 4
            // ticks.
            orders_response_list.Add(
                await OrderUtilities.send_order(_order_service, inital_ask_order_def, initial_ask_price_1, initial_ask_quantity)
            );
            orders_response_list.Add(
                await OrderUtilities.send_order(_order_service, inital_ask_order_def, initial_ask_price_2, initial_ask_quantity)
            );
            orders_response_list.Add(
                await OrderUtilities.send_order(_order_service, inital_ask_order_def, initial_ask_price_2 + initial_tick, initial_ask_quantity)
            );
            orders_response_list.Add(
                await OrderUtilities.send_order(_order_service, inital_ask_order_def, initial_ask_price_2 + 2 * initial_tick, initial_ask_quantity)
            );

            //Wait and stash setup orders
            foreach (var order_response in orders_response_list)
            {
                // Waits until the order with this key reports Working, then returns only that
                // order's rows.
                var order_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                    rows => Enumerable.Count(rows, o => o.Key == order_response.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                    rows => Enumerable.Where(rows, o => o.Key == order_response.value.OrderKey));
                // A null result from the wait becomes an empty sequence, so the count check fails
                // with its message instead of on a null reference.
                var filtered_rows = order_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
                Assert.IsTrue(Enumerable.Count(filtered_rows) == 1,
                    "This order should have been 'working'");

                // Snapshots go into test_orders both for the final cancel and so later steps can
                // find an ask by side and price.
                test_orders.AddRange(filtered_rows);
            }


            //Place lean order
            var lead_order_def = create_lean_order_definition(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user, new QuantityMeasure { Absolute = initial_cross_threshold });
            // Lean buy for 30 lots priced one tick below 55; its threshold of 9 is under every
            // ask's 10 lots, so it is not expected to cross yet.
            var lean_order_response = await OrderUtilities.send_order(_order_service, lead_order_def, initial_bid_price, initial_lean_order_quantity);

            // Waits for the Lean parent itself to be working, keyed by the order key in its send
            // response.
            var filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == lean_order_response.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => Enumerable.Where(rows, o => o.Key == lean_order_response.value.OrderKey));
            var lean_order = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(Enumerable.Count(lean_order) == 1,
                "The lean order should have 'working'");

            // After recording the parent, the next wait looks for its single working child priced
            // at 55 − tick, the Lean's own price, since every ask still holds 10 ≥ 9 lots.
            test_orders.Add(Enumerable.First(lean_order));

            //Wait for lean to place child
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.ParentKey == Enumerable.First(lean_order).Key && o.HasState && o.State.Status == OrderStatus.Working
                                                    && TestUtils.test_price_equality(o.State.Price, initial_bid_price, initial_tick)) == 1,
                rows => Enumerable.Where(rows, o => o.ParentKey == Enumerable.First(lean_order).Key));
            var lean_child_order = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(Enumerable.Count<OrderRecordImmutable>(lean_child_order) == 1,
                $"The lean child order should have been 'working' at {initial_bid_price}");



            // Finds the 55 + tick ask among the stashed snapshots; the Side.Sell filter excludes
            // the Lean and its children, and the price match is made with the help of
            // initial_tick.
            var ask_order_to_modify = test_orders.First(o => o.Def.Side == Side.Sell && TestUtils.test_price_equality(o.State.Price, initial_ask_price_1, initial_tick));
            // Cuts that ask to 8 lots, one below the threshold of 9.
            var ask_order_response = await OrderUtilities.modify_order(_order_service, ask_order_to_modify, initial_cross_threshold - 1);

            // Waits until the modified ask reports quantity 8, so the Lean is only checked after
            // the change has landed.
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == ask_order_response.value.OrderKey && o.HasState && o.State.Quantity == initial_cross_threshold - 1) == 1,
                rows => Enumerable.Where(rows, o => o.Key == ask_order_response.value.OrderKey));
            // With the best ask at 8 < 9, the following waits expect the child still working with
            // FilledQuantity 8, meaning the whole 55 + tick level was taken and 22 of the 30 lots
            // remain.
            Assert.IsTrue(Enumerable.Count(filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>()) == 1,
                "The opposite inside market should have been adjusted to the Lean's cross threshold");




            //Check Lean active inside market
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.ParentKey == Enumerable.First(lean_order).Key && o.HasState && o.State.Status == OrderStatus.Working
                                                    && o.State.FilledQuantity == initial_cross_threshold - 1) == 1,
                rows => Enumerable.Where(rows, o => o.ParentKey == Enumerable.First(lean_order).Key));
            lean_child_order = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(Enumerable.Count(lean_child_order) == 1,
                $"Initial trigger: The lean child order should now have been 'working' at {initial_ask_price_1}");

            // The child snapshot is appended so the final cancel covers it.
            test_orders.Add(Enumerable.First(lean_child_order));


            // The parent is expected to mirror the child's 8 filled lots while staying working.
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == Enumerable.First(lean_order).Key && o.HasState && o.State.Status == OrderStatus.Working
                                                    && o.State.FilledQuantity == initial_cross_threshold - 1) == 1,
                rows => Enumerable.Where(rows, o => o.Key == Enumerable.First(lean_order).Key));
            Assert.IsTrue(Enumerable.Count(filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>()) == 1,
                "Lean should have been partially filled too.");

            // The 55 + 2 tick level is the best ask once the first level has been taken; cutting
            // it to 8 is the first chase.
            ask_order_to_modify = test_orders.First(o => o.Def.Side == Side.Sell && TestUtils.test_price_equality(o.State.Price, initial_ask_price_2, initial_tick));
            ask_order_response = await OrderUtilities.modify_order(_order_service, ask_order_to_modify, initial_cross_threshold - 1);

            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == ask_order_response.value.OrderKey && o.HasState && o.State.Quantity == initial_cross_threshold - 1) == 1,
                rows => Enumerable.Where(rows, o => o.Key == ask_order_response.value.OrderKey));
            // Expected totals after the chase: 2 × 8 = 16 filled on both child and parent, with 14
            // of 30 lots still working.
            Assert.IsTrue(Enumerable.Count(filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>()) == 1,
                "The opposite inside market should have been adjusted to the Lean's cross threshold");

            //Check Lean active inside market
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.ParentKey == Enumerable.First(lean_order).Key && o.HasState && o.State.Status == OrderStatus.Working
                                                    && o.State.FilledQuantity == 2 * (initial_cross_threshold - 1)) == 1,
                rows => Enumerable.Where(rows, o => o.ParentKey == Enumerable.First(lean_order).Key));
            lean_child_order = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(Enumerable.Count(lean_child_order) == 1,
                $"First Chase: The lean child order should now have been 'working' at {initial_ask_price_1}");

            test_orders.Add(Enumerable.First(lean_child_order));

            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == Enumerable.First(lean_order).Key && o.HasState && o.State.Status == OrderStatus.Working
                                                    && o.State.FilledQuantity == 2 * (initial_cross_threshold - 1)) == 1,
                rows => Enumerable.Where(rows, o => o.Key == Enumerable.First(lean_order).Key));
            Assert.IsTrue(Enumerable.Count(filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>()) == 1,
                "Lean should have been partially filled too.");



            // Third level at 55 + 3 ticks; here the tick size is recomputed at each snapshot's own
            // price instead of reusing initial_tick.
            ask_order_to_modify = test_orders.First(o => o.Def.Side == Side.Sell && TestUtils.test_price_equality(o.State.Price, initial_ask_price_2 + initial_tick, TestUtils.ticksize(securityImmutable.Value.ContractSpec, o.State.Price)));
            // Cuts the 55 + 3 tick level to 8, below threshold like the two levels before it.
            ask_order_response = await OrderUtilities.modify_order(_order_service, ask_order_to_modify, initial_cross_threshold - 1);

            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == ask_order_response.value.OrderKey && o.HasState && o.State.Quantity == initial_cross_threshold - 1) == 1,
                rows => Enumerable.Where(rows, o => o.Key == ask_order_response.value.OrderKey));
            // The checks that follow expect FilledQuantity to stay at 16 on both child and parent,
            // treating this level as beyond the Lean's chase limit, with max_chase_ticks left at
            // its default of 2.
            Assert.IsTrue(Enumerable.Count(filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>()) == 1,
                "The opposite inside market should have been adjusted to the Lean's cross threshold");

            //Check Lean active inside market
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.ParentKey == Enumerable.First(lean_order).Key && o.HasState && o.State.Status == OrderStatus.Working
                                                    && o.State.FilledQuantity == 2 * (initial_cross_threshold - 1)) == 1,
                rows => Enumerable.Where(rows, o => o.ParentKey == Enumerable.First(lean_order).Key));
            lean_child_order = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(Enumerable.Count(lean_child_order) == 1,
                $"Initial trigger: The lean child order should not change its filled quantity as we are above chase ticks.");

            test_orders.Add(Enumerable.First(lean_child_order));

            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == Enumerable.First(lean_order).Key && o.HasState && o.State.Status == OrderStatus.Working
                                                    && o.State.FilledQuantity == 2 * (initial_cross_threshold - 1)) == 1,
                rows => Enumerable.Where(rows, o => o.Key == Enumerable.First(lean_order).Key));
            Assert.IsTrue(Enumerable.Count(filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>()) == 1,
                "Lean should have not changed.");

            // Cancels every order gathered in test_orders and fails the test if cancel_orders
            // reports false.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }

        /// <summary>
        /// Shared scenario for the controlled tests: a 10-lot ask at 21 and a 1-lot Lean buy two
        /// ticks below it with absolute threshold 5, max chase 2 and the given trade-toward
        /// behaviour. Starting from an empty list, it leaves test_orders as ask, Lean parent, Lean
        /// child, the positions its callers read.
        /// </summary>
        private async Task setup_orders(string onToward = "NO_CHANGE")
        {
            // Price 21 is an int here; the tick size is taken at that price and reused for the
            // Lean's price.
            var askOrderPrice = 21;
            var tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, askOrderPrice);
            var askOrderQuantity = 10U;
            var askOrderDef = create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            
            //Set up an ask order BETTER than the "inside market"

            var askOrderResponse = await OrderUtilities.send_order(_order_service, askOrderDef, askOrderPrice, askOrderQuantity);
            var filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == askOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => Enumerable.Where(rows, o => o.Key == askOrderResponse.value.OrderKey));
            var askOrderImmutables = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(askOrderImmutables) == 1, "Limit ask order should have been 'working'");
            // Position 0 of test_orders is this ask.
            test_orders.Add(Enumerable.First(askOrderImmutables));

            //Set up a lean order that is NOT better than the ask order
            var leanCrossThreshold = 5U;
            // Lean at 21 − 2 ticks with threshold 5: the ask's 10 lots are at or above 5, so the
            // Lean is expected to rest a child at its own price instead of crossing.
            var initialLeanPrice = askOrderPrice - 2 * tickSize;
            var leanOrderSize = 1U;

            // Stored in _leanOrderDef so the threshold-modify test can rebuild the algo from it.
            _leanOrderDef = create_lean_order_definition(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user, new QuantityMeasure { Absolute = leanCrossThreshold }, 2U, onToward);
            var leanOrderResponse = await OrderUtilities.send_order(_order_service, _leanOrderDef, initialLeanPrice, leanOrderSize);

            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == leanOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => Enumerable.Where(rows, o => o.Key == leanOrderResponse.value.OrderKey));
            var leanOrder = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(leanOrder) == 1,
                "The lean order should have 'working'");

            // Position 1 is the Lean parent.
            test_orders.Add(Enumerable.First(leanOrder));

            // Waits for the single working child at the Lean's price, 21 − 2 ticks.
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.ParentKey == Enumerable.First(leanOrder).Key && o.HasState && o.State.Status == OrderStatus.Working
                                                    && TestUtils.test_price_equality(o.State.Price, initialLeanPrice, tickSize)) == 1,
                rows => Enumerable.Where(rows, o => o.ParentKey == Enumerable.First(leanOrder).Key));
            var leanChildOrder = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(leanChildOrder) == 1,
                $"The lean child order should have been 'working' at {initialLeanPrice}");

            // Position 2 is that child; test_lean_controlled_detach_on_toward reads its key from
            // there.
            test_orders.Add(Enumerable.First(leanChildOrder));
        }

        /// <summary>
        /// Checks the quantity trigger at its boundary: the ask cut to 5 equals the threshold and
        /// the child keeps working; cut to 4 it drops below, and the 1-lot Lean is expected to fill
        /// and complete.
        /// </summary>
        [Test(Timeout = 30)]
        public async Task test_lean_controlled_change_cross_order_count()
        {
            await setup_orders();

            // Positions set by setup_orders: 0 is the ask, 1 the Lean parent.
            var askOrderImmutable = test_orders[0];
            var leanOrder = test_orders[1];

            var newAskOrderQuantity = 5U;

            // Quantity modify; the wait below accepts the ask once its record shows 5 lots.
            var askModifyOrderResult = await OrderUtilities.modify_order(_order_service, askOrderImmutable, newAskOrderQuantity);
            var filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == askModifyOrderResult.value.OrderKey && o.HasState && o.State.Quantity == newAskOrderQuantity) == 1,
                rows => Enumerable.Where(rows, o => o.Key == askModifyOrderResult.value.OrderKey));
            var askModifyOrder = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(askModifyOrder) == 1, "Modification of ask to count=5 order failed.");

            // The second modify starts from this updated record instead of the original snapshot.
            var modifiedAskOrder = Enumerable.First(askModifyOrder);

            // At 5 lots, equal to the threshold, a working child is still expected.
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.ParentKey == leanOrder.Key && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => Enumerable.Where(rows, o => o.ParentKey == leanOrder.Key));
            Assert.IsTrue(Enumerable.Count(filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>()) == 1,
                $"The lean child order should have been 'working' after ask_order.count=5 setting");


            newAskOrderQuantity = 4U;

            // 4 lots is below 5, so the Lean is expected to cross and fill.
            askModifyOrderResult = await OrderUtilities.modify_order(_order_service, modifiedAskOrder, newAskOrderQuantity);
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == askModifyOrderResult.value.OrderKey && o.HasState && o.State.Quantity == newAskOrderQuantity) == 1,
                rows => Enumerable.Where(rows, o => o.Key == askModifyOrderResult.value.OrderKey));
            askModifyOrder = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(askModifyOrder) == 1, "Modification of ask order to count=4 failed.");

            // With only 1 lot to fill, the child and then the parent are expected to reach
            // Completed.
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.ParentKey == leanOrder.Key && o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                rows => Enumerable.Where(rows, o => o.ParentKey == leanOrder.Key));
            Assert.IsTrue(Enumerable.Count(filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>()) == 1,
                "Fill failed.");

            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == leanOrder.Key && o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                rows => Enumerable.Where(rows, o => o.Key == leanOrder.Key));
            Assert.IsTrue(Enumerable.Count(filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>()) == 1,
                "The lean order should have 'Completed'");

            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }


        /// <summary>
        /// Triggers the Lean from its own side: the ask stays at 10 lots while the Lean's absolute
        /// threshold goes from 5 to 15, and 10 &lt; 15 is expected to fill and complete the 1-lot
        /// order.
        /// </summary>
        [Test(Timeout = 30)]
        public async Task test_lean_controlled_modify_lean_treshold()
        {
            await setup_orders();

            var leanOrder = test_orders[1];

            var newLeanOrderTreshold = 15U;

            // Starts from the JSON sent by setup_orders so every other algo field keeps its value;
            // only opposite_size_raw changes.
            var algo = JObject.Parse(_leanOrderDef.Algo);
            algo["opposite_size_raw"] = newLeanOrderTreshold;
            // Uses the modify_order overload that takes a new algo string.
            var lean_modify_result = await OrderUtilities.modify_order(_order_service, leanOrder, algo.ToString());

            // The predicate requires the modify response's key to equal the original Lean key, so
            // the modification must keep the order's identity, and it reads the new threshold back
            // through extract_opposite_size_raw.
            var filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == lean_modify_result.value.OrderKey && o.Key == leanOrder.Key && o.HasState && extract_opposite_size_raw(o.Def) == newLeanOrderTreshold) == 1,
                rows => Enumerable.Where(rows, o => o.Key == lean_modify_result.value.OrderKey));

            var lean_modify_order = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(lean_modify_order) == 1, "Modification of lean order to cross_threshold=15 failed.");

            // Child and then parent are expected Completed once the raised threshold exceeds the
            // ask size.
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.ParentKey == leanOrder.Key && o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                rows => Enumerable.Where(rows, o => o.ParentKey == leanOrder.Key));
            Assert.IsTrue(Enumerable.Count(filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>()) == 1,
                "Child order fill failed.");

            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == leanOrder.Key && o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                rows => Enumerable.Where(rows, o => o.Key == leanOrder.Key));
            Assert.IsTrue(Enumerable.Count(filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>()) == 1,
                "The lean order should have 'Completed'");

            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }

        /// <summary>
        /// With trade-toward behaviour NO_CHANGE, moving the ask one tick down to 21 − tick, one
        /// tick above the Lean's 21 − 2 ticks, is expected to leave the child working; a later cut
        /// of the ask to 2 lots, below 5, should fill and complete the Lean.
        /// </summary>
        [Test(Timeout = 30)]
        public async Task test_lean_controlled_no_change_on_toward()
        {
            await setup_orders();

            var askOrderImmutable = test_orders[0];
            var leanOrder = test_orders[1];

            // Tick size at the ask's current price; the new ask price is one tick lower, toward
            // the Lean.
            var tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, askOrderImmutable.State.Price);
            var newAskOrderPrice = askOrderImmutable.State.Price - tickSize;

            // Price modify; the wait compares prices using the tick size at each record's own
            // price.
            var askModifyOrderResult = await OrderUtilities.modify_order(_order_service, askOrderImmutable, newAskOrderPrice);
            var filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == askModifyOrderResult.value.OrderKey &&
                                                    o.HasState &&
                                                    TestUtils.test_price_equality(o.State.Price, newAskOrderPrice, TestUtils.ticksize(securityImmutable.Value.ContractSpec, o.State.Price))) == 1,
                rows => Enumerable.Where(rows, o => o.Key == askModifyOrderResult.value.OrderKey));

            var askModifyOrder = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(askModifyOrder) == 1, "Modification of ask to count=5 order failed.");


            // Under NO_CHANGE a working child is still expected after the move.
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.ParentKey == leanOrder.Key && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => Enumerable.Where(rows, o => o.ParentKey == leanOrder.Key));
            var leanChildOrder = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(leanChildOrder) == 1,
                "The lean child order should have been 'working' after ask_order.count=5 setting");

            // Appended so the final cancel covers it.
            test_orders.Add(Enumerable.First(leanChildOrder));

            var newAskOrderQuantity = 2U;
            // This quantity modify starts from the original ask snapshot, not from the record
            // returned after the price change.
            askModifyOrderResult = await OrderUtilities.modify_order(_order_service, askOrderImmutable, newAskOrderQuantity);
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == askModifyOrderResult.value.OrderKey && o.HasState && o.State.Quantity == newAskOrderQuantity) == 1,
                rows => Enumerable.Where(rows, o => o.Key == askModifyOrderResult.value.OrderKey));
            askModifyOrder = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(askModifyOrder) == 1, "Modification of ask order to count=4 failed.");

            // 2 < 5 triggers the cross; the 1-lot child and then the parent are expected
            // Completed.
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.ParentKey == leanOrder.Key && o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                rows => Enumerable.Where(rows, o => o.ParentKey == leanOrder.Key));
            var leanChildCompletedOrder = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(leanChildCompletedOrder) == 1,
                "Fill failed.");

            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == leanOrder.Key && o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                rows => Enumerable.Where(rows, o => o.Key == leanOrder.Key));
            Assert.IsTrue(Enumerable.Count(filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>()) == 1,
                "The lean order should have 'Completed'");

            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }


        /// <summary>
        /// Same sequence as the NO_CHANGE test but with REPRICE: after the ask moves one tick
        /// toward the Lean the child is expected to remain working, and cutting the ask to 4 lots,
        /// below 5, completes it.
        /// </summary>
        [Test(Timeout = 30)]
        public async Task test_lean_controlled_reprice_on_toward()
        {
            await setup_orders("REPRICE");

            var askOrderImmutable = test_orders[0];
            var leanOrder = test_orders[1];

            var tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, askOrderImmutable.State.Price);
            // One tick below 21, which is one tick above the Lean's price.
            var newAskOrderPrice = askOrderImmutable.State.Price - tickSize;

            var askModifyOrderResult = await OrderUtilities.modify_order(_order_service, askOrderImmutable, newAskOrderPrice);
            var filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == askModifyOrderResult.value.OrderKey &&
                                                    o.HasState &&
                                                    TestUtils.test_price_equality(o.State.Price, newAskOrderPrice, TestUtils.ticksize(securityImmutable.Value.ContractSpec, o.State.Price))) == 1,
                rows => Enumerable.Where(rows, o => o.Key == askModifyOrderResult.value.OrderKey));

            var askModifyOrder = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(askModifyOrder) == 1, "Modification of ask to price=20.75 failed.");

            // Kept so the next quantity modify starts from the record after the price change.
            var modifiedAskOrder = Enumerable.First(askModifyOrder);

            // Only the child's status is checked here, so the test does not assert which price
            // REPRICE gives it.
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.ParentKey == leanOrder.Key && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => Enumerable.Where(rows, o => o.ParentKey == leanOrder.Key));
            var leanChildOrder = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(leanChildOrder) == 1,
                $"The lean child order should have been 'working' after ask repricing setting");

            test_orders.Add(Enumerable.First(leanChildOrder));

            // 4 is below the threshold of 5.
            var newAskOrderQuantity = 4U;
            askModifyOrderResult = await OrderUtilities.modify_order(_order_service, modifiedAskOrder, newAskOrderQuantity);
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == askModifyOrderResult.value.OrderKey && o.HasState && o.State.Quantity == newAskOrderQuantity) == 1,
                rows => Enumerable.Where(rows, o => o.Key == askModifyOrderResult.value.OrderKey));

            askModifyOrder = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(askModifyOrder) == 1, "Modification of ask order to count=4 failed.");

            // The 1-lot child and then the parent are expected Completed.
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.ParentKey == leanOrder.Key && o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                rows => Enumerable.Where(rows, o => o.ParentKey == leanOrder.Key));
            var leanChildCompletedOrder = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(leanChildCompletedOrder) == 1,
                "Fill failed.");

            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == leanOrder.Key && o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                rows => Enumerable.Where(rows, o => o.Key == leanOrder.Key));
            Assert.IsTrue(Enumerable.Count(filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>()) == 1,
                "The lean order should have 'Completed'");

            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }

        /// <summary>
        /// With CANCEL, moving the ask one tick toward the Lean is expected to cancel both the
        /// child and the Lean parent, with no quantity change needed.
        /// </summary>
        [Test(Timeout = 30)]
        public async Task test_lean_controlled_cancel_on_toward()
        {
            await setup_orders("CANCEL");

            var askOrderImmutable = test_orders[0];
            var leanOrder = test_orders[1];

            var tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, askOrderImmutable.State.Price);
            var newAskOrderPrice = askOrderImmutable.State.Price - tickSize;

            // Price modify to 21 − tick, waited on like in the other toward tests.
            var askModifyOrderResult = await OrderUtilities.modify_order(_order_service, askOrderImmutable, newAskOrderPrice);
            var filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == askModifyOrderResult.value.OrderKey &&
                                                    o.HasState &&
                                                    TestUtils.test_price_equality(o.State.Price, newAskOrderPrice, TestUtils.ticksize(securityImmutable.Value.ContractSpec, o.State.Price))) == 1,
                rows => Enumerable.Where(rows, o => o.Key == askModifyOrderResult.value.OrderKey));

            var askModifyOrder = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(askModifyOrder) == 1, "Modification of ask to price=20.75 failed.");


            // The child is expected Canceled first, then the parent.
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.ParentKey == leanOrder.Key && o.HasState && o.State.Status == OrderStatus.Canceled) == 1,
                rows => Enumerable.Where(rows, o => o.ParentKey == leanOrder.Key));
            var leanChildOrder = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(leanChildOrder) == 1,
                "The lean child order should have been 'Canceled' after ask repricing.");

            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == leanOrder.Key && o.HasState && o.State.Status == OrderStatus.Canceled) == 1,
                rows => Enumerable.Where(rows, o => o.Key == leanOrder.Key));
            Assert.IsTrue(Enumerable.Count(filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>()) == 1,
                "The lean order should have 'Canceled status'");

            // cancel_orders runs over orders that are expected to be canceled already; the test
            // still requires it to return true.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }

        /// <summary>
        /// Expects DETACH to cancel the Lean parent on the toward move while its child, found by
        /// its own key, stays working.
        /// </summary>
        [Test(Timeout = 30), Ignore("Detach is not implemented, test fails.")]
        public async Task test_lean_controlled_detach_on_toward()
        {
            await setup_orders("DETACH");

            var askOrderImmutable = test_orders[0];
            var leanOrder = test_orders[1];
            // Child key from position 2 of test_orders, as left by setup_orders.
            var leanChildOrderKey = test_orders[2].Key;

            var tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, askOrderImmutable.State.Price);
            var newAskOrderPrice = askOrderImmutable.State.Price - tickSize;

            var askModifyOrderResult = await OrderUtilities.modify_order(_order_service, askOrderImmutable, newAskOrderPrice);
            var filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == askModifyOrderResult.value.OrderKey &&
                                                    o.HasState &&
                                                    TestUtils.test_price_equality(o.State.Price, newAskOrderPrice, TestUtils.ticksize(securityImmutable.Value.ContractSpec, o.State.Price))) == 1,
                rows => Enumerable.Where(rows, o => o.Key == askModifyOrderResult.value.OrderKey));

            var askModifyOrder = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(askModifyOrder) == 1, "Modification of ask to price=20.75 failed.");


            // Looks the child up by its own key, so the check holds whether or not the child still
            // lists the Lean as parent.
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == leanChildOrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => Enumerable.Where(rows, o => o.Key == leanChildOrderKey));
            var leanChildOrder = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(leanChildOrder) == 1,
                "The lean child order should have been 'working' after ask repricing setting");


            // Only the parent is expected Canceled.
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == leanOrder.Key && o.HasState && o.State.Status == OrderStatus.Canceled) == 1,
                rows => Enumerable.Where(rows, o => o.Key == leanOrder.Key));
            var leanOrderImmutable = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(leanOrderImmutable) == 1,
                "The lean order should have 'Canceled' status.");

            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }

        /// <summary>
        /// Uses a ratio threshold instead of an absolute one: Lean size 4 with ratio 2.0, against a
        /// 10-lot ask at 21 one tick above the Lean. The expectations match a threshold of 2.0 × 4
        /// = 8: at 8 lots the child keeps working, at 7 it fills all 4 lots and leaves the ask
        /// working with 4 of its 7 filled.
        /// </summary>
        [Test(Timeout = 30)]
        public async Task test_lean_relative_ratio()
        {
            // Same 10-lot ask at 21 as in setup_orders; the Lean here differs in threshold kind,
            // spacing and size.
            var askOrderPrice = 21;
            var tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, askOrderPrice);
            var askOrderQuantity = 10U;
            var askOrderDef = create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);

            //Set up an ask order BETTER than the "inside market"
            var askOrderResponse = await OrderUtilities.send_order(_order_service, askOrderDef, askOrderPrice, askOrderQuantity);
            var filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == askOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => Enumerable.Where(rows, o => o.Key == askOrderResponse.value.OrderKey));
            var askOrderImmutables = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(askOrderImmutables) == 1, "Limit ask order should have been 'working'");
            // test_orders[0] is the ask here too.
            test_orders.Add(Enumerable.First(askOrderImmutables));

            //Set up a lean order that is NOT better than the ask order
            var initialLeanPrice = askOrderPrice - 1 * tickSize;
            // Size 4 combined with ratio 2.0; the QuantityMeasure sets no absolute threshold.
            var leanOrderSize = 4U;
            var leanRatio = 2.0;

            // Passes max chase 2 and NO_CHANGE explicitly; _leanOrderDef is overwritten with this
            // definition.
            _leanOrderDef = create_lean_order_definition(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user, new QuantityMeasure { Ratio = leanRatio }, 2U, "NO_CHANGE");
            var leanOrderResponse = await OrderUtilities.send_order(_order_service, _leanOrderDef, initialLeanPrice, leanOrderSize);


            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == leanOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => Enumerable.Where(rows, o => o.Key == leanOrderResponse.value.OrderKey));
            var leanOrder = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(leanOrder) == 1,
                "The lean order should have 'working'");

            test_orders.Add(Enumerable.First(leanOrder));

            //Though no order is written, we expect the lean platform to have setup a child order at the inside
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.ParentKey == Enumerable.First(leanOrder).Key && o.HasState && o.State.Status == OrderStatus.Working
                                                    && TestUtils.test_price_equality(o.State.Price, initialLeanPrice, tickSize)) == 1,
                rows => Enumerable.Where(rows, o => o.ParentKey == Enumerable.First(leanOrder).Key));
            // Child expected at 21 − tick, the Lean's own price, while the ask's 10 lots are above
            // the ratio-based level of 8.
            var leanChildOrder = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(leanChildOrder) == 1,
                $"The lean child order should have been 'working' at {initialLeanPrice}");

            // test_orders now holds ask, parent and child at positions 0, 1 and 2.
            test_orders.Add(Enumerable.First(leanChildOrder));

            //Modify ask order to change threshold
            var newAskOrderQty = 8U;

            // Quantity modify from the original ask snapshot; both modifies in this test start
            // from it.
            var askModifyOrderResult = await OrderUtilities.modify_order(_order_service, Enumerable.First(askOrderImmutables), newAskOrderQty);
            // Checks that the modify call succeeded before waiting, using the service's error
            // message as the failure text.
            Assert.IsTrue(askModifyOrderResult.success, askModifyOrderResult.error_message);

            // A fixed five-second blocking pause comes before the wait for the new quantity.
            Thread.Sleep(5000);

            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == askModifyOrderResult.value.OrderKey && o.HasState && o.State.Quantity == newAskOrderQty) == 1,
                rows => Enumerable.Where(rows, o => o.Key == askModifyOrderResult.value.OrderKey));
            var askModifyOrder = filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(Enumerable.Count(askModifyOrder) == 1, $"Modification of ask to qty={newAskOrderQty} failed.");

            // At 8 lots, equal to 2.0 × 4, the child is still expected working.
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == Enumerable.First(leanChildOrder).Key && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => Enumerable.Where(rows, o => o.Key == Enumerable.First(leanChildOrder).Key));
            Assert.IsTrue(Enumerable.Count(filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>()) == 1,
                $"The lean child order should have been 'working' after ask qty change");


            //Change the ask qty again => Chase behavior, partial fill
            newAskOrderQty = 7U;

            // 7 lots is below 8, the expected cross point.
            var askModifyOrderResult2 = await OrderUtilities.modify_order(_order_service, Enumerable.First(askOrderImmutables), newAskOrderQty);
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == askModifyOrderResult2.value.OrderKey && o.HasState && o.State.Quantity == newAskOrderQty) == 1,
                rows => Enumerable.Where(rows, o => o.Key == askModifyOrderResult2.value.OrderKey));
            Assert.IsTrue(Enumerable.Count(filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>()) == 1,
                $"Modification of ask to qty={newAskOrderQty} failed.");


            // The child is expected Completed with all 4 lots filled.
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == Enumerable.First(leanChildOrder).Key && o.HasState && o.State.Status == OrderStatus.Completed
                                                    && o.State.FilledQuantity == leanOrderSize) == 1,
                rows => Enumerable.Where(rows, o => o.Key == Enumerable.First(leanChildOrder).Key));
            Assert.IsTrue(Enumerable.Count(filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>()) == 1,
                $"The lean child order should have been 'completed' and filled after ask qty change");


            //Order must have at least /part/ filled to test this
            filtered_rows_result = await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => Enumerable.Count(rows, o => o.Key == askModifyOrderResult2.value.OrderKey && o.HasState && o.State.Quantity == newAskOrderQty
                                                    && o.State.Status == OrderStatus.Working && o.State.FilledQuantity == leanOrderSize) == 1,
                rows => Enumerable.Where(rows, o => o.Key == askModifyOrderResult2.value.OrderKey));
            // Worked numbers: the ask at quantity 7 with 4 filled leaves 3 lots, and it is
            // expected to stay working.
            Assert.IsTrue(Enumerable.Count(filtered_rows_result.result ?? Enumerable.Empty<OrderRecordImmutable>()) == 1,
                $"Ask should've been partially filled.");

            // Cleanup, as in the other tests.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
        }
    }
}
