using briribex.api;
using briribex.api.orderman;
using briribex.test;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace briribex.tests {
  /// <summary>
  /// Uses the Vola config, which differs from the quoter tests.
  /// </summary>
  [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLikeVola.conf")]
  public class HedgedVolaAIMifidLikeTests : HedgedVolaMifidLikeTestsBase {
    public HedgedVolaAIMifidLikeTests(Dictionary<string, string> param)
      : base("HedgedVolaAI", param) { }

    [Test(Timeout = 240 + 600)]
    public async Task test_hedged_vola_ai_put_option_sell_leg() {
      uint option_leg_size = 40;
      uint underlying_leg_size = 2;
      var show_quantity = 10u;
      
      var quoting_model = "SniperCrossOnly";
      var sigma = 10;
      var risk_free_interest_rate = 1;

      prepare_algo_definition(sigma, risk_free_interest_rate, show_quantity, quoting_model);
      // The option and the underlying are both looked up by description on every order.
      await test_hedged_vola_order(option_leg_size, Side.Sell, option_security_desc:"SIM:ESH6 P5100", underlying_leg_size, Side.Sell, underlying_security_desc:"SIM:ESH6", false);
      // wait for 10 mins, send second order
      await Task.Delay(600000); // refresh the ai job in AI model every 10 mins

      await test_hedged_vola_order(option_leg_size, Side.Sell, option_security_desc: "SIM:ESH6 P5100", underlying_leg_size, Side.Sell, underlying_security_desc: "SIM:ESH6", true);

    }

    /// <summary>
    /// This test's timeout allows 600 seconds beyond the ten-minute wait, while the other one allows 240.
    /// </summary>
    [Test(Timeout = 600 + 600)]
    public async Task test_hedged_vola_ai_call_option_buy_leg() {
      uint option_leg_size = 30;
      uint underlying_leg_size = 2;
      var show_quantity = 5u;
      
      var quoting_model = "JoinOrBetter";
      var sigma = 70;
      var risk_free_interest_rate = 3;

      prepare_algo_definition(sigma, risk_free_interest_rate, show_quantity, quoting_model);
      await test_hedged_vola_order(option_leg_size, Side.Buy, option_security_desc:"SIM:ESH6 C4650", underlying_leg_size, Side.Sell, underlying_security_desc: "SIM:ESH6", false);
      // wait for 10 mins, send second order
      await Task.Delay(600000); // refresh the ai job in AI model every 10 mins

      await test_hedged_vola_order(option_leg_size, Side.Buy, option_security_desc: "SIM:ESH6 C4650", underlying_leg_size, Side.Sell, underlying_security_desc: "SIM:ESH6", true);
    }




  }

}
