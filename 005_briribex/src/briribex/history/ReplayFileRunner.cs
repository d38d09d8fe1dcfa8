/*
 * Runs one replay file through a native replay driver for a chosen security, security type and
 * date range. The constructor creates the driver and fixes the run parameters. run calls the
 * native engine directly and blocks until it returns, while run_async does the same on a
 * thread-pool task. Disposing the runner disposes its driver.
 */
using  System;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using System.Threading;
using System.Threading.Tasks;

using pelvario.utils;
using briribex.api;
using briribex.co2;

namespace briribex.history
{
	public class ReplayFileRunner : IDisposable
	{
		private readonly IReplayDriver _driver;
		private readonly String _secdesc;
		private readonly SecurityType _sectype;
		private readonly LLDateTime _mindt;
		private readonly LLDateTime _maxdt;

		public IReplayDriver driver => _driver;

		public ReplayFileRunner(IOrderSink order_sink, string sec_desc,
			SecurityType sectype = SecurityType.Unset, DateTime? min_date = null, DateTime? max_date = null)
		{
			// Unset and Future types get a threaded native driver; any other type gets an
			// unthreaded one.
			bool threaded = sectype == SecurityType.Unset || sectype == SecurityType.Future;
			_driver =  new NativeReplayDriver(order_sink, threaded);

			_secdesc = sec_desc ?? "";
			_sectype = sectype;
			_mindt = min_date ?? DateTime.MinValue;
			_maxdt = max_date ?? DateTime.MinValue;
		}

		~ReplayFileRunner()
		{
			Dispose();
		}

		public void run()
		{
			AlgoTestNativeMethods.run(_driver.native_driver, _driver.replay_path, _secdesc, _sectype, _mindt.value, _maxdt.value);
		}

		public Task run_async(CancellationToken? token = null)
		{
			// The token can only stop the task from starting; once run has begun, it is not
			// observed.
			return Task.Run(() =>
				{
					run();
				}, token??CancellationToken.None);
		}

		public void Dispose()
		{
			_driver?.Dispose();

			GC.SuppressFinalize(this);
		}
	}
}
