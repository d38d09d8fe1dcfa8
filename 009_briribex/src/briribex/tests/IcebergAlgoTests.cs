/*
 * System tests that build a small book from resting limit orders, send an iceberg buy that crosses
 * it, and check the parent order, child orders and fills the order service reports. Each test
 * sends its resting orders, waits until each is Working and adds it to the shared test_orders
 * list. It then sends the iceberg and polls the service until the parent and the expected number
 * of children are Completed, and ends by cancelling the orders in test_orders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.test;
using briribex.tests.utils;

namespace briribex.tests
{
	[TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/NoSimMD.conf")]
	class IcebergAlgoTests : NormalSystemTestBase
	{
		public IcebergAlgoTests() : base(null)
		{
		}

		[Test(Timeout = 25)]
		public async Task test_ib_create_and_takeout_market()
		{
			// Keeps the responses of the resting orders so their OrderKeys can be waited on in the
			// loop below.
			var orders_response_list = new List<Result<Response>>();

			var bid_order_def = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
			var ask_order_def = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);

			// The 55.00 bid sits below the 55.05 ask, so neither crosses; the 50-share ask is the
			// only liquidity the iceberg can reach at its 55.05 limit.
			orders_response_list.Add(await OrderUtilities.send_order(_order_service, bid_order_def, 55.00, 50));
			orders_response_list.Add(await OrderUtilities.send_order(_order_service, ask_order_def, 55.05, 50));

			foreach (var order in orders_response_list)
			{
				// Polls until exactly one row with this order's key is Working; if the wait yields
				// a null result, the empty fallback makes the next assert fail with its message
				// rather than throw on a null.
				var collected_order = (await OrderUtilities.wait_for_filtered_orders(
					_order_service,
					rows => rows.Count(o => o.Key == order.value.OrderKey &&
					                        o.HasState && o.State.Status == OrderStatus.Working) == 1, rows => rows.Where(o => o.Key == order.value.OrderKey)))
								.result ?? Enumerable.Empty<OrderRecordImmutable>();

				Assert.IsTrue(collected_order.Count() == 1, "This order should have been 'working'");
				test_orders.AddRange(collected_order);
			}

			// The final argument 3 matches the 3-share child fills asserted below: 30 total / 3 =
			// 10 children, each filling 3 at 55.05, which leaves 20 of the 50-share ask resting.
			var ib_order_def = OrderDefinitionUtilities.create_iceberg_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user, 3);
			var ib_order_result = await OrderUtilities.send_order(_order_service, ib_order_def, 55.05, 30);

			var ib_filtered_order = (await OrderUtilities.wait_for_filtered_orders(
					_order_service,
					rows => rows.Count(x => x.Key == ib_order_result.value.OrderKey && x.HasState &&
					                        x.State.Status == OrderStatus.Completed) == 1,
					rows => rows.Where(x => x.Key == ib_order_result.value.OrderKey)))
				.result ?? Enumerable.Empty<OrderRecordImmutable>();

			// Children are found by ParentKey, and the wait holds until exactly 10 of them are
			// Completed, matching 30 / 3.
			var ib_child_orders = (await OrderUtilities.wait_for_filtered_orders(
					_order_service,
					rows => rows.Count(x => x.ParentKey == ib_order_result.value.OrderKey && x.HasState &&
					                        x.State.Status == OrderStatus.Completed) == 10,
					rows => rows.Where(x => x.ParentKey == ib_order_result.value.OrderKey)))
				.result ?? Enumerable.Empty<OrderRecordImmutable>();

			Assert.IsTrue(ib_filtered_order.Count() == 1, "This IB order should have been 'Completed'");
			Assert.IsTrue(ib_child_orders.Count() == 10, "There should have been 10 completed child orders");

			// Fills are tied to children by OrderKey; the child key list is enumerated again for
			// every row checked.
			var ib_child_order_fills = (await OrderUtilities.wait_for_filtered_fills(
					_order_service,
					rows => rows.Count(x => ib_child_orders.Select(o => o.Key).Contains(x.OrderKey)) == 10,
					rows => rows.Where(x => ib_child_orders.Select(o => o.Key).Contains(x.OrderKey))))
				.result ?? Enumerable.Empty<FillImmutable>();

			Assert.IsTrue(ib_child_order_fills.Count() == 10, "There should have been 10 fills");
			// Prices are compared within a tolerance taken from the contract's tick size at the
			// fill price, not by exact equality.
			Assert.IsTrue(ib_child_order_fills.All(x => TestUtils.test_price_equality(x.LastPrice, 55.05, TestUtils.ticksize(securityImmutable.Value.ContractSpec, x.LastPrice)) && x.LastShares == 3), "All child fills should have been filled at price 55.50 with quantity 3");

			// Cancels the resting orders collected earlier, including the bid and whatever remains
			// of the partly filled ask.
			Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
		}

		[Test(Timeout = 25)]
		public async Task test_ib_avg_fill()
		{
			var orders_response_list = new List<Result<Response>>();

			var bid_order_def = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
			var ask_order_def = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);

			// The asks total 28 shares over five levels from 55.01 to 56.02; every bid is at or
			// below 55.00, so nothing crosses before the iceberg arrives.
			orders_response_list.Add(await OrderUtilities.send_order(_order_service, ask_order_def, 56.02, 1));
			orders_response_list.Add(await OrderUtilities.send_order(_order_service, ask_order_def, 56.01, 1));
			orders_response_list.Add(await OrderUtilities.send_order(_order_service, ask_order_def, 56.00, 1));
			orders_response_list.Add(await OrderUtilities.send_order(_order_service, ask_order_def, 55.50, 5));
			orders_response_list.Add(await OrderUtilities.send_order(_order_service, ask_order_def, 55.01, 20));
			orders_response_list.Add(await OrderUtilities.send_order(_order_service, bid_order_def, 55.00, 1));
			orders_response_list.Add(await OrderUtilities.send_order(_order_service, bid_order_def, 54.99, 1));
			orders_response_list.Add(await OrderUtilities.send_order(_order_service, bid_order_def, 54.98, 1));
			orders_response_list.Add(await OrderUtilities.send_order(_order_service, bid_order_def, 54.97, 1));
			orders_response_list.Add(await OrderUtilities.send_order(_order_service, bid_order_def, 54.96, 1));
			orders_response_list.Add(await OrderUtilities.send_order(_order_service, bid_order_def, 54.95, 1));

			foreach (var order in orders_response_list)
			{
				var collected_order = (await OrderUtilities.wait_for_filtered_orders(
						_order_service,
						rows => rows.Count(o => o.Key == order.value.OrderKey &&
						                        o.HasState && o.State.Status == OrderStatus.Working) == 1, rows => rows.Where(o => o.Key == order.value.OrderKey)))
					.result ?? Enumerable.Empty<OrderRecordImmutable>();

				Assert.IsTrue(collected_order.Count() == 1, "This order should have been 'working'");
				test_orders.AddRange(collected_order);
			}

			// A 26-share buy limited at 56.02 in 1-share children takes the cheapest asks first if
			// the book fills by price: 20 at 55.01, 5 at 55.50 and 1 at 56.00, which leaves the
			// 56.01 and 56.02 asks resting.
			var ib_order_def = OrderDefinitionUtilities.create_iceberg_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user, 1);
			var ib_order_result = await OrderUtilities.send_order(_order_service, ib_order_def, 56.02, 26);

			var ib_filtered_order = (await OrderUtilities.wait_for_filtered_orders(
					_order_service,
					rows => rows.Count(x => x.Key == ib_order_result.value.OrderKey && x.HasState &&
					                        x.State.Status == OrderStatus.Completed) == 1,
					rows => rows.Where(x => x.Key == ib_order_result.value.OrderKey)))
				.result ?? Enumerable.Empty<OrderRecordImmutable>();

			// With 1-share children, the wait holds until 26 children are Completed, one per share
			// of the parent.
			var ib_child_orders = (await OrderUtilities.wait_for_filtered_orders(
					_order_service,
					rows => rows.Count(x => x.ParentKey == ib_order_result.value.OrderKey && x.HasState &&
					                        x.State.Status == OrderStatus.Completed) == 26,
					rows => rows.Where(x => x.ParentKey == ib_order_result.value.OrderKey)))
				.result ?? Enumerable.Empty<OrderRecordImmutable>();

			Assert.IsTrue(ib_filtered_order.Count() == 1, "This IB order should have been 'Completed'");
			// Expected average: (20 × 55.01 + 5 × 55.50 + 1 × 56.00) / 26 = 1433.70 / 26 ≈
			// 55.1423, checked against the parent's AvgPrice within a tick-size tolerance.
			Assert.IsTrue(ib_filtered_order.All(x => TestUtils.test_price_equality(x.State.AvgPrice, 55.1423, TestUtils.ticksize(securityImmutable.Value.ContractSpec, x.State.AvgPrice))), "IB avg price should be 55.1423");

			Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Unable to cancel test orders");
		}
	}
}
