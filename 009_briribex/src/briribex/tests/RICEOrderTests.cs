/*
 * Exercises the RIceberg buy algo end to end. Each test seeds the book through prepareOrders,
 * edits the algo JSON and submits a 25-lot parent buy, then drives its child orders by crossing
 * them with sell limit orders. checkChildOrders repeats one round per child: it finds the single
 * non-visible working child, checks its size, fills it together with the seeded 1-lot bid at that
 * price, and expects the next child one tick lower until 25 lots are filled. The two cancel tests
 * stop after the first fill and cancel either the parent or the next child instead. The seeded
 * orders and the parent go into test_orders, which each test cancels at the end.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;

using briribex.api;
using briribex.api.orderman;
using static briribex.api.orderman.OrderRecord;
using briribex.api.core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


using briribex.tests.utils;
using briribex.test;
using briribex.api.orderman.algo;

namespace briribex.tests {
	/// <summary>
	/// Every test here depends on the configuration file named in this attribute, and on the shared
	/// _order_service, securityImmutable, _test_account, _test_user and test_orders members it uses
	/// without declaring them.
	/// </summary>
	[TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/NoSimMD.conf")]
	public class RICEOrderTests : NormalSystemTestBase {

		/// <summary>
		/// Resolved once in the constructor. Every test then reads the RIceberg definition through
		/// it before editing and sending the parent.
		/// </summary>
		readonly AlgoDefinitionService algoDefService;

		/// <summary>
		/// Resolves the algo definition service from the context and asserts that a RIceberg
		/// definition can be fetched with the arguments false and 90. Construction, and so every
		/// test, fails if that lookup returns null.
		/// </summary>
		public RICEOrderTests(Dictionary<string, string> param) : base(param) {
			Console.WriteLine("Waiting for algo definition service.");
			algoDefService = _context.locate<AlgoDefinitionService>();
			Assert.IsTrue(OrderDefinitionUtilities.getAlgoDefinition(algoDefService, "RIceberg", false, 90) != null);
			Console.WriteLine("Setup done.");
		}

		/// <summary>
		/// Buys 25 lots with show_quantity 10 and expects the parent to reach Completed after the
		/// child rounds. Children of 10, 10 and 5 would pass: each child but the last must be 1 to
		/// 25 lots, and the last is not range-checked.
		/// </summary>
		[Test(Timeout = 2*60)]
		public async Task test_rice_simple_buy() {
			// The returned definition is indexed and edited below, then serialised with ToString
			// into order.Algo. It is fetched with true here, unlike the constructor's check.
			var riceOrderDef = OrderDefinitionUtilities.getAlgoDefinition(algoDefService, "RIceberg", true);
			// bidPrice is the int 20. tickSize is looked up at that price, so askPrice, a double,
			// is the first level above the bid.
			var bidPrice = 20;
			
			double tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
			var askPrice = bidPrice + tickSize;

			// The buy definition seeds the twenty 1-lot bids. The sell definition is used both for
			// the resting ask and for every order that crosses a child.
			var bidOrderDef  = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
			var askOrderDef  = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
			// Leaves a 10-lot sell at askPrice and 1-lot bids from 20 down to 20 minus 19 ticks.
			// The returned keys keep those bids from being mistaken for children.
			var bidOrderIds = await prepareOrders(askPrice, bidPrice, askOrderDef, bidOrderDef, securityImmutable, tickSize);

			// The only algo change in this test. The expected child size range passed to
			// checkChildOrders below is 1 to 25, not 10.
			riceOrderDef["show_quantity"] = 10;
			var order = OrderDefinitionUtilities.create_base_order(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
			// The algo travels with the base order as serialised JSON text.
			order.Algo = riceOrderDef.ToString();

			// Sends the parent for 25 lots at 21 ticks below the bid, which is under the lowest
			// seeded bid at 19 ticks down. With a tick of 0.05 that price is 18.95.
			var riceOrderResponse = await OrderUtilities.send_order(_order_service, order, bidPrice - tickSize*21,25);
			Assert.IsTrue(riceOrderResponse.success, "Failed to send rice order request.");
			// The parent must be the only matching row and be Working. The ?? fallback turns a
			// missing result into an empty sequence, so the assertion below reports the failure
			// instead of throwing.
			var riceOrderImmutables = (await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => (rows.Count(o => o.Key == riceOrderResponse.value.OrderKey &&
							 o.HasState &&
							 o.State.Status == OrderStatus.Working) == 1),
				rows => (rows.Where(o => o.Key == riceOrderResponse.value.OrderKey)))).result ?? Enumerable.Empty<OrderRecordImmutable>();
			Assert.IsTrue(riceOrderImmutables.Count() == 1, "RIceberg order should have been 'working'");

			var parentOrder = riceOrderImmutables.First();	
			// Added so the final cancel_orders call covers the parent as well as the seeded
			// orders.
			test_orders.Add(parentOrder);

			// Must finish before the completion wait. It only returns after child fills totalling
			// exactly 25 lots, which is the whole parent quantity.
			await checkChildOrders(1, 25, askOrderDef, bidPrice, tickSize, bidOrderIds); 
			// Looks up the parent by key again and requires its status to be Completed now that
			// every lot has been filled.
			var completedOrders = await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => (rows.Count(o => o.Key == riceOrderResponse.value.OrderKey &&
							   o.HasState && 
							   o.State.Status == OrderStatus.Completed) == 1),
				rows => (rows.Where(o => o.Key == riceOrderResponse.value.OrderKey &&
							   o.State.Status == OrderStatus.Completed)));

			Assert.IsTrue((completedOrders.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "RIceberg order should have been 'completed.'");
			// Cleanup of everything collected in test_orders. The crossing sells are not
			// collected, as each has already completed.
			Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Failed to cancel test orders.");
		}

		/// <summary>
		/// Fills only the first child, cancels the parent, and expects the child that then works
		/// one tick lower to end up Canceled too.
		/// </summary>
		[Test(Timeout = 2*60)]
		public async Task test_rice_cancel_parent() {
			var riceOrderDef = OrderDefinitionUtilities.getAlgoDefinition(algoDefService, "RIceberg", true);
			var bidPrice = 20;
			
			double tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
			var askPrice = bidPrice + tickSize;

			var bidOrderDef  = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
			var askOrderDef  = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
			var bidOrderIds = await prepareOrders(askPrice, bidPrice, askOrderDef, bidOrderDef, securityImmutable, tickSize);


			riceOrderDef["show_quantity"] = 10;
			var order = OrderDefinitionUtilities.create_base_order(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
			order.Algo = riceOrderDef.ToString();

			var riceOrderResponse = await OrderUtilities.send_order(_order_service, order, bidPrice - tickSize*21,25);
			Assert.IsTrue(riceOrderResponse.success, "Failed to send rice order request.");
			// Same parent-working check as the other tests. The single matching record is reused
			// below as the list passed to cancel_orders.
			var riceOrderImmutables = (await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => (rows.Count(o => o.Key == riceOrderResponse.value.OrderKey && 
							 o.HasState && 
							 o.State.Status == OrderStatus.Working) == 1),
				rows => (rows.Where(o => o.Key == riceOrderResponse.value.OrderKey)))).result ?? Enumerable.Empty<OrderRecordImmutable>();
			Assert.IsTrue(riceOrderImmutables.Count() == 1, "RIceberg order should have been 'working'");
			var parentOrder = riceOrderImmutables.First();	
			test_orders.Add(parentOrder);

			// Searches for the first child at bidPrice, excluding the seeded bid there by key. The
			// wait accepts one or more matches, but the assertion that follows demands exactly
			// one.
			var iceOrder = (await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => (rows.Count(o => o.HasState && 
							   o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible &&
							   o.State.Status == OrderStatus.Working &&
							   TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize) &&
							   !bidOrderIds.Contains(o.Key)) >= 1),
				rows => (rows.Where(o => o.HasState && 
							   o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible &&
							   o.State.Status == OrderStatus.Working &&
							   TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize) &&
							   !bidOrderIds.Contains(o.Key))))).result ?? Enumerable.Empty<OrderRecordImmutable>();
			Assert.IsTrue(iceOrder.Count() == 1, $"There are more/less orders than expected. {iceOrder.Count()}");
			var childOrder = iceOrder.First();

			// Only bounded by the parent's 25 lots here. show_quantity is not used to check the
			// size.
			var childQty = childOrder.State.Quantity;
			Assert.IsTrue(childQty >= 1 && childQty <= 25, "Unexpected qty of child order.");

			// A sell of childQty+1 at bidPrice is sized to consume both the child and the seeded
			// 1-lot bid at that price; for example, a 10-lot child draws an 11-lot sell.
			var askFillOrderResponse = await OrderUtilities.send_order(_order_service, askOrderDef, bidPrice, childQty+1);
			Assert.IsTrue(askFillOrderResponse.success, "Failed to send order to cross rice child.");

			// Requiring the sell itself to be Completed at bidPrice shows it traded its full
			// quantity there.
			Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => 
					(rows.Count(o => o.Key == askFillOrderResponse.value.OrderKey &&
							   o.HasState && 
							   o.State.Status == OrderStatus.Completed &&
							   TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize)) == 1),
				rows => (rows.Where(o => o.Key == askFillOrderResponse.value.OrderKey)))).result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "Ask order should have been 'completed'");

			// Counts every completed non-visible order at bidPrice, with no key exclusion. The
			// expected 3 are the child, the crossing sell and the seeded 1-lot bid.
			var bidFillOrders = (await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => 
					(rows.Count(o => o.HasState && 
							   o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible &&
							   o.State.Status == OrderStatus.Completed && 
							   TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize)) >= 1),
				rows => (rows.Where(o => o.HasState && 
							   o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible &&
							   o.State.Status == OrderStatus.Completed && 
							   TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize)))
			)).result ?? Enumerable.Empty<OrderRecordImmutable>();
			Assert.IsTrue(bidFillOrders.Count() == 3, $"There should be 3 'completed' orders. Actual qty is {bidFillOrders.Count()}");

			// Cancels the parent only, through the one-record list found earlier. Its children are
			// left to the algo.
			Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, riceOrderImmutables)); 

			// The parent itself must report Canceled.
			Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => 
					(rows.Count(o => o.Key == riceOrderResponse.value.OrderKey &&
							   o.HasState && 
							   o.State.Status == OrderStatus.Canceled) == 1),
				rows => (rows.Where(o => o.Key == riceOrderResponse.value.OrderKey &&
							   o.State.Status == OrderStatus.Canceled)))).result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "RIceberg order should have been 'Canceled.'");

			// The replacement child, expected one tick below the first, must have been canceled
			// along with the parent. Only canceled non-visible orders at bidPrice minus one tick
			// are matched.
			var bidChildren = (await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => 
					(rows.Count(o => o.HasState && 
							   o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible &&
							   o.State.Status == OrderStatus.Canceled &&
							   TestUtils.test_price_equality(o.State.Price, bidPrice - tickSize, tickSize)) >= 1),
				rows => (rows.Where(o => o.HasState && 
							   o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible &&
							   o.State.Status == OrderStatus.Canceled &&
							   TestUtils.test_price_equality(o.State.Price, bidPrice - tickSize, tickSize)))
			)).result ?? Enumerable.Empty<OrderRecordImmutable>();
			Assert.IsTrue(bidChildren.Count() == 1, $"There should be 1 cancelled child. Actual qty is {bidChildren.Count()}");
		
			// test_orders still holds the parent, which is already canceled at this point.
			Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Failed to cancel test orders.");
		}

		/// <summary>
		/// Same opening as test_rice_cancel_parent, but here the working second child is canceled
		/// directly, and the parent is expected to end up Canceled as a result.
		/// </summary>
		[Test(Timeout = 2*60)]
		public async Task test_rice_cancel_child() {
			var riceOrderDef = OrderDefinitionUtilities.getAlgoDefinition(algoDefService, "RIceberg", true);
			var bidPrice = 20;
			
			double tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
			// A fixed ask price rather than bid plus one tick. prepareOrders checks the ask with
			// the tick size looked up at this price.
			var askPrice = 20.25;

			var bidOrderDef  = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
			var askOrderDef  = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
			var bidOrderIds = await prepareOrders(askPrice, bidPrice, askOrderDef, bidOrderDef, securityImmutable, tickSize);

			riceOrderDef["show_quantity"] = 10;

			var order = OrderDefinitionUtilities.create_base_order(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
			order.Algo = riceOrderDef.ToString();

			var riceOrderResponse = await OrderUtilities.send_order(_order_service, order, bidPrice - tickSize*21,25);
			Assert.IsTrue(riceOrderResponse.success, "Failed to send rice order request.");
			var riceOrderImmutables= (await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => (rows.Count(o => o.Key == riceOrderResponse.value.OrderKey &&
							 o.HasState && 
							 o.State.Status == OrderStatus.Working) == 1),
				rows => (rows.Where(o => o.Key == riceOrderResponse.value.OrderKey)))).result ?? Enumerable.Empty<OrderRecordImmutable>();
			Assert.IsTrue(riceOrderImmutables.Count() == 1, "RIceberg order should have been 'working'");
			var parentOrder = riceOrderImmutables.First();	
			test_orders.Add(parentOrder);

			// First-child lookup identical to the cancel-parent test: exactly one non-visible
			// working order at bidPrice that is not a seeded bid.
			var iceOrder = (await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => (rows.Count(o => o.HasState && 
							   o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible &&
							   o.State.Status == OrderStatus.Working &&
							   TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize) &&
							   !bidOrderIds.Contains(o.Key)) >= 1),
				rows => (rows.Where(o => o.HasState && 
							   o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible &&
							   o.State.Status == OrderStatus.Working &&
							   TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize) &&
							   !bidOrderIds.Contains(o.Key))))).result ?? Enumerable.Empty<OrderRecordImmutable>();
			Assert.IsTrue(iceOrder.Count() == 1, $"There are more/less orders than expected. {iceOrder.Count()}");
			var childOrder = iceOrder.First();

			var childQty = childOrder.State.Quantity;
			Assert.IsTrue(childQty >= 1 && childQty <= 25, "Unexpected qty of child order.");

			// Sized childQty+1 so that both the child and the seeded 1-lot bid at bidPrice are
			// taken.
			var askFillOrderResponse = await OrderUtilities.send_order(_order_service, askOrderDef, bidPrice, childQty+1);
			Assert.IsTrue(askFillOrderResponse.success, "Failed to send order to cross rice child.");

			Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => 
					(rows.Count(o => o.Key == askFillOrderResponse.value.OrderKey &&
							   o.HasState && 
							   o.State.Status == OrderStatus.Completed &&
							   TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize)) == 1),
				rows => (rows.Where(o => o.Key == askFillOrderResponse.value.OrderKey)))).result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "Ask order should have been 'completed'");

			// As in the rounds of checkChildOrders, the child, the crossing sell and the seeded
			// bid must all show Completed at bidPrice.
			var bidFillOrders = (await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => 
					(rows.Count(o => o.HasState && 
							   o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible &&
							   o.State.Status == OrderStatus.Completed && 
							   TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize)) >= 1),
				rows => (rows.Where(o => o.HasState && 
							   o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible &&
							   o.State.Status == OrderStatus.Completed && 
							   TestUtils.test_price_equality(o.State.Price, bidPrice, tickSize)))
			)).result ?? Enumerable.Empty<OrderRecordImmutable>();
			Assert.IsTrue(bidFillOrders.Count() == 3, $"There should be 3 'completed' orders. Actual qty is {bidFillOrders.Count()}");

			// Here children are told apart by a non-zero ParentKey rather than by excluding
			// bidOrderIds. The lookup targets the working second child one tick below bidPrice.
			var bidChildren = (await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => 
					(rows.Count(o => o.HasState && o.ParentKey != 0u &&
							   o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible &&
							   o.State.Status == OrderStatus.Working && 
							   TestUtils.test_price_equality(o.State.Price, bidPrice - tickSize, tickSize)) >= 1),
				rows => (rows.Where(o => o.HasState && o.ParentKey != 0u &&
							   o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible &&
							   o.State.Status == OrderStatus.Working && 
							   TestUtils.test_price_equality(o.State.Price, bidPrice - tickSize, tickSize)))
			)).result ?? Enumerable.Empty<OrderRecordImmutable>();
			Assert.IsTrue(bidChildren.Count() == 1, $"There should be 1 'working' order. Actual qty is {bidChildren.Count()}");

			// Cancels only the child record. The parent is never canceled directly in this test.
			Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, bidChildren)); 

			// The parent must reach Canceled purely as a consequence of its child being canceled.
			Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => 
					(rows.Count(o => o.Key == riceOrderResponse.value.OrderKey &&
							   o.HasState && o.State.Status == OrderStatus.Canceled) == 1),
				rows => (rows.Where(o => o.Key == riceOrderResponse.value.OrderKey &&
							   o.State.Status == OrderStatus.Canceled)))).result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "RIceberg order should have been 'Canceled.'");

			Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Failed to cancel test orders.");

		}

		/// <summary>
		/// Turns show_entire_parent_quantity off and sets show_quantity to 9, then expects
		/// 9-lot-bounded children to fill the 25 lots, for example 9, 9 and 7.
		/// </summary>
		[Test(Timeout = 2*60)]
		public async Task test_rice_buy_entire_false() {
			var riceOrderDef = OrderDefinitionUtilities.getAlgoDefinition(algoDefService, "RIceberg", true);
			var bidPrice = 20;
			
			double tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
			var askPrice = bidPrice + tickSize;

			var bidOrderDef  = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
			var askOrderDef  = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
			var bidOrderIds = await prepareOrders(askPrice, bidPrice, askOrderDef, bidOrderDef, securityImmutable, tickSize);
			
			// Set explicitly to false, in contrast to the two randomised tests, which set it to
			// true.
			riceOrderDef["show_entire_parent_quantity"]=false;
			riceOrderDef["show_quantity"] = 9;
			var order = OrderDefinitionUtilities.create_base_order(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
			order.Algo = riceOrderDef.ToString();

			// Same 25-lot parent at 21 ticks below the bid as in every other test. Only the algo
			// JSON differs.
			var riceOrderResponse = await OrderUtilities.send_order(_order_service, order, bidPrice - tickSize*21,25);
			Assert.IsTrue(riceOrderResponse.success, "Failed to send rice order request.");
			var riceOrderImmutables = (await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => (rows.Count(o => o.Key == riceOrderResponse.value.OrderKey &&
							 o.HasState &&
							 o.State.Status == OrderStatus.Working) == 1),
				rows => (rows.Where(o => o.Key == riceOrderResponse.value.OrderKey)))).result ?? Enumerable.Empty<OrderRecordImmutable>();
			Assert.IsTrue(riceOrderImmutables.Count() == 1, "RIceberg order should have been 'working'");
			var parentOrder = riceOrderImmutables.First();	
			test_orders.Add(parentOrder);

			// The upper bound 9 matches show_quantity. The child that brings the total to 25 is
			// exempt from the range check.
			await checkChildOrders(1, 9, askOrderDef, bidPrice, tickSize, bidOrderIds); 
			
			// Completion is checked only after all child rounds, as in the simple buy test.
			var completedOrders = await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => (rows.Count(o => o.Key == riceOrderResponse.value.OrderKey &&
							   o.HasState && 
							   o.State.Status == OrderStatus.Completed) == 1),
				rows => (rows.Where(o => o.Key == riceOrderResponse.value.OrderKey &&
							   o.State.Status == OrderStatus.Completed))); 
			Assert.IsTrue((completedOrders.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "RIceberg order should have been 'completed.'");

			Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Failed to cancel test orders.");
		}

		/// <summary>
		/// With show_quantity 0 and child.rand_max 5, each child except the last must be 1 to 5
		/// lots, so at least five rounds are needed for 25 lots.
		/// </summary>
		[Test(Timeout = 2*60)]
		public async Task test_rice_buy_entire_rand_max() {
			var riceOrderDef = OrderDefinitionUtilities.getAlgoDefinition(algoDefService, "RIceberg", true);
			var bidPrice = 20;
			
			double tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
			var askPrice = bidPrice + tickSize;

			var bidOrderDef  = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
			var askOrderDef  = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
			var bidOrderIds = await prepareOrders(askPrice, bidPrice, askOrderDef, bidOrderDef, securityImmutable, tickSize);

			riceOrderDef["show_entire_parent_quantity"]=true;
			riceOrderDef["show_quantity"] = 0;
			// Writes into the nested child object of the definition, so the fetched definition
			// must contain a child entry.
			riceOrderDef["child"]["rand_max"] = 5;
		
			var order = OrderDefinitionUtilities.create_base_order(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user); 
			order.Algo = riceOrderDef.ToString();

			var riceOrderResponse = await OrderUtilities.send_order(_order_service, order, bidPrice - tickSize*21,25);
			Assert.IsTrue(riceOrderResponse.success, "Failed to send rice order request.");
			var riceOrderImmutables= (await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => (rows.Count(o => o.Key == riceOrderResponse.value.OrderKey &&
							 o.HasState &&
							 o.State.Status == OrderStatus.Working) == 1),
				rows => (rows.Where(o => o.Key == riceOrderResponse.value.OrderKey)))).result ?? Enumerable.Empty<OrderRecordImmutable>();
			Assert.IsTrue(riceOrderImmutables.Count() == 1, "RIceberg order should have been 'working'");
			var parentOrder = riceOrderImmutables.First();	
			test_orders.Add(parentOrder);

			// minSize 1 and maxSize 5 mirror the rand_max set above.
			await checkChildOrders(1, 5, askOrderDef, bidPrice, tickSize, bidOrderIds); 
			
			var completedOrders = await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => (rows.Count(o => o.Key == riceOrderResponse.value.OrderKey &&
							   o.HasState && 
							   o.State.Status == OrderStatus.Completed) == 1),
				rows => (rows.Where(o => o.Key == riceOrderResponse.value.OrderKey &&
							   o.State.Status == OrderStatus.Completed))); 
			Assert.IsTrue((completedOrders.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "RIceberg order should have been 'completed.'");

			Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Failed to cancel test orders.");
		}

		/// <summary>
		/// With child.rand_max 0 and child.rand_min 10, each child except the last must be 10 to 25
		/// lots. For example, 12 then 13 passes, and so does 15 then 10.
		/// </summary>
		[Test(Timeout = 2*60)]
		public async Task test_rice_buy_rand_min() {
			var riceOrderDef = OrderDefinitionUtilities.getAlgoDefinition(algoDefService, "RIceberg", true);
			var bidPrice = 20;

			double tickSize = TestUtils.ticksize(securityImmutable.Value.ContractSpec, bidPrice);
			var askPrice = bidPrice + tickSize;

			var bidOrderDef  = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user);
			var askOrderDef  = OrderDefinitionUtilities.create_limit_order_def(securityImmutable.Value.Id, Side.Sell, _test_account, _test_user);
			var bidOrderIds = await prepareOrders(askPrice, bidPrice, askOrderDef, bidOrderDef, securityImmutable, tickSize);
			
			
			riceOrderDef["show_entire_parent_quantity"]=true;
			riceOrderDef["show_quantity"] = 0;
			riceOrderDef["child"]["rand_max"] = 0;
			// rand_max is zeroed first, so the lower bound set here is the only random size
			// setting the test relies on.
			riceOrderDef["child"]["rand_min"]= 10;
			var order = OrderDefinitionUtilities.create_base_order(securityImmutable.Value.Id, Side.Buy, _test_account, _test_user); 
			order.Algo = riceOrderDef.ToString();

			var riceOrderResponse = await OrderUtilities.send_order(_order_service, order, bidPrice - tickSize*21,25);
			Assert.IsTrue(riceOrderResponse.success, "Failed to send rice order request.");
			var riceOrderImmutables = (await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => (rows.Count(o => o.Key == riceOrderResponse.value.OrderKey &&
							 o.HasState &&
							 o.State.Status == OrderStatus.Working) == 1),
				rows => (rows.Where(o => o.Key == riceOrderResponse.value.OrderKey)))).result ?? Enumerable.Empty<OrderRecordImmutable>();
			Assert.IsTrue(riceOrderImmutables.Count() == 1, "RIceberg order should have been 'working'");
			var parentOrder = riceOrderImmutables.First();	
			test_orders.Add(parentOrder);

			// A remainder under 10 can still pass, because the child that completes the 25 lots is
			// not range-checked.
			await checkChildOrders(10, 25, askOrderDef, bidPrice, tickSize, bidOrderIds); 
			
			var completedOrders = await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => (rows.Count(o => o.Key == riceOrderResponse.value.OrderKey &&
							   o.HasState && 
							   o.State.Status == OrderStatus.Completed) == 1),
				rows => (rows.Where(o => o.Key == riceOrderResponse.value.OrderKey &&
							   o.State.Status == OrderStatus.Completed))); 
			Assert.IsTrue((completedOrders.result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "RIceberg order should have been 'completed.'");

			Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, test_orders), "Failed to cancel test orders.");
		}

		/// <summary>
		/// Drives the parent to a full fill one child at a time. Round k expects a single
		/// non-visible working child k ticks below bidPrice, crosses it, and checks the three
		/// resulting completions. The target of 25 is fixed here and matches the quantity every
		/// test sends.
		/// </summary>
		private async Task checkChildOrders(uint minSize, uint maxSize,OrderDefinition askOrderDef, double bidPrice, double tickSize, List<uint> bidOrderIds) {
			// Running sum of child quantities. The loop and the final assertion both test it
			// against 25.
			long totalQty = 0;
			// Round counter, and also the number of ticks below bidPrice at which the current
			// child is expected.
			int priceMultiplierChild = 0;
			// Exits once the children sum to 25 or more. An overshoot is caught by the assertion
			// after the loop.
			while (totalQty < 25) {
				// With a tick of 0.05 the rounds expect 20.00, 19.95, 19.90 and so on, matching
				// the seeded bid levels.
				double expectedChildPrice = bidPrice - priceMultiplierChild * tickSize;
				// Excludes seeded bids by key, since one rests at every level a child is expected.
				var iceOrder = (await OrderUtilities.wait_for_filtered_orders(
					_order_service,
					rows => (rows.Count(o => o.HasState && 
								   o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible &&
								   o.State.Status == OrderStatus.Working &&
								   TestUtils.test_price_equality(o.State.Price, expectedChildPrice, tickSize)  &&
								   !bidOrderIds.Contains(o.Key)) >= 1),
					rows => (rows.Where(o => o.HasState &&
								   o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible &&
								   o.State.Status == OrderStatus.Working &&
									   TestUtils.test_price_equality(o.State.Price, expectedChildPrice, tickSize) &&
								   !bidOrderIds.Contains(o.Key))))).result ?? Enumerable.Empty<OrderRecordImmutable>();
					 
				Assert.IsTrue(iceOrder.Count() == 1, $"There are more/less orders than expected. {iceOrder.Count()}");
				var childOrder = iceOrder.First();
				
				
				var childQty = childOrder.State.Quantity;
				// Accumulated before the range check so that the round that completes the parent
				// can be recognised.
				totalQty += childQty;
				
				// With show_quantity 10: 10 (total 10, checked), 10 (total 20, checked), 5 (total
				// 25, not checked).
				if (totalQty < 25) {
					Assert.IsTrue(childQty >= minSize && childQty <= maxSize, "Unexpected qty of child order.");
				}
				
				// childQty+1 lots at the child's price, enough to trade against the child and the
				// 1-lot seeded bid there.
				var askFillOrderResponse = await OrderUtilities.send_order(_order_service, askOrderDef, expectedChildPrice, childQty+1);
				Assert.IsTrue(askFillOrderResponse.success, "Failed to send order to cross rice child.");
				
				// The sell must be fully Completed at the expected price, not just partly filled.
				Assert.IsTrue(((await OrderUtilities.wait_for_filtered_orders(
					_order_service,
					rows => 
						(rows.Count(o => o.Key == askFillOrderResponse.value.OrderKey &&
								   o.HasState && 
								   o.State.Status == OrderStatus.Completed &&
								   TestUtils.test_price_equality(o.State.Price, expectedChildPrice, tickSize)) == 1),
					rows => (rows.Where(o => o.Key == askFillOrderResponse.value.OrderKey)))).result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() == 1, "Ask order should have been 'completed'");
				
				// No key exclusion here, so the seeded bid counts towards the three completed
				// orders, together with the child and the sell.
				var bidFillOrders = (await OrderUtilities.wait_for_filtered_orders(
					_order_service,
					rows => 
						(rows.Count(o => o.HasState && 
								   o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible &&
								   o.State.Status == OrderStatus.Completed && 
								   TestUtils.test_price_equality(o.State.Price, expectedChildPrice, tickSize)) >= 1),
					rows => (rows.Where(o => o.HasState && 
								   o.State.DisplayStatus != OrderState.Types.DisplayStatus.Visible &&
								   o.State.Status == OrderStatus.Completed && 
								   TestUtils.test_price_equality(o.State.Price, expectedChildPrice, tickSize)))
				)).result ?? Enumerable.Empty<OrderRecordImmutable>();
				Assert.IsTrue(bidFillOrders.Count() == 3, $"There should be 3 'completed' orders. Actual qty is {bidFillOrders.Count()}");

				// After this level's bid and child are gone, the next child is expected one tick
				// lower, where the next seeded bid rests.
				priceMultiplierChild++;
			}
			// Catches the case where the last child pushed the total past 25.
			Assert.IsTrue(totalQty == 25, $"Total qty of child orders is {totalQty} expected: 25");
		}

		/// <summary>
		/// Seeds the book: a 10-lot sell at askPrice, then twenty 1-lot buys stepping down one tick
		/// from bidPrice, each confirmed Working before the next is sent. All of them go into
		/// test_orders, and the buy keys are returned so that child lookups can skip them.
		/// </summary>
		private async Task<List<uint>> prepareOrders(double askPrice, double bidPrice, OrderDefinition askOrderDef, OrderDefinition bidOrderDef, SecurityImmutable? security, double tickSize) {
			var askOrderResponse = await OrderUtilities.send_order(_order_service, askOrderDef, askPrice, 10);
			Assert.IsTrue(askOrderResponse.success, "failed to send order request.");
			// The ask's price check uses the tick size looked up at askPrice from the passed
			// security, not the tickSize argument.
			var askImmutableResp = (await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => (rows.Count(o => o.Key == askOrderResponse.value.OrderKey && 
							   o.HasState && 
							   o.State.Status == OrderStatus.Working && 
							   TestUtils.test_price_equality(o.State.Price, askPrice, TestUtils.ticksize(security.Value.ContractSpec, askPrice))) == 1),
				rows => (rows.Where(o => o.Key == askOrderResponse.value.OrderKey)))).result ?? Enumerable.Empty<OrderRecordImmutable>();
			Assert.IsTrue(askImmutableResp.Count() == 1, "Ask order should have been 'working'");
			var askOrder = askImmutableResp.First();
			// Registered for cancellation at the end of the calling test.
			test_orders.Add(askOrder);
			
			var bidOrderIds = new List<uint>();
			
			// Takes the values 0, -1, ..., -19, so exactly twenty bids are placed before the loop
			// stops at -20.
			int priceModifierChild = 0;
			while (priceModifierChild > -20) {
				// For example, modifier -3 with a tick of 0.05 gives 19.85.
				double orderPrice = bidPrice + (tickSize)*priceModifierChild;
				// Each seeded bid is 1 lot, which is why a crossing sell is one lot larger than
				// the child.
				var bidOrderResponse = await OrderUtilities.send_order(_order_service, bidOrderDef, orderPrice, 1);
				Assert.IsTrue(bidOrderResponse.success, "failed to send order request.");
				var bidImmutableResp = (await OrderUtilities.wait_for_filtered_orders(
					_order_service,
					rows => (rows.Count(o => o.Key == bidOrderResponse.value.OrderKey && 
								   o.HasState && 
								   o.State.Status == OrderStatus.Working &&
								   TestUtils.test_price_equality(o.State.Price, orderPrice, tickSize)) == 1),
					rows => (rows.Where(o => o.Key == bidOrderResponse.value.OrderKey)))).result ?? Enumerable.Empty<OrderRecordImmutable>();
				Assert.IsTrue(bidImmutableResp.Count() == 1, "Bid order should have been 'working'");
				
				var bidOrder = bidImmutableResp.First();
				
				// Kept in both lists: test_orders for the final cancel, and bidOrderIds for
				// excluding these orders by key.
				test_orders.Add(bidOrder);
				bidOrderIds.Add(bidOrder.Key);
				priceModifierChild--;
			}
			return bidOrderIds;
		}
	}
}
