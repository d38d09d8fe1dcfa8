/*
 * Builds intraday volume profiles and VWAP traces from a list of VolumeItem rows loaded by one of
 * the load_ methods, which must run before any other method reads _volume_list. Rows are bucketed
 * by minute of day, 0 to 1439. The profiles average volumes per minute, over all days or one
 * weekday, and daily_volumes sums them per date. primary_slices turns a profile window into
 * integer slice sizes for a VwapOrder, fixed_slicer replays market rows alongside those slices,
 * and adjustment relates profile volume before the start to observed market volume. VwapOrder
 * records each slice and its running volume-weighted price.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace briribex.history
{
    /// <summary>
    /// Its bins fill in order through update; a call beyond num_bins throws
    /// IndexOutOfRangeException.
    /// </summary>
    public class VwapOrder
    {
        private int _current_bin;
        private readonly int[]    _slice_sizes;
        private readonly double[] _slice_prices;
        private readonly double[] _vwa_prices;

        public VwapOrder(DateTime s_time, int size, int num_bins)
        {
            start_time   = s_time;
            this.size = size;
            this.num_bins = num_bins;
            _current_bin = 0;
            _slice_prices = new double[num_bins];
            _slice_sizes = new int[num_bins];
            _vwa_prices = new double[num_bins];
        }

        /// <summary>
        /// Blends the previous running price with the new slice by size: update(10, 100) gives 100,
        /// then update(30, 104) gives (100*10 + 104*30)/40 = 103. Summing the whole _slice_sizes
        /// array works because unfilled bins still hold 0. From the second call on, all sizes being
        /// 0 gives 0/0, which is NaN.
        /// </summary>
        public void update(int slice_size, double slice_price)
        {
            double vw_prc;
            if (_current_bin > 0)
            {
                var prev_vw_prc = _vwa_prices[_current_bin - 1];
                var prev_size   = _slice_sizes.Sum();
                vw_prc = (prev_vw_prc * prev_size + slice_price * slice_size) / (prev_size + slice_size);
            }
            else
            {
                vw_prc = slice_price;
            }

            _vwa_prices[_current_bin]   = vw_prc;
            _slice_prices[_current_bin] = slice_price;
            _slice_sizes[_current_bin]  = slice_size;
            _current_bin ++;
        }
        public double[] vwa_prices => _vwa_prices;
        public DateTime start_time { get; }
        public int size { get; }
        public int num_bins { get; }
    }

    public class Vwap
    {
        /// <summary>
        /// One bin per minute of a day, matching get_bin_num's range of 0 to 1439.
        /// </summary>
        private const  int    num_of_bins = 1440;
        private readonly    string _file_name;
        private List<VolumeItem> _volume_list;
        private readonly LoggerContext _log;

        /// <summary>
        /// The data path and file name are joined without a separator, so any separator must come
        /// from the configured path; an empty name leaves _file_name null.
        /// </summary>
        public Vwap(string file_name="")
        {
            _log = new LoggerContext(Log.ADBridge, "Vwap", null);
            if ( !string.IsNullOrEmpty(file_name) )
            {
                var path = pelvario.config.Configuration.get<config.System>().data_path;
                _file_name = path + file_name;
            }
        }

        public List<VolumeItem> load_from_co2()
        {
            _volume_list = VolumeData.co2_volume_data(_file_name);
            return _volume_list;
        }

        public List<VolumeItem>load_from_cdp_input()
        {
            _volume_list = FileUtils.load_volumes_CDP(_file_name);
            return _volume_list;
        }

        /// <summary>
        /// An empty argument falls back to the constructor's file, and the loaded list replaces
        /// _volume_list.
        /// </summary>
        public List<VolumeItem> load_from_web_api(string file_name = "", DateTime? start_date = null)
        {
            var file = string.IsNullOrEmpty(file_name) ? _file_name : file_name;
            _volume_list = FileUtils.load_volumes_web_api_time_bars(file,start_date,_log);
            return _volume_list;
        }

        /// <summary>
        /// bin_time.Date.TimeOfDay is always zero, so this is the minute of day with seconds
        /// dropped, e.g. 13:45:30 gives 13*60+45 = 825.
        /// </summary>
        private int get_bin_num (DateTime bin_time)
        {
            var midnight = bin_time.Date.TimeOfDay;
            var time_span = bin_time.TimeOfDay - midnight;
            var mins = time_span.Minutes;
            return time_span.Hours*60 + mins;
        }

        /// <summary>
        /// Scans the whole list on each call and sets negative volumes to 0 on the shared items
        /// themselves, so later readers see the clamped values.
        /// </summary>
        private List<VolumeItem> volumes_by_bin(int bin_num)
        {
            var result = new List<VolumeItem>();
            foreach ( var v_item in _volume_list )
            {
                if ( get_bin_num(v_item.transact_time) == bin_num )
                {
                    if (v_item.volume < 0 ) { v_item.volume = 0; }
                    result.Add(v_item);
                }
            }
            return result;
        }

        /// <summary>
        /// Mean volume for each minute of day across every loaded row in that minute; minutes with
        /// no rows stay 0. This takes 1440 full scans of the list.
        /// </summary>
        public double[] avg_day_profile()
        {
            var result = new double[num_of_bins];
            for (var i = 0; i < num_of_bins; i++)
            {
                var vol_items = volumes_by_bin(i);
                if (vol_items.Count > 0)
                {
                    result[i] = vol_items.Average( n => n.volume );
                }
                else
                {
                    result[i] = 0;
                }
            }
            return result;
        }

        private List<VolumeItem> volumes_by_bin_and_weekday(DayOfWeek day_of_week, int bin_num)
        {
            var result = new List<VolumeItem>();
            foreach ( var v_item in _volume_list )
            {
                if (v_item.transact_time.DayOfWeek == day_of_week && get_bin_num(v_item.transact_time) == bin_num )
                {
                    if (v_item.volume < 0 ) { v_item.volume = 0; }
                    result.Add(v_item);
                }
            }
            return result;
        }

        /// <summary>
        /// Same as avg_day_profile but only over rows falling on the given weekday.
        /// </summary>
        public double[] week_day_profile(DayOfWeek day_of_week)
        {
            var result = new double[num_of_bins];
            for (var i = 0; i < num_of_bins; i++)
            {
                var vol_items = volumes_by_bin_and_weekday(day_of_week, i);
                if (vol_items.Count > 0)
                {
                    result[i] = vol_items.Average( n => n.volume );
                }
                else
                {
                    result[i] = 0;
                }
            }
            return result;
        }

        /// <summary>
        /// Assumes rows are sorted by time: consecutive rows with the same date are summed, so a
        /// date that reappears later starts a new item. Negative volumes count as 0 here without
        /// changing the rows. E.g. 5 and 7 on one day, then 3 on the next, gives 12 and 3.
        /// </summary>
        public List<VolumeItem> daily_volumes()
        {
            var result = new List<VolumeItem>();
            var current_date = DateTime.MinValue;
            VolumeItem daily_vol = null;
            foreach (var v in _volume_list)
            {
                var size = v.volume > 0 ? v.volume : 0;
                if (v.transact_time.Date != current_date)
                {
                    current_date = v.transact_time.Date;
                    // A day is added when the next date begins; the last day is added after the
                    // loop.
                    if ( daily_vol != null ) result.Add(daily_vol);
                    daily_vol = new VolumeItem { transact_time = current_date, volume = size };
                }
                else
                {
                    if ( daily_vol != null ) daily_vol.volume += size;
                }
            }
            if ( daily_vol != null ) result.Add(daily_vol);
            return result;
        }

        /// <summary>
        /// The result index is (int)DayOfWeek, so Sunday is 0 and Saturday 6; days absent from the
        /// input give 0.
        /// </summary>
        public static double[] weekdays_average(List<VolumeItem> daily_volumes)
        {
            var result = new double[7];
            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
            {
                var day_i = (int)day;
                var sub_set = daily_volumes.Where(v => v.transact_time.DayOfWeek == day).ToList();
                if (sub_set.Count > 0)
                {
                    result[day_i] = sub_set.Average(n => n.volume);
                }
                else
                {
                    result[day_i] = 0;
                }
            }

            return result;
        }

        /// <summary>
        /// Average throws InvalidOperationException on an empty list.
        /// </summary>
        public static double all_days_average(List<VolumeItem> daily_volumes) => daily_volumes.Average(n => n.volume);

        /// <summary>
        /// Skips rows with non-positive volume and returns, for each bin, the running VWAP, that
        /// row's price and its volume. E.g. volumes 0, then 5 at 10, then 15 at 12 give bins 10 and
        /// (50+180)/20 = 11.5. Running past the end, or having no matching row so that FindIndex
        /// gives -1, throws ArgumentOutOfRangeException.
        /// </summary>
        public (double[], double[], int[]) market_vwap(DateTime s_time, int num_bins)
        {
            
            var bins_to_trace = new double[num_bins];
            var prices = new double[num_bins];
            var volumes = new int[num_bins];
            double vol_numerator = 0;
            var vol_denominator = 0;

            // The window starts at the first row at or after s_time.
            var index = _volume_list.FindIndex(x => x.transact_time >= s_time);
            var i = 0;
            while (i < num_bins)
            {
                var vol_item = _volume_list[index + i];
                if (vol_item.volume <= 0)
                {
                    // Advancing index while i stays put makes the next read, index + i, land on
                    // the following row.
                    index ++;
                    continue;
                }
                vol_numerator += vol_item.volume * vol_item.price;
                vol_denominator += vol_item.volume;
                bins_to_trace[i] = vol_numerator / vol_denominator;
                prices[i] = vol_item.price;
                volumes[i] = vol_item.volume;
                i++;
            }

            return (bins_to_trace,prices,volumes);

        }

        /// <summary>
        /// Walks rows like market_vwap does, but skips only rows whose volume is exactly 0, so
        /// negative volumes are kept.
        /// </summary>
        private int[] market_volumes(DateTime s_time, int num_bins)
        {
            var volumes = new int[num_bins];
            var i = 0;
            var index = _volume_list.FindIndex(x => x.transact_time >= s_time);
            while (i < num_bins )
            {
                if (_volume_list[index + i].volume == 0)
                {
                    index ++;
                    continue;
                }
                volumes[i] = _volume_list[index + i].volume;
                i++;
            }
            return volumes;
        }


        /// <summary>
        /// Largest-remainder rounding: floor each share, then give the leftover units to the bins
        /// with the biggest fractional parts. E.g. proportions 0.5, 0.3 and 0.2 with size 7 give
        /// 3.5, 2.1 and 1.4, floored to 3, 2 and 1 with 1 left over, which goes to the 0.5
        /// fraction, giving 4, 2 and 1.
        /// </summary>
        private static int[] distribute_slices_by_bins(double[] proportion, int order_size)
        {
            var num_bins = proportion.Length;
            var res = new int[num_bins];
            var decimals = new double[num_bins];
            for (var k = 0; k < num_bins; k++)
            {
                var x = proportion[k] *order_size;
                res[k] = (int) Math.Floor(x);
                decimals[k] = x - Math.Floor(x);
            }
            var diff = order_size - res.Sum();
            var sorted_decimals = new double[num_bins];
            Array.Copy(decimals,sorted_decimals,num_bins);
            Array.Sort(sorted_decimals);
            for (var i = 1; i <= num_bins; i++)
            {
                if (diff <= 0)
                    break;
                var dec = sorted_decimals[num_bins-i];
                var index = Array.IndexOf(decimals, dec);
                res[index]++;
                diff--;
            }
            return res;
        }

        // profile = avg_day_profile | week_day_profile
        public int[] primary_slices( VwapOrder v_order, double[] avg_day_profile)
        {
            var proportion = new double[v_order.num_bins];
            var orig_profile = new double[v_order.num_bins];
            var start_index = get_bin_num(v_order.start_time);
            double sum = 0;
            var j = 0;
            while (j < v_order.num_bins)
            {
                var profile_value = avg_day_profile[start_index + j];
                if ( profile_value == 0 ) // cover holidays
                {
                    start_index++;
                    continue;
                }
                orig_profile[j] = profile_value;
                sum += profile_value;
                j++;
            }

            for (var i = 0; i < v_order.num_bins; i++)
            {
                proportion[i] = orig_profile[i] / sum;
            }

            return distribute_slices_by_bins(proportion, v_order.size);
        }

        /// <summary>
        /// Returns the market's running VWAP per bin, skipping zero-volume rows, while feeding each
        /// primary slice with that row's price into v_order.update. The order's own running price
        /// ends up in v_order.vwa_prices. A second call with the same order runs past its bins and
        /// throws.
        /// </summary>
        public double[] fixed_slicer(VwapOrder v_order, double[] avg_day_profile)
        {
            var i = 0;
            var vwapPrc = new double[v_order.num_bins];
            double sum_prod = 0;
            var sum_vol = 0;

            // Replay starts at the first row at or after start_time.
            var index = _volume_list.FindIndex(x => x.transact_time >= v_order.start_time);

            var primary_slices = this.primary_slices(v_order, avg_day_profile);

            while (i < v_order.num_bins)
            {
                // for cases with no activity in _volume_list
                var slice_size = primary_slices[i];
                var vol_item = _volume_list[index + i];
                if (vol_item.volume == 0)
                {
                    index++;
                    continue;
                }
                sum_prod += vol_item.volume * vol_item.price;
                sum_vol += vol_item.volume;
                vwapPrc[i] = sum_prod / sum_vol;
                v_order.update(slice_size, vol_item.price);
                i++;
            }

            return vwapPrc;
        }

        /// <summary>
        /// Repeats the profile walk of primary_slices, after which start_index is the start minute
        /// plus the number of skipped zero minutes. That value is used both as the row count for
        /// market_volumes from the start date's midnight and as the end of the profile sum before
        /// it. The result is (size / window sum) * (profile sum before start_index / market
        /// volume). A start at minute 0 with nothing skipped gives 0/0, which is NaN.
        /// </summary>
        public double adjustment(VwapOrder v_order, double[] avg_day_profile)
        {
            var profile = new double[v_order.num_bins];
            var start_index = get_bin_num(v_order.start_time);
            double sum = 0;
            var j = 0;
            while (j < v_order.num_bins)
            {
                var profile_value = avg_day_profile[start_index + j];
                if (profile_value == 0) // cover holidays
                {
                    start_index++;
                    continue;
                }

                profile[j] = profile_value;
                sum += profile_value;
                j++;
            }
        
            var denominator = v_order.size / sum;
            var market_vols = market_volumes(v_order.start_time.Date, start_index);
            var mkt_vol = market_vols.Sum();
            double prev_sum = 0;
            for (var i = 0; i < start_index; i++)
            {
                prev_sum += avg_day_profile[i];
            }
            var vwap_vol = denominator * (prev_sum / mkt_vol);
            
            return vwap_vol;
        }

        private (List<DateTime>, List<double>) price_vol()
        {
            var trans_time = new List<DateTime>();
            var prices = new List<double>();
            foreach (var vol_item in _volume_list)
            {
                trans_time.Add(vol_item.transact_time);
                prices.Add(vol_item.price);
            }
            return (trans_time, prices);
        }
    }
}
