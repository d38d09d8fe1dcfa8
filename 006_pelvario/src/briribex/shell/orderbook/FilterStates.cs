using System;
using briribex.api;
using briribex.api.orderman;
using pelvario.spark;
using pelvario.spark.filters;
using pelvario.ui;
using ProtoBuf;

namespace briribex.shell.orderbook
{
    /// <summary>
    /// The order book's column filters as saved with the window. ProtoMember numbers are keys in
    /// stored data: never reuse or change one.
    /// </summary>
    [ProtoContract]
    class FilterStates
    {
        [ProtoMember(1)] public SecurityCriteria security_criteria;
        [ProtoMember(2)] public string[] symbols;
        [ProtoMember(3)] public TimeFilterTuple time_created;
        [ProtoMember(4)] public TimeFilterTuple last_change;
        [ProtoMember(5)] public string[] users;
        [ProtoMember(6)] public string[] accounts;
        [ProtoMember(7)] public Venue[] exchanges;
        [ProtoMember(8)] public TimeInForce[] tifs;
        [ProtoMember(9)] public AlgoID[] order_types;
        [ProtoMember(10)] public AlgoID[] root_algo_types;
        [ProtoMember(11)] public OrderSubType[] order_sub_types;
        [ProtoMember(12)] public Side[] sides;
        [ProtoMember(13)] public QtyMinMaxState qty;
        [ProtoMember(14)] public QtyMinMaxState qty_filled;
        [ProtoMember(15)] public DoubleMinMaxState price;
        [ProtoMember(16)] public DoubleMinMaxState avg_price;
        [ProtoMember(17)] public DoubleMinMaxState last_price;
        [ProtoMember(18)] public UIntMinMaxState piq;
        [ProtoMember(19)] public OrderStatus[] statuses;
        [ProtoMember(20)] public string exchange_message_regex;
        [ProtoMember(21)] public string order_key_regex;
        [ProtoMember(22)] public string parent_key_regex;
    }

    static class OrderBookFilterStatesExtensions
    {
        /// <summary>
        /// The order book row test for the saved filter choices; null when none is set.
        /// </summary>
        public static Func<OrderSecurityRootPair, bool> build_predicate(this FilterStates fs)
        {
            var pb = new ColumnPredicateBuilder<OrderSecurityRootPair>();
            pb.add_security_criteria(fs.security_criteria, o => o.order.security);
            pb.add_discrete_values(fs.symbols, o => o.symbol);
            if (fs.time_created != null) pb.add_time_filter(fs.time_created, o => o.time_created);
            if (fs.last_change != null) pb.add_time_filter(fs.last_change, o => o.last_change);
            pb.add_discrete_values(fs.users, o => o.user);
            pb.add_discrete_values(fs.accounts, o => o.account);
            pb.add_discrete_values(fs.exchanges, o => o.venue);
            pb.add_discrete_values(fs.tifs, o => o.time_in_force);
            pb.add_discrete_values(fs.order_types, o => AlgoID.from_algo_key((o.order.algo ?? AlgoData.empty).key));
            pb.add_discrete_values(fs.root_algo_types, o => AlgoID.from_algo_key((o.root.algo ?? AlgoData.empty).key));
            pb.add_discrete_values(fs.order_sub_types, o => o.order_sub_type);
            pb.add_discrete_values(fs.sides, o => o.side);
            pb.add_numeric(fs.qty, o => o.qty);
            pb.add_numeric(fs.qty_filled, o => o.filled_qty);
            pb.add_price(fs.price, o => o.precise_price, o => o.order.security);
            pb.add_price(fs.avg_price, o => o.precise_avg_price, o => o.order.security);
            pb.add_price(fs.last_price, o => o.precise_last_price, o => o.order.security);
            pb.add_numeric(fs.piq, o => o.piq);
            pb.add_discrete_values(fs.statuses, o => o.order_status);
            pb.add_regex(fs.exchange_message_regex, o => o.last_msg);
            pb.add_regex(fs.order_key_regex, o => o.order_key);
            pb.add_regex(fs.parent_key_regex, o => o.parent_order_key);
            return pb.to_predicate();
        }
    }
}
