/*
 * System tests that send a spreader order (a synthetic strategy order) through the order service
 * and check the child orders it places. Each test first resolves the synthetic security service.
 * It then fetches a quoted and a hedged security and runs a common setup that returns resting book
 * orders in Item1 and, in Item2, a product together with its JSON strategy definition. Orders are
 * then sent, modified and canceled, and base class polling helpers confirm each step before the
 * next action. The lean quantity test edits the hedge leg of the shared strategy definition
 * between orders, so each order definition has to be built after that edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using briribex.api.core;
using briribex.api.orderman;
using briribex.test;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Assert = briribex.test.Assert;
using briribex.api;
using briribex.api.synthetic;
using briribex.api.md;

namespace briribex.tests
{



	[TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/SpreaderTests.conf")]
	public partial class SpreaderTests : SystemTestBase
	{
		/// <summary>
		/// Null until setup_spreader_tests assigns it, which is why every test calls that method
		/// first.
		/// </summary>
		private SyntheticSecurityService _synthetic_service;


		private void setup_spreader_tests()
		{
			_synthetic_service = _context.locate<SyntheticSecurityService>();
		}


		/// <summary>
		/// Returns the first leg whose is_active_quoying flag is missing, null or false. The
		/// returned JObject is the live node inside strategy_def, so writing to it changes the
		/// definition that later order definitions are built from.
		/// </summary>
		private JObject get_hedge_leg(JObject strategy_def)
		{
			// First throws if no leg matches, so the assert below only catches a match that is not
			// a JObject.
			JObject hedge_leg = strategy_def["legs"].Where(l => l["is_active_quoying"]?.Value<bool>() != true).First() as JObject;
			Assert.IsTrue(hedge_leg != null, "no hedge leg");
			return hedge_leg;
		}


		/// <summary>
		/// This method tests Spreader calculations during normal operation.
		/// </summary>
		[Test(Timeout = 300_000)]
		public async Task spreader_simple_sanity()
		{
			setup_spreader_tests();

			var (quoted, hedged) = await SpreaderUtilities.GetSecuritiesForCommonSetup(_md_service, test_symbols.Item2, (3, 7));
			var setup_product = await SpreaderUtilities.CommonSetupOne(_order_service, _synthetic_service, (quoted, hedged), _test_account, _test_user);

			// Item2.Item2 is the JSON strategy definition, the same object that get_hedge_leg
			// later edits.
			var order1_def = OrderDefinitionUtilities.create_spreader_order_def(setup_product.Item2.Item1, Side.Buy, setup_product.Item2.Item2, _test_account, _test_user);
			// Sends spread price -0.3 with quantity 1. The expected quoting price 18.6 equals 18.3
			// minus the spread price: 18.3 - (-0.3) = 18.6.
			var spreader_order1_response = await OrderUtilities.send_order(_order_service, order1_def, -0.3, 1);
			Assert.IsTrue(spreader_order1_response.success, "Failed to send spreader order");

			// The returned record is kept because the later cancel and modify calls need the
			// parent order itself, not just its key.
			var (spreader_ord1_is_working, working_spreader_order1) = await verify_order_status(spreader_order1_response.value.OrderKey, OrderStatus.Working);
			Assert.IsTrue(spreader_ord1_is_working, "Spreader order is not Working");

			// Finds the child placed under the spreader's key, which is the quoting order at this
			// point.
			var (order_is_working, quoting_order) = await verify_child_order_status(spreader_order1_response.value.OrderKey, OrderStatus.Working);
			Assert.IsTrue(order_is_working, "Order is not Working");
			Assert.IsTrue(quoting_order.Value.State.Price == 18.6, "Quoting order has the wrong price");

			// Only the parent is canceled, and the next check expects its child to follow it to
			// Canceled.
			Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, new List<OrderRecordImmutable> { working_spreader_order1.Value }), "Failed to cancel order");
			var (order_is_canceled, _) = await verify_child_order_status(spreader_order1_response.value.OrderKey, OrderStatus.Canceled);
			Assert.IsTrue(order_is_canceled, "Quoting order may not have been canceled");

			// Reuses order1_def, which has not been changed since the first order was sent.
			var spreader_order2_response = await OrderUtilities.send_order(_order_service, order1_def, -0.3, 1);
			Assert.IsTrue(spreader_order2_response.success, "Failed to send spreader order 2");

			(spreader_ord1_is_working, working_spreader_order1) = await verify_order_status(spreader_order2_response.value.OrderKey, OrderStatus.Working);
			Assert.IsTrue(spreader_ord1_is_working, "Spreader order 2 is not 'Working'");

			// Moving the spread to -0.6 should reprice the quoting child to 18.3 - (-0.6) = 18.9.
			var mod_result = await OrderUtilities.modify_order(_order_service, working_spreader_order1.Value, -0.6);
			Assert.IsTrue(mod_result.success, "failed to modify spreader order");
			Assert.IsTrue(await verify_order_price(spreader_order2_response.value.OrderKey, -0.6, 10), "Failed to change price of spreader order");
			Assert.IsTrue(await verify_child_order_price(spreader_order2_response.value.OrderKey, 18.9, 10), "Quoting order incorrect or not found");

			// With -0.2 the expected quote is 18.3 - (-0.2) = 18.5.
			mod_result = await OrderUtilities.modify_order(_order_service, working_spreader_order1.Value, -0.2);
			Assert.IsTrue(mod_result.success, "failed to modify spreader order");
			Assert.IsTrue(await verify_order_price(spreader_order2_response.value.OrderKey, -0.2, 10), "Failed to change price of spreader order");
			Assert.IsTrue(await verify_child_order_price(spreader_order2_response.value.OrderKey, 18.5, 10), "Quoting order incorrect or not found");
			// After this move, a hedging child at 18.3 is expected alongside the quote.
			Assert.IsTrue(await verify_child_order_price(spreader_order2_response.value.OrderKey, 18.3, 10), "Hedging order incorrect or not found");
		}

		/// <summary>
		/// This test will test lean_quantity_factor logic of the Spreader.
		/// </summary>
		[Test(Timeout = 300_000)]
		public async Task spreader_lean_qty_factor()
		{
			setup_spreader_tests();

			var (quoted, hedged) = await SpreaderUtilities.GetSecuritiesForCommonSetup(_md_service, test_symbols.Item2, (3, 7));
			var setup_product = await SpreaderUtilities.CommonSetupOne(_order_service, _synthetic_service, (quoted, hedged), _test_account, _test_user);

			var order1_def = OrderDefinitionUtilities.create_spreader_order_def(setup_product.Item2.Item1, Side.Buy, setup_product.Item2.Item2, _test_account, _test_user);
			// Baseline at the definition's original ratio, as in spreader_simple_sanity, with the
			// quote expected at 18.6.
			var spreader_order1_response = await OrderUtilities.send_order(_order_service, order1_def, -0.3, 1);
			Assert.IsTrue(spreader_order1_response.success, "Failed to send spreader order");

			var (spreader_ord1_is_working, working_spreader_order1) = await verify_order_status(spreader_order1_response.value.OrderKey, OrderStatus.Working);
			Assert.IsTrue(spreader_ord1_is_working, "Spreader order is not Working");

			var (order_is_working, quoting_order) = await verify_child_order_status(spreader_order1_response.value.OrderKey, OrderStatus.Working);
			Assert.IsTrue(order_is_working, "Order is not Working");
			Assert.IsTrue(quoting_order.Value.State.Price == 18.6, "Quoting order has the wrong price");

			Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, new List<OrderRecordImmutable> { working_spreader_order1.Value }), "Failed to cancel order");
			var (order_is_canceled, _) = await verify_child_order_status(spreader_order1_response.value.OrderKey, OrderStatus.Canceled);
			Assert.IsTrue(order_is_canceled, "Quoting order may not have been canceled");

			// Leg 1 is hedging, leg 2 is quoting!
			get_hedge_leg(setup_product.Item2.Item2)["lean_quantity_ratio"] = 2;
			// The definition is rebuilt after the ratio edit so that it carries
			// lean_quantity_ratio 2. With that ratio the expected quote moves from 18.6 to 18.61.
			var order2_def = OrderDefinitionUtilities.create_spreader_order_def(setup_product.Item2.Item1, Side.Buy, setup_product.Item2.Item2, _test_account, _test_user);
			var spreader_order2_response = await OrderUtilities.send_order(_order_service, order2_def, -0.3, 1);
			Assert.IsTrue(spreader_order2_response.success, "Failed to send spreader order");

			(spreader_ord1_is_working, working_spreader_order1) = await verify_order_status(spreader_order2_response.value.OrderKey, OrderStatus.Working);
			Assert.IsTrue(spreader_ord1_is_working, "Spreader order is not Working");

			(order_is_working, quoting_order) = await verify_child_order_status(spreader_order2_response.value.OrderKey, OrderStatus.Working);
			Assert.IsTrue(order_is_working, "Order is not Working");
			// Exact double comparison, so the spreader's rounding must produce exactly 18.61.
			Assert.IsTrue(quoting_order.Value.State.Price == 18.61, "Quoting order has the wrong price");

			Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, new List<OrderRecordImmutable> { working_spreader_order1.Value }), "Failed to cancel order");
			(order_is_canceled, _) = await verify_child_order_status(spreader_order2_response.value.OrderKey, OrderStatus.Canceled);
			Assert.IsTrue(order_is_canceled, "Quoting order may not have been canceled");

			// Leg 1 is hedging, leg 2 is quoting!
			get_hedge_leg(setup_product.Item2.Item2)["lean_quantity_ratio"] = 4;
			// Built after the ratio is set to 4, for which the expected quote is 18.63.
			var order3_def = OrderDefinitionUtilities.create_spreader_order_def(setup_product.Item2.Item1, Side.Buy, setup_product.Item2.Item2, _test_account, _test_user);
			var spreader_order3_response = await OrderUtilities.send_order(_order_service, order3_def, -0.3, 1);
			Assert.IsTrue(spreader_order3_response.success, "Failed to send spreader order");

			(spreader_ord1_is_working, working_spreader_order1) = await verify_order_status(spreader_order3_response.value.OrderKey, OrderStatus.Working);
			Assert.IsTrue(spreader_ord1_is_working, "Spreader order is not Working");

			(order_is_working, quoting_order) = await verify_child_order_status(spreader_order3_response.value.OrderKey, OrderStatus.Working);
			Assert.IsTrue(order_is_working, "Order is not Working");
			Assert.IsTrue(quoting_order.Value.State.Price == 18.63, "Quoting order has the wrong price");

			Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, new List<OrderRecordImmutable> { working_spreader_order1.Value }), "Failed to cancel order");
			(order_is_canceled, _) = await verify_child_order_status(spreader_order3_response.value.OrderKey, OrderStatus.Canceled);
			Assert.IsTrue(order_is_canceled, "Quoting order may not have been canceled");

			// Leg 1 is hedging, leg 2 is quoting! No quoting..
			get_hedge_leg(setup_product.Item2.Item2)["lean_quantity_ratio"] = 5;
			// At ratio 5 the parent is still expected to reach Working, but no quoting child is
			// expected.
			var order4_def = OrderDefinitionUtilities.create_spreader_order_def(setup_product.Item2.Item1, Side.Buy, setup_product.Item2.Item2, _test_account, _test_user);
			var spreader_order4_response = await OrderUtilities.send_order(_order_service, order4_def, -0.3, 1);
			Assert.IsTrue(spreader_order4_response.success, "Failed to send spreader order");

			(spreader_ord1_is_working, working_spreader_order1) = await verify_order_status(spreader_order4_response.value.OrderKey, OrderStatus.Working);
			Assert.IsTrue(spreader_ord1_is_working, "Spreader order is not Working");

			// Now test the quoting order logic...
			var test_order = await get_order(ord => ord.ParentKey == spreader_order4_response.value.OrderKey, timeout: TimeSpan.FromSeconds(10));
			Assert.IsFalse(test_order.HasValue, "There should not have been a quoting order here...");

			// Item1 of the setup holds the resting book orders. First throws if none of them rests
			// at 18.3, the price the expected quotes above line up with.
			var order_from_book = setup_product.Item1.Where(ordi => ordi.State.Price == 18.3).First();
			long new_qty = 2;
			// Raising the 18.3 book order to size 2, with the ratio still 5, is expected to bring
			// back a quoting child at 18.63.
			var mod_resp = await OrderUtilities.modify_order(_order_service, order_from_book, new_qty);
			Assert.IsTrue(mod_resp.success, "Order size was not changed");

			(order_is_working, quoting_order) = await verify_child_order_status(spreader_order4_response.value.OrderKey, OrderStatus.Working);
			Assert.IsTrue(order_is_working, "Order is not Working");
			Assert.IsTrue(quoting_order.Value.State.Price == 18.63, "Quoting order has the wrong price");

			// Shrinking it back to 1 is expected to cancel that quoting child, returning to the
			// state seen just after this order was sent.
			new_qty = 1;
			mod_resp = await OrderUtilities.modify_order(_order_service, order_from_book, new_qty);
			Assert.IsTrue(mod_resp.success, "Order size was not changed");
			(order_is_canceled, _) = await verify_child_order_status(spreader_order4_response.value.OrderKey, OrderStatus.Canceled);
			Assert.IsTrue(order_is_canceled, "Order was not cancelled");

			// Cancels the fourth spreader order. The ratio edit to the shared definition object is
			// not undone.
			Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, new List<OrderRecordImmutable> { working_spreader_order1.Value }), "Failed to cancel order");

		}
	}


}
