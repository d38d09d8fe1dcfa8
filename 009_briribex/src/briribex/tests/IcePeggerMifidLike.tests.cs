/*
 * System tests that send an IcePegger algo parent order with a set show quantity and child tick
 * offset, then check how it was split into completed child orders. Each test edits the
 * algoDefinition JSON and then calls testIcePeggerOrder. That method sends the parent one tick off
 * the touch, polls for up to fifteen minutes for completion, checks the children's count, total
 * and per-child quantity, and finally cancels every order it recorded in testOrders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.test;
using Newtonsoft.Json.Linq;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
    public class IcePeggerMifidLikeTests : MifidLikeTestBase
    {
        public IcePeggerMifidLikeTests(Dictionary<string, string> param)
            : base("IcePegger", param)
        {
        }


	    [Test(Timeout = 240)]
	    public async Task test_icepegger_simple_buy() {
		    const uint qty = 25;
		    const int expectedChildQty = 5;
		    const int expectedChildCount = 5;
		    // A show quantity of 5 against a parent of 25 gives 25 / 5 = 5 children of 5 each,
		    // which is what expectedChildCount and expectedChildQty encode.
		    algoDefinition["show_quantity"] = expectedChildQty;
		    algoDefinition["child"]["tick_offset"] = 0;
		    
		    await testIcePeggerOrder(qty, Side.Buy, expectedChildQty, expectedChildCount);
	    }

	    [Test(Timeout = 240)]
	    public async Task test_icepegger_simple_sell() {
		    const uint qty = 25;
		    const int expectedChildQty = 5;
		    const int expectedChildCount = 5;
		    algoDefinition["show_quantity"] = 5;
		    algoDefinition["child"]["tick_offset"] = 0;
		    
		    await testIcePeggerOrder(qty, Side.Sell, expectedChildQty, expectedChildCount);
	    }
	    
	    [Test(Timeout = 240)]
	    public async Task test_icepegger_buy_negative_tick_offset() {
		    const uint qty = 25;
		    const int expectedChildQty = 5;
		    const int expectedChildCount = 5;
		    algoDefinition["show_quantity"] = 5;
		    // Same sizing as the simple tests; only the child tick_offset changes, to -1.
		    algoDefinition["child"]["tick_offset"] = -1;
		    
		    await testIcePeggerOrder(qty, Side.Buy, expectedChildQty, expectedChildCount);
	    }

	    [Test(Timeout = 240)]
	    public async Task test_icepegger_sell_negative_tick_offset() {
		    const uint qty = 25;
		    const int expectedChildQty = 5;
		    const int expectedChildCount = 5;
		    algoDefinition["show_quantity"] = 5;
		    algoDefinition["child"]["tick_offset"] = -1;
		    
		    await testIcePeggerOrder(qty, Side.Sell, expectedChildQty, expectedChildCount);
	    }
	    
	    /// <summary>
	    /// qtyOfChild is the exact quantity every completed child must have, and countOfChilds is
	    /// the exact number of completed children expected.
	    /// </summary>
	    private async Task testIcePeggerOrder(uint icePeggerQty, Side side, int qtyOfChild, int countOfChilds) {
		    // With no security the test only logs an error and sends nothing.
		    if (security != null) {
			    var icePeggerOrderRequest = OrderDefinitionUtilities.create_base_order(security.Value.Id, side, _test_account, _test_user);
			    icePeggerOrderRequest.Algo = algoDefinition.ToString();
			    
			    // A buy is priced one tick below the bid and a sell one tick above the ask, so the
			    // parent does not cross the spread on arrival. For example, a bid of 100.00 with a
			    // tick of 0.01 gives 99.99.
			    var icePeggerOrderResponse = await
				    OrderUtilities.send_order(_order_service, icePeggerOrderRequest, side == Side.Buy ? bidPrice - tickSize : askPrice + tickSize, icePeggerQty);
			    Assert.IsTrue(icePeggerOrderResponse.success, "Failed to send IcePegger order request");

			    var icePeggerWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, icePeggerOrderResponse.value.OrderKey,
				    OrderStatus.Working);
			    var icePeggerFinishedOrderList = new List<OrderRecordImmutable>();
			    // Completed records are fetched only when no working record exists, covering a
			    // parent that finished before the first lookup.
			    if (!icePeggerWorkingOrderList.Any()) {
				    icePeggerFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, icePeggerOrderResponse.value.OrderKey,
					    OrderStatus.Completed);
			    }
			    Assert.IsTrue(icePeggerWorkingOrderList.Count() == 1 || icePeggerFinishedOrderList.Count() == 1,
				    "IcePegger order should have been 'working' or 'completed'");

			    // Whichever list holds the single record supplies the parent, and it is kept so
			    // the cleanup cancel covers it.
			    var icePeggerOrder = icePeggerWorkingOrderList.Count() == 1 ? icePeggerWorkingOrderList.First() : icePeggerFinishedOrderList.First();
			    testOrders.Add(icePeggerOrder);

			    var timeout = new TimeSpan(0, 15, 0);
			    var startTime = DateTime.Now;
			    // Each query waits up to one minute. The loop ends as soon as a completed record
			    // appears or fifteen minutes have passed.
			    while (!icePeggerFinishedOrderList.Any() && DateTime.Now < startTime + timeout) {
				    icePeggerFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, icePeggerOrderResponse.value.OrderKey,
					    OrderStatus.Completed, new TimeSpan(0, 1, 0));
			    }

			    // After the window, an uncompleted parent is queried again as working; only if it
			    // is no longer working are orders cancelled and the test fails without checking
			    // children.
			    if (DateTime.Now > startTime + timeout && !icePeggerFinishedOrderList.Any()) {
				    //just to avoid double cancel execution
				    icePeggerWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, icePeggerOrderResponse.value.OrderKey,
					    OrderStatus.Working);
				    if (!icePeggerWorkingOrderList.Any()) {
					    Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders),
						    "Failed to cancel test orders.");
					    Assert.IsTrue(icePeggerFinishedOrderList.Any(), "IcePegger order should have been 'completed'.");
					    return;
				    }
			    }
			    // A parent still working after the window falls through to here and fails this
			    // check.
			    Assert.IsTrue(icePeggerFinishedOrderList.Count() == 1, "IcePegger order should have been 'completed'.");

			    var childOrders = await OrderUtilities.getChildOrderRecords(_order_service,
				    icePeggerOrderResponse.value.OrderKey, OrderStatus.Completed, new TimeSpan(0, 1, 0));
			    Assert.IsTrue(childOrders.Count() == countOfChilds, "Failed to get child orders of IcePegger.");
			    // Only children with state are summed, and the total must match the parent. For
			    // example, five children of 5 give 25.
			    var orderSum = childOrders.Where(o => o.HasState).Sum(o => o.State.Quantity);
			    Assert.IsTrue(orderSum == icePeggerQty, $"Incorrect sum of child order quantities. {orderSum} expected {icePeggerQty}");
			    // Every child must lie between 1 and the parent quantity, which is a looser bound
			    // than the exact per-child check below.
			    Assert.IsTrue(childOrders.Count() == childOrders.Count(o => o.State.Quantity <= icePeggerQty && o.State.Quantity >= 1), "Child orders have incorrect sizes");
			    foreach (var o in childOrders) {
				    Assert.IsTrue(o.State.Quantity == qtyOfChild, "Child order have incorrect qty");
			    }
			    
			    // Cleanup cancels every tracked order, including the parent.
			    Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
		    } else {
			    Log.Testing.error("security is null: IcePeggerMifidLikeTests");
		    }
	    }
    }
}
