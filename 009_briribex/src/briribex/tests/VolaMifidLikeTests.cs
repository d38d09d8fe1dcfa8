/*
 * Runs system tests for the Vola algo on simulated option securities. Each test writes sigma,
 * risk-free rate, show quantity and a quoting model into the shared algoDefinition, then calls
 * test_vola_order. That method resolves the security, sends the order, waits for fills, and checks
 * the child order quantities. It then pads the run to 20 seconds after the send and cancels,
 * waiting for the Cancelled state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.fix;


using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using briribex.test;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLikeVola.conf")]
    public class VolaMifidLikeTests : MifidLikeTestBase
    {
        /// <summary>
        /// Set by test_vola_order from resolveSecurity; Nullable lets the assert catch a failed
        /// lookup before .Value is read.
        /// </summary>
        Nullable<SecurityImmutable> option_security;

        public VolaMifidLikeTests(Dictionary<string, string> param) : base("Vola", param){}

        // Prepares the algo definition
        private void prepare_algo_definition(double sigma, double risk_free_interest_rate,
                                             uint show_quantity, string quoting_model)
        {
            // algoDefinition comes from the base class and is reused, so each test overwrites
            // these keys before sending.
            algoDefinition["sigma"] = sigma;
            algoDefinition["risk_free_interest_rate"] = risk_free_interest_rate;
            algoDefinition["show_quantity"] = show_quantity;
            // The quoting model goes in as a nested object whose "type" field holds the model
            // name, for example "JoinBetterOrCross".
            algoDefinition["quoting"] = JObject.FromObject(new {
                type = quoting_model
            });
        }

        [Test(Timeout = 240)]
        public async System.Threading.Tasks.Task test_vola_put_option_buy()
        {
            uint size = 100;
            uint show_quantity = 10;
            prepare_algo_definition(70, 20, show_quantity, "JoinBetterOrCross");
            await test_vola_order(size, Side.Buy, "SIM:ESH6 P5100", show_quantity);
        }

        [Test(Timeout = 240)]
        public async System.Threading.Tasks.Task test_vola_put_option_sell()
        {
            uint size = 100;
            uint show_quantity = 10;
            prepare_algo_definition(10, 1, show_quantity, "SniperCrossOnly");
            await test_vola_order(size, Side.Sell, "SIM:ESH6 P5100", show_quantity);

        }

        [Test(Timeout = 240)]
        public async System.Threading.Tasks.Task test_vola_call_option_buy()
        {
            uint size = 100;
            uint show_quantity = 15;
            prepare_algo_definition(70, 3, show_quantity, "JoinOrBetter");
            await test_vola_order(size, Side.Buy, "SIM:ESH6 C4650", show_quantity);

        }

        [Test(Timeout = 240)]
        public async System.Threading.Tasks.Task test_vola_call_option_sell()
        {
            uint size = 100;
            uint show_quantity = 23;
            prepare_algo_definition(12, 1, show_quantity, "JoinOrBetter");
            await test_vola_order(size, Side.Sell, "SIM:ESH6 C4650", show_quantity);

        }

        /// <summary>
        /// Shared flow for all four tests; prepare_algo_definition must have run first, since
        /// algoDefinition is sent as-is.
        /// </summary>
        private async System.Threading.Tasks.Task test_vola_order(uint size,
                                                     Side side, string security_desc,
                                                     uint show_quantity)
        {
            Result<Response> response;
            List<OrderRecordImmutable> childrenResponses;

            TimeSpan endTime;
            DateTime beginTime;

            bool result;

            /////////////////////////////
            // 1. CHECK SECURITY
            ////////////////////////////
            option_security = await this.resolveSecurity(security_desc);
            Assert.IsNotNull(option_security);

            ////////////////////////////
            // 1.2 PLACE / PAUSE / CHECK ORDER
            ////////////////////////////
            response = await SendVolaOrder(option_security.Value.Instrument, algoDefinition, size, 20, side);
            await Assert.VerifyIsOk(response);
            beginTime = DateTime.Now;
            // The child checks below run only after this wait on the main order's fill quantity
            // returns.
            await Assert.OrderStateFillQuantityChange(12000, mainOrder: true, size);

            ////////////////////////////
            // 1.3 CHECK PERCENTS
            ////////////////////////////

            childrenResponses = response.Value.LastOrderRecord.Value.ChildrenRecord;

            // Children are read from the last order record in the send response, and their
            // quantities are summed.
            var raw_size_used = childrenResponses.Select(o => o.State.Quantity).Sum();

            // For size 100 the sum must lie in [50, 100]; an odd size such as 25 gives floor(12.5)
            // = 12.
            var min_expected = Math.Floor(size / 2.0);
            Assert.IsTrue(raw_size_used >= min_expected);
            Assert.IsTrue(raw_size_used <= size);

            foreach (var oneChild in childrenResponses)
            {
                // Every child must show at least 1 and at most show_quantity, for example at most
                // 10 in the put buy test.
                Assert.IsTrue(oneChild.State.Quantity <= show_quantity);
                Assert.IsTrue(oneChild.State.Quantity >= 1);
            }

             ////////////////////////////
            // 2. CANCEL ORDER
            ////////////////////////////
            endTime = DateTime.Now - beginTime;
            // Pads the time since beginTime to 20,000 ms: if 7,500 ms passed it sleeps 12,500;
            // past 20 s Math.Max clamps the wait to 0.
            System.Threading.Thread.Sleep(Math.Max(0, (int)(20000 - endTime.TotalMilliseconds)));

            // The cancel targets the order from the send response, then waits until it reaches
            // Cancelled.
            response = await Cancel(response.Value);
            await Assert.VerifyIsOk(response);
            await Assert.WaitForOrderState(response.Value, OrderRecordState.StateCode.Cancelled);
        }
    }
}
