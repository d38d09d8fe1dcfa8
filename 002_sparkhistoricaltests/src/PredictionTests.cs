/*
 * Runs the Prediction and LogisticRegression models over recorded market data and shows the
 * outcomes as Plotly charts. Predictions builds a Co2DataStream for ZNZ0 and runs three Prediction
 * passes over it. PayupPrediction joins hourly ESZ0 recordings into one day and scores buy and
 * sell predictions. LogisticRegressionTest fits one model per side and plots the data, the fitted
 * curves and the frame counts. Apart from null checks in Predictions, the outcome is judged from
 * the charts that Show opens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using briribex.api;
using briribex.history;
using NUnit.Framework;
using XPlot.Plotly;

namespace spark_historical_tests
{
    public class PredictionTests
    {
        [SetUp]
        public void Setup()
        {
        }

        [Test]

        [Explicit("shows its charts in a browser (XPlot Show); reads the zn_20201119 recording, which the project lacks")]
        public void Predictions()
        {
            var inst = "ZNZ0";
            // The instrument is passed wrapped in ^ and $, and the same stream object and file
            // name are reused by all three Prediction instances below.
            var co2 = new Co2DataStream("zn_20201119T133000-20201120T131500.co2", "^" + inst + "$");

            // The MBO pass and the MBP probability pass are only checked for a non-null result.
            // Both use 0.6 and 300 as their last two arguments, as the timing pass does.
            Assert.IsNotNull(new Prediction(co2, SourceType.Mbo,
                "zn_20201119T133000-20201120T131500.co2", 0.6, 300).run_over_mbo());

            Assert.IsNotNull(new Prediction(co2, SourceType.Mbp,
                "zn_20201119T133000-20201120T131500.co2", 0.6, 300).run_over_mbp_prob());

            var results_list = new Prediction(co2, SourceType.Mbp,
                "zn_20201119T133000-20201120T131500.co2", 0.6, 300).run_over_mbp_time();

            var counts = results_list.Count;
            // These count all ask results and all bid results, whether correct or not, and the
            // correct counts are taken separately.
            var countAskCorrect = results_list.Where(x => x.side == QuoteSide.Ask).ToList().Count;
            var countBidCorrect = results_list.Where(x => x.side == QuoteSide.Bid).ToList().Count;

            var correct_results = results_list.Where(v => v.correct).Where(x => x.side == QuoteSide.Ask).ToList().Count;
            var correct_results_bid = results_list.Where(v => v.correct).Where(x => x.side == QuoteSide.Bid).ToList()
                .Count;


            // These deferred LINQ queries keep only correct results per side and are not evaluated
            // until the histogram x values are read.
            var askstr =
                results_list.Where(v => v.correct).Where(x => x.side == QuoteSide.Ask);
            var bidstr =
                results_list.Where(v => v.correct).Where(x => x.side == QuoteSide.Bid);

            Assert.IsNotNull(results_list);
            var histData = new List<Histogram>();
            // Each histogram bins time_to_end_mls of the correct predictions on one side, in
            // milliseconds as the chart title states.
            histData.Add(new Histogram {x = askstr.Select(v => v.time_to_end_mls), name = "Asks time accuracy"});
            histData.Add(new Histogram {x = bidstr.Select(v => v.time_to_end_mls), name = "Bids time accuracy"});
            var chart = Chart.Plot(histData);
            chart.WithTitle("Times in ms to end of level.");

            chart.Show();
        }

        [Test]

        [Explicit("shows its charts in a browser (XPlot Show); reads the hourly es_20201117 recordings, which the project lacks")]
        public void PayupPrediction()
        {
            var inst = "ESZ0";
            // hours_to_day takes the anchored instrument pattern and the es_20201117-20201118
            // prefix, and its result replaces a single stream as the data source.
            var data = FileUtils.hours_to_day("^" + inst + "$", "es_20201117-20201118");
            double threshold = 50;
            // The file name is empty here, and threshold is passed as lost_ticks_percent beside
            // drop_threshold 0.6, so the title below reports the value actually used.
            var results_list = new Prediction(data, SourceType.Mbp, "", drop_threshold: 0.6, lost_ticks_percent: threshold)
                .run_over_mbp_payup();

            var counts = results_list.Count;
            var buys_count = results_list.Where(x => x.side == Side.Buy).ToList().Count;
            var sells_count = results_list.Where(x => x.side == Side.Sell).ToList().Count;

            var buy_correct = results_list.Where(v => v.correct).Where(x => x.side == Side.Buy).ToList();
            var sell_correct = results_list.Where(v => v.correct).Where(x => x.side == Side.Sell).ToList();

            var c_b = buy_correct.Count;
            var c_s = sell_correct.Count;

            // Accuracy is correct over total per side as a percentage: 30 correct of 40 buys gives
            // 75. The double casts prevent integer division. A side with no results gives 0/0,
            // which shows as NaN in the title and does not throw.
            var acc_buys = (double) c_b / (double) buys_count * 100;
            var acc_sells = (double) c_s / (double) sells_count * 100;

            var histData = new List<Histogram>();
            histData.Add(new Histogram {x = buy_correct.Select(v => v.time_to_end_mls), name = "Buys time accuracy"});
            histData.Add(new Histogram
            {
                x = sell_correct.Select(v => v.time_to_end_mls),
                name = "Sells time accuracy"
            });
            var chart = Chart.Plot(histData);
            // The title carries the lost percentage and [total, correct, accuracy] for each side,
            // so these numbers stay visible beside the histograms.
            chart.WithTitle($"Times in ms to end of level. Lost%: {threshold}. " +
                            $"[Total,correct,%] for buys: [{buys_count},{c_b},{acc_buys}, " +
                            $"for sells: [{sells_count},{c_s},{acc_sells}].");

            chart.Show();
        }

        [Test]

        [Explicit("shows its charts in a browser (XPlot Show); reads the hourly es_20201118 recordings, which the project lacks")]
        public void LogisticRegressionTest()
        {
            var inst = "ESZ0";
            var data = FileUtils.hours_to_day("^" + inst + "$", "es_20201118-20201119");
            var src = SourceType.Mbp;
            // build_data_set yields the records that are split by side below. couple_levels_frames
            // yields the values plotted in the coupled-frames histogram.
            var logistic = new LogisticRegression(data, src, "");
            var results = logistic.build_data_set();
            var frames = logistic.couple_levels_frames();
            var ask_part = results.Where(x => x.side == QuoteSide.Ask).ToList();
            var bid_part = results.Where(x => x.side == QuoteSide.Bid).ToList();

            //PLOT INIT DATA

            (var ask_x_init, var ask_y_init) = LogisticRegression.preprocess_data_set(ask_part);
            (var bid_x_init, var bid_y_init) = LogisticRegression.preprocess_data_set(bid_part);


            //PLOT FUNCTIONS
            var range = Enumerable.Range(0, 201).ToArray();
            var x_axis_range = new List<double>();
            // Builds 201 evenly spaced points from -1.0 to 1.0 in steps of 0.01: index 0 maps to
            // -1.0, index 100 to 0.0 and index 200 to 1.0.
            for (var i = 0; i < 201; i++) x_axis_range.Add((range[i] - 100) / 100.0);

            (var ask_weights, var ask_acc, var ask_err) = LogisticRegression.logistic_regression(ask_part);
            (var bid_weights, var bid_acc, var bid_err) = LogisticRegression.logistic_regression(bid_part);

            var ask_y = new List<double>();
            var bid_y = new List<double>();
            // compute_output evaluates each side's fitted weights at every grid point, so each
            // curve has 201 values, like the grid.
            foreach (var d in x_axis_range)
            {
                ask_y.Add(LogisticRegression.compute_output(d, ask_weights));
                bid_y.Add(LogisticRegression.compute_output(d, bid_weights));
            }

            var linesList = new List<Scattergl>();
            // The preprocessed x values are drawn as y against the same grid, so each point is
            // placed by its index and not by its own x.
            linesList.Add(new Scattergl {x = x_axis_range, y = ask_x_init, mode = "markers", name = "Asks - direct"});
            linesList.Add(new Scattergl {x = x_axis_range, y = bid_x_init, mode = "markers", name = "Bids - direct"});
            linesList.Add(new Scattergl {x = x_axis_range, y = ask_y, mode = "lines", name = "Asks - regression"});
            linesList.Add(new Scattergl {x = x_axis_range, y = bid_y, mode = "lines", name = "Bids - regression"});

            var chart = Chart.Plot(linesList);
            // weights[1] is listed first under the x0 label and weights[0] second under x1. All
            // four numbers for each side are rounded to two decimals.
            chart.WithTitle($"Sigmoid functions. [x0,x1,acc,err] " +
                            $"ask: [{Math.Round(ask_weights[1], 2)},{Math.Round(ask_weights[0], 2)}," +
                            $"{Math.Round(ask_acc, 2)},{Math.Round(ask_err, 2)}], " +
                            $"bid: [{Math.Round(bid_weights[1], 2)},{Math.Round(bid_weights[0], 2)}," +
                            $"{Math.Round(bid_acc, 2)},{Math.Round(bid_err, 2)}].");
            chart.Show();

            //PLOT FRAMES
            var histData = new List<Histogram>();
            histData.Add(new Histogram {x = ask_part.Select(v => v.frames_number), name = "Asks frames number"});
            histData.Add(new Histogram {x = bid_part.Select(v => v.frames_number), name = "Bids frames number"});
            var chartFrames = Chart.Plot(histData);
            chartFrames.WithTitle($"Frames number per level distribution. Total asks: {ask_part.Count}, " +
                                  $"bids: {bid_part.Count}.");
            chartFrames.Show();

            //PLOT COUPLED FRAMES
            var histCoupledFrames = new List<Histogram>();
            histCoupledFrames.Add(new Histogram {x = frames, name = "Coupled frames number"});
            var chartCoupledFrames = Chart.Plot(histCoupledFrames);
            chartCoupledFrames.WithTitle($"Frames number for 2 adjacent " +
                                         $"level distribution. Total: {frames.Count}.");
            chartCoupledFrames.Show();

            //PLOT OUTLIERS
            var linesList_outliers = new List<Scattergl>();
            // Plots each side's preprocessed y values against the grid by index, as the direct
            // plot above does with the x values.
            linesList_outliers.Add(new Scattergl {x = x_axis_range, y = ask_y_init, mode = "markers", name = "Asks"});
            linesList_outliers.Add(new Scattergl {x = x_axis_range, y = bid_y_init, mode = "markers", name = "Bids"});
            var chart_outliers = Chart.Plot(linesList_outliers);
            chart_outliers.WithTitle("Imbalance to level average time length in milliseconds");
            chart_outliers.Show();
        }
    }
}
