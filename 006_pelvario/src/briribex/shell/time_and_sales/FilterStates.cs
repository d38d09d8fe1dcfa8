/*
 * A protobuf-serialized set of time-and-sales filter values, plus an extension that turns it into
 * one predicate over TimeAndSalesRowVM. Each filter field is paired with the row value it tests.
 */
using System;
using briribex.api;
using briribex.co2;
using pelvario.spark;
using pelvario.ui;
using ProtoBuf;
using pelvario.spark.filters;

namespace briribex.shell.time_and_sales {
    [ProtoContract]
    class FilterStates {
        [ProtoMember(1)]
        public TimeFilterTuple   time;
        [ProtoMember(2)]
        public string?           security;
        [ProtoMember(3)]
        public DoubleMinMaxState price;
        [ProtoMember(4)]
        public QtyMinMaxState    size;
        [ProtoMember(6)]
        public string?           security_key;
        [ProtoMember(7)]
        public AggressorSide[]?  aggressor_sides;
    }

    static class TimeAndSalesFilterStatesExtensions {
        public static Func<TimeAndSalesRowVM, bool> build_predicate(this FilterStates fs) {
            var pb = new ColumnPredicateBuilder<TimeAndSalesRowVM>();

            // The security filter is a regex matched against the row's security turned into a
            // string.
            pb.add_regex(fs.security, r => r.security.ToString());
            pb.add_time_filter(fs.time, r => r.time);
            // Unlike size, the price filter also receives the row's security accessor.
            pb.add_price(fs.price, r => r.price, r => r.security);
            pb.add_numeric(fs.size, r => r.size);
            pb.add_discrete_values(fs.aggressor_sides, r => r.aggressor_side);
            
            return pb.to_predicate();
        }
    }
}
