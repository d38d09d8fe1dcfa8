/*
 * Event data describing one change to a bar series: the action taken, its index, a time range, the
 * affected bar and the recent bars. Defaults give a blank bar and an empty list rather than null.
 */
using System;
using System.Collections.Generic;

namespace spark_test.System.Tsys.MarketData
{
    public class BarChangedEventArgs : EventArgs
    {
        public enum ActionKind
        {
            Undefined,
            Update,
            Insert,
            Remove,
            Complete
        }

        public ActionKind Action { get; set; }
        public int Index { get; set; }
        public DateTime BeginTimestamp { get; set; } = DateTime.MinValue;
        public DateTime EndTimestamp { get; set; } = DateTime.MinValue;

        public Bar ChangedBar { get; set; } = new Bar();
        public IList<Bar> RecentBars { get; set; } = new List<Bar>();
    }
}
