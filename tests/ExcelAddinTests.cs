// The Excel add-in (001) per function group, as a user runs it: bin/excel-host (AutoOpen, then the worksheet functions
// by name through ExcelIntegration.Call) in a child process with -ConfigServer at the client conf of one started
// bin/sparkd, so the libspark config of this process (ReplayTests sets its own) is not shared.
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using briribex.api.core;
using briribex.co2;
using briribex.history;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using NUnit.Framework;
using pelvario.config;

namespace tests
{
    public class ExcelAddinTests
    {
        Sparkd sparkd;

        [OneTimeSetUp]
        public void start() => sparkd = new Sparkd();

        [OneTimeTearDown]
        public void stop() => sparkd.Dispose();

        /// <summary>bin/excel-host with the arguments; what it printed (the cells), one line a row.</summary>
        string[] excel(params string[] args)
        {
            var start = new ProcessStartInfo(Path.Combine(sparkd.root, "bin", "excel-host"), new[] { "-ConfigServer", sparkd.client_conf }.Concat(args))
            {
                RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false, WorkingDirectory = sparkd.root,
            };
            using var p = Process.Start(start);
            var log = p.StandardError.ReadToEndAsync();
            var output = p.StandardOutput.ReadToEnd();
            Assert.IsTrue(p.WaitForExit(120000), "excel-host did not end");
            TestContext.Out.WriteLine(output + log.Result);
            Assert.AreEqual(0, p.ExitCode);
            return output.Split('\n', StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>A session of calls (words split at spaces) after a login; the login is shown once the back end answers.</summary>
        string[] session(params string[] calls) =>
            excel(new[] { "--wait", "8", "spark_login", "testuser", "testuser123", "--", "--wait", "3" }.Concat(string.Join(" -- ", calls).Split(' ')).ToArray());

        static string order(int id, string desc, string side, string price, int qty) =>
            $"spark_orderservice_send_order {id} GLBX {desc} {side} testuser HOUSE {price} {qty} Limit";

        [Test]
        public void MarketData()
        {
            var o = session(order(1, "ZNH7", "BUY", "110.5", 3), order(2, "ZNH7", "SELL", "110.5", 1),
                "spark_marketdataservice_subscribe_books", "spark_md_book ZNH7 ZN", "spark_md_last ZNH7 ZN");
            Assert.That(o[0], Does.StartWith("Login Successful"));
            Assert.That(o, Has.Some.Match("\"size\": \"2\" }\t5$"));                                   // the book stream: the bid of security 5
            Assert.That(o, Has.Some.EqualTo("2\t110.5\t0"));                                           // spark_md_book: bidsize price asksize
            Assert.That(o.Last(), Does.Match("^110.5\t1\t1\t[0-9.]+\tZNH7$"));                         // spark_md_last: price size volume time
            Assert.That(excel("spark_marketdataservice_get_securities", "{\"symbol\":\"CL\"}"), Has.Some.Contains("CLG7").And.Some.Contains("CLH7"));
        }

        [Test]
        public void Orders()
        {
            var o = session(order(1, "CLG7", "BUY", "70.25", 2), order(2, "CLG7", "SELL", "70.25", 2),
                "spark_orderservice_subscribe_orders Def.SecurityKey==3", "spark_orderservice_subscribe_fills SecurityKey==3");
            Assert.AreEqual(2, o.Count(l => l == "ORDER_ERROR_OK"));
            Assert.AreEqual(2, o.Count(l => l.Contains("ORDER_STATUS_COMPLETED")));
            Assert.AreEqual(2, o.Count(l => l.Contains("FILL_STATUS_ACTIVE") && l.Contains("\t70.25\t2\t")));
        }

        [Test]
        public void Positions()
        {
            var o = session(order(1, "CLH7", "BUY", "71.5", 1), order(2, "CLH7", "SELL", "71.5", 1), "spark_positionservice_subscribe_position_data");
            Assert.That(o, Has.Some.StartWith("account\taccountId\tdayLongAvgPrice\tdayLongPos\tdayShortAvgPrice\tdayShortPos\t"));
            Assert.That(o, Has.Some.StartWith("HOUSE\t1\t71.5\t1\t71.5\t1\t"));                      // bought 1 and sold 1 today at 71.5
        }

        /// <summary>The project's own HistoricalDataServiceServer, started here on the bus of sparkd, over one day of recorded ES trades.</summary>
        [Test]
        public void History()
        {
            var dir = Directory.CreateTempSubdirectory("excel-history-").FullName;
            using var s3 = new S3();
            ServiceContext context = null;
            try
            {
                var day = new DateTime(2027, 1, 4, 0, 0, 0, DateTimeKind.Utc);
                var file = new MemoryStream();
                using (var gz = new GZipStream(file, CompressionLevel.Fastest, true))
                    foreach (var (minute, mantissa, size, side) in new[] { (1, 450000L, 2L, AggressorSide.Buy), (2, 450050L, 2L, AggressorSide.Sell), (6, 450100L, 1L, AggressorSide.Buy) })
                        new HistoryRow { TransactTime = day.AddMinutes(minute).ToTimestamp(), SecurityDesc = "ESH7",
                            Trade = new TradeMessage { Mantissa = mantissa, Exponent = -2, Size = size, AggressorSide = side } }.WriteDelimitedTo(gz);
                new DataUploader(DataStreamer.bucket).upload_s3(new DataDownloader(TickParser.prefix, DataStreamer.bucket).key(day, briribex.api.CMEMics.Cme, "ES", briribex.api.SecurityType.Future), file).Wait();
                Configuration.initialize_for_test(File.ReadAllText(sparkd.client_conf) + $"\n[briribex.config.System]\ndata_path 8 = \"{dir}\"\n");
                // the server on a bus of its own linked to sparkd, taken down before sparkd stops (a bus that outlives its parent
                // would go on retrying it for the rest of the run)
                context = BusTests.node(sparkd.port);
                using var server = new HistoricalDataServiceServer(context);

                var o = excel("spark_historicaldataservice_get_trading_slices", "{\"exchange\":\"VENUE_GLBX\",\"symbol\":\"ES\",\"securityType\":\"SECURITYTYPE_FUTURE\"," +
                    "\"securityDesc\":\"ESH7\",\"begin\":\"2027-01-04T00:00:00Z\",\"end\":\"2027-01-05T00:00:00Z\",\"dT\":\"300s\"}", "TRUE", "TRUE");
                // one closed 5-minute slice: trades at 00:01 and 00:02 (ES prices shown x 0.01), 4 lots
                var slice = o.Single(l => l.StartsWith("sliceVec_0")).Split('\t')[1];
                StringAssert.Contains("\"nsamples\": 2", slice);
                StringAssert.Contains("\"totalVolume\": \"4\"", slice);
                StringAssert.Contains("\"priceMean\": 45.0025", slice);
            }
            finally
            {
                if (context != null) ApiNativeMethods.api_destroy_quickbus(context.zalsator);
                Configuration.initialize_for_test("");
                Directory.Delete(dir, true);
            }
        }

        [Test]
        public void LoginAdmin()
        {
            var o = excel("--wait", "8", "spark_login", "admin", "admin", "--", "spark_adminservice_get_admin_data", "", "TRUE", "TRUE", "--", "spark_authservice_get_users", "", "TRUE", "TRUE",
                "--", "--wait", "3", "spark_adminservice_subscribe_md_entitlement_data", "--", "spark_adminservice_subscribe_md_permissions_data");
            Assert.That(o[0], Does.StartWith("Login Successful"));
            Assert.That(o, Has.Some.Matches("^accounts_0\t.*\"name\": \"HOUSE\""));
            Assert.That(o, Has.Some.EqualTo("users_1\t{ \"login\": \"testuser\", \"id\": 2 }"));
            Assert.That(o, Has.Some.EqualTo("True\tGLBX\tGLBX\t2/GLBX\ttestuser\t2"));       // entitlement: enabled exchange mic recordId user userId
            Assert.That(o, Has.Some.EqualTo("True\tVENUE_GLBX\t2/GLBX/ZN\tZN\t2"));           // permission: enabled exchange recordId symbol userId
        }

        [Test]
        public void Analytics()
        {
            var o = excel("calc_bach_price", "100", "101", "0", "5", "0.25", "0.25", "TRUE", "--", "calc_day_vol_estimate", "101", "102", "99", "100");
            // Bachelier call, forward 1 under the strike: sd = 5 x sqrt(0.25) = 2.5, d = -0.4: 2.5 phi(d) - 1 N(d)
            Assert.AreEqual(2.5 * 0.3682701403033233 - 0.3445782583896758, double.Parse(o[0]), 1e-6);
            Assert.That(double.Parse(o[1]), Is.GreaterThan(0));
        }

        [Test]
        public void ML()
        {
            var o = excel("ml_tick_accuracy_fields", "--", "ml_compute_accuracy", "@0.5,-0.2,0.1", "@1,-1,-1", "0", "0.15", "0");
            Assert.AreEqual(new[] { "samples\tcalls\thits\taccuracy\tflat_hits", "3\t2\t2\t1\t0" }, o);
        }

        /// <summary>The replay stand-in: a book, a buy algo crossing its ask, time advanced, the fill and the order's states.</summary>
        [Test]
        public void Simulator()
        {
            var o = excel("spark_sim_init", "--", "spark_sim_push_security", "{\"id\":1,\"symbol\":\"ES\",\"exchange\":\"VENUE_GLBX\",\"glbx\":{\"securityDesc\":\"ESH7\"},\"contractSpec\":{\"tick\":0.25}}", "",
                "--", "spark_sim_push_book", "1", "@bidsize,price,asksize;0,4500.5,5;0,4500.25,5;5,4500,0", "--", "spark_sim_algo_register", "lim", "{\"@type\":\"Limit\"}",
                "--", "spark_sim_algo_launch", "lim", "ESH7", "TRUE", "4500.25", "2", "--", "spark_sim_advance_time", "1000", "--", "spark_sim_subscribe_fills", "--", "spark_sim_algo_driver_state", "lim");
            Assert.AreEqual(new[] { "1", "TRUE", "lim", "lim", "TRUE" }, o.Skip(1).Take(5));
            Assert.That(o, Has.Some.Matches("\t1\tBuy\t4500.25\t2\t"));
            Assert.AreEqual("Completed", o.Last());
        }

        [Test]
        public void ApiJsonRtd()
        {
            var o = excel("--wait", "3", "spark_api_call", "briribex.api.md.MarketDataService", "get_securities", "{\"symbol\":\"ZN\"}",
                "--", "spark_api_subscribe", "briribex.api.md.MarketDataService", "subscribe_securities", "", "--", "spark_unpack", "$2",
                "--", "spark_json_fill", "{}", "symbol", "ZN", "--", "spark_json_lookup", "$4", "symbol");
            Assert.That(o[0], Does.StartWith("security_0\t{").And.Contains("\"securityDesc\": \"ZNH7\""));
            Assert.That(o[1], Does.Match("^[0-9a-f-]{36}$"));               // the RTD topic's reference, which spark_unpack reads
            Assert.That(o.Where(l => l.StartsWith("symbol\t")).Single().Split('\t').Skip(1), Is.EquivalentTo(new[] { "ES", "ES", "CL", "CL", "ZN", "ES", "ES" }));
            Assert.AreEqual("ZN", o.Last());
        }

        [Test]
        public void Diagnostics()
        {
            var o = excel("spark_shelllatencyservice_ping", "{\"data\":\"AQID\",\"sequence\":7}", "TRUE", "--", "--wait", "3", "spark_shelllatencyservice_subscribe_clock");
            Assert.AreEqual(new[] { "data\tsequence", "AQID\t7", "key\ttimestamp" }, o.Take(3));
            Assert.That(o[3], Does.Match("^[0-9]+\t[0-9]+$"));                                    // the clock's tick
            // the default script host of the shell's diagnostic server (sparkcmd script -s), once that serves
            using var server = new Sparkcmd(sparkd, "script -s");
            for (var until = DateTime.UtcNow.AddSeconds(20); (o = excel("spark_shellscripthost_run", "{\"lines\":[\"x = 6 * 7\"]}"))[0] != "\tComplete" && DateTime.UtcNow < until; Thread.Sleep(200)) { }
            Assert.AreEqual(new[] { "\tComplete" }, o);                                              // message (none), result
        }

        /// <summary>No HelloService server runs here (009's test servers run under sparkcmd test): the add-in's own test functions.</summary>
        [Test]
        public void TestServices()
        {
            Assert.AreEqual(new[] { "Hello World", "42", "#VALUE!" }, excel("excel_test_string", "World", "--", "excel_test_int", "42", "--", "excel_test_int", "forty"));
        }

        [Test]
        public void MissingArgumentGivesErrorValue()
        {
            // spark_api_call without its method name: no call is made, the cell shows #N/A
            Assert.AreEqual(new[] { "#N/A" }, excel("spark_api_call", "briribex.api.md.MarketDataService"));
        }

        /// <summary>A sort clause of two keys, as the argument help's "time,price": the second key orders the rows the first ties.</summary>
        [Test]
        public void SortClauseOfTwoKeys()
        {
            var o = session(order(1, "ESM7", "BUY", "4510", 1), order(2, "ESH7", "BUY", "4500", 1), "spark_indexservice_subscribe_noise_process SecurityKey<3 Symbol,SecurityKey");
            Assert.AreEqual(new[] { "ESH7", "ESM7" }, o.Where(l => l.EndsWith("\tES")).Select(l => l.Split('\t')[^3]));   // securityDesc securityKey symbol
        }
    }
}
