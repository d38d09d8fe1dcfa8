using System;
using System.Threading;
using ProtoBuf;

namespace pelvario.spark
{
    /// <summary>
    /// Names an algo definition: a plain order type (e.g. "Limit"), a definition persisted under a
    /// template id, or one being edited that has not been saved yet.
    /// </summary>
    public readonly struct AlgoKey : IEquatable<AlgoKey>
    {
        public enum Mode { None, OrderType, Persisted, Unpersisted }

        static long _last_unpersisted;

        readonly long _unpersisted;

        AlgoKey(Mode mode, string order_type, uint persisted, long unpersisted)
        {
            this.mode = mode;
            this.order_type = order_type;
            this.persisted = persisted;
            _unpersisted = unpersisted;
        }

        public AlgoKey(uint persisted) : this(Mode.Persisted, null, persisted, 0) { }

        public Mode mode { get; }
        public string order_type { get; }
        public uint persisted { get; }
        public bool is_persisted => mode == Mode.Persisted;

        public static AlgoKey from_order_type(string order_type) => new AlgoKey(Mode.OrderType, order_type, 0, 0);
        public static AlgoKey from_algo_template_id(uint id) => new AlgoKey(id);

        /// <summary>
        /// A key no other key equals, for a definition not saved yet.
        /// </summary>
        public static AlgoKey create_unpersisted() => new AlgoKey(Mode.Unpersisted, null, 0, Interlocked.Increment(ref _last_unpersisted));

        public bool Equals(AlgoKey other) => mode == other.mode && order_type == other.order_type && persisted == other.persisted && _unpersisted == other._unpersisted;
        public override bool Equals(object obj) => obj is AlgoKey k && Equals(k);
        public override int GetHashCode() => HashCode.Combine(mode, order_type, persisted, _unpersisted);
        public static bool operator ==(AlgoKey a, AlgoKey b) => a.Equals(b);
        public static bool operator !=(AlgoKey a, AlgoKey b) => !a.Equals(b);

        public override string ToString() => mode switch
        {
            Mode.OrderType => order_type,
            Mode.Persisted => $"#{persisted}",
            Mode.Unpersisted => $"new {_unpersisted}",
            _ => "",
        };
    }

    /// <summary>
    /// The saved form of an AlgoKey (settings and filters): an order type or a persisted template
    /// id. An unsaved definition has no AlgoID.
    /// </summary>
    [ProtoContract]
    public readonly struct AlgoID : IEquatable<AlgoID>
    {
        [ProtoMember(1)] readonly string _order_type;
        [ProtoMember(2)] readonly uint _persisted;

        AlgoID(string order_type, uint persisted)
        {
            _order_type = order_type;
            _persisted = persisted;
        }

        public static AlgoID from_order_type(string order_type) => new AlgoID(order_type, 0);

        public static AlgoID from_algo_key(AlgoKey key) => key.mode switch
        {
            AlgoKey.Mode.OrderType => from_order_type(key.order_type),
            AlgoKey.Mode.Persisted => new AlgoID(null, key.persisted),
            _ => default,
        };

        public static AlgoKey to_algo_key(AlgoID id) =>
            id._order_type != null ? AlgoKey.from_order_type(id._order_type) : id._persisted != 0 ? new AlgoKey(id._persisted) : default;

        public bool Equals(AlgoID other) => _order_type == other._order_type && _persisted == other._persisted;
        public override bool Equals(object obj) => obj is AlgoID i && Equals(i);
        public override int GetHashCode() => HashCode.Combine(_order_type, _persisted);
        public override string ToString() => to_algo_key(this).ToString();
    }
}
