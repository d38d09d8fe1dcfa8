/*
 * Runs two JoinOrBetter hedged-quoter system tests, one buying and one selling the quoter leg,
 * through the base class's shared order helper. Each test sets its quoting parameters, reads the
 * last filled price for the quoter side, and passes a price derived from it. Neither test turns on
 * the machine-learning timing check.
 */
using briribex.test;
using briribex.api;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;
using briribex.api.orderman;
using System.Collections.Generic;

namespace briribex.tests {
  [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
  public class HedgedQuoterMifidLikeTests : HedgedQuoterMifidLikeTestsBase {
    public HedgedQuoterMifidLikeTests(Dictionary<string, string> param)
      : base("HedgedQuoter", param) { }

    [Test(Timeout = 240)]
    public async Task test_hedged_quoter_buy() {

      var active_range = 15u;
      var max_back_ticks = 10u;
      var compete_delay_ms = 300u;
      
      
      prepare_algo_definition("JoinOrBetter", active_range, max_back_ticks, compete_delay_ms);

      var quoter_leg_side = Side.Buy;
      var quoter_leg_size = 10u;

      var aggres_leg_size = 10u;
      var aggres_leg_side = Side.Sell; // After execution, 10 will in category "Filled", so, next price is added 9 ticks.
      var quoter_next_inside_price = await getLastFilledPrice(quoter_leg_side);

      // The quoter and hedging legs of 10 each give an expected completed child total of 20.
      await test_hedged_quoter_order(quoter_leg_size, quoter_leg_side, aggres_leg_size, aggres_leg_side, quoter_next_inside_price - 2 * tickSize, false); // first order check
      
    }

    [Test(Timeout = 240)]
    public async Task test_hedged_quoter_sell() {
      Side quoter_leg_side = Side.Sell;
      
      var active_range = 10u;
      var max_back_ticks = 7u;
      var compete_delay_ms = 1500u;

      prepare_algo_definition("JoinOrBetter", active_range, max_back_ticks, compete_delay_ms);

     
      var quoter_leg_size = 75u; 
      
      var aggres_leg_size = 150u;
      var aggres_leg_side = Side.Buy; // 5:10, After execution, 5 will be not enough, therefor, next price is added.
      var quoter_next_inside_price = await getLastFilledPrice(quoter_leg_side);

      // The quoter sells 75 against a 150-lot hedging buy, so the completed children must total
      // 225.
      await test_hedged_quoter_order(quoter_leg_size, quoter_leg_side, aggres_leg_size, aggres_leg_side, quoter_next_inside_price + 2 * tickSize * tickSize, false); // first order check
      
    }

  }

}
