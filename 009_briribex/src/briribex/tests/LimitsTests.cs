/*
 * System tests that drive the admin and order services on the simulated venue to check that
 * per-account position limits and clip limits decide whether new orders end up Working or
 * RejectedBySpark. Each test first calls setup_limits_tests, which subscribes to the order stream
 * and keeps the latest snapshot in _orders. get_filtered_orders then polls that snapshot until the
 * orders with the keys just sent appear, so outcomes are read from the stream and not from the
 * create response. Limits are changed through AdminUtilities between batches of orders, and both
 * tests finish by cancelling every order in the latest snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.admin;
using briribex.api.core;
using briribex.api.orderman;
using briribex.test;
using briribex.tests.utils;
using pelvario;
namespace briribex.tests
{
    /// <summary>
    /// Marks the class as a system test whose environment comes from the given config file.
    /// </summary>
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/LimitsTests.conf")]
    public class LimitsTests : SystemTestBase
    {
        /// <summary>
        /// Handle to the order stream subscription; each call to setup_limits_tests replaces it
        /// with a new one.
        /// </summary>
        IDisposable _order_subscription;
        /// <summary>
        /// Latest order snapshot pushed by the stream, keyed by uint order key; it stays null until
        /// the first update arrives, and get_filtered_orders waits on that.
        /// </summary>
        Update<OrderRecordImmutable, uint> _orders;

        public LimitsTests()
        {

        }

        /// <summary>
        /// Must run before any order is sent, because get_filtered_orders and the final
        /// cancel_orders only see orders through the snapshot this subscription stores.
        /// </summary>
        private void setup_limits_tests()
        {
            _order_subscription = _order_service
                .subscribei_orders()
                .Subscribe(ords =>
                {
                    // Each update replaces the whole reference, so readers always see one complete
                    // snapshot, never a mix of two.
                    _orders = ords;
                });
        }

        /// <summary>
        /// Returns every future listed under the symbol on the Sim venue; the position test needs
        /// at least two of them.
        /// </summary>
        private async Task<IEnumerable<SecurityImmutable>> all_futures(string symbol)
        {
            return await MarketDataUtilities.get_multiple_securities(_md_service, symbol, SecurityType.Future, Venue.Sim);
        }

        /// <summary>
        /// 300000 ms is five minutes, enough for the many polled waits and the ten second pause in
        /// this test.
        /// </summary>
        [Test(Timeout = 300000)]
        public async Task test_position_limits()
        {
            setup_limits_tests();

            // The admin lookup must finish within 0.5 minutes, that is 30 seconds.
            var account_data = await TestUtils.await_with_timeout(AdminUtilities.get_account_data(_admin_service, _test_account.Account), TimeSpan.FromMinutes(0.5));
            Assert.IsTrue(account_data.HasValue);
            // The account and user ids fetched here are copied into the shared tuples, so that
            // create_order_def stamps orders with the server's real ids.
            _test_account.Id = account_data.Value.Id;

            var user_data = await AdminUtilities.get_user_data(_admin_service, _test_user.User);
            Assert.IsTrue(user_data.HasValue);
            _test_user.Id = user_data.Value.Id;

            // A clip limit of 10000 is far above any single quantity this test sends, so only the
            // position limit can reject its orders.
            var success = await AdminUtilities.set_clip_limit(_admin_service, 10000, account_data, test_symbols.f,
                briribex.api.SecurityType.Future, briribex.api.Venue.Sim);
            Assert.IsTrue(success, "Failed to set clip limit ");

            var all = await all_futures(test_symbols.f);
            // Two contracts of the same symbol are needed because the test expects the position
            // limit to count orders across both of them together.
            Assert.IsTrue(all.Count() >= 2, "At least two securities are needed");
            var securities = all.ToList();
            var first = securities[0];
            var second = securities[1];

            // Enforcement is switched on and any existing row is removed, so the first order meets
            // an enforced limit with no row.
            success = await AdminUtilities.enforce_position_limits(_admin_service, _test_account.Account, true);
            success = await AdminUtilities.remove_position_limit(_admin_service, _test_account.Account, test_symbols.f,
                briribex.api.SecurityType.Future, briribex.api.Venue.Sim);

            var test_side = Side.Buy;
            OrderDefinition test_order_def = create_order_def(first.Id, test_side, _test_account, _test_user);
            OrderDefinition other_order_def = create_order_def(second.Id, test_side, _test_account, _test_user);

            // A quantity of 1 is enough here, since any order is expected to be rejected while no
            // limit row exists.
            int test_limit_value = 1;

            // initially check that the security exists but has no limit
            var no_limit_order_result = await OrderUtilities.send_order(_order_service, test_order_def, 5, test_limit_value);
            var absent_limit_orders = await get_filtered_orders(x => x.Key == no_limit_order_result.value.OrderKey);
            Assert.IsNotNull(absent_limit_orders, "No orders retrieved");
            var absent_limit_order = absent_limit_orders.First();
            // With enforcement on, a missing limit row rejects the order outright and does not
            // leave it unlimited.
            Assert.IsTrue(absent_limit_order.State.Status == OrderStatus.RejectedBySpark,
                                    "'Absent Limit' Order is not 'Rejected by Spark'");

            // then set the limit for the security
            success = await AdminUtilities.set_position_limit(_admin_service, _test_account.Account, test_symbols.f,
                                                                                            60, 120,
                                                                                            briribex.api.SecurityType.Future, briribex.api.Venue.Sim);
            // The first value (60) is the one the buy phase below runs against.
            Assert.IsTrue(success);

            // Three buys of 10 on each contract make 60 in total, exactly the limit set above, and
            // each is expected to work.
            var pass_order_results = new List<Result<briribex.api.orderman.Response>>();
            for (int i = 0; i < 3; ++i)
                pass_order_results.Add(await OrderUtilities.send_order(_order_service, test_order_def, 5, 10));

            for (int i = 0; i < 3; ++i)
                pass_order_results.Add(await OrderUtilities.send_order(_order_service, other_order_def, 5, 10));

            foreach (var i in pass_order_results)
            {
                // and verify that the orders are not rejected
                var orders_within_limit = await get_filtered_orders(x => x.Key == i.value.OrderKey);
                // First() takes the single order whose key matches; the wait returns as soon as
                // that one order is in the snapshot.
                Assert.IsTrue(orders_within_limit.First().State.Status == OrderStatus.Working, "This order should have been 'working'");
            }
            // check that limits are respected and orders are rejected
            var fail_order_result = await OrderUtilities.send_order(_order_service, test_order_def, 5, 1);
            var orders_past_limit = await get_filtered_orders(x => x.Key == fail_order_result.value.OrderKey);
            Assert.IsTrue(orders_past_limit.First().State.Status == OrderStatus.RejectedBySpark, "This order should have been 'Rejected by Spark'");

            // then increase the limit for the security
            success = await AdminUtilities.set_position_limit(_admin_service, _test_account.Account, test_symbols.f,
                                                                70, 120,
                                                                briribex.api.SecurityType.Future, briribex.api.Venue.Sim);
            // Raising the first value to 70 leaves room for one more order of 10.
            Assert.IsTrue(success);

            // 60 working plus 10 makes 70, equal to the new limit, so this is expected to work;
            // the rejected quantity-1 order is not counted.
            Result<briribex.api.orderman.Response> increased_order_result = await OrderUtilities.send_order(_order_service, test_order_def, 5, 10);
            var orders_within_new_limit = await get_filtered_orders(x => x.Key == increased_order_result.value.OrderKey);
            Assert.IsTrue(orders_within_new_limit.First().State.Status == OrderStatus.Working, "This order should have been 'Working'");

            // A further 10 would make 80, above 70, so this is expected to be rejected.
            Result<briribex.api.orderman.Response> second_fail_order_result = await OrderUtilities.send_order(_order_service, test_order_def, 5, 10);
            var orders_past_lowered_limit = await get_filtered_orders(x => x.Key == second_fail_order_result.value.OrderKey);
            Assert.IsTrue(orders_past_lowered_limit.First().State.Status == OrderStatus.RejectedBySpark, "This order should have been 'Rejected by Spark'");

            // finally cancel all the orders
            success = await OrderUtilities.cancel_orders(_order_service, _orders.all);
            Assert.IsTrue(success, "Unable to cancel orders");

            success = await AdminUtilities.remove_position_limit(_admin_service, _test_account.Account, test_symbols.f,
                briribex.api.SecurityType.Future, briribex.api.Venue.Sim);

            // Reads the row back after removal; the assertion below expects none to be left.
            var deleted_limit = await AdminUtilities.get_position_limit_row(_admin_service, _test_account.Account, test_symbols.f,
                                                SecurityType.Future, Venue.Sim);

            Assert.IsTrue(!deleted_limit.HasValue, "Deleted row still exists");

            var short_test_side = Side.Sell;

            var short_test_order_def = create_order_def(first.Id, short_test_side, _test_account, _test_user);
            var short_other_order_def = create_order_def(second.Id, short_test_side, _test_account, _test_user);

            // Waits ten seconds between the buy phase's cleanup and the first sell order.
            await Task.Delay(10000);
            // The sell phase passes 50000 in place of 5 for the first numeric argument and 7 as
            // the last, while the limit row is still absent.
            var short_no_limit_order_result = await OrderUtilities.send_order(_order_service, short_test_order_def, 50000, 7);
            var short_no_limit_order_key = short_no_limit_order_result.value.OrderKey;

            var short_absent_limit_orders = await get_filtered_orders(x => x.Key == short_no_limit_order_key);
            var short_absent_limit_order = short_absent_limit_orders.First();
            var short_absent_limit_order_status = short_absent_limit_order.State.Status;

            short_absent_limit_order = short_absent_limit_orders.First();
            short_absent_limit_order_status = short_absent_limit_order.State.Status;
            Assert.IsTrue(short_absent_limit_order_status == OrderStatus.RejectedBySpark, "'Absent Limit' Order is not 'Rejected by Spark'");


            // then set the limit for the security
            success = await AdminUtilities.set_position_limit(_admin_service, _test_account.Account, test_symbols.f,
                                                                                            120, 60,
                                                                                            briribex.api.SecurityType.Future, briribex.api.Venue.Sim);
            // The values are now swapped to 120 and 60, and the sell phase below runs against the
            // second value, 60.
            Assert.IsTrue(success);

            // Three sells of 10 on each contract total 60, equal to the second value, so all six
            // are expected to work.
            var short_pass_order_results = new List<Result<briribex.api.orderman.Response>>();
            for (int i = 0; i < 3; ++i)
                short_pass_order_results.Add(await OrderUtilities.send_order(_order_service, short_test_order_def, 50000, 10));

            for (int i = 0; i < 3; ++i)
                short_pass_order_results.Add(await OrderUtilities.send_order(_order_service, short_other_order_def, 50000, 10));

            foreach (var i in short_pass_order_results)
            {
                // and verify that the orders are not rejected
                var orders_within_limit = await get_filtered_orders(x => x.Key == i.value.OrderKey);
                Assert.IsTrue(orders_within_limit.First().State.Status == OrderStatus.Working, "This order should have been 'working'");
            }
            // check that limits are respected and orders are rejected
            var short_fail_order_result = await OrderUtilities.send_order(_order_service, short_test_order_def, 50000, 1);
            var short_orders_past_limit = await get_filtered_orders(x => x.Key == short_fail_order_result.value.OrderKey);
            var short_handled_order = short_orders_past_limit.First();
            var short_handled_order_status = short_handled_order.State.Status;
            Assert.IsTrue(short_handled_order_status == OrderStatus.RejectedBySpark, "This order should have been 'Rejected by Spark'");

            // then increase the limit for the security
            success = await AdminUtilities.set_position_limit(_admin_service, _test_account.Account, test_symbols.f,
                                                                            120, 70,
                                                                            briribex.api.SecurityType.Future, briribex.api.Venue.Sim);
            // Raising the second value to 70 allows exactly one more sell of 10.
            Assert.IsTrue(success);

            var short_increased_order_result = await OrderUtilities.send_order(_order_service, short_test_order_def, 50000, 10);
            var short_orders_within_new_limit = await get_filtered_orders(x => x.Key == short_increased_order_result.value.OrderKey);
            var short_handled_increased_order = short_orders_within_new_limit.First();
            var short_handled_increased_order_status = short_handled_increased_order.State.Status;
            Assert.IsTrue(short_handled_increased_order_status == OrderStatus.Working, "This order should have been 'Working'");

            // After 70 is reached, another 10 would make 80, so this sell is expected to be
            // rejected.
            Result<briribex.api.orderman.Response> short_second_fail_order_result = await OrderUtilities.send_order(_order_service,
                short_test_order_def, 50000, 10);
            var short_orders_past_lowered_limit = await get_filtered_orders(x => x.Key == short_second_fail_order_result.value.OrderKey);
            var short_handled_lowered_order = short_orders_past_lowered_limit.First();
            var short_handled_lowered_order_status = short_handled_lowered_order.State.Status;
            Assert.IsTrue(short_handled_lowered_order_status == OrderStatus.RejectedBySpark, "This order should have been 'Rejected by Spark'");

            // finally cancel all the orders
            success = await OrderUtilities.cancel_orders(_order_service, _orders.all);
            Assert.IsTrue(success, "Unable to cancel orders");

        }

        [Test(Timeout = 300000)]
        public async Task test_clip_limits()
        {
            setup_limits_tests();

            // The clip limit is set to this quantity, so an order of 10 sits exactly at the limit
            // and an order of 11 is one over it.
            var test_limit_value = 10;
            // These local tuples hide the class's shared test user and account, so this test
            // always trades as this fixed user and account.
            var _test_user = ("algo", 1u);
            var _test_account = ("ACC A", 1u);

            var account_data = await AdminUtilities.get_account_data(_admin_service, _test_account.Item1);
            Assert.IsTrue(account_data.HasValue);

            // Reads the current clip limit from the account data already fetched, so it can be
            // restored or removed at the end.
            var old_clip_limit = AdminUtilities.get_clip_limit(account_data, test_symbols.f,
                briribex.api.SecurityType.Future, briribex.api.Venue.Sim);

            await AdminUtilities.enforce_clip_limits(_admin_service, _test_account.Item1, true);

            // Only the first future of the symbol is needed, since a clip limit is checked per
            // order.
            var futures_security = (await all_futures(test_symbols.f)).TryFirst();
            Assert.IsTrue(futures_security.HasValue, "No Futures?");

            OrderDefinition order_def = create_order_def(futures_security.Value.Id, Side.Buy, _test_account, _test_user);

            Assert.IsTrue(futures_security.HasValue, "Unable to create order without security");

            // initially check that the security exists but has no limit
            await AdminUtilities.remove_clip_limit(_admin_service, _test_account.Item1, test_symbols.f,
                SecurityType.Future, Venue.Sim);
            // Calls the service directly with an explicit Price and Quantity; with no limit row
            // under enforcement this order is expected to be rejected later.
            Result<briribex.api.orderman.Response> no_limit_order_result = await _order_service.create_order_async(new briribex.api.orderman.Create { NewOrder = order_def, Price = 5, Quantity = test_limit_value });
            // A non-zero key only shows the order was entered; whether it works or is rejected is
            // read from the stream below.
            Assert.IsTrue(no_limit_order_result.value.OrderKey != 0, "failed to enter order");

            // then set the limit for the security
            Assert.IsTrue(await AdminUtilities.set_clip_limit(_admin_service, test_limit_value, account_data, test_symbols.f,
                SecurityType.Future, Venue.Sim), "Failed to set limit");
            // and verify that the orders are not rejected
            Result<briribex.api.orderman.Response> under_limit_order_result = await _order_service.create_order_async(new briribex.api.orderman.Create { NewOrder = order_def, Price = 5, Quantity = test_limit_value });
            // Quantity 10 equals the limit, and is expected to work, so a quantity equal to the
            // clip limit passes.
            Assert.IsTrue(under_limit_order_result.value.OrderKey != 0, "failed to enter order");

            // then check that previously limitless security is now limited and is rejected
            Result<briribex.api.orderman.Response> fail_order_result = await _order_service.create_order_async(new briribex.api.orderman.Create { NewOrder = order_def, Price = 5, Quantity = test_limit_value + 1 });
            Assert.IsTrue(fail_order_result.value.OrderKey != 0, "failed to enter order");

            uint under_limit_order_key = under_limit_order_result.value.OrderKey;
            uint over_limit_order_key = fail_order_result.value.OrderKey;
            uint no_limit_order_key = no_limit_order_result.value.OrderKey;

            // With the default count of 1, the wait ends once any one of the three keys is in the
            // snapshot, so the checks below run for the orders present at that moment.
            foreach (var x in await get_filtered_orders(x => x.Key == no_limit_order_key || x.Key == over_limit_order_key || x.Key == under_limit_order_key))
            {
                if (x.Key == under_limit_order_key)
                    Assert.IsTrue(x.State.Status == OrderStatus.Working, "'Under Limit' Order is not 'Working'");
                else if (x.Key == over_limit_order_key)
                    Assert.IsTrue(x.State.Status == OrderStatus.RejectedBySpark, "'Over Limit' Order is not 'RejectedBySpark'");
                else if (x.Key == no_limit_order_key)
                    Assert.IsTrue(x.State.Status == OrderStatus.RejectedBySpark, "'Absent Limit' Order is not 'RejectedBySpark'");

            }

            // restore original state of test

            bool restore = false;
            // If the saved limit was an int it is set back; otherwise there was no row before, so
            // the row this test created is removed.
            if (old_clip_limit is int y)
            {
                restore = await AdminUtilities.set_clip_limit(_admin_service, y, _test_account.Item1, test_symbols.f,
                    SecurityType.Future, Venue.Sim);
            }
            else
            {
                restore = await AdminUtilities.remove_clip_limit(_admin_service, _test_account.Item1, test_symbols.f,
                    SecurityType.Future, Venue.Sim);
            }
            Assert.IsTrue(restore, "Failed to restore Limit");

            Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, _orders.all), "Unable to cancel orders");
        }

        /// <summary>
        /// Polls _orders every 100 ms until at least count orders match predicate and returns them
        /// as a lazy query over that snapshot. Polls only count toward the cap of 100 (about ten
        /// seconds) once a snapshot exists, so waiting continues while _orders is null. After 100
        /// polls with too few matches it returns null.
        /// </summary>
        private async Task<IEnumerable<OrderRecordImmutable>> get_filtered_orders(Func<OrderRecordImmutable, bool> predicate, int count = 1)
        {
            var current_count = 0;
            var it = 0;
            do
            {
                // Copies the field into a local, so the filtering and counting in one pass both
                // use the same snapshot even if an update replaces _orders meanwhile.
                if (_orders is Update<OrderRecordImmutable, uint> orders)
                {
                    var selection = orders.all.Where(predicate);
                    current_count = selection.Count();
                    if (current_count >= count)
                        return selection;
                    ++it;
                }
                // The pause runs on every pass, both before the first snapshot arrives and after a
                // check that found too few orders.
                await Task.Delay(100);
            } while (it < 100 && (_orders == null || current_count < count));

            return null;
        }

        /// <summary>
        /// Builds a Day order running the "Limit" algo, marked as not manual, for the given
        /// security and side. The account and user names and ids are copied from the tuples, so
        /// callers must fill in the ids first.
        /// </summary>
        public OrderDefinition create_order_def(
            uint security_id,
            Side side,
            (string Account, uint Id) account,
            (string User, UInt32 Id) user)
        {
            var test_order_def = new OrderDefinition
            {
                SecurityKey = security_id,
                Side = side,
                TimeInForce = TimeInForce.Day,
                Algo = OrderDefinitionUtilities.create_algo("Limit").ToString(),
                ManualOrderIndicator = ManualOrderIndicator.No,
                Account = account.Account,
                AccountId = account.Id,
                User = user.User,
                UserId = user.Id,
            };
            return test_order_def;
        }
    }
}
