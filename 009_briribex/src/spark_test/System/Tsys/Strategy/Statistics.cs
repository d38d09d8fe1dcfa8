/*
 * Keeps every trade's profit-and-loss and pyramid size, and each update recomputes all figures
 * from that whole history. Until the first update the double figures stay NaN and the counts zero,
 * and to_csv prints them that way.
 */
using System.Collections.Generic;
using System.Linq;

namespace spark_test.System.Tsys.Strategy
{
    internal class Statistics
    {
        private double winners_pct { get; set; } = double.NaN;
        private double avg_pl_trade { get; set; } = double.NaN;
        private double max_loss { get; set; } = double.NaN;
        private double max_profit { get; set; } = double.NaN;
        private double median_loss { get; set; } = double.NaN;
        private double median_win { get; set; } = double.NaN;
        private List<double> trades_list { get; set; } = new List<double>();
        private List<long> pyramids_list { get; set; } = new List<long>();
        private int total_trades_num { get; set; }
        private int win_trades_num { get; set; }
        private long max_pyramid { get; set; }
        private long median_pyramid { get; set; }

        internal void update(double trade_pnl, long trade_pyramid)
        {
            trades_list.Add(trade_pnl);
            pyramids_list.Add(trade_pyramid);
            total_trades_num += 1;
            if (trade_pnl > 0) win_trades_num += 1;
            // The double cast avoids integer division: 2 winners out of 3 trades gives 0.666...,
            // not 0.
            winners_pct   = win_trades_num / (double) total_trades_num;
            avg_pl_trade  = trades_list.Count > 0 ? trades_list.Average() : 0;
            var sorted_neg_trades = trades_list.Where(trade => trade < 0).OrderBy(trade => trade).ToList();
            // Lower median: 4 sorted losses give index (4-1)/2 = 1, the second value; with none,
            // truncation gives 0, but the count check below keeps it from being read.
            var med_idx           = (sorted_neg_trades.Count - 1) / 2;
            median_loss = sorted_neg_trades.Count > 0 ? sorted_neg_trades[med_idx] : 0.0;
            // The ascending list starts with the most negative trade, so Min is the largest loss.
            max_loss    = sorted_neg_trades.Count > 0 ? sorted_neg_trades.Min() : 0.0;

            // Zero-result trades land here, so they feed max_profit and median_win, though
            // win_trades_num counts only trades above zero.
            var sorted_pos_trades = trades_list.Where(trade => trade >= 0).OrderBy(trade => trade).ToList();
            med_idx = (sorted_pos_trades.Count - 1) / 2;
            max_profit = sorted_pos_trades.Count > 0 ? sorted_pos_trades.Max() : 0.0;
            median_win = sorted_pos_trades.Count > 0 ? sorted_pos_trades[med_idx] : 0.0;

            var sorted_pyramids = pyramids_list.OrderBy(pyramid => pyramid).ToList();
            med_idx        = (sorted_pyramids.Count - 1) / 2;
            median_pyramid = sorted_pyramids.Count > 0 ? sorted_pyramids[med_idx] : 0;
            max_pyramid    = sorted_pyramids.Count > 0 ? sorted_pyramids[sorted_pyramids.Count - 1] : 0;
        }

        internal string to_csv() // for RAW csv output
        {
            return    $"{total_trades_num},{win_trades_num},{winners_pct},"
                      + $"{avg_pl_trade},{max_loss},{max_profit},"
                      + $"{median_loss},{median_win},{max_pyramid},{median_pyramid}";
        }
    }
}
