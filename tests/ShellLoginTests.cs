// The shell's login (006 LoginModel) through sparkd's gateway: a TLS WebSocket whose self-signed certificate the test
// process trusts through SSL_CERT_FILE, as a user's shell does.
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using briribex.api;
using briribex.api.admin;
using NUnit.Framework;
using pelvario.expression;
using pelvario.ui.shell;

namespace tests
{
    public class ShellLoginTests
    {
        [Test]
        public void shell_logs_in_through_the_gateway_and_calls_and_subscribes_there()
        {
            using var s = new Sparkd();
            var url = $"wss://127.0.0.1:{s.gateway_port}";

            var denied = LoginModel.instance.do_login(url, "testuser", null, "wrong").Result;
            Assert.That(denied.status, Is.EqualTo(ConnectResult.Status.AccessDenied), denied.reason + "\n" + s.output);
            var login = LoginModel.instance.do_login(url, "testuser", null, "testuser123").Result;
            Assert.That(login.status, Is.EqualTo(ConnectResult.Status.Success), login.reason + "\n" + s.output);
            var session = LoginModel.instance.logged_in.Result;
            Assert.That(session.user.id, Is.EqualTo(2u));

            var admin = session.context.locate<AdminService>();
            var data = admin.get_admin_data_async(new VoidMessage()).Result;
            Assert.That(data.success && data.value.Accounts.Any(a => a.Name == "HOUSE"), data.error_message);
            var tick = admin.subscribei_admin_data().FirstAsync().Timeout(TimeSpan.FromSeconds(10)).ToTask().Result;
            Assert.That(tick.added.Single().Users.Select(u => u.Name), Is.EquivalentTo(new[] { "admin", "testuser" }));

            // A subscription ended after its session's logout sends its unsubscribe on the disposed socket, which fails quietly.
            var first = new System.Threading.Tasks.TaskCompletionSource();
            var open = admin.subscribei_admin_data().Subscribe(_ => first.TrySetResult());
            Assert.That(first.Task.Wait(10000));
            session.Dispose();
            Assert.DoesNotThrow(open.Dispose);
        }

        [Test]
        public void shell_common_value_monitors_report_the_changes_of_a_deferred_batch()
        {
            // The order book's and order params' selection monitor (internal to spark.dll): a batch that leaves the value as it was must not keep later updates deferred.
            var type = Type.GetType("briribex.utils.CommonValueMonitor`1, spark", true).MakeGenericType(typeof(int));
            var monitor = Activator.CreateInstance(type, true);
            var fired = new System.Collections.Generic.List<int>();
            type.GetEvent("common_value_changed").AddEventHandler(monitor, new Action<int>(fired.Add));
            void call(string name, params object[] args) => type.GetMethod(name).Invoke(monitor, args);

            call("add", 1);
            ((IDisposable)type.GetMethod("defer_updates").Invoke(monitor, null)).Dispose();
            call("add", 2);
            call("remove", 1);
            Assert.That(fired, Is.EqualTo(new[] { 1, 0, 2 }));

            // The order params' algo monitor: a selection redone while deferred (clear, then add) reports what left and what came.
            var group_type = Type.GetType("briribex.utils.CommonValueGroupMonitor`2, spark", true).MakeGenericType(typeof(string), typeof(string));
            var group_monitor = Activator.CreateInstance(group_type, new Func<string, string>(v => "algo"));
            var changes = new System.Collections.Generic.List<string>();
            group_type.GetEvent("common_values_changed").AddEventHandler(group_monitor,
                new Action<(System.Collections.Generic.IReadOnlyCollection<string>, System.Collections.Generic.IReadOnlyCollection<string>)>(c => changes.Add(string.Join(",", c.Item1) + "|" + string.Join(",", c.Item2))));
            void group_call(string name, params object[] args) => group_type.GetMethod(name).Invoke(group_monitor, args);

            group_call("add", "a");
            group_call("add", "b");
            var deferral = (IDisposable)group_type.GetMethod("deferr_updates").Invoke(group_monitor, null);
            group_call("clear");
            group_call("add", "a");
            group_call("add", "c");
            deferral.Dispose();
            Assert.That(changes, Is.EqualTo(new[] { "|b", "b|c" }));
        }

        [Test]
        public void shell_prices_in_half_32nds_keep_their_point()
        {
            // TickFactors and TickExtensions are internal to spark.dll. Base 32, unit 0.5: half 32nds.
            var spark = typeof(LoginModel).Assembly;
            var half_32nds = Activator.CreateInstance(spark.GetType("pelvario.user.settings.TickFactors"), 32.0, 0.5);
            var format = spark.GetType("pelvario.TickExtensions").GetMethod("format", new[] { half_32nds.GetType(), typeof(double) });
            Assert.That(format.Invoke(null, new[] { half_32nds, 101.5 }), Is.EqualTo("101-16"));
            Assert.That(format.Invoke(null, new[] { half_32nds, 101.999 }), Is.EqualTo("102-00"));
        }

        [Test]
        public void shell_filter_expressions_take_a_negated_group_and_a_comment()
        {
            // The P&L colour rules are such expressions (PNLCellAppearance, PNLSettingsVM).
            var row = new { a = false, b = true };
            Assert.That(apply("(!a) and b", row));
            Assert.That(apply("b # open rows", row));
            static bool apply<T>(string e, T o) => CoreExpressionEvaluator<T>.try_create(e, out var ev) && ev.apply(o);
        }
    }
}

namespace tests
{
    public class ShellMarketScheduleTests
    {
        // The shell's trading day starts at 16:18 Central (MarketSchedule, internal to spark.dll), whatever the machine's zone.
        [Test]
        public void start_of_trading_day_is_the_latest_16_18_central()
        {
            var get = typeof(LoginModel).Assembly.GetType("pelvario.spark.MarketSchedule").GetMethod("get_start_of_trading_day");
            DateTime sod(DateTime utc) => (DateTime)get.Invoke(null, new object[] { utc, DateTimeKind.Utc });

            Assert.That(sod(new DateTime(2024, 7, 1, 21, 30, 0, DateTimeKind.Utc)), Is.EqualTo(new DateTime(2024, 7, 1, 21, 18, 0)));   // 16:30 CDT
            Assert.That(sod(new DateTime(2024, 1, 2, 22, 30, 0, DateTimeKind.Utc)), Is.EqualTo(new DateTime(2024, 1, 2, 22, 18, 0)));   // 16:30 CST
            Assert.That(sod(new DateTime(2024, 7, 1, 15, 0, 0, DateTimeKind.Utc)), Is.EqualTo(new DateTime(2024, 6, 30, 21, 18, 0)));   // 10:00 CDT
        }

        [Test]
        public void append_collection_keeps_its_middle_in_step_with_the_inner_collection()
        {
            // The shell's ObservableAppendCollection (internal): the inner items between 3 front items and 1 back item.
            var inner = new System.Collections.ObjectModel.ObservableCollection<int> { 1, 2, 3 };
            var type = typeof(LoginModel).Assembly.GetType("pelvario.ui.utility.ObservableAppendCollection`1").MakeGenericType(typeof(int));
            var all = (System.Collections.ObjectModel.ObservableCollection<int>)Activator.CreateInstance(type, inner, new[] { 10, 11, 12 }, new[] { 20 });
            Assert.That(all, Is.EqualTo(new[] { 10, 11, 12, 1, 2, 3, 20 }));

            inner.Move(1, 2);
            Assert.That(all, Is.EqualTo(new[] { 10, 11, 12, 1, 3, 2, 20 }));
            all.Move(3, 5);
            Assert.That(inner, Is.EqualTo(new[] { 3, 2, 1 }));
            all.Remove(1);
            Assert.That(inner, Is.EqualTo(new[] { 3, 2 }));
            Assert.Throws<ArgumentException>(() => all.Move(4, 5));
        }
    }
}
