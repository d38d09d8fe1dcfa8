/*
 * Saves and loads the history row types as comma-separated text files with one header row, plus
 * readers for a few tab-separated exports. Each save method writes a fixed column order and its
 * loader reads tokens back by position, so a column change in one needs the matching change in the
 * other. Times are written in round-trip 'o' format and read back as UTC. Doubles are formatted
 * with FormattableString.Invariant and parsed with the invariant culture. Variable-length order
 * lists end either at the end of the line or at an empty padding token, and loaders stop at the
 * first empty token.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.IO.Compression;
using System.Reactive.Linq;
using System.Text;
using briribex.co2;
using briribex.api;
using briribex.config;

namespace briribex.history {
    public static class FileUtils {


        /// <summary>
        /// Writes one row per level with its s_points as time,size pairs, overwriting the file. The
        /// header width comes from the longest s_points list, and shorter rows get ',,' for each
        /// missing point so every row has the same column count. For example, lists of 3 and 1
        /// points give level_num plus six columns, and the second row ends with two ',,' pads.
        /// </summary>
        public static void save_splines(List<LevelInfo> quote_info, string file_name) {
            var max_length = 0;
            var sbh = new StringBuilder();
            foreach(var qi in quote_info) {
                if(qi.s_points.Count > max_length) {
                    max_length = qi.s_points.Count;
                }
            }
            sbh.Append("level_num");
            for(var i=0;i<max_length;i++) {
                sbh.Append($",time{i},size{i}");
            }
            using(var sr = new StreamWriter(file_name, false, Encoding.Default)) {
                sr.WriteLine(sbh);
                foreach(var qi in quote_info) {
                    var sb = new StringBuilder();
                    sb.Append($"{qi.level_num}");
                    var n = qi.s_points.Count;
                    for (var i = 0; i < max_length; i++) {
                        if (i < n) {
                            var p = qi.s_points[i];
                            sb.Append(FormattableString.Invariant($",{p.time},{p.size}"));
                        }
                        else {
                            sb.Append($",,");
                        }
                    }

                    sr.WriteLine(sb);
                }
            }
        }
        
        /// <summary>
        /// Mbo
        /// </summary>
        
        public static void save_bests_mbo(IEnumerable<BestsRowMbo> bests_mbo, string file_name) {
            // Overwrites file_name with the header and one row per item, in the order
            // load_bests_mbo indexes. Doubles are formatted invariantly, so they keep a '.'
            // decimal point that the loader's invariant parse accepts.
            using(var sr = new StreamWriter(file_name, false, Encoding.Default)) {
                sr.WriteLine("time,packet_time,ask_price,ask_exp,ask_order_count,ask_order_size_sum,ask_order_size_avg,ask_max_order_size,ask_first_bin_count,ask_histogram_variance,ask_float_price,bid_price,bid_exp,bid_order_count,bid_order_size_sum,bid_order_size_avg,bid_max_order_size,bid_first_bin_count,bid_histogram_variance,bid_float_price");
                foreach(var bests_mbo_item in bests_mbo) {
                    // The row is built from four pieces only to keep lines short. Concatenated,
                    // they give the 20 values in header order.
                    var line = FormattableString.Invariant($"{bests_mbo_item.time:o},{bests_mbo_item.packet_time:o},{bests_mbo_item.ask_price},{bests_mbo_item.ask_exp},{bests_mbo_item.ask_order_count},{bests_mbo_item.ask_order_size_sum},") +
                        FormattableString.Invariant($"{bests_mbo_item.ask_order_size_avg},{bests_mbo_item.ask_max_order_size},{bests_mbo_item.ask_first_bin_count},{bests_mbo_item.ask_histogram_variance},{bests_mbo_item.ask_float_price},") +
                        FormattableString.Invariant($"{bests_mbo_item.bid_price},{bests_mbo_item.bid_exp},{bests_mbo_item.bid_order_count},{bests_mbo_item.bid_order_size_sum},{bests_mbo_item.bid_order_size_avg},") +
                        FormattableString.Invariant($"{bests_mbo_item.bid_max_order_size},{bests_mbo_item.bid_first_bin_count},{bests_mbo_item.bid_histogram_variance},{bests_mbo_item.bid_float_price}");
                    sr.WriteLine(line);
                }
            }
        }


        /// <summary>
        /// Reads the whole file into memory. Every row needs at least 20 comma-separated tokens, or
        /// indexing throws. Doubles are parsed with the invariant culture, the same as they were
        /// formatted.
        /// </summary>
        public static List<BestsRowMbo> load_bests_mbo(string file_name) {
            var rvs = new List<BestsRowMbo>();
            using(var sr = new StreamReader(file_name, Encoding.Default)) {
                // Discards the header. For an empty file EndOfStream is then true and the result
                // is an empty list.
                sr.ReadLine();
                while(!sr.EndOfStream) {
                    var line = sr.ReadLine();
                    if(line == null) {
                        continue;
                    }
                    var toks = line.Split(',');
                    // Parsing an 'o' string that ends in Z gives local time, and ToUniversalTime
                    // converts it back to UTC. A string without an offset is treated as local
                    // time.
                    var rv = new BestsRowMbo {
                        time = DateTime.Parse(toks[0]).ToUniversalTime(),
                        packet_time = DateTime.Parse(toks[1]).ToUniversalTime(),
                        ask_price = long.Parse(toks[2]),
                        ask_exp = Int32.Parse(toks[3]),
                        ask_order_count = uint.Parse(toks[4]),
                        ask_order_size_sum = long.Parse(toks[5]),
                        ask_order_size_avg = double.Parse(toks[6], CultureInfo.InvariantCulture),
                        ask_max_order_size = long.Parse(toks[7]),
                        ask_first_bin_count = Int32.Parse(toks[8]),
                        ask_histogram_variance = double.Parse(toks[9], CultureInfo.InvariantCulture),
                        ask_float_price = double.Parse(toks[10], CultureInfo.InvariantCulture),
                        bid_price = long.Parse(toks[11]),
                        bid_exp = Int32.Parse(toks[12]),
                        bid_order_count = uint.Parse(toks[13]),
                        bid_order_size_sum = long.Parse(toks[14]),
                        bid_order_size_avg = double.Parse(toks[15], CultureInfo.InvariantCulture),
                        bid_max_order_size = long.Parse(toks[16]),
                        bid_first_bin_count = Int32.Parse(toks[17]),
                        bid_histogram_variance = double.Parse(toks[18], CultureInfo.InvariantCulture),
                        bid_float_price = double.Parse(toks[19], CultureInfo.InvariantCulture)
                    };
                    rvs.Add(rv);
                }
            }

            return rvs;
        }

        /// <summary>
        /// Creates or truncates the file and writes only the header. Call it once before
        /// save_mbo_orders, which only appends, because load_mbo_orders discards the first line.
        /// </summary>
        public static void save_orders_mbo_header(string file_name) {
            using(var sr = new StreamWriter(file_name, false, Encoding.Default)) {
                sr.WriteLine("time,packet_time");
            }
        }

        /// <summary>
        /// Appends one line per row: the two times, then one qty,id,priority triple per order, with
        /// no padding, so line lengths vary. An empty order list leaves just the two times. If the
        /// file was not started with save_orders_mbo_header, it is created here and its first data
        /// row will be skipped on load.
        /// </summary>
        public static void save_mbo_orders(IEnumerable<BestsRowMboWithOrders> cashed_rows, string file_name) {
            using (var sr = new StreamWriter(file_name, true, Encoding.Default)) {

                foreach(var cashed_row in cashed_rows) {
                    var sb = new StringBuilder();
                    var time_pack = $"{cashed_row.time:o},{cashed_row.packet_time:o}";
                    sb.Append(time_pack);
                    foreach (var order in cashed_row.orders) {
                        sb.Append($",{order.qty},{order.id},{order.priority}");
                    }
                    sr.WriteLine(sb);
                }
            }
        }
        
        /// <summary>
        /// Yields rows lazily. The file opens when enumeration starts and stays open until
        /// enumeration ends or the enumerator is disposed. Each new enumeration rereads the file,
        /// and parse errors surface during iteration, not at the call.
        /// </summary>
        public static IEnumerable<BestsRowMboWithOrders> load_mbo_orders(string file_name) {
            using(var stream_reader = new StreamReader(file_name, Encoding.Default)) {
                stream_reader.ReadLine();
                
                while(!stream_reader.EndOfStream) {
                    var line = stream_reader.ReadLine();
                    if(line == null) {
                        continue;
                    }
                    var tokens = line.Split(',');
                    
                    var rv = new BestsRowMboWithOrders {
                        time = DateTime.Parse(tokens[0]).ToUniversalTime(),
                        packet_time = DateTime.Parse(tokens[1]).ToUniversalTime()
                    };

                    var orders = new List<OrderIdWithQty>();

                    // Reads triples from token 2 onward. For a line with 8 tokens, index takes 2
                    // and 5, giving two orders, and stops at 8. A trailing empty token ends the
                    // list. An incomplete final triple throws on indexing.
                    for(var index=2;index<tokens.Length;index+=3) {
                        if(tokens[index]=="") {
                            break;
                        }
                        var order = new OrderIdWithQty
                        {
                                qty = uint.Parse(tokens[index]),
                            id = ulong.Parse(tokens[index+1]),
                            priority = ulong.Parse(tokens[index+2])
                        };
                        orders.Add(order);
                    }

                    rv.orders = orders;
                    yield return rv;
                }
            }
        }

        /// <summary>
        /// Overwrites the file, using the column order that load_bests_mbp reads as tokens 0 to 9.
        /// </summary>
        public static void save_bests_mbp(IEnumerable<BestsRowMbp> bests_mbp, string file_name) {
            using(var sr = new StreamWriter(file_name, false, Encoding.Default)) {
                sr.WriteLine("time,packet_time,ask_mn,ask_exp,ask_price,ask_size,bid_mn,bid_exp,bid_price,bid_size");
                foreach(var bests_mbp_item in bests_mbp) {
                    var line = FormattableString.Invariant($"{bests_mbp_item.time:o},{bests_mbp_item.packet_time:o},{bests_mbp_item.ask_mn},{bests_mbp_item.ask_exp},{bests_mbp_item.ask_price},{bests_mbp_item.ask_size},") +
                               FormattableString.Invariant($"{ bests_mbp_item.bid_mn},{ bests_mbp_item.bid_exp},{ bests_mbp_item.bid_price},{ bests_mbp_item.bid_size}");
                    sr.WriteLine(line);
                }
            }
        }


        /// <summary>
        /// Sizes are parsed as uint before widening to long, so a negative or larger-than-uint size
        /// throws.
        /// </summary>
        public static List<BestsRowMbp> load_bests_mbp(string file_name) {
            var rvs = new List<BestsRowMbp>();
            using(var sr = new StreamReader(file_name, Encoding.Default)) {
                sr.ReadLine();
                while(!sr.EndOfStream) {
                    var line = sr.ReadLine();
                    if(line == null) {
                        continue;
                    }
                    var toks = line.Split(',');
                    var rv = new BestsRowMbp {
                        time = DateTime.Parse(toks[0]).ToUniversalTime(),
                        packet_time =DateTime.Parse(toks[1]).ToUniversalTime(),
                        ask_mn = long.Parse(toks[2]),
                        ask_exp = Int32.Parse(toks[3]),
                        ask_price = double.Parse(toks[4], CultureInfo.InvariantCulture),
                        ask_size = uint.Parse(toks[5]),
                        bid_mn = long.Parse(toks[6]),
                        bid_exp = Int32.Parse(toks[7]),
                        bid_price = double.Parse(toks[8], CultureInfo.InvariantCulture),
                        bid_size = uint.Parse(toks[9])
                    };
                    rvs.Add(rv);
                }
            }

            return rvs;
        }



        /// <summary>
        /// Writes eight LevelInfo fields per row, with times in 'o' format and prices invariant.
        /// s_points is not written here; save_splines stores it separately.
        /// </summary>
        public static void save_infos(IEnumerable<LevelInfo> quote_info, string file_name) {
            using(var sr = new StreamWriter(file_name, false, Encoding.Default)) {
                sr.WriteLine("level_num,s_time,e_time,prev_best,price,next_best,length,row_num");
                foreach(var qi in quote_info) {
                    var line = FormattableString.Invariant($"{qi.level_num},{qi.s_time:o},{qi.e_time:o},{qi.prev_best},") +
                            FormattableString.Invariant($"{qi.price},{qi.next_best},{qi.length},{qi.row_num}");
                    sr.WriteLine(line);
                }
            }
        }

        
        /// <summary>
        /// Only the eight saved fields are set. Every other LevelInfo member keeps whatever a new
        /// LevelInfo holds.
        /// </summary>
        public static List<LevelInfo> load_infos(string file_name) {
            var rvs = new List<LevelInfo>();
            using (var sr = new StreamReader(file_name, Encoding.Default)) {
                sr.ReadLine();
                while (!sr.EndOfStream)
                {
                    var line = sr.ReadLine();
                    if (line == null) {
                        continue;
                    }
                    var toks = line.Split(',');
                    var rv = new LevelInfo {
                        level_num = int.Parse(toks[0]),
                        s_time = DateTime.Parse(toks[1]).ToUniversalTime(),
                        e_time = DateTime.Parse(toks[2]).ToUniversalTime(),
                        prev_best = double.Parse(toks[3], CultureInfo.InvariantCulture),
                        price = double.Parse(toks[4], CultureInfo.InvariantCulture),
                        next_best = double.Parse(toks[5], CultureInfo.InvariantCulture),
                        length = int.Parse(toks[6]),
                        row_num = int.Parse(toks[7])
                    };
                    rvs.Add(rv);
                }
            }
            return rvs;
        }


        /// <summary>
        /// Uses the same padding scheme as save_splines. Header columns come from the trade with
        /// the most orders, and each shorter row gets ',,' per missing pair, which load_trades
        /// treats as the end of the list. For example, trades with 2 and 0 orders give
        /// qty0,id0,qty1,id1, and the second row ends with ',,,,'. Only qty and id are written, not
        /// priority.
        /// </summary>
        public static void save_trades(List<TradeRow> trades, string file_name) {
            var max_length = 0;
            var sbh = new StringBuilder();
            foreach(var t in trades) {
                if(t.orders.Count > max_length) {
                    max_length = t.orders.Count;
                }
            }
            sbh.Append("transact_time,packet_time,mantissa,exponent,price,size,aggressor_side");
            for(var i=0;i<max_length;i++) {
                sbh.Append($",qty{i},id{i}");
            }
            using(var sr = new StreamWriter(file_name, false, Encoding.Default)) {
                sr.WriteLine(sbh);
                foreach(var t in trades) {
                    var sb = new StringBuilder();
                    var time_pack = FormattableString.Invariant($"{t.transact_time:o},{t.packet_time:o},{t.mantissa},{t.exponent},{t.price}");
                    sb.Append(time_pack);
                    // The enum is written as its ToString text, which load_trades reads back with
                    // Enum.TryParse.
                    sb.Append($",{t.size},{t.aggressor_side}");
                    var j = 0;
                    foreach (var order in t.orders) {
                        var so = $",{order.qty},{order.id}";
                        sb.Append(so);
                        j++;
                    }
                    for (var i = j; i < max_length; i++) {
                        sb.Append($",,");
                    }

                    sr.WriteLine(sb);
                }
            }
        }

        /// <summary>
        /// A line whose seventh token does not parse as an AggressorSide is dropped without any
        /// report. Otherwise orders are read as qty,id pairs, and priority stays at its default.
        /// </summary>
        public static List<TradeRow> load_trades(string file_name) {
            var rvs = new List<TradeRow>();
            using(var sr = new StreamReader(file_name, Encoding.Default)) {
                sr.ReadLine();
                while(!sr.EndOfStream) {
                    var line = sr.ReadLine();
                    if(line == null) {
                        continue;
                    }
                    var toks = line.Split(',');
                    var rv = new TradeRow {
                        transact_time = DateTime.Parse(toks[0]).ToUniversalTime(),
                        packet_time =DateTime.Parse(toks[1]).ToUniversalTime(),
                        mantissa = long.Parse(toks[2]),
                        exponent = Int32.Parse(toks[3]) ,
                        price = double.Parse(toks[4], CultureInfo.InvariantCulture),
                        size = uint.Parse(toks[5])
                    };
                    AggressorSide aggr;
                    if (Enum.TryParse(toks[6], out aggr))
                    {
                        rv.aggressor_side = aggr;
                        var orders = new List<OrderIdWithQty>();
                        // Pairs start at token 7. With 11 tokens, i takes 7 and 9 and then stops
                        // at 11. If token 9 is empty padding, reading stops after the first pair.
                        for (var i = 7; i < toks.Length; i += 2)
                        {
                            if (toks[i] == "")
                            {
                                break;
                            }

                            var order = new OrderIdWithQty
                            {
                                qty = uint.Parse(toks[i]),
                                id = ulong.Parse(toks[i + 1])
                            };
                            orders.Add(order);
                        }

                        rv.orders = orders;
                        rvs.Add(rv);
                    }
                }
            }

            return rvs;
        }


        /// <summary>
        /// Reads a tab-separated file with a header line. Token 1 is the time, tokens 5 and 6 are
        /// averaged into price, and token 8 is the volume. Here the doubles and the time are parsed
        /// with the current culture, and the time is not converted to UTC.
        /// </summary>
        public static List<VolumeItem> load_volumes_CDP(string file_name)
        {
            var r_v = new List<VolumeItem>();
            using (var sr = new StreamReader(file_name, Encoding.Default))
            {
                sr.ReadLine();

                

                while (!sr.EndOfStream)
                {
                    var line = sr.ReadLine();
                    if (line == null)
                    {
                        continue;
                    }

                    var toks = line.Split('\t');

                    var bid = double.Parse(toks[5]);
                    var offer = double.Parse(toks[6]);
                    // The price is the midpoint of the two values; for example, 100.5 and 101.5
                    // give 101.0.
                    var vol_item = new VolumeItem
                    {
                        transact_time = DateTime.Parse(toks[1]),
                        price = (bid + offer) / 2,
                        volume = int.Parse(toks[8])
                    };
                    r_v.Add(vol_item);
                }

               
            }
            return r_v;
        }


        /// <summary>
        /// Chains one Co2DataStream per .bz2 file under the configured data path into a single lazy
        /// sequence, in the order GetFiles returns, which is not guaranteed to be sorted. It
        /// returns null when no file matches. Nothing is read until the result is enumerated.
        /// </summary>
        public static IEnumerable<HistoryRow> hours_to_day(string sec_def, string folder)
        {
            
            var di = new DirectoryInfo(pelvario.config.Configuration.get<briribex.config.System>().data_path + folder ?? "");

            var file_names = di.GetFiles("*.bz2");

            
            IEnumerable<HistoryRow> rvs = null;

            foreach (var file_name in file_names)
            {
                var hs = file_name.Name;
                // The stream gets the folder joined to the file name with '/'. A null sec_def
                // becomes an empty string.
                var stream = new Co2DataStream(folder+"/"+hs, sec_def ?? "", SecurityType.Future);

                // The first stream seeds the sequence, and later ones are appended with Concat.
                if (rvs == null)
                {
                    rvs = stream;
                }
                else
                {
                    rvs = rvs.Concat(stream);
                }
            }

            return rvs;
        }

        

        /// <summary>
        /// start_id sets the mode. With 0, the file is overwritten, gets a header, and ids start at
        /// 1. Any other value appends without a header and continues after it; for example,
        /// start_id 100 makes the first new id 101. A continuing caller must pass the last id
        /// already written.
        /// </summary>
        public static void save_web_api_time_bars(string file_name, IEnumerable<HistoryTimeBar> time_bars,int start_id=0)
        {
            var id = start_id;
            var should_append = id != 0;
            using (var sr = new StreamWriter(file_name, should_append, Encoding.Default))
            {
                if (!should_append)
                {
                    sr.WriteLine("id,time,open,high,low,close,vol");
                }

                foreach (var hs in time_bars)
                {
                    // Columns are id,time,open,high,low,close,vol, which
                    // load_volumes_web_api_time_bars reads by position.
                    var line = FormattableString.Invariant($"{++id},{hs.TimeStamp.ToDateTime():o},{hs.Open},{hs.High},") +
                               FormattableString.Invariant($"{hs.Low},{hs.Close},{hs.Volume}");
                    sr.WriteLine(line);
                }
            }
        }
        /// <summary>
        /// Reads files in the save_web_api_time_bars layout. Lines with fewer than seven tokens are
        /// logged through the optional logger and skipped rather than throwing.
        /// </summary>
        public static List<VolumeItem> load_volumes_web_api_time_bars(string file_name,
            DateTime? start_date =null, LoggerContext? logger = null)
        {
            var r_v = new List<VolumeItem>();
            
            using (var sr = new StreamReader(file_name, Encoding.Default))
            {
                sr.ReadLine();

                

                while (!sr.EndOfStream)
                {
                    var line = sr.ReadLine();
                    if (line == null)
                    {
                        continue;
                    }

                    var toks = line.Split(',');
                    if (toks.Length < 7)
                    {
                        logger?.error($" File utils: tokens number mismatch in loading time bars.");
                        continue;
                    }

                    var transact_time = DateTime.Parse(toks[1]).ToUniversalTime();
                    // A lifted comparison: when start_date is null it is false, so no row is
                    // skipped. Otherwise rows strictly before start_date are dropped. DateTime
                    // comparison ignores Kind, so start_date should be given in UTC.
                    if (transact_time < start_date)
                    {
                        continue;
                    }

                    // Tokens 2 and 3 are averaged; for example, 10.0 and 12.0 give a price of
                    // 11.0. Volume comes from token 6.
                    var bid = double.Parse(toks[2], CultureInfo.InvariantCulture);
                    var offer = double.Parse(toks[3], CultureInfo.InvariantCulture);
                    var vol_item = new VolumeItem
                    {
                        transact_time = transact_time,
                        price = (bid + offer) / 2,
                        volume = int.Parse(toks[6])
                    };
                    r_v.Add(vol_item);
                }

                
            }
            return r_v;
        }

        /// <summary>
        /// When append is false, the file is recreated with a header. When it is true, rows are
        /// added with no header. The first write to a new file must therefore use false, or
        /// load_quote_list drops the first row as a header.
        /// </summary>
        public static void save_quotes_list(IEnumerable<QuotePoint> quote_points, string file_name, bool append)
        {
            using (var sr = new StreamWriter(file_name, append, Encoding.Default))
            {
                if (!append)
                {
                    sr.WriteLine("time,ask_mantissa,ask_exponent,bid_mantissa,bid_exponent");
                }

                foreach (var qp in quote_points)
                {
                    var line = $"{qp.time:o},{qp.ask_mantissa},{qp.ask_exponent}," +
                               $"{qp.bid_mantissa},{qp.bid_exponent}";
                    sr.WriteLine(line);
                }
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when the file does not exist, so callers must check for
        /// it. A file holding only the header yields an empty list.
        /// </summary>
        public static IEnumerable<QuotePoint> load_quote_list(string file_name)
        {
            var rvs = new List<QuotePoint>();
            if (!File.Exists(file_name))
            {
                return null;
            }
            using (var sr = new StreamReader(file_name, Encoding.Default))
            {
                sr.ReadLine();
                while (!sr.EndOfStream)
                {
                    var line = sr.ReadLine();
                    if (line == null)
                    {
                        continue;
                    }

                    var toks = line.Split(',');
                    var qp = new QuotePoint
                    {
                        time = DateTime.Parse(toks[0]).ToUniversalTime(),
                        ask_mantissa = long.Parse(toks[1]),
                        ask_exponent = Int32.Parse(toks[2]),
                        bid_mantissa = long.Parse(toks[3]),
                        bid_exponent = Int32.Parse(toks[4])
                    };
                    rvs.Add(qp);
                }
            }
            return rvs;
        }

        /// <summary>
        /// Follows the same append and header rule as save_quotes_list, with three columns.
        /// </summary>
        public static void save_trades_list(IEnumerable<TradePoint> trade_points, string file_name, bool append) {
            using(var sr = new StreamWriter(file_name, append, Encoding.Default)) {
                if (!append) {
                    sr.WriteLine("time,mantissa,exponent");
                }
                foreach(var tp in trade_points) {
                    var line = $"{tp.time:o},{tp.mantissa},{tp.exponent}";
                    sr.WriteLine(line);
                }
            }
        }

        /// <summary>
        /// Unlike load_quote_list, a missing file throws from the StreamReader constructor.
        /// </summary>
        public static IEnumerable<TradePoint> load_trade_list(string file_name) {
            var rvs = new List<TradePoint>();
            using(var sr = new StreamReader(file_name, Encoding.Default)) {
                sr.ReadLine();
                while(!sr.EndOfStream) {
                    var line = sr.ReadLine();
                    if(line == null) {
                        continue;
                    }

                    var toks = line.Split(',');
                    var tp = new TradePoint {
                        time =DateTime.Parse(toks[0]).ToUniversalTime(),
                        mantissa = long.Parse(toks[1]),
                        exponent = Int32.Parse(toks[2])
                    };
                    rvs.Add(tp);
                }
            }
            return rvs;
        }

        /// <summary>
        /// Maps each tab-separated line to one character by comparing token 2 with token 5. It
        /// gives '0' when the first is greater and '1' otherwise, so equal values give '1'. Values
        /// use the current culture.
        /// </summary>
        public static IEnumerable<char> load_range_bars_to_chars(string file_name) {
            var rvs = new List<char>();
            using(var sr = new StreamReader(file_name,Encoding.Default)) {
                sr.ReadLine();
                while(!sr.EndOfStream) {
                    var line = sr.ReadLine();
                    if (line == null) {
                        continue;
                    }

                    var toks = line.Split('\t');
                    var open = double.Parse(toks[2]);
                    var close = double.Parse(toks[5]);
                    rvs.Add(((open>close) ? '0': '1'));
                }
                return rvs;
            }
        }
        /// <summary>
        /// Writes an n-by-m matrix with rows and columns labelled by their index in binary, plus a
        /// final column holding each row's max minus min. Labels are padded to one less than the
        /// bit length of the dimension. For m = 8, '1000' has length 4, so labels run '000' to
        /// '111'. PadLeft never truncates, so for other sizes some labels are longer.
        /// </summary>
        public static void save_range_bars_matrix<T>(string file_name, T[,] matrix) {
            var n = matrix.GetLength(0);
            var m = matrix.GetLength(1);
            var len_m = Convert.ToString(m, 2).Length - 1;
            var len_n = Convert.ToString(n, 2).Length - 1;
            var sb = new StringBuilder();
            // Three spaces fill the corner cell above the row labels.
            sb.Append("   ");
            for(var i=0;i<m;i++) {
                var bit = Convert.ToString(i, 2);
                bit = bit.PadLeft(len_m, '0');
                sb.Append($",{bit}");
            }
            sb.Append($",maxDifference");
            using(var sw = new StreamWriter(file_name, false, Encoding.Default)) {
                sw.WriteLine(sb);
                for(var i=0;i<n;i++) {
                    var sb_item = new StringBuilder();
                    var bit = Convert.ToString(i, 2);
                    bit = bit.PadLeft(len_n, '0');
                    var min_diff = double.MaxValue;
                    var max_diff = double.MinValue;
                    sb_item.Append(bit);
                    for(var j=0;j<m;j++) {
                        var cur_probability = Convert.ToDouble(matrix[i, j]);
                        if (max_diff < cur_probability) {
                            max_diff = cur_probability;
                        }

                        if (min_diff > cur_probability) {
                            min_diff = cur_probability;
                        }
                        // Cells and the spread print with two decimals in the invariant culture,
                        // so 0.456 shows as 0.46. The spread itself is computed from the unrounded
                        // values.
                        sb_item.Append(FormattableString.Invariant($",{matrix[i,j]:F2}"));
                    }
                    sb_item.Append(FormattableString.Invariant($",{max_diff - min_diff:F2}"));
                    sw.WriteLine(sb_item);
                }
            }
        }
    }
}
