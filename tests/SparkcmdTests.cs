// The sparkcmd verbs run as a user runs them (bin/sparkcmd -ConfigServer <client conf> <verb> ...) against one sparkd.
// The verbs that read keys (password, ESC) run in a pseudo-terminal through util-linux `script`.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using briribex.api;
using briribex.api.orderman;
using briribex.api.persistence;
using briribex.history;
using MongoDB.Bson;
using MongoDB.Driver;
using NUnit.Framework;
using pelvario.persist;
using pelvario.ui.shell;

namespace tests
{
    /// <summary>bin/sparkcmd as a child process; its stdout and stderr together in output. Ctrl+C (SIGINT) works as in a
    /// user's shell even when the test runner was started with it ignored (a background job).</summary>
    sealed class Sparkcmd : IDisposable
    {
        readonly Process _p;
        readonly StringBuilder _out = new StringBuilder();

        public Sparkcmd(Sparkd s, string args, bool pty = false, string conf = null)
        {
            var cmd = $"{Path.Combine(s.root, "bin", "sparkcmd")} -ConfigServer {conf ?? s.client_conf} {args}";
            var start = pty ? new ProcessStartInfo("script", new[] { "-qfec", cmd, "/dev/null" }) : new ProcessStartInfo("/bin/sh", new[] { "-c", "exec env --default-signal=INT " + cmd });
            start.RedirectStandardInput = start.RedirectStandardOutput = start.RedirectStandardError = true;
            start.WorkingDirectory = Path.GetTempPath();
            _p = new Process { StartInfo = start };
            DataReceivedEventHandler keep = (_, e) => { if (e.Data != null) lock (_out) _out.AppendLine(e.Data); };
            _p.OutputDataReceived += keep;
            _p.ErrorDataReceived += keep;
            _p.Start();
            _p.BeginOutputReadLine();
            _p.BeginErrorReadLine();
        }

        public int pid => _p.Id;
        public string output { get { lock (_out) return _out.ToString(); } }

        public Sparkcmd write(string text) { _p.StandardInput.Write(text); _p.StandardInput.Flush(); return this; }

        public Sparkcmd wait_for(string text, int seconds = 20)
        {
            for (var until = DateTime.UtcNow.AddSeconds(seconds); !output.Contains(text); Thread.Sleep(50))
            {
                if (_p.HasExited) { _p.WaitForExit(); Assert.That(output, Does.Contain(text)); break; }
                Assert.That(DateTime.UtcNow, Is.LessThan(until), $"no \"{text}\" in:\n{output}");
            }
            return this;
        }

        /// <summary>Closes stdin and waits for the exit code.</summary>
        public int exit(int seconds = 30)
        {
            _p.StandardInput.Close();
            Assert.That(_p.WaitForExit(seconds * 1000), $"still running:\n{output}");
            _p.WaitForExit();
            return _p.ExitCode;
        }

        public void Dispose()
        {
            if (!_p.HasExited) _p.Kill(true);
            _p.Dispose();
        }
    }

    /// <summary>The MongoDB stand-in bin/mongod-stub on a free loopback port with one user, for the life of the object.</summary>
    sealed class Mongod : IDisposable
    {
        public readonly int port = Sparkd.free_ports(1)[0];
        readonly Process _p;

        public Mongod(string user, string password)
        {
            _p = Process.Start(new ProcessStartInfo(Path.Combine(Sparkd.repository(), "bin", "mongod-stub"), new[] { port.ToString(), user, password }) { RedirectStandardOutput = true });
            var line = _p.StandardOutput.ReadLineAsync();
            if (!line.Wait(30000) || line.Result?.StartsWith("mongod-stub: listening") != true)
            {
                Dispose();
                throw new InvalidOperationException($"bin/mongod-stub did not come up on port {port}");
            }
        }

        public void Dispose()
        {
            if (!_p.HasExited) { _p.Kill(); _p.WaitForExit(5000); }
            _p.Dispose();
        }
    }

    public class SparkcmdTests
    {
        Sparkd s;
        string dir;

        [OneTimeSetUp]
        public void start()
        {
            s = new Sparkd();
            dir = Directory.CreateTempSubdirectory("sparkcmd-").FullName;
            // one ESM7 (key 2) order resting on each side, for mbo and orderstress; a ZNH7 (key 5) trade, for apidatabridge
            var ctx = BusTests.node(s.port);
            Assert.That(ctx.login("admin", "admin").Result.success, s.output);
            var orders = ctx.locate<OrderService>();
            foreach (var (key, side, price) in new[] { (2u, Side.Buy, 4500.0), (2u, Side.Sell, 4501.0), (5u, Side.Buy, 110.5), (5u, Side.Sell, 110.5) })
                Assert.That(orders.create_order(new Create
                {
                    Price = price, Quantity = 3,
                    NewOrder = new OrderDefinition { SecurityKey = key, Side = side, AccountId = 1, Algo = "{ \"@type\": \"Limit\" }" },
                }).ErrorCode, Is.EqualTo(OrderError.Ok));
            briribex.api.core.ApiNativeMethods.api_destroy_quickbus(ctx.zalsator);
        }

        [OneTimeTearDown]
        public void stop()
        {
            s?.Dispose();
            if (dir != null) Directory.Delete(dir, true);
        }

        (int code, string output) run(string args, string input = null, bool pty = false, string conf = null)
        {
            using var c = new Sparkcmd(s, args, pty, conf);
            if (input != null) c.write(input);
            return (c.exit(), c.output);
        }

        [Test]
        public void configcheck_prints_the_section_of_a_conf_file()
        {
            var conf = Path.Combine(dir, "my.conf");
            File.WriteAllText(conf, "[briribex.config.System]\ndata_path 8 = \"/tmp/mine/\"\n");
            var (code, output) = run("configcheck briribex.config.System", conf: conf);
            Assert.That(code, Is.EqualTo(0));
            Assert.That(output, Does.Contain("[briribex.config.System]").And.Contain("data_path 8 = \"/tmp/mine/\""));
        }

        [Test]
        public void servicetest_user_lists_the_users()
        {
            var (code, output) = run("servicetest --user");
            Assert.That(code, Is.EqualTo(0));
            Assert.That(output, Does.Contain("\"login\": \"admin\"").And.Contain("\"login\": \"testuser\""));
        }

        [Test]
        public void tail_prints_the_securities_stream()
        {
            using var c = new Sparkcmd(s, "tail -m MarketDataService.securities");
            c.wait_for("ESH7-ESM7");
            Assert.That(c.output, Does.Contain("added: [ESH7, ESM7"));
        }

        [Test]
        public void tail_with_a_login_prints_the_securities_stream()
        {
            using var c = new Sparkcmd(s, "tail -m MarketDataService.securities -u admin -p admin");
            c.wait_for("added: [ESH7, ESM7");
        }

        [Test]
        public void mbo_prints_the_resting_orders()
        {
            var (code, output) = run("mbo -k 2");
            Assert.That(code, Is.EqualTo(0));
            Assert.That(output, Does.Contain("Order data for 2"));
            Assert.That(output, Does.Contain("\"price\": 4501, \"size\": 3").And.Contain("\"price\": 4500, \"size\": 3"));
        }

        [Test]
        public void orderstress_places_orders_at_the_quoted_prices()
        {
            var (code, output) = run("orderstress -d 2 -q 1 -s 10", "admin\nadmin\n");
            Assert.That(code, Is.EqualTo(3), output);
            Assert.That(output, Does.Contain("ESM7").And.Contain("Sell 1 at 4501.25").And.Contain("Buy 1 at 4499.75"));
        }

        [Test]
        public void rfq_gets_a_quote_id()
        {
            var (code, output) = run("rfq -u admin -a HOUSE -s ESH7 -q 5 --buy", "admin\r", pty: true);
            Assert.That(code, Is.EqualTo(0), output);
            Assert.That(output, Does.Match("RFQ succeeded, exchange quote ID: Q\\d+"));
        }

        [Test]
        public void rfq_refuses_an_unknown_account()
        {
            var (code, output) = run("rfq -u admin -a NOSUCH -s ESH7 -q 5 --buy", "admin\r", pty: true);
            Assert.That(code, Is.EqualTo(255));
            Assert.That(output, Does.Contain("Invalid account \"NOSUCH\"."));
        }

        [Test]
        public void uds_defines_the_spread()
        {
            var (code, output) = run("uds -u admin -a HOUSE --combo -s ESH7 CLG7 -q 1 -1", "admin\r", pty: true);
            Assert.That(code, Is.EqualTo(0), output);
            Assert.That(output, Does.Contain("UDS request succeeded: UD:+1ESH7,-1CLG7"));
        }

        [Test]
        public void uds_json_runs_the_test_case()
        {
            var json = Path.Combine(dir, "uds.json");
            File.WriteAllText(json, "{ \"description\": \"ES against ZN\", \"success\": true, \"user\": \"admin\", \"account\": \"HOUSE\","
                + " \"combo\": { \"legs\": [ { \"security\": \"ESH7\", \"quantity\": 1 }, { \"security\": \"ZNH7\", \"quantity\": -2 } ] } }");
            var (code, output) = run($"uds-json {json}", "admin\r", pty: true);
            Assert.That(code, Is.EqualTo(0), output);
            Assert.That(output, Does.Contain("UD:+1ESH7,-2ZNH7").And.Contain("Test succeeded."));
        }

        [Test]
        public void mds_summary_counts_the_securities()
        {
            using var c = new Sparkcmd(s, "mds -s", pty: true);
            c.wait_for("Press ESC").write("\x1b").wait_for("Please enter command:").write("summary\r").wait_for("total securities.").write("quit\r");
            Assert.That(c.exit(), Is.EqualTo(0), c.output);
            var read = Regex.Match(c.output, @"Read (\d+) securities\.").Groups[1].Value;
            Assert.That(c.output, Does.Contain($"{read} total securities.").And.Contain("Glbx: Future (5)"));
        }

        [Test]
        public void script_runs_a_line_on_the_script_server()
        {
            using var server = new Sparkcmd(s, "script -s");
            string output = "";
            for (var until = DateTime.UtcNow.AddSeconds(20); !output.Contains(">>> 3") && DateTime.UtcNow < until; Thread.Sleep(200))
                output = run("script", "1+2\n#q\n").output;
            Assert.That(output, Does.Contain(">>> 3"));
        }

        [Test]
        public void history_parsefile_prints_the_mbo_message()
        {
            var file = Path.Combine(dir, "mbo.txt");
            File.WriteAllText(file, "8=FIX.4.4\u00019=120\u000135=X\u000134=7\u000152=20240102-13:45:30.123\u000175=20240102\u0001268=1\u0001"
                + "279=0\u0001269=0\u000148=1001\u000155=ESH4\u0001270=475025\u0001271=3\u000137=8123\u000110=000\u0001\n");
            var (code, output) = run($"history --parsefile {file}");
            Assert.That(code, Is.EqualTo(0));
            Assert.That(output, Does.Contain("\"orderId\": \"8123\", \"securityId\": 1001, \"symbol\": \"ESH4\", \"mdEntryType\": \"BID\""));
        }

        [Test]
        public void history_server_stops_on_sigint_with_success()
        {
            using var c = new Sparkcmd(s, "history --server");
            c.wait_for("quickbus: linked");   // its Ctrl+C handler is set before the bus
            Process.Start("kill", new[] { "-INT", c.pid.ToString() }).WaitForExit();
            Assert.That(c.exit(), Is.EqualTo(0), c.output);
        }

        [Test]
        public void test_runs_a_group_of_spark_test()
        {
            var (code, output) = run("test KeyedCollectionTests");
            Assert.That(code, Is.EqualTo(0), output);
            Assert.That(output, Does.Contain("Total tests: 1.  Passed: 1."));
        }

        /// <summary>A parent runner advertises its port in BRIRIBEX_UTEST_PORT; each result is posted to it as a protobuf TestResult.</summary>
        [Test]
        public void test_posts_its_results_to_the_advertised_port()
        {
            var port = Sparkd.free_ports(1)[0];
            using var listener = new System.Net.HttpListener();
            listener.Prefixes.Add($"http://localhost:{port}/");
            listener.Start();
            var post = listener.GetContextAsync().ContinueWith(t =>
            {
                var r = briribex.api.test.TestResult.Parser.ParseFrom(t.Result.Request.InputStream);
                t.Result.Response.Close();
                return r;
            });
            Environment.SetEnvironmentVariable("BRIRIBEX_UTEST_PORT", port.ToString());
            string output;
            try { output = run("test KeyedCollectionTests").output; }
            finally { Environment.SetEnvironmentVariable("BRIRIBEX_UTEST_PORT", null); }
            Assert.That(post.Wait(10000), output);
            Assert.That((post.Result.TestName, post.Result.Status), Is.EqualTo(("KeyedCollectionTests.test_all", briribex.api.test.TestResult.Types.Step.Pass)));
        }

        [Test]
        public void settingsmanager_lists_the_users_and_their_workspaces()
        {
            // a workspace of testuser (id 2), stored as the shell stores it (WorkspacesModel through UserUISettings)
            var ctx = BusTests.node(s.port);
            var ws = new WorkspaceDefinition { windows = new List<WindowState> { new WindowState { owner = "briribex.shell.LadderWindowFactory" } } };
            new UserUISettings(2, ctx.locate<PersistenceService>("settings")).set("workspace", "morning", ws).Wait();
            briribex.api.core.ApiNativeMethods.api_destroy_quickbus(ctx.zalsator);
            using var c = new Sparkcmd(s, "settingsmanager", pty: true);
            c.wait_for("testuser").write("1").wait_for("Workspace Descriptions").wait_for(" - 1 windows - ");
        }

        [Test]
        public void shell_settings_subscriptions_report_on_the_subscribers_context()
        {
            // the shell's settings store (UserUISettings), subscribed from a thread without a context and from one with a context
            var ctx = BusTests.node(s.port);
            var settings = new UserUISettings(3, ctx.locate<PersistenceService>("settings"));
            var ws = new WorkspaceDefinition { windows = new List<WindowState>() };
            var plain = new System.Threading.Tasks.TaskCompletionSource<string>();
            using (settings.subscribe<WorkspaceDefinition>("workspace", "^noon$", r => { foreach (var x in r) plain.TrySetResult(x.key); }))
            {
                settings.set("workspace", "noon", ws).Wait();
                Assert.That(plain.Task.Wait(10000) && plain.Task.Result == "noon");
            }
            var ui = new PostingContext();
            var on_ui = new System.Threading.Tasks.TaskCompletionSource<bool>();
            SynchronizationContext.SetSynchronizationContext(ui);
            try
            {
                using (settings.subscribe<WorkspaceDefinition>("workspace", "^dusk$", r => { if (r.Any()) on_ui.TrySetResult(SynchronizationContext.Current == ui); }))
                {
                    settings.set("workspace", "dusk", ws).Wait();
                    Assert.That(on_ui.Task.Wait(10000) && on_ui.Task.Result);
                }
            }
            finally { SynchronizationContext.SetSynchronizationContext(null); }
            briribex.api.core.ApiNativeMethods.api_destroy_quickbus(ctx.zalsator);
        }

        /// <summary>A UI thread's context in short: what is posted to it runs with it as the current context.</summary>
        sealed class PostingContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) =>
                ThreadPool.QueueUserWorkItem(_ => { SetSynchronizationContext(this); d(state); });
        }

        [Test]
        public void apidatabridge_writes_the_time_bars_until_sigint()
        {
            var conf = Path.Combine(dir, "bridge.conf");
            File.WriteAllText(conf, File.ReadAllText(s.client_conf) + $"\n[briribex.config.System]\ndata_path 8 = \"{dir}/bridge/\"\n"
                + "[briribex.config.system_symbols.SymbolLists]\nlist 1 = { key 1 = \"GLBX_All\" symbol 2 = \"ZN\" }\n");
            using var c = new Sparkcmd(s, "apidatabridge -n user -p pass", conf: conf);
            // the minute, hour and day bars of the ZNH7 trade, each in its bar size's file of ZN's vendor symbol ZNH7 (its log
            // goes to <data_path>/logging/log)
            foreach (var size in new[] { "Min", "Hour", "Day" })
            {
                var bars = Path.Combine(dir, "bridge", "WebAPI", "ZNH7", size);
                string text = "";
                for (var until = DateTime.UtcNow.AddSeconds(20); !text.EndsWith("\n") && DateTime.UtcNow < until; Thread.Sleep(200))
                    foreach (var f in Directory.Exists(bars) ? Directory.GetFiles(bars, "ZNH7_ZNH7_*.csv") : new string[0]) text = File.ReadAllText(f);
                Assert.That(text, Does.StartWith("110.5 110.5 110.5 110.5 3 "), size);
            }
            Process.Start("kill", new[] { "-INT", c.pid.ToString() }).WaitForExit();
            Assert.That(c.exit(), Is.EqualTo(0));
            Assert.That(File.ReadAllText(Path.Combine(dir, "bridge", "logging", "log")), Does.Contain("Web Api data bridge stopped"));
        }

        /// <summary>A day's recording of ESH4 entries (sequence number, MDEntryType, price, size) as FIX lines, put in the S3
        /// stand-in as its MBO object; returns a conf that replays it (data_path, ES's mic).</summary>
        string record_es(params (int seq, int type, int px, int qty)[] entries)
        {
            var mbo = new MemoryStream();
            using (var w = new StreamWriter(new GZipStream(mbo, CompressionLevel.Fastest, true)))
                foreach (var (seq, type, px, qty) in entries)
                    w.Write($"8=FIX.4.4\u00019=120\u000135=X\u000134={seq}\u000152=20240102-13:45:3{seq}.123\u000160=20240102-13:45:3{seq}.123\u000175=20240102\u00015799=10000000\u0001"
                        + $"268=1\u0001279=0\u0001269={type}\u000148=1001\u000155=ESH4\u0001270={px}\u0001271={qty}\u0001{(type < 2 ? "1023=1\u0001" : "")}10=000\u0001\n");
            new DataUploader(DataStreamer.bucket).upload_s3("2024/01/02/MBO_20240102_Cme_ES_Future.gz", mbo).Wait();
            var conf = Path.Combine(dir, "history.conf");
            File.WriteAllText(conf, $"[briribex.config.System]\ndata_path 8 = \"{dir}\"\n[briribex.config.CmeSymbolMics]\ncme_mic 1 = {{ key 1 = \"ES\" value 2 = 1 }}\n");
            return conf;
        }

        /// <summary>A replay of two recorded ES trades exported with --upload_to_aws into the S3 stand-in, read back and parsed.</summary>
        [Test]
        public void history_export_uploads_to_s3()
        {
            using var s3 = new S3();
            var conf = record_es((7, 2, 475025, 3), (8, 2, 475050, 2));
            var (code, output) = run("history --replaystart 2024-01-02 --replayend 2024-01-03 --replaysymbol ES --post_process_file_type Trade --upload_to_aws", conf: conf);
            Assert.That(code, Is.EqualTo(0), output);
            using var parser = new TickParser(new DataDownloader(TickParser.prefix, DataStreamer.bucket).download("2024/01/02/TICK2_20240102_Cme_ES_Future").Result);
            var trades = parser.next<HistoryRow>().Select(r => (r.Item1.SecurityDesc, r.Item1.Trade.Mantissa * Math.Pow(10, r.Item1.Trade.Exponent), r.Item1.Trade.Size));
            Assert.AreEqual(new[] { ("ESH4", 475025.0, 3L), ("ESH4", 475050.0, 2L) }, trades.ToArray(), output);
        }

        /// <summary>A replay of a recorded ES bid, offer and two trades exported with --post_process_db into the MongoDB stand-in,
        /// its rows and indexes read back with the driver; a wrong password is refused.</summary>
        [Test]
        public void history_export_writes_to_mongodb()
        {
            using var s3 = new S3();
            using var mongod = new Mongod("mongo", "secret");
            var conf = record_es((5, 0, 475000, 4), (6, 1, 475075, 5), (7, 2, 475025, 3), (8, 2, 475050, 2));
            (int, string) export(string pass) => run("history --replaystart 2024-01-02 --replayend 2024-01-03 --replaysymbol ES --post_process_db history "
                + $"--post_process_db_host 127.0.0.1 --post_process_db_port {mongod.port} --post_process_db_user mongo --post_process_db_pass {pass}", conf: conf);
            var (code, output) = export("secret");
            Assert.That(code, Is.EqualTo(0), output);
            Assert.That(output, Does.Contain("creating indices ESH4_history"));

            var table = new MongoClient($"mongodb://mongo:secret@127.0.0.1:{mongod.port}/admin").GetDatabase("history").GetCollection<BsonDocument>("ESH4_history");
            var rows = table.Find(FilterDefinition<BsonDocument>.Empty).ToList();
            Assert.AreEqual(new[] { 5, 6, 7, 8 }, rows.Select(r => r["MsgSeqNum"].ToInt32()).ToArray());
            Assert.That(rows.All(r => r["SecurityDesc"] == "ESH4"));
            Assert.AreEqual(new DateTime(2024, 1, 2, 13, 45, 37, 123, DateTimeKind.Utc), rows[2]["sending_time"].ToUniversalTime());
            var top = rows[1]["TopBook"];
            Assert.AreEqual((475000L, 4L, 475075L, 5L), (top["Bid"]["Mantissa"].ToInt64(), top["Bid"]["Size"].ToInt64(), top["Ask"]["Mantissa"].ToInt64(), top["Ask"]["Size"].ToInt64()));
            var trades = table.Find(new BsonDocument("MdEntry.MdEntryType", (int)MDEntryType.Trade)).ToList().Select(r => (r["Trade"]["Mantissa"].ToInt64(), r["Trade"]["Size"].ToInt64()));
            Assert.AreEqual(new[] { (475025L, 3L), (475050L, 2L) }, trades.ToArray());
            Assert.AreEqual(new[] { "_id_", "sending_time_1", "transact_time_1", "trade_date_1" }, table.Indexes.List().ToList().Select(i => i["name"].AsString).ToArray());

            (code, output) = export("wrong");
            Assert.That(code, Is.Not.EqualTo(0));
            Assert.That(output, Does.Contain("MongoAuthenticationException").And.Contain("Authentication failed."));
        }
    }
}
