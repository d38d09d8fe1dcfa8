/*
 * Writes a history stream as a fixed-width CSV file: a '#' line with the security definition, one
 * header row, then one line per HistoryRow. Each line holds the row's sending and transact times,
 * followed by MBP columns and then MBO columns. dump builds the header and streams the rows
 * through build_mbp and build_mbo. Those two methods pad missing levels and orders with empty
 * fields, so each line has the header's 782 columns: 2 times, 60 MBP and 720 MBO.
 */
using System.Collections.Generic;
using System.Text;
using briribex.co2;

namespace briribex.history
{
    public class MarketDump
    {
        /// <summary>
        /// Caps the levels per side and the top orders per MBO level at 10; the header, the padding
        /// and the 782-column count all depend on it.
        /// </summary>
        private const int count = 10;

        readonly IEnumerable<HistoryRow> _data_stream;
        private readonly string _file_name;
        private readonly string _sec_def;

        public MarketDump(IEnumerable<HistoryRow> data_stream, string file_name, string sec_def)
        {
            _data_stream = data_stream;
            // The path is the configured data_path, then "//", then the name with ".csv" added.
            _file_name = pelvario.config.Configuration.get<briribex.config.System>().data_path + "//"
                                                        + file_name + ".csv";
            _sec_def = sec_def;
        }

        public void dump()
        {
            var headers = new StringBuilder();

            headers.Append("sending_time,transact_time");

            for (int i = 0; i < count; i++)
            {
                // Three columns per MBP level; for example, level 0 gives mbp_ask_mn0,
                // mbp_ask_exp0 and mbp_ask_size0.
                headers.Append(string.Format(",mbp_ask_mn{0},mbp_ask_exp{1},mbp_ask_size{2}", i, i, i));
            }

            for (int i = 0; i < count; i++)
            {
                headers.Append(string.Format(",mbp_bid_mn{0},mbp_bid_exp{1},mbp_bid_size{2}", i, i, i));
            }

            for (int i = 0; i < count; i++)
            {

                // Each MBO level has 6 level columns followed by 3 columns for each of 10 top
                // orders, which makes 36 per level.
                headers.Append(string.Format(",mbo_ask_price{0},mbo_ask_exp{1},mbo_ask_order_count{2},mbo_ask_order_size_sum{3},"
                                            + "mbo_ask_order_size_avg{0},mbo_ask_order_size_variance{1}", i, i, i, i));
                for (int j = 0; j < count; j++)
                {
                    headers.Append(string.Format(",ask{0}_top_order_priority{1},ask{2}_top_order_order_id{3},ask{4}_top_order_size{5}", i, j, i, j, i, j));
                }
            }

            for (int i = 0; i < count; i++)
            {
                headers.Append(string.Format(",mbo_bid_price{0},mbo_bid_exp{1},mbo_bid_order_count{2},mbo_bid_order_size_sum{3},"
                                            + "mbo_bid_order_size_avg{0},mbo_bid_order_size_variance{1}", i, i, i, i));

                for (int j = 0; j < count; j++)
                {
                    headers.Append(string.Format(",bid{0}_top_order_priority{1},bid{2}_top_order_order_id{3},bid{4}_top_order_size{5}", i, j, i, j, i, j));
                }
            }

            
            // The append flag is false, so an existing file is overwritten.
            using (var writer = new System.IO.StreamWriter(_file_name, false, System.Text.Encoding.Default))
            {
                writer.WriteLine("#" + _sec_def);
                writer.WriteLine(headers);

                foreach (var history_row in _data_stream)
                {
                    var sending_time = history_row.sending_time;
                    var transact_time = history_row.transact_time;

                    // The "o" format writes round-trip ISO 8601 times. No trailing comma is needed
                    // because the MBP and MBO blocks each start their fields with a comma.
                    var time_str = string.Format("{0:o},{1:o}", sending_time, transact_time);
                    var mbp = build_mbp(history_row);
                    var mbo = build_mbo(history_row);

                    writer.WriteLine(string.Format("{0}{1}{2}", time_str, mbp, mbo));
                }
            }        
        }

        /// <summary>
        /// Builds the 720 MBO fields: 10 ask levels and then 10 bid levels, each with 6 level
        /// fields and 30 top-order fields.
        /// </summary>
        private StringBuilder build_mbo(HistoryRow history_row)
        {
            var line = new StringBuilder();
            // A row without an MBO book gets 720 empty fields so its columns stay aligned with the
            // header.
            if (history_row.MboFixedBook == null)
            {
                for (int i = 0; i < count; i++)
                {
                    line.Append(",,,,,,");
                    for (int j = 0; j < count; j++)
                    {
                        line.Append(",,,");
                    }
                }
                for (int i = 0; i < count; i++)
                {
                    line.Append(",,,,,,");
                    for (int j = 0; j < count; j++)
                    {
                        line.Append(",,,");
                    }
                }
                return line;
            }

            var ask_size = history_row.MboFixedBook.Asks.Count;
            for (int i = 0; i < count; i++)
            {
                // Levels past the book's depth become 36 empty fields, and levels beyond the 10th
                // are not written.
                if (i < ask_size)
                {
                    MBOPriceLevel o = history_row.MboFixedBook.Asks[i];
                    string o_line = string.Format(",{0},{1},{2},{3},{4},{5}", o.Price, o.Exponent, o.OrderCount, o.OrderSizeSum, o.OrderSizeAvg, o.OrderSizeVariance);
                    line.Append(o_line);
                    // Top orders past the level's list are padded with three empty fields each.
                    var s_count = o.TopOrders.Count;
                    for (int j = 0; j < count; j++)
                    {
                        if (j < s_count)
                        {
                            var s = o.TopOrders[j];
                            var s_line = string.Format(",{0},{1},{2}", s.Priority, s.OrderId, s.Size);
                            line.Append(s_line);
                        }
                        else
                        {
                            line.Append(",,,");
                        }
                    }
                }
                else
                {
                    line.Append(",,,,,,");
                    for (int j = 0; j < count; j++)
                    {
                        line.Append(",,,");
                    }
                }
            }

            // The bid side uses the same layout and is written after all ten ask slots.
            var bid_size = history_row.MboFixedBook.Bids.Count;
            for (int i = 0; i < count; i++)
            {
                if (i < bid_size)
                {
                    MBOPriceLevel o = history_row.MboFixedBook.Bids[i];
                    string o_line = string.Format(",{0},{1},{2},{3},{4},{5}", o.Price, o.Exponent, o.OrderCount, o.OrderSizeSum, o.OrderSizeAvg, o.OrderSizeVariance);
                    line.Append(o_line);
                    var s_count = o.TopOrders.Count;
                    for (int j = 0; j < count; j++)
                    {
                        if (j < s_count)
                        {
                            var s = o.TopOrders[j];
                            var s_line = string.Format(",{0},{1},{2}", s.Priority, s.OrderId, s.Size);
                            line.Append(s_line);
                        }
                        else
                        {
                            line.Append(",,,");
                        }
                    }
                }
                else
                {
                    line.Append(",,,,,,");
                    for (int j = 0; j < count; j++)
                    {
                        line.Append(",,,");
                    }
                }
            }

            return line;
        }

        /// <summary>
        /// Builds the 60 MBP fields: 10 ask levels and then 10 bid levels, each written as
        /// mantissa, exponent and size.
        /// </summary>
        private StringBuilder build_mbp(HistoryRow history_row)
        {
            var line = new StringBuilder();
            // A row without a book gets 60 empty fields.
            if (history_row.Book == null)
            {
                for (int i = 0; i < count; i++)
                {
                    line.Append(",,,");
                }
                for (int i = 0; i < count; i++)
                {
                    line.Append(",,,");
                }
                return line;
            }

            // Example: a book with 3 ask levels writes 3 filled slots and 7 empty ones, while a
            // book deeper than 10 levels is cut at 10.
            var ask_size = history_row.Book.Asks.Count;
            for (int i = 0; i < count; i++)
            {
                if (i < ask_size)
                {
                    var level = history_row.Book.Asks[i];
                    var l_line = string.Format(",{0},{1},{2}", level.Mantissa, level.Exponent, level.Size);
                    line.Append(l_line);
                }
                else
                {
                    line.Append(",,,");
                }
            }
            var bid_size = history_row.Book.Bids.Count;
            for (int i = 0; i < count; i++)
            {
                if (i < bid_size)
                {
                    var level = history_row.Book.Bids[i];
                    var l_line = string.Format(",{0},{1},{2}", level.Mantissa, level.Exponent, level.Size);
                    line.Append(l_line);
                }
                else
                {
                    line.Append(",,,");
                }
            }
            return line;
        }
    }
}
