/*
 * Three system tests check how a spreader order's hedge leg reacts to pre-hedge and post-hedge
 * settings. All three call setup_spreader_tests, fetch two securities, build a shared product with
 * SpreaderUtilities.CommonSetupTwo and send a baseline spreader order to record the default
 * quoting and hedging prices. They then write a parameter object into the hedge leg JSON returned
 * by get_hedge_leg and build a second spreader definition from that same product. Because the
 * definition is built after the JSON is changed, the second order carries the new settings.
 * Expected hedge prices are the base hedge price shifted by a tick count times TestUtils.ticksize.
 */
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.api.synthetic;
using briribex.tests.utils;
using briribex.test;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace briribex.tests
{
    public partial class SpreaderTests : SystemTestBase
    {


        /// <summary>
        /// Pre-hedge "pay less" case. The baseline order completes at 18.5 and 18.3. The second
        /// order must keep working with its hedge child 15 ticks better than 18.3, and that child
        /// must survive cancelling the parent.
        /// </summary>
        [Test(Timeout = 30)]
        public async Task spreader_test_pre_hedge_pay_less()
        {
            // This runs before the services and test fields below are used, so every test calls it
            // first.
            setup_spreader_tests();

            // These are the prices the baseline children are expected to reach. They come from the
            // product built by CommonSetupTwo, not from the order definition.
            var quotingPrice = 18.5;

            var hedgingPrice = 18.3;

            // The same symbol and the (3u, 7u) pair are used in all three tests.
            // securities.Item1.ContractSpec later supplies the tick size for every derived price.
            var securities = await SpreaderUtilities.GetSecuritiesForCommonSetup(_md_service, test_symbols.Item2, (3u, 7u));

            // The result is used in two ways: Item1 is searched later as a list of order records,
            // and Item2's two members feed create_spreader_order_def. Item2.Item2 is also the
            // object whose hedge leg gets mutated.
            var setupProduct = await SpreaderUtilities.CommonSetupTwo(_order_service, _synthetic_service, securities,
                _test_account, _test_user);

            // send a spreader order
            var spreaderOrder1 = OrderDefinitionUtilities.create_spreader_order_def(setupProduct.Item2.Item1, Side.Buy,
                setupProduct.Item2.Item2, _test_account, _test_user);

            // The -0.2 and 1 are the same as for the second order here, so any change in the hedge
            // child's price comes only from the pre-hedge JSON.
            var spreaderOrder1Response = await OrderUtilities.send_order(_order_service, spreaderOrder1, -0.2, 1);

            Assert.IsTrue(spreaderOrder1Response.success, "Failed to send spreader order");

            // This blocking two-second wait gives the baseline order time to finish before its
            // status is checked.
            System.Threading.Thread.Sleep(2000);

            // verify_order_status returns a pair: a success flag in Item1 and the order record in
            // Item2. Only the flag is needed here.
            var verifySpreaderOrder1 = await verify_order_status(spreaderOrder1Response.value.OrderKey, OrderStatus.Completed);
            Assert.IsTrue(verifySpreaderOrder1.Item1, "Spreader order is not completed.");

            // The same parent key is checked for two different prices. This relies on
            // verify_child_order_price finding any child at the given price, with 10 passed as its
            // last argument.
            Assert.IsTrue(await verify_child_order_price(spreaderOrder1Response.value.OrderKey, quotingPrice, 10),
                "Quoting order incorrect or not found");

            Assert.IsTrue(await verify_child_order_price(spreaderOrder1Response.value.OrderKey, hedgingPrice, 10),
                "Hedging order incorrect or not found");

            // now, set up a spreader order with pre hedge paying less
            var payLessTicks = 15;
            // The assigned object nests a second pre_hedge_params holding pay_less_ticks and a
            // one-second timeout. It replaces any earlier value under that key on the hedge leg.
            get_hedge_leg(setupProduct.Item2.Item2)["pre_hedge_params"] =
                JObject.FromObject(new {pre_hedge_params = new {pay_less_ticks = payLessTicks, timeout = new {seconds = 1u}}});

            // This definition is built after the JSON assignment, so unlike spreaderOrder1 it
            // includes the pre-hedge settings.
            var spreaderOrder2 = OrderDefinitionUtilities.create_spreader_order_def(setupProduct.Item2.Item1, Side.Buy,
                setupProduct.Item2.Item2, _test_account, _test_user);

            var spreaderOrder2Response = await OrderUtilities.send_order(_order_service, spreaderOrder2, -0.2, 1);

            Assert.IsTrue(spreaderOrder2Response.success, "Failed to send spreader order");

            // With pre-hedge paying less, the parent is expected to stay Working rather than
            // complete. Item2 is kept so the parent can be cancelled afterwards.
            var verifySpreaderOrder2 = await verify_order_status(spreaderOrder2Response.value.OrderKey, OrderStatus.Working);
            var spreaderRecordImmutable2 = verifySpreaderOrder2.Item2;
            Assert.IsTrue(verifySpreaderOrder2.Item1, "Spreader order should be working.");

            Assert.IsTrue(await verify_child_order_price(spreaderOrder2Response.value.OrderKey, quotingPrice, 10),
                "Quoting order incorrect or not found");

            // The expected price is 18.3 minus 15 ticks. For example, with a tick size of 0.01
            // this is 18.3 - 0.15 = 18.15. The last argument is 1000 here instead of the 10 used
            // for the baseline checks.
            Assert.IsTrue(await verify_child_order_price(spreaderOrder2Response.value.OrderKey,
                    hedgingPrice - TestUtils.ticksize(securities.Item1.ContractSpec, hedgingPrice) * payLessTicks,
                    1000),
                "Hedging order incorrect or not found");

            // cancel the spreader order
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service,
                    new List<OrderRecordImmutable>() {spreaderRecordImmutable2.Value}),
                "Failed to cancel spreader order");

            // check if hedging order is working
            var (ishedgingWorking, hedgingOrderImmutable) =
                await verify_child_order_status(spreaderOrder2Response.value.OrderKey, OrderStatus.Working);

            // The working child found after the parent is cancelled is treated as the pre-hedge
            // order. The test expects it to outlive its parent.
            Assert.IsTrue(ishedgingWorking, "Hedging child order should be working.");

            // This recomputes the same 15-tick-lower price used in the check above.
            var hedgingStateExpectedPriceHedge =
                hedgingPrice - TestUtils.ticksize(securities.Item1.ContractSpec, hedgingPrice) * payLessTicks;

            // One tick size is passed as the third argument, so the comparison allows for
            // tick-sized rounding instead of requiring exact double equality.
            Assert.IsTrue(
                TestUtils.test_price_equality(hedgingOrderImmutable.Value.State.Price, hedgingStateExpectedPriceHedge,
                    TestUtils.ticksize(securities.Item1.ContractSpec, hedgingPrice)),
                $"Hedging order should be still working at price = {hedgingStateExpectedPriceHedge}.");
        }


        /// <summary>
        /// Pre-hedge "pay up" case. The setup matches the pay-less test, but the hedge child is
        /// expected 5 ticks worse than 18.3, and the parent stays working until it is cancelled.
        /// </summary>
        [Test(Timeout = 30)]
        public async Task spreader_test_pre_hedge_pay_up()
        {
            setup_spreader_tests();

            var quotingPrice = 18.5;

            var hedgingPrice = 18.3;

            var securities = await SpreaderUtilities.GetSecuritiesForCommonSetup(_md_service, test_symbols.Item2, (3u, 7u));

            var setupProduct = await SpreaderUtilities.CommonSetupTwo(_order_service, _synthetic_service, securities,
                _test_account, _test_user);

            var spreaderOrder1 = OrderDefinitionUtilities.create_spreader_order_def(setupProduct.Item2.Item1, Side.Buy,
                setupProduct.Item2.Item2, _test_account, _test_user);

            var spreaderOrder1Response = await OrderUtilities.send_order(_order_service, spreaderOrder1, -0.2, 1);

            Assert.IsTrue(spreaderOrder1Response.success, "Failed to send spreader order");

            System.Threading.Thread.Sleep(2000);

            var verifySpreaderOrder1 = await verify_order_status(spreaderOrder1Response.value.OrderKey, OrderStatus.Completed);
            Assert.IsTrue(verifySpreaderOrder1.Item1, "Spreader order is not completed.");

            Assert.IsTrue(await verify_child_order_price(spreaderOrder1Response.value.OrderKey, quotingPrice, 10),
                "Quoting order incorrect or not found");

            Assert.IsTrue(await verify_child_order_price(spreaderOrder1Response.value.OrderKey, hedgingPrice, 10),
                "Hedging order incorrect or not found");

            // now, set up a spreader order with pre hedge paying up
            var payupTicks = 5;
            // The nested pay_up_ticks value is 5, and the timeout of 100 seconds is longer than
            // the one-second timeout in the pay-less test.
            get_hedge_leg(setupProduct.Item2.Item2)["pre_hedge_params"] =
                JObject.FromObject(new {pre_hedge_params = new {pay_up_ticks = payupTicks, timeout = new {seconds = 100u}}});

            var spreaderOrder2 = OrderDefinitionUtilities.create_spreader_order_def(setupProduct.Item2.Item1, Side.Buy,
                setupProduct.Item2.Item2, _test_account, _test_user);

            // The last argument is 100 here, while every other send in these tests passes 1.
            var spreaderOrder2Response = await OrderUtilities.send_order(_order_service, spreaderOrder2, -0.2, 100);
            Assert.IsTrue(spreaderOrder2Response.success, "Failed to send spreader order");

            var verifySpreaderOrder2 = await verify_order_status(spreaderOrder2Response.value.OrderKey, OrderStatus.Working);
            var spreaderRecordImmutable2 = verifySpreaderOrder2.Item2;
            Assert.IsTrue(verifySpreaderOrder2.Item1, "Spreader order should be working.");

            Assert.IsTrue(await verify_child_order_price(spreaderOrder2Response.value.OrderKey, quotingPrice, 10),
                "Quoting order incorrect or not found");

            // With a tick size of 0.01, the expected hedge price would be 18.3 + 5 × 0.01 = 18.35.
            // The message repeats the same computed value.
            Assert.IsTrue(await verify_child_order_price(spreaderOrder2Response.value.OrderKey,
                    hedgingPrice + TestUtils.ticksize(securities.Item1.ContractSpec, hedgingPrice) * payupTicks, 1000),
                $"Hedging order incorrect or not found\n" +
                $"Hedging order should be working at price = {hedgingPrice + TestUtils.ticksize(securities.Item1.ContractSpec, hedgingPrice) * payupTicks}.");

            // cancel the spreader order
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service,
                    new List<OrderRecordImmutable>() {spreaderRecordImmutable2.Value}),
                "Failed to cancel spreader order");

        }


        /// <summary>
        /// Post-hedge ticks_away_cross case. A quoting child is filled by moving it to 18.5, and
        /// the hedge child then waits at 18.2. In the second run, an opposing ask is moved away,
        /// and the hedge must complete 3 ticks beyond that ask.
        /// </summary>
        [Test(Timeout = 30)]
        public async Task spreader_test_post_hedge_ticks_away_cross()
        {
            setup_spreader_tests();

            // The baseline prices differ from the pre-hedge tests (18.6 and 18.2), matching the
            // -0.3 passed to send_order below.
            var quotingPrice = 18.6;

            var hedgingPrice = 18.2;

            var securities = await SpreaderUtilities.GetSecuritiesForCommonSetup(_md_service, test_symbols.Item2, (3u, 7u));

            var setupProduct = await SpreaderUtilities.CommonSetupTwo(_order_service, _synthetic_service, securities,
                _test_account, _test_user);

            // send a spreader order
            var spreaderOrder1 = OrderDefinitionUtilities.create_spreader_order_def(setupProduct.Item2.Item1, Side.Buy,
                setupProduct.Item2.Item2, _test_account, _test_user);

            // Unlike the pre-hedge tests, this baseline is expected to rest rather than complete,
            // so its quoting child can be modified.
            var spreaderOrder1Response = await OrderUtilities.send_order(_order_service, spreaderOrder1, -0.3, 1);

            Assert.IsTrue(spreaderOrder1Response.success, "Failed to send spreader order");

            System.Threading.Thread.Sleep(2000);

            var spreaderOrderStatusWorking1 = await verify_order_status(spreaderOrder1Response.value.OrderKey, OrderStatus.Working);
            Assert.IsTrue(spreaderOrderStatusWorking1.Item1, "Spreader order is not working.");

            // At this point only the quoting child is expected to be working, so Item2 is taken as
            // the quoting order to modify.
            var quotingOrderStatusWorking1 = await verify_child_order_status(spreaderOrder1Response.value.OrderKey, OrderStatus.Working);
            var quotingOrderImmutable = quotingOrderStatusWorking1.Item2;
            Assert.IsTrue(quotingOrderStatusWorking1.Item1, "Quoting child order should have been working.");

            Assert.IsTrue(await verify_child_order_price(spreaderOrder1Response.value.OrderKey, quotingPrice, 10),
                "Quoting order incorrect or not found");

            // now, modify the quoting order to cross
            var newPrice = 18.5;

            // Moving the quote from 18.6 to 18.5 is what fills it. That fill causes the hedge
            // child to appear.
            var modifyOrderResult = await OrderUtilities.modify_order(_order_service, quotingOrderImmutable.Value, newPrice);
            Assert.IsTrue(modifyOrderResult.success, $"Failed to modify quoting order to price = {newPrice}");

            Assert.IsTrue(await verify_child_order_price(spreaderOrder1Response.value.OrderKey, newPrice, 10), "");

            // The quoting child must be Completed before the hedge child is looked for. The next
            // checks rely on the quote being filled.
            Assert.IsTrue((await verify_child_order_status(spreaderOrder1Response.value.OrderKey, OrderStatus.Completed)).Item1,
                $"Quoting order is not completed at {newPrice}");

            Assert.IsTrue(await verify_child_order_price(spreaderOrder1Response.value.OrderKey, hedgingPrice, 10),
                "Hedging order incorrect or not found");
            // With the quote filled, the Working child returned here is taken to be the hedge
            // order at 18.2.
            var isHedging1Working = await verify_child_order_status(spreaderOrder1Response.value.OrderKey, OrderStatus.Working);
            var WorkingHedgingOrderImmutable = isHedging1Working.Item2;
            Assert.IsTrue(isHedging1Working.Item1, $"Hedging order is not working at {hedgingPrice}");


            // Cancelling only the hedge child is expected to cancel the parent as well, which the
            // status checks below confirm.
            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service,
                    new List<OrderRecordImmutable>() {WorkingHedgingOrderImmutable.Value}), "");

            // This three-second wait lets the cancellation reach both orders before their statuses
            // are read.
            System.Threading.Thread.Sleep(3000);

            Assert.IsTrue((await verify_order_status(WorkingHedgingOrderImmutable.Value.Key, OrderStatus.Canceled)).Item1,
                "Failed to cancel hedging order.");

            Assert.IsTrue((await verify_order_status(spreaderOrder1Response.value.OrderKey, OrderStatus.Canceled)).Item1,
                "Spreader order should be cancelled.");

            // now, let's place a hedging post post_hedge with a few ticks to cross
            var posttTicks = 3u;
            // The hedge leg's post_hedge_params holds ticks_away_cross taken from posttTicks (3)
            // and a timeout of 25 seconds. Only synthetic definitions built after this assignment carry
            // it.
            get_hedge_leg(setupProduct.Item2.Item2)["post_hedge_params"] =
                JObject.FromObject(new {post_hedge_params = new {ticks_away_cross = posttTicks, timeout = new {seconds = 25u}}});

            // Built after the post_hedge_params assignment, so this second order carries
            // ticks_away_cross = 3 and the 25-second timeout.
            var spreaderOrder2 = OrderDefinitionUtilities.create_spreader_order_def(setupProduct.Item2.Item1, Side.Buy,
                setupProduct.Item2.Item2, _test_account, _test_user);

            var spreaderOrder2Response = await OrderUtilities.send_order(_order_service, spreaderOrder2, -0.3, 1);
            Assert.IsTrue(spreaderOrder2Response.success, "Failed to send spreader order");

            var spreaderOrderStatusWorking2 = await verify_order_status(spreaderOrder2Response.value.OrderKey, OrderStatus.Working);
            Assert.IsTrue(spreaderOrderStatusWorking2.Item1, "Spreader order should be working.");

            var quotingOrderStatusWorking2 = await verify_child_order_status(spreaderOrder2Response.value.OrderKey, OrderStatus.Working);
            var quotingOrderImmutable2 = quotingOrderStatusWorking2.Item2;
            Assert.IsTrue(quotingOrderStatusWorking2.Item1, "Quoting child order should have been working.");

            Assert.IsTrue(await verify_child_order_price(spreaderOrder2Response.value.OrderKey, quotingPrice, 10),
                "Quoting order incorrect or not found");

            // now, modify the quoting order to cross
            modifyOrderResult = await OrderUtilities.modify_order(_order_service, quotingOrderImmutable2.Value, newPrice);
            Assert.IsTrue(modifyOrderResult.success, $"Failed to modify quoting order to price = {newPrice}");

            Assert.IsTrue(await verify_child_order_price(spreaderOrder2Response.value.OrderKey, newPrice, 10), "");

            Assert.IsTrue((await verify_child_order_status(spreaderOrder2Response.value.OrderKey, OrderStatus.Completed)).Item1,
                $"Quoting order is not completed at {newPrice}");

            // and the second order should be working still
            var isHedging1Working2 = await verify_child_order_status(spreaderOrder2Response.value.OrderKey, OrderStatus.Working);
            // This hedge child still rests at 18.2 and is not completed yet. The post-hedge rule
            // fires only after the ask below is moved.
            Assert.IsTrue(await verify_child_order_price(spreaderOrder2Response.value.OrderKey, hedgingPrice, 10),
                "Hedging order incorrect or not found");
            Assert.IsTrue(isHedging1Working2.Item1, $"Hedging order is not working at {hedgingPrice}");

            // post hedging child ticks away cross: ask is working
            var asks = setupProduct.Item1.Where(o => o.Def.Side == Side.Sell &&
                                                     TestUtils.test_price_equality(18.3, o.State.Price,
                                                         TestUtils.ticksize(securities.Item1.ContractSpec, o.State.Price)));
            // The search expects exactly one sell order from the setup at 18.3, within one tick.
            // The later First() call depends on this.
            Assert.IsTrue(asks.Count() == 1, "");

            // The ask's own key is kept because its price and status are checked directly, not
            // through the spreader parent.
            var askOrderKey = asks.First().Key;

            var bbo = await verify_order_status(askOrderKey, OrderStatus.Working);
            Assert.IsTrue(bbo.Item1, "Ask is not working after modification.");
            var askOrder = bbo.Item2;

            // Push the opposing ask 26 ticks above the hedge price, well past the posttTicks
            // ticks_away_cross value set on the hedge leg, so the post-hedge rule is triggered
            // by the new distance.
            var newOppositePrice = hedgingPrice + 26 * TestUtils.ticksize(securities.Item1.ContractSpec, hedgingPrice);
            var modifyOppositeOrder = await OrderUtilities.modify_order(_order_service, askOrder.Value, newOppositePrice);
            Assert.IsTrue(modifyOppositeOrder.success, $"Failed to modify quoting order to price = {newOppositePrice}");

            // verify_order_price checks the ask itself. The 1000 matches the longer argument used
            // for the other repriced checks.
            Assert.IsTrue(await verify_order_price(askOrderKey, newOppositePrice, 1000), "");

            // Once the ask is moved away, the hedge child is expected to complete instead of
            // staying at 18.2.
            Assert.IsTrue((await verify_child_order_status(spreaderOrder2Response.value.OrderKey, OrderStatus.Completed)).Item1,
                "Hedging order should be completed.");

            // The expected fill is the new ask price plus 3 ticks, with the tick size taken at the
            // hedge price. With 0.01 ticks, 18.2 + 0.26 = 18.46, so the expected price is 18.46 +
            // 0.03 = 18.49.
            Assert.IsTrue(await verify_child_order_price(spreaderOrder2Response.value.OrderKey,
                    newOppositePrice + 3 * TestUtils.ticksize(securities.Item1.ContractSpec, hedgingPrice), 1000),
                "Hedging order incorrect or not found");
        }
    }
}
