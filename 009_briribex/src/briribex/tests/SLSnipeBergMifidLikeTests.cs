/*
 * System tests that check that the SLSnipeBerg algorithm fills its full parent quantity through
 * child orders. Each public test sets max_show_quantity four levels down in `algoDefinition` and
 * calls `testSLSnipeBerg`. That helper sends the parent at the last filled price and accepts it as
 * either Working or already Completed. It then polls up to 15 minutes for completion and checks
 * that the completed children sum to the parent quantity. The registered parent is cancelled on
 * the timeout path and at the end.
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
	public class SLSnipeBergMifidLikeTests : MifidLikeTestBase
	{
		public SLSnipeBergMifidLikeTests(Dictionary<string, string> param) : base(algoName: "SLSnipeBerg", param)
		{
		}

		[Test(Timeout = 240)]
		public async Task test_slsnipeberg_simple_buy()
		{
			// max_show_quantity belongs to the fourth nested child node and is set equal to the
			// whole quantity of 10.
			algoDefinition["child"]["child"]["child"]["child"]["max_show_quantity"] = 10;
			uint quantity = 10;
			await testSLSnipeBerg(quantity, Side.Buy);
		}

		[Test(Timeout = 240)]
		public async Task test_slsnipeberg_simple_sell()
		{
			algoDefinition["child"]["child"]["child"]["child"]["max_show_quantity"] = 10;
			uint quantity = 10;
			await testSLSnipeBerg(quantity, Side.Sell);
		}

		[Test(Timeout = 240)]
		[Ignore("[ALGO-4342]: that it s a default price type for this algo")]
		public async Task test_slsnipeberg_price_type_opposite()
		{
			algoDefinition["child"]["child"]["child"]["child"]["max_show_quantity"] = 10;
			// Replaces the whole trigger_condition object, so any other keys it held are dropped.
			algoDefinition["trigger_condition"] = JObject.FromObject(new
			{
				price_type = "OPPOSITE"
			});
			uint quantity = 10;
			await testSLSnipeBerg(quantity, Side.Buy);
		}

		private async Task testSLSnipeBerg(uint quantity, Side side)
		{
			if (security != null)
			{
				OrderDefinition baseOrderDef = OrderDefinitionUtilities.create_base_order(security.Value.Id, side, _test_account, _test_user);
				baseOrderDef.Algo = algoDefinition.ToString();

				double price = await getLastFilledPrice(side);

				// This send only returns a response with a success flag, and the order status is
				// looked up separately below.
				var slSnipeBergOrderResponse = await OrderUtilities.send_order(
					_order_service,
					baseOrderDef,
					price,
					quantity);

				Assert.IsTrue(slSnipeBergOrderResponse.success, "Failed to send SLSnipeBerg order request.");

				//Get state of SLSnipeBerg order
				var slSnipeBergWorkingOrderList = await OrderUtilities.getParentOrderRecord(
					_order_service,
					slSnipeBergOrderResponse.value.OrderKey,
					OrderStatus.Working);

				var slSnipeBergFinishedOrderList = new List<OrderRecordImmutable>();

				// The parent may finish before the first query, so a missing Working record
				// triggers a lookup for a Completed one.
				if (!slSnipeBergWorkingOrderList.Any())
				{
					slSnipeBergFinishedOrderList = await OrderUtilities.getParentOrderRecord(
						_order_service,
						slSnipeBergOrderResponse.value.OrderKey,
						OrderStatus.Completed);
				}

				// The parent must be found in one of the two states, with exactly one record.
				Assert.IsTrue(slSnipeBergWorkingOrderList.Count() == 1 ||
							  slSnipeBergFinishedOrderList.Count() == 1,
					"SLSnipeBerg order should have been 'working' or 'completed'");


				// Whichever record was found is added to testOrders so that the later cancels
				// cover it.
				var order = slSnipeBergWorkingOrderList.Count() == 1 
					? slSnipeBergWorkingOrderList.First() 
					: slSnipeBergFinishedOrderList.First();

				testOrders.Add(order);

				//Wait for SLSnipeBerg order to complete
				TimeSpan timeout = TimeSpan.FromMinutes(15);
				DateTime startTime = DateTime.Now;

				// Skipped entirely when the parent was already Completed at the first lookup.
				while (!slSnipeBergFinishedOrderList.Any() && DateTime.Now < startTime + timeout)
				{
					slSnipeBergFinishedOrderList = await OrderUtilities.getParentOrderRecord(
						_order_service,
						slSnipeBergOrderResponse.value.OrderKey,
						OrderStatus.Completed,
						TimeSpan.FromMinutes(1));
				}

				// After the timeout, a parent that is still Working is cancelled, and the method
				// returns before any child checks.
				if (DateTime.Now > startTime + timeout)
				{
					slSnipeBergWorkingOrderList = await OrderUtilities.getParentOrderRecord(
						_order_service,
						slSnipeBergOrderResponse.value.OrderKey,
						OrderStatus.Working);

					if (slSnipeBergWorkingOrderList.Any())
					{
						Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders),
							"Failed to cancel test orders.");
						return;
					}
				}

				Assert.IsTrue(slSnipeBergFinishedOrderList.Count() == 1,
							"SLSnipeBerg order should have been 'completed'.");

				var childOrderRecords = await OrderUtilities.getChildOrderRecords(
					_order_service,
					slSnipeBergOrderResponse.value.OrderKey,
					OrderStatus.Completed,
					TimeSpan.FromMinutes(1)
					);

				// At least one completed child must exist before the sum is checked.
				Assert.IsTrue(childOrderRecords.Any(),
					"Failed to get child orders of PayupSpreader.");

				//Confirming sum quantity
				long quantityReceived = childOrderRecords.Where(o => o.HasState).Sum(o => o.State.Quantity);

				Assert.IsTrue(quantityReceived == quantity,
					$"Incorrect sum of child order quantities. {quantityReceived} expected {quantity}");

				// Cancels everything in testOrders, including a parent that has already completed.
				Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders),
					"Failed to cancel test orders.");
			}
			else
			{
				// Without a security the test only logs and finishes without any assertion.
				Log.Testing.error("security is null: SLSnipeBergMifidLikeTests");
			}
		}
	}
}
