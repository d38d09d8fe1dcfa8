/*
 * NUnit tests that drive the historical-data and persistence APIs, and that mostly draw
 * XPlot.Plotly charts rather than check results. VwapCDP loads one input file into a single Vwap
 * object. It then reuses that object for a market series, daily volumes, an average day profile,
 * per-weekday profiles and three fixed-slicer order runs, so the loading call comes before all of
 * these. VwapWebApi follows the same load-then-profile order with a different loader. The
 * remaining tests locate services through ServiceContext or HistoricalData, call them and dispose
 * of what they opened; only WebApi asserts anything.
 */
using briribex.api.core;
using briribex.api.persistence;
using briribex.history;

using pelvario;
using pelvario.config;

using Google.Protobuf.WellKnownTypes;

using NUnit.Framework;

using System;
using System.Collections.Generic;
using System.Linq;

using XPlot.Plotly;

namespace spark_historical_tests {
    /// <summary>
    /// Holds the tests; none share state, because each one builds its own Vwap object, context or
    /// service.
    /// </summary>
    public class VwapTests {
        
        /// <summary>
        /// NUnit calls this before every test; it is empty, so nothing is prepared or reset between
        /// tests.
        /// </summary>
        [SetUp]
        public void Setup() { }

        [Test]
        public void VwapCDP() {

            // Sets the start of the market series below; the later slicer orders take their own
            // start times on the same day.
            var at = DateTime.Parse("2020 - 11 - 24 00:00:00.000");

            var vwap = new Vwap("CDP/TYA_A1C_20201101_20201221.txt");
            // Runs before every other call on vwap in this test, right after the constructor has
            // been given the input file path.
            vwap.load_from_cdp_input();
            var p1 = vwap.market_vwap(at, 1440);
            // x holds 0 through 1439, one index per bin, the same count that is passed to
            // market_vwap above.
            var x = Enumerable.Range(0, 1440).ToArray();
            List<Scattergl> m = new List<Scattergl>();
            m.Add(new Scattergl { x = x, y = p1.vwaps, mode = "lines", name = "VWAP" });
            m.Add(new Scattergl { x = x, y = p1.prices, mode = "lines", name = "price" });
            var vchart = Chart.Plot(m);
            vchart.WithTitle($"ZN(TYA - QUAREVIA) market VWAP profile, for {at} length 1440 bins.");
            vchart.Show();

            // d feeds this bar chart through transact_time and volume, and is passed again to the
            // static averaging helpers further down.
            var d = vwap.daily_volumes();
            var ch2 = Chart.Plot(new List<Bar>() {
                                                 new Bar() {
                                                            x = d.Select(v => v.transact_time),
                                                            y = d.Select(v => v.volume)
                                                           }
                                                });
            ch2.WithTitle("ZN(TYA - QUAREVIA) market daily volumes.");
            ch2.Show();

            // p, the average day profile, is also the profile handed to every fixed_slicer call
            // below, so all three orders are sliced against the same curve.
            var p = vwap.avg_day_profile();
            var ch = Chart.Plot(new List<Bar>() {
                                                 new Bar() {
                                                            x = Enumerable.Range(0, p.Length).ToArray(),
                                                            y = p
                                                           }
                                                });
            ch.WithTitle("ZN(TYA - QUAREVIA) market average day profile.");
            ch.Show();

            // Enum.GetValues yields the seven DayOfWeek values from Sunday to Saturday, so this
            // loop draws seven charts, one weekday profile each.
            foreach (var wd in Enum.GetValues(typeof(System.DayOfWeek))) {
                var pw = vwap.week_day_profile((System.DayOfWeek)wd);
                var chw = Chart.Plot(new List<Bar>() {
                                                 new Bar() {
                                                            x = Enumerable.Range(0, pw.Length).ToArray(),
                                                            y = pw }
                                                            }
                                    );
                chw.WithTitle($"ZN(TYA - QUAREVIA) market average day profile, for {(System.DayOfWeek)wd}.");
                chw.Show();
            }

            // let's average across all days
            var p_ = Vwap.all_days_average(d);

            // let's average across all weekdays
            var pw_ = Vwap.weekdays_average(d);

            var o_at = DateTime.Parse("2020 - 11 - 24 10:00:00.000");
            var o_size = 1000;
            var o_bins = 100;

            // An order of size 1000 spread over 100 bins starting at 10:00; the two blocks below
            // repeat this at 15:00 and 18:00 with the same size and bin count, so only the start
            // time changes across the three charts.
            var o = new VwapOrder(o_at, o_size, o_bins);

            var pf = vwap.fixed_slicer(o, p);
            // xf spans 0 to 99, one x per order bin; the slicer's market series and the order's
            // vwa_prices, which is read after fixed_slicer returns, are both drawn against it.
            var xf = Enumerable.Range(0, o_bins).ToArray();
            List<Scattergl> mf = new List<Scattergl>();
            mf.Add(new Scattergl { x = xf, y = pf, mode = "lines", name = "market" });
            mf.Add(new Scattergl { x = xf, y = o.vwa_prices, mode = "lines", name = "order" });
            var fchart = Chart.Plot(mf);
            fchart.WithTitle($"ZN(TYA - QUAREVIA) VWAP profiles for order {o_at} size {o_size} length {o_bins} bins.");
            fchart.Show();


            var o_at_ = DateTime.Parse("2020 - 11 - 24 15:00:00.000");
            var o_size_ = 1000;
            var o_bins_ = 100;

            var o_ = new VwapOrder(o_at_, o_size_, o_bins_);

            var pf_ = vwap.fixed_slicer(o_, p);
            var xf_ = Enumerable.Range(0, o_bins_).ToArray();
            List<Scattergl> mf_ = new List<Scattergl>();
            mf_.Add(new Scattergl { x = xf_, y = pf_, mode = "lines", name = "market" });
            mf_.Add(new Scattergl { x = xf_, y = o_.vwa_prices, mode = "lines", name = "order" });
            var fchart_ = Chart.Plot(mf_);
            fchart_.WithTitle($"ZN(TYA - QUAREVIA) VWAP profiles for order {o_at_} size {o_size_} length {o_bins_} bins.");
            fchart_.Show();


            var o_at__ = DateTime.Parse("2020 - 11 - 24 18:00:00.000");
            var o_size__ = 1000;
            var o_bins__ = 100;

            var o__ = new VwapOrder(o_at__, o_size__, o_bins__);

            var pf__ = vwap.fixed_slicer(o__, p);
            var xf__ = Enumerable.Range(0, o_bins__).ToArray();
            List<Scattergl> mf__ = new List<Scattergl>();
            mf__.Add(new Scattergl { x = xf__, y = pf__, mode = "lines", name = "market" });
            mf__.Add(new Scattergl { x = xf__, y = o__.vwa_prices, mode = "lines", name = "order" });
            var fchart__ = Chart.Plot(mf__);
            fchart__.WithTitle($"ZN(TYA - QUAREVIA) VWAP profiles for order {o_at__} size {o_size__} length {o_bins__} bins.");
            fchart__.Show();
        }

        [Test]
        public void VwapWebApi() {
            var vwap = new Vwap("WebAPI/TYA/TYAH21_1_20210217_20210322.csv");
            vwap.load_from_web_api();

            var p = vwap.avg_day_profile();
            var ch = Chart.Plot(new List<Bar>() {
                                                 new Bar() {
                                                            x = Enumerable.Range(0, p.Length).ToArray(),
                                                            y = p
                                                           }
                                                });
            ch.WithTitle("ZN(TYA - QUAREVIA) market average day profile.");
            ch.Show();
        }

        [Test]
        public void WebApiService() {
            // ToTimestamp accepts only DateTime values of kind Utc and throws otherwise, which is
            // why the parsed time is marked Utc first.
            var _dto = DateTime.SpecifyKind(DateTime.Parse("2021-02-15T00:00:00"), DateTimeKind.Utc).ToTimestamp();

            var context = new ServiceContext();
            // The server is built on the context before locate is called; teardown runs in
            // reverse, with the using block disposing the located client, then service, then
            // context.
            var service = new WebApiDataBridgeServiceServer(context);
            using (var hd = context.locate<WebApiDataBridgeService>("history")) {
                var r = hd.resolve_symbols_and_futures(
                    new ResolveSymbolsAndFuturesRequest() {
                        Name =
                        {
                            "EP", "TYA"
                        }
                    });
            }

            var res_syms = new Dictionary<string, List<HistoryTimeBar>>();
            Disposable.dispose(ref service);
            Disposable.dispose(ref context);
        }

        [Test]
        public void WebApi() {
            var syms = Configuration.get<briribex.config.system_symbols.Symbols>();
            var lists = Configuration.get<briribex.config.system_symbols.SymbolList>();
            var lists_ = Configuration.get<briribex.config.system_symbols.SymbolLists>();

            var hd = new HistoricalData();
            // Everything below runs only when login succeeded; otherwise the test ends without any
            // assertion and passes.
            if (hd.logged_in) {
                var symbols = new List<string>() { "BK", "BZ", "BZT", "CLE", "CLT", "HOE", "HOT", "RBE", "RBT", "EP", "TUA", "FVA", "TYA", "TNA", "ULA", "USA" };

                // Result blocks until resolution finishes; a failed task surfaces here as an
                // AggregateException.
                var res = hd.resolve_symbols_and_futures(symbols).Result;

                DateTime from = DateTime.SpecifyKind(DateTime.Parse("2021-02-15T00:00:00"), DateTimeKind.Utc);
                DateTime to = DateTime.SpecifyKind(DateTime.Parse("2021-01-16T00:00:00"), DateTimeKind.Utc);
                // count rises once per resolved entry across every symbol's list, so the assertion
                // checks the total number of entries rather than symbols; the list above holds 16
                // names.
                var count = 0;
                var bar_type = BarType.MID;
                foreach (var vv in res.Values)
                    foreach (var v in vv) {
                        // Each request blocks on Result, and the bar type MID is the same for
                        // every request.
                        var bars = hd.get_time_bars(v, from, bar_type).Result;
                        count++;
                    }

                Assert.AreEqual(count, 16);

                hd.Dispose();
            }
        }

        [Test]
        public void SliceDistributionViz() {
            // The using block disposes the located persistence service only after all the charts
            // have been shown.
            using (var service = new ServiceContext().locate<PersistenceService>("history")) {
                var res1 = Persister.retrieve_symbols(service);
                res1.Wait();
                var symbols = res1.Result.Keys.ToList();
                // The symbols come from the keys of the first call's result, so distributions are
                // requested for every stored symbol; each task is waited on before its Result is
                // read.
                var res2 = Persister.retrieve_slice_distributions(service, symbols);
                res2.Wait();
                foreach (var kvp in res2.Result) {                    
                    var distr = kvp.Value;
                    var n_slices = distr.Length;
                    var xx = Enumerable.Range(0, n_slices).ToArray();
                    List<Scattergl> sd_m = new List<Scattergl>();
                    sd_m.Add(new Scattergl { x = xx, y = distr, mode = "lines", name = "Slice distribution" });
                    var sd_chart = Chart.Plot(sd_m);
                    // The duration uses integer division, so 96 slices give 15 minutes, while 100
                    // slices give 14 because the remainder is dropped.
                    sd_chart.WithTitle($"{kvp.Key} slice distribution, for {n_slices} slices with duration {1440 / n_slices} minutes.");
                    sd_chart.Show();
                }
            }
        }
    }
}
