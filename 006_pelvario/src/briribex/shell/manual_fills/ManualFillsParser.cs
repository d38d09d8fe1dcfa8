/*
 * Turns comma-separated fill rows into ParsedManualFill records and groups the cells that could
 * not be resolved so they can be corrected. parse_rows maps each header to a Cells assigner, and
 * each assigner writes the resolved value into pmf.result and records a (raw text, success) pair.
 * get_conflicts reads those pairs back to bucket failures by component and raw text.
 * assign_component then provides a setter per component so that a replacement value can be written
 * into a ManualFill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using briribex.api;
using briribex.api.position;
using briribex.api.user;
using briribex.collections;
using briribex.utils;
using pelvario;
using pelvario.utils;
using pelvario.ui.spark;
using pelvario.ui.utility;

namespace briribex.shell.manual_fills
{
    static class ManualFillsParser
    {
        /// <summary>
        /// Returns a setter for the given component; each one converts the supplied object with
        /// try_convert. For the nullable tuples, GetValueOrDefault yields a default struct when
        /// there is no value, so its id is cast to the stored key. Side falls back to default(Side)
        /// and Price to NaN. An enum value with no case throws.
        /// </summary>
        public static Action<ManualFill, object> assign_component(ManualFillsImportConflictsView.ManualFillComponent component)
        {
            switch(component)
            {
                case ManualFillsImportConflictsView.ManualFillComponent.Security:
                    return (mf,val) => mf.SecurityKey = (uint)(val.try_convert<SecurityImmutable?>().GetValueOrDefault().Id);
                case ManualFillsImportConflictsView.ManualFillComponent.Account:
                    return (mf, val) => mf.AccountId = (uint)(val.try_convert<AccountTuple?>().GetValueOrDefault().id);
                case ManualFillsImportConflictsView.ManualFillComponent.User:
                    return (mf, val) => mf.UserId = (uint)(val.try_convert<UserTuple?>().GetValueOrDefault().id);
                case ManualFillsImportConflictsView.ManualFillComponent.Side:
                    return (mf, val) => mf.Side = val.try_convert<Side>(default(Side));
                case ManualFillsImportConflictsView.ManualFillComponent.Size:
                    return (mf, val) => mf.Quantity = val.try_convert<uint>();
                case ManualFillsImportConflictsView.ManualFillComponent.Price:
                    return (mf, val) => mf.Price = val.try_convert<double>(double.NaN);
                default:
                    throw new ArgumentOutOfRangeException(nameof(component));
            }
        }

        /// <summary>
        /// Builds one inner dictionary per component, keyed by the unresolved cell text, listing
        /// every fill that failed on that text.
        /// </summary>
        public static Dictionary<ManualFillsImportConflictsView.ManualFillComponent, Dictionary<string, List<ParsedManualFill>>> get_conflicts(IEnumerable<ParsedManualFill> parsed_fills)
        {
            // Every component gets an entry up front, so callers can index any component even when
            // it has no conflicts.
            var missing_components = EnumHelper.get_values<ManualFillsImportConflictsView.ManualFillComponent>().ToDictionary(c => c,
                                                                                                                                    _=> new Dictionary<string, List<ParsedManualFill>>());
            Func<string, List<ParsedManualFill>> mk_list = _=> new List<ParsedManualFill>();

            void add_missing(ManualFillsImportConflictsView.ManualFillComponent component, string text, ParsedManualFill result)
            {
                // A null cell text is grouped under the empty string. A fill that failed on
                // several cells is added to several groups.
                missing_components[component].GetOrAdd(text ?? string.Empty, mk_list).Add(result);
            }

            foreach (var pmf in parsed_fills)
            {
                // Item1 is the raw cell text and Item2 is whether it resolved.
                if (!pmf.security.Item2)
                    add_missing(ManualFillsImportConflictsView.ManualFillComponent.Security, pmf.security.Item1, pmf);
                if (!pmf.account.Item2)
                    add_missing(ManualFillsImportConflictsView.ManualFillComponent.Account, pmf.account.Item1, pmf);
                if (!pmf.user.Item2)
                    add_missing(ManualFillsImportConflictsView.ManualFillComponent.User, pmf.user.Item1, pmf);
                if (!pmf.quantity.Item2)
                    add_missing(ManualFillsImportConflictsView.ManualFillComponent.Size, pmf.quantity.Item1, pmf);
                if (!pmf.side.Item2)
                    add_missing(ManualFillsImportConflictsView.ManualFillComponent.Side, pmf.side.Item1, pmf);
                if (!pmf.price.Item2)
                    add_missing(ManualFillsImportConflictsView.ManualFillComponent.Price, pmf.price.Item1, pmf);
            }

            return missing_components;
        }

        public const string file_extension = "csv";

        /// <summary>
        /// Column header names; nameof makes each value equal its field name, for example
        /// "Quantity".
        /// </summary>
        private static class Headers
        {
            public const string Security = nameof(Security);
            public const string Account = nameof(Account);
            public const string User = nameof(User);
            public const string Side = nameof(Side);
            public const string Quantity = nameof(Quantity);
            public const string Price = nameof(Price);
        }

        /// <summary>
        /// Accepts id-to-name maps and turns each into a name-to-id function. Security names are
        /// produced with ToString before the map is reversed.
        /// </summary>
        public static IEnumerable<ParsedManualFill> parse_rows(IEnumerable<string> rows, IReadOnlyDictionary<uint, SecurityImmutable> security_map,
                                                               IReadOnlyDictionary<uint, string> account_map,
                                                               IReadOnlyDictionary<uint, string> user_map)
        {
            return parse_rows(rows,
                              reverse_lookup(security_map.create(s => s.ToString())),
                              reverse_lookup(account_map),
                              reverse_lookup(user_map));
        }

        /// <summary>
        /// Inverts the map by grouping keys under their names with ToLookup, so duplicate names do
        /// not throw. The first key in source order wins. For example, {5:"ACC", 7:"ACC"} resolves
        /// "ACC" to 5 when 5 is enumerated first.
        /// </summary>
        public static Func<string, TKey> reverse_lookup<TKey>(IReadOnlyDictionary<TKey, string> map)
        {
            var lookup = map.ToLookup(kv=>kv.Value, kv=>kv.Key);
            return cell_text =>
            {
                // Unknown text returns default(TKey), which for uint is 0; the Cells assigners
                // treat 0 as not found.
                if (!lookup.Contains(cell_text))
                    return default(TKey);
                return lookup[cell_text].First();
            };
        }



        public static IEnumerable<ParsedManualFill> parse_rows(IEnumerable<string> rows,
                                                               Func<string, uint> security_id_lookup,
                                                               Func<string, uint> account_id_lookup,
                                                               Func<string, uint> user_id_lookup)
        {
            // Each header is bound to the assigner that fills its part of the ParsedManualFill.
            var columns = new Dictionary<string, RowParser.AssignColumnValue<ParsedManualFill>>
            {
                [Headers.Security] = Cells.security(security_id_lookup).with_null_check(),
                [Headers.Account] = Cells.account(account_id_lookup).with_null_check(),
                [Headers.User] = Cells.user(user_id_lookup).with_null_check(),
                [Headers.Side] = RowParser.with_null_check<ParsedManualFill>(Cells.side),
                [Headers.Quantity] = RowParser.with_null_check<ParsedManualFill>(Cells.quantity),
                [Headers.Price] = RowParser.with_null_check<ParsedManualFill>(Cells.price)
            };

            return rows.parse_rows(columns, Cells.delimiter);
        }



        static class Cells
        {
            public const char delimiter = ',';

            public static RowParser.AssignColumnValue<ParsedManualFill> security(Func<string, uint> reverse_id_lookup)
            {
                // The id is written even when the lookup failed. A resolved id of 0 is what marks
                // the cell as unresolved.
                return (ref ParsedManualFill pmf, string text) =>
                {
                    pmf.result.SecurityKey = reverse_id_lookup(text);
                    pmf.security = (text, pmf.result.SecurityKey != 0);
                };
            }

            public static void side(ref ParsedManualFill pmf, string cell_text)
            {
                // Only the first character is checked and the check is case-sensitive. "Buy" and
                // "B" give Buy, while "buy" fails.
                switch (cell_text[0])
                {
                    case 'B':
                        pmf.result.Side = Side.Buy;
                        break;
                    case 'S':
                        pmf.result.Side = Side.Sell;
                        break;
                    default:
                        // On failure result.Side keeps its prior value and only the flag is set to
                        // false.
                        pmf.side = (cell_text, false);
                        return;
                }
                pmf.side = (cell_text, true);
            }


            public static void quantity(ref ParsedManualFill pmf, string cell_text)
            {
                // uint parsing rejects negatives and fractions, so "-5" and "10.5" are both marked
                // unresolved.
                if(uint.TryParse(cell_text, out var qty))
                {
                    pmf.result.Quantity = qty;
                    pmf.quantity = (cell_text, true);
                }
                else
                    pmf.quantity = (cell_text, false);
            }

            public static void price(ref ParsedManualFill pmf, string cell_text)
            {
                // double.TryParse uses the current culture, so whether "1.5" or "1,5" parses
                // depends on the machine's settings.
                if(double.TryParse(cell_text, out var price))
                {
                    pmf.result.Price = price;
                    pmf.price = (cell_text, true);
                }
                else
                {
                    pmf.price = (cell_text, false);
                }
            }

            public static RowParser.AssignColumnValue<ParsedManualFill> account(Func<string, uint> reverse_id_lookup)
            {
                // Same pattern as security: a lookup result of 0 flags the account as unresolved.
                return (ref ParsedManualFill pmf, string text) =>
                {
                    pmf.result.AccountId = reverse_id_lookup(text);
                    pmf.account = (text, pmf.result.AccountId != 0);
                };
            }

            public static RowParser.AssignColumnValue<ParsedManualFill> user(Func<string, uint> reverse_id_lookup)
            {
                // Same pattern: a user id of 0 from the lookup flags the cell as unresolved.
                return (ref ParsedManualFill pmf, string text) =>
                {
                    pmf.result.UserId = reverse_id_lookup(text);
                    pmf.user = (text, pmf.result.UserId != 0);
                };
            }
        }
    }
}
