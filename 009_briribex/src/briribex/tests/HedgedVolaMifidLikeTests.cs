/*
 * Runs four HedgedVola system tests under the MifidLikeVola configuration, covering put and call
 * options on both sides. Each test sets the option leg's sigma, risk-free rate, show quantity and
 * quoting model. It then sends an option leg with a two-lot hedge on the underlying future through
 * the base helper, with the machine-learning timing check off.
 */
using briribex.api;
using briribex.test;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace briribex.tests {
  [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLikeVola.conf")]
  public class HedgedVolaMifidLikeTests : HedgedVolaMifidLikeTestsBase {
    public HedgedVolaMifidLikeTests(Dictionary<string, string> param)
      : base("HedgedVola", param) { }

    [Test(Timeout = 240)]
    public async Task test_hedged_vola_put_option_buy_leg() {
      uint option_leg_size = 20;
      uint underlying_leg_size = 2;
      var show_quantity = 10u;
      
      var quoting_model = "JoinBetterOrCross";
      var sigma = 70;
      var risk_free_interest_rate = 20;
      prepare_algo_definition(sigma, risk_free_interest_rate, show_quantity, quoting_model);

      // A put buy with a buy hedge: 20 option lots plus 2 future lots must complete as 22 child
      // lots in total.
      await test_hedged_vola_order(option_leg_size, Side.Buy, "SIM:ESH6 P5100", underlying_leg_size, Side.Buy, "SIM:ESH6", false);

    }

    [Test(Timeout = 240)]
    public async Task test_hedged_vola_put_option_sell_leg() {
      uint option_leg_size = 40;
      uint underlying_leg_size = 2;
      var show_quantity = 10u;
      
      var quoting_model = "SniperCrossOnly";
      var sigma = 10;
      var risk_free_interest_rate = 1;

      prepare_algo_definition(sigma, risk_free_interest_rate, show_quantity, quoting_model);

      await test_hedged_vola_order(option_leg_size, Side.Sell, "SIM:ESH6 P5100", underlying_leg_size, Side.Sell, "SIM:ESH6", false);

    }

    [Test(Timeout = 240)]
    public async Task test_hedged_vola_call_option_buy_leg() {
      uint option_leg_size = 30;
      uint underlying_leg_size = 2;
      var show_quantity = 5u;
      
      var quoting_model = "JoinOrBetter";
      var sigma = 70;
      var risk_free_interest_rate = 3;
      prepare_algo_definition(sigma, risk_free_interest_rate, show_quantity, quoting_model);

      // This call buy is hedged by selling the future, while the put buy is hedged by buying it.
      // 30 + 2 gives an expected total of 32.
      await test_hedged_vola_order(option_leg_size, Side.Buy, "SIM:ESH6 C4650", underlying_leg_size, Side.Sell, "SIM:ESH6", false);

    }

    [Test(Timeout = 240)]
    public async Task test_hedged_vola_call_option_sell_leg() {
      uint option_leg_size = 40;
      uint underlying_leg_size = 2;
      var show_quantity = 20u;
      
      var quoting_model = "JoinOrBetter";
      var sigma = 12;
      var risk_free_interest_rate = 1;
      prepare_algo_definition(sigma, risk_free_interest_rate, show_quantity, quoting_model);

      // A call sell with a buy hedge: 40 + 2 gives an expected total of 42.
      await test_hedged_vola_order(option_leg_size, Side.Sell, "SIM:ESH6 C4650", underlying_leg_size, Side.Buy, "SIM:ESH6", false);

    }

  }

}
