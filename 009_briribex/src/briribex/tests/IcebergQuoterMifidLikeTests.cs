/*
 * Runs IcebergQuoter system tests. Each sets a show quantity, a pause between orders and a child
 * quoting model, then sends a single-security order through the inherited test_basic_execution,
 * with a price derived from the last filled price.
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
  public class IcebergQuoterMifidLikeTests : MifidLikeTestBase {
    public IcebergQuoterMifidLikeTests(Dictionary<string, string> param) 
      : base("IcebergQuoter", param){}


    private void prepare_algo_definition(uint show_quantity, uint pause_between_orders_ms, string quoting_model) {

      algoDefinition["show_quantity"] = show_quantity;
      algoDefinition["pause_between_orders_ms"] = pause_between_orders_ms;
      // Top-level keys hold the show quantity and pause, while the quoting model goes under the
      // child object and replaces any earlier quoting block there.
      algoDefinition["child"]["quoting"] = JObject.FromObject(new {
        quoting_model = quoting_model
      });

    }

    
    [Test(Timeout = 240)]
    public async Task test_iceberg_quoter_buy() {
      uint show_quantity = 10;
      prepare_algo_definition( show_quantity, pause_between_orders_ms: 100, quoting_model: "JoinBetterOrCross"); //"IcebergQuoter_[buy_sell]"

      Side order_side = Side.Buy;
      double next_best_ask_price = await getLastFilledPrice(order_side);
      // Passes 100 and a show quantity of 10 to test_basic_execution, with a price three ticks
      // under the last filled buy price.
      await test_basic_execution(100, order_side, next_best_ask_price - 3 * tickSize, show_quantity);
    }

    [Test(Timeout = 240)]
    public async Task test_iceberg_quoter_sell() {
      uint show_quantity = 5;
      prepare_algo_definition( show_quantity, pause_between_orders_ms: 500, quoting_model: "SniperCrossOnly"); //"IcebergQuoter_[buy_sell]"
      Side order_side = Side.Sell;

      double next_best_ask_price = await getLastFilledPrice(order_side);
      // Passes 200 and a show quantity of 5, with a price two ticks above the last filled sell
      // price.
      await test_basic_execution(200, order_side, next_best_ask_price + 2 * tickSize, show_quantity);
    }




  }

}
