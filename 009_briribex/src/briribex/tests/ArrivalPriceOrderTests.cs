/*
 * Runs system tests on the ArrivalPrice algo. Each test builds a small two-sided book with a bid
 * at 20 and an ask one tick higher, submits an ArrivalPrice parent order, then moves the market
 * and waits on the order service until the parent or its children reach an expected state. The
 * constructor resolves the algo definition service once. Every test then fetches the ArrivalPrice
 * definition, optionally sets parameters on it, and serializes it into the parent order's Algo
 * field. prepareOrders and sendOrder submit limit orders, wait until each one is seen at the
 * requested price, and append its record to the shared test_orders list, which each test cancels
 * as its last step.
 */
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.api.orderman.algo;
using briribex.test;
using briribex.tests.utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace briribex.tests
{
    /// <summary>
    /// The test runner takes the test type and the configuration file for this group from this
    /// attribute, so every test here runs against the environment that the ConfigPath file
    /// describes.
    /// </summary>
    [briribex.test.TestGroup(TestType = briribex.test.TestType.System, ConfigPath = "data_files/test_conf/SimMD.conf")]
    public class ArrivalPriceOrderTests : NormalSystemTestBase
    {
        #region fields

        /// <summary>
        /// Resolved once in the constructor and shared by all tests, each of which calls
        /// getAlgoDefinition on it again before setting its own parameters.
        /// </summary>
        private AlgoDefinitionService algoDefService;

        #endregion

        #region spark embedded methods

        // must have this signature

        public ArrivalPriceOrderTests(Dictionary<string, string> param) : base(param)

        {
            Console.WriteLine("Waiting for algo definition service.");
            // The service is located through the base class context, so the base constructor must
            // already have run; the field is null until this line completes.
            algoDefService = _context.locate<AlgoDefinitionService>();
            
            // Looking up the definition here makes setup itself fail when ArrivalPrice is not
            // available, instead of every test failing later on a null definition.
            var def = OrderDefinitionUtilities.getAlgoDefinition(algoDefService, "ArrivalPrice");
            briribex.test.Assert.IsTrue(def != null, "");
            Console.WriteLine("Setup done.");
        }

        #endregion


        #region test methods

        //In this test, there are two asks and two bids. Send a arrival price, expect it send the childs.
        [briribex.test.Test(Timeout = 130)]
        public async Task test_arrival_price_send_childs_bid_more_ask()
        {
            // Arrival Priece definition
            var arrivalDef = OrderDefinitionUtilities.getAlgoDefinition(algoDefService, "ArrivalPrice");

            // The book is priced off this bid. With a tick size of 0.01, for example, the ask sits
            // at 20.01, the second ask at 20.02 and the parent buy at 19.99.
            var bidPrice = 20;
            // The tick size is asked for at the bid price because the contract spec can give
            // different ticks at different prices. The same size is then used for every offset in
            // this test.
            var tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
            var askPrice = bidPrice + tickSize;

            // Both definitions come from the same security, account and user, so the resting
            // orders and the parent trade against the same book.
            var bidOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            var askOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);

            // Asks 30 at askPrice first, then bids 40 at bidPrice. The bid side is larger here,
            // which is what separates this test from the next one, where the sizes are swapped.
            await prepareOrders(test_orders, askPrice, bidPrice, askOrderDef, bidOrderDef, securityImmutable, askQty: 30, bidQty: 40);
            
            // The parent starts as a base order. It only becomes an ArrivalPrice order once the
            // serialized definition is stored in Algo below.
            var arriOrderDef = OrderDefinitionUtilities.create_base_order(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            
            // The definition is serialized at this point, so any parameter changes have to be made
            // before this line to reach the order.
            arriOrderDef.Algo = arrivalDef.ToString();
            // The limit is one tick under the best bid, so the parent cannot cross the resting ask
            // when it arrives. Its quantity is 25.
            var arrivalResponse = await OrderUtilities.send_order(_order_service, arriOrderDef, bidPrice-tickSize, 25);
            Assert.IsTrue(arrivalResponse.success, "Failed to send arrivalPrice order request.");

            // The condition waits for exactly one row with the parent's key in Working state. The
            // selector then returns every row with that key, whatever its state.
            var arriOrder = await OrderUtilities.wait_for_filtered_orders(
                    _order_service,
                    rows => rows.Count(o => o.Key == arrivalResponse.value.OrderKey &&
                                            o.HasState && o.State.Status == OrderStatus.Working) == 1,
                    rows => rows.Where(o => o.Key == arrivalResponse.value.OrderKey));
        
            // A null result is turned into an empty sequence, so a missing parent shows up as the
            // count assertion below failing with its message.
            var arriOrderNew = arriOrder.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(arriOrderNew.Count() == 1, "ArrivalPrice order should have been 'working'");
           
            var firstArriOrderNew = arriOrderNew.First();
            // Recording the parent here means the final cancel_orders call also pulls it, together
            // with any working children it has, if the algo cancels them with it.
            test_orders.Add(firstArriOrderNew);

            // send second ask order
            var askOrderDef2 = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            // Adds a 1-lot ask two ticks above the bid, giving the book a second ask level behind
            // the 30 at askPrice.
            await sendOrder(test_orders, askPrice + tickSize, askOrderDef2, securityImmutable, 1);
            
            // Blocks the thread for 25 seconds so the algo has time to place children before they
            // are queried. This pause counts toward the test's Timeout.
            Thread.Sleep(25000);
            // Any row with a nonzero ParentKey counts, not only rows whose parent is this
            // ArrivalPrice order. Hidden rows are excluded, and a child counts whether it is still
            // Working or already Completed.
            var childOrder = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(o => o.ParentKey != 0 && 
                                        o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Hidden &&
                                        (o.State.Status == OrderStatus.Working || o.State.Status == OrderStatus.Completed)) >= 1,
                rows => rows.Where(o => o.ParentKey != 0 && 
                                        o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Hidden &&
                                        (o.State.Status == OrderStatus.Working || o.State.Status == OrderStatus.Completed)));
            Assert.IsTrue((childOrder.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() > 0, "Arrival didn't send any childs for 25s.");

            // Checks the parent again after children appeared. The condition needs exactly one row
            // with the parent key in Working state, so the parent must not have finished or been
            // cancelled by now.
            var order_updated = await OrderUtilities.wait_for_filtered_orders(
                         _order_service,
                         rows => rows.Count(o => (o.Key == arrivalResponse.value.OrderKey &&
                                                 o.HasState && o.State.Status == OrderStatus.Working)) == 1,
                         rows => rows.Where(o => o.Key == arrivalResponse.value.OrderKey &&
                                                 o.State.Status == OrderStatus.Working));

            Assert.IsTrue((order_updated.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "ArrivalPrice order should have been 'completed.'");            
            // Cancels every record gathered by the helpers and the test: the two resting orders,
            // the parent and the 1-lot ask. The test fails if the cancel call reports false.
            var canceled_orders = await OrderUtilities.cancel_orders(_order_service, test_orders);
            Assert.IsTrue(canceled_orders, "Failed to cancel test orders.");
        }


        //In this test, there are two asks and two bids.Send a arrival price, expect it send childs.
        [briribex.test.Test(Timeout = 130)]
        public async Task test_arrival_price_send_childs_ask_more_bid()
        {
            // Arrival Priece definition
            var arrivalDef = OrderDefinitionUtilities.getAlgoDefinition(algoDefService, "ArrivalPrice");

            // Same layout as the previous test, with a bid of 20 and an ask one tick above it.
            var bidPrice = 20;
            var tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
            var askPrice = bidPrice + tickSize;

            var bidOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            var askOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);

            // The sizes are swapped compared with the previous test: 40 on the ask and 30 on the
            // bid, so the ask side is larger.
            await prepareOrders(test_orders, askPrice, bidPrice, askOrderDef, bidOrderDef, securityImmutable, askQty: 40, bidQty: 30);
            var arriOrderDef = OrderDefinitionUtilities.create_base_order(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            
            arriOrderDef.Algo = arrivalDef.ToString();
            // As before, the parent buy is one tick below the bid with quantity 25, so it does not
            // cross when it arrives.
            var arrivalResponse = await OrderUtilities.send_order(_order_service, arriOrderDef, bidPrice-tickSize, 25);
            Assert.IsTrue(arrivalResponse.success, "Failed to send arrivalPrice order request.");

            // Waits for exactly one Working row with the parent key before any child check, so a
            // rejected parent fails here and not at the child wait.
            var arriOrder = await OrderUtilities.wait_for_filtered_orders(
                    _order_service,
                    rows => rows.Count(o => o.Key == arrivalResponse.value.OrderKey &&
                                            o.HasState && o.State.Status == OrderStatus.Working) == 1,
                    rows => rows.Where(o => o.Key == arrivalResponse.value.OrderKey));

            var arriOrderNew = arriOrder.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(arriOrderNew.Count() == 1, "ArrivalPrice order should have been 'working'");
            
            var firstArriOrderNew = arriOrderNew.First();
            test_orders.Add(firstArriOrderNew);
            
            var askOrderDef2 = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            // Adds the second ask level two ticks above the bid, one lot in size, as in the first
            // test.
            await sendOrder(test_orders, askPrice + tickSize, askOrderDef2, securityImmutable, 1);
            
            // Gives the algo 25 seconds to act before the child query, as in the first test.
            Thread.Sleep(25000);
            // The child filter is the same as in the first test: any visible child row in Working
            // or Completed state, with any nonzero ParentKey.
            var childOrder = await OrderUtilities.wait_for_filtered_orders(
                 _order_service,
                 rows => rows.Count(o => o.ParentKey != 0 && 
                                         o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Hidden &&
                                         (o.State.Status == OrderStatus.Working || o.State.Status == OrderStatus.Completed)) >= 1,
                 rows => rows.Where(o => o.ParentKey != 0 && 
                                         o.HasState && o.State.DisplayStatus != OrderState.Types.DisplayStatus.Hidden &&
                                         (o.State.Status == OrderStatus.Working || o.State.Status == OrderStatus.Completed)));
            
            Assert.IsTrue((childOrder.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() > 0, "Arrival didn't send any childs for 25s.");
            // Confirms that the parent is still Working once children exist. Exactly one row with
            // its key must be in that state.
            var orderResult = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(o => (o.Key == arrivalResponse.value.OrderKey &&
                                        o.HasState && o.State.Status == OrderStatus.Working)) == 1,
                rows => rows.Where(o => o.Key == arrivalResponse.value.OrderKey &&
                                        o.State.Status == OrderStatus.Working));

            Assert.IsTrue((orderResult.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "ArrivalPrice order should have been 'completed.'");
            // Cancels everything collected in test_orders, including the parent.
            var canceled_orders = await OrderUtilities.cancel_orders(_order_service, test_orders);
            Assert.IsTrue(canceled_orders, "Failed to cancel test orders.");
        }


        //In this test, there are two asks and two bids.Send a arrival price buy with gamma 5, expect it to execute.
        [briribex.test.Test(Timeout = 130)]
        public async Task test_arrival_price_buy_with_positive_gamma_param()
        {
            // Arrival Priece definition
            var arrivalDef = OrderDefinitionUtilities.getAlgoDefinition(algoDefService, "ArrivalPrice");
            // gamma_factor is set on the definition before the ToString call further down, so the
            // parent carries the value 5.
            arrivalDef["gamma_factor"] = 5;

            var bidPrice = 20;
            var tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
            var askPrice = bidPrice + tickSize;

            var bidOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            var askOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);

            // Builds the same book as the first test: 30 on the ask one tick up, 40 on the bid at
            // 20.
            await prepareOrders(test_orders, askPrice, bidPrice, askOrderDef, bidOrderDef, securityImmutable, askQty: 30, bidQty: 40);

            var arriOrderDef = OrderDefinitionUtilities.create_base_order(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            
            arriOrderDef.Algo = arrivalDef.ToString();
            // The parent buy rests one tick under the bid, with quantity 10 instead of the 25 used
            // in the child tests.
            var arrivalResponse = await OrderUtilities.send_order(_order_service, arriOrderDef, bidPrice-tickSize, 10);
            Assert.IsTrue(arrivalResponse.success, "Failed to send arrivalPrice order request.");

            // The parent has to reach Working before the market is moved. Otherwise the crossing
            // order below could trade before the algo is active.
            var arriOrder = await OrderUtilities.wait_for_filtered_orders(
                    _order_service,
                    rows => rows.Count(o => o.Key == arrivalResponse.value.OrderKey &&
                                            o.HasState && o.State.Status == OrderStatus.Working) == 1,
                    rows => rows.Where(o => o.Key == arrivalResponse.value.OrderKey));

            var arriOrderNew = arriOrder.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(arriOrderNew.Count() == 1, "ArrivalPrice order should have been 'working'");

            var firstArriOrderNew = arriOrderNew.First();
            test_orders.Add(firstArriOrderNew);

            var askOrderDef2 = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            // Adds a 1-lot ask two ticks above the bid, which is the second ask level.
            await sendOrder(test_orders, askPrice + tickSize, askOrderDef2, securityImmutable, 1);
            // Waits 5 seconds after the parent is working before the crossing sell is sent.
            Thread.Sleep(5000);

            var crossingAskOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            // A sell of 50 at the bid price crosses the resting bid of 40. The 10 left over equals
            // the parent's quantity of 10. sendOrder accepts Completed as well as Working because
            // an order like this can fill on arrival.
            await sendOrder(test_orders, bidPrice, crossingAskOrderDef, securityImmutable, 50);

            // This time the test waits for the parent to reach Completed, not Working. Exactly one
            // row with the parent key must be in that state.
            var order_updated = await OrderUtilities.wait_for_filtered_orders(
                         _order_service,
                         rows => rows.Count(o => o.Key == arrivalResponse.value.OrderKey &&
                                                o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                         rows => rows.Where(o => o.Key == arrivalResponse.value.OrderKey &&
                                                o.State.Status == OrderStatus.Completed));

            Assert.IsTrue((order_updated.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "ArrivalPrice order with positive gamma should have been 'completed.'");
            // Cancels the collected orders, some of which may already be completed by the crossing
            // trade.
            var canceled_orders = await OrderUtilities.cancel_orders(_order_service, test_orders);
            Assert.IsTrue(canceled_orders, "Failed to cancel test orders.");
        }

        //In this test, there are two asks and two bids.Send a arrival price sell with gamma -5, expect it to execute.
        [briribex.test.Test(Timeout = 130)]
        public async Task test_arrival_price_sell_with_negative_gamma_param()
        {
            // Arrival Priece definition
            var arrivalDef = OrderDefinitionUtilities.getAlgoDefinition(algoDefService, "ArrivalPrice");
            // A negative gamma_factor of -5 is set before serialization and paired with a sell
            // parent below.
            arrivalDef["gamma_factor"] = -5;

            var bidPrice = 20;
            var tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
            var askPrice = bidPrice + tickSize;

            var bidOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            var askOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);

            await prepareOrders(test_orders, askPrice, bidPrice, askOrderDef, bidOrderDef, securityImmutable, askQty: 30, bidQty: 40);

            // The parent is a sell, unlike the buy parents in the other tests.
            var arriOrderDef = OrderDefinitionUtilities.create_base_order(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            arriOrderDef.Algo = arrivalDef.ToString();

            // The sell rests two ticks above the bid, at askPrice + tickSize, which is the same
            // price as the 1-lot ask added later. Its quantity is 10.
            var arrivalResponse = await OrderUtilities.send_order(_order_service, arriOrderDef, askPrice+tickSize, 10);
            Assert.IsTrue(arrivalResponse.success, "Failed to send arrivalPrice order request.");

            // The parent must be Working before the buys that cross it are sent.
            var arriOrder = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(o => o.Key == arrivalResponse.value.OrderKey &&
                                        o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => rows.Where(o => o.Key == arrivalResponse.value.OrderKey));

            var arriOrderNew = arriOrder.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(arriOrderNew.Count() == 1, "ArrivalPrice order should have been 'working'");

            var firstArriOrderNew = arriOrderNew.First();
            test_orders.Add(firstArriOrderNew);

            var askOrderDef2 = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            // Adds the 1-lot ask at askPrice + tickSize, the same level as the parent sell.
            await sendOrder(test_orders, askPrice + tickSize, askOrderDef2, securityImmutable, 1);
            // Waits 10 seconds, longer than the 5 seconds used in the buy-side gamma test, before
            // the book is crossed.
            Thread.Sleep(10000);

            var bidOrderDef2 = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            // A buy of 40 at askPrice crosses the resting ask of 30 at that price, leaving 10
            // over. sendOrder allows for the fill by also accepting Completed.
            await sendOrder(test_orders, askPrice, bidOrderDef2, securityImmutable, 40);

            var bidOrderDef3 = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            // A buy of 10 at askPrice + tickSize reaches the level where the 1-lot ask and the
            // 10-lot parent sell rest.
            await sendOrder(test_orders, askPrice + tickSize, bidOrderDef3, securityImmutable, 10);

            // Passes only when exactly one row with the parent key shows Completed.
            var order_updated = await OrderUtilities.wait_for_filtered_orders(
                         _order_service,
                         rows => rows.Count(o => o.Key == arrivalResponse.value.OrderKey &&
                                                 o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                         rows => rows.Where(o => o.Key == arrivalResponse.value.OrderKey &&
                                                 o.State.Status == OrderStatus.Completed));

            Assert.IsTrue((order_updated.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "ArrivalPrice order with negative gamma should have been 'completed.'");
            // Cancels all the collected orders: the resting book, the parent, the 1-lot ask and
            // both crossing buys.
            var canceled_orders = await OrderUtilities.cancel_orders(_order_service, test_orders);
            Assert.IsTrue(canceled_orders, "Failed to cancel test orders.");
        }

        //In this test, there are two asks and two bids.Send a arrival price with vol_override parameter, expect it to execute.
        [briribex.test.Test(Timeout = 130)]
        public async Task test_arrival_price_vol_override_param()
        {
            // Arrival Priece definition
            var arrivalDef = OrderDefinitionUtilities.getAlgoDefinition(algoDefService, "ArrivalPrice");

            // Runs in two phases. The first run reads the algo's normal daily volatility, and the
            // second run sets vol_override from that value and checks that the algo reports it
            // back.
            var bidPrice = 20;
            var tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
            var askPrice = bidPrice + tickSize;

            var bidOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            var askOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);

            await prepareOrders(test_orders, askPrice, bidPrice, askOrderDef, bidOrderDef, securityImmutable, askQty: 30, bidQty: 40);

            var arriOrderDef = OrderDefinitionUtilities.create_base_order(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            // This definition has no overrides yet, so the first parent runs with the algo's own
            // parameters.
            arriOrderDef.Algo = arrivalDef.ToString();

            var arrivalResponse = await OrderUtilities.send_order(_order_service, arriOrderDef, bidPrice-tickSize, 10);
            Assert.IsTrue(arrivalResponse.success, "Failed to send arrivalPrice order request.");

            // The first parent must be Working before its market is moved.
            var arriOrder = await OrderUtilities.wait_for_filtered_orders(
                    _order_service,
                    rows => rows.Count(o => o.Key == arrivalResponse.value.OrderKey &&
                                            o.HasState && o.State.Status == OrderStatus.Working) == 1,
                    rows => rows.Where(o => o.Key == arrivalResponse.value.OrderKey));

            var arriOrderNew = arriOrder.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(arriOrderNew.Count() == 1, "ArrivalPrice order should have been 'working'");

            var firstArriOrderNew = arriOrderNew.First();
            test_orders.Add(firstArriOrderNew);

            var askOrderDef2 = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            await sendOrder(test_orders, askPrice + tickSize, askOrderDef2, securityImmutable, 1);
            Thread.Sleep(5000);

            var crossingAskOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            // A sell of 50 at the bid price crosses the 40 resting bid, as in the gamma test, so
            // that the first parent can complete.
            await sendOrder(test_orders, bidPrice, crossingAskOrderDef, securityImmutable, 50);

            // The first phase needs a Completed parent, because its algo state is read from that
            // record.
            var order_updated = await OrderUtilities.wait_for_filtered_orders(
                    _order_service,
                    rows => rows.Count(o => o.Key == arrivalResponse.value.OrderKey &&
                                            o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                    rows => rows.Where(o => o.Key == arrivalResponse.value.OrderKey &&
                                            o.State.Status == OrderStatus.Completed));

            Assert.IsTrue((order_updated.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "ArrivalPrice order should have been 'completed.'");

            // These keys are read from the completed parent's algo state. Only daily_vol_normal is
            // used after this, to build the override value.
            var _algo_state_items = new List<string>() { "arrival_price", "avg_total", "curr_opt_t_minutes", "daily_vol_normal", "destination_price", "drift", "init_opt_t_minutes" };

            // The completed record is the one matched by the wait above. process_order_state
            // returns a lookup of double values keyed by the listed names.
            var _algo_state_first_arrival = Utility.process_order_state(order_updated.result.First(), _algo_state_items);
            double daily_vol_normal = _algo_state_first_arrival["daily_vol_normal"];
            double curr_opt_t_minutes = _algo_state_first_arrival["curr_opt_t_minutes"];
            // The first phase's orders are cancelled before the second book is built on the same
            // prices.
            var canceled_orders = await OrderUtilities.cancel_orders(_order_service, test_orders);
            Assert.IsTrue(canceled_orders, "Failed to cancel test orders.");

            // For example, a first run that reports daily_vol_normal 0.02 gives vol_override
            // 0.002. This has to be set before arriOrderDef2.Algo is assigned for the second
            // parent to carry it.
            arrivalDef["vol_override"] = 0.1 * daily_vol_normal;

            var bidOrderDef3 = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            var askOrderDef3 = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);

            // Rebuilds the same book as the first phase: 30 on the ask, 40 on the bid.
            await prepareOrders(test_orders, askPrice, bidPrice, askOrderDef3, bidOrderDef3, securityImmutable, askQty: 30, bidQty: 40);

            var arriOrderDef2 = OrderDefinitionUtilities.create_base_order(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            // Serializes the definition, now with vol_override set, into the second parent's Algo
            // field.
            arriOrderDef2.Algo = arrivalDef.ToString();

            var arrivalResponse2 = await OrderUtilities.send_order(_order_service, arriOrderDef2, bidPrice-tickSize, 10);
            Assert.IsTrue(arrivalResponse2.success, "Failed to send arrivalPrice order request.");

            // The second parent is matched by the key in arrivalResponse2, so records from the
            // first phase cannot satisfy this wait.
            var arriOrder2 = await OrderUtilities.wait_for_filtered_orders(
                    _order_service,
                    rows => rows.Count(o => o.Key == arrivalResponse2.value.OrderKey &&
                                            o.HasState && o.State.Status == OrderStatus.Working) == 1,
                    rows => rows.Where(o => o.Key == arrivalResponse2.value.OrderKey));

            var arriOrderNew2 = arriOrder2.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(arriOrderNew2.Count() == 1, "ArrivalPrice order should have been 'working'");

            var firstArriOrderNew2 = arriOrderNew2.First();
            test_orders.Add(firstArriOrderNew2);

            var askOrderDef4 = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            await sendOrder(test_orders, askPrice + tickSize, askOrderDef4, securityImmutable, 1);
            Thread.Sleep(5000);

            var crossingAskOrderDef2 = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            // Crosses the bid with 50 again so that the second parent can complete.
            await sendOrder(test_orders, bidPrice, crossingAskOrderDef2, securityImmutable, 50);

            // Waits for the second parent to reach Completed, so that its algo state can be read.
            var order_updated2 = await OrderUtilities.wait_for_filtered_orders(
                        _order_service,
                        rows => rows.Count(o => o.Key == arrivalResponse2.value.OrderKey &&
                                            o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                        rows => rows.Where(o => o.Key == arrivalResponse2.value.OrderKey &&
                                            o.State.Status == OrderStatus.Completed));

            Assert.IsTrue((order_updated2.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "ArrivalPrice order should have been 'completed.'");

            var _algo_state_first_arrival2 = Utility.process_order_state(order_updated2.result.First(), _algo_state_items);
            // The second run's daily_vol_normal must match the override within 0.000001. With the
            // example above, the reported value must lie between 0.001999 and 0.002001.
            Assert.IsTrue(Math.Abs(_algo_state_first_arrival2["daily_vol_normal"] - (double)arrivalDef["vol_override"]) <= 0.000001, "The overwritten param Vol Override in not equal to daily_vol_normal ");
            var canceled_orders2 = await OrderUtilities.cancel_orders(_order_service, test_orders);
            // Cancels the orders collected in test_orders after the second phase.
            Assert.IsTrue(canceled_orders2, "Failed to cancel test orders.");
        }

        //In this test, there are two asks and two bids.Send a big order quantity and arrival price buy with min_duration param, expect it to execute.
        [briribex.test.Test(Timeout = 130)]
        public async Task test_arrival_price_minDuration_param()
        {
            // Arrival Priece definition
            var arrivalDef = OrderDefinitionUtilities.getAlgoDefinition(algoDefService, "ArrivalPrice");

            var bidPrice = 20;
            var tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
            var askPrice = bidPrice + tickSize;
            // The lower bound that the second run's curr_opt_t_minutes is checked against, and the
            // value passed as min_duration.
            double minDuration = 10;

            var bidOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            var askOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);

            // Builds the baseline book for the first run, which has no overrides.
            await prepareOrders(test_orders, askPrice, bidPrice, askOrderDef, bidOrderDef, securityImmutable, askQty: 30, bidQty: 40);
            
            var arriOrderDef = OrderDefinitionUtilities.create_base_order(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
           
            arriOrderDef.Algo = arrivalDef.ToString();
            // First parent: a buy one tick under the bid for 10, priced like the other completion
            // tests.
            var arrivalResponse = await OrderUtilities.send_order(_order_service, arriOrderDef, bidPrice-tickSize, 10);
            Assert.IsTrue(arrivalResponse.success, "Failed to send arrivalPrice order request.");

            var arriOrder = await OrderUtilities.wait_for_filtered_orders(
                    _order_service,
                    rows => rows.Count(o => o.Key == arrivalResponse.value.OrderKey &&
                                            o.HasState && o.State.Status == OrderStatus.Working) == 1,
                    rows => rows.Where(o => o.Key == arrivalResponse.value.OrderKey));

            var arriOrderNew = arriOrder.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(arriOrderNew.Count() == 1, "ArrivalPrice order should have been 'working'");
            
            var firstArriOrderNew = arriOrderNew.First();
            test_orders.Add(firstArriOrderNew);

            var askOrderDef2 = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            await sendOrder(test_orders, askPrice + tickSize, askOrderDef2, securityImmutable, 1);
            Thread.Sleep(5000);

            var crossingAskOrderDef = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            // A sell of 50 at the bid price crosses the 40 resting bid so that the first parent
            // can complete.
            await sendOrder(test_orders, bidPrice, crossingAskOrderDef, securityImmutable, 50);

            // The parent has to be Completed before its algo state can be read for the baseline
            // volatility.
            var order_updated = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(o => o.Key == arrivalResponse.value.OrderKey &&
                                        o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                rows => rows.Where(o => o.Key == arrivalResponse.value.OrderKey &&
                                        o.State.Status == OrderStatus.Completed));

            Assert.IsTrue((order_updated.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "ArrivalPrice order should have been 'completed.'");

            var _algo_state_items = new List<string>() { "arrival_price", "avg_total", "curr_opt_t_minutes", "daily_vol_normal", "destination_price", "drift", "init_opt_t_minutes" };

            // Only daily_vol_normal from this first state feeds the second run, where it is scaled
            // to build vol_override.
            var _algo_state_first_arrival = Utility.process_order_state(order_updated.result.First(), _algo_state_items);
            double daily_vol_normal = _algo_state_first_arrival["daily_vol_normal"];
            double curr_opt_t_minutes = _algo_state_first_arrival["curr_opt_t_minutes"];
            // Clears the first phase's book before the parameters are changed and the book is
            // rebuilt.
            var canceled_orders = await OrderUtilities.cancel_orders(_order_service, test_orders);
            Assert.IsTrue(canceled_orders, "Failed to cancel test orders.");
            
            // vol_override, drift_override and min_duration are all set before the second
            // serialization at arriOrderDef2.Algo. For example, a baseline of 0.02 gives 0.002,
            // with a drift of 0.1 and a minimum of 10.
            arrivalDef["vol_override"] = 0.1 * daily_vol_normal;
            arrivalDef["drift_override"] = 0.1;
            arrivalDef["min_duration"] = minDuration;

            var bidOrderDef3 = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            var askOrderDef3 = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);

            // Rebuilds the same two-level book for the second parent.
            await prepareOrders(test_orders, askPrice, bidPrice, askOrderDef3, bidOrderDef3, securityImmutable, askQty: 30, bidQty: 40);
            
            var arriOrderDef2 = OrderDefinitionUtilities.create_base_order(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
            
            arriOrderDef2.Algo = arrivalDef.ToString();
            // Second parent: same price and quantity as the first, but it carries the three
            // overrides.
            var arrivalResponse2 = await OrderUtilities.send_order(_order_service, arriOrderDef2, bidPrice-tickSize, 10);
            Assert.IsTrue(arrivalResponse2.success, "Failed to send arrivalPrice order request.");

            // The wait matches the key from arrivalResponse2 to single out the second parent.
            var arriOrder2 = await OrderUtilities.wait_for_filtered_orders(
                    _order_service,
                    rows => rows.Count(o => o.Key == arrivalResponse2.value.OrderKey &&
                                            o.HasState && o.State.Status == OrderStatus.Working) == 1,
                    rows => rows.Where(o => o.Key == arrivalResponse2.value.OrderKey));

            var arriOrderNew2 = arriOrder2.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(arriOrderNew2.Count() == 1, "ArrivalPrice order should have been 'working'");
           
            var firstArriOrderNew2 = arriOrderNew2.First();
            test_orders.Add(firstArriOrderNew2);

            var askOrderDef4 = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            await sendOrder(test_orders, askPrice + tickSize, askOrderDef4, securityImmutable, 1);
            Thread.Sleep(5000);

            var crossingAskOrderDef2 = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
            // Crosses the bid with 50 again so that the second parent can complete.
            await sendOrder(test_orders, bidPrice, crossingAskOrderDef2, securityImmutable, 50);

            var order_updated2 = await OrderUtilities.wait_for_filtered_orders(
                    _order_service,
                    rows => rows.Count(o => o.Key == arrivalResponse2.value.OrderKey &&
                                            o.HasState && o.State.Status == OrderStatus.Completed) == 1,
                    rows => rows.Where(o => o.Key == arrivalResponse2.value.OrderKey &&
                                            o.State.Status == OrderStatus.Completed));

            Assert.IsTrue((order_updated2.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "ArrivalPrice order should have been 'completed.'");
            var _algo_state_first_arrival2 = Utility.process_order_state(order_updated2.result.First(), _algo_state_items);
            // Replaces the baseline value with the second run's curr_opt_t_minutes, which is the
            // value checked against minDuration.
            curr_opt_t_minutes = _algo_state_first_arrival2["curr_opt_t_minutes"];

            // Passes when the reported value is at least 10. A value of exactly 10 is accepted.
            Assert.IsTrue(curr_opt_t_minutes >= minDuration, "curr_opt_t_minutes is not equal or greater to the Min Duration value");
            
            var canceled_orders2 = await OrderUtilities.cancel_orders(_order_service, test_orders);
            // Cancels the collected orders at the end of the second phase.
            Assert.IsTrue(canceled_orders2, "Failed to cancel test orders.");
        }

        #endregion


        #region protected and private methods
        /// <summary>
        /// Places the ask first and then the bid, each as a resting order. Before moving on, it
        /// waits for each one to show as Working at its own price within one tick size. Both
        /// records are appended to test_orders for the final cancel. Because only Working is
        /// accepted, askPrice must stay above bidPrice, or the bid would fill on arrival and the
        /// wait would not be satisfied.
        /// </summary>
        private async Task prepareOrders(List<OrderRecordImmutable> test_orders, double askPrice, double bidPrice, 
            OrderDefinition askOrderDef, OrderDefinition bidOrderDef, SecurityImmutable? securityImmutable, 
            uint askQty, uint bidQty)
        {
            var askOrderResponse = await OrderUtilities.send_order(_order_service, askOrderDef, askPrice, askQty);
            Assert.IsTrue(askOrderResponse.success, "failed to send order request.");

            // Matches exactly one row with the ask's key that is Working and whose price equals
            // askPrice, compared with test_price_equality using the tick size at askPrice.
            var askOrder = await OrderUtilities.wait_for_filtered_orders(
                    _order_service,
                    rows => rows.Count(o => o.Key == askOrderResponse.value.OrderKey &&
                                            o.HasState && o.State.Status == OrderStatus.Working &&
                                            TestUtils.test_price_equality(o.State.Price, askPrice, TestUtils.ticksize(securityImmutable.Value.ContractSpec, askPrice))) == 1,
                    rows => rows.Where(o => o.Key == askOrderResponse.value.OrderKey));

            // Turns a null wait result into an empty sequence, so a missing ask fails the count
            // assertion instead of throwing.
            var askOrderNew = askOrder.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(askOrderNew.Count() == 1, "Ask order should have been 'working'");

            var firstAskOrderNew = askOrderNew.First();
            test_orders.Add(firstAskOrderNew);

            // The bid is sent only once the ask is confirmed working, so the book is built in a
            // fixed order.
            var bidOrderResponse = await OrderUtilities.send_order(_order_service, bidOrderDef, bidPrice, bidQty);
            Assert.IsTrue(bidOrderResponse.success, "failed to send order request.");
            
            // Same check as for the ask: Working state, with the price compared within the tick
            // size at bidPrice.
            var bidOrder = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(o => o.Key == bidOrderResponse.value.OrderKey &&
                                        o.HasState && o.State.Status == OrderStatus.Working &&
                                        TestUtils.test_price_equality(o.State.Price, bidPrice, TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice))) == 1,
                rows => rows.Where(o => o.Key == bidOrderResponse.value.OrderKey));

            var bidOrderNew = bidOrder.result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(bidOrderNew.Count() == 1, "Bid order should have been 'working'");
            
            var firstBidOrderNew = bidOrderNew.First();
            // Appends the bid after the ask, so that each call adds two records to the caller's
            // test_orders.
            test_orders.Add(firstBidOrderNew);
        }

        /// <summary>
        /// Sends one limit order of any size and waits until it shows at the given price. Unlike
        /// prepareOrders, it accepts Completed as well as Working, so it can be used for orders
        /// that fill on arrival, such as the crossing sells and buys in the tests.
        /// </summary>
        private async Task sendOrder(List<OrderRecordImmutable> test_orders, double price, OrderDefinition orderDef, SecurityImmutable? securityImmutable, long qty)
        {
            var orderResponse = await OrderUtilities.send_order(_order_service, orderDef, price, qty);
            Assert.IsTrue(orderResponse.success, "failed to send order request.");

            // The price comparison uses the tick size at the order's own price. A completed order
            // still has to report that price in its state to match.
            var order = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(o => o.Key == orderResponse.value.OrderKey &&
                                        o.HasState && (o.State.Status == OrderStatus.Working || o.State.Status == OrderStatus.Completed) && 
                                        TestUtils.test_price_equality(o.State.Price, price, TestUtils.ticksize(securityImmutable.Value.ContractSpec, price))) == 1,
                rows => rows.Where(o => o.Key == orderResponse.value.OrderKey));

            var orderNew = order.result ?? Enumerable.Empty<OrderRecordImmutable>();
            // The message names only the Working state, but a Completed row also satisfies the
            // wait above.
            Assert.IsTrue(orderNew.Count() == 1, "Order should have been 'working'");
            
            var firstOrderNew = orderNew.First();
            // The first matching record is added to test_orders, so the test's final cancel covers
            // this order as well.
            test_orders.Add(firstOrderNew);
        }
        #endregion
    }
}
