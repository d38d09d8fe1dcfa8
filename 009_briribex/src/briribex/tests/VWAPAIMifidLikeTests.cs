/*
 * Runs system tests that place VWAPAI orders through the shared single-leg AI algo base, using the
 * MifidLike configuration. Each test sets duration-based order parameters, runs the AI algo once
 * with the flag false, waits, then sets the same parameters again and runs it with the flag true.
 * Buy and sell tests follow the same sequence with only the side changed.
 */
using System;
using System.Collections.Generic;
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
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
    public class VWAPAIMifidLikeTests : SingleLegAIAlgoMifidLikeTestBase
    {
        public VWAPAIMifidLikeTests(Dictionary<string, string> param)
            : base("VWAPAI", true, param)
        {}
        
        /// <summary>
        /// The timeout must be long enough to cover both algo runs plus the 600,000 ms pause
        /// between them.
        /// </summary>
        [Test(Timeout = 20 * 60)]
        public async System.Threading.Tasks.Task test_vwap_ai_simple_buy()
        {
            uint qty = 25;
            // Parameters are written before each testAIAlgo call, so the second run gets the same
            // values even if the first run changed the shared settings.
            setDurationBasedOrderParameters(/*duration*/ 3, /*volume_target*/ 1);
            await testAIAlgo(qty, Side.Buy, false);
            // Pauses 600 × 1000 = 600,000 ms between the two runs.
            await System.Threading.Tasks.Task.Delay(600 * 1000);
            setDurationBasedOrderParameters(/*duration*/ 3, /*volume_target*/ 1);
            await testAIAlgo(qty, Side.Buy, true);
        }
        
        [Test(Timeout = 20 * 60)]
        public async System.Threading.Tasks.Task test_vwap_ai_simple_sell()
        {
            uint qty = 25;
            setDurationBasedOrderParameters(/*duration*/ 3, /*volume_target*/ 1);
            await testAIAlgo(qty, Side.Sell, false);
            await System.Threading.Tasks.Task.Delay(600 * 1000);
            setDurationBasedOrderParameters(/*duration*/ 3, /*volume_target*/ 1);
            await testAIAlgo(qty, Side.Sell, true);
        }
    }
}
