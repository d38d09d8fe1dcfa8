/*
 * Tests the realized-volatility pipeline of the Volatility class and the prediction calls of
 * AnalyticsInterop. One small synthetic case is checked by assertion, and the rest is shown as
 * browser charts. Data flows from loaded quotes and trades, optionally merged by zipper, into
 * per-tick variance, then into realized_variance over a look-back window, and finally into
 * realized_volatility. RealizedVolatility compares three such series at two window lengths.
 * PredictUpdate runs the hourly series for several days in order, carrying one 24-slot base array
 * from day to day.
 */
using briribex.analytics;
using briribex.history;
using NUnit.Framework;

using System;
using System.Collections.Generic;
using System.Linq;

using XPlot.Plotly;

namespace spark_historical_tests
{
    public class VolatilityTests
    {
        [SetUp]
        public void Setup()
        {
        }

        [Test]

        [Explicit("shows its charts in a browser (XPlot Show); reads the cl_es_zn_all_210430 recordings, which the project lacks")]
        public void RealizedVolatility()
        {
            // A three-second window over points spaced one second apart, so each window covers
            // three consecutive values.
            var look_back = new TimeSpan(0, 0, 3);

            var now = DateTime.UtcNow;
            var test_data = new List<VariancePoint>();
            // Ten points at seconds 1 to 10 of minute zero of the current hour, each valued by its
            // second, so the values run from 1 to 10.
            for (int i = 1; i <= 10; i++)
            {
                var qq = new VariancePoint
                {
                    time = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, i, 0),
                    value = i
                };
                test_data.Add(qq);
            }

            var qq2 = Volatility.realized_variance(look_back, test_data);
            var qq2_list = qq2.ToList();

            // The expected 6, 9, 12, up to 24 are the sums of three consecutive values (1+2+3,
            // 2+3+4, up to 7+8+9). Only the first seven results are checked.
            for (int i = 0; i < 7; ++i)
            {
                Assert.AreEqual(qq2_list[i].value, 6 + i * 3);
            }

            // Regex matching a name of exactly four characters that starts with CL.
            var security_filter = @"^CL..$";
            var data_folder = @"cl_es_zn_all_210430\cl_es_zn_fut_20210429T220000-20210429T223000.co2.bz2";
            // data_folder is overwritten with the get_nearest_security result. That value, not the
            // recording path, is what the loaders and chart titles below receive.
            data_folder = Co2DataStream.get_nearest_security(data_folder, security_filter);
            // Called before the loads. The loaders are given the VarianceData folder name rather
            // than the recording folder name.
            Volatility.process_data_folder(data_folder ?? "", "cl_es_zn_all_210430");

            var qp_list = Volatility.load_quotes(data_folder, "VarianceData").ToList();
            var tp_list = Volatility.load_trades(data_folder, "VarianceData").ToList();

            // zipper takes trades first and quotes second. Its result is fed to
            // quotes_variance_by_ticks, so it is handled as a quote series; the charts label it
            // quotes by trades.
            var qp_2_list = Volatility.zipper(tp_list, qp_list);

            // Three per-tick variance series, from quotes alone, trades alone and the zipped
            // quotes. Both look-back blocks below reuse them.
            var rvq = Volatility.quotes_variance_by_ticks(qp_list);
            var rvt = Volatility.trades_variance_by_ticks(tp_list);
            var rvq2 = Volatility.quotes_variance_by_ticks(qp_2_list);

            {
                // One-minute look-back; the next block repeats the same steps with one hour.
                var qb = new TimeSpan(0, 1, 0);

                // Each series goes through realized_variance over the window and then
                // realized_volatility. ToList materialises the result once, so the x and y
                // selections below enumerate the same list.
                var rvq3 = Volatility.realized_variance(qb, rvq);
                var rvt3 = Volatility.realized_variance(qb, rvt);
                var rvq3t3 = Volatility.realized_variance(qb, rvq2);

                var qq3 = Volatility.realized_volatility(rvq3).ToList();
                var rvt3_list = Volatility.realized_volatility(rvt3).ToList();
                var rvq3t3_list = Volatility.realized_volatility(rvq3t3).ToList();

                // One line trace per series, all on the same time axis so the three can be
                // compared directly.
                var chart_list = new List<Scattergl>();

                chart_list.Add(
                    new Scattergl()
                    {
                        x = qq3.Select(v => v.time),
                        y = qq3.Select(v => v.value),
                        mode = "lines"
                    }.WithName("Mid quotes"));

                chart_list.Add(
                    new Scattergl()
                    {
                        x = rvt3_list.Select(v => v.time),
                        y = rvt3_list.Select(v => v.value),
                        mode = "lines"
                    }.WithName("Trades"));

                chart_list.Add(
                    new Scattergl()
                    {
                        x = rvq3t3_list.Select(v => v.time),
                        y = rvq3t3_list.Select(v => v.value),
                        mode = "lines"
                    }.WithName("Quotes by trades"));

                var chart = Chart.Plot(chart_list);
                chart.WithTitle($"Realized volatility security {data_folder}, date {"2021-04-30"}, look back = {qb}.");
                chart.Show();
            }

            {
                // Same pipeline as the block above with a one-hour look-back, applied to the same
                // three per-tick series.
                var qb = new TimeSpan(1, 0, 0);

                var rvq3 = Volatility.realized_variance(qb, rvq);
                var rvt3 = Volatility.realized_variance(qb, rvt);
                var rvq3t3 = Volatility.realized_variance(qb, rvq2);

                var qq3 = Volatility.realized_volatility(rvq3).ToList();
                var rvt3_list = Volatility.realized_volatility(rvt3).ToList();
                var rvq3t3_list = Volatility.realized_volatility(rvq3t3).ToList();

                var chart_list = new List<Scattergl>();

                chart_list.Add(
                    new Scattergl()
                    {
                        x = qq3.Select(v => v.time),
                        y = qq3.Select(v => v.value),
                        mode = "lines"
                    }.WithName("Mid quotes"));

                chart_list.Add(
                    new Scattergl()
                    {
                        x = rvt3_list.Select(v => v.time),
                        y = rvt3_list.Select(v => v.value),
                        mode = "lines"
                    }.WithName("Trades"));

                chart_list.Add(
                    new Scattergl()
                    {
                        x = rvq3t3_list.Select(v => v.time),
                        y = rvq3t3_list.Select(v => v.value),
                        mode = "lines"
                    }.WithName("Quotes by trades"));

                var chart = Chart.Plot(chart_list);
                chart.WithTitle($"Realized volatility security {data_folder}, date {"2021-04-30"}, look back = {qb}.");
                chart.Show();
            }
        }

        [Test]

        [Explicit("shows its charts in a browser (XPlot Show); reads the VarianceByDates quotes and trades, which the project lacks")]
        public void PredictUpdate()
        {
            // One-hour look-back, matching the 24 hourly slots used below.
            var ts = new TimeSpan(1, 0, 0);

            // Per-hour base values carried across all days. They start at zero, so the first day's
            // predictions use a zero base.
            var rv_base = new double[24];

            // Session start for each day, at 21:00 on the day before the matching date_list entry.
            // All four lists are read at the same index i and must stay the same length.
            var dts = new List<DateTime>()
            {
                new DateTime( 2021, 4, 4, 21, 0, 0, 0),
                new DateTime( 2021, 4, 25, 21, 0, 0, 0),
                new DateTime( 2021, 4, 26, 21, 0, 0, 0),
                new DateTime( 2021, 4, 27, 21, 0, 0, 0),
                new DateTime( 2021, 4, 28, 21, 0, 0, 0),
                new DateTime( 2021, 4, 29, 21, 0, 0, 0)
            };

            var date_list = new List<string>()
            {
                "2021-04-05",
                "2021-04-26",
                "2021-04-27",
                "2021-04-28",
                "2021-04-29",
                "2021-04-30"
            };

            var security_list = new List<string>()
            {
                "ZNM1",
                "ZNM1",
                "ZNM1",
                "ZNM1",
                "ZNM1",
                "ZNM1"
            };

            var data_folder_list = new List<string>()
            {
                @"VarianceByDates/5-April-2021",
                @"VarianceByDates/26-April-2021",
                @"VarianceByDates/27-April-2021",
                @"VarianceByDates/28-April-2021",
                @"VarianceByDates/29-April-2021",
                @"VarianceByDates/30-April-2021"
            };

            // One row of 24 predicted hourly values per day. Column 0 is never written and stays
            // zero.
            var rv_predicted = new double[data_folder_list.Count, 24];

            for (int i = 0; i < data_folder_list.Count; ++i)
            {
                var qp_list = Volatility.load_quotes(security_list[i], data_folder_list[i]).ToList();
                var tp_list = Volatility.load_trades(security_list[i], data_folder_list[i]).ToList();

                var qp_2_list = Volatility.zipper(tp_list, qp_list);

                var rvq2 = Volatility.quotes_variance_by_ticks(qp_2_list);

                var rvq3t3_list = Volatility.realized_volatility(Volatility.realized_variance(ts, rvq2)).ToList();

                // Turns the tick-level volatility into a per-hour array starting at the day's
                // session start. The loop below reads indices 0 to 23, so the array must hold at
                // least 24 values.
                var rv_price = Volatility.ticks_2_array(rvq3t3_list, 60, dts[i]);

                // The weight falls with each day in order: 1, 0.5, 0.33, down to about 0.17 on the
                // sixth day.
                var weight = 1.0 / (i + 1);

                for (int j = 0; j < 24; ++j)
                {
                    // Predicts hour j+1 from the base for hour j and the observed value of hour j.
                    // j stops at 22 because there is no slot 24.
                    if (j < 23)
                    {
                        rv_predicted[i, j + 1] = AnalyticsInterop.rv_predict(rv_base[j], rv_price[j]);
                    }

                    // Updates the base for hour j-1 only once hour j is known, because the update
                    // needs both neighbouring values. rv_base[j-1] was already read for the
                    // prediction at step j-1, so today's values never feed today's predictions.
                    // rv_base[23] is never updated. Example: at j=1, slot 2 is predicted from
                    // rv_base[1], then rv_base[0] is updated from rv_price[0] and rv_price[1].
                    if (j > 0)
                    {
                        rv_base[j - 1] = AnalyticsInterop.rv_update(
                            rv_base[j - 1], 
                            rv_price[j - 1], 
                            rv_price[j], 
                            weight);
                    }
                }

                {
                    // Plots observed against predicted values for the day over hours 0 to 23. The
                    // predicted trace is row i of rv_predicted, so its slot 0 shows zero.
                    var chart_list = new List<Scattergl>();

                    chart_list.Add(
                        new Scattergl()
                        {
                            x = Enumerable.Range(0, 24).ToArray(),
                            y = rv_price,
                            mode = "lines"
                        }.WithName("Quotes by trades"));

                    chart_list.Add(
                        new Scattergl()
                        {
                            x = Enumerable.Range(0, 24).ToArray(),
                            y = Enumerable.Range(0, rv_predicted.GetLength(1)).Select(x => rv_predicted[i, x]).ToArray(),
                            mode = "lines"
                        }.WithName("Predicted"));

                    var chart = Chart.Plot(chart_list);
                    // The title includes the step number and the rounded weight used for this
                    // day's update.
                    chart.WithTitle($"RV security {security_list[i]}, date {date_list[i]}, look back = {ts}. Step: {i + 1}, w = {Math.Round(weight, 2)}.");
                    chart.Show();
                }
            }
        }
    }
}
