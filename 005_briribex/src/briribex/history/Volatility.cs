/*
 * Extracts quotes and trades from compressed tick files and derives variance and volatility series
 * from them. process_data_folder reads each .bz2 file for one security, splits rows into
 * top-of-book quotes and trades, and writes them to per-security CSV files that load_quotes and
 * load_trades read back. The *_variance_by_ticks methods turn those lists into squared relative
 * price changes. realized_variance sums them over a look-back window and realized_volatility takes
 * square roots. ticks_2_array and build_time_bars group the results by time of day or into bars.
 */
using QuickFix;
using System;
using System.Collections.Generic;
using System.Linq;
using briribex.api;
using briribex.config;
using pelvario.config;

namespace briribex.history
{
    public static class Volatility
    {
        public static void process_data_folder( string sec_def, string folder )
        {
            var data_path = Configuration.get<briribex.config.System>().data_path;
            var folder_name = data_path + folder;

            System.IO.Directory.CreateDirectory( data_path + "/VarianceData" );

            var save_file_name = data_path + "VarianceData/" + sec_def;
            var quotes_save_filename = save_file_name + "_quotes.csv";
            var trades_save_filename = save_file_name + "_trades.csv";

            var d = new System.IO.DirectoryInfo( @folder_name ?? "" );

            foreach( var file in d.GetFiles( "*.bz2" ) )
            {
                // The second argument is sec_def wrapped in ^ and $, a regular expression anchored
                // at both ends.
                var data_stream = new Co2DataStream( folder + "/" + file.Name, ( "^" + sec_def + "$" ) );

                var (quote_list, trade_list) = preprocess_ticks( data_stream );

                // Each call passes whether the target file already exists, so output from every
                // .bz2 file in the folder goes to the same two CSV names.
                FileUtils.save_quotes_list( quote_list, quotes_save_filename, System.IO.File.Exists( quotes_save_filename ) );
                FileUtils.save_trades_list( trade_list, trades_save_filename, System.IO.File.Exists( trades_save_filename ) );
            }
        }

        /// <summary>
        /// A single row can yield both a quote and a trade; a null stream returns a pair of nulls.
        /// </summary>
        private static (IList<QuotePoint> quote_list, IList<TradePoint> trade_list) preprocess_ticks(IEnumerable<HistoryRow> data_stream )
        {
            if( data_stream == null )
            {
                return ( null, null );
            }

            var quote_list = new List<QuotePoint>();
            var trade_list = new List<TradePoint>();

            foreach( var ticks in data_stream )
            {
                var time = ( DateTime )ticks.sending_time;
                if( ticks.Book != null && ticks.Book.Asks.Any() && ticks.Book.Bids.Any() )
                {
                    // The top of book is level 0; snapshots with an empty side are skipped.
                    var ask_mantissa = ticks.Book.Asks[ 0 ].Mantissa;
                    var ask_exponent = ticks.Book.Asks[ 0 ].Exponent;
                    var bid_mantissa = ticks.Book.Bids[ 0 ].Mantissa;
                    var bid_exponent = ticks.Book.Bids[ 0 ].Exponent;
                    var quote_point = new QuotePoint
                    {
                        time = time,
                        ask_mantissa = ask_mantissa,
                        ask_exponent = ask_exponent,
                        bid_mantissa = bid_mantissa,
                        bid_exponent = bid_exponent
                    };
                    quote_list.Add( quote_point );
                }
                if( ticks.Trade != null )
                {
                    var trade_mantissa = ticks.Trade.Mantissa;
                    var trade_exponent = ticks.Trade.Exponent;
                    var trade_point = new TradePoint()
                    {
                        time = time,
                        mantissa = trade_mantissa,
                        exponent = trade_exponent
                    };
                    trade_list.Add( trade_point );
                }
            }

            return ( quote_list: quote_list, trade_list );
        }

        public static IEnumerable<QuotePoint> load_quotes( string sec_def, string folder )
        {
            var filename = Configuration.get<briribex.config.System>().data_path + folder + "/" + sec_def + "_quotes.csv";
            return FileUtils.load_quote_list( filename );
        }

        public static IEnumerable<TradePoint> load_trades( string sec_def, string folder )
        {
            var filename = Configuration.get<briribex.config.System>().data_path + folder + "/" + sec_def + "_trades.csv";
            return FileUtils.load_trade_list( filename );
        }

        /// <summary>
        /// Pairs each trade with the first quote whose time is not earlier than the trade's, or
        /// with the last quote when there is none. The pointer only moves forward, so both inputs
        /// must be in time order for the match to hold. With quotes at 10, 20 and 30 and trades at
        /// 15 and 35, the result is the quotes at 20 and 30.
        /// </summary>
        public static IEnumerable<QuotePoint> zipper( IEnumerable<TradePoint> trades, IList<QuotePoint> quotes )
        {
            var results = new List<QuotePoint>();
            var p_quote = 0;
            foreach( var trade in trades )
            {
                for( ; p_quote < quotes.Count - 1 && trade.time > quotes[ p_quote ].time; p_quote++ )
                { }
                var quote = quotes[ p_quote ];
                results.Add( quote );
            }
            return results;
        }

        /// <summary>
        /// Takes the square root of each variance value, evaluated lazily when the result is
        /// enumerated.
        /// </summary>
        public static IEnumerable<VariancePoint> realized_volatility( IEnumerable<VariancePoint> variance_list )
        {
            return variance_list.Select( item =>
                new VariancePoint()
                {
                    time = item.time,
                    value = Math.Sqrt( item.value )
                } );
        }

        /// <summary>
        /// Sums variance values over a trailing look_back_time window. prev_time is set once to the
        /// first point's time, so delta measures the time since the start. Until delta reaches
        /// look_back_time, values only accumulate; from then on each point emits the sum held so
        /// far, stamped with the previous point's time.
        /// </summary>
        public static IEnumerable<VariancePoint> realized_variance( TimeSpan look_back_time, IList<VariancePoint> variance_list )
        {
            var results = new List<VariancePoint>();

            DateTime? prev_time = null;
            var cur_variance = 0.0;

            foreach (var volatilityPoint in variance_list)
            {
                var cur_time = volatilityPoint.time;
                if (prev_time == null)
                {
                    prev_time = cur_time;
                }

                var delta = cur_time - prev_time;

                if (delta >= look_back_time)
                {
                    // IndexOf finds this same object by a linear scan, so each emission costs time
                    // in proportion to the list length.
                    var index = variance_list.IndexOf(volatilityPoint);
                    var point = new VariancePoint()
                    {
                        time = variance_list[index-1].time,
                        value = cur_variance
                    };
                    results.Add(point);

                    cur_variance = 0.0;
                    var cur_look_back_time = cur_time - look_back_time;


                    // Rebuilds the sum by walking back from the current point, itself included,
                    // until it reaches a time at or before the window start. With a 5-minute
                    // window and points at minutes 0, 2, 4 and 6, the point at 6 emits minute 4
                    // with the first three values summed, then sets the sum to the values at 2, 4
                    // and 6.
                    for (var j=variance_list.IndexOf(volatilityPoint); j>=0; j--)
                    {
                        if (variance_list[j].time > cur_look_back_time)
                        {
                            cur_variance += variance_list[j].value;
                        }
                        if (variance_list[j].time <= cur_look_back_time)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    cur_variance += volatilityPoint.value;
                }
            }
            return results;
        }

        /// <summary>
        /// Each quote after the first gives the squared relative change of the mid price, (ask +
        /// bid) / 2, against the previous quote; for example, 100 to 101 gives 0.0001. Zero changes
        /// add no point but still move the reference price. A null input returns null.
        /// </summary>
        public static IList<VariancePoint> quotes_variance_by_ticks( IEnumerable<QuotePoint> quote_list )
        {
            if( quote_list == null )
            {
                return null;
            }

            var prev_microprice = double.NaN;

            var results = new List<VariancePoint>();
            foreach( var quote in quote_list )
            {
                var time = ( DateTime )quote.time;
                var ask_mantissa = quote.ask_mantissa;
                var ask_exponent = quote.ask_exponent;
                var bid_mantissa = quote.bid_mantissa;
                var bid_exponent = quote.bid_exponent;
                var ask_price = ask_mantissa * Math.Pow( 10, ask_exponent );
                var bid_price = bid_mantissa * Math.Pow( 10, bid_exponent );
                var cur_microprice = ( ask_price + bid_price ) / 2;
                if( !double.IsNaN( prev_microprice ) )
                {
                    var volatility = Math.Pow( ( cur_microprice - prev_microprice ) / prev_microprice, 2 );
                    if( volatility > 0.0 )
                    {
                        var point = new VariancePoint()
                        {
                            time = time,
                            value = volatility
                        };
                        results.Add( point );
                    }
                }
                prev_microprice = cur_microprice;
            }
            return results;
        }

        /// <summary>
        /// Uses the same calculation as quotes_variance_by_ticks, applied to the trade price
        /// itself.
        /// </summary>
        public static IList<VariancePoint> trades_variance_by_ticks( IEnumerable<TradePoint> trade_list )
        {
            if( trade_list == null )
            {
                return null;
            }

            var prev_price = double.NaN;

            var results = new List<VariancePoint>();
            foreach( var trade in trade_list )
            {
                var time = ( DateTime )trade.time;
                var mantissa = trade.mantissa;
                var exponent = trade.exponent;
                var price = mantissa * Math.Pow( 10, exponent );
                if( !double.IsNaN( prev_price ) )
                {
                    var volatility = Math.Pow( ( price - prev_price ) / prev_price, 2 );
                    if( volatility > 0.0 )
                    {
                        var point = new VariancePoint()
                        {
                            time = time,
                            value = volatility
                        };
                        results.Add( point );
                    }
                }
                prev_price = price;
            }
            return results;
        }

        /// <summary>
        /// Maps a time to its bin number counted from start_day_time. Only the Hours and Minutes
        /// parts of the difference are used, so whole days and seconds are ignored: 1 h 35 min with
        /// 15-minute bins gives 95 / 15 = 6.
        /// </summary>
        private static int get_bin_num( DateTime bin_time, int one_bin_length, DateTime start_day_time )
        {
            var time_diff = bin_time - start_day_time;
            var minutes_diff = time_diff.Minutes;
            var hour_min = time_diff.Hours * 60 + minutes_diff;
            return hour_min / one_bin_length;
        }

        public static double[] ticks_2_array( IEnumerable<VariancePoint> rv_list, int one_bin_length, DateTime day_start_time )
        {
            // The 1440 minutes of a day are split into equal bins, 288 of them for 5-minute bins.
            // A bin keeps the value of the last point that falls in it, and bins with no point
            // stay 0.
            var number_of_bins = 1440 / one_bin_length;
            var results = new double[ number_of_bins ];

            foreach( var rv_point in rv_list )
            {
                var time = rv_point.time;
                var rv_value = rv_point.value;
                var bin_number = get_bin_num( time, one_bin_length, day_start_time );
                results[ bin_number ] = rv_value;
            }

            return results;
        }

        /// <summary>
        /// Groups points into consecutive bars: the first point of a bar sets open, and the last
        /// point before one outside the bar's limits sets close. The bar still open when the input
        /// ends is not added to the results. Only open and close are assigned.
        /// </summary>
        public static IEnumerable<TimeBar> build_time_bars( BarType bar_unit, int units_qty, IEnumerable<VariancePoint> variance_list )
        {
            var results = new List<TimeBar>();

            TimeBar time_bar = null;
            DateTime? bar_begin = null;
            DateTime? bar_end = null;
            var last_point = new VariancePoint();

            foreach (var point in variance_list)
            {
                if (time_bar == null)
                {
                    time_bar = new TimeBar();
                    (bar_begin, bar_end) = get_bar_limits(point.time, bar_unit, units_qty);
                    time_bar.open = point.value;
                    last_point = point;
                    continue;
                }

                if (bar_begin <= point.time && point.time < bar_end)
                {
                    last_point = point;
                    continue;
                }

                time_bar.close = last_point.value;
                results.Add(time_bar);
                time_bar = new TimeBar();

                (bar_begin, bar_end) = get_bar_limits(point.time, bar_unit, units_qty, 0);
                var shift = 0;
                while (bar_end <= point.time)
                {
                    (bar_begin, bar_end) = get_bar_limits(point.time, bar_unit, units_qty, ++shift);
                }
                time_bar.open = point.value;
                last_point = point;
            }

            return results;
        }

        /// <summary>
        /// Truncates time to the start of its minute, hour or day, then offsets it by shift bars of
        /// units_qty units. For BarType.Day with a time on the 14th, shift 0 and units_qty 2, the
        /// bar runs from midnight on the 14th to midnight on the 16th. Any other bar type returns
        /// nulls, and the comparisons in build_time_bars against null are false.
        /// </summary>
        private static (DateTime? bar_limit_begin, DateTime? bar_limit_end) get_bar_limits(DateTime time, BarType bar_unit, int units_qty, int shift = 0)
        {
            switch (bar_unit)
            {
                case BarType.Min:
                {
                    var min = time.Minute;
                    var hour_start = new DateTime(time.Year, time.Month, time.Day, time.Hour, 0, 0, 0);
                    var begin = hour_start.AddMinutes(min + shift * units_qty);
                    var end = hour_start.AddMinutes(min + (1 + shift) * units_qty);
                    return (begin, end);
                }
                case BarType.Hour:
                {
                    var hour = time.Hour;
                    var day_start = new DateTime(time.Year, time.Month, time.Day, 0, 0, 0, 0);
                    var begin = day_start.AddHours(hour + shift * units_qty);
                    var end = day_start.AddHours(hour + (1 + shift) * units_qty);
                    return (begin, end);
                }
                case BarType.Day:
                {
                    var day = time.Day;
                    var month_start = new DateTime(time.Year, time.Month, 1, 0, 0, 0, 0);
                    var begin = month_start.AddDays(day - 1 + shift * units_qty);
                    var end = month_start.AddDays(day - 1 + (1 + shift) * units_qty);
                    return (begin, end);
                }
            }
            return (null, null);
        }
    }
}
