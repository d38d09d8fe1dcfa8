/*
 * Runs VWAP algo orders through the test order service and checks that each one reaches Working
 * and then a terminal state. It then gathers the fills of the algo order and of its children, and
 * can append result records to files. test_order parses the JSON algo parameters and calls
 * launch_order once for each VWAPRobot entry. launch_order edits the shared _def JSON, sends the
 * order and fills two local lists from the fill and order subscriptions. It then calls
 * check_working, wait_termination and select_fills in that order. select_fills reads both lists,
 * adds the order's state to OrderStateList and writes the optional records.
 */
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.history;
using briribex.test;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.Robot, ConfigPath = "data_files/test_conf/RobotMD.conf")]
    public class VWAPRobot : RobotBase
    {
        /// <summary>
        /// Keys looked up in the VWAP order's state by Utility.process_order_state. select_fills
        /// copies whichever of them are found into the stored records.
        /// </summary>
        private readonly List<string> _algo_state_items = new List<string>() { "arrival_price", "market_vwap", "destination_price", "aggressive_pct", "slippage_vwap", "slippage_vwap_pct" };

        public VWAPRobot(Dictionary<string, string> param) : base(param, "VWAP") { }

        protected override string _robot_name => "VWAPRobot";

        /// <summary>
        /// Returns an empty list when security is null. Each algo_params string must parse as a
        /// JSON object, or JObject.Parse throws. Entries whose robot_name is not "VWAPRobot" are
        /// skipped. So are entries that lack quantity or vwap_duration, and this happens without
        /// any message. Matching entries run one after another, and their fills are joined into one
        /// list.
        /// </summary>
        protected override async Task<List<FillImmutable>> test_order(SecurityImmutable? security, Side side, long size, double price, List<string> algo_params)
        {
            var selected_fills = new List<FillImmutable>();
            if (security != null)
            {
                foreach (var s in algo_params)
                {
                    var def = JObject.Parse(s);
                    if (def["robot_name"]?.ToString() == "VWAPRobot")
                    {
                        uint? vwap_size = def["quantity"]?.Value<uint>();
                        uint? vwap_duration = def["vwap_duration"]?.Value<uint>();
                        // A missing peg_tick_offset defaults to 0 ticks, and a missing
                        // wake_interval_seconds defaults to 15 seconds.
                        int tick_offset = def["peg_tick_offset"]?.Value<int>() ?? 0;
                        uint wake_interval = def["wake_interval_seconds"]?.Value<uint>() ?? 15;
                        if (vwap_duration != null && vwap_size != null)
                        {
                            Console.WriteLine();
                            Console.WriteLine($"Starting runs for {security} security.");
                            var items = await launch_order(security.Value, side, vwap_size.Value, tick_offset, vwap_duration.Value, wake_interval);
                            selected_fills.AddRange(items);
                        }
                    }
                }
            }
            return selected_fills;
        }

        private async Task<List<FillImmutable>> launch_order(SecurityImmutable security, Side side, uint size, int tick_offset, uint duration, uint wake_interval)
        {
            // The order definition built here gets its Algo text from _def, which is a field
            // rather than a local.
            var order_def = OrderDefinitionUtilities.create_base_order(security.Id, side, _test_account, _test_user);
            // _def is changed in place, so each run overwrites duration, wake interval and child
            // tick offset left by the previous run. It must already hold a "child" object, or the
            // indexer returns null and the assignment below throws.
            _def["duration"] = new JObject();
            _def["duration"]["max_duration_in_minutes"] = duration;
            _def["wake_interval_seconds"] = wake_interval;
            _def["child"]["tick_offset"] = tick_offset;
            // The JSON is serialized only after all edits, so later changes to _def do not reach
            // this order.
            order_def.Algo = _def.ToString();
            var resp = await OrderUtilities.send_order(_order_service, order_def, 0, size);
            // A failed send stops the whole test with an exception, so no fills are returned for
            // any later entries either.
            if (!resp.success)
            {
                Log.Testing.error("Failed to send VWAP order request.");
                throw new Exception("Failed to send VWAP order request.");
            }
            else
            {
                Console.WriteLine($"Sent VWAP {side} order.");
            }

            var all_fills = new List<FillImmutable>();
            var all_orders = new List<OrderRecordImmutable>();
            // Keeps only fills for this security. They are collected into all_fills, which
            // select_fills later filters down to the algo's order tree.
            var fill_sub = _order_service.subscribei_fills().Subscribe(update =>
            {
                foreach (var fill in update.added)
                {
                    if (fill.SecurityKey == security.Id)
                        all_fills.Add(fill);
                }
            });

            var order_sub = _order_service.subscribei_orders().Subscribe(update =>
            {
                foreach (var order in update.added)
                {
                    // New orders are kept only when they are for this security.
                    if (order.Def.SecurityKey == security.Id)
                    {
                        all_orders.Add(order);
                    }
                }

                // A change replaces the stored record that has the same key. If no record has that
                // key, Find returns null, Remove(null) returns false, and the change is dropped.
                foreach (var order_changed in update.changed)
                {
                    var old_order = all_orders.Find(order => order.Key == order_changed.Key);
                    if (all_orders.Remove(old_order))
                        all_orders.Add(order_changed);
                }
            });
            // The timeout is the algo duration plus two wake intervals, rounded up to whole
            // minutes. For example, wake 15 s gives ceil(30/60) = 1, so a 30-minute VWAP waits up
            // to 31 minutes. Wake 90 s gives ceil(180/60) = 3.
            var time_to_wait = Math.Ceiling(2.0 * wake_interval / 60);
            var vwap_timeout = TimeSpan.FromMinutes(duration + time_to_wait);
            Console.WriteLine($"Check if orders are actually working.");
            // Both waits use the full timeout, so the total wait can reach about twice
            // vwap_timeout.
            await check_working(resp, side, vwap_timeout);
            Console.WriteLine($"Check if orders are 'terminal' in {duration + time_to_wait} minutes.");
            await wait_termination(resp, side, vwap_timeout);

            var selected_fills = select_fills(security, all_orders, all_fills, resp);
            // The subscriptions stay open until select_fills has read both lists.
            fill_sub.Dispose();
            order_sub.Dispose();

            return selected_fills;
        }

        /// <summary>
        /// Waits until exactly one row with the sent order key is Working. A timeout yields a null
        /// result, which becomes an empty sequence. The outcome is only printed; a missing Working
        /// state never fails the run here.
        /// </summary>
        private async Task check_working(Result<Response> resp, Side side, TimeSpan vwap_timeout)
        {
            var res_count = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                                                                 rows => rows.Count(o => o.Key == resp.value.OrderKey && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                                                                 rows => rows.Where(o => o.Key == resp.value.OrderKey),
                                                                 vwap_timeout)).result ?? Enumerable.Empty<OrderRecordImmutable>();
            Console.WriteLine(res_count.Count() == 1 ? $"VWAP {side} order is 'working'" : $"VWAP {side} order probably is completed.");
        }

        /// <summary>
        /// Waits the same way for the order to reach a state that
        /// AlgoTestNativeMethods.state_is_terminal accepts. Unlike check_working, this throws if it
        /// does not get exactly one such row.
        /// </summary>
        private async Task wait_termination(Result<Response> resp, Side side, TimeSpan vwap_timeout)
        {
            var res_count = (await OrderUtilities.wait_for_filtered_orders(_order_service,
                                                                 rows => rows.Count(o => o.Key == resp.value.OrderKey && o.HasState && AlgoTestNativeMethods.state_is_terminal(o.State.Status)) == 1,
                                                                 rows => rows.Where(o => o.Key == resp.value.OrderKey),
                                                                 vwap_timeout)).result ?? Enumerable.Empty<OrderRecordImmutable>();
            if (res_count.Count() != 1)
            {
                var msg = $"VWAP {side} order should have been 'terminal'";
                Log.Testing.error(msg);
                throw new Exception(msg);
            }
        }

        private List<FillImmutable> select_fills(SecurityImmutable security, List<OrderRecordImmutable> all_orders, List<FillImmutable> all_fills, Result<Response> resp)
        {
            // The root algo order is found by the key from the send response.
            var vwap_orders = all_orders.Where(order => order.Key == resp.value.OrderKey).ToList();
            // Zero matches means no order update for this security with that key was seen. The run
            // fails rather than guessing.
            if (vwap_orders.Count() != 1)
            {
                Log.Testing.error("VWAP order must be only one.");
                throw new Exception("VWAP order must be only one.");
            }
            var order_state_item = Utility.process_order_state(vwap_orders[0], _algo_state_items);
            // The state is added before the time zone lookup. So if that lookup throws,
            // OrderStateList already holds this order's entry.
            OrderStateList.Add(order_state_item);
            var order_keys = Utility.find_all_child_by_root(resp.value.OrderKey, all_orders);
            // Fills are limited to the order keys returned by Utility.find_all_child_by_root. That
            // drops fills for the same security that belong to other orders.
            var selected_fills = all_fills.Where(fill => order_keys.Contains(fill.OrderKey)).ToList();

            // Get the destination tz info
            TimeZoneInfo tz_info;
            // Tries the IANA id first and the Windows id second. If both fail, the exception is
            // rethrown, and neither the records nor the fills are returned.
            try { tz_info = TimeZoneInfo.FindSystemTimeZoneById("America/Chicago"); }
            catch (Exception) //(TimeZoneNotFoundException, InvalidTimeZoneException) on .NET framework
            {
                try
                {
                    // Windows compatibility
                    tz_info = TimeZoneInfo.FindSystemTimeZoneById("Central Standard Time");
                }
                catch (Exception) //(TimeZoneNotFoundException, InvalidTimeZoneException) on .NET framework
                {
                    Console.WriteLine("Unknown time zone, results will not be stored.");
                    Log.Testing.error("Unknown time zone, results will not be stored.");
                    throw;
                }
            }

            // store the data
            var guid = Guid.NewGuid().ToString();
            // Each output file is optional and is written only when its key is present in the
            // parameters. "quarevia_symbol" is read without a check, so it must exist whenever either
            // file is requested.
            if (_param.ContainsKey("fileToStoreData"))  // store algo related data
            {
                var fileToStoreData = _param["fileToStoreData"];
                Log.Testing.info("Storing algo data in " + fileToStoreData);
                // The timestamp is the order's last change, converted from UTC to Central time.
                // The diagnostics string is null when the state has no custom state.
                VWAPRobotResults algoData = new VWAPRobotResults
                {
                    GUID = guid,
                    Timestamp = TimeZoneInfo.ConvertTimeFromUtc(vwap_orders[0].LastChange.ToDateTime(), tz_info),
                    AlgoType = "VWAP",
                    Quantity = vwap_orders[0].State.Quantity,
                    SecurityName = SecurityHelper.security_desc(security),
                    Side = vwap_orders[0].Def.Side.ToString(),
                    AlgoDiagnosticsString = !vwap_orders[0].State.HasCustomState ? null : vwap_orders[0].State.CustomState.ToString(),
                    QUAREVIASymbol = _param["quarevia_symbol"]
                };
                // Each metric is set only when its key was found. An absent key leaves that
                // property at its default.
                if (order_state_item.TryGetValue("arrival_price", out var arrival_price))
                {
                    algoData.ArrivalPrice = arrival_price;
                }
                if (order_state_item.TryGetValue("market_vwap", out var market_vwap))
                {
                    algoData.MarketVwap = market_vwap;
                }
                if (order_state_item.TryGetValue("destination_price", out var destination_price))
                {
                    algoData.DestinationPrice = destination_price;
                }
                if (order_state_item.TryGetValue("aggressive_pct", out var aggressive_pct))
                {
                    algoData.AggressivePct = aggressive_pct;
                }
                if (order_state_item.TryGetValue("slippage_vwap", out var slippage_vwap))
                {
                    algoData.Slippage = slippage_vwap;
                }
                if (order_state_item.TryGetValue("slippage_vwap_pct", out var slippage_vwap_pct))
                {
                    algoData.SlippagePct = slippage_vwap_pct;
                }

                // The record is appended to the named file rather than replacing it.
                ResultsProcessor<VWAPRobotResults, VWAPRobotResults.VWAPRobotResultsMap>.AppendRecordToFile(fileToStoreData, algoData);
            }
            if (_param.ContainsKey("fileToStoreFillsData"))  // Store data for eval of completed level
            {
                var fileToStoreData = _param["fileToStoreFillsData"];
                // Each fill becomes a FormattedFill with its time in the same Central zone. The
                // list is then stored as one JSON string in FillsArray.
                var formatted_fills = selected_fills.Select(x => new FormattedFill
                {
                    LastPrice = x.LastPrice,
                    LastShares = x.LastShares,
                    Side = x.Side.ToString(),
                    Security = SecurityHelper.security_desc(security),
                    Timestamp = TimeZoneInfo.ConvertTimeFromUtc(x.Timestamp.ToDateTime(), tz_info),
                    Aggressor = FormattedFill.ConvertAggressor(x.AggressorIndicator),
                }).ToList();

                Log.Testing.info("Storing algo data in " + fileToStoreData);
                Console.WriteLine("Storing algo data in " + fileToStoreData);
                // Carries the same order fields as the algo record, plus the serialized fills.
                RobotFillsVWAP fillsData = new RobotFillsVWAP
                {
                    GUID = guid,
                    Timestamp = TimeZoneInfo.ConvertTimeFromUtc(vwap_orders[0].LastChange.ToDateTime(), tz_info),
                    AlgoType = "VWAP",
                    Quantity = vwap_orders[0].State.Quantity,
                    SecurityName = SecurityHelper.security_desc(security),
                    Side = vwap_orders[0].Def.Side.ToString(),
                    FillsArray = JsonConvert.SerializeObject(formatted_fills),
                    QUAREVIASymbol = _param["quarevia_symbol"],
                    AlgoDiagnosticsString = !vwap_orders[0].State.HasCustomState ? null : vwap_orders[0].State.CustomState.ToString()
                };
                if (order_state_item.TryGetValue("arrival_price", out var arrival_price))
                {
                    fillsData.ArrivalPrice = arrival_price;
                }
                if (order_state_item.TryGetValue("market_vwap", out var market_vwap))
                {
                    fillsData.MarketVwap = market_vwap;
                }
                if (order_state_item.TryGetValue("destination_price", out var destination_price))
                {
                    fillsData.DestinationPrice = destination_price;
                }
                if (order_state_item.TryGetValue("aggressive_pct", out var aggressive_pct))
                {
                    fillsData.AggressivePct = aggressive_pct;
                }
                if (order_state_item.TryGetValue("slippage_vwap", out var slippage_vwap))
                {
                    fillsData.Slippage = slippage_vwap;
                }
                if (order_state_item.TryGetValue("slippage_vwap_pct", out var slippage_vwap_pct))
                {
                    fillsData.SlippagePct = slippage_vwap_pct;
                }
                ResultsProcessor<RobotFillsVWAP, RobotFillsVWAP.RobotFillsVWAPMap>.AppendRecordToFile(fileToStoreData, fillsData);
            }
            // The selected fills are returned whether or not either file was written.
            return selected_fills;
        }
    }
}
