// The shell's login (006 LoginModel) through sparkd's gateway: a TLS WebSocket whose self-signed certificate the test
// process trusts through SSL_CERT_FILE, as a user's shell does.
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using briribex.api;
using briribex.api.admin;
using NUnit.Framework;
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
    }
}
