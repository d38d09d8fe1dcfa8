/*
 * NUnit tests over recorded market data. They check stream filtering by security, replay two
 * algorithms through a native order sink to compute P&L, chart how far packet times differ from
 * transact times for trades, MBO and MBP data, and dump one security's market data. Both algorithm
 * tests follow the same path: build a NativeOrderSink with latencies, wrap it in a
 * ReplayFileRunner, and run algo_results with a parameter string. They then materialize and
 * time-sort the records and reduce them with algo_pnl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using briribex.api;
using briribex.history;
using NUnit.Framework;
using Google.Protobuf.WellKnownTypes;
using Google.Protobuf;
using SpinWaitSession = System.Int64;
using XPlot.Plotly;
using Fills = System.Collections.Generic.IEnumerable<briribex.api.orderman.Fill>;
using Orders = System.Collections.Generic.IEnumerable<briribex.api.orderman.OrderRecord>;

namespace spark_historical_tests
{
    public class Tests
    {
        [SetUp]
        public void Setup() { }

        [Test]
        public void PegCoverLeanStream()
        {
            // Here the stream is built from the security name alone. All returns true on an empty
            // sequence, so a stream with no rows would also pass the first assertion.
            var security = "ZNH9-ZNM9";
            var c02 = new Co2DataStream(security);
            var rows = c02.ToList();

            Assert.True(rows.All(x => x.SecurityDesc == security));
            // This compares the type's name with a fixed string, which only confirms that
            // PegCoverLean resolves to a type of that name.
            Assert.AreEqual(typeof(PegCoverLean).Name, "PegCoverLean");
        }


        [Test]
        public void PegCoverLeanAlgo()
        {
            // The latency is kept as an int and cast to uint when the sink is built. Both
            // latencies are 50,000.
            var market_latency = 50000; // nanosecs
            var order_latency = 50000u;

            // The nested using blocks dispose the runner before the sink it was built on.
            using (var orderSink = new NativeOrderSink((uint)market_latency, order_latency, FillModel.Base))
            {
                var smb = "ZNH9-ZNM9";
                using (var market = new ReplayFileRunner(orderSink, smb))
                {
                    var securities = new[]{"ZNH9-ZNM9"};
                    // Parameters are semicolon-separated key=value pairs, and the tick_size and
                    // hedge_factors lists have three comma-separated values each. The results are
                    // materialized with ToArray before sorting. Each record is ordered by its
                    // order's LastChange, or by its fill's Timestamp when the order is null, using
                    // timestamp_comparer. algo_pnl therefore sees the records in time order, and
                    // the test only checks that it returns something.
                    var algo_pnl = market
                        .algo_results<PegCoverLean>(orderSink,
                            "tick_size=0.015625,0.0078125,0.015625;hedge_factors=1,-1,-1;profit_ticks=0.0078125;" +
                            "hedge_ticks=0.0078125;lean_quantity=3000"
                            , Side.Buy, 0, 100, securities)
                        .ToArray()
                        .OrderBy(x => x.order?.LastChange ?? x.fill.Timestamp, HistoricalExtensions.timestamp_comparer)
                        .algo_pnl();

                    Assert.IsNotNull(algo_pnl);
                }
            }
        }

        [Test]
        public void LeanPayup()
        {
            var smb = "ES";
            var security_smb = "esu0_20200726T133000-20200727T131500.co2";
            // The pattern "^ES..$" accepts "ES" followed by exactly two characters, as in "ESU0".
            // The chosen name is then matched exactly, and every row is asserted to carry it.
            var security = Co2DataStream.get_nearest_security(security_smb, "^" + smb + "..$");
            var c02 = new Co2DataStream(security_smb, "^" + security + "$");
            var rows = c02.ToList();
            Assert.True(rows.All(x => x.SecurityDesc == security));

            var market_latency = 50000; // nanosecs
            var order_latency = 50000u;

            using (var orderSink = new NativeOrderSink((uint)market_latency, order_latency, FillModel.Base))
            {
                using (var market = new ReplayFileRunner(orderSink, smb))
                {
                    var securities = new[] {security};
                    // Same replay-and-P&L path as PegCoverLeanAlgo, with tick_size 0.25,
                    // profit_ticks 0.25 and lean_factor 2.
                    var algo_pnl = market
                        .algo_results<LeanPayup>(orderSink,
                            "tick_size=0.25;profit_ticks=0.25;lean_factor=2"
                            , Side.Buy, 0, 100, securities)
                        .ToArray()
                        .OrderBy(x => x.order?.LastChange ?? x.fill.Timestamp, HistoricalExtensions.timestamp_comparer)
                        .algo_pnl();

                    Assert.IsNotNull(algo_pnl);
                }
            }
        }

        [Test]

        [Explicit("shows its charts in a browser (XPlot Show); needs a full ZN session recording (1020 levels and more), which the project lacks")]
        public void Comparer() {
            var filename = "zn_20201026T133000-20201027T131500.co2";


            // One Compare instance over the recording supplies every series used below.
            var analyzer = new Compare(filename);

            // trade analysis
            var time_shifts = analyzer.trade_time_shift();
            var dates = analyzer.trade_times();
            var prepared = Chart.Plot(new List<Histogram>()
            {
                    new Histogram()
                    {
                        x = time_shifts,
                    },
            });
            prepared.WithTitle("Trades packet time to transact time difference in milliseconds.");
            prepared.Show();

            prepared = Chart.Plot(new List<Scattergl>()
            {
                    new Scattergl()
                    {
                        x = dates,
                        y = time_shifts,
                        mode = "markers",
                    },
            });
            prepared.WithTitle("Trades packet time transact time difference over time in milliseconds.");
            prepared.Show();
 
            // mbo analysis
            var time_shifts_mbo = analyzer.mbo_time_shift();
            var dates_mbo = analyzer.mbo_times();
            prepared = Chart.Plot(new List<Histogram>()
            {
                    new Histogram()
                    {
                        x = time_shifts_mbo,
                    },
            });
            prepared.WithTitle("MBO packet time to transact time difference in milliseconds.");
            prepared.Show();

            prepared = Chart.Plot(new List<Scattergl>()
            {
                    new Scattergl()
                    {
                        x = dates_mbo,
                        y = time_shifts_mbo,
                        mode = "markers",
                    },
            });
            prepared.WithTitle("MBO packet time transact time difference over time in milliseconds.");
            prepared.Show();

            // mbp analysis
            var time_shifts_mbp = analyzer.mbp_time_shift();
            var dates_mbp = analyzer.mbp_times();
            prepared = Chart.Plot(new List<Histogram>()
            {
                    new Histogram()
                    {
                        x = time_shifts_mbp,
                    },
            });
            prepared.WithTitle("MBP packet time to transact time difference in milliseconds.");
            prepared.Show();

            prepared = Chart.Plot(new List<Scattergl>()
            {
                    new Scattergl()
                    {
                        x = dates_mbp,
                        y = time_shifts_mbp,
                        mode = "markers",
                    },
            });
            prepared.WithTitle("MBP packet time transact time difference over time in milliseconds.");
            prepared.Show();

            // comparison mbp ask mbo ask

            var info_mbo_mbp = analyzer.mbo_mbp();


            // The loop plots entries 1000 through 1019, so the list needs at least 1,020 entries.
            // The title's "Level" shows the loop counter 0 to 19, not the list index.
            for (int i = 0; i < 20; i++)
            {
                var curr = info_mbo_mbp[1000 + i];

                prepared = Chart.Plot(new List<Scattergl>()
                {
                    new Scattergl()
                    {
                        x = curr.points_mbp.Select(v => v.r_time),
                        y = curr.points_mbp.Select(v => v.size),
                        mode = "markers",
                        name = "MBP points",
                        marker = new Marker()
                        {
                            opacity = 0.75,
                            symbol = "cross"
                        }
                    },
                    new Scattergl()
                    {
                        x = curr.points_mbo.Select(v => v.r_time),
                        y = curr.points_mbo.Select(v => v.size),
                        mode = "markers",
                        name = "MBO points",
                        marker = new Marker()
                        {
                            opacity = 0.5,
                        }
                    },

                });
                prepared.WithTitle(string.Format("Level = {0}. Price = {1}. Time UTC = {2}.", i, curr.price, curr.s_time_mbo.TimeOfDay));
                prepared.Show();
            }
        }

        [Test]
        public void MarketDumper() {
            // The stream is limited to rows whose security matches "ESU0" exactly. MarketDump
            // receives the stream, the file name and the security. With no assertion, the test
            // passes unless dump throws.
            var smb = "esxx_20200901T133000-20200902T131500.co2";
            var security = "ESU0";

            var stream = new Co2DataStream(smb, "^" + security + "$");
            var dumper = new MarketDump(stream, smb, security);
            dumper.dump();
        }
    }
}
