/*
 * Routes method calls between attached agents and tracks which agent owns each service key. Every
 * change to the session list, the service table and the in-flight call table runs inside an action
 * posted to the shared dispatcher. Only request-id generation runs on the caller's thread. Each
 * agent gets a Session that forwards to Core with its own agent attached. A call is given an id at
 * once, then on the dispatcher it is looked up, recorded and handed to the owning agent. Replies
 * are posted back and delivered until the stream ends. Disposing a session cancels or fails that
 * agent's calls and withdraws its services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using Google.Protobuf;

namespace briribex.zalsator.detail {
	internal sealed class Core : ICore  {
		/// <summary>
		/// Joins name and qualifier with a dot, or gives the bare name when the qualifier is empty:
		/// name "calc" with qualifier "v2" gives "calc.v2".
		/// </summary>
		internal static string tolog(ServiceKey key) {
			var s = key.name;
			if (key.qualifier != "")
				s += "." + key.qualifier;
			return s;
		}
		public Core(IDispatcher dispatcher) {
			_dispatcher = dispatcher;
		}
		/// <summary>
		/// The session is returned at once, but it joins the session list later on the dispatcher.
		/// There the agent is told about every service registered at that moment; later services
		/// reach it through the notify helpers.
		/// </summary>
		public ISession attach_agent(IAgent agent) {
			var s = new Session(this, agent);
			_dispatcher.post(() => {
				_sessions.Add(s);
				foreach (var e in _services.Values)
					agent.on_service_added(e.service);
			});
			return s;
		}

		/// <summary>
		/// Runs on the dispatcher because Dispose posts it. The agent is told it is detached only
		/// after its calls and services have been cleared.
		/// </summary>
		void remove_session(Session s) {
			var agent = s._agent;
			detach_agent(agent);
			_sessions.Remove(s);
			agent.on_detached();
		}
		void detach_agent(IAgent agent) {
			// Calls this agent made are cancelled at their destination. Each entry is removed
			// first, so no reply for it is delivered later.
			var active_in = _active_calls.Where(x => x.Value.caller == agent).Select(x => x.Key).ToList();
			foreach (var req_id in active_in) {
				var ac = _active_calls[req_id];
				_active_calls.Remove(req_id);
				ac.dst.cancel_call(req_id, ac.service, ac.method);
			}

			// Calls routed to this agent get a NoServer result, so their callers are not left
			// waiting.
			var active_out = _active_calls.Where(x => x.Value.dst == agent).Select(x => x.Key).ToList();
			foreach (var req_id in active_out) {
				var ac = _active_calls[req_id];
				_active_calls.Remove(req_id);
				ac.callback(new Result { status = ErrorCode.NoServer, error_msg = "Destination service goes down" });
			}
			// The keys are collected into a list before any removal, so the dictionary is not
			// changed while the query runs over it.
			var svcs = _services.Values.Where(e => e.agent == agent).Select(e => e.service.key).ToList();
			foreach (var key in svcs) {
				notify_service_removed(agent, key);
				_services.Remove(key);
			}
		}

		void register_service(IAgent agent, ServiceDef service) {
			_dispatcher.post(() => {
				// The first registration of a key wins; a duplicate is only logged.
				if (_services.ContainsKey(service.key)) {
					Trace.TraceWarning("Attempt to register duplicate service " + tolog(service.key));
					return;
				}
				_services.Add(service.key, new ServiceEntry {
					service = service,
					agent = agent,
				});
				Trace.TraceInformation("Registered service " + tolog(service.key));
				// The registering agent is skipped, so it is not told about its own service.
				notify_service_added(agent, service);
			});
		}
		void unregister_service(IAgent agent, ServiceKey service) {
			_dispatcher.post(() => {
				Trace.TraceInformation("Unregistered service " + tolog(service));
				// This fails the calls routed to the agent for the unregistered service.
				var active_calls = _active_calls.Where(x => x.Value.dst == agent && x.Value.service.Equals(service)).Select(x => x.Key).ToList();
				foreach (var req_id in active_calls) {
					var ac = _active_calls[req_id];
					_active_calls.Remove(req_id);
					ac.callback(new Result { status = ErrorCode.NoServer, error_msg = "Destination service goes down" });
				}
				ServiceEntry ee;
				// The entry is removed only when this agent owns it. Other sessions are notified
				// of the removal either way.
				if (_services.TryGetValue(service, out ee) && ee.agent == agent)
					_services.Remove(service);
				notify_service_removed(agent, service);
			});
		}

		void notify_service_added(IAgent src, ServiceDef service) {
			foreach (var s in _sessions)
				if (s._agent != src)
					s._agent.on_service_added(service);
		}
		void notify_service_removed(IAgent src, ServiceKey service) {
			foreach (var s in _sessions)
				if (s._agent != src)
					s._agent.on_service_removed(service);
		}

		uint call_method(IAgent caller, ServiceKey service, MethodDescriptor method, IMessage param, Action<Result> callback) {
			// The id is taken on the caller's thread so it can be returned, and cancelled, before
			// the call is routed. The unchecked cast wraps the signed counter: after int.MaxValue
			// it gives int.MinValue, which becomes 2147483648.
			uint req_id = unchecked((uint)Interlocked.Increment(ref _req_id_gen));
			_dispatcher.post(() => {
				ServiceEntry i;
				if (_services.TryGetValue(service, out i)) {
					var ac = new ActiveCall {
						caller = caller,
						service = service,
						method = method,
						param = param,
						callback = callback,
						dst = i.agent,
					};
					_active_calls.Add(req_id, ac);
					// The destination may answer on any thread, so each reply is posted back and
					// handled by on_reply on the dispatcher.
					ac.dst.call_method(req_id, service, method, ac.param, (r) => {
						_dispatcher.post(() => { on_reply(req_id, r); });
					});
				} else {
					// An unknown key fails at once on the dispatcher, and no entry is recorded.
					callback(new Result { status = ErrorCode.NoServer, error_msg = "Destination service isn't found" });
				}
			});
			return req_id;
		}
		void on_reply(uint req_id, Result r) {
			ActiveCall ac;
			// Replies for ids that are gone are dropped. Those ids were cancelled, failed, or
			// already ended. A streamed call keeps its entry and gets one callback per reply until
			// a reply with End arrives.
			if (_active_calls.TryGetValue(req_id, out ac)) {
				ac.callback(r);
				if (r.stream_status == StreamStatus.End)
					_active_calls.Remove(req_id);
			}
		}
		void cancel_call(uint req_id) {
			_dispatcher.post(() => {
				ActiveCall ac;
				// An unknown or finished id does nothing. The caller's callback is not invoked on
				// cancel.
				if (_active_calls.TryGetValue(req_id, out ac)) {
					ac.dst.cancel_call(req_id, ac.service, ac.method);
					_active_calls.Remove(req_id);
				}
			});
		}

		struct ActiveCall {
			internal IAgent caller;
			internal IAgent dst;
			internal ServiceKey service;
			internal MethodDescriptor method;
			internal IMessage param;
			internal Action<Result> callback;
		}
		struct ServiceEntry {
			internal ServiceDef service;
			internal IAgent agent;
		}
		IDispatcher _dispatcher;
		/// <summary>
		/// Changed only through Interlocked.Increment.
		/// </summary>
		int _req_id_gen; // atomic
		List<Session> _sessions = new List<Session>();
		Dictionary<ServiceKey, ServiceEntry> _services = new Dictionary<ServiceKey, ServiceEntry>();
		Dictionary<uint, ActiveCall> _active_calls = new Dictionary<uint, ActiveCall>();

		sealed class Session : ISession {
			/// <summary>
			/// Lets agents post their own work to the same loop that owns Core's state.
			/// </summary>
			public IDispatcher dispatcher { get { return _core._dispatcher; } }

			internal Session(Core core, IAgent agent) {
				_core = core;
				_agent = agent;
			}
			/// <summary>
			/// The removal is posted, so it takes effect after actions already queued.
			/// </summary>
			public void Dispose() { _core._dispatcher.post(() => { _core.remove_session(this); }); }
			public void register_service(ServiceDef service) { _core.register_service(_agent, service); }
			public void unregister_service(ServiceKey service) { _core.unregister_service(_agent, service); }

			public uint call_method(ServiceKey service, MethodDescriptor method, IMessage param, Action<Result> callback) {
				return _core.call_method(_agent, service, method, param, callback);
			}
			public void cancel_call(uint req_id) { _core.cancel_call(req_id); }

			Core _core;
			internal IAgent _agent;
		}
	}
}
