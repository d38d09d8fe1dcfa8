/*
 * Runs a repeatable buy-then-sell system test of one algo order type. The constructor loads the
 * algo definition, fills in defaults for missing parameters and groups the configured per-security
 * parameter sets by symbol. do_test then loops for the requested number of runs, and each run
 * calls buy_and_sell_futures. That method finds the most liquid security for the current symbol,
 * sends a buy and a sell of the same size through the abstract test_order, and logs P&L over the
 * resulting fills. When the symbol parameter is "robot", each run takes the next configured symbol
 * in sorted order and wraps around at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.orderman;
using briribex.api.orderman.algo;
using briribex.config;
using briribex.history;
using briribex.test;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace briribex.tests
{
	abstract public partial class RobotBase : SystemTestBase
	{
		/// <summary>
		/// Only security config entries whose robot_name equals this value feed _symbols and
		/// _algo_params.
		/// </summary>
		abstract protected string _robot_name { get; }
		/// <summary>
		/// Returns the fills of one order; buy_and_sell_futures always passes price 0.0 and the
		/// JSON parameter strings chosen for the current symbol.
		/// </summary>
		abstract protected Task<List<FillImmutable>> test_order(SecurityImmutable? security, Side side, long size, double price, List<string> algo_params);
		protected readonly JObject _def;
		/// <summary>
		/// Maps each spark symbol to one serialized JSON object string per matching config entry.
		/// </summary>
		private readonly Dictionary<string, List<string>> _algo_params = new Dictionary<string, List<string>>();
		/// <summary>
		/// Sorted by spark symbol so that index-based rotation in do_test visits symbols in a
		/// stable order.
		/// </summary>
		private readonly SortedList<string, string> _symbols = new SortedList<string, string>();
		protected readonly Dictionary<string, string> _param;
		public List<Dictionary<string, double>> OrderStateList;
		public AlgoPNL pnl;
		private readonly AlgoConfig _config;
		/// <summary>
		/// Position in _symbols.Keys for the next robot's-choice run.
		/// </summary>
		private int _robot_symbol_index;
		private bool _robots_choice;
		protected int timeout;
		private bool vary_quantity;
		private readonly AlgoDefinitionService _algo_def_svc;
		protected readonly string _algo_name;

		public RobotBase(Dictionary<string, string> param, string algoName)
		{
			_algo_name = algoName;
			_config = pelvario.config.Configuration.get<AlgoConfig>();

			// parse the param_cfg from config file and build the dictionary.
			build_params_dict();

			Log.Testing.info("Waiting for algo definition service.");
			_algo_def_svc = _context.locate<AlgoDefinitionService>();
			_def = OrderDefinitionUtilities.getAlgoDefinition(_algo_def_svc, algoName);

			Assert.That(param != null, "param null");
			_param = param;

			Assert.That(_def != null);

			// This only warns; the symbol check below still fails the test if the symbol is
			// absent.
			if (_param.Count() < 2)
			{
				ConsoleEx.WriteLine("Make sure you're passing params wrapped with quotes (like \"symbol=ES;quantity=25\").", ConsoleColor.Yellow);
			}

			Assert.That(_param != null && _param.ContainsKey("symbol"), "param: symbol necessary for robot");

			if (!_param.ContainsKey("securitytype"))
			{
				_param["securitytype"] = "future";
			}

			if (!_param.ContainsKey("iterations"))
			{
				_param["iterations"] = "1";
			}

			if (!_param.ContainsKey("quarevia_symbol"))
			{
				_param["quarevia_symbol"] = "";
			}

			if (!_param.ContainsKey("timeout"))
			{
				timeout = 600;
			}
			else
			{
				// int.Parse throws on a non-numeric value, so a bad timeout fails construction.
				timeout = int.Parse(_param["timeout"]);
			}

			// "robot" only marks rotation mode; the real symbol is written into _param at the
			// start of each run in do_test.
			if (_param["symbol"].ToLowerInvariant() == "robot")
			{
				Assert.That(_algo_params.Count > 0, "param: symbol necessary for robot");
				_robots_choice = true;
			}

			// if Quantity is 0, it will vary.
			if (_config.robot_quantity == 0)
			{
				vary_quantity = true;
			}
		}

		private void build_params_dict()
		{
			List<string> temp = new List<string>();
			foreach (AlgoConfig.SecurityConfigMap map in _config.security_cfg_map)
			{
				// Each entry becomes a flat JSON object string, e.g. names {robot_name:R,
				// spark_symbol:ES} and quantities {max:10} give
				// {"robot_name":"R","spark_symbol":"ES","max":"10"}.
				List<string> name_list = map.names_cfg.Select(item => "\"" + item.Key + "\":\"" + item.Value + "\"").ToList();


				List<string> qty_list = map.quantity_cfg.Select(item => $"\"{item.Key}\":\"{item.Value}\"").ToList();

				string param_string = "{" + String.Join(",", name_list) + "," + String.Join(",", qty_list) + "}";

				bool should_add = (map.names_cfg["robot_name"] == _robot_name);
				if (should_add)
				{
					temp.Add(param_string);

					string spark_symbol = map.names_cfg["spark_symbol"];
					if (!_symbols.ContainsKey(spark_symbol))
					{
						// The first entry for a symbol decides its quarevia_symbol; later duplicates
						// are ignored.
						_symbols.Add(spark_symbol, map.names_cfg["quarevia_symbol"]);
					}
				}
			}

			foreach (KeyValuePair<string, string> symbol in _symbols)
			{
				List<string> sym_params = new List<string>();
				foreach (string param in temp)
				{
					// Matching looks for the entry's own spark_symbol field with this exact value
					// in the serialized JSON.
					if (param.Contains("\"spark_symbol\":\"" + symbol.Key + "\""))
					{
						sym_params.Add(param);
					}
				}

				_algo_params[symbol.Key] = sym_params;
			}
		}

		/// <summary>
		/// The timeout is effectively unlimited because iterations=0 loops up to Int32.MaxValue
		/// times.
		/// </summary>
		[Test(Timeout = uint.MaxValue)]
		public async Task do_test()
		{
			Assert.That(_param != null && _param.ContainsKey("iterations"), "param: number of iterations for robot, 0 = forever");
			int delay = 0;
			if (_param != null && _param.TryGetValue("delay", out string d))
			{
				delay = int.Parse(d);
			}

			int iters = int.Parse(_param["iterations"]);
			if (iters == 0)
			{
				iters = Int32.MaxValue;
			}

			for (int i = 0; i < iters; i++)
			{
				if (_robots_choice)
				{
					// With symbols {CL, ES}, the runs use CL, ES, CL, and so on, and
					// quarevia_symbol follows each symbol.
					string sym = _param["symbol"] = _symbols.Keys[_robot_symbol_index];
					string quarevia_sym = _param["quarevia_symbol"] = _symbols[sym];
					Log.Testing.info("Robot's choice of symbol " + sym + " " + quarevia_sym);
					_robot_symbol_index++;
					if (_robot_symbol_index >= _symbols.Count)
					{
						_robot_symbol_index = 0;
					}
				}

				Log.Testing.info("Running test");
				await buy_and_sell_futures();

				Log.Testing.info($"Waiting for {delay} seconds before another iteration.");
				// delay is read as seconds; with the default of 0 the next run starts at once.
				await Task.Delay(TimeSpan.FromSeconds(delay));
			}
		}

		protected virtual async Task buy_and_sell_futures(int num_iterations = 1)
		{
			OrderStateList = new List<Dictionary<string, double>>();
			List<FillImmutable> fills_list = new List<FillImmutable>();

			string sym = _param["symbol"];
			// Throws KeyNotFoundException if the symbol has no matching config entry for this
			// robot.
			List<string> selected_params = _algo_params[sym];

			long size;
			if (!vary_quantity)
			{
				size = _config.robot_quantity;
			}
			else
			{
				// Next(50, 200) yields 50..199, and integer division then multiplication rounds
				// down to a multiple of 5, e.g. 137 gives 135, so sizes range from 50 to 195.
				size = (new Random().Next(50, 200)) / 5 * 5;
			}

			// The TryParse result is ignored; an unrecognized type leaves default(SecurityType).
			Enum.TryParse(_param["securitytype"], true, out SecurityType type);
			SecurityImmutable? security = await MarketDataUtilities.get_security_ordered_by_liquidity(_md_service, sym, type);
			if (security == null)
			{
				Log.Testing.error($"No security for {sym} of type {type} found.");
				return;
			}

			Log.Testing.info($"Got security {security.Value} for test.");

			for (int i = 0; i < num_iterations; i++)
			{
				Log.Testing.info($"Test iteration > {i + 1} of: {num_iterations}");
				// Each side is caught separately, so the sell is still tried after a failed buy
				// and the fills that did arrive still count toward P&L.
				try
				{
					List<FillImmutable> buy_order_fills = await test_order(security, Side.Buy, size, 0.0, selected_params);
					fills_list.AddRange(buy_order_fills);
				}
				catch (Exception e)
				{
					Log.Testing.warn("BUY order was not filled " + e.Message + " occurred.");
				}

				try
				{
					List<FillImmutable> sell_order_fills = await test_order(security, Side.Sell, size, 0.0, selected_params);
					fills_list.AddRange(sell_order_fills);
				}
				catch (Exception e)
				{
					Log.Testing.warn("SELL order was not filled " + e.Message + " occurred.");
				}
			}

			// With no fills, pnl keeps its earlier value; OrderStateList was recreated at the top
			// of this call, so only entries added during this call are logged.
			if (fills_list.Any())
			{
				pnl = Utility.calc_pnl(security.Value, fills_list);
				Log.Testing.info("P&L:");
				string s = JsonConvert.SerializeObject(pnl);
				Log.Testing.info(s);
				Log.Testing.info("algo states:");
				foreach (Dictionary<string, double> item in OrderStateList)
				{
					s = JsonConvert.SerializeObject(item);
					Log.Testing.info(s);
				}
			}
		}
	}
}
