/*
 * Runs a range-bar trading strategy that is fed bars and order events and polled through RunOne.
 * The bar and order-change handlers shown here only store data in concurrent collections. Each
 * RunOne call drains that data and passes every bar to the two exit orders and to the entry orders
 * keyed by BarId. It also collects the tasks those calls return, together with the child orders'
 * and the position's own run_one tasks, and waits on all of them at once. Entry orders are held
 * per bar, while the exit orders are one per side. Once close_all_and_exit sets _done, RunOne
 * returns -1.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using briribex;
using briribex.api;
using spark_test.System.Tsys.AlgoOrder;
using spark_test.System.Tsys.MarketData;
using spark_test.System.Tsys.OrderRouter;
using spark_test.System.Tsys.PositionService;
using spark_test.System.Tsys.PositionService.Common;
using Bar = spark_test.System.Tsys.MarketData.Bar;


namespace spark_test.System.Tsys.Strategy.Impl
{
	internal partial class StrategyNRanges : ITradingSystem, IDisposable
	{
		
		/// <summary>
		/// Copied into the "bars_to_wait" value of every order definition built by
		/// create_order_definition.
		/// </summary>
		private const int BarsToWait = 1;
		private const bool WriteToConsole = false;
		private const int MaxRetriesOnError = 3;
		
		private readonly ConcurrentDictionary<string, RequestInfo> _order_requests = new ConcurrentDictionary<string, RequestInfo>();
		
		/// <summary>
		/// Completed bars waiting for RunOne, which dequeues until the queue is empty so that each
		/// bar is handled once, in arrival order.
		/// </summary>
		private readonly ConcurrentQueue<Bar> _closed_bars = new ConcurrentQueue<Bar>();
		/// <summary>
		/// Order-change events stored by on_order_changed and handled later inside RunOne.
		/// </summary>
		private readonly ConcurrentQueue<AlgoOrderChangedEventArgs> _event_args = new ConcurrentQueue<AlgoOrderChangedEventArgs>();
		
		private readonly uint _duration;
		private readonly StrategyConfig _strategy_config;
		private readonly Logger _logger = Log.Testing;
		private DateTime _start_time;
		private readonly IMarketData _market_data;
		private readonly IOrderRouter _router;
		private uint _request_counter;
		private bool _done;
		private readonly StrategyConfig.AlgoOrderDef.AlgoOrderTypeEnum _entry_algo_order_type;
		private readonly StrategyConfig.AlgoOrderDef.AlgoOrderTypeEnum _exit_algo_order_type;
		private IAlgoOrder _exit_buy_order;
		private IAlgoOrder _exit_sell_order;
		private readonly StrategyFactory.StrategyOptions _credentials;
		private readonly Dictionary<int, int> _last_closed_bar_indices = new Dictionary<int, int>();
		private readonly IInstrument _security;

		private readonly Dictionary<int, IBarSubscription> _subs = new Dictionary<int, IBarSubscription>();
		/// <summary>
		/// Latest valid index-0 incomplete bar for each range. Each update overwrites the entry, so
		/// RunOne only sees the newest bar per range.
		/// </summary>
		private readonly ConcurrentDictionary<int, Bar> _incomplete_bars = new ConcurrentDictionary<int, Bar>();
		private readonly Dictionary<int, AlgoOrderDefinition> _first_entry_order_definitions = new Dictionary<int, AlgoOrderDefinition>();
		private readonly Dictionary<int, AlgoOrderDefinition> _second_entry_order_definitions = new Dictionary<int, AlgoOrderDefinition>();
		private readonly Dictionary<int, AlgoOrderDefinition> _exit_order_definitions = new Dictionary<int, AlgoOrderDefinition>();
		
		/// <summary>
		/// Entry orders keyed by range and bar index. They use _comparer so that two separate BarId
		/// instances with equal fields find the same slot. After reset_order a slot can hold null,
		/// so every reader checks the value.
		/// </summary>
		private readonly ConcurrentDictionary<BarId, IAlgoOrder> _entry_ask_orders = new ConcurrentDictionary<BarId, IAlgoOrder>(_comparer);
		private readonly ConcurrentDictionary<BarId, IAlgoOrder> _entry_bid_orders = new ConcurrentDictionary<BarId, IAlgoOrder>(_comparer);
		private readonly List<BarId> _closed_bar_ids = new List<BarId>();
		
		private int _retries_counter;
		
		private readonly Position _position;
		private readonly Dictionary<int, AlgoOrderResults> _results = new Dictionary<int, AlgoOrderResults>();
		
		public string TsysName {get; set;}

		/// <summary>
		/// Fields are assigned before init is called last, so everything init touches is already
		/// set.
		/// </summary>
		public StrategyNRanges(StrategyFactory.StrategyNRangesOptions opts)
		{
			_strategy_config = opts.StrategyConfig;
			TsysName = dump_tsys_config(opts.StrategyConfig);
			
			_security = opts.Security;
			_credentials = opts;
			var date = $"{DateTime.UtcNow:yyMMdd}";
			var symbol = _strategy_config.QuareviaSymbol;
			// The output folder is DataPath\yyMMdd\symbol\TsysName, using the current UTC date.
			var output_dir = opts.DataPath + "\\" + date + "\\" + symbol + "\\" + TsysName;
			Directory.CreateDirectory(output_dir);
			
			// A null Security throws InvalidDataException here, before the null checks below are
			// reached.
			if (opts.Security == null)
			{
				throw new InvalidDataException("Security must not be null");
			}

			_duration = opts.Duration;
			_market_data = opts.MarketData ?? throw new InvalidOperationException();
			_router = opts.OrderRouter ?? throw new InvalidOperationException();
			_security = opts.Security ?? throw new InvalidOperationException();
			IPositionService position_service = opts.PositionService ?? throw new InvalidOperationException();

			var account = _strategy_config.Account;
			_position = new Position(position_service, _strategy_config, TsysName, account, _security, output_dir);
			// _credentials is the opts object itself, so the account name and the id read from the
			// new Position are written back into the caller's options.
			_credentials.AccountName = account;
			_credentials.AccountId = _position.account_id();
			
			_entry_algo_order_type = _strategy_config.EntryAlgoOrderDef.AlgoOrderType;
			_exit_algo_order_type = _strategy_config.ExitAlgoOrderDef.AlgoOrderType;
			init();
		}

		private void on_incomplete_bar_updated(object sender, BarChangedEventArgs args)
		{
			int index = args.Index;
			// Only index 0 is kept. Updates that are not valid are ignored, which leaves the
			// previous bar for that range in place.
			if (index == 0)
			{
				Bar bar = args.ChangedBar;
				if (bar.IsValid)
				{
					_incomplete_bars[bar.Range] = bar;
				}
			}
		}

		/// <summary>
		/// Every definition gets the five common keys, and the order type then adds its own
		/// offsets. An order type with no case here keeps only the common keys.
		/// </summary>
		private AlgoOrderDefinition create_order_definition(StrategyConfig.ChildOrderDef order_def, int range, string entry_exit)
		{
			var def = new AlgoOrderDefinition()
			{
				values =
				{
					["entry_exit"] = entry_exit,
					["child_type"] = order_def.OrderType,
					["bars_to_wait"] = BarsToWait,
					["bar_range"] = range,
					["quarevia_symbol"] = _strategy_config.QuareviaSymbol
				}
			};
			switch (order_def.OrderType)
			{
				case StrategyConfig.ChildOrderDef.OrderTypeEnum.StopLimit:
					def.values["stop_limit_offset"] = order_def.StopLimitOffset;
					def.values["tick_offset"] = order_def.StopLimitTickOffset;
					break;
				case StrategyConfig.ChildOrderDef.OrderTypeEnum.Stop:
					def.values["stop_offset"] = order_def.StopOffset;
					break;
				case StrategyConfig.ChildOrderDef.OrderTypeEnum.Limit:
					def.values["limit_offset"] = order_def.LimitOffset;
					break;
				case StrategyConfig.ChildOrderDef.OrderTypeEnum.ArrivalPrice:
					def.values["arrival_price_offset"] = order_def.ArrivalPriceOffset;
					def.values["arrival_price_duration_seconds"] = order_def.ArrivalPriceDurationSeconds;
					break;
			}

			return def;
		}

		/// <summary>
		/// Nothing is closed here. Setting _done only makes the next RunOne return -1.
		/// </summary>
		private Task close_all_and_exit(Bar bar)
		{
			_done = true;
			return Task.CompletedTask;
		}

		private readonly static BarIdEqualityComparer _comparer = new BarIdEqualityComparer();

		/// <summary>
		/// Range-and-index key for entry orders, compared through BarIdEqualityComparer when used
		/// in the dictionaries.
		/// </summary>
		private class BarId : IEquatable<BarId>
		{
			public int range { get; }
			public int index { get; }

			public BarId(int range, int index)
			{
				this.range = range;
				this.index = index;
			}

			public bool Equals(BarId other)
			{
				return range == other.range && index == other.index;
			}
			
		}

		private class BarIdEqualityComparer : IEqualityComparer<BarId>
		{
			public bool Equals(BarId b1, BarId b2)
			{
				// The same reference, including two nulls, is equal. Exactly one null is unequal.
				if (ReferenceEquals(b1, b2))
					return true;
				if (ReferenceEquals(b2, null) || ReferenceEquals(b1, null))
					return false;

				return b1.index == b2.index && b1.range == b2.range;
			}

			public int GetHashCode(BarId bar_id)
			{
				// XOR hashing lets keys collide: range 3 with index 5 gives 3^5 = 6, the same as
				// range 5 with index 3. Equals still tells them apart.
				return bar_id.index ^ bar_id.range;
			}
		}

		/// <summary>
		/// Prints only when show_results is true. With the default false, the call writes nothing.
		/// </summary>
		private static void show_info(string log_message, bool show_results = false)
		{
			if (show_results)
			{
				Console.WriteLine($"{DateTime.UtcNow:o}|{log_message}");
			}
		}
		
		private uint get_next_request_counter()
		{
			// Pre-increment, so the first call returns 1.
			return ++_request_counter;
		}

		private class RequestInfo
		{
			public RequestInfo(Bar bar)
			{
				this.bar = bar;
			}

			public Bar bar { get; }
			public ConditionType condition { get; set; }
		}
		
		private async Task replace_order(IAlgoOrder order, double price, long size)
		{
			var response = await order.replace_price_size(price, size);
		}
		
		/// <summary>
		/// Only queues the event, so the handling runs later inside RunOne rather than in the
		/// callback.
		/// </summary>
		void on_order_changed(object sender, AlgoOrderChangedEventArgs event_args)
		{
			_event_args.Enqueue(event_args);
		}

		/// <summary>
		/// Disposes the order for the given side and role. An entry slot is set to null rather than
		/// removed. An exit field is cleared.
		/// </summary>
		private void reset_order(Side side, BarId bar_id, ConditionType condition_type)
		{
			switch (side)
			{
				case Side.Buy:
					switch (condition_type)
					{
						case ConditionType.Entry:
							IAlgoOrder order;
							if (_entry_bid_orders.TryGetValue(bar_id, out order) && order != null)
							{
								order.Dispose();
								order = null;
								// The key stays in the dictionary with a null value, which the
								// loops in the children methods skip.
								_entry_bid_orders[bar_id] = null;
							}
							break;
						case ConditionType.Exit:
							_exit_buy_order?.Dispose();
							_exit_buy_order = null;
							break;
					}

					break;
				case Side.Sell:
					switch (condition_type)
					{
						case ConditionType.Entry:
							IAlgoOrder order;
							if (_entry_ask_orders.TryGetValue(bar_id, out order) && order != null)
							{
								order.Dispose();
								order = null;
								_entry_ask_orders[bar_id] = null;
							}
							break;
						case ConditionType.Exit:
							_exit_sell_order?.Dispose();
							_exit_sell_order = null;
							break;
					}

					break;
			}
		}

		/// <summary>
		/// Steps run in a fixed order: incomplete-bar updates, then closed bars each followed by
		/// the pending order events, then the children's run_one, then any remaining events, then
		/// the position. n counts the bars handled, but -1 is returned whenever _done is set, even
		/// if bars were handled.
		/// </summary>
		public int RunOne()
		{
			var tasks = new List<Task> ();
			var n = 0;
			// Enumerating the concurrent dictionary does not fail if the update handler writes to
			// it at the same time.
			foreach (var range_bar in _incomplete_bars)
			{
				var bar = range_bar.Value;
				if (null == bar) continue;
				n++;
				on_bar_update(bar);
				tasks.AddRange(on_bar_update_children(bar));
			}
			while (_closed_bars.TryDequeue(out var closed_bar))
			{
				n++;
				on_bar_close(closed_bar);
				tasks.AddRange(on_bar_close_children(closed_bar));
				// Events queued so far are handled after each closed bar and before the next one
				// is taken.
				while (_event_args.TryDequeue(out var event_args))
				{
					tasks.Add(process_on_order_changed(event_args));
				}
			}
			
			tasks.AddRange(run_one_children());
			// Picks up events that arrived after the last closed bar, or when there were no closed
			// bars at all.
			while (_event_args.TryDequeue(out var event_args))
			{
				tasks.Add(process_on_order_changed(event_args));
			}
			
			tasks.AddRange(_position.run_one());

			if (tasks.Count > 0)
			{
				// Blocks the caller until every collected task ends. A faulted task makes WaitAll
				// throw an AggregateException.
				Task.WaitAll(tasks.ToArray());
			}

			return _done ? -1 : n;
		}

		/// <summary>
		/// Both exit orders receive every closed bar whatever its range. Entry orders receive it
		/// when their key's range matches, at any index.
		/// </summary>
		private IEnumerable<Task> on_bar_close_children(Bar bar)
		{
			List<Task> tasks = new List<Task>();
			
			if (_exit_buy_order != null) { 
				tasks.Add(_exit_buy_order.on_bar_close(bar));
			}
			
			if (_exit_sell_order != null) { 
				tasks.Add(_exit_sell_order.on_bar_close(bar));
			}
			
			foreach (var pair in _entry_bid_orders)
			{
				if (pair.Key.range == bar.Range && pair.Value != null)
				{
					tasks.Add(pair.Value.on_bar_close(bar));
				}
			}
			
			foreach (var pair in _entry_ask_orders)
			{
				if (pair.Key.range == bar.Range && pair.Value != null)
				{
					tasks.Add(pair.Value.on_bar_close(bar));
				}
			}
			
			return tasks;
		}
		
		/// <summary>
		/// Unlike the close path, an update reaches only the entry orders whose key matches both
		/// the range and the index of the bar.
		/// </summary>
		private IEnumerable<Task> on_bar_update_children(Bar bar)
		{
			List<Task> tasks = new List<Task>();
			
			if (_exit_buy_order != null) { 
				tasks.Add(_exit_buy_order.on_bar_update(bar));
			}
			
			if (_exit_sell_order != null) { 
				tasks.Add(_exit_sell_order.on_bar_update(bar));
			}
			
			foreach (var pair in _entry_bid_orders)
			{
				if (pair.Key.range == bar.Range && pair.Key.index == bar.Index && pair.Value != null)
				{
					tasks.Add(pair.Value.on_bar_update(bar));
				}
			}
			
			foreach (var pair in _entry_ask_orders)
			{
				if (pair.Key.range == bar.Range && pair.Key.index == bar.Index && pair.Value != null)
				{
					tasks.Add(pair.Value.on_bar_update(bar));
				}
			}
			
			return tasks;
		}
		
		/// <summary>
		/// Collects the periodic tasks of every non-null exit and entry order.
		/// </summary>
		private IEnumerable<Task> run_one_children()
		{
			List<Task> tasks = new List<Task>();
			
			if (_exit_buy_order != null) { 
				tasks.AddRange(_exit_buy_order.run_one());
			}
			
			if (_exit_sell_order != null) { 
				tasks.AddRange(_exit_sell_order.run_one());
			}
			
			foreach (var pair in _entry_bid_orders)
			{
				if (pair.Value != null)
				{
					tasks.AddRange(pair.Value.run_one());
				}
			}
			
			foreach (var pair in _entry_ask_orders)
			{
				if (pair.Value != null)
				{
					tasks.AddRange(pair.Value.run_one());
				}
			}
			
			return tasks;
		}

		/// <summary>
		/// Each range in RangeBars must have an entry in _subs, or the indexer throws
		/// KeyNotFoundException.
		/// </summary>
		public void Dispose()
		{
			_market_data.DataErrorHappened -= on_data_error_happened;
			_market_data.DataConnectionStatusChanged -= on_data_connection_status_changed;
			foreach(var range in _strategy_config.RangeBars)
			{
				_subs[range].BarCompleted -= on_bar_completed;
				_subs[range].IncompleteBarUpdated -= on_incomplete_bar_updated;
			}
		}
		
		private enum ConditionType
		{
			Entry,
			Exit
		}
		
		/// <summary>
		/// Counters for algo orders, kept in _results under an int key.
		/// </summary>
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

	}
}
