/*
 * Pings the host of the configured server URL in an endless background loop, logging slow or
 * failed replies and backing off exponentially after failures, while also reporting the latest
 * clock tick to the latency service together with host name, version and user. The constructor
 * starts the ping loop without awaiting it, then subscribes on_tick to the service clock; the Ping
 * and that subscription are bundled into _subs. Dispose sets _disposed, which the loop checks
 * after each delay, and then disposes the Ping, so a send already in flight ends in
 * ObjectDisposedException, which also stops the loop.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.ComponentModel.Composition;

using briribex;
using briribex.api.core;
using pelvario;
using pelvario.config;
using briribex.metrics;
using briribex.config;
using pelvario.ui;
using Dispose = System.IDisposable;

namespace briribex.perf
{
	[Export]
	[Export(typeof(IShellDaemon))]
	internal class ShellLatencyDaemon : IShellDaemon
	{
		//fields
		private readonly ShellLatencyService _service;
		private readonly string _hostname;
		private readonly string _server_name;
		private readonly string _version;
		private readonly string _username;

		private Dispose _subs;

		private Ping _pinger = new Ping();

		private volatile bool _disposed;

		[ImportingConstructor]
		public ShellLatencyDaemon(ServiceContext sc, UserTuple user)
		{
			_service = sc.locate<ShellLatencyService>();
			_version = "1";
			_username = user.name;
			_hostname = Environment.MachineName;
			try
			{
				// If the URL cannot be parsed, the Uri constructor throws before the loop is
				// started, so no pinging happens at all, while the clock subscription below is
				// still made.
				_server_name = new Uri(sc.server_url).Host;
				// This is async void, so the constructor returns without waiting and the loop runs
				// until the daemon is disposed.
				_forever_ping_host(_pinger);
			}
			catch
			{
				// Ignored. User already notified of improper url.
			}
			
			// The Ping is disposed through this composite even when the loop never started.
			_subs = Disposable.Create(
				_pinger,
				_service.subscribei_clock().Subscribe(on_tick));
		}

		private void on_tick(Update<TickImmutable, int> update)
		{
			// Added and changed ticks are merged and only the last one is reported, so one update
			// yields at most one report; an empty update sends nothing.
			var items = update.added.Concat(update.changed);
			if (items.Any())
			{
				var step = items.Last();
				_service.report_async(new Report
				{
					HostName	= _hostname,
					Version		= _version,
					User		= _username,
					Timestamp	= step.Timestamp
				});
			}
		}

		//Ping the server host until the daemon is disposed

		private async void _forever_ping_host(Ping pinger)
		{
			ShellPingOptions config					= Configuration.get<ShellPingOptions>();
			int workloop_milliseconds_interval		= config.workloop_milliseconds_interval;
			int _current_missed_ping_count			= 0;
			if (config.shell_ping_is_enabled && pinger != null)
			{
				while (!_disposed)
				{
					try
					{
						// await backoff
						await Task.Delay(workloop_milliseconds_interval);
						// Checked again after the delay so no ping is sent once Dispose has run
						// during the wait.
						if (_disposed)
							break;

						// send ping request
						PingReply reply = await pinger.SendPingAsync(_server_name, config.timeout_milliseconds_threshold);

						// check response
						if (reply.Status == IPStatus.Success)
						{
							_current_missed_ping_count	= 0;
							if (reply.RoundtripTime > config.logging_milliseconds_threshold)
							{
								Log.Ui.Warn("Ping response not received in a timely manner:\n" +
									string.Format("\tAddress:\t{0}\n", reply.Address) +
									string.Format("\tRoundTrip:\t{0} ms", reply.RoundtripTime));
							}

							// A single success returns the wait to the base interval, however many
							// pings were missed before.
							workloop_milliseconds_interval = config.workloop_milliseconds_interval; // Backoff reset.
							continue;
						}

						// backoffs
						_current_missed_ping_count++;
						workloop_milliseconds_interval = next_backoff_milliseconds(_current_missed_ping_count, 
							config.workloop_milliseconds_interval, 
							config.maximum_backoff_milliseconds);
						Log.Ui.Warn(string.Format("Ping was not successful. Ping response: {0}. Missed ping count: {1}. Backing off for {2} milliseconds.",
							reply.Status,
							_current_missed_ping_count,
							workloop_milliseconds_interval));
					}
					catch (ObjectDisposedException)
					{
						// Dispose disposes the Ping, which ends a pending send this way.
						break;
					}
					catch (PingException ex)
					{
						// increases back off delay
						_current_missed_ping_count++;
						workloop_milliseconds_interval = next_backoff_milliseconds(_current_missed_ping_count,
							config.workloop_milliseconds_interval,
							config.maximum_backoff_milliseconds);
						Log.Ui.Error($"Ping exception. {ex}\nBacking off for {workloop_milliseconds_interval} milliseconds.");
					}
				}
			}
		}

		public void Dispose()
		{
			_disposed = true;
			Disposable.dispose(ref _subs);
		}
		
		/// <summary>
		/// Exponential backoff with jitter: the base interval times 2^(retry-1) plus a random 0 to
		/// max_delay/2-1, capped at max_delay plus the same jitter, so the result can exceed
		/// max_delay by up to half of it. For example, with min 1000 and max 30000, retry 3 gives
		/// 4000+rnd, and retry 10 gives 30000+rnd. A negative max_delay makes Random.Next throw.
		/// </summary>
		internal static int next_backoff_milliseconds(int retry_num, int min_interval, int max_delay)
		{
			var rnd = new Random().Next(max_delay / 2);
			var expbackoff = (int)Math.Pow(2, Math.Min(retry_num, 32) - 1);

			try
			{
				return Math.Min(checked(min_interval * expbackoff + rnd), max_delay + rnd);
			}
			catch (OverflowException)
			{
				// On overflow of the multiplication the capped value is used, as it would be the
				// smaller one anyway.
				return max_delay + rnd;
			}
		}
	}
}
