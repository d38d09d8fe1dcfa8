/*
 * Measures how much CPU the process held in _sparkd uses while spreader orders on a synthetic
 * security are being sent and afterwards, and appends the results to a CSV file. Each test passes
 * leg parameters and an order count to spreaderTest. spreaderTest builds the synthetic through
 * createSyntheticForTest, reads its best bid and ask in setupTests, then fires all orders at once
 * through send_order. CpuUsageMonitor samples the process in a background loop between
 * StartMeasuring and StopMeasurements, filling a list that is read only after the loop has
 * stopped. SpreaderMetrics carries one result row, and its nested ClassMap fixes the CSV column
 * order and headers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.orderman;
using briribex.api.synthetic;
using briribex.test;
using CsvHelper.Configuration;
using MathNet.Numerics.Statistics;
using pelvario.co2;
using Newtonsoft.Json.Linq;

namespace briribex.tests
{
	/// <summary>
	/// Samples a process's CPU share in repeated intervals of about 100 ms until told to stop.
	/// StartMeasuring must run before StopMeasurements, because StopMeasurements waits on the task
	/// that StartMeasuring creates.
	/// </summary>
	public class CpuUsageMonitor
	{
		private System.Diagnostics.Process? _process;
		/// <summary>
		/// Unsignalled means keep sampling; the loop polls it without blocking, so setting it ends
		/// collection after the sample in progress.
		/// </summary>
		private readonly ManualResetEvent _event = new ManualResetEvent(false);
		private Task? collectMeasurementsTask;

		/// <summary>
		/// Filled by the collection loop with no lock, so read it only after StopMeasurements has
		/// returned.
		/// </summary>
		public List<double> CollectedMeasurements = new List<double>();

		public CpuUsageMonitor(System.Diagnostics.Process? processToMonitor)
		{
			_process = processToMonitor;
		}

		/// <summary>
		/// Returns the process's CPU time over the interval as a percentage of all cores' wall
		/// time. Returns null when there is no process, when it has exited, or when reading it
		/// throws. Example: 200 ms of CPU in 100 ms on 8 cores gives 200 / (100 * 8) * 100 = 25.
		/// </summary>
		private async Task<double?> GetCpuUsageSparkProcess(int interval = 100)
		{
			if (_process is null || _process.HasExited)
			{
				return null;
			}

			try
			{
				// Wall time is measured around the delay instead of being taken as interval, since
				// Task.Delay can run longer than asked.
				DateTime startTime = DateTime.UtcNow;
				TimeSpan startCpuUsage = _process.TotalProcessorTime;

				await Task.Delay(interval);

				TimeSpan endCpuUsage = _process.TotalProcessorTime;
				DateTime endTime = DateTime.UtcNow;

				double cpuUsedMs = (endCpuUsage - startCpuUsage).TotalMilliseconds;
				double totalMsPassed = (endTime - startTime).TotalMilliseconds;
				double cpuUsageTotal = cpuUsedMs / (totalMsPassed * Environment.ProcessorCount);

				return cpuUsageTotal * 100;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Keeps sampling until the event is set. The first null sample ends the loop for good, so
		/// a process that exits stops collection even without StopMeasurements.
		/// </summary>
		private async Task CollectMeasurements()
		{
			while (!_event.WaitOne(0))
			{
				var usage = await GetCpuUsageSparkProcess();
				
				if (usage is not null)
				{
					CollectedMeasurements.Add((double) usage);
					continue;
				}

				Console.WriteLine("No cpu usage available for process. Exiting.");
				return;
			}
		}

		public void StartMeasuring()
		{
			// Clearing first drops samples from a previous run, and resetting the event lets the
			// loop run again after an earlier stop.
			CollectedMeasurements.Clear();
			_event.Reset();
			// Not awaited: the loop runs on its own, and StopMeasurements joins it.
			collectMeasurementsTask = CollectMeasurements();
		}

		public void StopMeasurements()
		{
			// Set comes before Wait so the loop sees the signal at its next check. Wait then
			// blocks for up to one sample interval, until the last sample has been added.
			_event.Set();
			collectMeasurementsTask.Wait();
		}
	}

	public class SpreaderMetrics
	{
		/// <summary>
		/// CsvHelper mapping: Index fixes each column's position and Name sets its header, so
		/// Timestamp is written first under the header DateTime.
		/// </summary>
		public class SpreaderMetricsResultMap : ClassMap<SpreaderMetrics>
		{
			public SpreaderMetricsResultMap()
			{
				Map(m => m.Timestamp).Index(0).Name("DateTime");
				Map(m => m.SecurityName).Index(1).Name("SecurityName");
				Map(m => m.HostName).Index(2).Name("HostName");
				Map(m => m.OrdersQuantity).Index(3).Name("OrdersQuantity");
				Map(m => m.CpuMin).Index(4).Name("CpuMin");
				Map(m => m.CpuMax).Index(5).Name("CpuMax");
				Map(m => m.CpuMean).Index(6).Name("CpuMean");
				Map(m => m.CpuMedian).Index(7).Name("CpuMedian");
			}
		}
		public string SecurityName { get; set; }
		public double CpuMin { get; set; }
		public double CpuMax { get; set; }
		public double CpuMean { get; set; }
		public double CpuMedian { get; set; }
		public DateTime Timestamp { get; set; }
		public string HostName { get; set; }
		public int OrdersQuantity { get; set; }

		/// <summary>
		/// Printed by spreaderTest through Console.WriteLine; HostName and OrdersQuantity are not
		/// included.
		/// </summary>
		public override string ToString()
		{
			return
				$"DateTime: {Timestamp} Security: {SecurityName} CPU stats:\nmin:\t{CpuMin}\tmax:\t{CpuMax}\tmean:\t{CpuMean}\tmedian:\t{CpuMedian}";
		}
	}

	[TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
	public class SpreaderPerformanceTestMifidLike : SystemTestBase
	{
		private readonly SyntheticSecurityService _syntheticService;

		/// <summary>
		/// Set by createSyntheticForTest and read by setupTests and send_order, so it must be built
		/// before any order is sent.
		/// </summary>
		private (Security Security, JObject Algo) _synthetic;
		/// <summary>
		/// Best bid and ask of the synthetic, taken once in setupTests; buys are priced at the bid
		/// and sells at the ask.
		/// </summary>
		private double _bidPrice;
		private double _askPrice;
		/// <summary>
		/// Counts of the sides picked by send_order, used only in the two log lines of
		/// spreaderTest.
		/// </summary>
		private uint _buyCount;
		private uint _sellCount;


		/// <summary>
		/// Looks up each leg's security on its market index and builds the leg from ratio, market
		/// ratio, side and urgency, then creates one synthetic from all the legs. The name grows by
		/// one part per leg: legs with ratios 1,1 and -1,-1 give "SYNTH 1*1 &lt;desc&gt; -1*-1
		/// &lt;desc&gt; ".
		/// </summary>
		private async Task createSyntheticForTest(List<(string Symbol, SecurityType Type, int Ratio, double MkRatio,
			bool IsBuy, double
			Urgency, int
			MarketIndex)> legParams)
		{
			var legs = new List<(ContractLeg Leg, JObject Algo)>();
			var syntheticName = "SYNTH ";
			foreach (var param in legParams)
			{
				var sec_opt = await MarketDataUtilities.get_security_with_market(_md_service, param.Symbol, param.Type,
					param.MarketIndex);
				var sec = sec_opt.Value;

				syntheticName += $"{param.Ratio}*{param.MkRatio} {SecurityHelper.security_desc(sec)} ";
				legs.Add(SpreaderUtilities.create_leg(sec_opt, param.Ratio, param.MkRatio, param.IsBuy, param.Urgency));
			}

			_synthetic = await SpreaderUtilities.create_synthetic(_syntheticService, legs, syntheticName);
		}

		/// <summary>
		/// Fixed seed, so each new instance draws the same buy/sell sequence on every run.
		/// </summary>
		private readonly Random _random = new Random(1337);

		public SpreaderPerformanceTestMifidLike()
		{
			_syntheticService = _context.locate<SyntheticSecurityService>();

			_HostName = Dns.GetHostName();
		}

		/// <summary>
		/// Must run before send_order: it creates the synthetic and caches its best bid and ask
		/// from the market data service.
		/// </summary>
		private async Task setupTests(List<(string Symbol, SecurityType Type, int Ratio, double MkRatio, bool IsBuy,
			double
			Urgency,
			int MarketIndex)> strategyParams)
		{
			await createSyntheticForTest(strategyParams);
			var (bid, ask) = await MarketDataUtilities.get_best_bid_best_ask_for_security_with_market(_md_service,
				_synthetic.Security.immutable(),
				30);
			_bidPrice = bid.price();
			_askPrice = ask.price();
		}

		/// <summary>
		/// Picks a side at random (Next(0, 2) yields 0 or 1, and 1 means buy), prices the order at
		/// the cached bid or ask, counts the side and asserts that the send succeeds.
		/// </summary>
		public async Task send_order()
		{
			var order = OrderDefinitionUtilities.create_spreader_order_def(
				_synthetic.Security, _random.Next(0, 2) == 1 ? Side.Buy : Side.Sell, _synthetic.Algo,
				_test_account, _test_user);
			var price = order.Side == Side.Buy ? _bidPrice : _askPrice;

			// The counters change before the first await. When WhenAll starts many calls, this
			// part runs on the calling thread one call after another.
			if (order.Side == Side.Buy)
				_buyCount++;
			else
				_sellCount++;

			await OrderUtilities.send_order_assert_success(_order_service, order, price, 10);
		}

		/// <summary>
		/// Set once in the constructor and written to each CSV row's HostName column.
		/// </summary>
		protected string _HostName;
		protected string _FileName = "SpreaderRunnerStats.csv";

		/// <summary>
		/// Runs one measurement in two phases. First comes a sending phase, measured while all
		/// orders are in flight. Then comes an idle phase that lasts until two minutes after
		/// startTime. Stats are logged for each phase, and one SpreaderMetrics row is appended to
		/// _FileName.
		/// </summary>
		private async Task spreaderTest(int orderCount,
			List<(string Symbol, SecurityType Type, int Ratio, double MkRatio, bool IsBuy, double Urgency,
				int MarketIndex)> strategyParams)
		{
			await setupTests(strategyParams);

			// The span counts from startTime, so the idle phase gets whatever the sending phase
			// leaves: if sending takes 10 s, the idle loop runs about 110 s.
			var timeout = new TimeSpan(0, 2, 0);

			var startTime = DateTime.Now;
			// Only the count matters; each element starts one send_order call, and all of them run
			// concurrently.
			var orders = Enumerable.Range(1, orderCount);
			var cpuMeasure = new CpuUsageMonitor(_sparkd);
			cpuMeasure.StartMeasuring();
			await Task.WhenAll(orders.Select(i => send_order()));
			// Stopping here limits this set of samples to the time until every order send has
			// completed.
			cpuMeasure.StopMeasurements();
			
			var measurements = cpuMeasure.CollectedMeasurements;
			var mean = measurements.Mean();
			var median = measurements.Median();
			var p90 = measurements.Percentile(90);
			// Min and Max throw on an empty list, which is what the monitor records if _sparkd is
			// null or has already exited.
			var max = measurements.Max();
			var min = measurements.Min();

			Log.Testing.info($"Stats for {_buyCount} buys and {_sellCount} sells on sending:\nmean:\t{mean}\tmedian:\t{median}\tp90:\t{p90}\nTotal measurements: {measurements.Count()}");
			
			// Restarting clears the sending-phase samples, so the second log line and the mean and
			// median below cover only the idle phase.
			cpuMeasure.StartMeasuring();
			
			// Polls the clock once per second until the two-minute span has passed.
			while (DateTime.Now < startTime + timeout)
				await Task.Delay(1000);

			cpuMeasure.StopMeasurements();
			measurements = cpuMeasure.CollectedMeasurements;
			mean = measurements.Mean();
			median = measurements.Median();
			p90 = measurements.Percentile(90);
			
			Log.Testing.info($"Stats for {_buyCount} buys and {_sellCount} sells on running for {timeout.TotalSeconds} seconds:\nmean:\t{mean}\tmedian:\t{median}\tp90:\t{p90}\nTotal measurements: {measurements.Count()}");
			

			var metrics = new SpreaderMetrics()
			{
				Timestamp = startTime,
				CpuMax = max,
				CpuMean = mean,
				CpuMedian = median,
				CpuMin = min,
				HostName = _HostName,
				OrdersQuantity = orderCount,
				SecurityName = DateFormatter.SecurityName(_synthetic.Security)
			};
			// Appends one row using the column layout of SpreaderMetricsResultMap.
			ResultsProcessor<SpreaderMetrics, SpreaderMetrics.SpreaderMetricsResultMap>.AppendRecordToFile(_FileName,
				metrics);

			Console.WriteLine(metrics);

		}

		/// <summary>
		/// Two future legs on market index 0: f with ratio 1 and IsBuy false, and c with ratio -1
		/// and IsBuy true.
		/// </summary>
		[Test(Timeout = 30 * 1000)]
		public async Task test_10_orders_cl_es_2_legs()
		{
			var strategyParams = new List<(string Symbol, SecurityType Type, int Ratio, double MkRatio, bool IsBuy,
				double
				Urgency, int MarketIndex)>
			{
				(test_symbols.f, SecurityType.Future, 1, 1, false, 1.0, 0),
				(test_symbols.c, SecurityType.Future, -1, -1, true, 1.0, 0)
			};

			await spreaderTest(10, strategyParams);
		}

		[Test(Timeout = 30 * 1000)]
		public async Task test_20_orders_cl_es_2_legs()
		{
			// The last tuple element is named Index here, but tuple names are not part of the
			// type, so the list still matches spreaderTest's parameter by position.
			var strategyParams = new List<(string Symbol, SecurityType Type, int Ratio, double MkRatio, bool IsBuy,
				double Urgency,
				int Index)>
			{
				(test_symbols.f, SecurityType.Future, 1, 1, false, 1.0, 0),
				(test_symbols.c, SecurityType.Future, -1, -1, true, 1.0, 0)
			};

			await spreaderTest(20, strategyParams);
		}

		[Test(Timeout = 30 * 1000)]
		public async Task test_30_orders_cl_es_2_legs()
		{
			var strategyParams = new List<(string Symbol, SecurityType Type, int Ratio, double MkRatio, bool IsBuy,
				double
				Urgency, int MarketIndex)>
			{
				(test_symbols.f, SecurityType.Future, 1, 1, false, 1.0, 0),
				(test_symbols.c, SecurityType.Future, -1, -1, true, 1.0, 0)
			};

			await spreaderTest(30, strategyParams);
		}

		/// <summary>
		/// Four legs of the same future f on market indexes 0 to 3; the first three have ratio 1,
		/// and the last has ratio -1 with IsBuy true.
		/// </summary>
		[Test(Timeout = 30 * 1000)]
		public async Task test_10_orders_cl_4_legs()
		{
			var strategyParams = new List<(string Symbol, SecurityType Type, int Ratio, double MkRatio, bool IsBuy,
				double
				Urgency, int MarketIndex)>
			{
				(test_symbols.f, SecurityType.Future, 1, 1, false, 1.0, 0),
				(test_symbols.f, SecurityType.Future, 1, 1, false, 1.0, 1),
				(test_symbols.f, SecurityType.Future, 1, 1, false, 1.0, 2),
				(test_symbols.f, SecurityType.Future, -1, -1, true, 1.0, 3)
			};

			await spreaderTest(10, strategyParams);
		}

		[Test(Timeout = 30 * 1000)]
		public async Task test_30_orders_cl_4_legs()
		{
			var strategyParams = new List<(string Symbol, SecurityType Type, int Ratio, double MkRatio, bool IsBuy,
				double
				Urgency, int MarketIndex)>
			{
				(test_symbols.f, SecurityType.Future, 1, 1, false, 1.0, 0),
				(test_symbols.f, SecurityType.Future, 1, 1, false, 1.0, 1),
				(test_symbols.f, SecurityType.Future, 1, 1, false, 1.0, 2),
				(test_symbols.f, SecurityType.Future, -1, -1, true, 1.0, 3)
			};

			await spreaderTest(30, strategyParams);
		}

		[Test(Timeout = 30 * 1000)]
		public async Task test_20_orders_cl_4_legs()
		{
			var strategyParams = new List<(string Symbol, SecurityType Type, int Ratio, double MkRatio, bool IsBuy,
				double
				Urgency, int MarketIndex)>
			{
				(test_symbols.f, SecurityType.Future, 1, 1, false, 1.0, 0),
				(test_symbols.f, SecurityType.Future, 1, 1, false, 1.0, 1),
				(test_symbols.f, SecurityType.Future, 1, 1, false, 1.0, 2),
				(test_symbols.f, SecurityType.Future, -1, -1, true, 1.0, 3)
			};

			await spreaderTest(20, strategyParams);
		}

		/// <summary>
		/// The same future f on market indexes 0 and 1, with opposite ratios and sides.
		/// </summary>
		[Test(Timeout = 30 * 1000)]
		public async Task test_10_orders_cl_2_legs()
		{
			var strategyParams = new List<(string Symbol, SecurityType Type, int Ratio, double MkRatio, bool IsBuy,
				double
				Urgency, int MarketIndex)>
			{
				(test_symbols.f, SecurityType.Future, 1, 1, false, 1.0, 0),
				(test_symbols.f, SecurityType.Future, -1, -1, true, 1.0, 1)
			};

			await spreaderTest(10, strategyParams);
		}

		[Test(Timeout = 30 * 1000)]
		public async Task test_30_orders_cl_2_legs()
		{
			var strategyParams = new List<(string Symbol, SecurityType Type, int Ratio, double MkRatio, bool IsBuy,
				double
				Urgency,
				int Index)>
			{
				(test_symbols.f, SecurityType.Future, 1, 1, false, 1.0, 0),
				(test_symbols.f, SecurityType.Future, -1, -1, true, 1.0, 1)
			};

			await spreaderTest(30, strategyParams);
		}

		[Test(Timeout = 30 * 1000)]
		public async Task test_20_orders_cl_2_legs()
		{
			var strategyParams = new List<(string Symbol, SecurityType Type, int Ratio, double MkRatio, bool IsBuy,
				double
				Urgency, int MarketIndex)>
			{
				(test_symbols.f, SecurityType.Future, 1, 1, false, 1.0, 0),
				(test_symbols.f, SecurityType.Future, -1, -1, true, 1.0, 1)
			};

			await spreaderTest(20, strategyParams);
		}

		/// <summary>
		/// Same leg layout as the futures tests, but each leg is looked up as
		/// SecurityType.Synthetic.
		/// </summary>
		[Test(Timeout = 30 * 1000)]
		public async Task test_10_orders_cl_spreaders_2_legs()
		{
			var strategyParams = new List<(string Symbol, SecurityType Type, int Ratio, double MkRatio, bool IsBuy,
				double
				Urgency, int MarketIndex)>
			{
				(test_symbols.f, SecurityType.Synthetic, 1, 1, false, 1.0, 0),
				(test_symbols.f, SecurityType.Synthetic, -1, -1, true, 1.0, 1)
			};
			Thread.Sleep(1000 * 60);

			await spreaderTest(10, strategyParams);
		}

		[Test(Timeout = 30 * 1000)]
		public async Task test_30_orders_cl_spreaders_2_legs()
		{
			var strategyParams = new List<(string Symbol, SecurityType Type, int Ratio, double MkRatio, bool IsBuy,
				double
				Urgency, int MarketIndex)>
			{
				(test_symbols.f, SecurityType.Synthetic, 1, 1, false, 1.0, 0),
				(test_symbols.f, SecurityType.Synthetic, -1, -1, true, 1.0, 1)
			};
			Thread.Sleep(1000 * 60);

			await spreaderTest(30, strategyParams);
		}

		[Test(Timeout = 30 * 1000)]
		public async Task test_20_orders_cl_spreaders_2_legs()
		{
			var strategyParams = new List<(string Symbol, SecurityType Type, int Ratio, double MkRatio, bool IsBuy,
				double
				Urgency, int MarketIndex)>
			{
				(test_symbols.f, SecurityType.Synthetic, 1, 1, false, 1.0, 0),
				(test_symbols.f, SecurityType.Synthetic, -1, -1, true, 1.0, 1)
			};
			Thread.Sleep(1000 * 60);

			await spreaderTest(20, strategyParams);
		}

		/// <summary>
		/// Synthetic-type legs for f and c, both on market index 0.
		/// </summary>
		[Test(Timeout = 30 * 1000)]
		public async Task test_10_orders_cl_es_spreaders_2_legs()
		{
			var strategyParams = new List<(string Symbol, SecurityType Type, int Ratio, double MkRatio, bool IsBuy,
				double
				Urgency, int MarketIndex)>
			{
				(test_symbols.f, SecurityType.Synthetic, 1, 1, false, 1.0, 0),
				(test_symbols.c, SecurityType.Synthetic, -1, -1, true, 1.0, 0)
			};
			Thread.Sleep(1000 * 60);

			await spreaderTest(10, strategyParams);
		}

		[Test(Timeout = 30 * 1000)]
		public async Task test_30_orders_cl_es_spreaders_2_legs()
		{
			var strategyParams = new List<(string Symbol, SecurityType Type, int Ratio, double MkRatio, bool IsBuy,
				double
				Urgency, int MarketIndex)>
			{
				(test_symbols.f, SecurityType.Synthetic, 1, 1, false, 1.0, 0),
				(test_symbols.c, SecurityType.Synthetic, -1, -1, true, 1.0, 0)
			};
			Thread.Sleep(1000 * 60);

			await spreaderTest(30, strategyParams);
		}

		[Test(Timeout = 30 * 1000)]
		public async Task test_20_orders_cl_es_spreaders_2_legs()
		{
			var strategyParams = new List<(string Symbol, SecurityType Type, int Ratio, double MkRatio, bool IsBuy,
				double
				Urgency, int MarketIndex)>
			{
				(test_symbols.f, SecurityType.Synthetic, 1, 1, false, 1.0, 0),
				(test_symbols.c, SecurityType.Synthetic, -1, -1, true, 1.0, 0)
			};
			Thread.Sleep(1000 * 60);

			await spreaderTest(20, strategyParams);
		}
	}
}
