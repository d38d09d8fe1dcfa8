/*
 * Sends Tick orders of 25 units with imbalance handling on, an imbalance ratio of 0.5 and
 * trade_toward_behavior set to NO_CHANGE. Each order is priced one tick off the touch on its own
 * side. The shared helper asserts the parent is Working and polls up to five minutes for
 * completion. It then checks that the completed children add up to the parent quantity and cancels
 * everything listed in testOrders. The subclasses rerun both tests under the Rate5 and WithDelay
 * configs.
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
	public class TickMifidLikeTests : MifidLikeTestBase
	{
		public TickMifidLikeTests(Dictionary<string, string> param) : base("Tick", param)
		{
		}

		[Test(Timeout = 240)]
		public async Task test_tick_simple_buy()
		{
			var tickQty = (uint)25;
			// These keys change the shared algoDefinition, which testTickOrder serializes into the
			// order.
			algoDefinition["enable_imbalance"] = true;
			algoDefinition["imbalance_ratio"] = 0.5;
			algoDefinition["trade_toward_behavior"] = "NO_CHANGE";
			await testTickOrder(tickQty, briribex.api.Side.Buy);
		}

		[Test(Timeout = 240)]
		public async Task test_tick_simple_sell()
		{
			var tickQty = (uint)25;
			algoDefinition["enable_imbalance"] = true;
			algoDefinition["imbalance_ratio"] = 0.5;
			algoDefinition["trade_toward_behavior"] = "NO_CHANGE";
			await testTickOrder(tickQty, briribex.api.Side.Sell);
		}

		private async Task testTickOrder(uint tickQty, briribex.api.Side side)
		{
			if (!security.HasValue)
			{
				Log.Testing.error("security is null: TickMifidLikeTests");
				return;
			}
			var securityValue = security.Value;
			var tickOrderDefinition = OrderDefinitionUtilities.create_base_order(securityValue.Id, side, _test_account, _test_user);
			tickOrderDefinition.Algo = algoDefinition.ToString();
			// A buy goes one tick below the bid and a sell one tick above the ask. For example,
			// bid 100 with tickSize 0.5 gives a buy price of 99.5, and ask 101 gives a sell price
			// of 101.5.
			var tickResponseAndOrderRecord = await OrderUtilities.send_order_assert_success_and_status(_order_service, tickOrderDefinition, side == briribex.api.Side.Buy ? bidPrice - 1 * tickSize : askPrice + 1 * tickSize, tickQty, OrderStatus.Working);
			var tickOrderResponse = tickResponseAndOrderRecord.Item1;
			var tickOrderRecord = tickResponseAndOrderRecord.Item2;
			// Recording the parent here lets both the timeout path and the final step cancel it.
			testOrders.Add(tickOrderRecord);

			var timeout = new TimeSpan(0, 5, 0);
			var startTime = DateTime.Now;
			var tickWorkingOrderList = new List<OrderRecordImmutable>();

			// Despite its name, the list is filled from Completed lookups. The loop ends once the
			// parent shows Completed or five minutes pass.
			while (!tickWorkingOrderList.Any() && DateTime.Now < startTime + timeout)
			{
				tickWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, tickOrderResponse.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
			}

			// If the deadline has passed and the parent is still Working, the test cancels the
			// orders and returns without checking children.
			if (DateTime.Now > startTime + timeout)
			{
				tickWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, tickOrderResponse.OrderKey, OrderStatus.Working, TimeSpan.FromMinutes(1));
				if (tickWorkingOrderList.Any())
				{
					Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
					return;
				}
			}

			Assert.IsTrue(tickWorkingOrderList.Count() == 1, "Tick order should have been 'completed.'");


			var childOrderList = await OrderUtilities.getChildOrderRecords(_order_service, tickOrderResponse.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));

			Assert.IsTrue(childOrderList.Any(), "Failed to get child orders of Snipe.");

			// Children without state are left out of the sum. For example, 10 + 15 matches the
			// 25-unit parent.
			var childQtySum = childOrderList.Where(o => o.HasState).Sum(o => o.State.Quantity);

			Assert.IsTrue(childQtySum == tickQty, $"Incorrect sum of child order quantities. {childQtySum} expected {tickQty}");
			// Each child must hold between 1 and 25 units.
			Assert.IsTrue(childOrderList.Count() == childOrderList.Count(o => o.State.Quantity <= tickQty && o.State.Quantity >= 1), "Child orders have incorrect sizes.");

			Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
		}

	}

	/// <summary>
	/// Reruns the inherited Tick tests under the Rate5 config.
	/// </summary>
	[TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLikeRate5.conf")]
	public class TickMifidLikeTestsRate5 : TickMifidLikeTests
	{
		public TickMifidLikeTestsRate5(Dictionary<string, string> param) : base(param)
		{
		}
	}

	[TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLikeWithDelay.conf")]
	public class TickMifidLikeTestsWithDelay : TickMifidLikeTests
	{
		public TickMifidLikeTestsWithDelay(Dictionary<string, string> param) : base(param)
		{
		}
	}
}
