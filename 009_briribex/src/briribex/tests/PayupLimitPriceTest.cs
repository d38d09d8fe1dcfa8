/*
 * Sets up a system test that checks an order carrying a Payup algo, whose child is a LimitPrice
 * step over a plain Limit, ends up working at its configured limit price. The base class resolves
 * one futures security and keeps a shared test_orders list. The test saves the algo definition
 * before any order that names it is sent. It then places a working bid and ask one tick apart,
 * sends the algo order, waits, and searches for a 25-lot working one tick below the bid. Every
 * order added to test_orders is cancelled at the end.
 */
using briribex.api;
using briribex.api.orderman;
using briribex.api.orderman.algo;
using briribex.api.core;
using briribex.test;
using briribex.tests.utils;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace briribex.tests
{
    /// <summary>
    /// Base for tests that need one futures security, looked up without market data, plus a list of
    /// orders to cancel at teardown.
    /// </summary>
    public class NormalSystemTestBase : SystemTestBase
    {
        public SecurityImmutable? securityImmutable;
        public List<OrderRecordImmutable> test_orders;
        private readonly Dictionary<string, string> _param;
        public readonly string symbol;

        public NormalSystemTestBase(Dictionary<string, string> param = null) : base() 
        { 
          _param = param;
          // A "symbol" entry in the parameters overrides the default, which is the second item of
          // test_symbols.
          if (param != null && param.ContainsKey("symbol")) {
              symbol = param["symbol"];
          } else {
              symbol = test_symbols.Item2;
          }
          Console.WriteLine("Using security " + symbol + " for tests.");

          var t = MarketDataUtilities.getSecurityWithNoMarket(_md_service, symbol, SecurityType.Future);
          // Wait gives the lookup up to 10 seconds, but reading Result still blocks until the task
          // finishes.
          t.Wait(10000);
          securityImmutable = t.Result;
          test_orders = new List<OrderRecordImmutable>();
        }
    }

    /// <summary>
    /// Runs as a system test with the NoSimMD configuration.
    /// </summary>
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/NoSimMD.conf")]
    public class PayupLimitPriceTest : NormalSystemTestBase
    {
        private AlgoDefinitionService _algo_definition_service;
        private AlgoDefinition payUpStopLimitDef;

        public PayupLimitPriceTest(Dictionary<string, string> param) : base(param)
        {
            _algo_definition_service = _context.locate<AlgoDefinitionService>();

            // Requires an existing SLSnipe definition before the test builds its own.
            Assert.IsTrue(OrderDefinitionUtilities.getAlgoDefinition(_algo_definition_service, "SLSnipe", false, 30) != null);

            // create test algo definition
            JObject payup_ = OrderDefinitionUtilities.create_algo("Payup");
            payup_["payup_model"] = "Simple";
            payup_["model_sensitivity"] = 0.5;
            payup_["opposite_size_ratio"] = 1.5;

            // The tree is Payup, then LimitPrice, then Limit, so the payup logic's price passes
            // through the limit step before reaching the plain limit order.
            JObject child_ = OrderDefinitionUtilities.create_algo("LimitPrice");
            child_["should_limit"] = true;
            // Zero here is only the saved default; the test overwrites limit_price on its own copy
            // of the JSON for each order.
            child_["limit_price"] = 0.0;
            child_["child"] = OrderDefinitionUtilities.create_algo("Limit");

            payup_["child"] = child_;
            payUpStopLimitDef = new AlgoDefinition
            {
                JsonDefinition = payup_.ToString(),
                Name = "PayupLimitPrice",
            };
        }

        /// <summary>
        /// The 30-second timeout must cover the 10-second sleep plus every wait for order states.
        /// </summary>
        [Test(Timeout = 30000)]
        public async Task payup_limit_price_test()
        {
            // save the modified algo definition
            var save_resp = (await this._algo_definition_service.save_algo_definition_async(
                new AlgoDefinitionUpdateRequest
                {
                    UserId = _test_user.Item2,
                    Key = 0, // insert new
                    Algo = payUpStopLimitDef
                }));

            // The definition must exist on the server before an order references it, so a failed
            // save stops the test here.
            Assert.IsTrue(save_resp.success, "Failed to send algo definition update request. " + save_resp.error_message);

            // confirm that it's saved and in the system
            OrderDefinitionUtilities.getAlgoDefinition(_algo_definition_service, "PayupLimitPrice", false, 15);


            // Now that test algo is in place, send orders.  First place bid and ask orders which are 
            // tradeable and active.
            double bidPrice = 20.0;  
            // Tick size is taken at the bid price, so with a 0.01 tick the ask becomes 20.01 and
            // the book is one tick wide.
            double tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
            double askPrice = bidPrice + tickSize;
            var bidOrderDef = OrderDefinitionUtilities.create_limit_order_def(
              securityImmutable.Value.Id,
              Side.Buy,
              _test_account,
              _test_user);

            var askOrderDef = OrderDefinitionUtilities.create_limit_order_def(
              securityImmutable.Value.Id,
              Side.Sell,
              _test_account,
              _test_user);

            var bidOrderResponse = await OrderUtilities.send_order(_order_service,
                bidOrderDef, bidPrice, 10);

            var askOrderResponse = await OrderUtilities.send_order(_order_service,
                askOrderDef, askPrice, 10);

            Assert.IsTrue(bidOrderResponse.success && askOrderResponse.success, "failed to send order request.");

            // Polls until exactly one row with the ask's key is Working at askPrice, within one
            // tick. A missing result becomes an empty sequence, so the count assert below fails
            // instead of throwing.
            var askSearch = (await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(o => o.Key == askOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, askPrice, tickSize)) == 1,
                rows => rows.Where(o => o.Key == askOrderResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(askSearch.Count() == 1, "Ask order should have been 'working'");
            var askOrder = askSearch.First(); // would just use [] but casting a ReadOnlyCollection to a list is a weird deal
            // Only orders added to test_orders are cancelled at the end.
            this.test_orders.Add(askOrder);

            var bidSearch = (await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(o => o.Key == bidOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working && TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize)) == 1,
                rows => rows.Where(o => o.Key == bidOrderResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Assert.IsTrue(bidSearch.Count() == 1, "Bid order should have been 'working'");
            var bidOrder = bidSearch.First();
            this.test_orders.Add(bidOrder);

            var customOrderDef = OrderDefinitionUtilities.create_base_order(
              securityImmutable.Value.Id,
              Side.Buy,
              _test_account,
              _test_user);

            // The stored JSON is parsed again, so the edit applies only to this order and not to
            // the saved definition.
            JObject algo_ = JObject.Parse(payUpStopLimitDef.JsonDefinition);
            // The top node's "child" is the LimitPrice node, so this sets its limit to one tick
            // below the bid, e.g. 19.99.
            var limit_child = algo_["child"];
            limit_child["limit_price"] = bidPrice - tickSize;
            customOrderDef.Algo = algo_.ToString();

            // The base price is five ticks below the bid (19.95 with a 0.01 tick) and the quantity
            // is 25, which lets the later search tell the child apart from the 10-lot bid and ask.
            var customOrderResponse = await OrderUtilities.send_order(_order_service, customOrderDef, bidPrice - 5 * tickSize, 25);
            Assert.IsTrue(customOrderResponse.success, "Failed to send payup-limit-price order request.");

            var customOrderSearch = (await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Where(o => o.Key == customOrderResponse.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working).Count() == 1,
                rows => rows.Where(o => o.Key == customOrderResponse.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(customOrderSearch.Count() == 1, "order should have been 'working' state");
            var customOrder = customOrderSearch.First();
            this.test_orders.Add(customOrder);

            // Gives the algo time to reprice before the next check.
            Thread.Sleep(10000);

            // This filter does not use an order key. It matches any Working 25-lot priced at bid
            // minus one tick and needs exactly one such row.
            var customOrderSearch2 = (await OrderUtilities.wait_for_filtered_orders(
              _order_service,
              rows => rows.Where(
                o => o.HasState &&
                o.State.Quantity == 25 &&
                o.State.Status == OrderStatus.Working &&
                TestUtils.test_price_equality(bidPrice - tickSize, o.State.Price, tickSize)
              ).Count() == 1,
              rows => rows.Where(
                o => o.HasState &&
                o.State.Quantity == 25 &&
                o.State.Status == OrderStatus.Working &&
                TestUtils.test_price_equality(bidPrice - tickSize, o.State.Price, tickSize)
              ))).result ?? Enumerable.Empty<OrderRecordImmutable>();

            Assert.IsTrue(customOrderSearch2.Count() == 1, string.Format("Child order should have been 'working' at {0}", bidPrice - tickSize));
            var childOrder = customOrderSearch2.First();

            // Cancel all orders
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Failed to cancel test orders.");
        }
    }
}
