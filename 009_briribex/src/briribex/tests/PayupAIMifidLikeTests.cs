/*
 * Runs the PayupAI algo through the inherited testAIAlgo helper with a quantity of 25, once for
 * buy and once for sell. Each test runs the helper twice, with a ten-minute pause between runs,
 * and passes true as the third argument on the second run.
 */
using System.Collections.Generic;
using briribex.api;
using briribex.api.orderman;
using briribex.test;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
    public class PayupAIMifidLikeTests : SingleLegAIAlgoMifidLikeTestBase
    {
        public PayupAIMifidLikeTests(Dictionary<string, string> param) : base("PayupAI", false, param) {}

        [Test(Timeout = 1200u)]
        public async Task test_payup_ai_simple_buy()
        {
            uint qty = 25u;
            await testAIAlgo(qty, Side.Buy);
            // 600000 ms is ten minutes, which takes half of the 1200 timeout if that timeout is in
            // seconds.
            await Task.Delay(600000);
            await testAIAlgo(qty, Side.Buy, true);
        }

        [Test(Timeout = 1200u)]
        public async Task test_payup_ai_simple_sell()
        {
            uint qty = 25u;
            await testAIAlgo(qty, Side.Sell);
            await Task.Delay(600000);
            await testAIAlgo(qty, Side.Sell, true);
        }
    }
}
