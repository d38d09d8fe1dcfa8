/*
 * Two ignored system tests that place a "spreader" strategy algo order of quantity 3 through the
 * initiator, wait for order records to show it in submission, then edit it onto a SPREAD security
 * and check the resulting records. The first test starts its record wait only after an "Algo
 * Active" execution report completes a TaskCompletionSource, then uses Redis-based timeout waits
 * and streamed order records. The second test polls the history and order services with
 * With_Poll_Until. Both take their accounts, keys, confjson specs and test_secref from shared
 * fixture state. The edit always targets the order key returned by Algo_order, so that placement
 * must succeed first.
 */
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.core;
using briribex.test;
using briribex.tests.utils;
using Newtonsoft.Json.Linq;
using NUnit.Framework;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using static briribex.tests.utils.TestUtils;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/SpreaderTests.conf")]
    public partial class SpreaderTests : SystemTestBase
    {
        /// <summary>
        /// Flow: place the algo, wait for the active report, wait for a child with one unit filled,
        /// edit onto a spread, then check the new children and the edited parent.
        /// </summary>
        [Test]
        [Description("This test places a spreading algo, waits for the state to be active, confirms its existence within" +
                     "the history, then updates the spreader order with a new order book, and confirms the history has" +
                     "been updated")]
        [Ignore("Accesses Historical")]
        public async Task spreader_simple()
        {
            // Only the aggregate security is kept from the returned tuple; its key becomes the
            // order's SecurityKey.
            var (aggSecurity, _) = await get_SecDef("SP 500 Mar20, SNP 500 Mar20");
            // The OrderId joins now_str with a random int padded to four digits (42 becomes
            // "0042"), so runs do not share ids. Later checks depend on Quantity 3.
            var definition = (MD_OrderDefinition)new OrderDefinition
            {
                Key = new OrderKey
                {
                    AccountKey = account_212,
                    OrderId = $"blocktrades.test.{now_str}_{rand_int():0000}"
                },
                Source = "blocktrades.test",
                Destination = cme_name,
                SecurityKey = aggSecurity.Key,
                TStatus = TrustedStatus.Untrusted,
                Quantity = 3,
                OrderType = 1L,
                OrderSpecification = confjson.Value<JObject>("PassiveOrderPassiveCxlAggressiveCxl"),
                TimeInForce = TimeInForce.Day,
                StrategyKey = new StrategyKey
                {
                    Strategy = "spreader"
                },
                SequenceKey = 1000,
                SubaccountKey = subaccountkey_212001994,
                ValidationKey = validationKey_115_1382
            }.Use_metadata_write_once("TestClOrdId", "1000");

            IMDService mds = md_service;
            // Completed from the report subscription below, with the report state rebuilt as an
            // immutable record without a parent key.
            var algo_active = new TaskCompletionSource<OrderRecordImmutable>();
            // Only the first "Algo Active" report for the order placed here completes the source.
            initiator.OnExecutionReport.Where(e => e.TextMessage == "Algo Active" && e.OrderKey.OrderId == definition.Key.OrderId)
                .Subscribe(ex => algo_active.TrySetResult(OrderRecordMutable.From(ex.State).with(drs: ex.DRS, key: ex.OrderKey, parentKey: null)));

            _log.info("Placing spreader test order");
            var preorderResponse = await initiator.Algo_order(definition, "1000");
            Assert.AreEqual(RequestStatus.Ok, preorderResponse.status);

            // Redis time trimmed to whole seconds. It is the reference point for the 40-second
            // wait below.
            var db_liveness_timer = mds.Orderman.WithRedis().Now.Trim(TimeSpan.FromSeconds(1));
            var record_active_ts = DateTime.UtcNow;
            // Map on the active task produces a task of a task, so the result is awaited twice.
            // The record lookup starts only after the "Algo Active" report arrives.
            var orders = await await algo_active.Task.Map(async t =>
            {
                var timeoutResult = await mds.Orderman.WithRedis().WaitForTimeout(db_liveness_timer, () =>
                {
                    return mds.Orderman.Get_orders_by_definition(definition);
                }, TimeSpan.FromSeconds(40));

                // A timed-out wait becomes a TimeoutException, so the test does not continue with
                // no orders.
                if (timeoutResult.TimedOut)
                    throw new TimeoutException($"Waited too long for orders.");

                return timeoutResult.result;
            });
            var record_orders_con_ts = DateTime.UtcNow;

            // Polls for up to 40 seconds until a TWS error code shows up or a record matches. A
            // match is a child of the placed order in Insubmission with quantity 3 and filled
            // quantity 1.
            var orders_confirmed = await mds.Orderman.WithRedis().WaitForTimeout(mds.Orderman.WithRedis().Now.Trim(TimeSpan.FromSeconds(1)), () =>
                Task.Run(async () =>
                {
                    // This also overwrites the outer orders variable, so the checks after the wait
                    // see the last fetch.
                    var rows = orders = await mds.Orderman.Get_orders_by_definition(definition);
                    // An error value that is not an int is treated as 0 for the enum check.
                    return Enum.IsDefined(typeof(TWSErrorCodes), orders.Error.Value as int? ?? 0)
                           || rows.Where(o => o.HasState && o.HasState
                                                      && o.State.Status == OrderStatus.Insubmission
                                                      && o.ParentKey == preorderResponse.value.OrderKey
                                                      && o.State.Quantity == 3
                                                      && o.State.FilledQuantity == 1)
                              .Count() >= 1;
                }), TimeSpan.FromSeconds(40));

            var record_confirmed_ts = DateTime.UtcNow;
            _log.info($"Timings: record_active_ts: {record_active_ts} | record_orders_con_ts {record_orders_con_ts} | record_confirmed_ts {record_confirmed_ts}");

            if (orders_confirmed.TimedOut)
                throw new TimeoutException($"History not updated.");
            // Child rows are asserted only when the response carries no defined TWS error code.
            // The two known codes then fail the test with their names.
            if (!Enum.IsDefined(typeof(TWSErrorCodes), orders.Error.Value as int? ?? 0))
Assert.IsTrue(orders.value.Where(o => o.HasState && o.State.Status == OrderStatus.Insubmission && o.ParentKey == preorderResponse.value.OrderKey).Count() >= 1);
            if (orders.Error.Value as int? == (int)TWSErrorCodes.OrderIdMissingFromTWS)
                Assert.IsTrue(false, $"Encountered {nameof(TWSErrorCodes.OrderIdMissingFromTWS)} error");
            if (orders.Error.Value as int? == (int)TWSErrorCodes.OrderIdNotFoundInTWS)
                Assert.IsTrue(false, $"Encountered {nameof(TWSErrorCodes.OrderIdNotFoundInTWS)} error");

            // Start time used only for the elapsed-time log at the end.
            var liveness_timer = mds.Orderman.WithRedis().Now.Trim(TimeSpan.FromSeconds(1));
            // Fetches all SPREAD securities and edits the placed order for each returned one. Each
            // edit switches to order type 10001 with the aggressive spec, and the security key is
            // the front reference mapped to that spread. First throws if no front reference maps
            // to the spread key.
            var spread_order_response = await mds.SecDef.Get_securities(SecurityFilter.CreateBRIRIBEXSecurityFilter($"{nameof(Security.Key.SecType)}={SecType.SPREAD}"))
                .Result.value.Map(Response<Security>(sec => initiator.Orms.Order_edit(Updater<OrderDefinition>(d =>
                    d with
                    {
                        BestBidOfferFrom = md_service.Now + definition.BestBidOfferFrom,
                        MDOrderDefinition = new MarketDataNewOrderDefinition
                        {
                            AggregateSecurityKey = sec.Key
                        },
                        OrderType = 10001,
                        OrderSpecification = confjson.Value<JObject>("AsynchAggressiveOrderCanAggressiveCxl"),
                        SecurityKey = test_secref.frontRefs.First(e => e.Value == sec.Key).Key,
                    }), preorderResponse.value.OrderKey)));
            Assert.AreEqual(RequestStatus.Ok, spread_order_response.status);
            // Keeps the entities returned with the edit for later use by the test utilities.
            TestUtils.stash_securities(spread_order_response.value.associatedEntities);
            _log.info(spread_order_response);
            // Streams order records for children of the edited order in Insubmission. They are
            // buffered over 40 seconds, the first buffer is taken, and Timeout raises a
            // TimeoutException after 40 seconds.
            var rows_confirmed_1 = await db_database.With_Redis_AsyncTimeout(mds.Orderman.WithRedis().Now.Trim(TimeSpan.FromSeconds(1)),
                (databaseScheduler, token) => mds.AsyncOrderRecords(databaseScheduler, token)
                    .Where(o => o.HasState && o.State.Status == OrderStatus.Insubmission &&
                        o.HasParentKey && o.ParentKey == spread_order_response.value.OrderKey)
                    .BufferFuture(TimeSpan.FromSeconds(40))
                    .FirstAsync()
                    .Timeout(TimeSpan.FromSeconds(40))
                    .ToTask()
                    .Map(x => x as IEnumerable<OrderRecordImmutable>));
            // The buffered children must include one of quantity 2 and one of quantity 1. Either
            // missing fails with "Unmatched item."
            if (!rows_confirmed_1.Any(o => o.HasState && o.State.Quantity == 2))
                Assert.IsTrue(false, "Unmatched item.");
            if (!rows_confirmed_1.Any(o => o.HasState && o.State.Quantity == 1))
                Assert.IsTrue(false, "Unmatched item.");
            // Waits the same way for the edited order itself to reach Insubmission with quantity 3
            // and nothing filled. A timeout surfaces as an exception.
            var rows_confirmed_2 = await db_database.With_Redis_AsyncTimeout(mds.Orderman.WithRedis().Now.Trim(TimeSpan.FromSeconds(1)),
                (databaseScheduler, token) => mds.AsyncOrderRecords(databaseScheduler, token)
                    .Where(o => o.HasState && o.Key == spread_order_response.value.OrderKey && o.State.Status == OrderStatus.Insubmission &&
                        o.State.Quantity == 3 && o.State.FilledQuantity == 0)
                    .BufferFuture(TimeSpan.FromSeconds(40))
                    .FirstAsync()
                    .Timeout(TimeSpan.FromSeconds(40))
                    .ToTask()
                    .Map(x => x as IEnumerable<OrderRecordImmutable>));

            // Elapsed time is measured from the Redis-based start, not from when the test began.
            _log.info($"Test time taken: {DateTime.UtcNow - liveness_timer}");
        }

        /// <summary>
        /// Unlike the first test, the edit keeps the passive spec, and all waiting is done by
        /// polling instead of the execution-report stream.
        /// </summary>
        [Test]
        [Description("This test ensures that a spreader can be updated with another spreader where the " +
                     "outerspecification of the new spreader retains the same orderspec as the" +
                     "old spreader")]
        [Ignore("Accesses Historical")]
        public async Task spreader_to_spreader_no_ospec_change()
        {
            var (aggSecurity, _) = await get_SecDef("SP 500 Mar20, SNP 500 Mar20");
            var definition = (MD_OrderDefinition)new OrderDefinition
            {
                Key = new OrderKey
                {
                    AccountKey = account_212,
                    OrderId = $"blocktrades.test.{now_str}_{rand_int():0000}"
                },
                Source = "blocktrades.test",
                Destination = cme_name,
                SecurityKey = aggSecurity.Key,
                TStatus = TrustedStatus.Untrusted,
                Quantity = 3,
                OrderType = 1L,
                OrderSpecification = confjson.Value<JObject>("PassiveOrderPassiveCxlAggressiveCxl"),
                TimeInForce = TimeInForce.Day,
                StrategyKey = new StrategyKey
                {
                    Strategy = "spreader"
                },
                SequenceKey = 1000,
                SubaccountKey = subaccountkey_212001994,
                ValidationKey = validationKey_115_1382
            }.Use_metadata_write_once("TestClOrdId", "1000");

            IMDService mds = md_service;
            var algo_active = new TaskCompletionSource<OrderRecordImmutable>();
            // The using declaration disposes the subscription when the method ends.
            using var algo_active_subscription = initiator.OnExecutionReport.Where(e => e.TextMessage == "Algo Active" && e.OrderKey.OrderId == definition.Key.OrderId)
                .Subscribe(ex => algo_active.TrySetResult(OrderRecordMutable.From(ex.State).with(drs: ex.DRS, key: ex.OrderKey, parentKey: null)));
            var preorderResponse = await initiator.Algo_order(definition, "1000");

            Assert.AreEqual(RequestStatus.Ok, preorderResponse.status);
            // Keeps the entities returned with the placement for later use by the test utilities.
            TestUtils.stash_securities(preorderResponse.value.associatedEntities);

            // Keeps only records with state, and polls for up to 15_000 until exactly one record
            // for the definition is in Insubmission.
            var orders = await TodayHistory.Orderman.Get_orders_by_definition(definition).Map(r => r.Where(o => o.HasState).ToList())
                .With_Poll_Until(15_000, r => r.status == RequestStatus.Ok
                                 && r.value.Count == 1 && r.value[0].State.Status == OrderStatus.Insubmission);

            // Uses the first SPREAD security returned. First throws if the query returns none.
            var spreadSecurity1 = (await mds.SecDef.Get_securities(SecurityFilter.CreateBRIRIBEXSecurityFilter($"{nameof(Security.Key.SecType)}={SecType.SPREAD}"))).value.First();

            // The edit reuses "PassiveOrderPassiveCxlAggressiveCxl", the same spec as the
            // placement. Only the security, order type and BestBidOfferFrom change.
            var spread_order_response = await initiator.Orms.Order_edit(Updater<OrderDefinition>(d =>
                d with
                {
                    BestBidOfferFrom = md_service.Now + definition.BestBidOfferFrom,
                    MDOrderDefinition = new MarketDataNewOrderDefinition
                    {
                        AggregateSecurityKey = spreadSecurity1.Key
                    },
                    OrderType = 10001,
                    OrderSpecification = confjson.Value<JObject>("PassiveOrderPassiveCxlAggressiveCxl"),
                    SecurityKey = test_secref.frontRefs.First(e => e.Value == spreadSecurity1.Key).Key
                }), preorderResponse.value.OrderKey);
            TestUtils.stash_securities(spread_order_response.value.associatedEntities);

            Assert.AreEqual(RequestStatus.Ok, spread_order_response.status);
            _log.info(spread_order_response);

            // After the edit, the history must still hold exactly one stateful record for the
            // definition, and it must be in Insubmission.
            var rows_confirmed_1 = await TodayHistory.Orderman.Get_orders_by_definition(definition).Map(r => r.Where(o => o.HasState).ToList())
                .With_Poll_Until(15_000, r => r.status == RequestStatus.Ok
                                 && r.value.Count == 1 && r.value[0].State.Status == OrderStatus.Insubmission);

            // The edited order must have exactly two stateful children, both in Insubmission.
            var rows_confirmed_2 = await mds.Orderman
                .Get_orders(Filterer<OrderRecordImmutable>(f => f.hasParentKey == true && f.parentKey == spread_order_response.value.OrderKey)).Map(r => r.Where(o => o.HasState).ToList())
                .With_Poll_Until(15_000, r => r.status == RequestStatus.Ok
                                 && r.value.Count == 2 && r.value[0].State.Status == OrderStatus.Insubmission && r.value[1].State.Status == OrderStatus.Insubmission);

            // The originally placed order key must reach Cxlsubmitted, with exactly one stateful
            // record.
            var rows_canceled = await mds.Orderman
                .Get_orders(Filterer<OrderRecordImmutable>(f => f.key == preorderResponse.value.OrderKey)).Map(r => r.Where(o => o.HasState).ToList())
                .With_Poll_Until(15_000, r => r.status == RequestStatus.Ok
                                 && r.value.Count == 1 && r.value[0].State.Status == OrderStatus.Cxlsubmitted);
        }
    }
}
