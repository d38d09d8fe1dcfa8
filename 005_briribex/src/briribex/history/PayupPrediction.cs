/*
 * Holds one payup prediction: the order side, the level, the level length and time to the level's
 * end in milliseconds, the order time, and whether the prediction was correct.
 */
using System;
using briribex.analytics;
using briribex.api;

namespace briribex.history
{
    public  class PayupPrediction
    {
        public briribex.api.Side side { get; set; }
        public LevelInfo l_info { get; set; }
        public double level_length_mls { get; set; }
        public DateTime order_time { get; set; }
        public double time_to_end_mls { get; set; }
        public bool correct { get; set; }
    }
}
