/*
 * Tracks one strategy's simulated long and short entries for a single security and account, and
 * writes CSV reports: closed-trade results with running statistics, per-bar open trade equity
 * (OTE), and trade lists for study, both combined and for each range bar. Alongside this it holds
 * the position the exchange reports for the same account and security, fetched once at
 * construction and replaced whenever the position service raises position_changed. Price
 * differences become P&L in ticks by dividing by the instrument's TickSize. Every CSV writer opens
 * in append mode, so files grow across runs and each run adds its own header rows.
 */
using briribex;
using briribex.api.core;
using QUAREVIA;
using spark_test.System.Tsys.MarketData;
using spark_test.System.Tsys.Strategy;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Timers;

// ReSharper disable once CheckNamespace
namespace spark_test.System.Tsys.PositionService.Common {
    internal partial class Position {
        private readonly TimeZoneInfo _tz_info;
        /// <summary>
        /// _pnl is added to the summed OTE in each ote row to form the total column.
        /// </summary>
        private double _pnl;
        private double _slippage;
        private readonly string _tsys_name;
        private readonly IInstrument _security;
        private readonly StrategyConfig _strategy_config;
        private readonly string _results_file_name;
        private readonly string _ote_file_name;
        private readonly string _trades_file_name;

        /// <summary>
        /// save_trades_for_study treats an entry with size &gt; 0 as a buy and any other as a sell,
        /// and calculate_ote applies one formula to both lists, so the sign of size carries the
        /// direction.
        /// </summary>
        private readonly List<Trade> _short_entries = new List<Trade>();
        private readonly List<Trade> _long_entries = new List<Trade>();

        /// <summary>
        /// MinValue lets the first OTE console line print at once; after that, prints are at least
        /// 30 seconds apart.
        /// </summary>
        private DateTime _next_ote_print = DateTime.MinValue;
        private readonly TimeSpan _ote_print_interval = TimeSpan.FromSeconds(30);

        private readonly Statistics _stats = new Statistics();
        private readonly Logger _logger = Log.Testing;

        private bool _position_check_passed = true;
        private readonly TimeSpan _position_check_interval = TimeSpan.FromSeconds(5);
        private DateTime _position_check_timeout = DateTime.MinValue;

        // Position service variables
        private readonly IPositionService _position_service;
        /// <summary>
        /// On_position_changed replaces this reference whole through Interlocked.Exchange; readers
        /// copy the reference once before using it.
        /// </summary>
        private TsysPosition _position;
        private readonly PositionId _position_id;
        private readonly UInt32 _account_id;
        private bool _position_error = false;

        public Position(IPositionService position_service, StrategyConfig strategy_config, string tsys_name,
            string account_name, IInstrument security, string results_folder_name)
        {
            _strategy_config = strategy_config;
            _tsys_name = tsys_name;
            // FindSystemTimeZoneById throws TimeZoneNotFoundException on a system that does not
            // know this zone ID, so construction fails there.
            _tz_info = TimeZoneInfo.FindSystemTimeZoneById("Central Standard Time");
            _security = security;
            _results_file_name = results_folder_name + @"\results";
            _ote_file_name = results_folder_name + @"\ote";
            _trades_file_name = results_folder_name + @"\trades";

            // Write .csv header files
            write_files_headers();
            // The headers are written before the account lookup, so they are appended even when
            // the constructor then throws; one extra trades-file header is written for each
            // configured range bar.
            foreach (int range_b in _strategy_config.RangeBars)
            {
                write_files_headers(range_b);
            }

            _position_service = position_service;
            _account_id = _position_service.get_account_id(account_name);
            // An account ID of zero is rejected, so a Position never exists without a resolved
            // account.
            if (_account_id == 0)
            {
                throw new InvalidDataException($"Account {account_name} ID is zero");
            }
            _position_id = new PositionId() { account_id = _account_id, security_id = _security.Id };
            _position = _position_service.get_initial_position(_position_id);
            // The handler is attached only after the initial snapshot is stored, so any update it
            // receives replaces that snapshot.
            _position_service.position_changed += On_position_changed;
            init_position();
        }

        private void On_position_changed(object sender, PositionChangedEventArgs args)
        {
            // Only events for this position's account and security are applied; an event with a
            // null position_id is ignored.
            if (args.position_id != null && _position_id.account_id == args.position_id.account_id &&
                _position_id.security_id == args.position_id.security_id)
            {
                // The new snapshot is swapped in whole; nothing from the old one is merged.
                Interlocked.Exchange(ref _position, args.tsys_position);
            }
        }

        /// <summary>
        /// rb_range 0 writes the headers of the three base files; any other value writes only the
        /// trades header of that range's -RB file. The results header starts with a blank line and
        /// ends with a started_at column holding this run's UTC start time, which separates runs in
        /// the appended file.
        /// </summary>
        private void write_files_headers(int rb_range = 0)
        {
            if (rb_range == 0)
            {
                using (var rw1 = new StreamWriter(_results_file_name + ".csv", true, Encoding.Default))
                using (var rw2 = new StreamWriter(_ote_file_name + ".csv", true, Encoding.Default))
                using (var rw3 = new StreamWriter(_trades_file_name + ".csv", true, Encoding.Default))
                {
                    rw1.WriteLine("\n" +
                                  "entry_timestamp,exit_timestamp,entry_order_key,exit_order_key,entry_price,entry_slippage,exit_price,exit_slippage,entry_size,trade_size,entry_type,exit_type,milliseconds,pnl,slippage,pnl+slippage," +
                                  "total_trades_num,win_trades_num,winners_pct,avg_pl_trade,max_loss,max_profit,median_loss,median_win,max_pyramid,median_pyramid," +
                                  $"started_at_{DateTime.UtcNow:O}");
                    rw2.WriteLine("timestamp[UTC],bar_range,bar_start_time[CDT],bar_index,short_pos,short_ote,long_pos,long_ote,pnl,total");
                    rw3.WriteLine("entry_timestamp,exit_timestamp,entry_price,exit_price,trade_size,entry_type,exit_type,pl");

                }
            }
            else
            {
                using (var rw = new StreamWriter($@"{_trades_file_name}-RB{rb_range}.csv", true, Encoding.Default))
                {
                    rw.WriteLine("entry_timestamp,exit_timestamp,entry_price,exit_price,trade_size,entry_type,exit_type,pl");
                }
            }
        }

        /// <summary>
        /// Net exchange position: start-of-day plus intraday longs, minus start-of-day plus
        /// intraday shorts, with missing parts counted as 0. Example: sod long 3, day long 1 and
        /// day short 2 give 2. The cast truncates the double toward zero.
        /// </summary>
        private long exchange_position_size()
        {
            long size = 0;
            if (_position != null)
            {
                // The reference is copied once so a concurrent swap cannot mix sod and day values
                // from two snapshots.
                var position = _position;
                double long_positions = (position.sod?.long_pos ?? 0) + (position.day?.long_pos ?? 0);
                double short_positions = (position.sod?.short_pos ?? 0) + (position.day?.short_pos ?? 0);
                size = (long)(long_positions - short_positions);
            }
            return size;
        }

        public uint account_id() => _account_id;

        public bool has_long() => _long_entries.Count > 0;

        public bool has_short() => _short_entries.Count > 0;

        /// <summary>
        /// The highest bar range id trade entry acting as long
        /// </summary>
        public int long_max_bar() => _long_entries.Max(entry => entry.bar_range);
        
        /// <summary>
        /// The highest bar range id trade entry acting as short
        /// </summary>
        public int short_max_bar() => _short_entries.Max(entry => entry.bar_range);

        /// <summary>
        /// These are signed sums of entry sizes, and an empty list gives 0. The Max calls above
        /// instead throw InvalidOperationException when their list is empty.
        /// </summary>
        public long long_size() => _long_entries.Sum(entry => entry.size);

        public long short_size() => _short_entries.Sum(entry => entry.size);

        /// <summary>
        /// Writes one row per closed trade; only the last row of the batch gets the running
        /// statistics from _stats appended, filling the total_trades_num through median_pyramid
        /// columns of the header. Each trade is also echoed to the console with prices to three
        /// decimals.
        /// </summary>
        private void save_results(IReadOnlyList<TradeResult> trade_results)
        {
            using (var rw1 = new StreamWriter(_results_file_name + ".csv", true, Encoding.Default))
            {
                for (int i = 0; i < trade_results.Count; i++)
                {
                    var tr = trade_results[i];
                    string line;
                    if (i == trade_results.Count - 1)
                    {
                        line = $"{tr.entry.timestamp:o},{tr.exit.timestamp:o}," +
                               $"{tr.entry.order_key},{tr.exit.order_key}," +
                               $"{tr.entry.price},{tr.entry.slippage}," +
                               $"{tr.exit.price},{tr.exit.slippage}," +
                               $"{tr.entry.size},{tr.exit.size}," +
                               $"{tr.entry.bar_range},{tr.exit.bar_range}," +
                               $"{tr.duration},{tr.pnl},{tr.slippage},{tr.pnl + tr.slippage}," +
                               $"{_stats.to_csv()}";
                    }
                    else
                    {
                        line = $"{tr.entry.timestamp:o},{tr.exit.timestamp:o}," +
                               $"{tr.entry.order_key},{tr.exit.order_key}," +
                               $"{tr.entry.price},{tr.entry.slippage}," +
                               $"{tr.exit.price},{tr.exit.slippage}," +
                               $"{tr.entry.size},{tr.exit.size}," +
                               $"{tr.entry.bar_range},{tr.exit.bar_range}," +
                               $"{tr.duration},{tr.pnl},{tr.slippage},{tr.pnl + tr.slippage}";
                    }
                    rw1.WriteLine(line);
                    Console.WriteLine($"{DateTime.UtcNow:O}|{_tsys_name} trade {tr.entry.size}@{tr.entry.price:F3}/{tr.entry.slippage:F3} " +
                                      $"-> {tr.exit.size}@{tr.exit.price:F3}/{tr.exit.slippage:F3}, pl={tr.pnl:F3}");
                }
            }
        }

        /// <summary>
        /// rb_range 0 writes every trade to the base trades file; a non-zero value writes only the
        /// trades whose entry bar range matches, to the file with the -RB suffix.
        /// </summary>
        private void save_trades_for_study(IEnumerable<TradeResult> trade_results, int rb_range = 0)
        {
            var file_extension = string.Empty;
            if (rb_range != 0)
            {
                file_extension = $"-RB{rb_range}";
            }

            using (var rw = new StreamWriter($@"{_trades_file_name}{file_extension}.csv", true, Encoding.Default))
            {
                foreach (var tr in trade_results.Where(tr => (rb_range == 0 || rb_range == tr.entry.bar_range)).ToList())
                {
                    string entry_condition, exit_condition;
                    // A positive entry size is a long, so its entry uses the buy condition and its
                    // exit the sell exit; a zero or negative size uses the sell pair.
                    if (tr.entry.size > 0)
                    {
                        entry_condition = _strategy_config.BuyCondition;
                        exit_condition = _strategy_config.ExitSellCondition;
                    }
                    else
                    {
                        entry_condition = _strategy_config.SellCondition;
                        exit_condition = _strategy_config.ExitBuyCondition;
                    }

                    // pl=trade_size*(exit_price-entry_price)/tick_size
                    double pl = (tr.exit.price - tr.entry.price) * tr.entry.size / _security.TickSize;
                    // Timestamps are treated as UTC and written here in Central time, while the
                    // results file writes them unconverted in round-trip format.
                    var entry_timestamp = TimeZoneInfo.ConvertTimeFromUtc(tr.entry.timestamp, _tz_info);
                    var exit_timestamp = TimeZoneInfo.ConvertTimeFromUtc(tr.exit.timestamp, _tz_info);
                    var line = $"{entry_timestamp:yyyy-MM-dd HH:mm:ss.fff},{exit_timestamp:yyyy-MM-dd HH:mm:ss.fff}," +
                               $"{tr.entry.price},{tr.exit.price}," +
                               $"{tr.entry.size}," +
                               $"{entry_condition} RB{tr.entry.bar_range},{exit_condition} RB{tr.exit.bar_range},{pl}";
                    rw.WriteLine(line);
                }
            }
        }

        /// <summary>
        /// Computes open trade equity in ticks at the bar's close, summed separately for long and
        /// short entries, and each position as the sum of signed sizes. Example with TickSize 0.25:
        /// a long of 2 at 100 with Close 101 gives (101-100)*2/0.25 = 8; a short of -2 at 100 with
        /// Close 99 gives (99-100)*(-2)/0.25 = 8.
        /// </summary>
        public void calculate_ote(Bar bar)
        {
            double long_ote = 0.0;
            long long_pos = 0;
            foreach (var entry in _long_entries)
            {
                long_ote += (bar.Close - entry.price) * entry.size / _security.TickSize;
                long_pos += entry.size;
            }

            double short_ote = 0.0;
            long short_pos = 0;
            foreach (var entry in _short_entries)
            {
                short_ote += (bar.Close - entry.price) * entry.size / _security.TickSize;
                short_pos += entry.size;
            }

            // timestamp is the wall-clock time of the calculation, not the bar time, which is kept
            // separately in bar_start_time.
            var ote = new Ote()
            {
                timestamp = DateTime.UtcNow,
                bar_range = bar.Range,
                bar_start_time = bar.OpenTime,
                bar_index = bar.Index,
                short_pos = short_pos,
                short_ote = short_ote,
                long_pos = long_pos,
                long_ote = long_ote
            };
            save_ote(ote);
        }

        private void save_ote(Ote ote)
        {
            // Each call appends a row; the total column is short OTE plus long OTE plus realised
            // _pnl.
            using (var rw2 = new StreamWriter(_ote_file_name + ".csv", true, Encoding.Default))
            {
                rw2.WriteLine($"{ote.timestamp:o},{ote.bar_range},{ote.bar_start_time:o},{ote.bar_index}," +
                              $"{ote.short_pos},{ote.short_ote}," +
                              $"{ote.long_pos},{ote.long_ote},{_pnl}," +
                              $"{ote.short_ote + ote.long_ote + _pnl}");
            }
            var now = DateTime.UtcNow;
            // Console output is throttled to one line per 30 seconds and skipped while long_pos
            // and short_pos are both zero; a skipped call does not move the next print time.
            if (now > _next_ote_print
                && ((Math.Abs(ote.long_pos) + Math.Abs(ote.short_pos)) != 0))
            {
                Console.WriteLine($"{now:O}|{_tsys_name} ote +{ote.long_pos}=>{ote.long_ote:F3}, -{ote.short_pos}=>{ote.short_ote:F3}");
                _next_ote_print = now + _ote_print_interval;
            }
        }

        /// <summary>
        /// One side of a trade, entry or exit, as written to the results and trades CSVs; order_key
        /// stays empty unless it is set.
        /// </summary>
        private class Trade
        {
            public DateTime timestamp { get; set; }
            public double price { get; set; }
            public long size { get; set; }
            public int bar_range { get; set; }
            public double slippage { get; set; }
            public string order_key { get; set; } = string.Empty;
        }

        /// <summary>
        /// Pairs an entry with its exit; duration goes to the milliseconds column of the results
        /// file, and pnl plus slippage goes to a column of its own.
        /// </summary>
        private class TradeResult
        {
            public TradeResult(Trade entry, Trade exit, int duration, double pnl, double slippage)
            {
                this.entry = entry;
                this.exit = exit;
                this.duration = duration;
                this.pnl = pnl;
                this.slippage = slippage;
            }

            public Trade entry { get; set; }
            public Trade exit { get; set; }
            public int duration { get; set; }
            public double pnl { get; set; }
            public double slippage { get; set; }
        }

        /// <summary>
        /// One row of the ote CSV, before _pnl and the total are added.
        /// </summary>
        private class Ote
        {
            public DateTime timestamp { get; set; }
            public int bar_range { get; set; }
            public DateTime bar_start_time { get; set; }
            public int bar_index { get; set; }
            public long short_pos { get; set; }
            public double short_ote { get; set; }
            public long long_pos { get; set; }
            public double long_ote { get; set; }
        }
    }
}
