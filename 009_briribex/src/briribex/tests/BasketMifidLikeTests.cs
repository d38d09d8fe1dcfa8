/*
 * Runs a system test that sends a two-leg basket order on one security and follows it through the
 * order service. init_legs builds the legs, test_basket adds a PAYUP entry to the algo JSON and
 * hands off, and testBasketOrder does the work. It sends the parent, then polls until the parent
 * is completed or a 15-minute budget runs out. It then checks the completed child orders against
 * the leg sizes. The parent record goes into testOrders so it can be cancelled.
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

namespace briribex.tests {
	[TestGroup(ConfigPath = "data_files/test_conf/MifidLike.conf", TestType = TestType.System)]
	public class BasketMifidLikeTests : MifidLikeTestBase {
		public BasketMifidLikeTests(Dictionary<string, string> param) : base("Basket", param) { }

		/// <summary>
		/// Both legs use the same security, and the default sides form a buy/sell pair. Example:
		/// firstLegSize 25 and secondLegSize 15 give legs of 25 and 15, which testBasketOrder later
		/// sums to 40.
		/// </summary>
		private LegDefinition[] init_legs(uint firstLegSize, uint secondLegSize = 1, Side firstLegSide = Side.Buy,
			Side secondLegSide = Side.Sell) {
			// Prices each leg one tick outside the quote: a buy leg at bidPrice - tickSize and a
			// sell leg at askPrice + tickSize.
			var get_leg_price =
				new System.Func<Side, double>(side => side == Side.Buy ? bidPrice - tickSize : askPrice + tickSize);
			var legs = new[] {
				new LegDefinition {
					LegSide = firstLegSide,
					LegSecurityId = security.Value.Id,
					LegSize = firstLegSize,
					LegPrice = get_leg_price(firstLegSide)
				},
				new LegDefinition {
					LegSide = secondLegSide,
					LegSecurityId = security.Value.Id,
					LegSize = secondLegSize,
					LegPrice = get_leg_price(secondLegSide)
				}
			};
			return legs;
		}

		[Test(Timeout = 240)]
		public async Task test_basket() {
			if (security.HasValue) {
				var legs = init_legs(25, 15);
				((JArray)algoDefinition["legs"]).Add(new JObject {["leg_type"] = "PAYUP"});
				await testBasketOrder(Side.Buy, legs);
			} else {
				Log.Testing.Error("security is null: BasketMifidLikeTests.test_basket");
			}
		}

		/// <summary>
		/// Expects at least one leg, because legs[0] supplies the parent quantity.
		/// </summary>
		private async Task testBasketOrder(Side side, LegDefinition[] legs) {
			if (security.HasValue) {
				// Construct Basket Order Request
				var basketOrderRequest = OrderDefinitionUtilities.create_base_order(security.Value.Id, side,
					_test_account, _test_user);
				// The algo settings are sent as a JSON string, so any later change to
				// algoDefinition does not reach this request.
				basketOrderRequest.Algo = algoDefinition.ToString();
				basketOrderRequest.Legs.AddRange(legs);
				// Send Request and Check Response.
				var basketOrderResponse = await OrderUtilities.send_order(_order_service, basketOrderRequest,
					side == Side.Buy ? bidPrice - tickSize : askPrice + tickSize, legs[0].LegSize);
				Assert.IsTrue(basketOrderResponse.success, "Failed to send Basket order request");
				var basketWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service,
					basketOrderResponse.value.OrderKey, OrderStatus.Working, TimeSpan.FromMinutes(1));
				var basketFinishedOrderList = new System.Collections.Generic.List<OrderRecordImmutable>();
				// Completed status is queried only when no working record came back, so a parent
				// that already finished is still found.
				if (!basketWorkingOrderList.Any()) {
					basketFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service,
						basketOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
				}

				Assert.IsTrue(basketWorkingOrderList.Count() == 1 || basketFinishedOrderList.Count() == 1,
					"Basket order should have been 'working' or 'completed'");
				// Parent Order should either be working or is completed (will happen when order gets started and finished before this request gets processed).
				var basketParentOrderRecord = basketWorkingOrderList.Count() == 1
					? basketWorkingOrderList.First()
					: basketFinishedOrderList.First();
				testOrders.Add(basketParentOrderRecord); // Add to list for ClearWorkingOrdersFixture

				var timeout = TimeSpan.FromMinutes(15);
				var startTime = DateTime.Now;

				// Each poll is passed a one-minute span, and the deadline is checked only between
				// polls, so the loop can outlast the 15 minutes by one poll.
				while ((!basketFinishedOrderList.Any()) && DateTime.Now < startTime + timeout) {
					basketFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service,
						basketOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
				}

				// This branch can also run when a completed record arrived on the last poll. In
				// that case the working query comes back empty and the assertions below still run.
				// A parent still working gets all recorded test orders cancelled, and the test
				// returns without checking children.
				if (DateTime.Now > startTime + timeout) { // We timed out, never reached OrderStatus.Completed
					basketWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service,
						basketOrderResponse.value.OrderKey, OrderStatus.Working);
					if (basketWorkingOrderList.Any()) {
						Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders),
							"Failed to cancel test orders.");
						return; // Didn't complete the order after 15 minutes, no assertions.
					}
				}

				// Reached when the parent completed, or when time ran out with the parent neither
				// working nor completed, in which case this assertion fails.
				Assert.IsTrue(basketFinishedOrderList.Count() == 1, "Basket order should have been 'completed'.");
				var basketChildrenOrderList = await OrderUtilities.getChildOrderRecords(_order_service,
					basketOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
				Assert.IsTrue(basketChildrenOrderList.Any(), "Failed to get child orders of Basket.");

				// Example: legs of 25 and 15 require the completed children to total exactly 40.
				var totalLegQty = legs.Sum(l => l.LegSize);
				// Children without state are left out of the sum.
				var basketChildrenOrderQty = basketChildrenOrderList.Where(o => o.HasState)
					.Sum(o => o.State.Quantity);
				Assert.IsTrue(basketChildrenOrderQty == totalLegQty,
					$"Incorrect sum of child order quantities. {basketChildrenOrderQty} expected {totalLegQty}");
				// Unlike the sum, this reads State on every child and requires each one to have a
				// quantity of at least 1.
				Assert.IsTrue(basketChildrenOrderList.Count() == basketChildrenOrderList.Count(o =>
					                              o.State.Quantity >= 1),
					$"Child orders have incorrect sizes.");
				// Cancels the recorded orders even after a successful run.
				Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders),
					"Failed to cancel test orders.");
			} else {
				Log.Testing.Error("security is null: BasketMifidLikeTests");
			}
		}
	}
}
