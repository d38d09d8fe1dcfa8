/*
 * Helpers for analysing order and fill history in tests. calc_pnl replays fills in sequence and
 * keeps a net long or short position with its average entry price. It books realized profit
 * whenever a fill reduces the opposite side. find_all_child_by_root follows parent links level by
 * level to list an order and all its descendants. process_order_state picks named numeric values
 * out of an order's custom state. add_model_mark inserts a tag before a file extension.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using briribex.api;
using briribex.api.admin;
using briribex.api.orderman;
using briribex.api.md;
using briribex.collections;
using briribex.history;

namespace briribex.test
{
    public static class Utility
    {
        /// <summary>
        /// Fills are applied in enumeration order. At most one of total_long and total_short is
        /// nonzero after each fill, because a fill on the opposite side reduces or flips the
        /// position instead of opening a second one.
        /// </summary>
        public static AlgoPNL calc_pnl(SecurityImmutable security, IEnumerable<FillImmutable> selected_fills)
        {
            AlgoPNL item = new AlgoPNL();
            item.security_desc = security.Glbx.SecurityDesc;

            double total_buy_value = 0;
            double total_sell_value = 0;

            foreach (FillImmutable fill in selected_fills)
            {
                if (fill.Side == Side.Buy)
                {
                    //calc short
                    if (item.total_short > item.total_long)
                    {
                        // Protects the rule that long and short are never both open.
                        if (item.total_long != 0)
                            throw new InvalidOperationException();

                        // Profit counts only on the covered quantity. For example, short 10 at an
                        // average of 101 and a buy of 15 at 100 gives min(15,10)*(101-100)=10, and
                        // leaves 5 long at 100.
                        double buy_pnl = Math.Min((double)fill.LastShares, (double)item.total_short) * (item.avg_sell_price - fill.LastPrice);
                        item.realized_pnl += buy_pnl;
                        // Each covering fill counts once, and a pnl of exactly zero counts as a
                        // loser.
                        if (buy_pnl > 0)
                            item.winners++;
                        else
                            item.losers++;

                        if (fill.LastShares >= item.total_short)
                        {
                            item.total_long += (long)fill.LastShares - item.total_short;
                            item.total_short = 0;
                            // The remainder opens a fresh long at this fill's price. The old
                            // avg_sell_price stays set, but it no longer affects residual_equity
                            // because total_short is now 0.
                            item.avg_buy_price = fill.LastPrice;
                        }
                        else
                            item.total_short -= (long)fill.LastShares;
                    }
                    else
                    {
                        // Weighted average price: long 10 at 100 plus a buy of 10 at 102 gives
                        // (100*10+102*10)/20=101.
                        item.avg_buy_price = item.avg_buy_price * item.total_long + fill.LastPrice * fill.LastShares;
                        item.total_long += (long)fill.LastShares;
                        item.avg_buy_price = item.avg_buy_price / item.total_long;
                    }

                    item.num_buys += 1;
                    item.total_bought += (long)fill.LastShares;
                    total_buy_value += fill.LastShares * fill.LastPrice;
                }
                else
                {
                    //calc long
                    if (item.total_long > item.total_short)
                    {
                        if (item.total_short != 0)
                            throw new InvalidOperationException();

                        // Mirror of the buy case: long 10 at 100 and a sell of 4 at 103 books
                        // 4*3=12 and leaves 6 long at 100.
                        double sell_pnl = Math.Min((double)fill.LastShares, (double)item.total_long) * (fill.LastPrice - item.avg_buy_price);
                        item.realized_pnl += sell_pnl;
                        if (sell_pnl > 0)
                            item.winners++;
                        else
                            item.losers++;

                        if (fill.LastShares >= item.total_long)
                        {
                            item.total_short += (long)fill.LastShares - item.total_long;
                            item.total_long = 0;
                            item.avg_sell_price = fill.LastPrice;
                        }
                        else
                            item.total_long -= (long)fill.LastShares;
                    }
                    else
                    {
                        // Weighted average price of the short side, computed the same way as the
                        // long average above.
                        item.avg_sell_price = item.avg_sell_price * item.total_short + fill.LastPrice * fill.LastShares;
                        item.total_short += (long)fill.LastShares;
                        item.avg_sell_price = item.avg_sell_price / item.total_short;
                    }

                    item.num_sells += 1;
                    item.total_sold += (long)fill.LastShares;
                    total_sell_value += fill.LastShares * fill.LastPrice;
                }

                // After every fill the residual equity is valued at the running position averages
                // kept above.
                item.residual_equity = item.avg_sell_price * item.total_short - item.avg_buy_price * item.total_long;

            }

            return item;
        }

        /// <summary>
        /// Works level by level. Each pass scans all_orders for records whose ParentKey is in the
        /// previous level, and the loop ends at the first level that finds none. The result puts
        /// the root first, then children, grandchildren and so on. For example, root 1 with
        /// children 2 and 3, where 3 has child 4, gives [1,2,3,4]. The root key is returned even if
        /// no record has that key.
        /// </summary>
        public static List<uint> find_all_child_by_root(uint root_order_key, IReadOnlyCollection<OrderRecordImmutable> all_orders)
        {
            bool has_children = false;
            List<uint> first_level = new List<uint>();
            List<List<uint>> levels = new List<List<uint>>();

            first_level.Add(root_order_key);
            levels.Add(first_level);
            while (!has_children)
            {
                List<uint> new_level = new List<uint>();
                foreach (uint id in levels[levels.Count - 1])
                {
                    // Each parent triggers a full scan of all_orders.
                    List<OrderRecordImmutable> order_list = all_orders.Where(x => x.ParentKey == id).ToList();

                    if (order_list.Any())
                    {
                        new_level.AddRange(order_list.Select(child_order => child_order.Key));
                    }
                }

                if (new_level.Count > 0)
                    levels.Add(new_level);
                else
                    has_children = true;
            }

            List<uint> ordered_list = new List<uint>();

            foreach (List<uint> level in levels)
            {
                foreach (uint id in level)
                {
                    // A key reached more than once is kept only at its first position.
                    if (!ordered_list.Contains(id))
                        ordered_list.Add(id);
                }
            }

            return ordered_list;
        }

        /// <summary>
        /// Returns only the requested names that exist in the order's custom state, each converted
        /// with AsDouble. Missing names are skipped, and an order without custom state gives an
        /// empty dictionary.
        /// </summary>
        public static Dictionary<string, double> process_order_state(OrderRecordImmutable order,
                                                                     IEnumerable<string> algo_state_items)
        {
            //make algo state dict
            Dictionary<string, double> order_algo_states = new Dictionary<string, double>();
            if (order.State.HasCustomState)
            {
                IReadOnlyDictionary<string, DynamicOrderParam> order_state_custom = order.State.CustomState.CustomState;

                foreach (string algo_state_item in algo_state_items)
                {
                    if (order_state_custom.TryGetValue(algo_state_item, out DynamicOrderParam order_param))
                    {
                        order_algo_states[algo_state_item] = order_param.AsDouble;
                    }
                }
            }

            return order_algo_states;
        }

        /// <summary>
        /// Inserts the mark before the extension only when the path has exactly one dot. "pnl.csv"
        /// with "_m1" gives "pnl_m1.csv", while "a.b.csv", "./pnl.csv" and "pnl" come back
        /// unchanged.
        /// </summary>
        public static string add_model_mark(string initial_path, string model_mark)
        {
            string ret = initial_path;

            string[] final_path_parts = initial_path.Split('.');
            if (final_path_parts.Length == 2)
                ret = final_path_parts[0] + model_mark + "." + final_path_parts[1];

            return ret;
        }
    }
}
