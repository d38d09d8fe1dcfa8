/*
 * Sends one TWAP algo order, waits for it to finish, and returns the fills of that order and all
 * its child orders. test_order writes fixed duration, interval and size settings into the shared
 * _def JSON, sends the order, and gathers fill and order updates for the security through two
 * subscriptions. Once the order is terminal it stores the root order's algo state in
 * OrderStateList, selects the fills of the order tree and drops both subscriptions. It may then
 * append a summary record and a fills record to files named in _param.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.test;
using briribex.tests;
using OrderUtilities = briribex.tests.OrderUtilities;
using MathNet.Numerics.Statistics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace spark_test.System.Robot
{
    /// <summary>
    /// Marks the class as a robot test group whose settings are read from
    /// data_files/test_conf/RobotMD.conf.
    /// </summary>
    [TestGroup(TestType = TestType.Robot, ConfigPath = "data_files/test_conf/RobotMD.conf")]
    public class TWAPRobot : RobotBase
    {
        /// <summary>
        /// Stays empty in this class and is passed as is to Utility.process_order_state when the
        /// finished order's state is stored.
        /// </summary>
        private readonly List<string> _algo_state_items = new List<string>();

        public TWAPRobot(Dictionary<string, string> param)
            : base(param, "TWAP")
        {
        }

        protected override string _robot_name { get { return "TWAPRobot"; } }


        protected override async Task<List<FillImmutable>> test_order(
            SecurityImmutable? security, Side side, long size, double price, List<string> algo_params = null)
        {
            // Returned unchanged, so the result is empty, when security has no value.
            var fills = new List<FillImmutable>();


            if (security.HasValue)
            {
                var sec = security.Value;

                var order_def = OrderDefinitionUtilities.create_base_order(sec.Id, side, _test_account, _test_user);

                // These settings must be in _def before _def.ToString() below, or they are missing
                // from the algo JSON: at most 5 minutes of run time, a 3-second interval and a
                // size override of 3; the duration object is replaced on each call.
                _def["duration"] = new JObject();
                _def["duration"]["max_duration_in_minutes"] = 5;
                _def["interval_in_seconds"] = 3;
                _def["order_size_override"] = (uint)3;

                order_def.Algo = _def.ToString();

                // Price and size are passed apart from the definition; the assertion ends the test
                // if the send reports failure.
                var resp = await OrderUtilities.send_order(_order_service, order_def, price, size);
                Assert.IsTrue(resp.success, "Failed to send TWAP order request.");

                var all_fills = new List<FillImmutable>();
                var all_orders = new List<OrderRecordImmutable>();

                // Keeps every added fill on this security, child order fills included; they are
                // matched to the root order later.
                var fill_sub = _order_service.subscribei_fills().Subscribe(update =>
                {
                    foreach (var fill in update.added)
                    {
                        if (fill.SecurityKey == security.Value.Id)
                        {
                            all_fills.Add(fill);
                        }
                    }
                });

                var order_sub = _order_service.subscribei_orders().Subscribe(update =>
                {
                    foreach (var order in update.added)
                    {
                        if (order.Def.SecurityKey == security.Value.Id)
                        {
                            all_orders.Add(order);
                        }
                    }

                    // A changed record replaces the stored one with the same key; if no stored
                    // record has that key, Remove returns false and the change is dropped.
                    foreach (var order_changed in update.changed)
                    {
                        var endpoint = all_orders.Find((order) => order.Key == order_changed.Key);
                        if (all_orders.Remove(endpoint))
                        {
                            all_orders.Add(order_changed);
                        }
                    }
                });

                Console.WriteLine("Check if order is actually working.");
                // The result is only printed, not asserted, so an order already past the working
                // state does not fail the test here.
                var itsWorking = await OrderUtilities.wait_for_filtered_orders(_order_service,
                    rows => rows.Count(o => o.Key == resp.value.OrderKey 
                        && o.HasState 
                        && o.State.Status == OrderStatus.Working
                        )==1,
                    rows => rows.Where(o => o.Key == resp.value.OrderKey),
                    null);
                Console.WriteLine(((itsWorking.result?.Count() ?? 0) == 1) ? "TWAP order is 'working'" : "TWAP order probably is completed.");

                Console.WriteLine("Check if order is 'terminal'.");
                // Unlike the first wait, this one is bounded by this.timeout seconds; a null
                // result counts as zero records and fails the assertion.
                var completed = await OrderUtilities.wait_for_filtered_orders(_order_service,
                    rows => rows.Count(o => o.Key == resp.value.OrderKey 
                        && o.HasState 
                        && briribex.history.AlgoTestNativeMethods.state_is_terminal(o.State.Status)) == 1, 
                    rows => rows.Where(o => o.Key == resp.value.OrderKey),
                    TimeSpan.FromSeconds(this.timeout));
                Assert.IsTrue((completed.result ?? Enumerable.Empty<briribex.api.orderman.OrderRecordImmutable>()) .Count() == 1, "TWAP order should have been 'terminal'");


                // Read from the subscription list, not the wait result, so the record is the last
                // update the order handler kept.
                var order_records = all_orders.Where(order => order.Key == resp.value.OrderKey).ToList();

                Assert.IsTrue(order_records.Count() == 1, "TWAP order must be only one.");

                // storing algo state info
                Dictionary<string, double> algo_state = Utility.process_order_state(order_records[0], _algo_state_items);
                OrderStateList.Add(algo_state);


                //prepare all fills
                var order_keys = Utility.find_all_child_by_root(resp.value.OrderKey, all_orders);

                // Keeps only fills whose order key is in the tree found from the root, dropping
                // fills of other orders on the same security.
                fills = all_fills.Where(fill => order_keys.Contains(fill.OrderKey)).ToList();

                // The subscriptions stay open until both lists are read and are released before
                // any result file is written.
                fill_sub.Dispose();
                order_sub.Dispose();

                // Shared by the summary record and the fills record so the two rows of one run can
                // be matched.
                var guid = Guid.NewGuid().ToString();

                // Both output files are optional and each is written only when its parameter key
                // is present; quarevia_symbol must then also be set or the lookup throws.
                if (_param.ContainsKey("fileToStoreData"))
                {
                    var data_file = _param["fileToStoreData"];
                    Log.Testing.info("Storing algo data in " + data_file);

                    // The record's timestamp is the root order's last change, converted from UTC
                    // to America/Chicago time.
                    var central_tz = TimeZoneInfo.FindSystemTimeZoneById("America/Chicago");
                    var root_order = order_records[0];
                    var results = new TWAPRobotResults
                    {
                        GUID = guid,
                        Timestamp = TimeZoneInfo.ConvertTimeFromUtc(root_order.LastChange.ToDateTime(), central_tz),
                        AlgoType = "TWAP",
                        Quantity = root_order.State.Quantity,
                        SecurityName = SecurityHelper.security_desc(security.Value),
                        Side = root_order.Def.Side.ToString(),
                        AlgoDiagnosticsString = root_order.State.HasCustomState ? root_order.State.CustomState.ToString() : null,
                        QUAREVIASymbol = _param["quarevia_symbol"]
                    };

                    ResultsProcessor<TWAPRobotResults, RobotResultsBase.BaseResultsMap>.AppendRecordToFile(data_file, results);
                }

                if (_param.ContainsKey("fileToStoreFillsData"))
                {
                    var fills_file = _param["fileToStoreFillsData"];
                    // Each fill is cut down to price, shares, side, security, Chicago-time
                    // timestamp and aggressor; the list is stored as a JSON string in FillsArray.
                    var formatted_fills = fills.Select(x => new FormattedFill
                    {
                        LastPrice = x.LastPrice,
                        LastShares = x.LastShares,
                        Side = x.Side.ToString(),
                        Security = SecurityHelper.security_desc(security.Value),
                        Timestamp = TimeZoneInfo.ConvertTimeFromUtc(x.Timestamp.ToDateTime(), TimeZoneInfo.FindSystemTimeZoneById("America/Chicago")),
                        Aggressor = FormattedFill.ConvertAggressor(x.AggressorIndicator)
                    }).ToList();

                    Log.Testing.info("Storing algo data in " + fills_file);

                    var central_tz = TimeZoneInfo.FindSystemTimeZoneById("America/Chicago");
                    var root_order = order_records[0];
                    var fills_results = new RobotFillsTWAP
                    {
                        GUID = guid,
                        Timestamp = TimeZoneInfo.ConvertTimeFromUtc(root_order.LastChange.ToDateTime(), central_tz),
                        AlgoType = "TWAP",
                        Quantity = root_order.State.Quantity,
                        SecurityName = SecurityHelper.security_desc(security.Value),
                        Side = root_order.Def.Side.ToString(),
                        FillsArray = JsonConvert.SerializeObject(formatted_fills),
                        QUAREVIASymbol = _param["quarevia_symbol"],
                        AlgoDiagnosticsString = root_order.State.HasCustomState ? root_order.State.CustomState.ToString() : null
                    };

                    ResultsProcessor<RobotFillsTWAP, RobotFillsTWAP.RobotFillsTWAPMap>.AppendRecordToFile(fills_file, fills_results);
                }

            }
            // Fills of the root order and its children, or an empty list when no security was
            // given.
            return fills;
        }
    }
}
