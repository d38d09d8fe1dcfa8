/*
 * Base class for system tests of one named algo. The constructor gets that algo's definition as
 * JSON and picks the symbol from the "symbol" parameter or the default test symbols. It then
 * pauses, looks up the spot security and its best bid and ask, derives the tick size, and starts a
 * test order service server before locating the client. The helpers send orders priced from those
 * cached bid, ask and tick values and poll the order service until the parent order completes.
 * Each order they track goes into testOrders so it can be cancelled later; Dispose tears down the
 * server once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using briribex.api;
using briribex.api.orderman;
using briribex.api.orderman.algo;
using briribex.co2;
using briribex.tests.utils;
using briribex.test;

using pelvario.co2;
using Newtonsoft.Json.Linq;

namespace briribex.tests
{
    public class MifidLikeTestBase : SystemTestBase
    {
        /// <summary>
        /// Located in the constructor and reused by getLastFilledPrice to fetch the "Tick" algo
        /// definition.
        /// </summary>
        protected readonly AlgoDefinitionService algoDefService;
        protected string _algoName;
        /// <summary>
        /// Held as a mutable JObject, so subclasses can set attributes on it before it is
        /// serialized into an order's Algo field.
        /// </summary>
        protected JObject algoDefinition;
        protected double askPrice;
        /// <summary>
        /// Best bid and ask snapshot taken once in the constructor; bidPrice and askPrice are
        /// copied from it and are not refreshed during a test.
        /// </summary>
        private readonly (PriceSizeMessageImmutable bid, PriceSizeMessageImmutable ask)? bbo;
        protected double bidPrice;
        protected SecurityImmutable? security;
        protected List<OrderRecordImmutable> testOrders;
        protected double tickSize;

        /// <summary>
        /// The constructor blocks: it makes service lookups, sleeps for 30 seconds, and waits on
        /// two market data tasks. The param dictionary may be null, in which case the default
        /// symbol is used.
        /// </summary>
        public MifidLikeTestBase(string algoName, Dictionary<string, string> param = null)
        {
            _algoName = algoName;
            var ct = Thread.CurrentThread;
            Console.WriteLine($"MifidLikeTestBase is in {ct.Name}");
            
            Log.Testing.info("Waiting for algo definition service.");
            algoDefService = _context.locate<AlgoDefinitionService>("");

            Log.Testing.info($"Getting algo definition for {algoName}");
            algoDefinition = OrderDefinitionUtilities.getAlgoDefinition(algoDefService, algoName);
            Log.Testing.info($"Got algo definition: {algoDefinition.ToString()}");
            testOrders = new List<OrderRecordImmutable>(); // List of test orders to cancel after test end

            _param = param;
            if (param != null && param.ContainsKey("symbol"))
            {
                symbol = param["symbol"];
            }
            else
            {
                symbol = test_symbols.Item1;
            }

            //get the security id
            Thread.Sleep(30000); //just so that script won't fail
            // The lookup is limited to spot securities for the chosen symbol; a failure to find
            // one surfaces when security.Value or the Result is read below.
            var security_t = MarketDataUtilities.get_security_with_market(_md_service, symbol,
                SecurityType.Spot);
            security_t.Wait(new TimeSpan(0, 1, 0));
            security = security_t.Result;

            // Reading security.Value here needs the previous lookup to have returned a value,
            // otherwise it throws.
            var bbo_t = MarketDataUtilities.get_best_bid_best_ask_for_security_with_market(_md_service, security.Value);
            bbo_t.Wait(new TimeSpan(0, 1, 0));
            bbo = bbo_t.Result;
            bidPrice = bbo.Value.bid.price();
            askPrice = bbo.Value.ask.price();
            // Tick size is taken from the contract spec at the current bid price, so it reflects
            // the tick that applies at that price level.
            tickSize = TestUtils.ticksize(security.Value.ContractSpec, bidPrice);

            Log.Testing.warn("Creating TestOrderServiceServer");
            // The server is created before the client lookup on the next line, and it is disposed
            // in Dispose.
            _testOrderServiceServer = new TestOrderServiceServer(_context, _order_service);
            Log.Testing.warn("Locating TestOrderService.");
            _testOrderService = _context.locate<TestOrderService>("");
            Log.Testing.info("Setup done.");
        }
        #region support functions 

        /// <summary>
        ///     Sends a Tick order and returns its last fill price once completed. If timeout, returns the price it was sent at.
        /// </summary>
        /// <param name="side">Order side</param>
        protected async Task<double> getLastFilledPrice(Side side)
        {
            // Uses the fixed "Tick" algo rather than the algo under test, so the probe price comes
            // from a separate simple order.
            var tickAlgoDefinition = OrderDefinitionUtilities.getAlgoDefinition(algoDefService, "Tick");
            var tickOrderDefinition =
                OrderDefinitionUtilities.create_base_order(security.Value.Id, side, _test_account, _test_user);
            tickOrderDefinition.Algo = tickAlgoDefinition.ToString();

            // The price is placed one tick away from the market: for a bid of 100.0 and a tick of
            // 0.5, a buy goes at 99.5, and a sell goes one tick above the ask. The size is a fixed
            // 15.
            var tickOrderResponse = await OrderUtilities.send_order_assert_success(_order_service, tickOrderDefinition,
                side == Side.Buy ? bidPrice - tickSize : askPrice + tickSize, 15);

            // Waits up to a minute until exactly one row carries the new order key; a null result
            // becomes an empty list, so the assert below fails instead of throwing.
            var tickOrders = ((await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Count(o => o.Key == tickOrderResponse.OrderKey) == 1,
                rows => rows.Where(o => o.Key == tickOrderResponse.OrderKey),
                TimeSpan.FromMinutes(1))).result)?.ToList() ?? new List<OrderRecordImmutable>();
            Assert.IsTrue(tickOrders.Count() == 1, $"Expected 1 order, got {tickOrders.Count()} orders.");
            testOrders.Add(tickOrders.First());
            
            var timeout = new TimeSpan(0, 2, 0);
            var startTime = DateTime.Now;
            List<OrderRecordImmutable> tickOrderChilds = new List<OrderRecordImmutable>();
            // Polls for a completed record for up to two minutes and stops as soon as any record
            // comes back.
            while (!tickOrderChilds.Any() && DateTime.Now < startTime + timeout)
            {
                tickOrderChilds = await OrderUtilities.getParentOrderRecord(_order_service, tickOrderResponse.OrderKey, OrderStatus.Completed);
            }

            // Runs only when the deadline has passed and nothing completed. It cancels the tick
            // order and falls back to the same price the order was sent at.
            if (DateTime.Now > startTime + timeout)
            {
                if (!tickOrderChilds.Any())
                {
                    await OrderUtilities.cancel_orders(_order_service, tickOrders);
                    return side == Side.Buy ? bidPrice - tickSize : askPrice + tickSize;
                }
            }

            // Reads the last traded price from the first completed record.
            return tickOrderChilds.First().State.LastPrice;
        }
        
        /// <summary>
        /// Sends the algo order at the given price and size and asserts that it is working. It
        /// polls for up to 15 minutes for completion, then checks the child orders. A show_quantity
        /// of 0 means a single child is expected; otherwise every child must hold between 1 and
        /// show_quantity units.
        /// </summary>
        protected async Task test_basic_execution(uint size, Side side, double price, uint show_quantity)
        {
            //Getting algo attributes
            var orderDefinition =
                OrderDefinitionUtilities.create_base_order(security.Value.Id, side, _test_account, _test_user);
            orderDefinition.Algo = algoDefinition.ToString();

            var order_response = await OrderUtilities.send_order(_order_service, orderDefinition, price, size);
            Assert.IsTrue(order_response.success, "Failed to send order request.");

            var order_list = await OrderUtilities.getParentOrderRecord(_order_service, order_response.value.OrderKey,
                OrderStatus.Working);


            List<OrderRecordImmutable> completed_order_list = new List<OrderRecordImmutable>();

            Assert.IsTrue(order_list.Count() == 1, "Order should be working");
            var order = order_list.First();
            testOrders.Add(order);

            var timeout = new TimeSpan(0, 15, 0);
            var start_time = DateTime.Now;

            // Each poll call has its own one-minute timeout, so the loop can run slightly past the
            // 15-minute deadline.
            while (!completed_order_list.Any() && DateTime.Now < start_time + timeout)
            {
                completed_order_list = await OrderUtilities.getParentOrderRecord(_order_service, order_response.value.OrderKey, OrderStatus.Completed,
                    TimeSpan.FromMinutes(1));                
            }

            if (DateTime.Now > start_time + timeout)
            {
                // After the deadline, if the order is still working, all tracked orders are
                // cancelled and the test fails with the timeout message.
                if ((await OrderUtilities.getParentOrderRecord(_order_service, order_response.value.OrderKey, OrderStatus.Working)).Any())
                {
                    Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
                    Assert.Failure($"Test did not complete within given {timeout} (seconds).");
                }
            }

            Assert.IsTrue(completed_order_list.Count() == 1, "Order should be completed by now");

            //fetching child orders to verify size
            var child_order_list = await OrderUtilities.getChildOrderRecords(_order_service, order_response.value.OrderKey, OrderStatus.Completed,
                TimeSpan.FromMinutes(1));
            Assert.IsTrue(child_order_list.Any(), "Failed to get child orders.");
            // The sum must fall in 1..size, so partial fills pass. For example, children of 10 and
            // 5 against a size of 25 give 15, which is accepted.
            long total_child_size = child_order_list.Sum(o => o.State.Quantity);
            Assert.IsTrue(total_child_size <= size && total_child_size > 0,
                $"Incorrect sum of child order quantities." +
                $"\'total_child_size\' should be greater than 0 and less or " +
                $"equal to parent order size({size}).\'total_child_size\' = {total_child_size} ");

            if (show_quantity > 0)
            {
                Assert.IsTrue(
                    child_order_list.Count() ==
                    child_order_list.Count(o => o.State.Quantity <= show_quantity && o.State.Quantity >= 1),
                    "Child orders have incorrect sizes");
            }
            else
            {
                Assert.IsTrue(child_order_list.Count() == 1, "Single child order is expected");

            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            Log.Testing.info($"Disposing MifidLikeTestBase with disposing = {disposing}");
            // The disposed flag makes repeated calls do nothing, and the server is released only
            // on the explicit disposing path.
            if (!disposed)
            {
                if (disposing)
                {
                    _testOrderServiceServer?.Dispose();
                }

                base.Dispose(disposing);
                disposed = true;
            }
        }
        private readonly Dictionary<string, string> _param;
        private readonly string symbol;
        protected briribex.api.orderman.TestOrderService _testOrderService;
        private TestOrderServiceServer _testOrderServiceServer;
    }
}
