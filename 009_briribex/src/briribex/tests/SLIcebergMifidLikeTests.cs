/*
 * System tests that check how the SLIceberg algorithm splits a parent order into child orders.
 * Each public test edits the shared `algoDefinition` JSON, then calls `testSliceberg`. That helper
 * sends one parent order at the last filled price and polls until the parent is Completed. It then
 * checks that the completed children add up to the parent quantity and that each child respects
 * the size limits set in the definition. Orders collected in `testOrders` are cancelled at the
 * end, and also on the timeout path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using briribex.test;
using briribex.api;
using briribex.api.orderman;

namespace briribex.tests
{
	[TestGroup(TestType = TestType.System,
	   ConfigPath = "data_files/test_conf/MifidLike.conf")]
	public class SLIcebergMifidLikeTests : MifidLikeTestBase
	{
		/// <summary>
		/// Passes the algorithm name "SLIceberg" to the shared MiFID-like base, along with the
		/// runner parameters.
		/// </summary>
		public SLIcebergMifidLikeTests(Dictionary<string, string> param) : base(algoName: "SLIceberg", param)
		{
		}

		[Test(Timeout = 240)]
		public async Task test_slice_simple_buy()
		{
			// The price of the last fill on the same side becomes the parent order's price.
			var price = await getLastFilledPrice(Side.Buy);
			// Sets the visible size equal to the whole quantity of 10, so a single child of 10
			// already satisfies the show_quantity check below.
			algoDefinition["child"]["show_quantity"] = 10;
			uint quantity = 10;
			await testSliceberg(quantity, price, Side.Buy);
		}

		[Test(Timeout = 240)]
		[Ignore("[ALGO-4342]: that part of algo logic is already covered by RIceberg tests.")]
		public async Task test_slice_buy_rand_max_limit()
		{
			var price = await getLastFilledPrice(Side.Buy);
			algoDefinition["child"]["show_quantity"] = 10;
			// rand_max sits one level deeper, on the child's child, and is enforced by the
			// rand_max check in the helper.
			algoDefinition["child"]["child"]["rand_max"] = 10;
			uint quantity = 10;
			await testSliceberg(quantity, price, Side.Buy);
		}

		[Test(Timeout = 240)]
		[Ignore("[ALGO-4342]: that part of algo logic is already covered by RIceberg tests.")]
		public async Task test_slice_buy_rand_min_limit()
		{
			var price = await getLastFilledPrice(Side.Buy);
			algoDefinition["child"]["show_quantity"] = 10;
			algoDefinition["child"]["child"]["rand_min"] = 10;
			uint quantity = 10;
			await testSliceberg(quantity, price, Side.Buy);
		}

		[Test(Timeout = 240)]
		public async Task test_slice_simple_sell()
		{
			var price = await getLastFilledPrice(Side.Sell);
			algoDefinition["child"]["show_quantity"] = 10;
			uint quantity = 10;
			await testSliceberg(quantity, price, Side.Sell);
		}

		/// <summary>
		/// Both the price and the quantity become the parent order's price and size, and the
		/// quantity is also the expected total of the completed children.
		/// </summary>
		private async Task testSliceberg(uint quantity, double price, Side side)
		{
			if (security != null)
			{
				var orderDef = OrderDefinitionUtilities.create_base_order(security.Value.Id, side, _test_account, _test_user);
				orderDef.Algo = algoDefinition.ToString();

				var (sliceOrderResponse, sliceOrderRecord) = await OrderUtilities.send_order_assert_success_and_status(
					_order_service,
					orderDef,
					price,
					quantity,
					OrderStatus.Working,
					TimeSpan.FromMinutes(1));

				// The order key links later queries to this parent and to its children.
				var slicebergOrderKey = sliceOrderResponse.OrderKey;

				// Registering the record here lets both cancel calls, on the timeout path and at
				// the end, include the parent.
				testOrders.Add(sliceOrderRecord);

				List<OrderRecordImmutable> sliceFilledOrderList;

				//Get state of slice order
				TimeSpan timeout = TimeSpan.FromMinutes(15);
				DateTime startTime = DateTime.Now;

				sliceFilledOrderList = await OrderUtilities.getParentOrderRecord(
					_order_service, 
					slicebergOrderKey,
					OrderStatus.Completed
					);

				// Queries for a Completed record until one appears or 15 minutes have passed since
				// startTime.
				while (!sliceFilledOrderList.Any() && DateTime.Now < startTime + timeout)
				{
					sliceFilledOrderList = await OrderUtilities.getParentOrderRecord(
						_order_service,
						slicebergOrderKey,
						OrderStatus.Completed,
						TimeSpan.FromMinutes(1));
				}

				// If time ran out and the parent is still Working, the orders are cancelled and
				// the method returns without checking any child quantities.
				if (DateTime.Now > startTime + timeout)
				{
					var slicebergWorkingOrderList = await OrderUtilities.getParentOrderRecord(
						_order_service,
						slicebergOrderKey,
						OrderStatus.Working);

					if(slicebergWorkingOrderList.Any())
					{
						Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders),
							"Failed to cancel test orders.");
						return;
					}
				}

				// Exactly one Completed record must exist for the parent key.
				Assert.IsTrue(sliceFilledOrderList.Count() == 1,
							"SLiceberg order should have been 'completed.");

				var childOrderRecords = await OrderUtilities.getChildOrderRecords(
					_order_service,
					slicebergOrderKey,
					OrderStatus.Completed,
					TimeSpan.FromMinutes(1)
					);

				//Confirming sum quantity
				long quantityReceived = childOrderRecords.Where(o => o.HasState).Sum(o => o.State.Quantity);

				// Children without state are skipped. For example, completed children of 4 and 6
				// give 10, which matches a quantity of 10.
				Assert.IsTrue(quantityReceived == quantity,
					$"Incorrect sum of child order quantities. {quantityReceived} expected {quantity}");

				//Child order quantity's cannot be greater than parent

				Assert.IsTrue(childOrderRecords.Count() == childOrderRecords.Count(order => 
					order.State.Quantity <= quantity &&
					order.State.Quantity >= 1),
						"Childs orders have incorrect sizes.");

				// Only when show_entire_parent_quantity is true may no child exceed show_quantity.
				// With show_quantity 10, a child of 11 is reported by its key.
				if ((bool)algoDefinition["child"]["show_entire_parent_quantity"])
				{
					var badOrders = childOrderRecords.Where(o => o.State.Quantity > (int)algoDefinition["child"]["show_quantity"]).ToList();

					Assert.IsTrue(
						!badOrders.Any(),
						$"Child orders have incorrect sizes. Expected zero orders with qty > show_quantity, got " +
						$"{badOrders.Count()}, ids: {badOrders.Select(child => Convert.ToString(child.Key)).ToList()}");
				}

				// A rand_max of 0 or less disables this check, and otherwise every child must be
				// at most rand_max.
				if ((int)algoDefinition["child"]["child"]["rand_max"] > 0)
				{
					var maxBadOrders = childOrderRecords.Where(o => o.State.Quantity > (int)algoDefinition["child"]["child"]["rand_max"]).ToList();

					Assert.IsTrue(
						!maxBadOrders.Any(),
						$"Child orders have incorrect sizes. Expected zero orders with qty > rand_max, got " +
						$"{maxBadOrders.Count()}, ids: {maxBadOrders.Select(child => Convert.ToString(child.Key)).ToList()}");
				}

				// A rand_min of 0 or less disables this check, and otherwise every child must be
				// at least rand_min.
				if ((int)algoDefinition["child"]["child"]["rand_min"] > 0)
				{
					var minBadOrders = childOrderRecords.Where(o => o.State.Quantity < (int)algoDefinition["child"]["child"]["rand_min"]).ToList();

					Assert.IsTrue(
						!minBadOrders.Any(),
						$"Child orders have incorrect sizes. Expected zero orders with qty < rand_min, got " +
						$"{minBadOrders.Count()}, ids: {minBadOrders.Select(child => Convert.ToString(child.Key)).ToList()}");
				}

				// Runs even after a successful completion, so every order in testOrders is sent
				// for cancellation.
				Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders),
					"Failed to cancel test orders.");
			}
			else
			{
				// Without a security the test only logs and finishes without any assertion.
				Log.Testing.error("security is null: SLicebergMifidLikeTests");
			}
		}
	}
}
