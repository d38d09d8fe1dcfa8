/*
 * Holds the order type name strings, the subset of them treated as outright, and a key binding and
 * color for each type. The static constructor fills both lookup tables once from the name fields.
 * is_outright and get_metadata then only read those tables, and unknown names fall back to a
 * default.
 */
using System.Collections.Generic;
using briribex.spark;
using pelvario.ui;

namespace pelvario.spark
{
    public static class OrderTypes
    {
        /// <summary>
        /// Each value equals its field name, and these strings are the keys used in both lookup
        /// tables below.
        /// </summary>
        public static string Limit = "Limit";
        public static string Market = "Market";
        public static string Stop = "Stop";
        public static string StopLimit = "StopLimit";
        public static string GLBXIceberg = "GLBXIceberg";
        public static string Spreader = "Spreader";

        /// <summary>
        /// The names from here down have metadata entries but are never added to the outright set.
        /// </summary>
        public static string Cover = "Cover";
        public static string Iceberg = "Iceberg";
        public static string Join = "Join";
        public static string Lean = "Lean";
        public static string Offset = "Offset";
        public static string Pricer = "Pricer";
        public static string Tick = "Tick";
        public static string TimeBox = "TimeBox";
        public static string Top = "Top";
        public static string Trigger = "Trigger";

        /// <summary>
        /// Filled only in the static constructor with Limit, Market, Stop, StopLimit and
        /// GLBXIceberg, so Spreader and the names in the second group test as not outright.
        /// </summary>
        static readonly HashSet<string> _outright_order_types = new HashSet<string>();

        static readonly Dictionary<string, OrderMetadata> _metadata = new Dictionary<string, OrderMetadata>();

        /// <summary>
        /// Returned for null or unregistered names: an empty key binding and the default order
        /// color.
        /// </summary>
        static readonly OrderMetadata _default_metadata = new OrderMetadata
        {
            KeyBinding = "",
            Color = BRIRIBEXColors.Orders.default_order,
        };

        /// <summary>
        /// Static field initializers run before this body, so the name strings are already set when
        /// they are used as keys here.
        /// </summary>
        static OrderTypes()
        {
            _outright_order_types.Add(Limit);
            _outright_order_types.Add(Market);
            _outright_order_types.Add(Stop);
            _outright_order_types.Add(StopLimit);
            _outright_order_types.Add(GLBXIceberg);

            // Every declared name gets an entry. Several types share a binding letter, for example
            // Limit and Lean both use L, so a binding alone does not identify one type.
            _metadata[Market] = new OrderMetadata {KeyBinding = "M", Color = BRIRIBEXColors.yellow.rgb_color()};
            _metadata[Limit] = new OrderMetadata {KeyBinding = "L", Color = BRIRIBEXColors.green.rgb_color()};
            _metadata[Stop] = new OrderMetadata {KeyBinding = "S", Color = BRIRIBEXColors.red_orange.rgb_color()};
            _metadata[StopLimit] = new OrderMetadata
                                   {KeyBinding = "SL", Color = BRIRIBEXColors.pale_green.rgb_color()};
            _metadata[GLBXIceberg] = new OrderMetadata
                                     {KeyBinding = "GB", Color = BRIRIBEXColors.Orders.glbx_iceberg_order};
            _metadata[Iceberg] = new OrderMetadata {KeyBinding = "I", Color = BRIRIBEXColors.pale_blue.rgb_color()};
            _metadata[TimeBox] = new OrderMetadata {KeyBinding = "TB", Color = BRIRIBEXColors.purple.rgb_color()};
            _metadata[Tick] = new OrderMetadata {KeyBinding = "T", Color = BRIRIBEXColors.Orders.tick_order};
            _metadata[Lean] = new OrderMetadata {KeyBinding = "L", Color = BRIRIBEXColors.Orders.lean_order};
            _metadata[Join] = new OrderMetadata {KeyBinding = "J", Color = BRIRIBEXColors.Orders.join_order};
            _metadata[Top] = new OrderMetadata {KeyBinding = "D", Color = BRIRIBEXColors.Orders.top_order};
            _metadata[Cover] = new OrderMetadata {KeyBinding = "C", Color = BRIRIBEXColors.Orders.cover_order};
            _metadata[Pricer] = new OrderMetadata {KeyBinding = "C", Color = BRIRIBEXColors.Orders.pricer_order};
            _metadata[Offset] = new OrderMetadata {KeyBinding = "O", Color = BRIRIBEXColors.Orders.off_order};
            _metadata[Trigger] = new OrderMetadata {KeyBinding = "T", Color = BRIRIBEXColors.Orders.trigger_order};
            // Spreader has metadata, but its binding is empty like the default's.
            _metadata[Spreader] = new OrderMetadata
                                  {KeyBinding = "", Color = BRIRIBEXColors.Orders.spreader_order};
        }

        /// <summary>
        /// Uses an ordinal, case-sensitive match against the outright set, so null, unknown or
        /// differently cased names give false.
        /// </summary>
        public static bool is_outright(string order_type)
        {
            return _outright_order_types.Contains(order_type);
        }

        public static OrderMetadata get_metadata(string order_type)
        {
            // The null check comes first because Dictionary.TryGetValue throws on a null key. For
            // example, get_metadata(null) and get_metadata("Foo") both return the default
            // metadata.
            if (order_type != null && _metadata.TryGetValue(order_type, out var metadata))
            {
                return metadata;
            }

            return _default_metadata;
        }
    }
}
