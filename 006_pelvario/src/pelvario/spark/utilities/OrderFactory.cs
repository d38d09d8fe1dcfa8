/*
 * Exported through MEF, OrderFactory builds new order definitions and reports which algo order
 * types apply. It passes through AdminModel's account and user streams and reads the current
 * schemas from IAlgoOrderOracle. It filters those schemas either by AlgoFormats flags or by
 * whether a security is synthetic, then converts them to AlgoData keyed by AlgoKey.
 * OrderDataHelper supplies fresh default protobuf objects and order-type signatures walked out of
 * nested JSON definitions. It also maps formats to order types and provides price comparers that
 * treat values within a small margin as equal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using briribex;
using briribex.api;
using briribex.api.orderman;
using briribex.collections;
using briribex.spark;
using briribex.utils;
using pelvario.ui.utility;
using Newtonsoft.Json.Linq;

namespace pelvario.spark.utilities
{
    /// <summary>
    /// Registered under the OrderFactory type; the ImportingConstructor has MEF supply both
    /// dependencies.
    /// </summary>
    [Export(typeof(OrderFactory))]
    internal class OrderFactory : IDisposable
    {
        [ImportingConstructor]
        public OrderFactory(AdminModel admin_model, IAlgoOrderOracle algo_order_oracle)
        {
            _admin_model = admin_model;
            _algo_order_oracle = algo_order_oracle;
        }

        #region Public Members

        public IObservable<IReadOnlyDictionary<uint, string>> subscribe_accounts()
        {
            // The AdminModel stream is returned unchanged, so subscribers see its values directly.
            return _admin_model.on_accounts;
        }

        public IObservable<IReadOnlyDictionary<uint, string>> subscribe_users()
        {
            return _admin_model.on_users;
        }

        public IObservable<IReadOnlyList<AccountTuple>> subscribe_account_tuples()
        {
            return _admin_model.on_account_tuples;
        }

        public TimeInForce default_time_in_force()
        {
            return TimeInForce.Day;
        }

        /// <summary>
        /// The security is ignored, so every security gets Day.
        /// </summary>
        public TimeInForce default_time_in_force(SecurityImmutable security)
        {
            return default_time_in_force();
        }

        public Dictionary<AlgoKey, AlgoData> all_algo_orders()
        {
            // ToDictionary throws ArgumentException if two schemas produce the same AlgoKey.
            return
                _algo_order_oracle.algo_orders_current.Values.Select(schema => AlgoData.from_json_def(schema.make_definition()))
                    .ToDictionary(algo_data => algo_data.key);
        }

        public IEnumerable<AlgoOrderSchema> enabled_algo_orders_schema(AlgoFormats fmt)
        {
            // A schema is kept if it matches any requested flag; for example, Spreader|Multileg
            // keeps a schema that is multileg even when synthetic securities are not enabled.
            return _algo_order_oracle.algo_orders_current.Values
                .Where(a =>
                ((fmt & AlgoFormats.Spreader) != 0 && a.synthetic_securities_enabled) ||
                ((fmt & AlgoFormats.Exchange) != 0 && a.native_securities_enabled) ||
                ((fmt & AlgoFormats.Multileg) != 0 && a.is_multileg));
        }

        public Dictionary<AlgoKey, AlgoData> enabled_algo_orders_data(AlgoFormats fmt)
        {
            return
                enabled_algo_orders_schema(fmt)
                    .Select(schema => AlgoData.from_json_def(schema.make_definition()))
                    .ToDictionary(algo_data => algo_data.key);
        }

        public IEnumerable<AlgoOrderSchema> enabled_algo_orders_schema(SecurityImmutable security)
        {
            // Every contract case other than Synthetic counts as native.
            bool synthetic = (security.ContractCase == Security.ContractOneofCase.Synthetic);
            return _algo_order_oracle.algo_orders_current.Values
                .Where(a =>
                    { return synthetic ? a.synthetic_securities_enabled : a.native_securities_enabled; });
        }

        public Dictionary<AlgoKey, AlgoData> enabled_algo_orders_data(SecurityImmutable security)
        {
            return
                enabled_algo_orders_schema(security).Select(schema => AlgoData.from_json_def(schema.make_definition()))
                    .ToDictionary(algo_data => algo_data.key);
        }

        public AlgoKey default_algo_key(SecurityImmutable security)
        {
            // A synthetic security whose symbol is "Any" still gets Limit; only other synthetics
            // get Spreader.
            bool synthetic = security.ContractCase == Security.ContractOneofCase.Synthetic
                && security.Symbol != "Any";

            return AlgoKey.from_order_type(synthetic ? OrderTypes.Spreader : OrderTypes.Limit);
        }

        public AlgoKey default_algo_key(AlgoFormats fmt)
        {
            return AlgoKey.from_order_type(OrderDataHelper.default_order_type(fmt));
        }

        public IEnumerable<TimeInForce> default_time_in_forces()
        {
            // Yields every TimeInForce value except Undefined.
            return EnumHelper.get_values_except(TimeInForce.Undefined);
        }

        public IEnumerable<TimeInForce> default_time_in_forces(SecurityImmutable security, bool is_child = false)
        {
            // The security and is_child arguments do not affect the result.
            return default_time_in_forces();
        }

        public IEnumerable<TimeInForce> default_time_in_forces(SecurityImmutable security, string order_type, bool is_child = false)
        {
            // order_type is not used; the call forwards to the overload above.
            return default_time_in_forces(security, is_child);
        }

        public OrderDefinitionImmutable order(SecurityImmutable security)
        {
            // Uses AdminModel's default account; if that is null, the order carries no account
            // fields.
            return new OrderDefinitionImmutable(order(security, _admin_model.get_default_account()));
        }

        public OrderDefinition order(SecurityImmutable security, AccountTuple? account)
        {
            // A new order starts as a manual Buy with Day time in force, stamped with the current
            // user from AdminModel.
            OrderDefinition order_def = new OrderDefinition
            {
                SecurityKey = security.Id,
                Side = Side.Buy,
                TimeInForce = TimeInForce.Day,
                ManualOrderIndicator = ManualOrderIndicator.Yes,

                User = _admin_model.user.name,
                UserId = _admin_model.user.id,
            };

            if (account != null)
            {
                order_def.Account = account.Value.name;
                order_def.AccountId = account.Value.id;
            }

            return order_def;
        }

        public OrderMetadata get_metadata(OrderRecordImmutable order)
        {
            // The order type is taken from the order's Def.Algo and then looked up in OrderTypes.
            return get_metadata(AlgoOrderSchema.get_order_type(order.Def.Algo));
        }

        public OrderMetadata get_metadata(string order_type)
        {
            return OrderTypes.get_metadata(order_type);
        }

        #endregion Public Members

        #region IDisposable

        public void Dispose()
        {
            Disposable.dispose(ref _dispose);
        }

        #endregion IDisposable

        #region Private Members

        private readonly AdminModel _admin_model;
        private readonly IAlgoOrderOracle _algo_order_oracle;
        private IDisposable _dispose;

        #endregion Private Members
    }

    internal static class OrderDataHelper
    {
        public static class Defaults
        {
            public static QuantityMeasure QuantityMeasure
            {
                get
                {
                    // Each get returns a new instance, so callers can modify it without touching
                    // shared state.
                    return new QuantityMeasure
                    {
                        Absolute = 1L,
                    };
                }
            }

            public static OrderDefinition OrderDefinition
            {
                get
                {
                    return new OrderDefinition();
                }
            }

            /// <summary>
            /// Unlike the getters around it, this instance is created once, when the Defaults class
            /// initializes, and then shared.
            /// </summary>
            public static OrderDefinitionImmutable OrderDefinitionImmutable { get; } =
                new OrderDefinitionImmutable(OrderDefinition);

            public static OrderRecord OrderRecord
            {
                get
                {
                    // LastChange is set to the current UTC time on every get.
                    return new OrderRecord
                    {
                        Def = OrderDefinition,
                        LastChange = Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(DateTime.UtcNow),
                        State = new OrderState(),
                    };
                }
            }

            public static OrderRecordImmutable OrderRecordImmutable { get; } =
                new OrderRecordImmutable(OrderRecord);
        }

        /// <summary>
        /// Builds the order type followed by the parenthesized signature of each nested object, in
        /// property order. An object with order_type "A" and a child with "B" gives "A(B)". A
        /// nested object without an order type but with a child "C" gives "(C)", so the root
        /// becomes "A((C))". Only values that are JObject are followed; arrays and other values are
        /// skipped.
        /// </summary>
        public static string algo_signature(JObject json_def)
        {
            string res = JsonUtils.get_str(json_def, AlgoOrderSchema.Constants.order_type, "");
            foreach (KeyValuePair<string, JToken> kv in json_def)
            {
                JObject child = kv.Value as JObject;
                if (child == null) continue;

                string child_signature = algo_signature(child);
                if (child_signature != "")
                    res = res + "(" + child_signature + ")";
            }
            return res;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static string algo_signature(string json_def)
        {
            try
            {
                // Any failure, including invalid JSON, returns "<BAD>" instead of throwing.
                return algo_signature(JObject.Parse(json_def));
            }
            catch (Exception)
            {
                return "<BAD>";
            }
        }

        /// <summary>
        /// Lazily yields order types depth-first, parent before children, without the nesting that
        /// algo_signature keeps.
        /// </summary>
        public static IEnumerable<string> enumerate_algo_hierarchy(JObject json_def)
        {
            string order_type = JsonUtils.get_str(json_def, AlgoOrderSchema.Constants.order_type, "");
            if (order_type != "")
                yield return order_type;

            // Here we can get sometimes the child object if any
            foreach (JObject obj in json_def.Values().Select(v => v as JObject).Where(v => v != null))
            {
                foreach (string i in enumerate_algo_hierarchy(obj))
                    yield return i;
            }
        }

        public static AlgoFormats get_algo_format(Security.ContractOneofCase security_type)
        {
            switch (security_type)
            {
                // Only Synthetic maps to Spreader; every other contract case maps to Exchange.
                case Security.ContractOneofCase.Synthetic:
                    return AlgoFormats.Spreader;

                default:
                    return AlgoFormats.Exchange;
            }
        }

        public static string default_order_type(AlgoFormats fmt)
        {
            switch (fmt)
            {
                // Only the exact Spreader value matches, so a combined value such as
                // Spreader|Multileg gets Limit.
                case AlgoFormats.Spreader:
                    return OrderTypes.Spreader;

                default:
                    return OrderTypes.Limit;
            }
        }

        //this should be used to compare bids and offers
        public static readonly IComparer<double> PriceComparer = Comparer<double>.Create((double a, double b) =>
        {
            // NaN sorts below every number and is equal to another NaN.
            if (Double.IsNaN(a)) return double.IsNaN(b) ? 0 : -1;
            if (Double.IsNaN(b)) return 1;
            var d = a - b;
            // Differences within 1e-7 count as equal: 1.00000005 against 1.0 gives 0, while
            // 1.0000002 against 1.0 gives 1.
            if (d <= _price_error_margin && d >= -_price_error_margin)
            {
                return 0;
            }
            return d > 0 ? 1 : -1;
        });

        public static readonly IComparer<decimal> PriceComparerDecimal = Comparer<decimal>.Create((decimal a, decimal b) =>
        {
            // Uses the same margin as the double comparer but needs no NaN case, because decimal
            // has no NaN.
            var d = a - b;
            if (d <= _price_error_margin_decimal && d >= -_price_error_margin_decimal)
            {
                return 0;
            }
            return d > 0m ? 1 : -1;
        });

        public static class CompareUtils
        {
            public static readonly IEqualityComparer<OrderRecordImmutable> order_record_id_eq_comparer =
                EqualityComparer.Create<OrderRecordImmutable, uint>(o => o.Key);

            /// <summary>
            /// Arguments are reversed so higher bids sort first: 101 comes before 100, and values
            /// that are epsilon-equal compare as 0.
            /// </summary>
            public static readonly IComparer<double> bid_price_comparer = Comparer<double>.Create((x, y) => 
                (MathUtils.epsilon_equals(x, y)) ? 0 : y.CompareTo(x));

            /// <summary>
            /// Asks sort in ascending order, lowest first, and epsilon-equal prices compare as 0.
            /// </summary>
            public static readonly IComparer<double> ask_price_comparer = Comparer<double>.Create((x, y) => 
                (MathUtils.epsilon_equals(x, y)) ? 0 : x.CompareTo(y));
        }

        /// <summary>
        /// The margin both price comparers use to treat two values as equal.
        /// </summary>
        private const double _price_error_margin = 0.0000001;
        private const string _primary_child_field = "child";
        private const decimal _price_error_margin_decimal = 0.0000001m;
    }
}
