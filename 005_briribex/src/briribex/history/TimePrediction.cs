/*
 * Holds one time prediction with a QuoteSide: the level, the level length, the order time, the
 * time to end in milliseconds, and whether it was correct.
 */
using System;
using briribex.analytics;

namespace briribex.history
{
    public class TimePrediction
    {
        public QuoteSide side { set; get; }
        public LevelInfo l_info { set; get; }
        public double level_length_mls { set; get; }
        public DateTime order_time { set; get; }
        public double time_to_end_mls { set; get; }
        public bool correct { set; get; } 
    }
}
