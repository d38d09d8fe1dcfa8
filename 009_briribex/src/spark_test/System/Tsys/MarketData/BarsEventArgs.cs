/*
 * Base event data for bar batches: a time range defaulting to DateTime.MinValue and two bar lists
 * that start empty, never null.
 */
using System;
using System.Collections.Generic;

namespace spark_test.System.Tsys.MarketData
{
    public class BarsEventArgs : EventArgs
    {
        public DateTime BeginTimestamp { get; set; } = DateTime.MinValue;

        public DateTime EndTimestamp { get; set; } = DateTime.MinValue;

        public IList<Bar> Bars { get; set; } = new List<Bar>();

        public IList<Bar> RecentBars { get; set; } = new List<Bar>();
    }
}
