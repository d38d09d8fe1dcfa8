/*
 * Turns one comma-separated row of the trade-system file into a StrategyConfig, reading the 17
 * columns by position. Compound columns use ';' inside the field: range bars become a list of
 * ints, and order columns go to the nested AlgoOrderDef and ChildOrderDef parsers. ChildOrderDef
 * stores its numeric settings in a keyed dictionary and exposes them through typed properties.
 * After parsing, a Name is built from selected fields so that each row gets a readable label.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using spark_test.System.Tsys.Common;

namespace spark_test.System.Tsys.Strategy
{
    // "executable,spark_symbol,quarevia_symbol,buy_condition,sell_condition,exit_buy_condition,exit_sell_condition,"
    // "range_bars(3;5;8),bars_look_back(4),lot_size,"
    // "entry_order,first_entry_child,second_entry_child,"
    // "exit_order,exit_child,"
    // "router(spark),account(test_account)"
    public class StrategyConfig
    {
        /// <summary>
        /// Parse failures surface as exceptions: a wrong column count, a non-numeric number or an
        /// unmatched order type each stop the row.
        /// </summary>
        public static StrategyConfig Parse(string csv)
        {
            var tokens         = csv.Split(',');
            var expectedFields = 17;
            // Any count other than 17 throws, whether there are too few columns or too many, so no
            // field can itself hold a comma.
            if (tokens.Length != expectedFields)
            {
                throw new InvalidDataException($"Insufficient number of fields in csv line '{csv}', present={tokens.Length}, expected={expectedFields}");
            }

            // Executable takes token 0, so the counter starts at 1; object initializers run top to
            // bottom, so each iToken++ moves to the next column and Account, read without
            // increment, ends on index 16.
            var iToken = 1;
            var res = new StrategyConfig
            {
                Executable = tokens[0],
                SparkSymbol = tokens[iToken++],
                QuareviaSymbol = tokens[iToken++],
                BuyCondition = tokens[iToken++],
                SellCondition = tokens[iToken++],
                ExitBuyCondition = tokens[iToken++],
                ExitSellCondition = tokens[iToken++],
                RangeBars = tokens[iToken++]
                           .Split(';')
                           .Select(int.Parse)
                           .ToList(),
                BarsLookBack = int.Parse(tokens[iToken++]),
                LotSize = int.Parse(tokens[iToken++]),
                EntryAlgoOrderDef = AlgoOrderDef.Parse(tokens[iToken++]),
                FirstEntryChildOrderDef = ChildOrderDef.Parse(tokens[iToken++]),
                SecondEntryChildOrderDef = ChildOrderDef.Parse(tokens[iToken++]),
                ExitAlgoOrderDef = AlgoOrderDef.Parse(tokens[iToken++]),
                ExitChildOrderDef = ChildOrderDef.Parse(tokens[iToken++]),
                Router = tokens[iToken++].ToEnum<OrderRouter.OrderRouterFactory.RouterTypeEnum>(),
                Account = tokens[iToken],
            };
            // The list 3, 5, 8 becomes "3_5_8".
            var rangeBars = string.Join("_", res.RangeBars.ToArray());
            // With the default row this gives
            // "ARBuy23-ARExitSell17-EPZ4-RB3_5_8-Market-StopLimit_-1;1-Limit_10". SellCondition,
            // ExitBuyCondition and the algo orders are not part of it, so rows that differ only
            // there share a Name.
            res.Name = $"{res.BuyCondition}-{res.ExitSellCondition}-{res.QuareviaSymbol}-RB{rangeBars}-{res.FirstEntryChildOrderDef}-{res.SecondEntryChildOrderDef}-{res.ExitChildOrderDef}";
            return res;
        }

        public override string ToString()
        {
            // Plain, non-interpolated literal, so the braces print doubled as written; Executable
            // and BarsLookBack are not included.
            return "{{name: " + Name
                 + ",spark_symbol: " + SparkSymbol
                 + ",quarevia_symbol: " + QuareviaSymbol
                 + ",buy_condition: " + BuyCondition
                 + ",sell_condition: " + SellCondition
                 + ",exit_buy_condition: " + ExitBuyCondition
                 + ",exit_sell_condition: " + ExitSellCondition
                 + ",range_bars: " + string.Join("_", RangeBars.ToArray())
                 + $",lot_size: {LotSize}"
                 + $",entry_order: {EntryAlgoOrderDef}"
                 + $",first_entry_child: {FirstEntryChildOrderDef}"
                 + $",second_entry_child: {SecondEntryChildOrderDef}"
                 + $",exit_order: {ExitAlgoOrderDef}"
                 + $",exit_child: {ExitChildOrderDef}"
                 + $",router: {Router}"
                 + ",account: " + Account + "}}";
        }

        /// <summary>
        /// Holds only the algo order type, parsed from the whole column with no ';' parameters.
        /// </summary>
        public class AlgoOrderDef
        {
            public static AlgoOrderDef Parse(string csv)
            {
                return new AlgoOrderDef
                {
                    AlgoOrderType = csv.ToEnum<AlgoOrderTypeEnum>(),
                };
            }

            public enum AlgoOrderTypeEnum
            {
                ZeroBarStop,
                FirstBarNative,
                ArrivalPriceWrapper,
                /// <summary>
                /// Unknown is the default until Parse sets a type.
                /// </summary>
                Unknown,
            }

            public AlgoOrderTypeEnum AlgoOrderType { get; set; } = AlgoOrderTypeEnum.Unknown;
        }

        /// <summary>
        /// Column format is the order type followed by up to two ';'-separated integers, with
        /// defaults filled in where they are left out.
        /// </summary>
        public class ChildOrderDef
        {
            /// <summary>
            /// Keys come from nameof of the matching properties, so a property rename keeps its key
            /// in step.
            /// </summary>
            private static readonly string LimitOffsetKey              = nameof(LimitOffset);
            private static readonly string StopOffsetKey               = nameof(StopOffset);
            private static readonly string StopLimitOffsetKey          = nameof(StopLimitOffset);
            private static readonly string StopLimitTickOffsetKey      = nameof(StopLimitTickOffset);
            private static readonly string ArrivalPriceOffsetKey       = nameof(ArrivalPriceOffset);
            private static readonly string ArrivalPriceDurationsecondsKey = nameof(ArrivalPriceDurationSeconds);

            public static ChildOrderDef Parse(string csv)
            {
                var tokens = csv.Split(';');
                var res = new ChildOrderDef
                {
                    OrderType = tokens[0].ToEnum<OrderTypeEnum>(),
                };

                // Market takes no settings and ignores any extra tokens. The others fall back to
                // 10 for the first value and 1 for the second: "Limit" gives LimitOffset 10, and
                // "StopLimit;-1;1" gives StopLimitOffset -1 and StopLimitTickOffset 1.
                switch (res.OrderType)
                {
                    case OrderTypeEnum.Market:
                        break;
                    case OrderTypeEnum.Limit:
                        var limitOffset = tokens.Length > 1 ? int.Parse(tokens[1]) : 10;
                        res.OrderParams.Add(LimitOffsetKey, limitOffset);
                        break;
                    case OrderTypeEnum.Stop:
                        var stopOffset = tokens.Length > 1 ? int.Parse(tokens[1]) : 10;
                        res.OrderParams.Add(StopOffsetKey, stopOffset);
                        break;
                    case OrderTypeEnum.StopLimit:
                        var stopLimitOffset = tokens.Length > 1 ? int.Parse(tokens[1]) : 10;
                        res.OrderParams.Add(StopLimitOffsetKey, stopLimitOffset);
                        var limitLimitTickOffset = tokens.Length > 2 ? int.Parse(tokens[2]) : 1;
                        res.OrderParams.Add(StopLimitTickOffsetKey, limitLimitTickOffset);
                        break;
                    case OrderTypeEnum.ArrivalPrice:
                        var arrivalPriceOffset = tokens.Length > 1 ? int.Parse(tokens[1]) : 10;
                        res.OrderParams.Add(ArrivalPriceOffsetKey, arrivalPriceOffset);
                        var arrivalPriceDurationSeconds = tokens.Length > 2 ? int.Parse(tokens[2]) : 1;
                        res.OrderParams.Add(ArrivalPriceDurationsecondsKey, arrivalPriceDurationSeconds);
                        break;
                    // Unknown, and any type not listed above, throws with the type text as the
                    // message.
                    default: throw new ArgumentOutOfRangeException(tokens[0]);
                }

                return res;
            }

            public enum OrderTypeEnum
            {
                Market,
                Limit,
                Stop,
                StopLimit,
                ArrivalPrice,
                Unknown,
            }

            public OrderTypeEnum OrderType { get; set; } = OrderTypeEnum.Unknown;

            /// <summary>
            /// Only the keys set by Parse's case for this order type are present.
            /// </summary>
            private Dictionary<string, object> OrderParams { get; set; } = new Dictionary<string, object>();

            public override string ToString()
            {
                if (OrderParams.Count > 0)
                {
                    // Only values are joined, with no keys, so "StopLimit;-1;1" prints as
                    // "StopLimit_-1;1"; this text also goes into StrategyConfig.Name.
                    return $"{OrderType}_{string.Join(";", OrderParams.Select(pair => pair.Value))}";
                }

                return $"{OrderType}";
            }

            /// <summary>
            /// Each accessor throws KeyNotFoundException when the order type did not store that
            /// key, such as LimitOffset on a Market order.
            /// </summary>
            public int LimitOffset                => (int) OrderParams[LimitOffsetKey];
            public int StopOffset                 => (int) OrderParams[StopOffsetKey];
            public int StopLimitOffset            => (int) OrderParams[StopLimitOffsetKey];
            public int StopLimitTickOffset        => (int) OrderParams[StopLimitTickOffsetKey];
            public int ArrivalPriceOffset         => (int) OrderParams[ArrivalPriceOffsetKey];
            public int ArrivalPriceDurationSeconds => (int) OrderParams[ArrivalPriceDurationsecondsKey];
        }

        /// <summary>
        /// Empty until Parse builds it; a directly constructed instance keeps these defaults, and
        /// Parse replaces each of them.
        /// </summary>
        public string Name                         { get; set; } = string.Empty;
        public string Executable                   { get; set; } = string.Empty;
        public string SparkSymbol                  { get; set; } = string.Empty;
        public string QuareviaSymbol                    { get; set; } = string.Empty;
        public string BuyCondition                 { get; set; } = string.Empty;
        public string SellCondition                { get; set; } = string.Empty;
        public string ExitBuyCondition             { get; set; } = string.Empty;
        public string ExitSellCondition            { get; set; } = string.Empty;
        public List<int> RangeBars                 { get; set; } = new List<int>();
        public int BarsLookBack                    { get; set; } = 4;
        public int LotSize                         { get; set; } = 1;
        public AlgoOrderDef EntryAlgoOrderDef      { get; set; } = new AlgoOrderDef();
        public ChildOrderDef FirstEntryChildOrderDef { get; set; } = new ChildOrderDef();
        public ChildOrderDef SecondEntryChildOrderDef { get; set; } = new ChildOrderDef();
        public AlgoOrderDef ExitAlgoOrderDef       { get; set; } = new AlgoOrderDef();
        public ChildOrderDef ExitChildOrderDef     { get; set; } = new ChildOrderDef();

        public OrderRouter.OrderRouterFactory.RouterTypeEnum Router { get; set; } = OrderRouter.OrderRouterFactory.RouterTypeEnum.Unknown;
        public string                          Account             { get; set; } = string.Empty;
    }
}
