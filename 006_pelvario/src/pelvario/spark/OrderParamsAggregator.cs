/*
 * Collects a set of orders, each with its security and algo, and reports the values they share:
 * algo definition, spreader security, security, price, size, account and whether they are active.
 * A multiplexor sends every added or removed order to one value monitor per field, using the
 * extractor registered for that field. The properties read the current common values, and the
 * subscribe methods give throttled streams of them. Callers can wrap a batch of Add, Remove or
 * Clear calls in defer_updates.
 */
using briribex;
using briribex.api;
using briribex.api.orderman;
using briribex.utils;
using pelvario.spark.utilities;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace pelvario.spark
{
    partial class OrderParamsAggregator
    {
        /// <summary>
        /// Throttle interval applied by every subscribe method.
        /// </summary>
        readonly TimeSpan _throttle;
        readonly Func<uint, OrderSecurityAlgo?> _lookup_order;

        /// <summary>
        /// Algo definitions are grouped by their signature string, and definitions inside a group
        /// are compared as JSON by JTokenEqualityComparer.
        /// </summary>
        readonly CommonValueGroupMonitor<JObject, string> _algo_def_mon =
            new CommonValueGroupMonitor<JObject, string>(
                json_def => OrderDataHelper.algo_signature(json_def), EqualityComparer<string>.Default, new JTokenEqualityComparer());

        readonly CommonValueMonitor<SecurityImmutable?> _spreader_security_mon = new CommonValueMonitor<SecurityImmutable?>();
        readonly CommonValueMonitor<SecurityImmutable?> _security_mon = new CommonValueMonitor<SecurityImmutable?>();
        /// <summary>
        /// NaN is the starting value, matching the price property's fallback for no common price.
        /// </summary>
        readonly CommonValueMonitor<double> _price_mon = new CommonValueMonitor<double>(double.NaN);
        readonly CommonValueMonitor<long> _size_mon = new CommonValueMonitor<long>();
        readonly CommonValueMonitor<AccountTuple> _account_mon = new CommonValueMonitor<AccountTuple>();
        readonly CommonValueMonitor<bool> _all_active_mon = new CommonValueMonitor<bool>();

        readonly CommonValueMonitorMultiplexor<OrderSecurityAlgo> _group_mon = new CommonValueMonitorMultiplexor<OrderSecurityAlgo>();

        /// <summary>
        /// The registration order fixes which extractor feeds which monitor; the extra predicate is
        /// passed only for the spreader and plain security monitors.
        /// </summary>
        public OrderParamsAggregator(TimeSpan throttle, Func<uint, OrderSecurityAlgo?> lookup_order)
        {
            _throttle = throttle;
            _lookup_order = lookup_order;
            _group_mon.add_member_mon(_algo_def_mon, _get_algo_def);
            // Orders whose algo is not a spreader give null here.
            _group_mon.add_member_mon(_spreader_security_mon, _get_spreader_sec, s => s.HasValue);
            _group_mon.add_member_mon(_security_mon, osam => osam.security, s => s != null);
            _group_mon.add_member_mon(_price_mon, osam => osam.order.price());
            _group_mon.add_member_mon(_size_mon, osam => osam.order.quantity());
            _group_mon.add_member_mon(_account_mon, osam => new AccountTuple(osam.order.account_id(), osam.order.account()));
            _group_mon.add_member_mon(_all_active_mon, osam => osam.order.is_active());
        }

        public SecurityImmutable? security => _security_mon.common_value;
        public SecurityImmutable? spreader_security => _spreader_security_mon.common_value;
        /// <summary>
        /// Yields NaN when the orders have no single shared price.
        /// </summary>
        public double price { get { if (!_price_mon.try_get_common_value(out var value)) return double.NaN; return value; } }
        public long? size => _size_mon.common_value_nullable();
        public AccountTuple? account => _account_mon.common_value_nullable();
        public bool all_active => _all_active_mon.common_value;
        /// <summary>
        /// Unlike all_active, this returns true when at least one order is active, even if the
        /// orders disagree.
        /// </summary>
        public bool any_active() => _all_active_mon.distinct_values.Contains(true);

        /// <summary>
        /// Each subscriber keeps its own last set and receives only the algos that were added or
        /// removed. Example: last {A,B}, new {B,C}: the union {A,B,C} minus the intersection {B}
        /// gives {A,C}. When nothing changes, nothing is emitted.
        /// </summary>
        public IObservable<IEnumerable<JObject>> subscribe_algos() => 
            Observable.Create<ImmutableHashSet<JObject>>(o =>
            {
                ImmutableHashSet<JObject> last_algos = ImmutableHashSet.Create<JObject>();

                return _algo_def_mon.
                            SubscribeThrottled(_throttle, (ask, vals) => vals, Array.Empty<JObject>()).
                            Subscribe(algos => {
                                var arr = last_algos.
                                                    Union(algos).
                                                    Except(last_algos.Intersect(algos)).
                                                    ToArray();
                                
                                if(arr.Any())
                                    o.OnNext(arr.ToImmutableHashSet());

                                // The full current set is stored, not the emitted difference, so
                                // the next comparison is against the real state.
                                last_algos = algos.ToImmutableHashSet();
                            });
           });

        public IObservable<SecurityImmutable?> subscribe_spreader_security() => _spreader_security_mon.SubscribeThrottled(_throttle);
        public IObservable<SecurityImmutable?> subscribe_security() => _security_mon.SubscribeThrottled(_throttle);
        public IObservable<double> subscribe_price() => _price_mon.SubscribeThrottled(_throttle);
        public IObservable<long?> subscribe_size() => _size_mon.SubscribeThrottledNullable(_throttle);
        public IObservable<AccountTuple?> subscribe_account() => _account_mon.SubscribeThrottledNullable(_throttle);
        public IObservable<bool> subscribe_all_active() => _all_active_mon.SubscribeThrottled(_throttle);
        public IObservable<Plurality> subscribe_security_plurality() => _security_mon.SubscribePluralityThrottled(_throttle);

        /// <summary>
        /// An order without an algo maps to the empty algo's JSON, so the algo monitor never
        /// receives null.
        /// </summary>
        static JObject _get_algo_def(OrderSecurityAlgo osam) => (osam.algo ?? AlgoData.empty).json_value;

        private static SecurityImmutable? _get_spreader_sec(OrderSecurityAlgo osam)
        {
            // The whole algo hierarchy is searched, so a spreader nested anywhere in it counts.
            if (!OrderDataHelper.enumerate_algo_hierarchy(_get_algo_def(osam)).Any(order_type => order_type == OrderTypes.Spreader))
                return null;

            return osam.security;
        }

        /// <summary>
        /// The returned handle is passed straight from the multiplexor; disposing it is how callers
        /// end the deferral.
        /// </summary>
        public IDisposable defer_updates() => _group_mon.defer_updates();

        public void Add(OrderSecurityAlgo order_tuple) => _group_mon.add(order_tuple);
        public void Remove(OrderSecurityAlgo order_tuple) => _group_mon.remove(order_tuple);
        public void Clear() => _group_mon.clear();
    }
}
