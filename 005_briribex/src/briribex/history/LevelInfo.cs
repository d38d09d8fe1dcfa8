/*
 * Holds one price level's record: its price and the best prices before and after it, its start and
 * end times, and row_num and length, which give its row span in the bests table. It also carries
 * per-row points and, once fitted, spline points.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace briribex.history
{
    public class LevelInfo
    {
        [CanBeNull]
        public List<SplinePoint> s_points { get; set; }

        public int level_num { get; set; }
        public int row_num { get; set; }

        public DateTime s_time { get; set; }
        public DateTime e_time { get; set; }

        public double price { get; set; }

        public double prev_best { get; set; }
        public double next_best { get; set; }

        public int length { get; set; }

        public List<LevelPoint> points { get; set; }
        public List<ImbalancePoint> imbalance_points { get; set; }
    }
}
