/*
 * Runs TWAPAI buy and sell orders of 25 units each through the base class's testAIAlgo. Each test
 * sets duration parameters with 3, runs the algo, waits ten minutes, then sets the parameters
 * again and runs a second time with the extra true flag.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using Newtonsoft.Json.Linq;
using briribex.test;
using System.Collections.Concurrent;
using System.Dynamic;
using spark_test.System;

namespace briribex.tests
{
	[TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
	public class TWAPAIMifidLikeTests : SingleLegAIAlgoMifidLikeTestBase
	{
		public TWAPAIMifidLikeTests(Dictionary<string, string> param) : base("TWAPAI", true, param)
		{
		}

		[Test(Timeout = 1200)]
		public async Task test_twap_ai_simple_buy()
		{
			var qty = (uint)25;
			setDurationBasedOrderParameters(3);
			await testAIAlgo(qty, briribex.api.Side.Buy);

			// 600000 ms is ten minutes, which separates the first run from the second run flagged
			// true.
			await Task.Delay(600000);

			// The duration parameters are set again before the second run rather than reused from
			// the first call.
			setDurationBasedOrderParameters(3);
			await testAIAlgo(qty, briribex.api.Side.Buy, true);
		}

		[Test(Timeout = 1200)]
		public async Task test_twap_ai_simple_sell()
		{
			var qty = (uint)25;
			setDurationBasedOrderParameters(3);
			await testAIAlgo(qty, briribex.api.Side.Sell);

			await Task.Delay(600000);

			setDurationBasedOrderParameters(3);
			await testAIAlgo(qty, briribex.api.Side.Sell, true);
		}
	}
}
