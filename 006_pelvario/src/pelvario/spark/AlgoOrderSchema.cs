using System;
using System.Collections.Generic;
using System.Linq;
using briribex;
using briribex.api.orderman.algo;
using Newtonsoft.Json.Linq;

namespace pelvario.spark
{
    /// <summary>
    /// An algo order type as the back end declares it (AlgoDefinitionService's algo_orders stream):
    /// its name and a JSON schema of its parameters. The schema is an object schema: "title" and
    /// "description" name the order type, "properties" hold the parameters and "required" lists the
    /// required ones. A parameter's "type" picks its field (boolean, string, integer, number, object
    /// for a group of parameters, array for a repeated one, "items" giving the element); "enum"
    /// (with optional "enumNames" to show and "enumDescriptions") makes a choice; "oneOf" or "$ref" makes a child order;
    /// "title", "description", "default", "minimum", "maximum" and "format" describe it. The "@type"
    /// property names the order type in a definition and is no parameter. The "algo_requirements"
    /// object holds the order type's api options: "native" and "synthetic" say whether it may be
    /// sent on exchange (native) and on synthetic securities.
    /// </summary>
    internal class AlgoOrderSchema
    {
        public static class Constants
        {
            public const string order_type = "@type";
            public const string algo_template_name = "@name";
            public const string algo_template_id = "@id";
            public const string legs = "legs";
            public const string algo_requirements = "algo_requirements";
        }

        public interface IField
        {
            string name { get; }
            string title { get; }
            string description { get; }
            int level { get; }
            bool is_required { get; }
            bool is_repeated { get; }
            bool is_legs_array { get; }
            string one_of_group { get; }
        }

        public abstract class FieldBase : IField
        {
            protected FieldBase(string name, JObject schema, int level, bool is_required, bool is_repeated)
            {
                this.name = name;
                title = (string)schema?["title"] ?? name;
                description = (string)schema?["description"] ?? "";
                one_of_group = (string)schema?["oneOfGroup"];
                this.level = level;
                this.is_required = is_required;
                this.is_repeated = is_repeated;
            }

            public string name { get; }
            public string title { get; }
            public string description { get; }
            public int level { get; }
            public bool is_required { get; }
            public bool is_repeated { get; }
            public bool is_legs_array => is_repeated && name == Constants.legs;
            public string one_of_group { get; }
        }

        /// <summary>
        /// A plain parameter; T is bool?, string, long? or double?.
        /// </summary>
        public class Field<T> : FieldBase
        {
            public Field(string name, JObject schema, int level, bool is_required, bool is_repeated)
                : base(name, schema, level, is_required, is_repeated)
            {
                min_value = _value(schema?["minimum"]);
                max_value = _value(schema?["maximum"]);
                default_value = _value(schema?["default"]);
                format = (string)schema?["format"];
            }

            public T min_value { get; }
            public T max_value { get; }
            public T default_value { get; }
            public string format { get; }

            static T _value(JToken token) => token == null || token.Type == JTokenType.Null ? default(T) : token.ToObject<T>();
        }

        /// <summary>
        /// A choice among the wire values of "enum"; "enumNames" gives the names shown for them.
        /// </summary>
        public class EnumField : Field<string>
        {
            public EnumField(string name, JObject schema, int level, bool is_required, bool is_repeated)
                : base(name, schema, level, is_required, is_repeated)
            {
                var names = schema["enumNames"] as JArray;
                var descriptions = schema["enumDescriptions"] as JArray;
                elements = ((JArray)schema["enum"]).Select((v, i) => new Element((string)v, (string)names?.ElementAtOrDefault(i) ?? (string)v,
                    (string)descriptions?.ElementAtOrDefault(i))).ToList();
            }

            public IReadOnlyList<Element> elements { get; }

            public string wire_to_display(string wire) => elements.FirstOrDefault(e => e.name == wire)?.display_name ?? wire;
            public string display_to_wire(string display) => elements.FirstOrDefault(e => e.display_name == display)?.name ?? display;

            public class Element
            {
                public Element(string name, string display_name, string description)
                {
                    this.name = name;
                    this.display_name = display_name;
                    this.description = description;
                }

                public string name { get; }
                public string display_name { get; }
                public string description { get; }
            }
        }

        /// <summary>
        /// A group of parameters (an object schema).
        /// </summary>
        public class GroupField : FieldBase
        {
            public GroupField(string name, JObject schema, int level, bool is_required, bool is_repeated)
                : base(name, schema, level, is_required, is_repeated)
            {
                var required = new HashSet<string>((schema?["required"] as JArray)?.Select(t => (string)t) ?? Enumerable.Empty<string>());
                fields = ((schema?["properties"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                    .Where(p => p.Name != Constants.order_type && p.Value is JObject)
                    .Select(p => _field(p.Name, (JObject)p.Value, level + 1, required.Contains(p.Name)))
                    .ToList();
            }

            public IReadOnlyList<IField> fields { get; }
        }

        /// <summary>
        /// A child order: its parameters are an order of any enabled type.
        /// </summary>
        public class ChildField : FieldBase
        {
            public ChildField(string name, JObject schema, int level, bool is_required, bool is_repeated)
                : base(name, schema, level, is_required, is_repeated) { }
        }

        AlgoOrderSchema(string name, JObject schema)
        {
            this.name = name;
            display_name = (string)schema["title"] ?? name;
            description = (string)schema["description"] ?? "";
            abbreviation = OrderTypes.get_metadata(name).KeyBinding;
            root = new GroupField(name, schema, -1, true, false);
            var requirements = schema[Constants.algo_requirements] as JObject;
            native_securities_enabled = JsonUtils.get_bool(requirements, "native");
            synthetic_securities_enabled = JsonUtils.get_bool(requirements, "synthetic");
        }

        public string name { get; }
        public string display_name { get; }
        public string description { get; }
        public string abbreviation { get; }
        public GroupField root { get; }
        public IEnumerable<IField> fields => root.fields;

        /// <summary>
        /// An exchange's own order type (Limit, Market, Stop...), not one the algo engine works.
        /// </summary>
        public bool is_outright => OrderTypes.is_outright(name);
        public bool is_multileg => fields.Any(f => f.is_legs_array);
        public bool native_securities_enabled { get; }
        public bool synthetic_securities_enabled { get; }

        /// <summary>
        /// A new definition of this order type: only its type, the parameters left to their
        /// defaults.
        /// </summary>
        public JObject make_definition() => new JObject { [Constants.order_type] = name };

        public static AlgoOrderSchema from_algo_order_record(AlgoOrderRecordImmutable record) =>
            new AlgoOrderSchema(record.Name, _parse(record.Schema));

        /// <summary>
        /// A schema with no parameters, for an order type the back end did not declare.
        /// </summary>
        public static AlgoOrderSchema make_stub_schema(string algo_order_type, string title = null) =>
            new AlgoOrderSchema(algo_order_type ?? "", new JObject { ["title"] = title ?? algo_order_type ?? "" });

        public static string get_order_type(JObject json_def) => JsonUtils.get_str(json_def, Constants.order_type, "");

        /// <summary>
        /// The type of an order's algo text, as the back end reads it: none is a Limit order, a JSON
        /// definition names it in "@type", other text is the type itself.
        /// </summary>
        public static string get_order_type(string json_def)
        {
            if (string.IsNullOrWhiteSpace(json_def))
                return OrderTypes.Limit;
            try { return get_order_type(JObject.Parse(json_def)); }
            catch (Exception) { return json_def.Trim(); }
        }

        static JObject _parse(string schema)
        {
            try { return string.IsNullOrEmpty(schema) ? new JObject() : JObject.Parse(schema); }
            catch (Exception e) { Log.Ui.Warn($"Bad algo order schema: {e.Message}"); return new JObject(); }
        }

        static IField _field(string name, JObject schema, int level, bool is_required)
        {
            var is_repeated = (string)schema["type"] == "array";
            var element = is_repeated ? schema["items"] as JObject ?? new JObject() : schema;
            if (element["oneOf"] != null || element["$ref"] != null)
                return new ChildField(name, element, level, is_required, is_repeated);
            if (element["enum"] is JArray)
                return new EnumField(name, element, level, is_required, is_repeated);
            switch ((string)element["type"])
            {
            case "boolean": return new Field<bool?>(name, element, level, is_required, is_repeated);
            case "integer": return new Field<long?>(name, element, level, is_required, is_repeated);
            case "number": return new Field<double?>(name, element, level, is_required, is_repeated);
            case "object": return new GroupField(name, element, level, is_required, is_repeated);
            default: return new Field<string>(name, element, level, is_required, is_repeated);
            }
        }
    }
}
