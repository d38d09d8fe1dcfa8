/*
 * Extension helpers read fields from an order record's state and definition parts. They substitute
 * a default when the part is absent: 0, NaN, an empty string, DateTime.MinValue, Inactive,
 * Undefined or None. Display helpers build order, side and order-collection text on top of those
 * readers, formatting prices through TickUtils with a contract specification. Orders are classed
 * as outright or algo by the order type that AlgoOrderSchema reads from the definition's algo
 * string.
 */
using Google.Protobuf.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
using briribex.api;
using briribex.utils;
using briribex.api.orderman;
using briribex.co2;
using briribex.spark;
using pelvario.ui;
using pelvario.ui.utilities;
using pelvario.utils;

namespace pelvario.spark
{
    static class OrderUtils
    {
        public static long filled( this OrderRecordImmutable order ) => order.HasState ? order.State.FilledQuantity : 0;
        /// <summary>
        /// Divides filled by quantity as doubles, so 30 filled of 120 gives 0.25. Without state the
        /// result is NaN; a zero quantity gives NaN or infinity under floating division.
        /// </summary>
        public static double fill_ratio( this OrderRecordImmutable order ) => order.HasState ? (double)order.State.FilledQuantity / order.State.Quantity : double.NaN;
        public static long quantity(this OrderRecordImmutable order) => order.HasState ? order.State.Quantity : 0;
        /// <summary>
        /// Remaining quantity, e.g. 120 ordered with 30 filled gives 90; 0 when there is no state.
        /// </summary>
        public static long working_quantity(this OrderRecordImmutable order) => order.HasState ? order.State.Quantity - order.State.FilledQuantity : 0;
        public static double price(this OrderRecordImmutable order) => order.HasState ? order.State.Price : double.NaN;
        /// <summary>
        /// Returns the same value as price.
        /// </summary>
        public static double ui_price(this OrderRecordImmutable order) => order.HasState ? (order.State.Price) : double.NaN;
        public static double avg_price(this OrderRecordImmutable order) => order.HasState ? order.State.AvgPrice : double.NaN;
        public static double last_price(this OrderRecordImmutable order) => order.HasState ? order.State.LastPrice : double.NaN;
        public static string last_msg(this OrderRecordImmutable order) => order.HasState ? order.State.LastMsg : string.Empty;
        /// <summary>
        /// Never returns null: a missing state, a missing custom state or a null inner map all give
        /// an empty dictionary.
        /// </summary>
        public static IReadOnlyDictionary<string, DynamicOrderParam> dynamic_custom_state(this OrderRecordImmutable order) =>
            order.HasState && order.State.HasCustomState ? order.State.CustomState.CustomState ?? DictionaryHelper.empty<string, DynamicOrderParam>() : DictionaryHelper.empty<string, DynamicOrderParam>();

        /// <summary>
        /// Both timestamps need the state part as well as their own field, so a record with a
        /// timestamp but no state still gives MinValue.
        /// </summary>
        public static DateTime created(this OrderRecordImmutable order) => order.HasState && order.HasCreated ? order.Created.ToDateTime() : DateTime.MinValue;
        public static DateTime last_change(this OrderRecordImmutable order) => order.HasState && order.HasLastChange ? order.LastChange.ToDateTime() : DateTime.MinValue;
        public static OrderStatus status(this OrderRecordImmutable order) => order.HasState ? order.State.Status : OrderStatus.Inactive;

        public static UInt32 security_key(this OrderRecordImmutable order) => order.HasDef ? order.Def.SecurityKey : 0;
        public static Side side(this OrderRecordImmutable order) => order.HasDef ? order.Def.Side : Side.Undefined;
        public static string user(this OrderRecordImmutable order) => order.HasDef ? order.Def.User : string.Empty;
        public static uint user_id(this OrderRecordImmutable order) => order.HasDef ? order.Def.UserId : default(uint);
        public static string account(this OrderRecordImmutable order) => order.HasDef ? order.Def.Account : string.Empty;
        public static uint account_id(this OrderRecordImmutable order) => order.HasDef ? order.Def.AccountId : default(uint);


        /// <summary>
        /// These two read Def without checking HasDef, so they rely on the definition being
        /// present.
        /// </summary>
        public static string order_type(this OrderRecordImmutable order) => AlgoOrderSchema.get_order_type(order.Def.Algo);
        public static uint algo_template_key(this OrderRecordImmutable order) => order.Def.Algo.get_algo_template_id();

        /// <summary>
        /// The algo string is parsed as JSON and the template id read from it. Any exception during
        /// parsing or reading gives 0.
        /// </summary>
        static uint get_algo_template_id(this string algo)
        {
            try { return JsonUtils.get_uint(Newtonsoft.Json.Linq.JObject.Parse(algo), AlgoOrderSchema.Constants.algo_template_id); }
            catch (Exception) { return 0; }
        }

        public static OrderSubType sub_type(this OrderRecordImmutable order) => order.HasDef ? order.Def.SubType : OrderSubType.None;
        public static TimeInForce time_in_force(this OrderRecordImmutable order) => order.HasDef ? order.Def.TimeInForce : TimeInForce.Undefined;

        public static bool is_outright_order(this OrderRecordImmutable order)
        {
            return is_outright_order(AlgoOrderSchema.get_order_type(order.Def.Algo));
        }

        public static bool is_outright_order(string order_type)
        {
            return OrderTypes.is_outright(order_type);
        }

        public static bool is_algo_order(string algo_type)
        {
            return !is_outright_order(algo_type);
        }

        /// <summary>
        /// An order can be detached only when it has a parent, that is, a nonzero ParentKey.
        /// </summary>
        public static bool can_detach(this OrderRecordImmutable order)
        {
            return has_parent(order);
        }

        public static string display_name(this OrderSecurity order_tuple) => display_name(order_tuple.order_type, order_tuple.algo);

        /// <summary>
        /// Precedence: a spreader with a security shows the security text, otherwise an algo shows
        /// its name, otherwise the raw order type. For example, a spreader with no security but an
        /// algo shows the algo name.
        /// </summary>
        public static string display_name(string order_type, AlgoData? algo, SecurityImmutable? security = default(SecurityImmutable?))
        {
            if (order_type == OrderTypes.Spreader && security != null)
                return security.ToString();
            if (algo != null)
                return algo.Value.name;
            return order_type;
        }

        /// <summary>
        /// Writes one line per item. The side/price, filled, TIF and type lines come only from a
        /// present definition, and the price and fill figures also need state. The security
        /// argument is used only to format the price. The Security line shows the definition's key.
        /// A parent key line is added after it only when ParentKey is nonzero. The last line has no
        /// trailing newline.
        /// </summary>
        public static string full_description(
            this OrderRecordImmutable order,
            SecurityImmutable security)
        {
            var bldr = new StringBuilder();
            string sec;
            if (order.HasDef)
            {
                sec = $"Security: {order.Def.SecurityKey}";
                if (order.HasState)
                {
                    bldr.AppendLine($"{order.Def.Side}: {TickUtils.format(security.ContractSpec, order.State.Price)}");
                    bldr.AppendLine($"Filled: {order.filled()} / {order.State.Quantity}");
                }
                else
                {
                    bldr.AppendLine($"{order.Def.Side}: (price-unknown)");
                    bldr.AppendLine("Filled: (quantity-unknown)");
                }
                bldr.AppendLine($"TIF: {order.Def.TimeInForce}");
                bldr.AppendLine("Type: " + AlgoOrderSchema.get_order_type(order.Def.Algo));
            }
            else
            {
                sec = "Security: (id-unknown)";
                bldr.AppendLine("(side-unknown): (price-unknown)");
                bldr.AppendLine("Filled: (quantity-unknown)");
            }
            bldr.AppendLine($"Order: {order.Key}");
            if (order.has_parent())
            {
                bldr.AppendLine(sec);
                bldr.Append($"Parent Key: {order.ParentKey}");
            }
            else
                bldr.Append(sec);
            return bldr.ToString();
        }

        /// <summary>
        /// Gives "side price @ quantity", with placeholders for a missing definition or state.
        /// </summary>
        public static string short_description(this OrderRecordImmutable order, ContractSpecificationImmutable? spec) =>
            (order.HasDef ? order.Def.Side.ToString() : "(unknown-side)") + " " +
            (order.HasState ? $"{TickUtils.format(spec, order.State.Price)} @ {order.State.Quantity}" : "(unknown-price) @ (unknown-quantity)");


        /// <summary>
        /// Gives "security side quantity @ price", the price formatted with the security's
        /// specification.
        /// </summary>
        public static string short_description(SecurityImmutable security, Side side, double price, long quantity) => (new StringBuilderEx(new[]
        {
            
            security.ToString(),
            " ",
            side.ToString(),
            " ",
            price_quantity_description(price, quantity, security.spec_or_default())
        })).ToString();

        /// <summary>
        /// Like the overload above but read from the order and followed by its fill status in
        /// parentheses. A null security is shown as "unknown security".
        /// </summary>
        public static string short_description(this OrderRecordImmutable order, SecurityImmutable? security) => (new StringBuilderEx(new[]
        {
            security?.ToString() ?? "unknown security",
            " ",
            order.side().ToString(),
            " ",
            price_quantity_description(order.price(), order.quantity(), security.spec_or_default()),
            " (",
            order.filled_status_description(security.spec_or_default()),
            ")"
        })).ToString();

        /// <summary>
        /// Quantity comes before price. If TickUtils.format returns null, the price falls back to
        /// two to four decimals, e.g. 3.14159 gives "3.1416" and 2 gives "2.00".
        /// </summary>
        public static string price_quantity_description(double price, long quantity,ContractSpecificationImmutable spec) => (new StringBuilderEx(new[]
        {
            quantity.ToString(),
            " @ ",
            TickUtils.format(spec, price) ?? price.ToString("#0.00##")
        })).ToString();

        /// <summary>
        /// Builds "filled N", adds " @ average price" only when something has filled, then ", " and
        /// the status in title case. With no state this reads filled 0 and status Inactive.
        /// </summary>
        public static string filled_status_description(this OrderRecordImmutable order, ContractSpecificationImmutable spec)
        {
            var builder = new StringBuilderEx(new[]
            {
                "filled ",
                order.filled().ToString()
            });
            if (order.filled() > 0)
                builder.Add(new[]
                {
                    " @ ",
                    TickUtils.format(spec, order.avg_price())
                });
            builder.Add(new[]
            {
                ", ",
                DisplayNameHelper.camel_to_title_case(order.status().ToString(), TextCapitalizationFormat.Default)
            });
            return builder.ToString();
        }

        public static bool has_parent( this OrderRecordImmutable order ) => order.ParentKey != 0;
        /// <summary>
        /// Only Working counts as active; a record without state is never active.
        /// </summary>
        public static bool is_active(this OrderRecordImmutable order) => order.HasState ? (order.State.Status == OrderStatus.Working) : false;
        /// <summary>
        /// True for PendingWorking, Completed and Working; false for any other status or when state
        /// is missing.
        /// </summary>
        public static bool is_non_terminal( this OrderRecordImmutable order ) => order.HasState ?
            (order.State.Status == OrderStatus.PendingWorking || order.State.Status == OrderStatus.Completed ||
             order.State.Status == OrderStatus.Working) : false;

        public static string display_name(this OrderSecurityAlgo order_sec_algo )
        {
            return display_name(order_sec_algo.order_type, order_sec_algo.algo, order_sec_algo.security);
        }

        public static System.Windows.Media.Brush badge_fill(AlgoDefinitionMetadata? algo_meta, OrderMetadata order_meta)
        {
            return new System.Windows.Media.SolidColorBrush(badge_color(algo_meta, order_meta));
        }

        public static System.Windows.Media.Color badge_color(AlgoDefinitionMetadata? algo_meta, OrderMetadata order_meta)
        {
            // A badge colour from the algo metadata wins; otherwise the order metadata's colour is
            // used.
            var badge_color = algo_meta?.badge_color;
            return badge_color != null ? badge_color.Value : order_meta.Color.rgb_color();       
        }

        public static string order_collection_summary(double best_price, long best_price_volume, long total_volume)
        {
            // Uses the default contract specification for price formatting.
            return OrderUtils.order_collection_summary(best_price, best_price_volume, total_volume, SecurityDataHelper.Defaults.ContractSpecificationImmutable);
        }

        public static string order_collection_summary(double best_price, long best_price_volume, long total_volume, ContractSpecificationImmutable spec)
        {
            // An empty collection gives no text. When some volume sits away from the best price
            // the total is shown in parentheses, e.g. best 5 and total 12 give "5 (12) @ price";
            // equal volumes give "5 @ price".
            if (total_volume == 0L)
                return string.Empty;

            if (total_volume != best_price_volume)
                return $"{best_price_volume} ({total_volume}) @ {TickUtils.format(spec, best_price)}";

            return $"{best_price_volume} @ {TickUtils.format(spec, best_price)}";
        }

        public static string order_collection_summary(double best_price, double avg_price, long best_price_volume, long total_volume, ContractSpecificationImmutable spec)
        {
            if (total_volume == 0L)
                return string.Empty;

            // When volumes differ the total is paired with the average price, e.g. "5 @ best (12 @
            // avg)".
            if (total_volume != best_price_volume)
                return $"{best_price_volume} @ {TickUtils.format(spec, best_price)} ({total_volume} @ {TickUtils.format(spec, avg_price)})";

            return $"{best_price_volume} @ {TickUtils.format(spec, best_price)}";
        }

        public static string past_tense(this Side side)
        {
            switch (side)
            {
                case Side.Buy:
                    return "Bought";
                case Side.Sell:
                    return "Sold";
                default:
                    return side.ToString();
            }
        }

        public static string abbreviate(this Side side)
        {
            // Any side other than Buy or Sell, including Undefined, abbreviates to "E".
            switch (side)
            {
                case Side.Buy:
                    return "B";
                case Side.Sell:
                    return "S";
                case Side.Undefined:
                default:
                    return "E";
            }
        }

        public static string order_sub_type_display_name(OrderSubType sub_type, bool use_long_name)
        {
            // Short names are single letters and long names add a word. None is empty when short
            // and "None" when long; values not listed are empty either way.
            switch (sub_type)
            {
                case OrderSubType.HedgingLeg:
                    if (!use_long_name)
                        return "H";
                    else
                        return "Hedging (H)";
                case OrderSubType.QuotingLeg:
                    if (!use_long_name)
                        return "Q";
                    else
                        return "Quoting (Q)";
                case OrderSubType.None:
                    if (!use_long_name)
                        return string.Empty;
                    else
                        return "None";
                default:
                    return string.Empty;
            }
        }

        public static AggressorSide to_aggressor( this Side side )
        {
            // Sides other than Buy and Sell map to AggressorSide.None.
            switch( side )
            {
                case Side.Buy:
                    return AggressorSide.Buy;
                case Side.Sell:
                    return AggressorSide.Sell;
                default:
                    return AggressorSide.None;
            }
        }

        /// <summary>
        /// Shared delegate that selects an order record's Key.
        /// </summary>
        public static readonly Func<OrderRecordImmutable, uint> RecordKeySelector = ( o => o.Key );
    }
}
