/*
 * Data row holding a double time, ask and bid sizes, and an imbalance ratio.
 */
namespace briribex.history {
    public class ImbalancePoint {
        public double time { get; set; }
        public long ask_size { get; set; }
        public long bid_size { get; set; }
        public double imbalance_ratio { get; set; }
    }
}
