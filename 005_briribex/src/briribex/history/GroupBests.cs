/*
 * Turns a stream of history rows into per-row best ask/bid tables (order-level MBO or price-level
 * MBP) or a trade table. It also cuts each side into levels, which are runs of consecutive rows
 * with an unchanged price mantissa, each recorded as a LevelInfo with start row, length, times and
 * neighbouring prices. build_new_files builds these from data_stream and saves them as CSV files
 * under the configured data path, and load_old_files reads the same files back.
 * get_level_points_mbo and get_level_points_mbp then slice one level's rows into time-relative
 * points. The row handlers get their running counters through ref parameters and append to the
 * shared lists and to start_time and end_time, so a second build on one instance adds to the
 * earlier results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using briribex.co2;
using MathNet.Numerics.LinearAlgebra;
using MongoDB.Bson;
using MongoDB.Driver;

namespace briribex.history
{
    public class GroupBests
    {
        /// <summary>
        /// Width of one size bin. Orders of size up to 100 count toward first_bin_count, and
        /// get_hist_variance uses the bins (0,100], (100,200] and so on.
        /// </summary>
        private const int bin_width = 100;
        private readonly SourceType _source_type;
        /// <summary>
        /// The input file name with the first ".bz2" and everything after it removed. An empty
        /// value stops build_new_files from writing any file.
        /// </summary>
        private readonly string _file_name;
        /// <summary>
        /// Directory read from the system configuration. Each CSV path is this directory, then
        /// "//", then the file name, then a suffix for the source type.
        /// </summary>
        private readonly string _data_path;

        /// <summary>
        /// The MBO build enumerates these rows twice, once for bests and once for orders. The MBP
        /// and trade builds enumerate them once.
        /// </summary>
        public IEnumerable<HistoryRow> data_stream { get; }
        /// <summary>
        /// Set from the first accepted row during a build, or from the first loaded row by
        /// load_old_files.
        /// </summary>
        public DateTime start_time { get; private set; }
        /// <summary>
        /// Follows the last accepted row, so it ends as the time of the final row that had the
        /// needed book or trade.
        /// </summary>
        public DateTime end_time { get; private set; }
        /// <summary>
        /// Holds one entry per run of rows with an unchanged best ask mantissa, in row order.
        /// row_num and length index into bests_mbo or bests_mbp.
        /// </summary>
        public List<LevelInfo> asks_info { get; private set; }
        /// <summary>
        /// Holds the bid side levels, built independently of the ask side, so ask and bid levels
        /// usually start at different rows.
        /// </summary>
        public List<LevelInfo> bids_info { get; private set; }
        public List<BestsRowMbp> bests_mbp { get; private set; }
        public List<BestsRowMbo> bests_mbo { get; private set; }
        /// <summary>
        /// Holds one TradeRow per accepted trade, and the setter lets callers replace the list.
        /// </summary>
        public List<TradeRow> trades { get; set; }
        /// <summary>
        /// Holds trade price levels built like asks_info, with row_num indexing into trades.
        /// </summary>
        public List<LevelInfo> trades_info { get; private set; }

        /// <summary>
        /// Used for building: every result list starts empty so the row handlers can append to it.
        /// </summary>
        public GroupBests(IEnumerable<HistoryRow> data_stream, SourceType source_type, string file_name = "")
        {
            this.data_stream = data_stream;
            start_time = new DateTime();
            end_time = new DateTime();
            asks_info = new List<LevelInfo>();
            bids_info = new List<LevelInfo>();
            _source_type = source_type;
            // For "book.bz2" this gives "book", and for "book.bz2.part" it also gives "book".
            var bz2_index = file_name.IndexOf(".bz2", StringComparison.Ordinal);
            _file_name = bz2_index >= 0 ? file_name.Substring(0, bz2_index) : file_name;
            bests_mbo = new List<BestsRowMbo>();
            bests_mbp = new List<BestsRowMbp>();
            trades = new List<TradeRow>();
            trades_info = new List<LevelInfo>();
            var pelvario_config = pelvario.config.Configuration.get<config.System>();
            _data_path = pelvario_config.data_path;
            // Writes the configured data path to BRIRIBEXDataPathInfo.txt in the Temp or Tmp folder,
            // overwriting it on each construction. If neither variable is set, the path is
            // relative to the working directory.
            using (var outputFile = new StreamWriter((Environment.GetEnvironmentVariable("Temp") ?? Environment.GetEnvironmentVariable("Tmp")) + "/BRIRIBEXDataPathInfo.txt", false, System.Text.Encoding.Default))
            {
                outputFile.WriteLine(_data_path);
            }
        }
        /// <summary>
        /// Used for loading. data_stream and the result lists stay null here, and load_old_files
        /// assigns only the lists it reads, so building needs the other constructor.
        /// </summary>
        public GroupBests(SourceType source_type, string file_name)
        {
            _source_type = source_type;
            var dot = file_name.IndexOf(".bz2", StringComparison.Ordinal);
            _file_name = dot >= 0 ? file_name.Substring(0, dot) : file_name;
            var pelvario_config = pelvario.config.Configuration.get<config.System>();
            _data_path = pelvario_config.data_path;
        }


        

        /// <summary>
        /// Builds the tables for the source type from data_stream. If a file name was given, it
        /// writes them as data_path//name.mbo.csv with .mbo.asks_info.csv and .mbo.bids_info.csv,
        /// the same set with .mbp, or .trd.csv with .trd.info.csv.
        /// </summary>
        public void build_new_files()
        {
            switch (_source_type)
            {
                case SourceType.Mbo:
                    build_bests_mbo();
                    if (_file_name != "")
                    {
                        var path = _data_path + "//" + _file_name + ".mbo";
                        FileUtils.save_bests_mbo(bests_mbo, path + ".csv");
                        FileUtils.save_infos(asks_info, path + ".asks_info.csv");
                        FileUtils.save_infos(bids_info, path + ".bids_info.csv");
                        // Order snapshots go to separate ask and bid files and come from a second
                        // pass over data_stream.
                        build_mbo_orders();
                    }
                    break;
                case SourceType.Mbp:
                    build_bests_mbp();
                    if (_file_name != "")
                    {
                        var path = _data_path + "//" + _file_name + ".mbp";
                        FileUtils.save_bests_mbp(bests_mbp, path + ".csv");
                        FileUtils.save_infos(asks_info, path + ".asks_info.csv");
                        FileUtils.save_infos(bids_info, path + ".bids_info.csv");
                    }
                    break;
                case SourceType.Trd:
                {
                    // The path is built before the name check, but it is only used when the name
                    // is non-empty.
                    var path = _data_path + "//" + _file_name + ".trd";
                    build_trades();
                    if (_file_name != "")
                    {
                        FileUtils.save_trades(trades, path + ".csv");
                        FileUtils.save_infos(trades_info, path + ".info.csv");
                    }
                }
                    break;
                default:
                    // Any SourceType other than these three throws before anything is built.
                    throw new ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// Reads back the files that build_new_files wrote for this source type. start_time and
        /// end_time come from the first and last rows, so an empty table makes the [0] index throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void load_old_files()
        {
            switch (_source_type)
            {
                case SourceType.Mbo:
                    var path_mbo = _data_path + "//" + _file_name + ".mbo";
                    bests_mbo = FileUtils.load_bests_mbo(path_mbo + ".csv");
                    asks_info = FileUtils.load_infos(path_mbo + ".asks_info.csv");
                    bids_info = FileUtils.load_infos(path_mbo + ".bids_info.csv");
                    start_time = bests_mbo[0].time;
                    end_time = bests_mbo[bests_mbo.Count - 1].time;
                    break;
                case SourceType.Mbp:
                    var path_mbp = _data_path + "//" + _file_name + ".mbp";
                    bests_mbp = FileUtils.load_bests_mbp(path_mbp + ".csv");
                    asks_info = FileUtils.load_infos(path_mbp + ".asks_info.csv");
                    bids_info = FileUtils.load_infos(path_mbp + ".bids_info.csv");
                    start_time = bests_mbp[0].time;
                    end_time = bests_mbp[bests_mbp.Count - 1].time;
                    break;
                case SourceType.Trd:
                    var path_trd = _data_path + "//" + _file_name + ".trd";
                    trades = FileUtils.load_trades(path_trd + ".csv");
                    trades_info = FileUtils.load_infos(path_trd + ".info.csv");
                    start_time = trades[0].transact_time;
                    end_time = trades[trades.Count - 1].transact_time;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        

        /// <summary>
        /// Returns one point per row of the chosen ask or bid level, with r_time in milliseconds
        /// since the level's first row. Example: an entry with row_num 10 and length 3 yields rows
        /// 10, 11 and 12 of bests_mbo, the first at r_time 0. level indexes the info list and must
        /// be below its Count.
        /// </summary>
        public List<LevelPoint> get_level_points_mbo(QuoteSide quote_side, int level)
        {
            var points = new List<LevelPoint>();
            switch (quote_side)
            {
                case QuoteSide.Ask:
                {
                    var start_row = asks_info[level].row_num;
                    var end_row = start_row + asks_info[level].length - 1;
                    var base_time = bests_mbo[start_row].time;
                    for (var i = start_row; i <= end_row; i++)
                    {
                        var point = new LevelPoint();
                        point.r_time = (bests_mbo[i].time - base_time).TotalMilliseconds;
                        // size and order_size_sum both carry the summed order size at the best
                        // price.
                        point.size = bests_mbo[i].ask_order_size_sum;
                        point.order_count = bests_mbo[i].ask_order_count;
                        point.order_size_sum = bests_mbo[i].ask_order_size_sum;
                        point.order_size_avg = bests_mbo[i].ask_order_size_avg;
                        point.first_bin_count = bests_mbo[i].ask_first_bin_count;
                        point.histogram_variance = bests_mbo[i].ask_histogram_variance;
                        point.max_order_size = bests_mbo[i].ask_max_order_size;
                        points.Add(point);
                    }
                }
                    break;
                case QuoteSide.Bid:
                {
                    var start_row = bids_info[level].row_num;
                    var end_row = start_row + bids_info[level].length - 1;
                    var base_time = bests_mbo[start_row].time;
                    for (var i = start_row; i <= end_row; i++)
                    {
                        var point = new LevelPoint();
                        point.r_time = (bests_mbo[i].time - base_time).TotalMilliseconds;
                        point.size = bests_mbo[i].bid_order_size_sum;
                        point.order_count = bests_mbo[i].bid_order_count;
                        point.order_size_sum = bests_mbo[i].bid_order_size_sum;
                        point.order_size_avg = bests_mbo[i].bid_order_size_avg;
                        point.first_bin_count = bests_mbo[i].bid_first_bin_count;
                        point.histogram_variance = bests_mbo[i].bid_histogram_variance;
                        point.max_order_size = bests_mbo[i].bid_max_order_size;
                        points.Add(point);
                    }
                }
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(quote_side), quote_side, null);
            }
            return points;
        }
        /// <summary>
        /// MBP version of get_level_points_mbo. Only r_time and size are filled, and the MBO-only
        /// fields keep their defaults.
        /// </summary>
        public List<LevelPoint> get_level_points_mbp(QuoteSide quote_side, int level_num)
        {
            var points = new List<LevelPoint>();
            switch (quote_side)
            {
                case QuoteSide.Ask:
                {
                    var start_row = asks_info[level_num].row_num;
                    var end_row = start_row + asks_info[level_num].length - 1;
                    // This local holds the level's first row time and hides the start_time
                    // property inside this block.
                    var start_time = bests_mbp[start_row].time;
                    for (var i = start_row; i <= end_row; i++)
                    {
                        var point = new LevelPoint();

                        point.r_time = (bests_mbp[i].time - start_time).TotalMilliseconds;
                        point.size = bests_mbp[i].ask_size;
                        points.Add(point);
                    }
                }
                    break;
                case QuoteSide.Bid:
                {
                    var start_row = bids_info[level_num].row_num;
                    var end_row = start_row + bids_info[level_num].length - 1;
                    var start_time = bests_mbp[start_row].time;
                    for (var i = start_row; i <= end_row; i++)
                    {
                        var point = new LevelPoint();

                        point.r_time = (bests_mbp[i].time - start_time).TotalMilliseconds;
                        point.size = bests_mbp[i].bid_size;
                        points.Add(point);
                    }
                }
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(quote_side), quote_side, null);
            }
            return points;
        }

        #region private_functions

        /// <summary>
        /// Feeds every row to run_mbo_row with counters kept here, then closes the last open ask
        /// and bid levels.
        /// </summary>
        private void build_bests_mbo()
        {
            
            var cur_ask_level = new LevelInfo();
            var cur_bid_level = new LevelInfo();
            var asks_length = 0;
            var bids_length = 0;
            var rows_count = 0;
            var asks_count = 0;
            var bids_count = 0;
            foreach (var history_row in data_stream)
            {
                
                run_mbo_row(history_row, ref rows_count, ref cur_ask_level, ref cur_bid_level, ref asks_length,
                    ref bids_length, ref asks_count, ref bids_count);
                
                
                
            }
            // run_mbo_row only adds a level when the next price change arrives, so without these
            // Adds the final level of each side would be missing.
            cur_ask_level.length = asks_length;
            asks_info.Add(cur_ask_level);
            cur_bid_level.length = bids_length;
            bids_info.Add(cur_bid_level);
            
        }


        /// <summary>
        /// Handles one row: it updates the ask and bid level runs and appends a BestsRowMbo. The
        /// ref arguments carry state between calls, and rows_count must equal bests_mbo.Count
        /// because the previous row is read as bests_mbo[rows_count - 1].
        /// </summary>
        public void run_mbo_row(HistoryRow history_row, ref int rows_count, ref LevelInfo cur_ask_level,
            ref LevelInfo cur_bid_level, ref int asks_length, ref int bids_length, ref int asks_count,
            ref int bids_count)
        {
            // Rows without an MBO book are skipped without advancing rows_count or end_time.
            if (history_row.MboFixedBook == null)
            {
                return;
            }

            var src_time = history_row.transact_time;
            end_time = src_time;
            var stream_time = history_row.sending_time;

            // Only the first entry of each side, the best price level, is used, so each side needs
            // at least one level.
            var best_ask = history_row.MboFixedBook.Asks[0];
            var best_bid = history_row.MboFixedBook.Bids[0];
            var ask_mn = best_ask.Price;
            var ask_exp = best_ask.Exponent;
            var bid_mn = best_bid.Price;
            var bid_exp = best_bid.Exponent;

            if (rows_count > 0)
            {
                // Levels split on the raw mantissa. Example: ask mantissas 100, 100, 101 close a
                // level of length 2 at the third row, whose time becomes its e_time. They then
                // open a level at row_num 2 with prev_best 100 and price 101, both times 10^exp.
                if (ask_mn != this.bests_mbo[rows_count - 1].ask_price)
                {
                    cur_ask_level.next_best = ask_mn * Math.Pow(10, ask_exp);
                    cur_ask_level.length = asks_length;
                    cur_ask_level.e_time = src_time;
                    asks_info.Add(cur_ask_level);
                    asks_length = 0;
                    // prev_best scales the previous mantissa by this row's exponent. length =
                    // ++asks_length makes the new level count the current row.
                    cur_ask_level = new LevelInfo()
                    {
                        level_num = asks_count++,
                        row_num = rows_count,
                        s_time = src_time,
                        prev_best = this.bests_mbo[rows_count - 1].ask_price * Math.Pow(10, ask_exp),
                        price = ask_mn * Math.Pow(10, ask_exp),
                        length = ++asks_length
                    };
                }
                else
                {
                    // An unchanged price extends the open level, and this row's time becomes the
                    // level's end.
                    cur_ask_level.length = ++asks_length;
                    cur_ask_level.e_time = src_time;
                }

                // Bids follow the same rules as asks, checked separately.
                if (bid_mn != this.bests_mbo[rows_count - 1].bid_price)
                {
                    cur_bid_level.next_best = bid_mn * Math.Pow(10, bid_exp);
                    cur_bid_level.length = bids_length;
                    cur_bid_level.e_time = src_time;
                    bids_info.Add(cur_bid_level);
                    bids_length = 0;
                    cur_bid_level = new LevelInfo()
                    {
                        level_num = bids_count++,
                        row_num = rows_count,
                        s_time = src_time,
                        prev_best = this.bests_mbo[rows_count - 1].bid_price * Math.Pow(10, bid_exp),
                        price = bid_mn * Math.Pow(10, bid_exp),
                        length = ++bids_length
                    };
                }
                else
                {
                    cur_bid_level.length = ++bids_length;
                    cur_bid_level.e_time = src_time;
                }
            }
            else if (rows_count == 0)
            {
                // The first accepted row opens one level per side with no previous price, stored
                // as NaN.
                start_time = src_time;
                cur_bid_level.level_num = asks_count++;
                cur_ask_level.row_num = rows_count;
                cur_ask_level.s_time = src_time;
                cur_ask_level.e_time = src_time;
                cur_ask_level.prev_best = Double.NaN;
                cur_ask_level.price = ask_mn * Math.Pow(10, ask_exp);
                cur_ask_level.length = ++asks_length;

                cur_bid_level.level_num = bids_count++;
                cur_bid_level.row_num = rows_count;
                cur_bid_level.s_time = src_time;
                cur_bid_level.e_time = src_time;
                cur_bid_level.prev_best = Double.NaN;
                cur_bid_level.price = bid_mn * Math.Pow(10, bid_exp);
                cur_bid_level.length = ++bids_length;
            }
            // Prices are kept both as the mantissa and as mantissa times 10^exp. The size
            // statistics come from the TopOrders listed at the best level, with the average scaled
            // by 10^exp and rounded to two decimals.
            var add_row = new BestsRowMbo()
            {
                packet_time = stream_time,
                time = src_time,
                ask_price = ask_mn,
                ask_exp = ask_exp,
                ask_float_price = ask_mn * Math.Pow(10, ask_exp),
                ask_order_count = best_ask.OrderCount,
                ask_order_size_sum = best_ask.OrderSizeSum,
                ask_order_size_avg = Math.Round(best_ask.OrderSizeAvg * Math.Pow(10, ask_exp), 2),
                ask_max_order_size = best_ask.TopOrders.Select(x => x.Size).Max(),
                ask_first_bin_count = best_ask.TopOrders.Count(x => x.Size <= bin_width),
                ask_histogram_variance = get_hist_variance(best_ask),
                bid_price = bid_mn,
                bid_exp = bid_exp,
                bid_float_price = bid_mn * Math.Pow(10, bid_exp),
                bid_order_count = best_bid.OrderCount,
                bid_order_size_sum = best_bid.OrderSizeSum,
                bid_order_size_avg = Math.Round(best_bid.OrderSizeAvg * Math.Pow(10, bid_exp), 2),
                bid_max_order_size = best_bid.TopOrders.Select(x => x.Size).Max(),
                bid_first_bin_count = best_bid.TopOrders.Count(x => x.Size <= bin_width),
                bid_histogram_variance = get_hist_variance(best_bid)
            };
            bests_mbo.Add(add_row);
            // Counted only for accepted rows, so the row_num values in the info lists index
            // bests_mbo directly.
            rows_count++;
        }

        /// <summary>
        /// Measures how unevenly the listed orders spread over bins of bin_width. It sums the
        /// squared differences between each bin's count and an expected count, divides by the
        /// number of bins and takes the root. Example: a max size of 250 gives 3 bins, and an
        /// OrderCount of 7 gives an expected count of 7 / 3.5 = 2. Bin counts 4, 2 and 1 then give
        /// sqrt(5 / 3), about 1.29.
        /// </summary>
        private double get_hist_variance(MBOPriceLevel level)
        {
            double variance = 0;

            int bins_count = 0;
            var max_order_size = level.TopOrders.Select(x => x.Size).Max();
            var bins_number = (int) max_order_size / bin_width + 1;
            // Uses OrderCount and a fractional divisor, while the bins below count TopOrders
            // entries and use the whole-number bins_number.
            var avg_bin_count = level.OrderCount / ((double) max_order_size / bin_width + 1);

            for (var bin_num = 0; bin_num < bins_number; bin_num++)
            {
                bins_count++;
                var bin_num1 = bin_num;
                // The lower bound is exclusive, so an order of size 0 falls in no bin.
                var bin_size_count = level.TopOrders.Count(x => bin_num1 * bin_width < x.Size &&
                                                                x.Size <= (bin_num1 + 1) * bin_width);
                variance += Math.Pow(avg_bin_count - bin_size_count, 2);
            }
            variance = Math.Sqrt(variance / bins_count);
            return variance;
        }

        /// <summary>
        /// A second pass over data_stream that writes, for each row with an MBO book, the id, size
        /// and priority of every order at the best ask and the best bid into two CSV files after
        /// their headers. The rows line up with bests_mbo only if data_stream yields the same rows
        /// again.
        /// </summary>
        private void build_mbo_orders()
        {
            var ask_file_name = _data_path + "//" + _file_name + ".mbo" + ".ask_orders.csv";
            var bid_file_name = _data_path + "//" + _file_name + ".mbo" + ".bid_orders.csv";
            FileUtils.save_orders_mbo_header(ask_file_name);
            FileUtils.save_orders_mbo_header(bid_file_name);
            var asks_orders = new List<BestsRowMboWithOrders>();
            var bids_orders = new List<BestsRowMboWithOrders>();
            foreach (var row in data_stream)
            {
                if (row.MboFixedBook != null)
                {
                    var src_time = row.transact_time;
                    var stream_time = row.sending_time;
                    var ask_orders = new List<OrderIdWithQty>();
                    foreach (var order in row.MboFixedBook.Asks[0].TopOrders)
                    {
                        var id = order.OrderId;
                        var qty = order.Size;
                        var priority = order.Priority;
                        ask_orders.Add(new OrderIdWithQty()
                        {
                            id = id,
                            qty = qty,
                            priority = priority,
                        });
                    }
                    var bid_orders = new List<OrderIdWithQty>();
                    foreach (var order in row.MboFixedBook.Bids[0].TopOrders)
                    {
                        var id = order.OrderId;
                        var qty = order.Size;
                        var priority = order.Priority;
                        bid_orders.Add(new OrderIdWithQty()
                        {
                            id = id,
                            qty = qty,
                            priority = priority,
                        });
                    }

                    var add_row_ask = new BestsRowMboWithOrders()
                    {
                        packet_time = stream_time,
                        time = src_time,
                        orders = ask_orders
                    };
                    asks_orders.Add(add_row_ask);
                    // Rows are written in batches of 9999, and the list is replaced after each
                    // save so that no row is written twice.
                    if (asks_orders.Count == 9999)
                    {
                        FileUtils.save_mbo_orders(asks_orders, ask_file_name);
                        asks_orders = new List<BestsRowMboWithOrders>();
                    }
                    
                    var add_row_bid = new BestsRowMboWithOrders()
                    {
                        packet_time = stream_time,
                        time = src_time,
                        orders = bid_orders
                    };
                    bids_orders.Add(add_row_bid);
                    if (bids_orders.Count == 9999)
                    {
                        FileUtils.save_mbo_orders(bids_orders, bid_file_name);
                        bids_orders = new List<BestsRowMboWithOrders>();
                    }
                }
            }
            // Writes the remaining rows, which may be none.
            FileUtils.save_mbo_orders(asks_orders, ask_file_name);
            FileUtils.save_mbo_orders(bids_orders, bid_file_name);
        }

        /// <summary>
        /// MBP version of build_bests_mbo, which closes the last levels in the same way.
        /// </summary>
        private void build_bests_mbp()
        {
            
            var cur_ask_level = new LevelInfo();
            var cur_bid_level = new LevelInfo();
            var asks_length = 0;
            var bids_length = 0;
            var rows_count = 0;
            var asks_count = 0;
            var bids_count = 0;
            foreach (var history_row in data_stream)
            {
                
                run_mbp_row(history_row, ref rows_count, ref cur_ask_level, ref cur_bid_level, ref asks_length,
                    ref bids_length, ref asks_count, ref bids_count);
                

                
            }
            cur_ask_level.length = asks_length;
            asks_info.Add(cur_ask_level);
            cur_bid_level.length = bids_length;
            bids_info.Add(cur_bid_level);
            
        }

        /// <summary>
        /// Applies the level logic of run_mbo_row to the MBP book's best entries, and rows_count
        /// must equal bests_mbp.Count.
        /// </summary>
        public void run_mbp_row(HistoryRow history_row, ref int rows_count, ref LevelInfo cur_ask_level, ref LevelInfo cur_bid_level, ref int asks_length, ref int bids_length, ref int asks_count,ref int bids_count)
        {
            
            if (history_row.Book == null)
            {
                return;
            }

            // Both time and packet_time come from sending_time here, while the MBO path takes time
            // from transact_time.
            var src_time = history_row.sending_time;
            end_time = src_time;
            var stream_time = history_row.sending_time;

            var ask_mn = history_row.Book.Asks[0].Mantissa;
            var ask_exp = history_row.Book.Asks[0].Exponent;
            var bid_mn = history_row.Book.Bids[0].Mantissa;
            var bid_exp = history_row.Book.Bids[0].Exponent;
            if (rows_count > 0)
            {
                // The split compares mantissas only, as in run_mbo_row.
                if (ask_mn != bests_mbp[rows_count - 1].ask_mn)
                {
                    cur_ask_level.next_best = ask_mn * Math.Pow(10, ask_exp);
                    cur_ask_level.length = asks_length;
                    cur_ask_level.e_time = src_time;
                    asks_info.Add(cur_ask_level);
                    asks_length = 0;
                    cur_ask_level = new LevelInfo()
                    {
                        level_num = asks_count++,
                        row_num = rows_count,
                        s_time = src_time,
                        prev_best = bests_mbp[rows_count - 1].ask_mn * Math.Pow(10, ask_exp),
                        price = ask_mn * Math.Pow(10, ask_exp),
                        length = ++asks_length
                    };
                }
                else
                {
                    cur_ask_level.length = ++asks_length;
                    cur_ask_level.e_time = src_time;
                }

                if (bid_mn != bests_mbp[rows_count - 1].bid_mn)
                {
                    cur_bid_level.next_best = bid_mn * Math.Pow(10, bid_exp);
                    cur_bid_level.length = bids_length;
                    cur_bid_level.e_time = src_time;
                    bids_info.Add(cur_bid_level);
                    bids_length = 0;
                    cur_bid_level = new LevelInfo()
                    {
                        level_num = bids_count++,
                        row_num = rows_count,
                        s_time = src_time,
                        prev_best = bests_mbp[rows_count - 1].bid_mn * Math.Pow(10, bid_exp),
                        price = bid_mn * Math.Pow(10, bid_exp),
                        length = ++bids_length
                    };
                }
                else
                {
                    cur_bid_level.length = ++bids_length;
                    cur_bid_level.e_time = src_time;
                }
            }
            else if (rows_count == 0)
            {
                start_time = src_time;
                cur_ask_level.level_num = asks_count++;
                cur_ask_level.row_num = rows_count;
                cur_ask_level.s_time = src_time;
                cur_ask_level.e_time = src_time;
                cur_ask_level.prev_best = Double.NaN;
                cur_ask_level.price = ask_mn * Math.Pow(10, ask_exp);
                cur_ask_level.length = ++asks_length;

                cur_bid_level.level_num = bids_count++;
                cur_bid_level.row_num = rows_count;
                cur_bid_level.s_time = src_time;
                cur_bid_level.e_time = src_time;
                cur_bid_level.prev_best = Double.NaN;
                cur_bid_level.price = bid_mn * Math.Pow(10, bid_exp);
                cur_bid_level.length = ++bids_length;
            }
            // Sizes are read directly from the best entry of each side, with no order statistics.
            var add_row = new BestsRowMbp()
            {
                packet_time = stream_time,
                time = src_time,
                ask_mn = ask_mn,
                ask_exp = ask_exp,
                ask_price = ask_mn * Math.Pow(10, ask_exp),
                ask_size = history_row.Book.Asks[0].Size,
                bid_mn = bid_mn,
                bid_exp = bid_exp,
                bid_price = bid_mn * Math.Pow(10, bid_exp),
                bid_size = history_row.Book.Bids[0].Size
            };
            bests_mbp.Add(add_row);
            
            rows_count++;
            
        }

        /// <summary>
        /// Groups consecutive trades with the same price mantissa into levels in trades_info, the
        /// way the book builders do, and appends each trade with its orders to trades. Rows without
        /// a Trade are skipped and not counted.
        /// </summary>
        private void build_trades()
        {
            var cur_level = new LevelInfo();
            var cur_count = 0;
            var rows_count = 0;
            var levels_count = 0;
            foreach (var row in data_stream)
            {
                if (row.Trade != null)
                {
                    var src_time = row.transact_time;
                    end_time = src_time;

                    var mn = row.Trade.Mantissa;
                    var exp = row.Trade.Exponent;


                    if (rows_count > 0)
                    {
                        // A change of mantissa closes the running level with next_best set to the
                        // new price and opens a new level at this trade's row.
                        if (mn != trades[rows_count - 1].mantissa)
                        {
                            cur_level.next_best = mn * Math.Pow(10, exp);
                            cur_level.length = cur_count;
                            cur_level.e_time = src_time;
                            trades_info.Add(cur_level);
                            cur_count = 0;
                            cur_level = new LevelInfo()
                            {
                                level_num = levels_count++,
                                row_num = rows_count,
                                s_time = src_time,
                                prev_best = trades[rows_count - 1].mantissa * Math.Pow(10, exp),
                                price = mn * Math.Pow(10, exp),
                                length = ++cur_count
                            };
                        }
                        else
                        {
                            cur_level.length = ++cur_count;
                            cur_level.e_time = src_time;
                        }

                    }
                    else if (rows_count == 0)
                    {
                        start_time = src_time;
                        cur_level.level_num = levels_count++;
                        cur_level.row_num = rows_count;
                        cur_level.s_time = src_time;
                        cur_level.e_time = src_time;
                        cur_level.prev_best = Double.NaN;
                        cur_level.price = mn * Math.Pow(10, exp);
                        cur_level.length = ++cur_count;
                    }

                    // Each participating order contributes its id and LastQty, and priority stays
                    // unset.
                    var order_list = new List<OrderIdWithQty>();
                    order_list.AddRange(
                        from order in row.Orders
                        select new OrderIdWithQty() {qty = order.LastQty, id = order.OrderId});

                    var add_row = new TradeRow()
                    {
                        packet_time = row.sending_time,
                        transact_time = row.transact_time,
                        mantissa = row.Trade.Mantissa,
                        exponent = row.Trade.Exponent,
                        price = mn * Math.Pow(10, exp),
                        size = row.Trade.Size,
                        aggressor_side = row.Trade.AggressorSide,
                        orders = order_list
                    };
                    trades.Add(add_row);
                    rows_count++;
                }
            }
            // Closes the final trade level. With no trades at all, this adds a level whose fields
            // keep their defaults.
            cur_level.length = cur_count;
            trades_info.Add(cur_level);
            
        }
        #endregion
    }
}
