/*
 * Data rows for snapshots built from order-by-order data. FileUtils writes BestsRowMbo as a
 * 20-column CSV row in this property order and reads it back by the same positions.
 * BestsRowMboWithOrders pairs the same two times with a list of OrderIdWithQty, stored as
 * repeating qty,id,priority triples.
 */
using System;
using System.Collections.Generic;

namespace briribex.history
{
    public class BestsRowMbo
    {
        public DateTime time { get; set; }
        public DateTime packet_time { get; set; }
        public long ask_price { get; set; }
        public Int32 ask_exp { get; set; }
        public uint ask_order_count { get; set; }
        public long ask_order_size_sum { get; set; }
        public double ask_order_size_avg { get; set; }
        public long ask_max_order_size { get; set; }
        public Int32 ask_first_bin_count { get; set; }
        public double ask_histogram_variance { get; set; }
        public double ask_float_price { get; set; }
        public long bid_price { get; set; }
        public Int32 bid_exp { get; set; }
        public uint bid_order_count { get; set; }
        public long bid_order_size_sum { get; set; }
        public double bid_order_size_avg { get; set; }
        public long bid_max_order_size { get; set; }
        public Int32 bid_first_bin_count { get; set; }
        public double bid_histogram_variance { get; set; }
        public double bid_float_price { get; set; }
    }

    public class OrderIdWithQty
    {
        public long qty { get; set; }
        public UInt64 id { get; set; }
        public UInt64 priority { get; set; }
    }
    public class BestsRowMboWithOrders
    {
        public DateTime time { get; set; }
        public DateTime packet_time { get; set; }
        
        /// <summary>
        /// load_mbo_orders fills this with one entry per triple, in line order. After loading it is
        /// never null, though it may be empty.
        /// </summary>
        public List<OrderIdWithQty> orders { get; set; }

    }
}
