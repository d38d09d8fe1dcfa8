/*
 * Runs the inherited testAIAlgo check for a 25-lot buy and a 25-lot sell under MifidLike.conf.
 * Each test calls it first with false and then with true as its third argument.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.orderman;
using briribex.api.core;
using briribex.test;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
    public class ArrivalAIMifidLikeTests : SingleLegAIAlgoMifidLikeTestBase
    {
        public ArrivalAIMifidLikeTests(Dictionary<string,string> param) : base("ArrivalAI", true, param)
        {
        }

        [Test(Timeout = 1200)]
        public async Task test_arrival_ai_simple_buy()
        {
            uint qty = 25;
            await testAIAlgo(qty,Side.Buy,false);
            // Waits 600000 ms, which is ten minutes, so the second run starts only after the first
            // one has been awaited and this pause has passed.
            await Task.Delay(600000);
            await testAIAlgo(qty,Side.Buy,true);
        }

        [Test(Timeout = 1200)]
        public async Task test_arrival_ai_simple_sell()
        {
            uint qty = 25;
            await testAIAlgo(qty,Side.Sell,false);
            await Task.Delay(600000);
            await testAIAlgo(qty,Side.Sell,true);
        }
    }
}
