/*
 * System test for a spreader order on a two-leg synthetic built from one symbol's swap on two
 * markets. The constructor locates the synthetic service and runs setup, which stores the
 * synthetic shared by the tests. The test buys at the synthetic's best ask, polls until the parent
 * order reports Completed, then waits for completed children and checks there are two and that the
 * parent price matches within a tick.
 */
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.api.synthetic;
using briribex.co2;
using briribex.tests.utils;
using Google.Protobuf;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.test;
// ReSharper disable All
namespace briribex.tests
{
    /// <summary>
    /// The config file selects the test environment; the subclass below reruns these same tests
    /// under a different config.
    /// </summary>
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
    public class SpreaderMifidLikeTests : SystemTestBase
    {
        SyntheticSecurityService _synthetic_service;
        (Security, JObject) synthetic;

        async Task<(Security, JObject)> createSynthetic(SecurityImmutable? s1, SecurityImmutable? s2)
        {
            // The second leg uses s2 with negated values and the true flag, while the first uses
            // s1 with positive values; both use merged market data.
            var legs = new List<(ContractLeg, JObject)>{
                    SpreaderUtilities.create_leg(s1, 1, 1, false, 1, MarketDataType.MarketDataMerged),
                    SpreaderUtilities.create_leg(s2, -1, -1, true, 1, MarketDataType.MarketDataMerged)
                };
            return await SpreaderUtilities.create_synthetic(_synthetic_service, legs);
        }

        public SpreaderMifidLikeTests() {
            _synthetic_service = _context.locate<SyntheticSecurityService>();
            // A constructor cannot await, so setup is blocked on for up to one minute; Wait
            // returns after the timeout even if setup is still running.
            setupTests().Wait(TimeSpan.FromMinutes(1));
        }

        private async Task setupTests() {
            // Both legs use the second item of test_symbols as a swap, one on Digitalx and one on
            // MatchingEngine.
            var s1 = await MarketDataUtilities.get_security_with_market(_md_service, test_symbols.Item2, SecurityType.Swap, Market.Digitalx);
            var s2 = await MarketDataUtilities.get_security_with_market(_md_service, test_symbols.Item2, SecurityType.Swap, Market.MatchingEngine);
            synthetic = await createSynthetic(s1, s2);
        }

        [Test(Timeout=30000)]
        public async Task spreaderSimpleBuyTest()
        {
            // ask sweepable by one leg of spreader
            (var best_bid, var best_ask) = await MarketDataUtilities.get_best_bid_best_ask_for_security_with_market(_md_service, synthetic.Item1.immutable());
            // Order sequence number, incremented after each send.
            long osn = 1;
            // Buying at the best ask lets the order sweep that side.
            var price = NativePriceHelpers.price(best_ask);
            var def = OrderDefinitionUtilities.create_spreader_order_def(
                synthetic.Item1, Side.Buy, synthetic.Item2, _test_account, _test_user);
            var spreaderOrderResponse = await OrderUtilities.send_order(_order_service, def, price, osn); ++osn;
            Assert.IsTrue(spreaderOrderResponse.success, "Failed to send spreader order");

            // Wait for spreader order to be 'completed'
            var endTime = TimeSpan.FromMinutes(1);
            var now = DateTime.Now;
            var filteredOrders = Enumerable.Empty<OrderRecordImmutable>();
            // Retries until the completed parent is seen or a minute has passed; each inner wait
            // may itself take up to a minute.
            while (!filteredOrders.Any() && DateTime.Now < now + endTime)
            {
                // A null result becomes empty so the loop condition keeps polling.
                filteredOrders = (await OrderUtilities.wait_for_filtered_orders(
                    _order_service,
                        rows => rows
                            .Count(o => o.Key == spreaderOrderResponse.value.OrderKey
                                && o.HasState
                                && o.State.Status == OrderStatus.Completed) == 1,
                        rows => rows
                            .Where(o => o.Key == spreaderOrderResponse.value.OrderKey
                                && o.State.Status == OrderStatus.Completed),
                            timeout: TimeSpan.FromMinutes(1)
                )).result ?? Enumerable.Empty<OrderRecordImmutable>();
            }

            // Children are matched by ParentKey; the wait ends once at least one is completed,
            // while the count of two is asserted below.
            var filteredChildren = await OrderUtilities.wait_for_filtered_orders(
                _order_service,
                rows => rows.Count(o => o.ParentKey == spreaderOrderResponse.value.OrderKey
                        && o.HasState
                        && o.State.Status == OrderStatus.Completed) >= 1,
                rows => rows.Where(o => o.ParentKey == spreaderOrderResponse.value.OrderKey
                        && o.State.Status == OrderStatus.Completed),
                timeout: TimeSpan.FromMinutes(1)
            );
            var children = filteredChildren.result ?? Enumerable.Empty<OrderRecordImmutable>();

            // ensure correct filled orders
            Assert.IsTrue(filteredOrders.Count() == 1, "spreader order should have been 'completed.'");
            Assert.IsTrue(children.Count() == 2, "There should be two spreader child orders.");
            var o = filteredOrders.First();
            // The allowed price difference is one tick from the synthetic's contract spec at this
            // price.
            Assert.IsTrue(o.HasState && TestUtils.test_price_equality(o.State.Price, price,
                TestUtils.ticksize(((SecurityImmutable?)synthetic.Item1).Value.ContractSpec, price)), "");
        }



    }

    /// <summary>
    /// Inherits every test unchanged and differs only in its config file.
    /// </summary>
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLikeRate5.conf")]
    public class SpreaderMifidLikeTestsRate5 : SpreaderMifidLikeTests
    {
    }
}
