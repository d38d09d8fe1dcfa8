/*
 * One trade as save_trades and load_trades store it: times, price as mantissa, exponent and
 * double, size, aggressor side, and orders as qty,id pairs.
 */
using System;
using System.Collections.Generic;
using briribex.co2;

namespace briribex.history {
    public class TradeRow {
        public DateTime transact_time { get; set; }
        public DateTime packet_time { get; set; }
        public long mantissa { get; set; }
        public Int32 exponent { get; set; }
        public double price { get; set; }
        public long size { get; set; }
        public AggressorSide aggressor_side { get; set; }

        public List<OrderIdWithQty> orders { get; set; } 
    }
}
