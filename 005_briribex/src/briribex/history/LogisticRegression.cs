/*
 * Turns a stream of history rows into one sample per finished price level and fits a one-variable
 * logistic model that predicts the direction of that level's move. The constructor hands the
 * stream to GroupBests and keeps its ask and bid level lists and best-quote rows. build_data_set
 * replays the stream through GroupBests.run_mbp_row and records a bid/ask size imbalance point for
 * each book row. For each finished level it emits an ImbalanceResult holding the level's duration
 * and its time-weighted average imbalance. preprocess_data_set bins those results by imbalance,
 * and logistic_regression trains on them with stochastic gradient descent and then scores accuracy
 * and squared error on the same data. couple_levels_frames reads the list that build_data_set
 * fills, so it gives an empty list until build_data_set has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace briribex.history
{
    public class LogisticRegression
    {
        readonly IEnumerable<HistoryRow> _data_stream;
        readonly List<LevelInfo> _asks_info;
        readonly List<LevelInfo> _bids_info;
        readonly List<BestsRowMbp> _bests_mbp;
        readonly GroupBests _group_bests;
        /// <summary>
        /// Output of build_data_set and input of couple_levels_frames; it is never cleared, so
        /// calling build_data_set again appends a second copy of the results.
        /// </summary>
        readonly List<ImbalanceResult> _test_data_set;

        public LogisticRegression(IEnumerable<HistoryRow> data_stream, SourceType source_type,string file_name="")
        {
            _group_bests = new GroupBests(data_stream, source_type,file_name);
            _data_stream = _group_bests.data_stream;
            _asks_info = _group_bests.asks_info;
            _bids_info = _group_bests.bids_info;
            _bests_mbp = _group_bests.bests_mbp;

            _test_data_set = new List<ImbalanceResult>();
        }

        /// <summary>
        /// Time-weighted mean of the ratios: each point's ratio is weighted by the time since the
        /// previous point, and the sum is divided by the last point's time. Example: points (0 ms,
        /// 0.5), (10 ms, -0.2) and (30 ms, 0.4) give (0 - 2 + 8) / 30 = 0.2.
        /// </summary>
        static double time_average(IReadOnlyList<ImbalancePoint> imbalance_points)
        {
            // NaN marks a level with no usable average; build_data_set drops any result whose
            // average is NaN.
            if (imbalance_points.Count == 0)
            {
                return double.NaN;
            }
            double avg = 0;
            ImbalancePoint prev_point = null;
            foreach (var imbalance_point in imbalance_points)
            {
                // The first point is weighted by its own time, which build_data_set sets to 0, so
                // the ratio of the level's opening row adds nothing.
                var time_diff = prev_point != null ? imbalance_point.time - prev_point.time : imbalance_point.time;
                avg += imbalance_point.imbalance_ratio * time_diff;
                prev_point = imbalance_point;
            }
            // A level whose only point is at time 0 gives 0 / 0 = NaN here. NaN fails both
            // comparisons below, so it is returned and not thrown.
            avg /= imbalance_points[imbalance_points.Count - 1].time;
            if (avg > 1 || avg < -1)
            {
                throw new Exception("Averaged time is out of limits.");
            }
            return avg;
        }

        public List<ImbalanceResult> build_data_set()
        {
            // These locals are passed by ref to run_mbp_row, which updates them for each row.
            // ask_index and bid_index count rows since the current level's first row in
            // _bests_mbp. ask_level and bid_level hold the tracked level number, which is -1 until
            // the first level is seen.
            var prev_ask_info = new LevelInfo();
            var ask_index = 0;
            var prev_bid_info = new LevelInfo();
            var bid_index = 0;
            var prev_bid_s_size = 0;
            var prev_ask_s_size = 0;
            int cur_row = 0;
            var asks_price = 0;
            var bids_price = 0;
            var bid_level = -1;
            var ask_level = -1;
            foreach (var history_row in _data_stream)
            {
                _group_bests.run_mbp_row(history_row, ref cur_row, ref prev_ask_info, ref prev_bid_info, ref prev_bid_s_size, ref prev_ask_s_size, ref asks_price, ref bids_price);

                // Rows with no MBP book still pass through run_mbp_row above, but they add no
                // points and trigger no level change.
                if (history_row.Book == null)
                {
                    continue;
                }

                if (_asks_info.Count != 0)
                {
                    // The same level as before means one more row into it, so the offset into
                    // _bests_mbp advances.
                    if (prev_ask_info.level_num == ask_level)
                    {
                        ask_index++;
                    }
                    else
                    {
                        // A new level number closes the tracked one; with ask_level still -1 there
                        // is nothing to close yet.
                        if (ask_level >= 0)
                        {
                            var asks_info_elem = _group_bests.asks_info[ask_level];
                            var cur_time = (asks_info_elem.e_time - asks_info_elem.s_time).TotalMilliseconds;
                            
                            if (cur_time < 0)
                            {
                                throw new Exception("Ask level time is negative.");
                            }
                            // move_direction is 1 when the level's price is below next_best and 0
                            // otherwise; for example, price 100 with next_best 101 gives 1.
                            var ir = new ImbalanceResult
                            {
                                side = QuoteSide.Ask,
                                level_time = cur_time,
                                frames_number = asks_info_elem.imbalance_points.Count,
                                avg_imbalance_ratio = time_average(asks_info_elem.imbalance_points),
                                move_direction = asks_info_elem.price < asks_info_elem.next_best ? 1 : 0
                            };
                            // Levels with an empty point list, a single zero-time point or a NaN
                            // point average to NaN and are left out.
                            if (!double.IsNaN(ir.avg_imbalance_ratio))
                            {
                                _test_data_set.Add(ir);
                            }
                        }
                        // Starts tracking the new level: the offset resets to 0, so s_time comes
                        // from the bests row at the level's own row_num, and the fresh point list
                        // receives this row's point below.
                        ask_index = 0;
                        ask_level = prev_ask_info.level_num;
                        prev_ask_info.imbalance_points = new List<ImbalancePoint>();
                        prev_ask_info.s_time = _bests_mbp[prev_ask_info.row_num + ask_index].packet_time;
                    }
                }

                // Mirrors the ask block using bid fields and QuoteSide.Bid.
                if (_bids_info.Count != 0)
                {
                    if (prev_bid_info.level_num == bid_level)
                    {
                        bid_index++;
                    }
                    else
                    {
                        if (bid_level >= 0)
                        {
                            var bids_info_elem = _group_bests.bids_info[bid_level];
                            var cur_time = (bids_info_elem.e_time - bids_info_elem.s_time).TotalMilliseconds;
                            if (cur_time < 0)
                            {
                                throw new Exception("Bid level time is negative.");
                            }
                            var ir = new ImbalanceResult
                            {
                                side = QuoteSide.Bid,
                                level_time = cur_time,
                                frames_number = bids_info_elem.imbalance_points.Count,
                                avg_imbalance_ratio = time_average(bids_info_elem.imbalance_points),
                                move_direction = bids_info_elem.price < bids_info_elem.next_best ? 1 : 0
                            };
                            if (!double.IsNaN(ir.avg_imbalance_ratio))
                            {
                                _test_data_set.Add(ir);
                            }
                        }
                        bid_index = 0;
                        bid_level = prev_bid_info.level_num;
                        prev_bid_info.imbalance_points = new List<ImbalancePoint>();
                        prev_bid_info.s_time = _bests_mbp[prev_bid_info.row_num + bid_index].packet_time;
                    }
                }

                // Points are recorded only once both sides have levels. Both sides get the same
                // ratio, built from the bid size and the ask size at each side's current row
                // offset.
                if (_asks_info.Count != 0 && _bids_info.Count != 0)
                {
                    var cur_bid_s = _bests_mbp[prev_bid_info.row_num + bid_index].bid_size;
                    var cur_ask_s = _bests_mbp[prev_ask_info.row_num + ask_index].ask_size;
                    // The 1.0 factor makes the division floating point. Example: bid 30 and ask 10
                    // give 20 / 40 = 0.5. When both sizes are 0 the result is NaN, which then
                    // turns the whole level's average into NaN.
                    var imbalance_ratio = 1.0 * (cur_bid_s - cur_ask_s) / (cur_bid_s + cur_ask_s);
                    // On a continuing level the point's time is measured in milliseconds from the
                    // level's s_time, and e_time moves to this row so that the level's duration
                    // grows.
                    if (prev_bid_info.level_num == bid_level)
                    {
                        var packet_time = _bests_mbp[prev_bid_info.row_num + bid_index].packet_time;
                        var time = (packet_time - prev_bid_info.s_time).TotalMilliseconds;
                        if (time < 0)
                        {
                            throw new Exception("Bid point time is negative.");
                        }
                        var imbalance_point = new ImbalancePoint
                        {
                            time = time,
                            bid_size = cur_bid_s,
                            ask_size = cur_ask_s,
                            imbalance_ratio = imbalance_ratio
                        };
                        prev_bid_info.e_time = packet_time;
                        prev_bid_info.imbalance_points.Add(imbalance_point);
                    }
                    else
                    {
                        // On a level's first row the point gets time 0 and e_time is left as it
                        // is.
                        var imbalance_point = new ImbalancePoint
                        {
                            time = 0,
                            bid_size = cur_bid_s,
                            ask_size = cur_ask_s,
                            imbalance_ratio = imbalance_ratio
                        };
                        prev_bid_info.imbalance_points.Add(imbalance_point);
                    }

                    // Same point logic for the ask side, timed against the ask level's own start.
                    if (prev_ask_info.level_num == ask_level)
                    {
                        var packet_time = _bests_mbp[prev_ask_info.row_num + ask_index].packet_time;
                        var time = (packet_time - prev_ask_info.s_time).TotalMilliseconds;
                        if (time < 0)
                        {
                            throw new Exception("Ask point time is negative.");
                        }
                        var imbalance_point = new ImbalancePoint
                        {
                            time = time,
                            bid_size = cur_bid_s,
                            ask_size = cur_ask_s,
                            imbalance_ratio = imbalance_ratio
                        };
                        prev_ask_info.e_time = packet_time;
                        prev_ask_info.imbalance_points.Add(imbalance_point);
                    }
                    else
                    {
                        var imbalance_point = new ImbalancePoint
                        {
                            time = 0,
                            bid_size = cur_bid_s,
                            ask_size = cur_ask_s,
                            imbalance_ratio = imbalance_ratio
                        };
                        prev_ask_info.imbalance_points.Add(imbalance_point);
                    }
                }
            }
            // The field itself is returned. A level still open when the stream ends never sees a
            // transition, so it produces no result.
            return _test_data_set;
        }

        /// <summary>
        /// Sorts results into 201 bins, one for each hundredth of average imbalance from -1 to 1.
        /// For each bin it returns the share of up moves and the mean level_time.
        /// </summary>
        public static (double[], double[]) preprocess_data_set(IEnumerable<ImbalanceResult> one_side_data_set)
        {
            double[] time_stat = new double[1 + 20 * 10];
            int[] amount_stat = new int[1 + 20 * 10];
            int[] up_count = new int[1 + 20 * 10];
            int[] down_count = new int[1 + 20 * 10];
            double[] up_percent = new double[1 + 20 * 10];

            foreach (var ir in one_side_data_set)
            {
                if (!double.IsNaN(ir.avg_imbalance_ratio))
                {
                    // Example: an average of -0.237 rounds to -24, which gives bin 76. An average
                    // outside [-1, 1] would fall outside the arrays, but time_average throws
                    // before producing one.
                    int ir_index = (int) (Math.Round(ir.avg_imbalance_ratio*100,0) + 100);
                    // A move_direction other than 0 or 1 adds to a bin's time and count but not to
                    // its up or down tallies.
                    switch (ir.move_direction)
                    {
                        case 0:
                            down_count[ir_index]++;
                            break;
                        case 1:
                            up_count[ir_index]++;
                            break;
                    }

                    time_stat[ir_index] += ir.level_time;
                    amount_stat[ir_index]++;
                }
            }

            // A bin with no samples computes 0 / 0 and holds NaN in both returned arrays.
            for (int i = 0; i < 201; i++)
            {
                up_percent[i] = 1.0*up_count[i] / (up_count[i] + down_count[i]);
                time_stat[i] /= amount_stat[i];
            }
            return (up_percent,time_stat);
        }

        /// <summary>
        /// Pairs each result with the one before it in _test_data_set, where asks and bids are
        /// interleaved in the order they were added. Example: frame counts 3, 5, 2 give 3, 8, 7.
        /// </summary>
        public List<double> couple_levels_frames()
        {
            List<double> frames = new List<double>();
            ImbalanceResult prev = null;
            foreach (var data in _test_data_set)
            {
                if (prev != null)
                {
                    frames.Add(data.frames_number + prev.frames_number);
                }
                else
                {
                    frames.Add(data.frames_number);
                }
                prev = data;
            }
            return frames;
        }

        /// <summary>
        /// Fits avg_imbalance_ratio against move_direction. weights[0] is the slope and weights[1]
        /// is the intercept.
        /// </summary>
        public static (double[] weights, double accuracy, double error) logistic_regression(List<ImbalanceResult> one_side_data_set)
        {
            var x_data_set = one_side_data_set.Select(o => o.avg_imbalance_ratio).ToList();
            var y_data_set = one_side_data_set.Select(o => o.move_direction).ToList();

            // The learning rate is 0.01 and training runs for 100 epochs; the default seed 0 gives
            // the same weights on each run for the same input.
            double[] weights = train(x_data_set, y_data_set, 0.01, 100);
            double acc = accuracy(x_data_set, y_data_set, weights);
            // Accuracy and error are measured on the training data itself, not on a held-out set.
            double e = error(x_data_set, y_data_set, weights);
            return (weights, acc, e);
        }

        static void shuffle(int[] vec, Random rnd)
        {
            // Knuth-Fisher-Yates
            int n = vec.Length;
            // Next(first, n) excludes n, so each slot swaps with itself or with a later slot.
            for (int first = 0; first < n; first++)
            {
                int second = rnd.Next(first, n);
                int temp = vec[second];
                vec[second] = vec[first];
                vec[first] = temp;
            }
        }

        static double sigmoid(double x)
        {
            // Inputs above 20 return exactly 1.0; otherwise the logistic formula applies, for
            // example sigmoid(0) = 0.5.
            if (x > 20) return 1.0;
            return 1.0 / (1.0 + Math.Exp(-x));
        }

        /// <summary>
        /// Example: weights [2, -0.5] and x = 0.25 give z = 0 and an output of 0.5. The intercept
        /// is read from the last slot, which with two weights is wts[1].
        /// </summary>
        public static double compute_output(double x, double[] wts)
        {
            // determines y for certain x and weights
            double z = 0.0;
            z += x * wts[0];
            z += wts[wts.Length - 1]; // bias / intercept
            return sigmoid(z);
        }

        /// <summary>
        /// Outputs at or below 0.5 predict 0 and outputs above 0.5 predict 1. A label outside 0 and
        /// 1 always counts as a miss, and empty input gives NaN.
        /// </summary>
        static double accuracy(IReadOnlyList<double> data_x, IReadOnlyList<int> data_y, double[] wts)
        {
            int num = 0;
            int den = 0;
            int n = data_x.Count;

            for (int i = 0; i < n; i++)
            {
                var x = data_x[i];
                var y = data_y[i];
                double output = compute_output(x, wts);

                switch (y)
                {
                    case 0 when output <= 0.5:
                    case 1 when output > 0.5:
                        ++num;
                        break;
                    default:
                        ++den;
                        break;
                }
            }
            return (1.0 * num) / (num + den);
        }

        /// <summary>
        /// Mean squared difference between output and label; with no samples this is 0 / 0 = NaN.
        /// </summary>
        static double error(IReadOnlyList<double> data_x, IReadOnlyList<int> data_y, double[] wts)
        {
            double squared_error = 0.0;
            int n = data_x.Count;
            for (int i = 0; i < n; i++)
            {
                var x = data_x[i];
                var y = data_y[i];
                double output = compute_output(x, wts);
                squared_error += (output - y) * (output - y);
            }
            return squared_error / n;
        }

        /// <summary>
        /// Plain stochastic gradient descent with one weight per sample visit, run for max_epoch
        /// passes.
        /// </summary>
        static double[] train(IReadOnlyList<double> train_x, IReadOnlyList<int> train_y, double lr, int max_epoch, int seed = 0)
        {
            // SGD for logistic regression

            int n = train_x.Count; // 1 predictor variable
            double[] wts = new double[2]; // 1 factors plus bias

            int[] seq = new int[n];
            Random rnd = new Random(seed);

            double lo = -0.01;
            double hi = 0.01;
            for (int i = 0; i < wts.Length; ++i)
                wts[i] = (hi - lo) * rnd.NextDouble() + lo; // small random weights

            for (int i = 0; i < n; ++i) 
                seq[i] = i;

            for (int epoch = 0; epoch < max_epoch; ++epoch)
            {
                // The order is reshuffled every epoch using the same Random, so the visiting order
                // changes between epochs but repeats for a given seed.
                shuffle(seq, rnd);
                foreach (var i in seq)
                {
                    var x = train_x[i];
                    var y = train_y[i];

                    double output = compute_output(x, wts);
                    // The step is the error (y - output) times the sigmoid slope output * (1 -
                    // output), which is the gradient of half the squared error. Example: x = 0.5,
                    // y = 1 and output 0.5 add 0.000625 to wts[0] and 0.00125 to the bias.
                    wts[0] += lr * x * (y - output) * output * (1 - output);
                    wts[1] += lr * (y - output) * output * (1 - output); // update bias/intercept at end
                }
            }
            return wts;
        }
    }
}
