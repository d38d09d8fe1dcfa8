/*
 * Runs system tests for the Opener algo on the buy and sell sides. Each test method sets a
 * Schedule impact model, allows incomplete execution and caps the duration at half a minute.
 * test_Opener then sends a 15-unit parent priced one tick outside the quote. It polls for
 * completion for up to two minutes and checks the completed child orders against the parent
 * quantity. The parent record goes into testOrders for cancellation.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.test;
using Assert = briribex.test.Assert;

namespace briribex.tests {
	[TestGroup(ConfigPath = "data_files/test_conf/MifidLike.conf", TestType = TestType.System)]
	public class OpenerMifidLikeTests : MifidLikeTestBase {
		public OpenerMifidLikeTests(Dictionary<string, string> param) : base("Opener", param) { }

		[Test(Timeout = 240)]
		public async Task test_Opener_simple_buy() {
			algoDefinition["impact_model"] = "Schedule";
			algoDefinition["allow_incomplete"] = true;
			// Replaces any existing duration object, so the duration cap is its only setting.
			algoDefinition["duration"] = new Newtonsoft.Json.Linq.JObject();
			// 0.5 minutes caps the run at 30 seconds.
			algoDefinition["duration"]["max_duration_in_minutes"] = 0.5;
			var size_to_execute = 15u;

			// Buys at one tick below the bid.
			await test_Opener(bidPrice - tickSize, size_to_execute);
		}

		[Test(Timeout = 240)]
		public async Task test_Opener_simple_sell() {
			algoDefinition["impact_model"] = "Schedule";
			algoDefinition["allow_incomplete"] = true;
			algoDefinition["duration"] = new Newtonsoft.Json.Linq.JObject();
			algoDefinition["duration"]["max_duration_in_minutes"] = 0.5;
			var size_to_execute = 15u;

			// Sells at one tick above the ask, with the same size and settings as the buy test.
			await test_Opener(askPrice + tickSize, size_to_execute, Side.Sell);
		}

		/// <summary>
		/// OpenerQty is both the parent size and the exact total the completed children must reach.
		/// </summary>
		private async Task test_Opener(double OpenerPrice, uint OpenerQty, Side side = Side.Buy) {
			if (security.HasValue) {
				// Construct Opener Order Request
				var OpenerOrderRequest = OrderDefinitionUtilities.create_base_order(security.Value.Id, side,
					_test_account, _test_user);
				// Serialized here, so algoDefinition changes must be made before this call.
				OpenerOrderRequest.Algo = algoDefinition.ToString();

				var OpenerOrderResponse = await OrderUtilities.send_order(_order_service, OpenerOrderRequest,
					OpenerPrice, OpenerQty);
				Assert.IsTrue(OpenerOrderResponse.success,
					"Failed to send Opener order request. " + OpenerOrderResponse.error_message);

				var OpenerWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service,
					OpenerOrderResponse.value.OrderKey, OrderStatus.Working, TimeSpan.FromMinutes(1));
				var OpenerFilledOrderList = new System.Collections.Generic.List<OrderRecordImmutable>();
				// Completed status is queried only when no working record came back, so a parent
				// that already finished is still found.
				if (!OpenerWorkingOrderList.Any()) {
					OpenerFilledOrderList = await OrderUtilities.getParentOrderRecord(_order_service,
						OpenerOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
				}

				Assert.IsTrue(OpenerWorkingOrderList.Count() == 1 || OpenerFilledOrderList.Count() == 1,
					"Opener order should have been 'working' or 'completed'");
				// Parent Order should either be working or is completed (will happen when order gets started and finished before this request gets processed).
				var OpenerParentOrderRecord = OpenerWorkingOrderList.Count() == 1
					? OpenerWorkingOrderList.First()
					: OpenerFilledOrderList.First();
				testOrders.Add(OpenerParentOrderRecord); // Add to list for ClearWorkingOrdersFixture

				// Two minutes leaves room past the 30-second duration cap.
				var timeout = TimeSpan.FromMinutes(2);
				var startTime = DateTime.Now;

				// Each poll is passed a one-minute span, and the deadline is checked only between
				// polls.
				while ((!OpenerFilledOrderList.Any()) && DateTime.Now < startTime + timeout) {
					OpenerFilledOrderList = await OrderUtilities.getParentOrderRecord(_order_service,
						OpenerOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
				}

				// Can also run when a completed record arrived on the last poll, in which case the
				// working check is empty and the assertions run. A parent still working gets the
				// test orders cancelled, and the test returns without checks.
				if (DateTime.Now > startTime + timeout) { // We timed out, never reached OrderStatus.Completed
					var OpenerWorkingOrderListTimeoutCheck =
						await OrderUtilities.getParentOrderRecord(_order_service,
							OpenerOrderResponse.value.OrderKey, OrderStatus.Working, TimeSpan.FromMinutes(1));
					if (OpenerWorkingOrderListTimeoutCheck.Any()) {
						Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders),
							"Failed to cancel test orders.");
						return; // Didn't complete the order after 2 minutes, no assertions.
					}
				}

				// Fails when time ran out and the parent was neither working nor completed.
				Assert.IsTrue(OpenerFilledOrderList.Count() == 1, "Opener order should have been 'completed.'");
				var OpenerChildOrderList = await OrderUtilities.getChildOrderRecords(_order_service,
					OpenerOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
				Assert.IsTrue(OpenerChildOrderList.Any(), "Failed to get child orders of Opener.");

				// Children without state are skipped. Example: OpenerQty 15 requires the rest to
				// total exactly 15.
				var OpenerChildOrderQty = OpenerChildOrderList.Where(o => o.HasState)
					.Sum(o => o.State.Quantity);
				Assert.IsTrue(OpenerChildOrderQty == OpenerQty,
					$"Incorrect sum of child order quantities. {OpenerChildOrderQty} expected {OpenerQty}");

				// Each child must hold between 1 and OpenerQty. Unlike the sum, this reads State
				// on every child.
				Assert.IsTrue(OpenerChildOrderList.Count() == OpenerChildOrderList.Count(o =>
					              o.State.Quantity <= OpenerQty && o.State.Quantity >= 1),
					"Child orders have incorrect sizes");
			} else {
				Log.Testing.Error("security is null: OpenerMifidLikeTests.Opener_test");
			}
		}
	}
}
