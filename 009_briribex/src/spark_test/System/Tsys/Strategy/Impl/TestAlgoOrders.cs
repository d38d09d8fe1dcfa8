/*
 * Runs a test of algo orders on range bars. Event handlers record the latest incomplete bar per
 * range and queue order-change events, and RunOne, called repeatedly by the caller, does the
 * actual work. For each latest incomplete bar, RunOne places at most one buy and one sell algo
 * order per (range, index) bar id. It then feeds bar updates, queued closed bars and run_one to
 * the live orders, waits for their tasks, and drains queued order events. Terminal order events
 * update per-range statistics and dispose the order, leaving a null slot so the same bar is not
 * traded twice. Dispose detaches the market data and bar subscription handlers.
 */
using Google.Protobuf.WellKnownTypes;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using briribex;
using briribex.api;
using spark_test.System.Tsys.AlgoOrder;
using spark_test.System.Tsys.MarketData;
using spark_test.System.Tsys.OrderRouter;
using spark_test.System.Tsys.PositionService;

namespace spark_test.System.Tsys.Strategy.Impl
{
    partial class TestAlgoOrders : ITradingSystem, IDisposable
    {
        // constants
        private const int BarsToWait = 1;
        private const bool WriteToConsole = true;

        // variables
        private readonly StrategyConfig _strategyConfig; // config and options
        private readonly IMarketData _marketData;
        private readonly IOrderRouter _router;
        /// <summary>
        /// Drained in RunOne step 2. Each closed bar is handled once, in FIFO order.
        /// </summary>
        private readonly ConcurrentQueue<Bar> _closed_bars = new ConcurrentQueue<Bar>();
        
        /// <summary>
        /// Order-change events land here from on_order_changed and are processed only inside
        /// RunOne, so stats and order slots are mutated on the caller's thread.
        /// </summary>
        private readonly ConcurrentQueue<AlgoOrderChangedEventArgs> _event_args = new ConcurrentQueue<AlgoOrderChangedEventArgs>();
        
        /// <summary>
        /// Pre-incremented by get_next_request_counter, so the first id handed out is 1.
        /// </summary>
        private uint _request_counter; // request id
        private bool _done;
        private readonly Dictionary<int, List<string>> _active_order_keys = new Dictionary<int, List<string>>();
        
        private readonly Logger _logger = Log.Testing;

        private readonly StrategyFactory.StrategyOptions _credentials; // user, account and market data file path
        private readonly IInstrument _security;
        private readonly StrategyConfig.AlgoOrderDef.AlgoOrderTypeEnum _algo_order_type;
        private readonly StrategyConfig.ChildOrderDef.OrderTypeEnum _child_order_type;
        
        // container and associated stuff for storing algo orders and order definitions
        private readonly ConcurrentDictionary<string, Bar> _order_requests = new ConcurrentDictionary<string, Bar>();
        /// <summary>
        /// One definition per bar range. on_bar_update does nothing for ranges that have no entry
        /// here.
        /// </summary>
        private readonly Dictionary<int, AlgoOrderDefinition> _order_definitions
            = new Dictionary<int, AlgoOrderDefinition>();

        private class BarId
        {
            public int range { get; set; }
            public int index { get; set; }
        }
        
        private class BarIdEqualityComparer : IEqualityComparer<BarId>
        {
            public bool Equals(BarId b1, BarId b2)
            {
                if (ReferenceEquals(b1, b2))
                    return true;
                if (b2 == null || b1 == null)
                    return false;
                return b1.index == b2.index && b1.range == b2.range;
            }

            public int GetHashCode(BarId bar_id)
            {
                // XOR of index and range. For example index 5 and range 3 give 6, the same as
                // index 6 and range 0. Equals compares both fields, so collisions only cost lookup
                // speed.
                return bar_id.index ^ bar_id.range;
            }
        }
        private readonly static BarIdEqualityComparer _comparer = new BarIdEqualityComparer();
        /// <summary>
        /// One slot per bar id for the sell side. A key holding null means an order was placed for
        /// that bar and has since finished.
        /// </summary>
        private readonly ConcurrentDictionary<BarId, IAlgoOrder> _ask_orders = new ConcurrentDictionary<BarId, IAlgoOrder>(_comparer);
        private readonly ConcurrentDictionary<BarId, IAlgoOrder> _bid_orders = new ConcurrentDictionary<BarId, IAlgoOrder>(_comparer);
        
        // stats for each BarRange (key:BarRange, value: accumulated stats from the start)
        private class AlgoOrderResults
        {
            public int orders_count { get; set; }
            public int orders_filled { get; set; }
            public double slippage { get; set; }
            public int? good_entries { get; set; }
            public int bars_missed { get; set; }
            public int no_condition { get; set; }
            public int child_unfilled { get; set; }
            public int other_reasons { get; set; }
        }
        /// <summary>
        /// Keyed by bar range. update_stats ignores ranges that have no entry here.
        /// </summary>
        private readonly Dictionary<int, AlgoOrderResults> _results = new Dictionary<int, AlgoOrderResults>();

        // for ctor
        public TestAlgoOrders(StrategyFactory.StrategyNRangesOptions opts)
        { 
            _strategyConfig = opts.StrategyConfig;
            TsysName = dump_tsys_config(opts.StrategyConfig); // create tsys name
            _credentials = opts;
            
            // check that the required security is supported
            _security = opts.Security;
            _algo_order_type = _strategyConfig.EntryAlgoOrderDef.AlgoOrderType;
            _child_order_type = _strategyConfig.FirstEntryChildOrderDef.OrderType;
            if (opts.Security == null)
                throw new InvalidDataException("Security must not be null");
            
            // market data and order router
            _marketData = opts.MarketData ?? throw new InvalidOperationException();
            _router = opts.OrderRouter ?? throw new InvalidOperationException();
            init();
        }

        // public interface
        public string TsysName { get; set; }

        /// <summary>
        /// Keyed by bar range.
        /// </summary>
        private readonly Dictionary<int,int> _last_closed_bar_indices = new Dictionary<int, int>();
        private readonly Dictionary<int, IBarSubscription> _subs = new Dictionary<int, IBarSubscription>();
        /// <summary>
        /// Keyed by bar range. Written from the bar subscription handler and read in RunOne, so it
        /// is a concurrent dictionary.
        /// </summary>
        private readonly ConcurrentDictionary<int, Bar> _incomplete_bars 
            = new ConcurrentDictionary<int, Bar>();
        /// <summary>
        /// Keeps only Index 0 and only valid bars. A newer update for the same range overwrites the
        /// stored bar, so RunOne sees the latest state.
        /// </summary>
        private void on_incomplete_bar_updated(object sender, BarChangedEventArgs args) // should be for incomplete bars
        {
            if (args.Index == 0) // first incomplete bar
            {
                Bar last_incomplete =  args.ChangedBar;
                if (last_incomplete.IsValid)
                {
                    _incomplete_bars[last_incomplete.Range] = last_incomplete;
                }
            }
        }
        
        /// <summary>
        /// Every definition gets the same base keys, with bars_to_wait fixed at 1. Only StopLimit,
        /// Stop, Limit and ArrivalPrice add offset keys taken from the first entry child
        /// definition. Any other child type keeps only the base keys.
        /// </summary>
        private AlgoOrderDefinition create_order_definition(StrategyConfig.ChildOrderDef.OrderTypeEnum order_type, int range)
        {
            AlgoOrderDefinition definition = new AlgoOrderDefinition()
            {
                values = {  ["entry_exit"] = "entry", ["child_type"] = order_type, 
                            ["bars_to_wait"] = 1, ["bar_range"] = range, 
                            ["quarevia_symbol"] = _strategyConfig.QuareviaSymbol,
                            ["mandatory_execution"] = true,
                }
            };
            switch (order_type)
            {
                case StrategyConfig.ChildOrderDef.OrderTypeEnum.StopLimit:
                    definition.values["stop_limit_offset"] = _strategyConfig.FirstEntryChildOrderDef.StopLimitOffset;
                    definition.values["tick_offset"] = _strategyConfig.FirstEntryChildOrderDef.StopLimitTickOffset;
                    break;
                case StrategyConfig.ChildOrderDef.OrderTypeEnum.Stop:
                    definition.values["stop_offset"] = _strategyConfig.FirstEntryChildOrderDef.StopOffset;
                    break;
                case StrategyConfig.ChildOrderDef.OrderTypeEnum.Limit:
                    definition.values["limit_offset"] = _strategyConfig.FirstEntryChildOrderDef.LimitOffset;
                    break;
                case StrategyConfig.ChildOrderDef.OrderTypeEnum.ArrivalPrice:
                    definition.values["arrival_price_offset"] = _strategyConfig.FirstEntryChildOrderDef.ArrivalPriceOffset;
                    definition.values["arrival_price_duration_seconds"] = _strategyConfig.FirstEntryChildOrderDef.ArrivalPriceDurationSeconds;
                    break;
            }

            return definition;
        }
        /// <summary>
        /// The definition for a range is shared, so bar_index is overwritten on each call and holds
        /// the current bar when both sides are placed. Orders go out at NaN price. A side is sent
        /// only if its bar id has no slot yet. If place_order returns null, nothing is stored, so
        /// the next RunOne tries that side again.
        /// </summary>
        private void on_bar_update(Bar bar)
        {
            if (!_order_definitions.TryGetValue(bar.Range, out var def))
                return;
            def.values["bar_index"] = bar.Index;
            BarId bar_id = new BarId() {index=bar.Index, range= bar.Range};
            
            // buy side
            if (!_bid_orders.ContainsKey(bar_id))
            {
                log_info($"Tsys {TsysName}, sending {_algo_order_type} order on buy side " +
                    $"on RB{bar.Range} bar index {bar.Index}", false);
                var order = place_order(Side.Buy, Double.NaN, _strategyConfig.LotSize, def, bar, _algo_order_type);
                if (order != null)
                { 
                    _bid_orders[bar_id] = order; // remember single bar orders for each side
                    _order_requests[order.ClOrdId] = bar;
                }
            }

            // sell side
            if (!_ask_orders.ContainsKey(bar_id))
            {
                // send
                log_info($"Tsys {TsysName}, sending {_algo_order_type} order on sell side " +
                             $"on RB{bar.Range} bar index {bar.Index}", false);
                var order = place_order(Side.Sell, Double.NaN, _strategyConfig.LotSize, def, bar, _algo_order_type);
                if (order != null)
                { 
                    _ask_orders[bar_id] = order; // remember single bar orders for each side
                    _order_requests[order.ClOrdId] = bar;
                }
            }


        }
        private uint get_next_request_counter() => ++_request_counter;
        /// <summary>
        /// Logs only a rejection, or a revision flagged as always rejected. Error responses and
        /// accepted replaces produce no log.
        /// </summary>
        private async Task replace_order(IAlgoOrder order, double price, long size)
        {
            var replace = order.Replace(price, size);
            Response response = await replace;
            if (!response.IsResponseErr)
            {
                if ((response.IsResponseRev && response.AlwaysReject) || response.IsResponseRej)
                {
                    _logger.info($"replace order for {order.ClOrdId} has beenr rejected");
                }
            }
        }

        /// <summary>
        /// Only enqueues the event. Processing is deferred to RunOne.
        /// </summary>
        private void on_order_changed(object sender, AlgoOrderChangedEventArgs event_args) => _event_args.Enqueue(event_args);
            
        /// <summary>
        /// Ignores events with no execution info. Inactive and Working change nothing. Completed,
        /// Canceled and Error are handled the same way: they act only if the ClOrdId is still in
        /// _order_requests, then log, update stats for the bar's range and reset that side's slot.
        /// Any other status throws ArgumentOutOfRangeException.
        /// </summary>
        private Task process_on_order_changed(AlgoOrderChangedEventArgs event_args)
        {
            var execution_info = event_args.execution;
            
            if (execution_info == null)
                return Task.CompletedTask;
            
            var cl_order_id = execution_info.cl_order_id;
            var avg_price = execution_info.avg_price;
            var filled_gty = execution_info.filled_quantity;
            switch (execution_info.status)
            {
                // inactive or working will be ignored
                case AlgoOrderStatus.Inactive:
                case AlgoOrderStatus.Working:
                    break;

                // completed and canceled will be removed from active list
                case AlgoOrderStatus.Completed:
                {
                    // remove, reset and update stats if found
                    if (_order_requests.TryRemove(cl_order_id, out var bar)) // in
                    {
                        string info = $"Tsys {TsysName}, order {cl_order_id} is completed, " + 
                                      $"fill price {avg_price} gty {filled_gty}. \n";
                        log_info(info, false);
                        update_stats(execution_info, bar.Range);
                        reset_order(execution_info.side, new BarId(){index=bar.Index, range=bar.Range});
                    }

                    break;
                }

                case AlgoOrderStatus.Canceled:
                {
                    if (_order_requests.TryRemove(cl_order_id, out var bar)) // in
                    {
                        string info = $"Tsys {TsysName}, order {cl_order_id} is canceled, " + 
                                      $"fill price {avg_price} gty {filled_gty} \n";
                        log_info(info, false);
                        update_stats(execution_info, bar.Range);
                        reset_order(execution_info.side, new BarId(){index=bar.Index, range=bar.Range});
                    }
                    break;
                }
                case AlgoOrderStatus.Error:
                {
                    if (_order_requests.TryRemove(cl_order_id, out var bar)) // in
                    {
                        string info = $"Tsys {TsysName}, order {cl_order_id} error, " + 
                                      $"fill price {avg_price} gty {filled_gty}. \n";
                        log_info(info, false);
                        update_stats(execution_info, bar.Range);
                        reset_order(execution_info.side, new BarId(){index=bar.Index, range=bar.Range});
                    }
                    break;
                }
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Disposes the order and writes null back instead of removing the key. The key stays
        /// present, so on_bar_update will not place a new order for the same bar id and side. A
        /// side other than Buy or Sell is ignored.
        /// </summary>
        private void reset_order(Side side, BarId bar_id)
        {
            if (side == Side.Buy)
            {
                if (_bid_orders.TryGetValue(bar_id, out var tmp_cur))
                {
                    if (tmp_cur != null)
                    {
                        tmp_cur.Dispose();
                        tmp_cur = null;
                        _bid_orders[bar_id] = tmp_cur;
                    }
                }
            }
            else if (side == Side.Sell)
            {
                if (_ask_orders.TryGetValue(bar_id, out var tmp_cur))
                {
                    if (tmp_cur != null)
                    {
                        tmp_cur.Dispose();
                        tmp_cur = null;
                        _ask_orders[bar_id] = tmp_cur;
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing for a range that has no _results entry. Each call counts one sent order and
        /// adds any reported slippage. A good_entry key turns good_entries from null to a count. A
        /// cancel reason maps to one counter, with Error, ExternalCancel, ChildRejected and unknown
        /// reasons all counted as other. A positive fill counts as filled.
        /// </summary>
        private void update_stats(AlgoExecutionInfo execution_info, int range)
        {
            if (_results.TryGetValue(range, out var stat))
            {
                stat.orders_count++; // compute
                var ed = execution_info.execution_details;
              
                bool has_child = false;
                if (ed.values.TryGetValue("slippage", out var tmp_slippage))
                {
                    var slippage = Convert.ToDouble(tmp_slippage);
                    stat.slippage += slippage;
                }
                if (ed.values.TryGetValue("good_entry", out var tmp_good))
                {
                    // good_entries stays null until some execution reports good_entry, and it
                    // prints as NaN until then.
                    stat.good_entries = stat.good_entries ?? 0; // good entry might be null
                    if (Convert.ToBoolean(tmp_good))
                        stat.good_entries += 1;
                }
               
                if (ed.values.TryGetValue("cancel_reason", out var tmp_cr))
                {
                    // Convert.ChangeType to an enum type throws unless the value is already that
                    // enum, so execution details must carry an AlgoOrderCancelReason here.
                    var cancel_reason = (AlgoOrderCancelReason)Convert.ChangeType(tmp_cr, typeof(AlgoOrderCancelReason));
                    switch (cancel_reason)
                    {
                        case AlgoOrderCancelReason.BarMissed:
                            ++stat.bars_missed;
                            break;
                        case AlgoOrderCancelReason.ChildNotFilled:
                            has_child = true;
                            ++stat.child_unfilled;
                            break;
                        case AlgoOrderCancelReason.NoCondition:
                            ++stat.no_condition;
                            break;
                        case AlgoOrderCancelReason.Error:
                        case AlgoOrderCancelReason.ExternalCancel:
                        case AlgoOrderCancelReason.ChildRejected:
                        default:
                            ++stat.other_reasons;
                            break;
                    }
                }
                
                if (execution_info.filled_quantity > 0) {
                    has_child = true;
                    ++stat.orders_filled;
                }
                

                var good_entries_string = "NaN";
                if (stat.good_entries != null)
                    good_entries_string = stat.good_entries.ToString();
                // Total slippage is divided by the filled count. For example slippage 0.5 and 1.5
                // over 2 filled orders gives 1.0. With no fills the average is NaN.
                var average_slippage = stat.orders_filled > 0 ? stat.slippage / stat.orders_filled : double.NaN;

                var output = "";
                output += $"Tsys {TsysName}, RB{range} statistics after {execution_info.cl_order_id}:\n";
                output += $"\t sent orders:{stat.orders_count}, filled:{stat.orders_filled}, " + 
                          $"good:{good_entries_string}, avg slippage {average_slippage}\n";
                output += $"\t canceled due to: bar missed:{stat.bars_missed}, no condition:{stat.no_condition}, ";
                output += $"child unfilled:{stat.child_unfilled}, other reasons:{stat.other_reasons}.\n";
                // has_child is passed as the second log_info argument. It is true when a child
                // went unfilled or any quantity filled.
                log_info(output, has_child);
            }
        }

        /// <summary>
        /// processing one quote consists of
        /// * processing incomplete bars
        /// * processing closed bars
        /// * processing active orders either on order update for new bar
        /// </summary>
        public int RunOne()
        {
            List<Task> tasks = new List<Task>();
            int count = 0;

            // 1. Generate In-Complete bar update
            foreach (var pair in _incomplete_bars)
            {
                Bar incomplete_bar = pair.Value;
                if (incomplete_bar == null)
                    continue;
                count++;
                // May place new orders for this bar. The loops below then feed the bar to the
                // orders for this exact bar id, including ones placed just now.
                on_bar_update(incomplete_bar);

                // bid side
                foreach (var i in _bid_orders)
                {
                    if (i.Key.range == incomplete_bar.Range && i.Key.index == incomplete_bar.Index) // same grid
                    { 
                        if (i.Value != null)
                        {
                            var task = i.Value.on_bar_update(incomplete_bar);
                            tasks.Add(task);
                        }
                    }
                }
                // ask side
                foreach (var i in _ask_orders)
                {
                    if (i.Key.range == incomplete_bar.Range && i.Key.index == incomplete_bar.Index) // same grid
                    { 
                        if (i.Value != null)
                        {
                            var task = i.Value.on_bar_update(incomplete_bar);
                            tasks.Add(task);
                        }
                    }
                }
                
            }

            // 2. Process close bars
            while (_closed_bars.TryDequeue(out var closed_bar)) 
            {
                count++;
                // Unlike step 1, every live order on the same range gets the close, whatever its
                // bar index.
                on_bar_close(closed_bar);
                // order manager to process on_bar_close (so to be able to place replay after previous is closed)
                foreach (var i in _bid_orders)
                {
                    if (i.Key.range == closed_bar.Range ) // same grid
                    { 
                        if (i.Value != null)
                        {
                            var task = i.Value.on_bar_close(closed_bar);
                            tasks.Add(task);
                        }
                    }
                        
                    // order update based on bar close event, will be processed if exit now
                    while (tasks.All(t => t.IsCompleted) && _event_args.TryDequeue(out var event_args))
                    {
                        var task = process_on_order_changed(event_args);
                        tasks.Add(task);
                    }
                }
                foreach (var i in _ask_orders)
                {
                    if (i.Key.range == closed_bar.Range ) // same grid
                    { 
                        if (i.Value != null)
                        {
                            var task = i.Value.on_bar_close(closed_bar);
                            tasks.Add(task);
                        }
                    }
                        
                    // order update based on bar close event, will be processed if exit now
                    while (tasks.All(t => t.IsCompleted) && _event_args.TryDequeue(out var event_args))
                    {
                        var task = process_on_order_changed(event_args);
                        tasks.Add(task);
                    }
                }
            }
            
            // 3. run one for the entire - theoretically not needed
            foreach (var i in _bid_orders)
            {
                if (i.Value != null)
                    tasks.AddRange(i.Value.run_one());
            }
            foreach (var i in _ask_orders)
            {
                if (i.Value != null)
                    tasks.AddRange(i.Value.run_one());
            }

            // wait for algo order thread to finish the work before dealing with on order change events
            if (tasks.Count > 0)
                Task.WaitAll(tasks.ToArray());
            
            // process_on_order_changed returns completed tasks, so adding them to the list does
            // not require another wait.
            while (_event_args.TryDequeue(out var event_args))
            {
                var task = process_on_order_changed(event_args);
                tasks.Add(task);
            }
            
            return _done ? -1: count;
        }

        /// <summary>
        /// Each configured range must have an entry in _subs, otherwise the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public void Dispose()
        {
            _marketData.DataErrorHappened -= on_data_error_happened;
            _marketData.DataConnectionStatusChanged -= on_data_connection_status_changed;
            foreach (var bar_range in _strategyConfig.RangeBars)
            {
                _subs[bar_range].BarCompleted -= on_bar_completed;
                _subs[bar_range].IncompleteBarUpdated -= on_incomplete_bar_updated;
            }
        }
    }
}
