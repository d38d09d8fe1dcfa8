/*
 * Drives a spreader algorithm through the order service and waits for its responses. start_algo,
 * amend_algo and stop_algo each send one request to the OrderService and await it. The two wait
 * helpers each resolve with the first matching message from an AlgoOrdersObserver's order_updates
 * stream.
 */
using System;
using System.Threading.Tasks;
using NUnit.Framework;
using briribex.api;
using briribex.api.admin;
using briribex.api.core;
using briribex.api.orderman;
using briribex.test;
using briribex.test.service;
using briribex.historical;
using System.Reactive.Linq;
using briribex.tests;

namespace briribex.tests {
    [TestGroup(TestType=TestType.System, ConfigPath="data_files/test_conf/SpreaderTests.conf")]
    public partial class SpreaderTests : SystemTestBase {
        /// <summary>
        /// Starts the algorithm with the "-sim full" command line and a fixed spec. Bid levels have
        /// size 10 and ask levels size 20, with three price levels per side stepped by 0.5. Prices
        /// are collared between 2000 and 2250, and GenerateStandingOrders is set only on the bid
        /// side.
        /// </summary>
        static async Task start_algo(OrderService orders, uint algo_id){
            await orders.start_algo(new AlgoCommandRequest {
                AlgorithmId = algo_id,
                CommandLine = "-sim full",
                Algorithm = new SpreaderSpec {
                    Bid = new SpreadSpec() {
                        Id = 1, Spread = 1.2, Size = 10, StopLoss = 3, PriceLevels = 3, PriceStep = 0.5, GenerateStandingOrders = true },
                    Ask = new SpreadSpec() {
                        Id = 2, Spread = 1.1, Size = 20, StopLoss = 12, PriceLevels = 3, PriceStep = 0.5 },
                    Warmup = 4000,
                    PriceCollarTop = 2250,
                    PriceCollarBottom = 2000,
                    MaximumSafeMargin = 1000,
                    LimitExecutionBehaviour = 1,
                    AbandonOnNewMarketTrade = false,
                }
            });
        }

        static async Task stop_algo(OrderService orders, uint algo_id){
            var result = await orders.stop_algo(new AlgoIdRequest {
                AlgorithmId = algo_id
            });
        }

        /// <summary>
        /// Sends the caller's whole spec for the same algorithm id, with an empty command line.
        /// </summary>
        static async Task amend_algo(OrderService orders, uint algo_id, SpreaderSpec spec) {
            await orders.amend_algo(new AlgoCommandRequest {
                AlgorithmId = algo_id,
                CommandLine = "",
                Algorithm = spec
            });
        }

        /// <summary>
        /// Skips every update until a Response whose raw_message is AlgorithmStarted arrives, and
        /// returns that one.
        /// </summary>
        static async Task<Response> wait_for_algo(AlgoOrdersObserver orders)
            => await orders.order_updates.OfType<Response>().FirstAsync(r => r.raw_message is OrderAction.AlgorithmStarted);

        /// <summary>
        /// Returns the first SpreaderResponse, whatever it contains.
        /// </summary>
        static async Task<SpreaderResponse> wait_for_algo_update(AlgoOrdersObserver orders)
            => await orders.order_updates.OfType<SpreaderResponse>().FirstAsync();
    }
}
