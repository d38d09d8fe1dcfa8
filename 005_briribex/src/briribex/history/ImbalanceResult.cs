/*
 * Carries one imbalance measurement for a quote side: level time, frame count, average ratio and
 * move direction.
 */
namespace briribex.history
{
    public class ImbalanceResult
    {
        public QuoteSide side { get; set; }
        public double level_time { get; set; }
        public int frames_number { get; set; }
        public double avg_imbalance_ratio { get; set; }
        public int move_direction { get; set; }
    }
}
