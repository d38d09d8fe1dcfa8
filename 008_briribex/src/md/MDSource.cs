/*
 * Tracks market data for each security the market data service announces and polls for updates.
 * initialize subscribes to security additions, stores a SecurityMD with its own consumer handle in
 * _exchange_sec_map and stamps _version. run republishes the whole map through on_securities about
 * once a second whenever _version has moved. Handles that call _activate_handle join
 * _active_handles; _md_pump batches them into one MDRequest every naggle_ms, drops any not
 * re-activated within 30 seconds, and feeds reply entries and cursors back. Both loops end once
 * the shutdown handler clears _running.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Reactive.Subjects;
using System.Threading.Tasks;

using briribex.api;
using briribex.api.md;

namespace briribex.md
{
	public class MDSource : System.IDisposable
	{
		/// <summary>
		/// Uses UserTuple.admin as the user.
		/// </summary>
		public MDSource(uint naggle_ms, MDSourceOptions options = default(MDSourceOptions))
		:	this(naggle_ms, options, UserTuple.admin)
		{}

		public MDSource(uint naggle_ms, MDSourceOptions options, UserTuple user)
		{
			_naggle_ms = naggle_ms;
			_options = options;
			_user = user;
			_mdservice = briribex.api.Locator.locate<MarketDataService>("");

			// With DeferInit set, the caller must call initialize later; until then no securities
			// are collected and neither loop runs.
			if (!options.HasFlag(MDSourceOptions.DeferInit))
				initialize();

		}

		public System.IObservable<ConcurrentDictionary<uint, pelvario.SecurityMD>> on_securities { get => _on_securities; }
		
		/// <summary>
		/// Starts with an empty map, which a BehaviorSubject replays to early subscribers. Later
		/// OnNext calls push the same _exchange_sec_map instance, so subscribers hold a live
		/// dictionary that keeps growing.
		/// </summary>
		readonly BehaviorSubject<ConcurrentDictionary<uint, pelvario.SecurityMD>> _on_securities 
		= new BehaviorSubject<ConcurrentDictionary<uint, pelvario.SecurityMD>>(
			new ConcurrentDictionary<uint, pelvario.SecurityMD>());
		
		protected readonly ConcurrentDictionary<uint, pelvario.SecurityMD> _exchange_sec_map
			= new ConcurrentDictionary<uint, pelvario.SecurityMD>();
		/// <summary>
		/// Stamped on every security addition; run compares it with its own copy to decide whether
		/// to republish.
		/// </summary>
		protected System.DateTime _version = System.DateTime.MinValue;
		
		protected List<System.IDisposable> _dispose = new List<System.IDisposable>();
		protected readonly MDSourceOptions _options;
		
		private ConcurrentDictionary<uint, MDReqState> _active_handles
			= new ConcurrentDictionary<uint, MDReqState>();
		private uint _naggle_ms;
		private bool _running;
		private readonly MarketDataService _mdservice;
		private int _n_securities = 0;

		private readonly UserTuple _user;

		public virtual void initialize()
		{
			_running = true;
			
			// Only upd.added is read, so each announced security gets a SecurityMD and handle.
			_dispose.Add(_mdservice.subscribei_securities().Subscribe((briribex.api.core.Update<briribex.api.SecurityImmutable, uint> upd) => 
			{ 
				foreach (var sec in upd.added) 
					_on_mdservice_security(sec); 
			}));
			
			// Both loops are started on the thread pool and not awaited.
			Task.Run(run);
			Task.Run(_md_pump);
			
			BRIRIBEX.add_shutdown_handler(()=>{ _running = false; }, "Stopping MDSource");
		}
		
		void _on_mdservice_security(briribex.api.SecurityImmutable sec)
		{
			++_n_securities;

			var handle = new pelvario.co2.MDConsumerHandle(sec.Id, _activate_handle, _mdservice);

			var smd = new pelvario.SecurityMD(sec, handle);
			
			// A security announced again under the same Id replaces the earlier entry and handle.
			_exchange_sec_map.AddOrUpdate(smd.security.Id, smd, (_,__)=> smd);
			
			_version = System.DateTime.UtcNow;
		}

		void _activate_handle(pelvario.co2.MDConsumerHandle handle)
		{
			var now = System.DateTime.UtcNow;
			// A first activation starts at cursor 0. A repeat keeps the stored cursor, so polling
			// resumes where it stopped, and refreshes last_activate_time so _md_pump does not drop
			// the handle.
			_active_handles.AddOrUpdate(
				handle.key, 
				(k)=> 
					new MDReqState 
					{ last_activate_time = now, cursor = 0, handle = handle },
				(k,v)=> 
					new MDReqState 
					{ last_activate_time = now, cursor = v.cursor, handle = handle });
		}


		public void set_token(AuthTokenImmutable token)
		{
		}

		/// <summary>
		/// Releases only the collected subscriptions; the loops stop only when the shutdown handler
		/// clears _running.
		/// </summary>
		public void Dispose()
		{
			pelvario.Disposable.dispose(_dispose);
		}

		protected async Task run()
		{	
			// Matches _version's initial value, so nothing is published until the first security
			// arrives.
			var run_version = System.DateTime.MinValue;
			
			var last_sec_log_N = 0;
			while(_running)
			{
				var exchange_sec_map = _exchange_sec_map;
				var version = _version;
				
				if (version > run_version)
				{
					run_version = version;
					
					try
					{
						Log.Md.info($"MDSource publishing {exchange_sec_map.Count} securities");
						// A subscriber exception is logged and the loop keeps going.
						_on_securities.OnNext(exchange_sec_map);
					}
					catch(System.Exception e)
					{
						Log.Md.error($"Error in publish_securities: {e}");
					}	
				}

				if (last_sec_log_N != _n_securities)
				{
					last_sec_log_N = _n_securities;
				}

				await Task.Delay(1_000);
			}
		}

		async Task _md_pump()
		{
			var stale_timeout = System.TimeSpan.FromSeconds(30);

			var last_trace_T = System.DateTime.UtcNow;
			
			while(_running)
			{
				var now = System.DateTime.UtcNow;

				MDRequest req = new MDRequest();
				
				var stale_keys = new HashSet<uint>();
				
				foreach (var pair in _active_handles)
				{				
					// A handle last activated 30 or more seconds ago is dropped; for example,
					// 12:00:00 at 12:00:30.
					if (now - pair.Value.last_activate_time  >= stale_timeout)
					{
						stale_keys.Add(pair.Key); // too stale
						continue;
					}
					
				 	req.Subject.Add(new MDEntryID 
					{ 
						SecurityId = pair.Key,
						Cursor = pair.Value.cursor 
					});
				}

				foreach (var stale_key in stale_keys)
					_active_handles.TryRemove(stale_key, out _);

				if (req.Subject.Count > 0)
				{
					var trace = (now - last_trace_T).TotalSeconds >= 5;

					if (trace)
					{
						last_trace_T = now;
					}
				
					// Awaited, so only one request is outstanding; the gap between requests is
					// naggle_ms plus the call time.
					var result = await _mdservice.get_md_async(req);
					
					if (result.success)
					{
						foreach (var entry in result.value.Entry)
						{
							if (_active_handles.TryGetValue(entry.Id.SecurityId, out var req_state))
							{
								// MDReqState is a struct, so this is a copy; TryUpdate writes it
								// only if no activation replaced the entry meanwhile, otherwise
								// the old cursor remains.
								var updated = req_state;
								updated.cursor = entry.Id.Cursor;
								_active_handles.TryUpdate(entry.Id.SecurityId, updated, req_state);
								req_state.handle.apply_mdentry(entry);
							}
						}
					}
				}

				// Waits naggle_ms even when no handle is active.
				await Task.Delay((int)_naggle_ms);
			}
		}

		struct MDReqState
		{
			public System.DateTime last_activate_time;
			public ulong cursor;
			public pelvario.co2.MDConsumerHandle handle;
		}

	}
}
