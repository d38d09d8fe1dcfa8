/*
 * Provides the order flow shared by the hedged-vola system tests. prepare_algo_definition writes
 * option-pricing and quoting settings into the first leg of the algo definition.
 * test_hedged_vola_order then looks up the option and its underlying future by description and
 * stores them in the fields that init_legs reads. It sends a two-leg order sized by the option
 * leg, waits up to 30 minutes for the parent to complete, and checks child quantities. The lookups
 * must happen before init_legs, since it reads both security fields.
 */
using briribex.api;
using briribex.test;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using briribex.api.orderman;
using briribex.api.core;
using System.Collections.Generic;

namespace briribex.tests {
  public class HedgedVolaMifidLikeTestsBase : MifidLikeTestBase {
    public HedgedVolaMifidLikeTestsBase(string algo, Dictionary<string, string> param)
      : base(algo, param) { }
    
    /// <summary>
    /// Set by each test_hedged_vola_order call and read by init_legs. Both are null until the first
    /// lookup.
    /// </summary>
    private SecurityImmutable? option_security;
    private SecurityImmutable? underlying_security;

    /// <summary>
    /// Unlike the single-security legs in the quoter and flow tests, the option leg and the
    /// underlying leg here use different securities.
    /// </summary>
    protected LegDefinition[] init_legs(uint option_leg_size, Side option_leg_side, uint underlying_leg_size, Side underlying_leg_side) {

      return new LegDefinition[] {
        new LegDefinition() { LegSide = option_leg_side, LegSecurityId = option_security.Value.Id, LegSize =  option_leg_size }, // order side & size
        new LegDefinition() { LegSide = underlying_leg_side, LegSecurityId = underlying_security.Value.Id, LegSize = underlying_leg_size } // order side & size
      };
    }

    protected void prepare_algo_definition(double sigma, double risk_free_interest_rate, uint show_quantity, string quoting_model) {
      algoDefinition["legs"][0]["sigma"] = sigma;
      algoDefinition["legs"][0]["risk_free_interest_rate"] = risk_free_interest_rate;
      algoDefinition["legs"][0]["show_quantity"] = show_quantity;

      // The quoting object holds only the model name, and it replaces any earlier quoting block on
      // legs[0].
      algoDefinition["legs"][0]["quoting"] = JObject.FromObject(new {
        quoting_model = quoting_model
      });

    }

    protected async Task test_hedged_vola_order(uint option_leg_size, Side option_leg_side, string option_security_desc, uint underlying_leg_size, Side underlying_leg_side, string underlying_security_desc, bool check_ml_time) {

      // Both lookups use test_symbols.f, one with the Option type and one with the Future type. A
      // null result stops the test before any order is built.
      option_security = await MarketDataUtilities.get_security_by_desc(_md_service, option_security_desc, test_symbols.f, SecurityType.Option);
      Assert.IsTrue(option_security != null, "Failed to get option security record.");

      underlying_security = await MarketDataUtilities.get_security_by_desc(_md_service, underlying_security_desc, test_symbols.f, SecurityType.Future);
      Assert.IsTrue(underlying_security != null, "Failed to get underlying security record.");

      

      var legs = init_legs(option_leg_size, option_leg_side, underlying_leg_size, underlying_leg_side);// order side & size;

      var order = OrderDefinitionUtilities.create_base_order(option_security.Value.Id, option_leg_side, _test_account, _test_user);
      order.Algo = algoDefinition.ToString();
      order.Legs.AddRange(legs);
      double limit_offset = 0;


      // The order quantity is the option leg's size only. For the put sell test that is 40, while
      // the completion check expects 42.
      Result<Response> order_response = await OrderUtilities.send_order(_order_service, order, limit_offset, (long)option_leg_size);
      Assert.IsTrue(order_response.success, "Failed to send order request");

      List<OrderRecordImmutable> working_order_list = await OrderUtilities.getParentOrderRecord(_order_service, order_response.value.OrderKey, OrderStatus.Working);
      List<OrderRecordImmutable> order_result_list = new List<OrderRecordImmutable>();

      Assert.IsTrue(working_order_list.Count() == 1, "Order should be working");

      OrderRecordImmutable working_order = working_order_list.First();
      testOrders.Add(working_order);

      var timeout = new TimeSpan(hours: 0, minutes: 30, seconds: 0);
      var start_time = DateTime.Now;
      // Polls with one-minute Completed queries until a record arrives or 30 minutes have passed.
      while (!order_result_list.Any() && DateTime.Now < start_time + timeout) {
        order_result_list = await OrderUtilities.getParentOrderRecord(_order_service, order_response.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
      }

      Assert.IsTrue(order_result_list.Count() == 1, "Order should be completed by now");

      var child_orders_state = await OrderUtilities.getChildOrderRecords(_order_service, order_response.value.OrderKey, OrderStatus.Completed);
      Assert.IsTrue(child_orders_state.Any(), "Failed to get child orders state.");

      /* Check child orders have correct size */
      long total_size = child_orders_state.Where(o => o.HasState).Sum(o => o.State.Quantity);
      var expected_quantity = (legs[0].LegSize + legs[1].LegSize);

      Assert.IsTrue(total_size == expected_quantity, string.Format("Incorrect total child order quantity {0}; expected {1}", total_size, expected_quantity));

      /* Check each child order has size >=1 */
      Assert.IsTrue(child_orders_state.Count() == child_orders_state.Count(o => o.State.Quantity >= 1),
      "Child orders have incorrect sizes.");

      // When true, at least one completed child with custom state must contain the ml_total_time
      // key.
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
