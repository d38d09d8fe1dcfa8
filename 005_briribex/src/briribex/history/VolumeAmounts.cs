/*
 * Loads the trade CSV that belongs to a compressed data file and maps each trade into a VolumeItem
 * with its two times, price parts, price and size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using briribex.config;
using pelvario.config;

namespace briribex.history
{
    public class VolumeItem
    {
        public DateTime transact_time { get; set; }
        public DateTime packet_time { get; set; }
        public long mantissa { get; set; }
        public int exponent { get; set; }
        public double price { get; set; }
        public int volume { get; set; }
    }

    public static class VolumeData
    {
        public static List<VolumeItem> co2_volume_data(string file_name)
        {
            var data_path = Configuration.get<briribex.config.System>().data_path;
            // Everything from the first '.bz2' on is cut, so 'day1.bz2' reads 'day1.trd.csv' under
            // the data path; a name without '.bz2' is used whole.
            var extension_pos = file_name.IndexOf(".bz2", StringComparison.Ordinal);
            var min_file_name = extension_pos >= 0 ? file_name.Substring(0, extension_pos) : file_name;
            var volume_data_stream = FileUtils.load_trades( data_path + "//" + min_file_name + ".trd" + ".csv" );

            // Size is cast to int to fill volume, and ToList builds the whole list at once.
            return volume_data_stream.Select( trade => new VolumeItem
            {
                transact_time = trade.transact_time,
                packet_time = trade.packet_time, 
                mantissa = trade.mantissa, 
                exponent = trade.exponent, 
                price = trade.price, 
                volume = ( int ) trade.size
            } ).ToList();
        }
    }
}
