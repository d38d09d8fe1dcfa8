/*
 * Reads the per-level price history for one feed and one side of the book, and derives statistics
 * from it. The constructor loads data through a GroupBests instance and keeps its ask and bid
 * level lists. Every public method first picks the list for the requested side, then reads it:
 * looking up one level, getting its points, fitting splines and saving them to CSV, building
 * probability vectors and transition matrices from level types, producing per-level stats, and
 * finding run lengths. build_splines is the only method that changes the loaded data: it writes
 * s_points on each LevelInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using pelvario.config;

namespace briribex.history
{
    public class AnalyzeBests
    {
        private readonly List<LevelInfo> _asks_info;

        private readonly List<LevelInfo> _bids_info;

        private readonly GroupBests _group_bests;

        private readonly SourceType _source_type;
        private readonly string _file_name;

        public AnalyzeBests(SourceType source_type, string file_name = "")
        {
            // load_old_files is called before asks_info and bids_info are read, so the fields
            // below get the lists as they stand after loading.
            _group_bests = new GroupBests(source_type, file_name);
            _group_bests.load_old_files();

            _asks_info = _group_bests.asks_info;
            _bids_info = _group_bests.bids_info;

            _source_type = source_type;
            _file_name = file_name;
        }

        /// <summary>
        /// Returns the level at index level_num on the given side, or null when the list is null or
        /// level_num is not below its count. A negative level_num is not caught and makes the List
        /// indexer throw.
        /// </summary>
        [CanBeNull]
        public LevelInfo get_level_info(QuoteSide side, int level_num)
        {
            List<LevelInfo> curr_list;
            LevelInfo curr_info = null;
            int curr_count;

            switch (side)
            {
                case QuoteSide.Ask:
                    curr_list = _asks_info;
                    curr_count = _group_bests.asks_info.Count;
                    break;
                case QuoteSide.Bid:
                    curr_list = _bids_info;
                    curr_count = _group_bests.bids_info.Count;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(side), side, null);
            }


            if (curr_list != null && level_num < curr_count)
            {
                curr_info = curr_list[level_num];
            }

            return curr_info;
        }

        /// <summary>
        /// Chooses the point builder by feed type, not by side. For Trd the empty list made on the
        /// next line is returned unchanged.
        /// </summary>
        [NotNull]
        public List<LevelPoint> get_level_points(QuoteSide side, int level_num)
        {
            List<LevelPoint> points = new List<LevelPoint>();

            switch (_source_type)
            {
                case SourceType.Mbo:
                    points = _group_bests.get_level_points_mbo(side, level_num);
                    break;
                case SourceType.Mbp:
                    points = _group_bests.get_level_points_mbp(side, level_num);
                    break;
                case SourceType.Trd:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return points;
        }

        /// <summary>
        /// Fits one spline per level on the given side, stores it in that level's s_points, then
        /// saves the whole side to CSV. Only the Sma spline uses sma_window, and only the Klm
        /// spline uses q_val and r_val. For example, file_name "x" with Ask, Cub and Mbo gives
        /// data_path + "//x.mbo.asks_info.Cub.csv".
        /// </summary>
        public void build_splines(QuoteSide side, SplineType s_type, int extra_steps = 0, int sma_window = 0,
            double q_val = 1,
            double r_val = 1)
        {
            List<LevelInfo> curr_info_list = null;

            string curr_path = Configuration.@get<briribex.config.System>().data_path;

            string curr_info_ext = "";
            string curr_file_name = "";

            string curr_spline_name = s_type.ToString();

            switch (side)
            {
                case QuoteSide.Ask:
                    curr_info_list = _asks_info;
                    curr_info_ext = ".asks_info";
                    break;
                case QuoteSide.Bid:
                    curr_info_list = _bids_info;
                    curr_info_ext = ".bids_info";
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(side), side, null);
            }


            if (curr_info_list == null)
            {
                return;
            }

            foreach (LevelInfo info in curr_info_list)
            {
                // Points are fetched by the level's own level_num, not by its position in the
                // list, so the two must agree for the spline to match this level.
                List<LevelPoint> points = get_level_points(side, info.level_num);

                switch (s_type)
                {
                    case SplineType.Cub:
                        info.s_points = Splines.get_cubic_spline_points(points, extra_steps);
                        break;
                    case SplineType.Sma:
                        info.s_points = Splines.get_sma_spline_points(points, sma_window, extra_steps);
                        break;
                    case SplineType.Klm:
                        info.s_points = Splines.get_kalman_spline_points(points, extra_steps, q_val, r_val);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(s_type), s_type, null);
                }
            }

            switch (_source_type)
            {
                case SourceType.Mbo:
                    curr_file_name = curr_path + "//" + _file_name + ".mbo" + curr_info_ext + "." + curr_spline_name +
                                     ".csv";
                    break;
                case SourceType.Mbp:
                    curr_file_name = curr_path + "//" + _file_name + ".mbp" + curr_info_ext + "." + curr_spline_name +
                                     ".csv";
                    break;
                case SourceType.Trd:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            FileUtils.save_splines(curr_info_list, curr_file_name);
        }

        /// <summary>
        /// Returns four entries, one for each LevelType other than None, each counted over the
        /// whole list for this side. Entries stay 0 when the list is null.
        /// </summary>
        public double[] get_prob_vector(QuoteSide side)
        {
            List<LevelInfo> curr_info_list;

            switch (side)
            {
                case QuoteSide.Ask:
                    curr_info_list = _asks_info;
                    break;
                case QuoteSide.Bid:
                    curr_info_list = _bids_info;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(side), side, null);
            }

            // The array has four slots and pos - 1 is used as the index, so the four non-None
            // values must be the integers 1 to 4.
            Log.assert(Enum.GetValues(typeof(LevelType)).Length == 5);

            double[] prob_vector = new double[4];

            // 0 is for none, skip it
            foreach (LevelType level in Enum.GetValues(typeof(LevelType)))
            {
                int pos = (int)level;

                if (level == LevelType.None)
                {
                    continue;
                }

                if (curr_info_list != null)
                {
                    prob_vector[pos - 1] = Probability.count_prob(curr_info_list, 0, curr_info_list.Count, level);
                }
            }

            return prob_vector;
        }

        /// <summary>
        /// Row pos_prev - 1 and column pos_curr - 1 hold the conditional probability that type curr
        /// follows type prev, taken over the whole side list. None is left out on both axes, which
        /// gives a 4x4 matrix that stays all zero when the list is null.
        /// </summary>
        public double[,] get_transmit_matrix(QuoteSide side)
        {
            List<LevelInfo> curr_info_list;

            switch (side)
            {
                case QuoteSide.Ask:
                    curr_info_list = _asks_info;
                    break;
                case QuoteSide.Bid:
                    curr_info_list = _bids_info;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(side), side, null);
            }

            // NOTE! without none
            double[,] trans_m = new double[4, 4];

            Log.assert(Enum.GetValues(typeof(LevelType)).Length == 5);

            foreach (LevelType prev in Enum.GetValues(typeof(LevelType)))
            {
                if (prev == LevelType.None)
                {
                    continue;
                }

                int pos_prev = (int)prev;

                foreach (LevelType curr in Enum.GetValues(typeof(LevelType)))
                {
                    if (curr == LevelType.None)
                    {
                        continue;
                    }

                    int pos_curr = (int)curr;

                    if (curr_info_list != null)
                    {
                        trans_m[pos_prev - 1, pos_curr - 1] =
                            Probability.count_cond_prob(curr_info_list, 0, curr_info_list.Count, prev, curr);
                    }
                }
            }

            return trans_m;
        }

        /// <summary>
        /// Classifies a level by where its price sits between the previous and next best prices.
        /// With prev 101, price 100, next 99 the result is DownDown, and with next 100 it is
        /// DownUp. Equal prices fall to the Up branches, so prev 100 with price 100 counts as Up. A
        /// NaN prev_best gives None.
        /// </summary>
        [Pure]
        public static LevelType get_lev_type([NotNull] LevelInfo line)
        {
            LevelType l_type = LevelType.None;

            if (Double.IsNaN(line.prev_best))
            {
                return l_type;
            }

            if (line.prev_best > line.price)
            {
                l_type = line.price > line.next_best ? LevelType.DownDown : LevelType.DownUp;
            }
            else
            {
                l_type = line.price < line.next_best ? LevelType.UpUp : LevelType.UpDown;
            }

            return l_type;
        }

        /// <summary>
        /// Builds the transition table for chains of chain_length levels. Each key is a pattern
        /// name from get_levels_names(chain_length - 1), and each value maps every next pattern to
        /// its conditional probability, rounded to 2 decimals. For example, chain_length 3 gives a
        /// 4x4 scratch matrix. The names list must not be longer than that size, or indexing
        /// trans_m throws. Returns null when the side list is null.
        /// </summary>
        public Dictionary<string, Dictionary<string, double>> get_multi_transmit_matrix(QuoteSide side, int chain_length)
        {
            List<LevelInfo> info;

            switch (side)
            {
                case QuoteSide.Ask:
                    info = _asks_info;
                    break;
                case QuoteSide.Bid:
                    info = _bids_info;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(side), side, null);
            }

            int size = (int)Math.Pow(2, chain_length - 1);
            double[,] trans_m = new double[size, size];

            if (info == null)
            {
                return null;
            }

            List<string> names = Probability.get_levels_names(chain_length - 1).ToList();

            Dictionary<string, int> names_index = new Dictionary<string, int>();

            int nm_i = 0;

            foreach (string name in names)
            {
                names_index[name] = nm_i++;
            }

            Dictionary<string, Dictionary<string, double>> dict = new Dictionary<string, Dictionary<string, double>>();

            foreach (string prev in names)
            {
                Dictionary<string, double> prev_dict = new Dictionary<string, double>();

                int pos_prev = names_index[prev];

                foreach (string curr in names)
                {
                    int pos_curr = names_index[curr];

                    trans_m[pos_prev, pos_curr] =
                        Probability.count_multi_cond_prob(info, 0, info.Count, prev, curr, chain_length);

                    prev_dict[curr] = Math.Round(trans_m[pos_prev, pos_curr], 2);
                }

                dict[prev] = prev_dict;
            }

            return dict;
        }

        /// <summary>
        /// Encodes the chain_length - 1 price moves between the chain_length levels that end just
        /// before pos. Each move is 'D' when the price fell and 'U' otherwise. For pos 5 and
        /// chain_length 3, entries 2→3 and 3→4 are compared, so prices 10, 9, 9 give "DU". Returns
        /// "" when pos &lt; chain_length.
        /// </summary>
        public static string get_multi_lev_type([NotNull] List < LevelInfo> tested_info, int pos, int chain_length)
        {
            int u_bound = pos - chain_length;
            if (u_bound < 0)
            {
                return "";
            }

            List<char> levels = new List<char>();

            for (int i = 1; i < chain_length; i++)
            {
                LevelInfo curr = tested_info[u_bound + i];
                LevelInfo prev = tested_info[u_bound + i - 1];
                levels.Add(prev.price > curr.price ? 'D' : 'U');
            }

            return new string(levels.ToArray());
        }

        /// <summary>
        /// Builds one LevelStat per level on the side, in list order, with the list index used as
        /// the level number. Returns an empty list when the side list is null.
        /// </summary>
        [NotNull]
        public List<LevelStat> get_levels_stat(QuoteSide side)
        {
            List<LevelInfo> curr_list;

            List<LevelStat> stat = new List<LevelStat>();

            int curr_count;

            switch (side)
            {
                case QuoteSide.Ask:
                    curr_list = _asks_info;
                    curr_count = _group_bests.asks_info.Count;
                    break;
                case QuoteSide.Bid:
                    curr_list = _bids_info;
                    curr_count = _group_bests.bids_info.Count;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(side), side, null);
            }

            if (curr_list == null)
            {
                return stat;
            }

            for (int i = 0; i < curr_count; i++)
            {
                LevelInfo info = curr_list[i];
                LevelType lev_type = get_lev_type(info);

                double span = get_level_span(info);

                List<LevelPoint> points = get_level_points(side, i);

                // Max, Min and Average throw on an empty sequence, so every level must yield at
                // least one point. For Trd, get_level_points returns none, so this line throws.
                long max_size = points.Max(o => o.size);
                long min_size = (long)points.Min(o => (double)o.size);
                double avg_size = points.Average(o => (double)o.size);
                // Shows the largest drop after the peak as a fraction of the peak size, e.g. drop
                // 7 with peak 10 gives 0.7. A peak of 0 gives NaN.
                double max_drop = (double)get_max_drop(points) / max_size;

                LevelStat l_stat = new LevelStat
                {
                    level_type = lev_type,
                    level_num = i,
                    t_span = span,
                    max_size = max_size,
                    min_size = min_size,
                    avg_size = avg_size,
                    max_drop = max_drop,
                };

                // Order-book detail fields are filled only for MBO data. For other feeds they keep
                // their defaults.
                if (_source_type == SourceType.Mbo)
                {
                    l_stat.avg_first_bin_count = points.Average(o => o.first_bin_count);
                    l_stat.avg_histogram_variance = points.Average(o => o.histogram_variance);
                    l_stat.avg_max_order_size = points.Average(o => o.max_order_size);
                }

                stat.Add(l_stat);
            }

            return stat;
        }

        /// <summary>
        /// Finds the largest fall below the peak size, counted only from the first point that
        /// reaches the peak. Points before the peak are ignored. For sizes 5, 10, 7, 3, 8 the peak
        /// is 10, the later drops are 3, 7 and 2, and the result is 7. An empty collection throws
        /// from Max.
        /// </summary>
        public static long get_max_drop(IReadOnlyCollection<LevelPoint> l_points)
        {
            long max_drop = 0;

            long max_val = l_points.Max(o => o.size);
            bool start = false;
            foreach (LevelPoint point in l_points)
            {
                if (point.size == max_val)
                {
                    start = true;
                }

                if (start)
                {
                    long drop = max_val - point.size;
                    if (drop > max_drop)
                    {
                        max_drop = drop;
                    }
                }
            }

            return max_drop;
        }

        /// <summary>
        /// Gives the level's lifetime in milliseconds. The value is negative if e_time is earlier
        /// than s_time.
        /// </summary>
        [Pure]
        private static double get_level_span([NotNull] LevelInfo l_info)
        {
            return (l_info.e_time - l_info.s_time).TotalMilliseconds;
        }

        /// <summary>
        /// Returns the longest run of consecutive levels, in list order, whose type equals l_type.
        /// For types A, A, B, A with l_type A, the first run ends at 2 when B arrives, then a run
        /// of 1 starts, so the result is 2. An empty or null list gives 0.
        /// </summary>
        [Pure]
        public int find_repeated(QuoteSide side, LevelType l_type)
        {
            List<LevelInfo> info;

            int res = 0;
            LevelType last = LevelType.None;
            int repeated_count = 0;

            switch (side)
            {
                case QuoteSide.Ask:
                    info = _asks_info;
                    break;
                case QuoteSide.Bid:
                    info = _bids_info;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(side), side, null);
            }

            if (info == null)
            {
                return 0;
            }

            IEnumerable<LevelType> types = info.Select(get_lev_type);
            foreach (LevelType type in types)
            {
                if (type == l_type)
                {
                    if (last == l_type)
                    {
                        repeated_count++;
                    }
                    else
                    {
                        last = type;
                        repeated_count = 1;
                    }
                }
                else
                {
                    if (repeated_count > res)
                    {
                        res = repeated_count;
                    }

                    repeated_count = 0;
                    last = type;
                }
            }

            // The last run is not closed inside the loop, so it has to be compared here.
            if (repeated_count > res)
            {
                res = repeated_count;
            }

            return res;
        }
    }
}
