using briribex.test;
using briribex.api;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;
using briribex.api.orderman;
using System.Collections.Generic;

namespace briribex.tests {
  [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
  public class HedgedQuoterAIMifidLikeTests : HedgedQuoterMifidLikeTestsBase {
    public HedgedQuoterAIMifidLikeTests(Dictionary<string, string> param)
      : base("HedgedQuoterAI", param) { }

    /// <summary>
    /// Runs two orders ten minutes apart; only the second checks for ML timing in the child state.
    /// </summary>
    [Test(Timeout = 240 + 600)]
    public async Task test_hedged_quoter_ai_buy() {
      //"HedgedQuoter_ai_[buy]"
      var active_range = 5u;
      var max_back_ticks = 5u;
      var compete_delay_ms = 100u;
      var quoter_leg_side = Side.Buy;
      var quoter_leg_size = 10u;
      var aggres_leg_size = 10u; // 10
      var aggres_leg_side = Side.Sell; // After execution, 10 will in category "Filled", so, next price is added 9 ticks.

      prepare_algo_definition("JoinOrBetter", active_range, max_back_ticks, compete_delay_ms);
      var quoter_next_inside_price = await getLastFilledPrice(quoter_leg_side);
      // The price sent is three ticks under the last filled buy price.
      await test_hedged_quoter_order(quoter_leg_size, quoter_leg_side, aggres_leg_size, aggres_leg_side, quoter_next_inside_price - 3 * tickSize, false); // first order check
      // wait for 10 mins, send second order
      await Task.Delay(600000); // refresh the ai job in AI model every 10 mins
      quoter_next_inside_price = await getLastFilledPrice(quoter_leg_side);
      await test_hedged_quoter_order(quoter_leg_size, quoter_leg_side, aggres_leg_size, aggres_leg_side, quoter_next_inside_price - 3 * tickSize, true);
    }

    [Test(Timeout = 240 + 600)]
    public async Task test_hedged_quoter_ai_sell() {
      //"HedgedQuoter_ai_[sell]"
      Side quoter_leg_side = Side.Sell;
      var active_range = 10u;
      var max_back_ticks = 7u;
      var compete_delay_ms = 1500u;
      var quoter_leg_size = 5u;
      var aggres_leg_size = 10u;// 10
      var aggres_leg_side = Side.Buy; // 5:10, After execution, 5 will be not enough, therefor, next price is added.

      prepare_algo_definition("JoinOrBetter", active_range, max_back_ticks, compete_delay_ms);
      var quoter_next_inside_price = await getLastFilledPrice(quoter_leg_side);
      // Here tickSize is multiplied by itself, so the offset is 2·tickSize² and not two ticks,
      // unlike the second order below.
      await test_hedged_quoter_order(quoter_leg_size, quoter_leg_side, aggres_leg_size, aggres_leg_side, quoter_next_inside_price + 2 * tickSize * tickSize, false); // first order check
      // wait for 10 mins, send second order
      await Task.Delay(600000); // refresh the ai job in AI model every 10 mins
      quoter_next_inside_price = await getLastFilledPrice(quoter_leg_side);
      // The second order is priced two ticks under the last fill, where the first was above it.
      await test_hedged_quoter_order(quoter_leg_size, quoter_leg_side, aggres_leg_size, aggres_leg_side, quoter_next_inside_price - 2 * tickSize, true);
    }

  }

}
