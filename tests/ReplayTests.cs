using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using briribex.api;
using briribex.co2;
using briribex.history;
using Google.Protobuf;
using NUnit.Framework;
using pelvario.config;

namespace tests
{
    public class ReplayTests
    {
        static readonly DateTime t0 = new DateTime(2020, 9, 1, 13, 30, 0, DateTimeKind.Utc);

        string dir;

        /// <summary>
        /// futures.coconut of one ES contract, known only from the opening snapshot: bid 3200.00 /
        /// ask 3200.25 (5 each) for 2 ms and again at t0 + 10 s, then bid 3201.00 / ask 3201.25 in
        /// the last record, 1 ms later.
        /// </summary>
        [OneTimeSetUp]
        public void write_recording()
        {
            dir = Path.Combine(Path.GetTempPath(), "replay_tests_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            var sec = new Security { Id = 7, Symbol = "ES", Exchange = Venue.Glbx, Future = new FutureContract { ExpirationYear = 2020, ExpirationMonth = 9 }, Glbx = new GLBXExchangeData { SecurityDesc = "ESU0" } };
            using (var s = File.Create(dir + "futures.coconut"))
            {
                write(s, new CoconutReplayHeader { Magic = "coconut", Version = 1 });
                var ms = new[] { 0, 1, 2, 10000, 10001 };
                for (int i = 0; i < ms.Length; i++)
                {
                    long bid = ms[i] <= 10000 ? 320000 : 320100;
                    var u = new ChannelUpdate { Key = 7, Security = i == 0 ? sec : null, Direct = new BookMessage() };
                    u.Direct.Bids.Add(new PriceSizeMessage { Mantissa = bid, Exponent = -2, Size = 5 });
                    u.Direct.Asks.Add(new PriceSizeMessage { Mantissa = bid + 25, Exponent = -2, Size = 5 });
                    var ns = (ulong)(t0.AddMilliseconds(ms[i]) - DateTime.UnixEpoch).Ticks * 100;
                    var c = new ChannelReply { Channel = new SecurityChannel { Time = ns, TransactTime = ns, Type = SecurityType.Future, Symbol = "ES" } };
                    if (i == 0) c.Snapshot = new ChannelSnapshot { Snapshots = { u } };
                    else c.Updates.Add(u);
                    write(s, new MDReply { Channels = { c } });
                }
            }
            Configuration.initialize_for_test($"[briribex.config.System]\ndata_path 8 = \"{dir}\"\n");
        }

        [OneTimeTearDown]
        public void remove_recordings() => Directory.Delete(dir, true);

        static void write(Stream s, IMessage m)
        {
            var b = m.ToByteArray();
            s.Write(BitConverter.GetBytes(b.Length), 0, 4);
            s.Write(b, 0, b.Length);
        }

        [Test]
        public void ReplayFillsAndPnl()
        {
            using (var sink = new NativeOrderSink(50000, 50000, FillModel.Cross))
            {
                // a buy of 3 at 3200.50 crosses the ask 3200.25; later a sell of 3 at 3201.00 rests until the
                // last record's bid 3201.00 fills it (the sink follows the replay driver made last, so each run
                // is made when it is due)
                List<OrderOrFill> buys, sells;
                using (var run = new ReplayFileRunner(sink, "ESU0"))
                    buys = run.algo_results<LeanPayup>(sink, null, Side.Buy, 3200.50, 3, new[] { "ESU0" }).ToList();
                using (var run = new ReplayFileRunner(sink, "ESU0", SecurityType.Unset, t0.AddSeconds(5)))
                    sells = run.algo_results<LeanPayup>(sink, null, Side.Sell, 3201.00, 3, new[] { "ESU0" }).ToList();

                var bought = buys.Where(x => x.fill != null).Single().fill;
                Assert.AreEqual((3.0, 3200.25, Side.Buy), (bought.LastShares, bought.LastPrice, bought.Side));
                var sold = sells.Where(x => x.fill != null).Single().fill;
                Assert.AreEqual((3.0, 3201.00, Side.Sell), (sold.LastShares, sold.LastPrice, sold.Side));
                Assert.AreEqual(briribex.api.orderman.OrderStatus.Completed, buys.Last(x => x.order != null).order.State.Status);

                // 3 x (3201.00 - 3200.25) x 50 a point = 112.5, flat afterwards
                var pnl = buys.Concat(sells).algo_pnl(new Dictionary<string, double> { { "ESU0", 50 } }).ToList();
                var es = pnl.Single(p => p.security_desc == "ESU0");
                Assert.AreEqual(112.5, es.realized_pnl, 1e-9);
                Assert.AreEqual((0L, 0L, 1u, 3L, 3L), (es.total_long, es.total_short, es.winners, es.total_bought, es.total_sold));
                Assert.AreEqual(112.5, pnl.Single(p => p.security_desc == "Total").realized_pnl, 1e-9);
            }
        }

        /// <summary>A back test's default analyzer (BookAnalyzer) over an MBO (FIX) recording in the bucket (the S3 stand-in): one book file per security.</summary>
        [Test]
        public void BackTestWritesBooks()
        {
            using var s3 = new S3();
            var file = new MemoryStream();
            using (var w = new StreamWriter(new GZipStream(file, CompressionLevel.Fastest, true)))
                w.WriteLine("8=FIX.4.4\u00019=0\u000135=X\u000134=1\u000152=20200901-13:30:00.000\u00015799=10000000\u0001268=4"
                    + "\u0001279=0\u0001269=0\u000155=ESU0\u0001270=3200\u0001271=5\u00011023=1\u0001279=0\u0001269=1\u000155=ESU0\u0001270=3200.25\u0001271=5\u00011023=1"
                    + "\u0001279=0\u0001269=0\u000155=ESZ0\u0001270=3190\u0001271=3\u00011023=1\u0001279=0\u0001269=1\u000155=ESZ0\u0001270=3190.5\u0001271=3\u00011023=1\u000110=000\u0001");
            new DataUploader(DataStreamer.bucket).upload_s3(new DataDownloader(MBOParser.prefix, DataStreamer.bucket).key(t0, CMEMics.Cme, "ES", SecurityType.Future), file).Wait();
            var o = new HistoricalDataOptions { replaystart = "2020-09-01 13:00", algo_type = "books" };   // no such class: BookAnalyzer
            new BackTester().replay(t0.AddMinutes(-30), t0.AddMinutes(30), "ES", SecurityType.Future, o).GetAwaiter().GetResult();

            var books = new List<ProcessedBook>();
            using (var s = File.OpenRead(BookAnalyzer.get_book_path("", "ESU0", t0.AddMinutes(-30))))
                while (s.Position < s.Length) books.Add(ProcessedBook.Parser.ParseDelimitedFrom(s));
            double px(PriceSizeMessage p) => p.Mantissa * Math.Pow(10, p.Exponent);
            Assert.AreEqual(2, books.Count);
            Assert.AreEqual((3200, 3200.25), (px(books[1].Book.Bids[0]), Math.Round(px(books[1].Book.Asks[0]), 9)));
        }

        /// <summary>HistoricalDataService's 5-minute slices of one day of ES trades (the S3 stand-in): trades at 00:01 and
        /// 00:02, then after a quiet gap at 00:16 and 00:17; the slice still open when the day ends is in the result too.</summary>
        [Test]
        public void TradingSlicesHoldTheirTrades()
        {
            using var s3 = new S3();
            var day = new DateTime(2027, 1, 4, 0, 0, 0, DateTimeKind.Utc);
            var file = new MemoryStream();
            using (var gz = new GZipStream(file, CompressionLevel.Fastest, true))
                foreach (var (minute, mantissa) in new[] { (1, 450000L), (2, 450050L), (16, 450100L), (17, 450150L) })
                    new HistoryRow { TransactTime = Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(day.AddMinutes(minute)), SecurityDesc = "ESH7",
                        Trade = new TradeMessage { Mantissa = mantissa, Exponent = -2, Size = 1, AggressorSide = AggressorSide.Buy } }.WriteDelimitedTo(gz);
            new DataUploader(DataStreamer.bucket).upload_s3(new DataDownloader(TickParser.prefix, DataStreamer.bucket).key(day, CMEMics.Cme, "ES", SecurityType.Future), file).Wait();
            var context = BusTests.node();
            try
            {
                using var server = new HistoricalDataServiceServer(context);
                var slices = server.get_trading_slices(new SlicesQuery { Exchange = Venue.Glbx, Symbol = "ES", SecurityType = SecurityType.Future, SecurityDesc = "ESH7",
                    Begin = Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(day), End = Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(day.AddDays(1)),
                    DT = Google.Protobuf.WellKnownTypes.Duration.FromTimeSpan(TimeSpan.FromMinutes(5)) }).Result.SliceVec;
                Assert.AreEqual(new[] { (day, 2u), (day.AddMinutes(15), 2u) }, slices.Select(x => (x.Begin.ToDateTime(), x.Nsamples)).ToArray());
            }
            finally
            {
                briribex.api.core.ApiNativeMethods.api_destroy_quickbus(context.zalsator);
            }
        }

        /// <summary>Chains of up/down moves from an initial state take their transitions from the matrix; a one-move chain
        /// holds no initial state.</summary>
        [Test]
        public void MarkovChainsFromAnInitialState()
        {
            var m = new double[4, 4];
            (m[1, 0], m[1, 2]) = (0.25, 0.75);
            Assert.That(Probability.multi_step_chain(m, 3, LevelType.DownUp), Is.EqualTo(new Dictionary<string, double> { ["DUD"] = 0.25, ["DUU"] = 0.75 }));
            Assert.That(Probability.multi_step_chain(m, 1, LevelType.DownUp), Is.Empty);
        }

        /// <summary>A co2 recording (an empty header, then length-prefixed MDReplies) that ends within its opening snapshot
        /// still names its contract.</summary>
        [Test]
        public void NearestSecurityOfASnapshotOnlyRecording()
        {
            var u = new ChannelUpdate { Key = 7, Security = new Security { Symbol = "ES", Glbx = new GLBXExchangeData { SecurityDesc = "ESU0" } } };
            using (var s = File.Create(dir + "snapshot.co2"))
            {
                s.Write(BitConverter.GetBytes(0), 0, 4);
                write(s, new MDReply { Channels = { new ChannelReply { Channel = new SecurityChannel { Symbol = "ES" }, Snapshot = new ChannelSnapshot { Snapshots = { u } } } } });
            }
            Assert.AreEqual("ESU0", Co2DataStream.get_nearest_security("snapshot.co2", "^ES..$"));
        }

        /// <summary>A stream from a minimum time after the opening snapshot still knows its contract from that snapshot:
        /// the two later records' books.</summary>
        [Test]
        public void StreamFromAMinimumTimeAfterTheSnapshot()
        {
            var rows = new Co2DataStream("^ESU0$", SecurityType.Unset, t0.AddSeconds(5)).ToList();
            Assert.AreEqual(new[] { t0.AddSeconds(10), t0.AddMilliseconds(10001) }, rows.Select(r => r.sending_time).ToArray());
        }
    }
}
