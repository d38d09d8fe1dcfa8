/*
 * Runs system tests that send algorithmic orders for the configured security and check how the
 * order service handles them. Every test edits the inherited algoDefinition JSON object and
 * serializes it into the order definition's Algo string before sending. Most POV tests hand off to
 * testPOVOrder, which sends the parent, finds it as working or completed, and polls for completion
 * for up to 15 minutes. It then checks the child order quantities against the parent quantity. The
 * parameter-change test modifies a working parent and reads its stored Algo back, while the Quoter
 * tests set a quoting block and call the base class's test_basic_execution.
 */
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.tests;
using briribex.test;
using briribex.utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
    public class POVMifidLikeTests : MifidLikeTestBase
    {
        /// <summary>
        /// Passes the algo name "POV" and the runner's parameters to the shared base constructor.
        /// </summary>
        public POVMifidLikeTests(Dictionary<string, string> param) : base("POV", param) { }


        [Test(Timeout = 240)]
        public async Task test_pov_simple_buy()
        {
            // The last filled price on this side becomes the parent's limit price.
            var sendPrice = await getLastFilledPrice(Side.Buy);
            var povQty = 25U;

            // Each simple POV test asks for a 5-minute run, waking every 15 seconds, to take 5% of
            // traded volume.
            algoDefinition["duration"] = JObject.FromObject(new { max_duration_in_minutes = 5 });
            algoDefinition["wake_interval_seconds"] = 15;
            algoDefinition["percent_of_volume"] = 0.05d;

            await testPOVOrder(povQty, sendPrice, Side.Buy);
        }


        [Test(Timeout = 240)]
        public async Task test_pov_simple_sell()
        {
            var sendPrice = await getLastFilledPrice(Side.Sell);
            var povQty = 25U;

            algoDefinition["duration"] = JObject.FromObject(new { max_duration_in_minutes = 5 });
            algoDefinition["wake_interval_seconds"] = 15;
            algoDefinition["percent_of_volume"] = 0.05d;

            await testPOVOrder(povQty, sendPrice, Side.Sell);
        }


        [Test(Timeout = 240)]
        public async Task test_pov_start_time_and_duration_set()
        {
            var sendPrice = await getLastFilledPrice(Side.Buy);
            var povQty = 25U;

            // The start is one minute ahead of now, written with the round-trip "O" format, and
            // the 5-minute limit applies on top of it.
            algoDefinition["duration"] = JObject.FromObject(new { start_date_time = DateTime.UtcNow.AddMinutes(1).ToString("O"), max_duration_in_minutes = 5 });
            algoDefinition["wake_interval_seconds"] = 15;
            algoDefinition["percent_of_volume"] = 0.05d;

            await testPOVOrder(povQty, sendPrice, Side.Buy);
        }


        [Test(Timeout = 240)]
        public async Task test_pov_parameters_change_test()
        {
            // With no security the test only logs an error and returns without asserting, so it
            // does not fail.
            if (security.HasValue)
            {
                var povQty = 100U;

                #region Send parent order and wait for it.
                algoDefinition["duration"] = JObject.FromObject(new { max_duration_in_minutes = 2 });
                algoDefinition["wake_interval_seconds"] = 15;
                algoDefinition["percent_of_volume"] = 0.05d;

                // Unlike testPOVOrder, this parent is priced at bidPrice, and
                // send_order_assert_success does the success check itself.
                var povOrderDefinition = OrderDefinitionUtilities.create_base_order(security.Value.Id, Side.Buy, _test_account, _test_user);
                povOrderDefinition.Algo = algoDefinition.ToString();

                var povOrderResponse = await OrderUtilities.send_order_assert_success(_order_service, povOrderDefinition, bidPrice, povQty);

                // Waits up to one minute until exactly one row carries the parent's key. A null
                // result becomes an empty list, so the assert below reports 0 orders instead of
                // throwing.
                List<OrderRecordImmutable> povWorkingOrderList =
                (
                   await OrderUtilities.wait_for_filtered_orders(
                    _order_service,
                    rows => rows.Count(o => o.Key == povOrderResponse.OrderKey) == 1,
                    orders => orders.Where(o => o.Key == povOrderResponse.OrderKey),
                    TimeSpan.FromMinutes(1))
                ).result?.ToList() ?? new List<OrderRecordImmutable>();
                Assert.IsTrue(povWorkingOrderList.Count() == 1, $"Expected 1 order, got {povWorkingOrderList.Count()} orders.");
                #endregion


                #region Modify parent order and wait for it.
                var povOrder = povWorkingOrderList.First();
                // Duration goes from 2 to 3 minutes and the wake interval from 15 to 5 seconds.
                // The volume share stays at 0.05, so its assertion confirms the value survives the
                // change rather than that it changed.
                var maxDuration = 3;
                var wakeIntervalSeconds = 5U;
                var percentOfVolume = 0.05d;

                algoDefinition["duration"] = JObject.FromObject(new { max_duration_in_minutes = maxDuration });
                algoDefinition["wake_interval_seconds"] = wakeIntervalSeconds;
                algoDefinition["percent_of_volume"] = percentOfVolume;

                // The whole re-serialized algoDefinition is sent, so the modified order keeps
                // every other key that was in it.
                var updatedResponse = await OrderUtilities.modify_order(_order_service, povOrder, algoDefinition.ToString());

                // Looks the order up by the key from the modify response, not the key from the
                // original send.
                List<OrderRecordImmutable> updatedOrderList =
                (
                   await OrderUtilities.wait_for_filtered_orders(
                    _order_service,
                    rows => rows.Count(o => o.Key == updatedResponse.value.OrderKey) == 1,
                    orders => orders.Where(o => o.Key == updatedResponse.value.OrderKey),
                    TimeSpan.FromMinutes(1))
                ).result?.ToList() ?? new List<OrderRecordImmutable>();
                Assert.IsTrue(updatedOrderList.Count() == 1, $"Expected 1 order, got {updatedOrderList.Count()} orders.");

                var updatedPOVOrder = updatedOrderList.First();
                // Reads back the Algo text the service stored. The exact double comparison works
                // because 0.05 is written and parsed back through JSON unchanged.
                var updatedAlgo = JObject.Parse(updatedPOVOrder.Def.Algo);
                Assert.IsTrue((double)updatedAlgo["percent_of_volume"] == percentOfVolume, "Incorrect updated percentOfVolume");
                Assert.IsTrue((uint)updatedAlgo["wake_interval_seconds"] == wakeIntervalSeconds, "Incorrect updated wakeIntervalSeconds");
                Assert.IsTrue((int)updatedAlgo["duration"]["max_duration_in_minutes"] == maxDuration, "Incorrect updated maxDuration");
                #endregion
            }
            else
            {
                Log.Testing.error($"security is null: {nameof(POVMifidLikeTests)}.test_pov_parameters_change_test");
            }
        }

        /// <summary>
        /// Sends a POV parent and checks its outcome; every call in this class leaves
        /// isPercentVolumeZero false. As an example, with povQty 25, children of 10, 10 and 5 pass:
        /// they total 25, which is at most 25, and each lies between 1 and 25.
        /// </summary>
        private async Task testPOVOrder(uint povQty, double price, Side side, bool isPercentVolumeZero = false)
        {
            if (security.HasValue)
            {
                var povOrderDefinition = OrderDefinitionUtilities.create_base_order(security.Value.Id, side, _test_account, _test_user);
                povOrderDefinition.Algo = algoDefinition.ToString();
                // Uses the plain send_order and asserts on its success flag here.
                var povOrderResponse = await OrderUtilities.send_order(_order_service, povOrderDefinition, price, povQty);
                Assert.IsTrue(povOrderResponse.success, "Failed to send POV order request.");

                // make sure orders got into expected state
                List<OrderRecordImmutable> povWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, povOrderResponse.value.OrderKey, OrderStatus.Working);
                // Stays empty when the parent is found working, which lets the wait loop below
                // run.
                List<OrderRecordImmutable> povFinishedOrderList = new List<OrderRecordImmutable>();

                // если POV ордер не попал в список "working" ордеров,
                // значит он был исполнен сразу - запрашиваем его у order_man
                // в списке "filled"
                if (!povWorkingOrderList.Any())
                {
                    // Checks the completed list only when the working lookup found nothing.
                    povFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, povOrderResponse.value.OrderKey, OrderStatus.Completed);
                }

                // в списке должен быть ровно один ордер
                Assert.IsTrue(povWorkingOrderList.Count() == 1 || povFinishedOrderList.Count() == 1, "POV order should have been 'working' or 'completed'");

                // помещаем его в testOrders
                var povOrder = povWorkingOrderList.Count() == 1
                    ? (povWorkingOrderList).First()
                    : (povFinishedOrderList).First();
                // The record is kept in the base's testOrders, whether it was found working or
                // completed.
                testOrders.Add(povOrder);

                // если POV ордер не в списке filled - ждём, когда он станет там
                var timeout = TimeSpan.FromMinutes(15);
                // Local wall-clock time bounds the loop. Each pass asks for completed records with
                // a one-minute wait, so the loop stops on the first non-empty result or once 15
                // minutes have passed.
                var startTime = DateTime.Now;
                while (!povFinishedOrderList.Any() && DateTime.Now < startTime + timeout)
                {
                    povFinishedOrderList = await OrderUtilities.getParentOrderRecord(_order_service, povOrderResponse.value.OrderKey, OrderStatus.Completed,TimeSpan.FromMinutes(1));
                }
                
                // если время вышло, и концовки нет - проверяем состояние POV ордера
                // если он в списке working - возвращаем управление, этот ордер точно не завершится
                if (DateTime.Now > startTime + timeout)
                {
                    // If the parent is no longer working either, control falls through to the
                    // assertion, which fails when no completed record was found.
                    povWorkingOrderList = await OrderUtilities.getParentOrderRecord(_order_service, povOrderResponse.value.OrderKey, OrderStatus.Working);
                    if (povWorkingOrderList.Any())
                    {
                        return;
                    }
                }

                // POV ордер должен быть в списке filled
                Assert.IsTrue(povFinishedOrderList.Count() == 1, "POV order should have been 'completed'.");

                // затем получаем его дочерние ордера
                var childOrderList = await OrderUtilities.getChildOrderRecords(_order_service, povOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));

                // если pov qty = 0, то ордер будет завершен, но с 0 исполнением  = filled, count = 0, ничего больше не делаем
                if (isPercentVolumeZero)
                {
                    // For a zero volume share, a completed parent must have produced no completed
                    // children.
                    Assert.IsTrue(!childOrderList.Any(), "Child orders count should be equal to 0");
                    return;
                }
                // иначе после завершения POV ордера должны появиться его дочерние ордера
                Assert.IsTrue(childOrderList.Any(), "Failed to get child orders of POV.");

                // ловим их у order man, делаем сумму эти ордеров
                long totalChildQty = childOrderList.Sum(o => o.State.Quantity);
                // полученная сумма всегда должна быть равной или меньше исходной qty POV ордера
                Assert.IsTrue(totalChildQty <= povQty && totalChildQty >= 0, $"Incorrect sum of child order quantities." +
                    $"'totalChildQty' should be greater or equal to 0 and less or equal to  povQty({povQty}).'totalChildQty' = {totalChildQty} ");

                // проверяем размер дочерних ордеров на соответствие qty POV ордера
                Assert.IsTrue(
                    childOrderList.Count() == childOrderList.Count(o => o.State.Quantity <= povQty && o.State.Quantity >= 1)
                    , "Child orders have incorrect sizes");
            }
            else
            {
                // Logs and returns without asserting when the base supplied no security.
                Log.Testing.error($"security is null: {nameof(POVMifidLikeTests)}");
            }
        }
    }



    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
    public class QuoterMifidLikeTests : MifidLikeTestBase
    {
        /// <summary>
        /// Passes the algo name "Quoter" to the shared base.
        /// </summary>
        public QuoterMifidLikeTests(Dictionary<string, string> param) : base("Quoter", param) { }

        /// <summary>
        /// Replaces only the "quoting" key, so any other keys already in algoDefinition stay as
        /// they were.
        /// </summary>
        private void prepare_algo_definition(string quoting_model, uint active_range, uint max_back_ticks, uint compete_delay_ms)
        {
            algoDefinition["quoting"] = JObject.FromObject(new
            {
                model = quoting_model,
                active_range = active_range,
                max_back_ticks = max_back_ticks,
                compete_delay_ms = compete_delay_ms,
            });
        }


        [Test(Timeout = 240)]
        public async Task test_quoter_buy()
        {
            // Uses the JoinOrBetter model with an active range of 15, at most 10 back ticks and a
            // 300 ms compete delay.
            prepare_algo_definition("JoinOrBetter", 15, 10, 300);
            var side = Side.Buy;

            var lastFilledPrice = await getLastFilledPrice(side);
            // The buy is priced two ticks below the last fill; with a last fill of 100.00 and a
            // 0.01 tick it is 99.98, so it does not cross the last trade.
            var sendPrice = lastFilledPrice - tickSize * 2;

            await test_basic_execution(175, side, sendPrice, 0);
        }


        [Test(Timeout = 240)]
        public async Task test_quoter_sell()
        {

            // The sell uses a wider range of 20, only 3 back ticks and a slower 1500 ms compete
            // delay.
            prepare_algo_definition("JoinOrBetter", 20, 3, 1500);
            var side = Side.Sell;
            var lastFilledPrice = await getLastFilledPrice(side);
            
            // The sell is priced four ticks above the last fill; with 100.00 and a 0.01 tick it is
            // 100.04.
            var sendPrice = lastFilledPrice + tickSize * 4;
            await test_basic_execution(50, side, sendPrice, 0);
            
        }

    }
}
