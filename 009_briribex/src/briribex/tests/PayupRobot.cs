/*
 * Runs a robot test that places a parent order through the order service, waits for it to finish,
 * and records the outcome. test_order reads per-run JSON parameters and calls launch_order once
 * for each entry addressed to this robot, gathering all fills. launch_order sends the order and
 * tracks order updates through a subscription. It then waits for the order to become terminal,
 * requires exactly one child order, and reads that child's state and fills. Finally it appends CSV
 * rows to the files named by the fileToStoreData and fileToStoreFillsData entries of _param. Any
 * failed step throws, which ends the run.
 */
namespace briribex.tests {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using briribex.api;
    using briribex.api.orderman;
    using briribex.api.core;
    using briribex.test;
    using hist = briribex.history;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    [TestGroup(ConfigPath = "data_files/test_conf/RobotMD.conf", TestType = TestType.Robot)]
    public class PayupRobot : RobotBase {
        /// <summary>
        /// Names of the state items that Utility.process_order_state pulls from the child order.
        /// The resulting keys are copied into the matching result fields when either data file is
        /// written.
        /// </summary>
        private readonly List<string> _algo_state_items = new List<string>{ "prob_turn_our_way", "escape_seconds",
                                                                             "prob_turn_in_t", "prob_turn_against_in_t",
                                                                             "payup_slippage", "payup_slippage_sweep" };
        public PayupRobot(Dictionary<string, string> param)
            : base(param, "OffsetPayup") {}

        protected override string _robot_name => "PayupRobot";

        /// <summary>
        /// Returns an empty list when security is null. Each algo_params entry must be a JSON
        /// object, or JObject.Parse throws. Entries whose robot_name is not PayupRobot, or that
        /// lack quantity, are skipped. A matching entry's quantity replaces the size argument,
        /// while side and price are shared by all runs. Two matching entries send two orders one
        /// after the other and concatenate their fills.
        /// </summary>
        protected async override System.Threading.Tasks.Task<List<FillImmutable>> test_order(SecurityImmutable? security, Side side, long size, double price, List<string> algo_params) {
            List<FillImmutable> selected_fills = new List<FillImmutable>();

            if (security.HasValue) {
                foreach (var param in algo_params) {
                    JObject json_parameters = JObject.Parse(param);
                    string name = json_parameters["robot_name"]?.ToString();
                    if (name == "PayupRobot") {
                        // A quantity value that does not convert to uint makes this line throw.
                        var sz = json_parameters["quantity"]?.Value<uint>();
                        if (sz != null) {
                            size = (long)sz.Value;
                            Console.WriteLine();
                            Console.WriteLine($"Starting runs for {security} security");
                            var fills = await launch_order((SecurityImmutable)security, side, size, price);
                            selected_fills.AddRange(fills);
                        }
                    }
                }
            }

            return selected_fills;
        }

        async System.Threading.Tasks.Task<List<FillImmutable>> launch_order(SecurityImmutable security,
                                                                        Side side, long size, double price) {
            // Builds the parent order for the test account and user. Algo is set from _def before
            // sending, and price and size are passed separately to send_order.
            var base_order = OrderDefinitionUtilities.create_base_order(security.Id, side, _test_account, _test_user);
            base_order.Algo = _def.ToString();
            var resp = await OrderUtilities.send_order(_order_service, base_order, price, size);
            // A rejected send ends the run with an exception before any subscription or wait is
            // started.
            if (!resp.success) {
                Log.Testing.error("Failed to send  Payup order request.");
                throw new Exception("Failed to send  Payup order request.");
            }

            List<OrderRecordImmutable> all_orders = new List<OrderRecordImmutable>();
            // Keeps a local list of every order on this security, child orders included, which
            // later steps search by key and ParentKey. Added orders for other securities are
            // ignored.
            var order_sub = _order_service.subscribei_orders().Subscribe(update => {
                foreach (var added_order in update.added) {
                    if (added_order.Def.SecurityKey == security.Id)
                        all_orders.Add(added_order);
                }
                foreach (var order_changed in update.changed) {
                    // always remove to avoid randomly finding wrong record on query by state - because state key always equal 1
                    var order_record = all_orders.Find(order => order.Key == order_changed.Key);
                    if (all_orders.Remove(order_record))
                        all_orders.Add(order_changed);
                }
            });

            Console.WriteLine("Check if order is actually working.");
            // The predicate needs exactly one row with the parent key in Working status, and the
            // projection keeps only that order's rows.
            var rows = (await OrderUtilities.wait_for_filtered_orders(_order_service, order_rows => order_rows.Count(o => o.Key == resp.value.OrderKey
                                                                      && o.HasState && o.State.Status == OrderStatus.Working) == 1,
                                                                  order_rows => order_rows.Where(o => o.Key == resp.value.OrderKey)))
                                .result;
            // This check only prints a message. A fast order may already be past Working, so a
            // missing row does not stop the run.
            Console.WriteLine(rows?.Where(row => row.Key == resp.value.OrderKey).Count() == 1 ? "OffsetPayup order is 'working'" : "OffsetPayup order probably is completed.");

            Console.WriteLine("Check if order is 'terminal'.");
            // Unlike the first wait, this one is bounded by timeout seconds, and its result
            // decides whether the run goes on.
            rows = (await OrderUtilities.wait_for_filtered_orders(_order_service, order_rows => order_rows.Count(o => o.Key == resp.value.OrderKey
                                                                      && o.HasState && hist.AlgoTestNativeMethods.state_is_terminal(o.State.Status)) == 1,
                                                                  order_rows => order_rows.Where(o => o.Key == resp.value.OrderKey), 
                                                                  TimeSpan.FromSeconds(timeout)))
                                .result;
            // A null result, or anything other than exactly one terminal row for the parent,
            // counts as failure.
            if (rows?.Where(row => row.Key == resp.value.OrderKey).Count() != 1) {
                Log.Testing.error("OffsetPayup order should have been 'terminal'");
                throw new Exception("OffsetPayup order should have been 'terminal'");
            }
            // The parent must have exactly one direct child in the tracked list, and zero or
            // several children throw. The state, side, quantity and timestamps stored below all
            // come from payup_order_updates[0].
            var payup_order_updates = all_orders.Where(order => order.ParentKey == resp.value.OrderKey).ToList();
            if (payup_order_updates.Count() != 1) {
                string err_mess = $"Payup order actual updates number should equal to 1, was {payup_order_updates.Count()}.";
                Log.Testing.error(err_mess);
                throw new Exception(err_mess);
            }
            // Converts the child's state into named doubles for the listed items. The result is
            // kept in OrderStateList and also used for the CSV fields below.
            Dictionary<string, double> payup_order_state = Utility.process_order_state(payup_order_updates[0], _algo_state_items);
            OrderStateList.Add(payup_order_state);
            // algo_state is null when the child has no custom state, and the joined and paid_up
            // flags are then left unset.
            var algo_state = payup_order_updates[0].State.HasCustomState ? payup_order_updates[0].State.CustomState.CustomState : null;

            // order_keys holds the keys found under the parent in the tracked orders and is the
            // set used to filter fills.
            var order_keys = Utility.find_all_child_by_root(resp.value.OrderKey, all_orders);
            // The wait completes once any fill belongs to any tracked order on this security, then
            // keeps only fills for keys under this parent. A null result becomes an empty list,
            // which the next check turns into an exception.
            List<FillImmutable> fills = ((await OrderUtilities.wait_for_filtered_fills(_order_service, 
                fill_rows => fill_rows.Any(x => all_orders.Select(o => o.Key).Contains(x.OrderKey)),
                fill_rows => fill_rows.Where(fill => order_keys.Contains(fill.OrderKey))))
                                        .result ?? Enumerable.Empty<FillImmutable>()).ToList();
            if (!fills.Any()) {
                string err_mess = $"No fills received on filled Payup order {order_keys.First()}.";
                Log.Testing.error(err_mess);
                throw new Exception(err_mess);
            }

            // The tracked order list is not read after this point, so the update subscription is
            // released here.
            order_sub.Dispose();

            // Tries the IANA zone id first and then the Windows id, so either naming scheme can
            // satisfy the lookup. If both lookups fail, the exception is rethrown and no results
            // are stored.
            TimeZoneInfo tz_info;
            try {
                tz_info = TimeZoneInfo.FindSystemTimeZoneById("America/Chicago");
            } catch (Exception) {
                try {
                    tz_info = TimeZoneInfo.FindSystemTimeZoneById("Central Standard Time");
                } catch (Exception) {
                    Console.WriteLine("Unknown time zone, results will not be stored.");
                    Log.Testing.error("Unknown time zone, results will not be stored.");
                    throw;
                }
            }
            // One GUID is shared by the results row and the fills row, so the two files can be
            // matched per run.
            string guid = Guid.NewGuid().ToString();
            // Each output is optional, and a file is written only when its parameter key is
            // present.
            if (_param.ContainsKey("fileToStoreData")) {
                string output_filename = _param["fileToStoreData"];
                Log.Testing.info("Storing algo data in " + output_filename);

                // The timestamp is the child order's last change, converted from UTC to the time
                // zone chosen above. The quarevia_symbol parameter must be present or the indexer
                // throws.
                PayupRobotResults data = new PayupRobotResults {
                    GUID = guid,
                    Timestamp = TimeZoneInfo.ConvertTimeFromUtc(payup_order_updates[0].LastChange.ToDateTime(), tz_info),
                    AlgoType = "Payup",
                    Quantity = payup_order_updates[0].State.Quantity,
                    SecurityName = security.security_desc(),
                    Side = payup_order_updates[0].Def.Side.ToString(),
                    AlgoDiagnosticsString = payup_order_updates[0].State.HasCustomState ? payup_order_updates[0].State.CustomState.ToString() : null,
                    QUAREVIASymbol = _param["quarevia_symbol"]
                };

                // Flags missing from the custom state, and values missing from the processed
                // state, stay null in the record.
                if (algo_state != null) {
                    if (algo_state.TryGetValue("joined", out var joined))
                        data.Joined = joined.AsBool;
                    if (algo_state.TryGetValue("paid_up", out var paid_up))
                        data.PaidUp = paid_up.AsBool;
                }
                if (payup_order_state.TryGetValue("prob_turn_our_way", out Double prob_turn_our_way))
                    data.ProbTurnOurWay = prob_turn_our_way;
                if (payup_order_state.TryGetValue("escape_seconds", out Double escape_seconds))
                    data.EscapeSeconds = escape_seconds;
                if (payup_order_state.TryGetValue("prob_turn_in_t", out Double prob_turn_in_t))
                    data.ProbTurnInT = prob_turn_in_t;
                if (payup_order_state.TryGetValue("prob_turn_against_in_t", out Double prob_turn_against_in_t))
                    data.ProbTurnAgainstInT = prob_turn_against_in_t;
                if (payup_order_state.TryGetValue("payup_slippage", out Double payup_slippage))
                    data.PayupSlippage = payup_slippage;
                if (payup_order_state.TryGetValue("payup_slippage_sweep", out Double payup_slippage_sweep))
                    data.PayupSlippageSweep = payup_slippage_sweep;
                // Appends this single record to the results file, with PayupResultsMap given as
                // the column map.
                ResultsProcessor<PayupRobotResults, PayupRobotResults.PayupResultsMap>.AppendRecordToFile(output_filename, data);
            }
            if (_param.ContainsKey("fileToStoreFillsData")) {
                string output_filename = _param["fileToStoreFillsData"];
                Log.Testing.info("Storing algo data in " + output_filename);

                // Each fill is reduced to price, shares, side, security, aggressor and a timestamp
                // converted to the same zone. The list is then serialized as one JSON array and
                // stored in the FillsArray column.
                List<FormattedFill> formatted_fills = fills.Select(x => new FormattedFill {
                    LastPrice = x.LastPrice,
                    LastShares = x.LastShares,
                    Side = x.Side.ToString(),
                    Security = security.security_desc(),
                    Timestamp = TimeZoneInfo.ConvertTimeFromUtc(x.Timestamp.ToDateTime(), tz_info),
                    Aggressor = FormattedFill.ConvertAggressor(x.AggressorIndicator),
                }).ToList();

                // Carries the same header fields as the results row plus the fills JSON, so each
                // fills row pairs with its results row through the shared GUID.
                RobotFillsPayup data = new RobotFillsPayup {
                    GUID = guid,
                    Timestamp = TimeZoneInfo.ConvertTimeFromUtc(payup_order_updates[0].LastChange.ToDateTime(), tz_info),
                    AlgoType = "Payup",
                    Quantity = payup_order_updates[0].State.Quantity,
                    SecurityName = security.security_desc(),
                    Side = payup_order_updates[0].Def.Side.ToString(),
                    FillsArray = JsonConvert.SerializeObject(formatted_fills),
                    AlgoDiagnosticsString = payup_order_updates[0].State.HasCustomState ? payup_order_updates[0].State.CustomState.ToString() : null,
                    QUAREVIASymbol = _param["quarevia_symbol"]
                };

                if (algo_state != null) {
                    if (algo_state.TryGetValue("joined", out var joined))
                        data.Joined = joined.AsBool;
                    if (algo_state.TryGetValue("paid_up", out var paid_up))
                        data.PaidUp = paid_up.AsBool;
                }
                if (payup_order_state.TryGetValue("prob_turn_our_way", out Double prob_turn_our_way))
                    data.ProbTurnOurWay = prob_turn_our_way;
                if (payup_order_state.TryGetValue("escape_seconds", out Double escape_seconds))
                    data.EscapeSeconds = escape_seconds;
                if (payup_order_state.TryGetValue("prob_turn_in_t", out Double prob_turn_in_t))
                    data.ProbTurnInT = prob_turn_in_t;
                if (payup_order_state.TryGetValue("prob_turn_against_in_t", out Double prob_turn_against_in_t))
                    data.ProbTurnAgainstInT = prob_turn_against_in_t;
                if (payup_order_state.TryGetValue("payup_slippage", out Double payup_slippage))
                    data.PayupSlippage = payup_slippage;
                if (payup_order_state.TryGetValue("payup_slippage_sweep", out Double payup_slippage_sweep))
                    data.PayupSlippageSweep = payup_slippage_sweep;
                ResultsProcessor<RobotFillsPayup, RobotFillsPayup.RobotFillsPayupMap>.AppendRecordToFile(output_filename, data);
            }

            // Returns the filtered fills for this parent, so test_order can collect them across
            // runs.
            return fills;
        }
    }
}
