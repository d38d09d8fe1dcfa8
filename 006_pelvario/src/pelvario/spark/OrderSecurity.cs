using System;
using Newtonsoft.Json.Linq;
using pelvario.spark;

namespace briribex.api.orderman
{
    /// <summary>
    /// An order with its security (null while unknown) and its place in the queue of its price
    /// level (null while unknown or not asked for): one row of OrdersModel.on_orders.
    /// </summary>
    internal readonly struct OrderSecurity : IEquatable<OrderSecurity>
    {
        public OrderSecurity(SecurityImmutable? security, OrderRecordImmutable order, uint? piq = null)
        {
            this.security = security;
            this.order = order;
            this.piq = piq;
        }

        public readonly SecurityImmutable? security;
        public readonly OrderRecordImmutable order;
        public readonly uint? piq;

        public string order_type => order.HasDef ? order.order_type() : string.Empty;

        /// <summary>
        /// The algo definition the order was sent with (its JSON "@type" names the order type; a
        /// plain order type when the text is no JSON), under its template id when it came from a
        /// saved template; null without a definition.
        /// </summary>
        public AlgoData? algo
        {
            get
            {
                if (!order.HasDef) return null;
                JObject def;
                try { def = JObject.Parse(order.Def.Algo); }
                catch (Newtonsoft.Json.JsonException) { def = new JObject { [AlgoOrderSchema.Constants.order_type] = order_type }; }
                var template = order.algo_template_key();
                return AlgoData.from_json_def(def, null, template != 0 ? AlgoKey.from_algo_template_id(template) : (AlgoKey?)null);
            }
        }

        public bool is_outright() => OrderUtils.is_outright_order(order_type);

        public static implicit operator OrderSecurity((SecurityImmutable? security, OrderRecordImmutable order) t) => new OrderSecurity(t.security, t.order);

        public bool Equals(OrderSecurity other) => order.Equals(other.order) && Nullable.Equals(security, other.security) && piq == other.piq;
        public override bool Equals(object obj) => obj is OrderSecurity o && Equals(o);
        public override int GetHashCode() => order.Key.GetHashCode();
    }

    /// <summary>
    /// An order with its security, its place in the queue and the algo it runs under: the saved
    /// definition of its template, with that definition's metadata (badge, abbreviation).
    /// </summary>
    internal readonly struct OrderSecurityAlgo : IEquatable<OrderSecurityAlgo>
    {
        public OrderSecurityAlgo(OrderSecurity order_security, AlgoData? algo, AlgoDefinitionMetadata? meta)
        {
            _os = order_security;
            this.algo = algo;
            this.meta = meta;
        }

        readonly OrderSecurity _os;

        public OrderSecurity order_security => _os;
        public SecurityImmutable? security => _os.security;
        public OrderRecordImmutable order => _os.order;
        public uint? piq => _os.piq;
        public string order_type => _os.order_type;
        public uint order_key => _os.order.Key;
        public uint parent_key => _os.order.ParentKey;
        public AlgoData? algo { get; }
        public AlgoDefinitionMetadata? meta { get; }

        public bool is_outright() => _os.is_outright();

        public bool Equals(OrderSecurityAlgo other) => _os.Equals(other._os) && Nullable.Equals(algo, other.algo) && Nullable.Equals(meta, other.meta);
        public override bool Equals(object obj) => obj is OrderSecurityAlgo o && Equals(o);
        public override int GetHashCode() => _os.GetHashCode();
        public static bool operator ==(OrderSecurityAlgo a, OrderSecurityAlgo b) => a.Equals(b);
        public static bool operator !=(OrderSecurityAlgo a, OrderSecurityAlgo b) => !a.Equals(b);
    }

    /// <summary>
    /// An order and the root of its order tree (the order itself when it has no parent): one row
    /// of the order book. The values the order book's column filters test are read from the order.
    /// </summary>
    internal readonly struct OrderSecurityRootPair : IEquatable<OrderSecurityRootPair>
    {
        public OrderSecurityRootPair(OrderSecurityAlgo order, OrderSecurityAlgo root)
        {
            this.order = order;
            this.root = root;
        }

        public OrderSecurityAlgo order { get; }
        public OrderSecurityAlgo root { get; }

        OrderRecordImmutable _o => order.order;

        public SecurityImmutable security => order.security.GetValueOrDefault();
        public string symbol => order.security?.Symbol ?? string.Empty;
        public Venue venue => order.security?.Exchange ?? default(Venue);
        public DateTime time_created => _o.created();
        public DateTime last_change => _o.last_change();
        public string user => _o.user();
        public string account => _o.account();
        public TimeInForce time_in_force => _o.time_in_force();
        public OrderSubType order_sub_type => _o.sub_type();
        public Side side => _o.side();
        public long qty => _o.quantity();
        public long filled_qty => _o.filled();
        public double precise_price => _o.price();
        public double precise_avg_price => _o.avg_price();
        public double precise_last_price => _o.last_price();
        public uint piq => order.piq ?? uint.MaxValue;
        public OrderStatus order_status => _o.status();
        public string last_msg => _o.last_msg();
        public string security_key => _o.security_key().ToString();
        public string order_key => _o.Key.ToString();
        public string parent_order_key => _o.ParentKey.ToString();

        public bool Equals(OrderSecurityRootPair other) => order.Equals(other.order) && root.Equals(other.root);
        public override bool Equals(object obj) => obj is OrderSecurityRootPair p && Equals(p);
        public override int GetHashCode() => order.GetHashCode();
    }

    internal static class OrderSecurityHelper
    {
        public static readonly Func<OrderSecurityRootPair, uint> root_pair_key_fn = p => p.order.order_key;
    }
}
