using System;
using briribex.api.orderman.algo;
using Newtonsoft.Json.Linq;

namespace pelvario.spark
{
    /// <summary>
    /// An algo definition: its key (an order type, a template saved with AlgoDefinitionService, or
    /// one not saved yet), its name and its JSON definition, whose "@type" is the order type.
    /// </summary>
    internal readonly struct AlgoData : IEquatable<AlgoData>
    {
        public static readonly AlgoData empty = new AlgoData(default(AlgoKey), "", new JObject());

        AlgoData(AlgoKey key, string name, JObject json_value)
        {
            this.key = key;
            this.name = name;
            this.json_value = json_value;
        }

        public AlgoKey key { get; }
        public string name { get; }
        public JObject json_value { get; }
        public string order_type => AlgoOrderSchema.get_order_type(json_value);

        /// <summary>
        /// A definition; with no key its order type is its key, with no name its order type is
        /// its name.
        /// </summary>
        public static AlgoData from_json_def(JObject def, string name = null, AlgoKey? key = null)
        {
            var order_type = AlgoOrderSchema.get_order_type(def);
            return new AlgoData(key ?? AlgoKey.from_order_type(order_type), string.IsNullOrEmpty(name) ? order_type : name, def);
        }

        /// <summary>
        /// A template saved with AlgoDefinitionService, keyed by its template id.
        /// </summary>
        public static AlgoData from_record(AlgoDefinitionRecordImmutable record)
        {
            var algo = record.HasAlgo ? record.Algo : default(AlgoDefinitionImmutable?);
            JObject def;
            try { def = string.IsNullOrEmpty(algo?.JsonDefinition) ? new JObject() : JObject.Parse(algo.Value.JsonDefinition); }
            catch (Newtonsoft.Json.JsonException) { def = new JObject(); }
            return new AlgoData(AlgoKey.from_algo_template_id(record.Key), algo?.Name ?? "", def);
        }

        /// <summary>
        /// A definition being edited that is not saved yet, under a new key of its own.
        /// </summary>
        public static AlgoData create_unpersisted(JObject def, string name) =>
            new AlgoData(AlgoKey.create_unpersisted(), name ?? "", def);

        public bool Equals(AlgoData other) => key == other.key && name == other.name && JToken.DeepEquals(json_value, other.json_value);
        public override bool Equals(object obj) => obj is AlgoData d && Equals(d);
        public override int GetHashCode() => key.GetHashCode();
        public static bool operator ==(AlgoData a, AlgoData b) => a.Equals(b);
        public static bool operator !=(AlgoData a, AlgoData b) => !a.Equals(b);
        public override string ToString() => name;
    }
}
