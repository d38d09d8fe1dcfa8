/*
 * Data row with two times, plus an integer mantissa and exponent, a double price and a size for
 * each of ask and bid. FileUtils stores it as ten CSV columns in this property order.
 */
using System;

namespace briribex.history {
     public class BestsRowMbp {
            public DateTime time { get; set; }
            public DateTime packet_time { get; set; }

            public long ask_mn { get; set; }
            public Int32 ask_exp { get; set; }
            public double ask_price { get; set; }
            public long ask_size { get; set; }
            public long bid_mn { get; set; }
            public Int32 bid_exp { get; set; }
            public double bid_price { get; set; }
            public long bid_size { get; set; }
        }
}
