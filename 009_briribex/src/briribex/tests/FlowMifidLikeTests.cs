/*
 * Runs system tests of the Flow algo under the MifidLike test configuration. Each test first
 * writes exit-leg stop settings into the shared algo definition. It then sends a two-leg order
 * whose legs trade the same security on opposite sides. The shared helper requires exactly one
 * working parent, polls until that parent is completed, and checks that the completed children add
 * up to both legs. prepare_algo_definition must run before test_flow_order, because the order
 * carries the algo definition as serialized at send time.
 */
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.test;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reactive;
using System.Threading.Tasks;

namespace briribex.tests {
  [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")] // "MifidLike.conf"
  public class FlowMifidLikeTests : MifidLikeTestBase {
    public FlowMifidLikeTests(Dictionary<string, string> param) 
      : base("Flow", param) { }

    /// <summary>
    /// Builds an entry leg and an exit leg of equal size on the same security. The exit side is the
    /// opposite of the entry side: a Buy entry gives a Sell exit, and any other side gives a Buy
    /// exit.
    /// </summary>
    private LegDefinition[] init_legs(uint leg_size, Side entry_leg_side) {
      
      Side exit_leg_side = entry_leg_side == Side.Buy ? Side.Sell : Side.Buy;
      return new LegDefinition[] {
        new LegDefinition() { LegSide = entry_leg_side, LegSecurityId = security.Value.Id, LegSize =  leg_size }, // order side & size
        new LegDefinition() { LegSide = exit_leg_side, LegSecurityId = security.Value.Id, LegSize = leg_size }
      };
    }

    /// <summary>
    /// Only the exit leg (index 1) of the algo definition is changed. static_payup_ticks defaults
    /// to zero.
    /// </summary>
    private void prepare_algo_definition(uint exit_leg_stop_ticks, string on_exit_leg_trigger, uint static_payup_ticks = 0) {
      algoDefinition["legs"][1]["stop_ticks"] = exit_leg_stop_ticks;
      algoDefinition["legs"][1]["on_stop_trigger"] = on_exit_leg_trigger;
      algoDefinition["legs"][1]["stop_payup_ticks"] = static_payup_ticks;
    }

    [Test(Timeout = 240)]
    public async Task test_flow_buy_exit_order_payup_on_trigger() {
      uint leg_size = 15;
      Side entry_leg_side = Side.Buy;
      uint exit_leg_stop_ticks = 2;
      string exit_payup_algo = "PayupAlgo";
      uint static_payup_ticks = 0;

      // Uses a 2-tick stop with the PayupAlgo trigger and no static payup. A 15-lot buy entry plus
      // a 15-lot sell exit gives an expected child total of 30.
      prepare_algo_definition(exit_leg_stop_ticks, exit_payup_algo, static_payup_ticks );
      await test_flow_order(leg_size, entry_leg_side);
           
    }

    [Test(Timeout = 240)]
    public async Task test_flow_sell_exit_order_static_payup_on_trigger() {

      uint leg_size = 10;
      Side entry_leg_side = Side.Sell;
      uint exit_leg_stop_ticks = 3;
      string exit_payup_algo = "StaticPayup";
      uint static_payup_ticks = 15;

      // Here the StaticPayup trigger gets 15 payup ticks with a 3-tick stop. Legs of 10 and 10
      // give an expected child total of 20.
      prepare_algo_definition(exit_leg_stop_ticks, exit_payup_algo, static_payup_ticks);
      await test_flow_order(leg_size, entry_leg_side);

    }
    
    private async Task test_flow_order(uint leg_size, Side entry_leg_side) {
      var legs = init_legs(leg_size, entry_leg_side);// order side & size;
      var lg = legs[0];

      var order = OrderDefinitionUtilities.create_base_order(lg.LegSecurityId, lg.LegSide, _test_account, _test_user);
      order.Algo = algoDefinition.ToString();
      order.Legs.AddRange(legs);
      double limit_offset = 0;

      // The quantity sent is the entry leg's size widened to long, not the sum of both legs.
      Result<Response> order_response = await OrderUtilities.send_order(_order_service, order, limit_offset, (long) lg.LegSize);
      Assert.IsTrue(order_response.success, "Failed to send order request");

      List<OrderRecordImmutable> working_order_list = await OrderUtilities.getParentOrderRecord(_order_service, order_response.value.OrderKey, OrderStatus.Working);

      List<OrderRecordImmutable> order_result_list = new List<OrderRecordImmutable>();
      Assert.IsTrue(working_order_list.Count() == 1, "Order should be working");
      OrderRecordImmutable working_order = working_order_list.First();
      testOrders.Add(working_order);

      var timeout = new TimeSpan(hours: 0, minutes: 15, seconds: 0);
      var start_time = DateTime.Now;
      // Repeats the Completed-status query, passing a one-minute span each time, until a record
      // appears or 15 minutes have passed since start_time.
      while (!order_result_list.Any() && DateTime.Now < start_time + timeout) {
        order_result_list = await OrderUtilities.getParentOrderRecord(_order_service, order_response.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
      }

      /* First check order is complete */
      Assert.IsTrue(order_result_list.Count() == 1, "Order should be completed by now");

      /* Then check child order  */
      var child_orders = await OrderUtilities.getChildOrderRecords(_order_service, order_response.value.OrderKey, OrderStatus.Completed);
      Assert.IsTrue(child_orders.Any(), "Failed to get child orders.");

      /* Check child orders have correct size */
      long total_size = child_orders.Where(o => o.HasState).Sum(o => o.State.Quantity);

      // Both legs must be fully covered by children. Each child with state counts its Quantity,
      // and the sum must equal entry plus exit leg size.
      var expected_quantity = (legs[0].LegSize + legs[1].LegSize);

      Assert.IsTrue(total_size == expected_quantity, 
        $"Incorrect total child order quantity {total_size}; expected {expected_quantity}");

      /* Check each child order has size >=1 */
      Assert.IsTrue(child_orders.Count() == child_orders.Count(o => o.State.Quantity >= 1),
      "Child orders have incorrect sizes.");

    }


  }

}
