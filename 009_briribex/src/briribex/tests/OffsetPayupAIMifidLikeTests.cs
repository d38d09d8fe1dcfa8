/*
 * Runs the OffsetPayupAI algo through the single-leg AI test base. Each test sends a 25-unit order
 * on one side, pauses 600000 ms (ten minutes), then repeats the run with the third testAIAlgo
 * argument set to true.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using briribex.api.orderman;
using briribex.test;
using briribex.tests;

using Newtonsoft.Json.Linq;
using briribex.api;

namespace briribex.tests
{
    [TestGroup(ConfigPath = "data_files/test_conf/MifidLike.conf", TestType = TestType.System)]
    public class OffsetPayupAIMifidLikeTests : SingleLegAIAlgoMifidLikeTestBase
    {
        public OffsetPayupAIMifidLikeTests(Dictionary<string, string> param)
            : base("OffsetPayupAI", false, param)
        {
        }

        [Test(Timeout = 1200)]
        public async Task test_offset_payup_ai_simple_buy()
        {
            uint qty = 25;
            await testAIAlgo(qty, Side.Buy);
            await Task.Delay(600000);
            await testAIAlgo(qty, Side.Buy, true);
        }

        [Test(Timeout = 1200)]
        public async Task test_offset_payup_ai_simple_sell()
        {
            uint qty = 25;
            await testAIAlgo(qty, Side.Sell);
            await Task.Delay(600000);
            await testAIAlgo(qty, Side.Sell, true);
        }
    }
}
