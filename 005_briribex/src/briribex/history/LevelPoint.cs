/*
 * One level sample: a double time and a size, plus order statistics matching the per-side fields
 * of BestsRowMbo.
 */
namespace briribex.history {
    public class LevelPoint
    {
        public double r_time { get; set; }
        public long size { get; set; }
        

        public uint order_count { get; set; }
            public long order_size_sum { get; set; }
            public double order_size_avg { get; set; }
            public long max_order_size { get; set; }
            public int first_bin_count { get; set; }

            public double histogram_variance { get; set; }
        
    }
}
