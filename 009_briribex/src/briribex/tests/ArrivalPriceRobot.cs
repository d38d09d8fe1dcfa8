/*
 * Runs an ArrivalPrice algo order as a robot test and records how it went. test_order scans JSON
 * parameter strings for entries whose robot_name matches this robot, and calls launch_order for
 * each match. launch_order sends the order and subscribes to the fill and order streams for the
 * security. It waits for the order to become working and then terminal, and pulls the algo state
 * values named in _algo_state_items from the root order. When avg_total is usable and file
 * parameters are given, it appends a summary record and a fills record, with timestamps converted
 * to US Central time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using briribex.api;
using briribex.api.orderman;
using briribex.api.core;
using briribex.test;
using briribex.history;
using System.Reactive.Linq;

namespace briribex.tests
{
    [TestGroup(ConfigPath = "data_files/test_conf/RobotMD.conf", TestType = TestType.Robot)]
    public class ArrivalPriceRobot : RobotBase
    {
        /// <summary>
        /// Custom state keys read from the root order by Utility.process_order_state. Six of them
        /// are copied into the stored records below; the whole extracted set goes into
        /// OrderStateList.
        /// </summary>
        readonly List<string> _algo_state_items = new List<string>()
        {
            "arrival_price",
            "avg_total",
            "curr_opt_t_minutes",
            "daily_vol_normal",
            "destination_price",
            "drift",
            "init_opt_t_minutes",
            "slippage",
            "slippage_sweep",
            "spot_vol_normal",
            "sweep_to_fill"
        };

        /// <summary>
        /// Lets a derived robot reuse this flow while passing its own algo subtype to the base.
        /// </summary>
        protected ArrivalPriceRobot(Dictionary<string, string> param, string algo_subtype)
            : base(param, algo_subtype)
        {
        }

        /// <summary>
        /// Public constructor that fixes the subtype to ArrivalPrice.
        /// </summary>
        public ArrivalPriceRobot(Dictionary<string, string> param)
            : base(param, "ArrivalPrice")
        {
        }

        protected override string _robot_name
        {
            // Compared with the robot_name field of each parameter entry to decide which entries
            // this robot runs.
            get { return "ArrivalPriceRobot"; }
        }

        /// <summary>
        /// Returns an empty list when security is null or no entry names this robot. Each matching
        /// entry launches its own order, and its fills are appended in entry order; for example,
        /// two matching entries give two separate orders and one combined fill list.
        /// </summary>
        protected async override Task<List<FillImmutable>> test_order(SecurityImmutable? security, Side side, long size, double price, List<string> algo_params)
        {
            var selected_fills = new List<FillImmutable>();
            if(security.HasValue)
            {
                foreach (var param in algo_params)
                {
                    // Each entry must be valid JSON, because JObject.Parse throws otherwise and
                    // ends the whole run.
                    var param_jobj = JObject.Parse(param);

                    if (param_jobj["robot_name"]?.ToString() == _robot_name)
                    {
                        Console.WriteLine("found _robot_name " + _robot_name);
                        // When quantity is absent, the size argument passed in is kept.
                        var size_value = param_jobj["quantity"]?.Value<uint>();
                        // A missing cost_model becomes "default"; only the value "Aggressive"
                        // changes the order JSON and the output file names.
                        var cost_model = param_jobj["cost_model"]?.ToString() ?? "default";
                        if (size_value != null) size = size_value.Value;

                        Console.WriteLine();
                        Console.WriteLine(string.Format("Starting runs for {0} {1} security, cost model: {2}", _robot_name, security, cost_model));
                        var fills = await launch_order(security.Value, side, size, price, cost_model);

                        selected_fills.AddRange(fills);
                    }
                }
            }

            return selected_fills;
        }

        private async Task<List<FillImmutable>> launch_order(SecurityImmutable security, Side side, long size, double price, string cost_model)
        {
            var def = OrderDefinitionUtilities.create_base_order(security.Id, side, _test_account, _test_user);
            // Only the Aggressive model writes cost_model into _def.
            if(cost_model == "Aggressive")
            {
                _def["cost_model"] = cost_model;
            }
            // Sets a ten-minute duration cap on _def. This edit and the one above must come before
            // _def is serialized into def.Algo, or they would not reach the order.
            _def["duration"] = new JObject();
            _def["duration"]["max_duration_in_minutes"] = 10;
            def.Algo = _def.ToString();

            // A failed send throws at once, so no subscriptions are made for that order.
            var resp = await OrderUtilities.send_order(_order_service, def, price, size);
            if (!resp.success)
            {
                Log.Testing.error("Failed to send arrivalPrice order request.");
                throw new Exception("Failed to send arrivalPrice order request.");
            }

            // Both lists are filled only by the subscription callbacks below and read after the
            // order turns terminal.
            var all_fills = new List<FillImmutable>();
            var all_orders = new List<OrderRecordImmutable>();
            var fill_sub = _order_service
                .subscribei_fills()
                .Subscribe(delegate (Update<FillImmutable, string> update)
                {
                    foreach (var add in update.added)
                    {
                        // Fills are kept by security rather than by order key, so child order
                        // fills are caught too; they are narrowed to the root's tree later.
                        if (add.SecurityKey == security.Id)
                        {
                            all_fills.Add(add);
                        }
                    }
                });

            var order_sub = _order_service
                .subscribei_orders()
                .Subscribe(delegate (Update<OrderRecordImmutable, uint> update)
                {
                    foreach (var add in update.added)
                    {
                        if (add.Def.SecurityKey == security.Id)
                        {
                            all_orders.Add(add);
                        }
                    }
                    // A change to the root order replaces its stored record, so all_orders holds
                    // the latest root state; changes to other orders are ignored and they keep
                    // their added version.
                    foreach (var chg in update.changed)
                    {
                        if (chg.Key == resp.value.OrderKey)
                        {
                            // If the root was never seen as added, Find returns null, Remove does
                            // nothing, and the changed record is still added.
                            var prev_value = all_orders.Find(delegate (OrderRecordImmutable order)
                            {
                                return order.Key == resp.value.OrderKey;
                            });
                            all_orders.Remove(prev_value);
                            all_orders.Add(chg);
                            break;
                        }
                    }
                });

            // Waits until exactly one row with the root key is Working; a null result counts as
            // zero rows and leads to the throw.
            if (((await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Where(o => o.Key == resp.value.OrderKey).Count(o => o.HasState && o.State.Status == OrderStatus.Working) == 1,
                rows => rows.Where(o => o.Key == resp.value.OrderKey))).result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() != 1)
            {
                Log.Testing.error("ArrivalPrice order should have been 'working'");
                throw new Exception("ArrivalPrice order should have been 'working'");
            }

            // Second wait, bounded by timeout seconds, until the root reaches a status that
            // state_is_terminal accepts.
            if (((await OrderUtilities.wait_for_filtered_orders(_order_service,
                rows => rows.Where(o => o.Key == resp.value.OrderKey).Count(o => o.HasState && AlgoTestNativeMethods.state_is_terminal(o.State.Status)) == 1,
                rows => rows.Where(o => o.Key == resp.value.OrderKey),
                TimeSpan.FromSeconds(timeout))).result ?? Enumerable.Empty<OrderRecordImmutable>()).Count() != 1)
            {
                Log.Testing.error("ArrivalPrice order should have been 'terminal'");
                throw new Exception("ArrivalPrice order should have been 'terminal'");
            }
            // Because root changes replace the earlier entry, exactly one root record is expected;
            // two adds of the root would give a count of 2 and throw.
            var roots = all_orders.Where(order => order.Key == resp.value.OrderKey).ToList();
            if (roots.Count() != 1)
            {
                var msg = string.Format("Root order actual updates number should equal to 1, was {0}.", roots.Count());
                Log.Testing.error(msg);
                throw new Exception(msg);
            }
            var updates = roots.ToList();

            // State values come from the last stored root record and are also kept in
            // OrderStateList for the test report.
            var states_process = Utility.process_order_state(updates[0], _algo_state_items);
            OrderStateList.Add(states_process);

            // Fills are limited to the root and the orders Utility.find_all_child_by_root links to
            // it.
            var order_keys = Utility.find_all_child_by_root(resp.value.OrderKey, all_orders);
            var fills = all_fills.Where(fill => order_keys.Contains(fill.OrderKey)).ToList();

            // Disposed after the snapshot is taken, so later updates no longer change the lists.
            fill_sub.Dispose();
            order_sub.Dispose();

            // With avg_total at zero or NaN, nothing is stored, but the fills are still returned.
            if (states_process["avg_total"] == 0 || Double.IsNaN(states_process["avg_total"]))
            {
                return fills;
            }

            // Tries the IANA zone id first and then the Windows id; if both fail, the exception
            // propagates and no results are written.
            TimeZoneInfo tz_info;
            try
            {
                tz_info = TimeZoneInfo.FindSystemTimeZoneById("America/Chicago");
            }
            catch (Exception)
            {
                try
                {
                    tz_info = TimeZoneInfo.FindSystemTimeZoneById("Central Standard Time");
                }
                catch (Exception)
                {
                    Console.WriteLine("Unknown time zone, results will not be stored.");
                    Log.Testing.error("Unknown time zone, results will not be stored.");
                    throw;
                }
            }

            // Used as the GUID of the summary record.
            var results_id = Guid.NewGuid().ToString();

            // Writing the summary is optional. Aggressive runs go to a file name marked by
            // Utility.add_model_mark, so the two models do not mix in one file.
            if (_param.ContainsKey("fileToStoreData"))
            {
                var filename = _param["fileToStoreData"];
                if(cost_model == "Aggressive")
                {
                    filename = Utility.add_model_mark(filename, "Aggressive");
                }
                Log.Testing.info("Storing algo data in " + filename);

                // Timestamp is the root's last change time, converted from UTC to Central time.
                var arrivalPriceResults = new ArrivalPriceRobotResults()
                {
                    GUID = results_id,
                    Timestamp = TimeZoneInfo.ConvertTimeFromUtc(updates[0].LastChange.ToDateTime(), tz_info),
                    AlgoType = _algo_name,
                    Quantity = updates[0].State.Quantity,
                    SecurityName = security.security_desc(),
                    Side = updates[0].Def.Side.ToString(),
                    AlgoDiagnosticsString = updates[0].State.HasCustomState ? updates[0].State.CustomState.ToString() : null,
                    QUAREVIASymbol = _param["quarevia_symbol"]
                };

                // Each state value is copied only when the key is present, so missing keys leave
                // the record's default value.
                if (states_process.TryGetValue("slippage", out var slippage))
                {
                    arrivalPriceResults.Slippage = slippage;
                }
                if (states_process.TryGetValue("slippage_sweep", out var slippage_sweep))
                {
                    arrivalPriceResults.SlippageSweep = slippage_sweep;
                }
                if (states_process.TryGetValue("arrival_price", out var arrival_price))
                {
                    arrivalPriceResults.ArrivalPrice = arrival_price;
                }
                if (states_process.TryGetValue("avg_total", out var avg_total))
                {
                    arrivalPriceResults.AvgTotal = avg_total;
                }
                if (states_process.TryGetValue("destination_price", out var destination_price))
                {
                    arrivalPriceResults.DestinationPrice = destination_price;
                }
                if (states_process.TryGetValue("sweep_to_fill", out var sweep_to_fill))
                {
                    arrivalPriceResults.SweepToFill = sweep_to_fill;
                }

                // Appends to the file, so repeated runs add one record each.
                ResultsProcessor<ArrivalPriceRobotResults, ArrivalPriceRobotResults.ArrivalResultsMap>
                    .AppendRecordToFile(filename, arrivalPriceResults);
            }

            if (_param.ContainsKey("fileToStoreFillsData"))
            {
                // Same optional handling as the summary file, including the Aggressive mark.
                var fills_filename = _param["fileToStoreFillsData"];
                if(cost_model == "Aggressive")
                {
                    fills_filename = Utility.add_model_mark(fills_filename, "Aggressive");
                }
                Log.Testing.info("Storing algo data in " + fills_filename);
                // Each fill keeps its price, shares, side and aggressor, with its timestamp
                // converted to Central time, then the list is serialized to JSON for FillsArray.
                var mapped_fills = fills
                    .Select(x => new FormattedFill()
                    {
                        LastPrice = x.LastPrice,
                        LastShares = x.LastShares,
                        Side = x.Side.ToString(),
                        Security = security.security_desc(),
                        Timestamp = TimeZoneInfo.ConvertTimeFromUtc(x.Timestamp.ToDateTime(), tz_info),
                        Aggressor = FormattedFill.ConvertAggressor(x.AggressorIndicator)
                    }).ToList();

                // Repeats the summary fields with a GUID of its own and adds the serialized fills.
                var robot_fills = new RobotFillsArrivalPrice
                {
                    GUID = Guid.NewGuid().ToString(),
                    Timestamp = TimeZoneInfo.ConvertTimeFromUtc(updates[0].LastChange.ToDateTime(), tz_info),
                    AlgoType = _algo_name,
                    Quantity = updates[0].State.Quantity,
                    SecurityName = security.security_desc(),
                    Side = updates[0].Def.Side.ToString(),
                    QUAREVIASymbol = _param["quarevia_symbol"],
                    FillsArray = JsonConvert.SerializeObject(mapped_fills),
                    AlgoDiagnosticsString = updates[0].State.HasCustomState ? updates[0].State.CustomState.ToString() : null
                };

                // Same conditional copying of state values as in the summary record.
                if (states_process.TryGetValue("slippage", out var slippage))
                {
                    robot_fills.Slippage = slippage;
                }
                if (states_process.TryGetValue("slippage_sweep", out var slippage_sweep))
                {
                    robot_fills.SlippageSweep = slippage_sweep;
                }
                if (states_process.TryGetValue("arrival_price", out var arrival_price))
                {
                    robot_fills.ArrivalPrice = arrival_price;
                }
                if (states_process.TryGetValue("avg_total", out var avg_total))
                {
                    robot_fills.AvgTotal = avg_total;
                }
                if (states_process.TryGetValue("destination_price", out var destination_price))
                {
                    robot_fills.DestinationPrice = destination_price;
                }
                if (states_process.TryGetValue("sweep_to_fill", out var sweep_to_fill))
                {
                    robot_fills.SweepToFill = sweep_to_fill;
                }

                ResultsProcessor<RobotFillsArrivalPrice, RobotFillsArrivalPrice.RobotFillsArrivalPriceMap>
                    .AppendRecordToFile(fills_filename, robot_fills);
            }

            // Fills are returned whether or not any file was written.
            return fills;
        }
    }
}
