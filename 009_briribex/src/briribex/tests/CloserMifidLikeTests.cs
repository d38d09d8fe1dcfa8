/*
 * Runs system tests for the Closer algo on the buy and sell sides. Each test method sets a
 * Schedule impact model, allows incomplete execution and gives an end time 30 seconds ahead.
 * test_Closer then sends a 15-unit parent priced one tick outside the quote. It polls for
 * completion for up to two minutes and checks the completed child orders against the parent
 * quantity. The parent record is kept in testOrders for cancellation.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.orderman;
using briribex.test;
using Assert = briribex.test.Assert;

namespace briribex.tests {
	[TestGroup(ConfigPath = "data_files/test_conf/MifidLike.conf", TestType = TestType.System)]
	public class CloserMifidLikeTests : MifidLikeTestBase {
		public CloserMifidLikeTests(Dictionary<string, string> param) : base("Closer", param) { }

		[Test(Timeout = 240)]
		public async Task test_Closer_simple_buy() {
			algoDefinition["impact_model"] = "Schedule";
			algoDefinition["allow_incomplete"] = true;
			// Takes the UTC time 30 seconds ahead, marked as UTC so that the round-trip "O" format
			// writes it with a Z suffix.
			var later = DateTime.SpecifyKind(DateTime.UtcNow + TimeSpan.FromSeconds(30), DateTimeKind.Utc);
			// Replaces any existing duration object, so end_time is its only setting.
			algoDefinition["duration"] = new Newtonsoft.Json.Linq.JObject();
			algoDefinition["duration"]["end_time"] = later.ToString("O");
			var size_to_execute = 15u;

			// Buys at one tick below the bid.
			await test_Closer(bidPrice - tickSize, size_to_execute);
		}

		[Test(Timeout = 240)]
		public async Task test_Closer_simple_sell() {
			algoDefinition["impact_model"] = "Schedule";
			algoDefinition["allow_incomplete"] = true;
			var later = DateTime.SpecifyKind(DateTime.UtcNow + TimeSpan.FromSeconds(30), DateTimeKind.Utc);
			algoDefinition["duration"] = new Newtonsoft.Json.Linq.JObject();
			algoDefinition["duration"]["end_time"] = later.ToString("O");
			var size_to_execute = 15u;

			// Sells at one tick above the ask, with the same 15-unit size and settings as the buy
			// test.
			await test_Closer(askPrice + tickSize, size_to_execute, Side.Sell);
		}

		/// <summary>
		/// Shared by both Closer tests. CloserQty is both the parent size and the exact total the
		/// completed children must reach.
		/// </summary>
		private async Task test_Closer(double CloserPrice, uint CloserQty, Side side = Side.Buy) {
			if (security.HasValue) {
				// Construct Closer Order Request
				var CloserOrderRequest = OrderDefinitionUtilities.create_base_order(security.Value.Id, side,
					_test_account, _test_user);
				// The algo settings are serialized here, so the caller must finish editing
				// algoDefinition before calling.
				CloserOrderRequest.Algo = algoDefinition.ToString();

				var CloserOrderResponse = await OrderUtilities.send_order(_order_service, CloserOrderRequest,
					CloserPrice, CloserQty);
				// The service's error message is appended so a rejected request shows its reason.
				Assert.IsTrue(CloserOrderResponse.success,
					"Failed to send Closer order request. " + CloserOrderResponse.error_message);

				var CloserWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service,
					CloserOrderResponse.value.OrderKey, OrderStatus.Working, TimeSpan.FromMinutes(1));
				var CloserFilledOrderList = new System.Collections.Generic.List<OrderRecordImmutable>();
				// Completed status is queried only when no working record came back, which covers
				// a parent that finished very quickly.
				if (!CloserWorkingOrderList.Any()) {
					CloserFilledOrderList = await OrderUtilities.getParentOrderRecord(_order_service,
						CloserOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
				}

				Assert.IsTrue(CloserWorkingOrderList.Count() == 1 || CloserFilledOrderList.Count() == 1,
					"Closer order should have been 'working' or 'completed'");
				// Parent Order should either be working or is completed (will happen when order gets started and finished before this request gets processed).
				var CloserParentOrderRecord = CloserWorkingOrderList.Count() == 1
					? CloserWorkingOrderList.First()
					: CloserFilledOrderList.First();
				testOrders.Add(CloserParentOrderRecord); // Add to list for ClearWorkingOrdersFixture

				// A two-minute budget, longer than the 30-second end time both callers set.
				var timeout = TimeSpan.FromMinutes(2);
				var startTime = DateTime.Now;

				// Each poll is passed a one-minute span, and the deadline is checked only between
				// polls.
				while ((!CloserFilledOrderList.Any()) && DateTime.Now < startTime + timeout) {
					CloserFilledOrderList = await OrderUtilities.getParentOrderRecord(_order_service,
						CloserOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
				}

				// Can also run when a completed record arrived on the last poll. Then the working
				// check is empty and the assertions below run. A parent still working gets the
				// test orders cancelled, and the test ends without checking children.
				if (DateTime.Now > startTime + timeout) { // We timed out, never reached OrderStatus.Completed
					var CloserWorkingOrderListTimeoutCheck =
						await OrderUtilities.getParentOrderRecord(_order_service,
							CloserOrderResponse.value.OrderKey, OrderStatus.Working, TimeSpan.FromMinutes(1));
					if (CloserWorkingOrderListTimeoutCheck.Any()) {
						Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders),
							"Failed to cancel test orders.");
						return; // Didn't complete the order after 2 minutes, no assertions.
					}
				}

				// Fails when time ran out and the parent was neither working nor completed.
				Assert.IsTrue(CloserFilledOrderList.Count() == 1, "Closer order should have been 'completed.'");
				var CloserChildOrderList = await OrderUtilities.getChildOrderRecords(_order_service,
					CloserOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
				Assert.IsTrue(CloserChildOrderList.Any(), "Failed to get child orders of Closer.");

				// Children without state are skipped. Example: with CloserQty 15 the remaining
				// children must total exactly 15.
				var CloserChildOrderQty = CloserChildOrderList.Where(o => o.HasState)
					.Sum(o => o.State.Quantity);
				Assert.IsTrue(CloserChildOrderQty == CloserQty,
					$"Incorrect sum of child order quantities. {CloserChildOrderQty} expected {CloserQty}");

				// Each child must hold between 1 and CloserQty, which is 1 to 15 for both tests.
				// This check reads State on every child, without the HasState filter used in the
				// sum.
				Assert.IsTrue(CloserChildOrderList.Count() == CloserChildOrderList.Count(o =>
					              o.State.Quantity <= CloserQty && o.State.Quantity >= 1),
					"Child orders have incorrect sizes");
			} else {
				Log.Testing.Error("security is null: CloserMifidLikeTests.Closer_test");
			}
		}
	}
}
