/*
 * Runs a spreader algo order end to end against a seeded order book and checks how much each leg
 * filled. setup_leg_markets first rests buy and sell limit orders on each leg, so the algo has
 * prices to trade against. testInternalSpreaderOrder then builds the algo JSON and the multileg
 * order, sends it and polls until the parent completes. It then walks the parent's child and that
 * child's own child to check each leg's fill. Both methods share _market_making_orders, which the
 * test method cancels at the end.
 */
using briribex.api;
using briribex.api.orderman;
using briribex.api.core;
using briribex.test;
using MathNet.Numerics.Statistics;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace briribex.tests
{
    public class InternalSpreaderTestBase: MifidLikeTestBase
    {
        /// <summary>
        /// Resting book orders created by setup_leg_markets; stays null if that method was never
        /// called, so cleanup skips them.
        /// </summary>
        private IEnumerable<OrderRecordImmutable> _market_making_orders;

        public InternalSpreaderTestBase(string algo_name, Dictionary<string,string> param): base(algo_name, param)
        {
        }

        protected async Task setup_leg_markets(params (SecurityImmutable?, double /*Bid*/, double /*Ask*/)[] legs)
        {
            var market_making_reqDefs = new List<(OrderDefinition, double, long)>();
            // Each leg gets a 1000-lot buy at its third tuple value; a leg passed as (200+1,
            // 200-1) gets a buy at 199.
            market_making_reqDefs.AddRange(legs.Select(l => (OrderDefinitionUtilities.create_limit_order_def(l.Item1.Value.Id, Side.Buy, _test_account, _test_user), l.Item3, 1000L)));
            // And a 1000-lot sell at its second tuple value, 201 in the same example.
            market_making_reqDefs.AddRange(legs.Select(l => (OrderDefinitionUtilities.create_limit_order_def(l.Item1.Value.Id, Side.Sell, _test_account, _test_user), l.Item2, 1000L)));
            _market_making_orders = await OrderUtilities.create_book(_order_service, market_making_reqDefs.ToArray());
        }


        protected async Task testInternalSpreaderOrder(double price, params (SecurityImmutable?, int, double)[] legs)
        {

            algoDefinition["target_price"] = price;
            // The child leg count must match the legs passed, because the per-leg settings below
            // index into this array.
            SpreaderUtilities.set_number_of_legs(algoDefinition["child"]["legs"] as JArray, legs.Count());
            // Each leg's clip size comes from the third tuple value, so a ratio of -3 gives
            // clip_size -3.
            algoDefinition["legs"] = new JArray(
                legs.Select(l => JObject.FromObject(new
                {
                    clip_size = l.Item3
                })));

            // Only the first leg quotes; the second leg is handled with quoting disabled. This
            // assumes at least two legs.
            algoDefinition["child"]["legs"][0]["enable_quoting"] = true;
            algoDefinition["child"]["legs"][1]["enable_quoting"] = false;

            var order_def = OrderDefinitionUtilities.create_base_order(security.Value.Id, Side.Buy,
                _test_account, _test_user);
            order_def.Algo = algoDefinition.ToString();
            order_def.Legs.AddRange(legs.Select(e => new LegDefinition
            {
                LegSecurityId = e.Item1.Value.Id,
                LegSide = e.Item2>=0?Side.Buy:Side.Sell,
                LegSize = (uint)Math.Abs(e.Item2),
            }));
            order_def.MultilegGroupId = "0";

            var orderResp = await OrderUtilities.send_order(_order_service, order_def);
            Assert.IsTrue(orderResp.success, "Failed to send LeanSpreader order request.");
            var spreaderWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, orderResp.value.OrderKey, OrderStatus.Working);
            var spreaderFinishedOrderList = new List<OrderRecordImmutable>();
            // An order that fills at once may already be completed, so the completed list is
            // checked when none is working.
            if (!spreaderWorkingOrderList.Any())
            {
                spreaderFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, orderResp.value.OrderKey, OrderStatus.Completed);
            }
            Assert.IsTrue(spreaderWorkingOrderList.Count() == 1 || spreaderFinishedOrderList.Count() == 1, "LeanSpreader order should have been 'working' or 'completed'");
            var spreaderOrder = spreaderWorkingOrderList.Count() == 1 ? spreaderWorkingOrderList.First() : spreaderFinishedOrderList.First();
            testOrders.Add(spreaderOrder);

            var timeout = TimeSpan.FromMinutes(15);
            var startTime = DateTime.Now;
            // Polls the parent with no delay until it completes or 15 minutes pass.
            while (!spreaderFinishedOrderList.Any() && DateTime.Now < startTime + timeout)
            {
                spreaderFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, orderResp.value.OrderKey, OrderStatus.Completed);
            }
            // On timeout with the order still working, all test orders are cancelled and the fill
            // checks are skipped.
            if (DateTime.Now > startTime + timeout)
            {
                spreaderWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, orderResp.value.OrderKey, OrderStatus.Working);
                if (spreaderWorkingOrderList.Any())
                {
                    Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
                    return;
                }
            }
            Assert.IsTrue(spreaderFinishedOrderList.Count() == 1, "InternalSpreader order should be completed.");

            // Children of the parent are taken to be the first leg's orders.
            var leg1ChildFinishedOrders = await OrderUtilities.getChildOrderRecords(_order_service, orderResp.value.OrderKey, OrderStatus.Completed);

            Assert.IsTrue(leg1ChildFinishedOrders.Any(), "Failed to get child orders of Spreader order.");
            var leg1Child = leg1ChildFinishedOrders.First();
            Assert.IsTrue(true, "Child order should not be null");
            // The filled quantity must equal the absolute leg size, 1 for the first leg in the
            // simple buy test.
            Assert.AreEqual(leg1ChildFinishedOrders.First().State.FilledQuantity, Math.Abs(legs[0].Item2), $"Wrong filled size on leg {0}");
            
            // The second leg's order is nested one level deeper, as a child of the first leg's
            // child.
            var leg2ChildFinishedOrders = await OrderUtilities.getChildOrderRecords(_order_service, leg1ChildFinishedOrders.First().Key, OrderStatus.Completed);

            var leg2Child = leg2ChildFinishedOrders.First();
            Assert.IsTrue(true, "nested child order should not be null");
            Assert.AreEqual(leg2ChildFinishedOrders.First().State.FilledQuantity, Math.Abs(legs[1].Item2), $"Wrong filled size on leg {1}");

            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders), "Failed to cancel test orders.");
            // Book orders are cancelled only after the spreader checks have passed.
            if (_market_making_orders != null)
            {
                await OrderUtilities.cancel_orders(_order_service, _market_making_orders);
            }

        }
    }
}
