/*
 * NUnit tests that work on best price levels taken from recorded market data files. LoadGroupBests
 * either builds a GroupBests from a stream filtered to one security or loads results stored
 * earlier. BuildBestsLevels builds the levels and checks a count that depends on the source type.
 * Analyzer runs AnalyzeBests on one recording and checks that its probability vector and each
 * transition-matrix row sum to about 1. It then averages size statistics per level type and plots
 * sizes, level lengths, and SMA and Kalman spline fits in the browser.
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
    public class BestLevelsTests
    {
        [SetUp]
        public void Setup() { }

        /// <summary>
        /// The a_type value "build_new" builds levels from the recording. Any other value, null
        /// included, takes the branch that loads files stored earlier.
        /// </summary>
        internal static GroupBests LoadGroupBests(string t_file, string smb, SourceType s_type, string a_type)
        {
            GroupBests best_levels = null;

            if (a_type == "build_new")
            {
                // The nearest security is looked up from the file itself. The stream pattern is
                // then anchored with "^" and "$", so as a regular expression it matches that whole
                // name only, not longer names that contain it.
                var security = Co2DataStream.get_nearest_security(t_file);
                var stream = new Co2DataStream(t_file, "^" + security + "$");
                var rows = stream.ToList();

                // The stream-taking constructor must be followed by build_new_files. GroupBests
                // does not build its levels on construction here.
                best_levels = new GroupBests(stream, s_type, t_file);
                best_levels.build_new_files();
            }
            else
            {
                // Without a stream, load_old_files supplies the levels instead of building them.
                best_levels = new GroupBests(s_type, t_file);
                best_levels.load_old_files();
            }

            return best_levels;
        }


        [Test]


        [Explicit("its counts (16 bid levels) hold only for the esew_fo_20201124 ES recording, which the project lacks")]
        public void BuildBestsLevels()
        {
            // Only one count is checked per source type: Mbp checks bids against 16, Mbo checks
            // asks against 17, and Trd checks trades against 8243. Any other source type asserts
            // nothing.
            void make_assertions(briribex.history.SourceType s_type, int asks_count, int bids_count, int trades_count)
            {
                switch (s_type)
                {
                    case SourceType.Mbp:
                        Assert.AreEqual(bids_count, 16);
                        break;
                    case SourceType.Mbo:
                        Assert.AreEqual(asks_count, 17);
                        break;
                    case SourceType.Trd:
                        Assert.AreEqual(trades_count, 8243);
                        break;
                }
            }

            var smb = "ES";
            var t_file = "esew_fo_20201124T200000-20201124T210000.co2.bz2";
            var bests = LoadGroupBests(t_file, smb, SourceType.Mbp, "build_new");
            var start_time = bests.start_time;
            var end_time = bests.end_time;
            // A null info collection leaves its count at 0, so a missing bid list fails the Mbp
            // check as a count mismatch rather than throwing.
            int a_c = 0, b_c = 0, t_c = 0;
            if (bests.asks_info != null) a_c = bests.asks_info.Count;
            if (bests.bids_info != null) b_c = bests.bids_info.Count;
            if (bests.trades_info != null) t_c = bests.trades_info.Count;
            make_assertions(SourceType.Mbp, a_c, b_c, t_c);
        }


        [Test]


        [Explicit("shows its charts in a browser (XPlot Show); reads the best levels of the zn_20201119 recording, which the project lacks")]
        public void Analyzer()
        {
            var security_smb = "zn_20201119T133000-20201120T131500.co2.bz2";

            // The analyzer takes the Mbp source and the recording's file name. Every later query
            // reads from this one instance.
            var analyzer1 = new AnalyzeBests(SourceType.Mbp, security_smb);
            var num_level = 4;
           
            var multi_mat = analyzer1.get_multi_transmit_matrix(QuoteSide.Ask, num_level);

            // Matrix type 1
            var ud_uu = analyzer1.find_repeated(QuoteSide.Ask, LevelType.UpUp);
            var dd_du = analyzer1.find_repeated(QuoteSide.Ask, LevelType.DownDown);

            var ud_uu_bid = analyzer1.find_repeated(QuoteSide.Bid, LevelType.UpUp);
            var dd_du_bid = analyzer1.find_repeated(QuoteSide.Bid, LevelType.DownDown);

            // The vector has four entries, in the order ud, du, uu, dd, as the assignments to pv1
            // below show. The sum is rounded to the nearest integer, so the check is loose:
            // 0.25+0.24+0.26+0.24 = 0.99 rounds to 1 and passes.
            var asks_prv = analyzer1.get_prob_vector(QuoteSide.Ask);
            var asks_prv_sum = Math.Round((asks_prv[0] + asks_prv[1] + asks_prv[2] + asks_prv[3]));

            Assert.AreEqual(asks_prv_sum, 1);

            // Copies the ask vector into a StateVector with each probability rounded to two
            // decimals.
            var pv1 = new StateVector();
            pv1.ud = Math.Round(asks_prv[0],2);
            pv1.du = Math.Round(asks_prv[1], 2);
            pv1.uu = Math.Round(asks_prv[2], 2);
            pv1.dd = Math.Round(asks_prv[3], 2);

            // Rows and columns follow the same ud, du, uu, dd order, which dict_mat relies on when
            // it maps row 0 to UpDown through row 3 to DownDown.
            var transmit_mat = analyzer1.get_transmit_matrix(QuoteSide.Ask);
            var svs = new StateVector[4];
            for (int i = 0; i < 4; i++)
            {
                svs[i] = new StateVector
                {
                    ud = Math.Round(transmit_mat[i, 0], 2),
                    du = Math.Round(transmit_mat[i, 1], 2),
                    uu = Math.Round(transmit_mat[i, 2], 2),
                    dd = Math.Round(transmit_mat[i, 3], 2)
                };
            }

            // Keys each rounded row by the level type it starts from, so the map gives the
            // next-state probabilities for each state.
            var dict_mat = new Dictionary<LevelType, StateVector>();
            dict_mat[LevelType.UpDown] = svs[0];
            dict_mat[LevelType.DownUp] = svs[1];
            dict_mat[LevelType.UpUp] = svs[2];
            dict_mat[LevelType.DownDown] = svs[3];

            var bids_prv = analyzer1.get_prob_vector(QuoteSide.Bid);
            var bid_tr_mat = analyzer1.get_transmit_matrix(QuoteSide.Bid);

            // Each row must be a probability distribution, so each row sum, rounded to an integer,
            // is expected to be 1.
            double ud_sum = Math.Round(transmit_mat[0, 0] + transmit_mat[0, 1] + transmit_mat[0, 2] + transmit_mat[0, 3]);
            double du_sum = Math.Round(transmit_mat[1, 0] + transmit_mat[1, 1] + transmit_mat[1, 2] + transmit_mat[1, 3]);
            double uu_sum = Math.Round(transmit_mat[2, 0] + transmit_mat[2, 1] + transmit_mat[2, 2] + transmit_mat[2, 3]);
            double dd_sum = Math.Round(transmit_mat[3, 0] + transmit_mat[3, 1] + transmit_mat[3, 2] + transmit_mat[3, 3]);

            Assert.AreEqual(ud_sum, 1);
            Assert.AreEqual(du_sum, 1);
            Assert.AreEqual(uu_sum, 1);
            Assert.AreEqual(dd_sum, 1);

            // Each entry carries t_span, level_type and min, max and average size. The charts and
            // the averages below all read from this list.
            var stats = analyzer1.get_levels_stat(QuoteSide.Ask);

            // length in milliseconds
            var prepared = Chart.Plot(new List<Scattergl>()
            {
                    new Scattergl()
                    {
                        x = stats.Select(v => v.t_span),
                        y = stats.Select(v => v.avg_size),
                        mode = "markers",
                    },
            });
            prepared.WithTitle("Size vs level length in milliseconds.");
            prepared.Show();

            // Fixed bins from 0 to 10,000 with width 10 give 1,000 bins. Level lengths above
            // 10,000 fall outside the plotted range.
            prepared = Chart.Plot(new List<Histogram>()
            {
                    new Histogram()
                    {
                        x = stats.Select(v => v.t_span),
                        autobinx = false,
                        xbins = new Xbins()
                        {
                            start = 0,
                            end = 10_000,
                            size = 10
                        }
                    }
            });
            prepared.WithTitle("Length of levels in milliseconds.");
            prepared.Show();

            // split by level type
            var stats_up = stats.Where(v => v.level_type == LevelType.UpDown).ToList();
            var stats_down = stats.Where(v => v.level_type == LevelType.DownUp).ToList();

            var stats_up_up = stats.Where(v => v.level_type == LevelType.UpUp).ToList();
            var stats_down_down = stats.Where(v => v.level_type == LevelType.DownDown).ToList();

            var len_spans_up = stats_up.Select(v => v.t_span).ToList();

            var count_up = stats_up.Count;
            // Sums are kept in Int64 so that many large sizes do not overflow. Division is done in
            // double, so an empty list yields NaN instead of an exception.
            Int64 max_size_up_sum = 0, min_size_up_sum = 0;
            double avg_size_up_sum = 0;
            for (int i= 0; i < count_up; i++)
            {
                max_size_up_sum += stats_up[i].max_size;
                min_size_up_sum += stats_up[i].min_size;
                avg_size_up_sum += stats_up[i].avg_size;
            }

            var avg_max_up = (double)max_size_up_sum / count_up;
            var avg_min_up = (double)min_size_up_sum / count_up;
            var avg_avg_up = avg_size_up_sum / count_up;

            var count_down = stats_down.Count;
            // The same accumulators are reused for the DownUp levels, so they must be reset here,
            // or the averages would include the UpDown totals.
            max_size_up_sum = 0; min_size_up_sum = 0;
            avg_size_up_sum = 0;
            for (int i = 0; i < count_down; i++)
            {
                max_size_up_sum += stats_down[i].max_size;
                min_size_up_sum += stats_down[i].min_size;
                avg_size_up_sum += stats_down[i].avg_size;
            }
            var avg_max_down = (double)max_size_up_sum / count_down;
            var avg_min_down = (double)min_size_up_sum / count_down;
            var avg_avg_down = avg_size_up_sum / count_down;

            // splines
            var level_points = analyzer1.get_level_points(QuoteSide.Bid, 6);
            var window = 10;
            var threshold = 5;
            var ma_points = Splines.get_sma_spline_points(level_points, window, threshold);   
            analyzer1.build_splines(QuoteSide.Ask, SplineType.Sma, threshold, window);
            analyzer1.build_splines(QuoteSide.Bid, SplineType.Sma, threshold, window);

            prepared = Chart.Plot(new List<Scattergl>()
            {
                    new Scattergl()
                    {
                        x = level_points.Select(v => v.r_time),
                        y = level_points.Select(v => v.size),
                        mode = "markers",
                        name = "Level points"
                    },
                    new Scattergl()
                    {
                        x = ma_points.Select(v => v.time),
                        y = ma_points.Select(v => v.size),
                        mode = "lines",
                        name = "Spline points"
                    },
                   
            });
            prepared.WithTitle(string.Format("Level = {0}. SMA window = {1}.", 6, window));
            prepared.Show();

            // kalman
            var Q = 0.1;
            // The Kalman fit uses the same level points and threshold with Q = 0.1. The window
            // argument passed to build_splines is 0 for this spline type.
            var kalman_points = Splines.get_kalman_spline_points(level_points, threshold, Q);
            analyzer1.build_splines(QuoteSide.Ask, SplineType.Klm, threshold, 0, Q);
            analyzer1.build_splines(QuoteSide.Bid, SplineType.Klm, threshold, 0, Q);

            prepared = Chart.Plot(new List<Scattergl>()
            {
                    new Scattergl()
                    {
                        x = level_points.Select(v => v.r_time),
                        y = level_points.Select(v => v.size),
                        mode = "markers",
                        name = "Level points"
                    },
                    new Scattergl()
                    {
                        x = kalman_points.Select(v => v.time),
                        y = kalman_points.Select(v => v.size),
                        mode = "lines",
                        name = "Spline points"
                    },

            });
            prepared.WithTitle(string.Format("Level = {0}. Kalman Q/R = {1}.", 6, Q));
            prepared.Show();
        }
    }
}
