/*
 * Loads the MBO, MBP and trade files for one base name and lines the feeds up for comparison. The
 * constructor reads every file at once from data_path, using suffixes such as
 * ".mbo.asks_info.csv". The private point builders turn a level's row range in the bests table
 * into points with times relative to the level's first row. mbo_mbp uses them to pair the two
 * feeds' ask levels index by index. The *_times and *_time_shift methods map the loaded rows
 * lazily, so each enumeration runs the selection again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using pelvario.config;
using MathNet.Numerics.LinearAlgebra.Double;
using MathNet.Numerics.Statistics;
using System.Xml.Serialization;

namespace briribex.history
{
    /// <summary>
    /// Holds one ask level as seen by both feeds: timing, length and points from MBO and from MBP,
    /// under a single price taken from the MBP side.
    /// </summary>
    public class LevelInfoMboMbp
    {
        public double price { get; set; }

        public int level_num { get; set; }

        public DateTime s_time_mbo { get; set; }
        public DateTime e_time_mbo { get; set; }

        public int length_mbo { get; set; }

        public List<LevelPoint> points_mbo { get; set; }

        public DateTime s_time_mbp { get; set; }
        public DateTime e_time_mbp { get; set; }

        public int length_mbp { get; set; }

        public List<LevelPoint> points_mbp { get; set; }
    }

    public class Compare
    {
        private readonly List<LevelInfo> _asks_info_mbo;
        private readonly List<LevelInfo> _bids_info_mbo;
        private readonly List<LevelInfo> _asks_info_mbp;
        private readonly List<LevelInfo> _bids_info_mbp;

        private readonly List<BestsRowMbp> _bests_mbp;
        private readonly List<BestsRowMbo> _bests_mbo;

        private readonly List<TradeRow> _trades;

        private List<LevelInfo> _trades_info;
        private readonly IEnumerable<BestsRowMboWithOrders> _mboAsks;
        private IEnumerable<BestsRowMboWithOrders> _mboBids;

        public Compare(string file_name = "")
        {
            string curr_path = Configuration.@get<briribex.config.System>().data_path;

            // MBO
            string mbo_file_name = curr_path + "//" + file_name + ".mbo";
            _bests_mbo = FileUtils.load_bests_mbo(mbo_file_name + ".csv");

            _asks_info_mbo = FileUtils.load_infos(mbo_file_name + ".asks_info.csv");
            _bids_info_mbo = FileUtils.load_infos(mbo_file_name + ".bids_info.csv");
            _mboAsks = FileUtils.load_mbo_orders(mbo_file_name + ".ask_orders.csv");
            _mboBids = FileUtils.load_mbo_orders(mbo_file_name + ".bid_orders.csv");
            // MBP
            string mbp_file_name = curr_path + "//" + file_name + ".mbp";
            _bests_mbp = FileUtils.load_bests_mbp(mbp_file_name + ".csv");

            _asks_info_mbp = FileUtils.load_infos(mbp_file_name + ".asks_info.csv");
            _bids_info_mbp = FileUtils.load_infos(mbp_file_name + ".bids_info.csv");
            // TRD
            string trd_file_name = curr_path + "//" + file_name + ".trd";

            _trades = FileUtils.load_trades(trd_file_name + ".csv");
            _trades_info = FileUtils.load_infos(trd_file_name + ".info.csv");
        }

        /// <summary>
        /// Pairs the first 1200 ask levels of MBO and MBP by list index, so both ask info lists
        /// must hold at least 1200 entries. Each pair's level_num is the loop index, not either
        /// feed's own level_num.
        /// </summary>
        public List<LevelInfoMboMbp> mbo_mbp()
        {
            List<LevelInfoMboMbp> out_list = new List<LevelInfoMboMbp>();

            for (int i = 0; i < 1200; i++)
            {
                LevelInfoMboMbp from_mbo = new LevelInfoMboMbp();

                LevelInfo info_mbo = _asks_info_mbo[i];
                LevelInfo info_mbp = _asks_info_mbp[i];

                from_mbo.price = info_mbp.price;
                from_mbo.level_num = i;

                List<LevelPoint> points_mbp = get_level_points_mbp(QuoteSide.Ask, info_mbp.level_num);

                from_mbo.s_time_mbp = info_mbp.s_time;
                from_mbo.e_time_mbp = info_mbp.e_time;
                from_mbo.length_mbp = info_mbp.length;
                from_mbo.points_mbp = points_mbp;

                List<LevelPoint> points_mbo = get_level_points_mbo(QuoteSide.Ask, info_mbo.level_num);

                from_mbo.s_time_mbo = info_mbo.s_time;
                from_mbo.e_time_mbo = info_mbo.e_time;
                from_mbo.length_mbo = info_mbo.length;
                from_mbo.points_mbo = points_mbo;

                out_list.Add(from_mbo);
            }

            return out_list;
        }

        /// <summary>
        /// Turns a level into points over rows row_num through row_num + length - 1 of the MBP
        /// bests table. r_time is measured in milliseconds from the first of those rows. For
        /// example, row_num 10 and length 3 cover rows 10, 11 and 12, and row 10 gets r_time 0.
        /// level_num is used as an index into the info list, so it must equal the entry's position.
        /// </summary>
        private List<LevelPoint> get_level_points_mbp(QuoteSide quote_side, int level_num)
        {
            List<LevelPoint> out_list = new List<LevelPoint>();

            switch (quote_side)
            {
                case QuoteSide.Ask:
                {
                    int cur_row_num = _asks_info_mbp[level_num].row_num;
                    int cur_row_pos = cur_row_num + _asks_info_mbp[level_num].length - 1;

                    DateTime s_diff = _bests_mbp[cur_row_num].time;

                    for (int i = cur_row_num; i <= cur_row_pos; i++)
                    {
                        LevelPoint point = new LevelPoint();

                        TimeSpan span = _bests_mbp[i].time - s_diff;
                        point.r_time = span.TotalMilliseconds;

                        point.size = _bests_mbp[i].ask_size;

                        out_list.Add(point);
                    }

                    break;
                }
                case QuoteSide.Bid:
                {
                    int cur_row_num = _bids_info_mbp[level_num].row_num;
                    int cur_row_pos = cur_row_num + _bids_info_mbp[level_num].length - 1;

                    DateTime s_diff = _bests_mbp[cur_row_num].time;

                    for (int i = cur_row_num; i <= cur_row_pos; i++)
                    {
                        LevelPoint point = new LevelPoint();

                        TimeSpan span = _bests_mbp[i].time - s_diff;
                        point.r_time = span.TotalMilliseconds;

                        point.size = _bests_mbp[i].bid_size;

                        out_list.Add(point);
                    }

                    break;
                }
                default:
                    throw new ArgumentOutOfRangeException(nameof(quote_side), quote_side, null);
            }

            return out_list;
        }

        /// <summary>
        /// Uses the same row-range walk as the MBP builder, but over the MBO bests table. The size
        /// is the order size sum, and the point also gets the order count, sum and average from the
        /// same row.
        /// </summary>
        private List<LevelPoint> get_level_points_mbo(QuoteSide quote_side, int level)
        {
            List<LevelPoint> out_list = new List<LevelPoint>();

            switch (quote_side)
            {
                case QuoteSide.Ask:
                {
                    int cur_row_num = _asks_info_mbo[level].row_num;
                    int cur_row_pos = cur_row_num + _asks_info_mbo[level].length - 1;

                    DateTime s_diff = _bests_mbo[cur_row_num].time;

                    for (int i = cur_row_num; i <= cur_row_pos; i++)
                    {
                        LevelPoint point = new LevelPoint();

                        TimeSpan span = _bests_mbo[i].time - s_diff;
                        point.r_time = span.TotalMilliseconds;

                        point.size = _bests_mbo[i].ask_order_size_sum;

                        point.order_count = _bests_mbo[i].ask_order_count;
                        point.order_size_sum = _bests_mbo[i].ask_order_size_sum;
                        point.order_size_avg = _bests_mbo[i].ask_order_size_avg;

                        out_list.Add(point);
                    }

                    break;
                }
                case QuoteSide.Bid:
                {
                    int cur_row_num = _bids_info_mbo[level].row_num;
                    int cur_row_pos = cur_row_num + _bids_info_mbo[level].length - 1;

                    DateTime s_diff = _bests_mbo[cur_row_num].time;

                    for (int i = cur_row_num; i <= cur_row_pos; i++)
                    {
                        LevelPoint point = new LevelPoint();

                        TimeSpan span = _bests_mbo[i].time - s_diff;
                        point.r_time = span.TotalMilliseconds;

                        point.size = _bests_mbo[i].bid_order_size_sum;

                        point.order_count = _bests_mbo[i].bid_order_count;
                        point.order_size_sum = _bests_mbo[i].bid_order_size_sum;
                        point.order_size_avg = _bests_mbo[i].bid_order_size_avg;


                        out_list.Add(point);
                    }

                    break;
                }
                default:
                    throw new ArgumentOutOfRangeException(nameof(quote_side), quote_side, null);
            }

            return out_list;
        }

        /// <summary>
        /// Returns each trade's packet_time minus transact_time in milliseconds, in the order the
        /// trades were loaded. The value is positive when the packet arrived after the transaction.
        /// </summary>
        public IEnumerable<double> trade_time_shift()
        {
            return _trades.Select(x => (x.packet_time - x.transact_time).TotalMilliseconds);
        }

        public IEnumerable<DateTime> trade_times()
        {
            return _trades.Select(x => x.transact_time);
        }

        /// <summary>
        /// Returns the per-row gap for MBO bests: packet_time minus the row time, in milliseconds.
        /// </summary>
        public IEnumerable<double> mbo_time_shift()
        {
            return _bests_mbo.Select(x => (x.packet_time - x.time).TotalMilliseconds);
        }

        public IEnumerable<DateTime> mbo_times()
        {
            return _bests_mbo.Select(x => x.time);
        }

        /// <summary>
        /// Returns the per-row gap for MBP bests: packet_time minus the row time, in milliseconds.
        /// </summary>
        public IEnumerable<double> mbp_time_shift()
        {
            return _bests_mbp.Select(x => (x.packet_time - x.time).TotalMilliseconds);
        }

        public IEnumerable<DateTime> mbp_times()
        {
            return _bests_mbp.Select(x => x.time);
        }

        public void trades_mbo()
        {
            foreach (BestsRowMboWithOrders asks in _mboAsks)
            {
                foreach (OrderIdWithQty oid in asks.orders)
                {
                    ulong id = oid.id;

                    var a1 = _trades
                        .SelectMany(trade_row => trade_row.orders,
                            (trade_row, orders) => new {trade_row, orders})
                        .Where(a => a.orders.id == id)
                        .Select((a => a.trade_row));
                }
            }
        }
    }
}
