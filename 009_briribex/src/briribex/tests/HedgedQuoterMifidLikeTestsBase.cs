/*
 * Provides the shared order flow for hedged-quoter system tests. Derived tests write a quoting
 * block into the first child of the algo definition, then call test_hedged_quoter_order with sizes
 * and sides for a quoter leg and a hedging leg. The helper builds both legs on the same security,
 * sends the order sized by the quoter leg, and requires exactly one working parent. It then polls
 * up to 30 minutes for completion and checks completed child quantities against the sum of the
 * legs. When asked, it also requires a machine-learning timing key in some child's custom state.
 */
using briribex.test;
using briribex.api;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;
using System.Linq;
using briribex.api.orderman;
using briribex.api.core;
using System.Collections.Generic;

namespace briribex.tests {
  [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
  public class HedgedQuoterMifidLikeTestsBase : MifidLikeTestBase {
    public HedgedQuoterMifidLikeTestsBase(string algo_name, Dictionary<string, string> param) 
      : base(algo_name, param){ }

    /// <summary>
    /// The second leg defaults to a one-lot sell, so a call that gives only a 10-lot buy first leg
    /// builds a 10-lot buy with a 1-lot sell.
    /// </summary>
    protected LegDefinition[] init_legs(uint firstLegSize, Side firstLegSide, uint secondLegSize=1, Side secondLegSide=Side.Sell) {
     
      return new LegDefinition[] {
        new LegDefinition() { LegSide = firstLegSide, LegSecurityId = security.Value.Id, LegSize =  firstLegSize }, // order side & size
        new LegDefinition() { LegSide = secondLegSide, LegSecurityId = security.Value.Id, LegSize = secondLegSize } // order side & size
      };

    }

    protected void prepare_algo_definition(string quoting_model, uint active_range, uint max_back_ticks, uint compete_delay_ms) {
      // Replaces the whole quoting object of children[0] on each call, so settings from an earlier
      // call on the same definition do not carry over.
      algoDefinition["children"][0]["quoting"] = JObject.FromObject(new {
        quoting_model = quoting_model,
        active_range = active_range,
        max_back_ticks = max_back_ticks,
        compete_delay_ms = compete_delay_ms
      });

    }

    protected async Task test_hedged_quoter_order(uint quoter_leg_size, Side quoter_leg_side, uint hedging_leg_size, Side hedging_leg_side, double price, bool check_ml_time) {
      var legs = init_legs(quoter_leg_size, quoter_leg_side, hedging_leg_size, hedging_leg_side);// order side & size;
      var quoter_leg = legs[0];

      var order = OrderDefinitionUtilities.create_base_order(quoter_leg.LegSecurityId, quoter_leg.LegSide, _test_account, _test_user);
      order.Algo = algoDefinition.ToString();
      order.Legs.AddRange(legs);
      double limit_offset = 0;


      Result<Response> order_response = await OrderUtilities.send_order(_order_service, order, limit_offset, (long) quoter_leg.LegSize);
      Assert.IsTrue(order_response.success, "Failed to send order request");

      List<OrderRecordImmutable> working_order_list = await OrderUtilities.getParentOrderRecord(_order_service, order_response.value.OrderKey, OrderStatus.Working);
      List<OrderRecordImmutable> order_result_list = new List<OrderRecordImmutable>();

      Assert.IsTrue(working_order_list.Count() == 1, "Order should be working");

      OrderRecordImmutable working_order = working_order_list.First();
      testOrders.Add(working_order);

      var timeout = new TimeSpan(hours: 0, minutes: 30, seconds: 0);
      var start_time = DateTime.Now;
      // Repeats the Completed-status query, each time with a one-minute span, until a record
      // arrives or 30 minutes pass. An empty list after that fails the next assertion.
      while (!order_result_list.Any() && DateTime.Now < start_time + timeout) {
        order_result_list = await OrderUtilities.getParentOrderRecord(_order_service, order_response.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
      }

      Assert.IsTrue(order_result_list.Count() == 1, "Order should be completed by now");

      var child_orders_state = await OrderUtilities.getChildOrderRecords(_order_service, order_response.value.OrderKey, OrderStatus.Completed);
      Assert.IsTrue(child_orders_state.Any(), "Failed to get child orders state.");

      /* Check child orders have correct size */
      long total_size = child_orders_state.Where(o => o.HasState).Sum(o => o.State.Quantity);
      // For legs of 75 and 150, the completed children with state must sum to 225.
      var expected_quantity = (legs[0].LegSize + legs[1].LegSize);

      Assert.IsTrue(total_size == expected_quantity, string.Format("Incorrect total child order quantity {0}; expected {1}", total_size, expected_quantity));

      /* Check each child order has size >=1 */
      Assert.IsTrue(child_orders_state.Count() == child_orders_state.Count(o => o.State.Quantity >= 1),
      "Child orders have incorrect sizes.");

      // Passes if at least one child with custom state carries the ml_total_time key. The key's
      // value is not checked.
      if (check_ml_time) {
        var state_records = child_orders_state.Where(o => o.HasState && o.State.HasCustomState
          && o.State.CustomState.CustomState.ContainsKey("ml_total_time")
        ).ToList();

        Assert.IsTrue(state_records.Any(),
          "Failed to get child orders ml_total_time in custom state.");
      }

    }


  }

}
