/*
 * Exposes the margin service over a server channel. The constructor registers the instance as
 * "MarginService". dispatch decodes each incoming request by its method code, hands it to an
 * abstract endpoint that a subclass implements, and passes the finished task to respond with the
 * request id. The same channel also provides two streamed tables, margin data and excess liquidity
 * reports. Their publishers turn lists of added, changed and removed rows into one batch of native
 * stream updates keyed by account. Subscriptions to those tables go through the allow_ methods,
 * which grant access unless overridden.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections.Immutable;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Google.Protobuf;
using briribex.utils;
using briribex.api.core;

namespace briribex.api.position
{
	internal abstract class AuthenticatedMarginServiceBase : ApiServer, IDisposable
	{
		/// <summary>
		/// Channel returned when the service is published; every stream table is created from it
		/// and Dispose releases it, so it lives as long as the service.
		/// </summary>
		readonly ServerChannel _channel;

		#region Endpoint Stubs
		/// <summary>
		/// Each endpoint receives the caller's token, which may be null, and the decoded protobuf
		/// request; dispatch forwards the returned task to respond unchanged, so a faulted task is
		/// passed on as it is.
		/// </summary>
		public abstract Task<MarginResult> get_margin(AuthTokenImmutable? token, MarginRequest request);
		public abstract Task<ExcessLiquidityReport> get_excess_liquidity_report(AuthTokenImmutable? token, MarginRequest request);
		public abstract Task<ResultMessage> set_should_enforce_margin(AuthTokenImmutable? token, EnforceUpdate request);
		public abstract Task<ResultMessage> set_cash_factor(AuthTokenImmutable? token, CashFactorUpdate request);
		public abstract Task<ResultMessage> set_cash_balance(AuthTokenImmutable? token, CashBalanceUpdate request);
		public abstract Task<ResultMessage> set_cash_balance_batch(AuthTokenImmutable? token, CashBalanceBatch request);
		#endregion

		#region ctor, dctor
		public AuthenticatedMarginServiceBase(ServiceContext context, string qualifier = "")
		{
			// This runs in the base constructor, so the instance is registered before any derived
			// constructor body has run.
			_channel = context.publish(this, "MarginService", qualifier);
		}

		public virtual void Dispose()
		{
			_channel.Dispose();
		}
		#endregion

		#region StreamPublishers
		/// <summary>
		/// Each call creates a new margin_data table on the channel, optionally qualified, and a
		/// publisher whose key map starts empty and numbers keys from 1.
		/// </summary>
		protected Margin_dataPublisher make_margin_data_publisher(string qualifier = null)
		{
			return new Margin_dataPublisher(_channel.create_table("margin_data", qualifier));
		}
		/// <summary>
		/// Rows are keyed by Account, so two rows for the same account map to the same stream key.
		/// </summary>
		protected static string margin_data_key(MarginResult row)
		{
			return row.Account;
		}
		/// <summary>
		/// The default grants every subscriber access whatever the token and qualifier; override it
		/// to decide who may read the margin_data stream.
		/// </summary>
		public virtual Task<StreamAccessResponse> allow_margin_data(AuthTokenImmutable? token, string qualifier)
		{
			return Task.FromResult(new StreamAccessResponse { Authorized = true });
		}
		protected Excess_liquidity_reportPublisher make_excess_liquidity_report_publisher(string qualifier = null)
		{
			return new Excess_liquidity_reportPublisher(_channel.create_table("excess_liquidity_report", qualifier));
		}
		protected static string excess_liquidity_report_key(ExcessLiquidityReport row)
		{
			return row.Account;
		}
		public virtual Task<StreamAccessResponse> allow_excess_liquidity_report(AuthTokenImmutable? token, string qualifier)
		{
			return Task.FromResult(new StreamAccessResponse { Authorized = true });
		}
		#endregion

		#region Request Dispatching
		/// <summary>
		/// The numeric values are the method codes read from RequestHeader.Method: SYS_PING is -1
		/// and the rest count up from 0 in declaration order (GET_MARGIN 0 through
		/// EXCESS_LIQUIDITY_REPORT 7), so reordering or inserting members changes the codes.
		/// </summary>
		enum ServiceMethods
		{
			SYS_PING = -1,
			GET_MARGIN,
			GET_EXCESS_LIQUIDITY_REPORT,
			SET_SHOULD_ENFORCE_MARGIN,
			SET_CASH_FACTOR,
			SET_CASH_BALANCE,
			SET_CASH_BALANCE_BATCH,
			MARGIN_DATA,
			EXCESS_LIQUIDITY_REPORT
		}

		/// <summary>
		/// The body is parsed synchronously on the calling thread, so a malformed body throws out
		/// of dispatch; the endpoint's result is sent later from a continuation, and dispatch
		/// returns without waiting for it.
		/// </summary>
		public override void dispatch(RequestHeader header, Stream request_stream, Action<byte[]> on_response)
		{
			switch ((ServiceMethods)header.Method)
			{
			case ServiceMethods.SYS_PING:
			{
				// A ping is answered by echoing the parsed message back as an already completed
				// task.
				var ping = PingPong.Parser.ParseFrom(request_stream);
				respond(header.RequestId, Task.FromResult(ping), on_response);
				break;
			}
			case ServiceMethods.GET_MARGIN:
			{
				var request = MarginRequest.Parser.ParseFrom(request_stream);
				var task = get_margin(header.Token, request);
				// ContinueWith runs whether the task succeeded, faulted or was cancelled, so
				// respond gets the finished task for this request id in every case.
				task.ContinueWith(t => respond(header.RequestId, t, on_response));
				break;
			}
			case ServiceMethods.GET_EXCESS_LIQUIDITY_REPORT:
			{
				var request = MarginRequest.Parser.ParseFrom(request_stream);
				var task = get_excess_liquidity_report(header.Token, request);
				task.ContinueWith(t => respond(header.RequestId, t, on_response));
				break;
			}
			case ServiceMethods.SET_SHOULD_ENFORCE_MARGIN:
			{
				var request = EnforceUpdate.Parser.ParseFrom(request_stream);
				var task = set_should_enforce_margin(header.Token, request);
				task.ContinueWith(t => respond(header.RequestId, t, on_response));
				break;
			}
			case ServiceMethods.SET_CASH_FACTOR:
			{
				var request = CashFactorUpdate.Parser.ParseFrom(request_stream);
				var task = set_cash_factor(header.Token, request);
				task.ContinueWith(t => respond(header.RequestId, t, on_response));
				break;
			}
			case ServiceMethods.SET_CASH_BALANCE:
			{
				var request = CashBalanceUpdate.Parser.ParseFrom(request_stream);
				var task = set_cash_balance(header.Token, request);
				task.ContinueWith(t => respond(header.RequestId, t, on_response));
				break;
			}
			case ServiceMethods.SET_CASH_BALANCE_BATCH:
			{
				var request = CashBalanceBatch.Parser.ParseFrom(request_stream);
				var task = set_cash_balance_batch(header.Token, request);
				task.ContinueWith(t => respond(header.RequestId, t, on_response));
				break;
			}
			case ServiceMethods.MARGIN_DATA:
			{
				// Stream subscription requests carry only a qualifier; the reply is the access
				// decision from the matching allow_ method.
				var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
				var task = allow_margin_data(header.Token, request.Qualifier);
				task.ContinueWith(t => respond(header.RequestId, t, on_response));
				break;
			}
			case ServiceMethods.EXCESS_LIQUIDITY_REPORT:
			{
				var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
				var task = allow_excess_liquidity_report(header.Token, request.Qualifier);
				task.ContinueWith(t => respond(header.RequestId, t, on_response));
				break;
			}
			// Any code not in ServiceMethods, for example 8 or -2, gets an immediate bare response
			// header with MissingMethod and the same request id.
			default:
			{
				var response = new ResponseHeader { RequestId = header.RequestId };
				response.Code = ApiError.MissingMethod;
				byte[] data = ApiUtils.serialize(response);
				on_response(data);
				break;
			}
			}
		}
		#endregion

		#region Stream Publisher
		/// <summary>
		/// Turns batches of MarginResult rows into native stream updates for one table, mapping
		/// each account string to an int key.
		/// </summary>
		protected struct Margin_dataPublisher
		{
			readonly IntPtr _table;
			int _next_key;
			Dictionary<string, int> _keys;

			/// <summary>
			/// Returns the number already given to key, or the next number from 1 upward; entries
			/// are never dropped, so a key that is removed and later added again gets its earlier
			/// number. The lock serialises access to the map across threads.
			/// </summary>
			int hash_key(string key)
			{
				lock (_keys)
				{
					if (_keys.TryGetValue(key, out int k))
						return k;
					++_next_key;
					k = _next_key;
					_keys[key] = k;
					return k;
				}
			}

			public Margin_dataPublisher(IntPtr table)
			{
				_table = table;
				_next_key = 0;
				_keys = new Dictionary<string, int>();
			}

			/// <summary>
			/// Serialises the item to protobuf bytes and pins the array so its address can be
			/// handed to native code; the handle is recorded in pinned_buffers and freed in
			/// publish's finally block, not here.
			/// </summary>
			ApiNativeMethods.StreamUpdate pack(MarginResult item, bool is_change, List<GCHandle> pinned_buffers)
			{
				var data = item.ToByteArray();
				var handle = GCHandle.Alloc(data, GCHandleType.Pinned);
				pinned_buffers.Add(handle);
				return new ApiNativeMethods.StreamUpdate
				{
					type = is_change ? ApiNativeMethods.ChangeType.ADDCHANGE : ApiNativeMethods.ChangeType.ADD,
					key = hash_key(margin_data_key(item)),
					buffer_len = data.Length,
					buffer = handle.AddrOfPinnedObject()
				};
			}

			/// <summary>
			/// Worked case: added [A, B], removed {B, C} and changed [D] size the array at 5. A is
			/// sent as ADD. B is found in removed, taken out of it and sent as ADDCHANGE. D is sent
			/// as ADDCHANGE and C as REMOVE, so head = 4 entries are passed. The caller's removed
			/// set is modified by this call. A call with nothing in it still reaches the native
			/// update with zero entries.
			/// </summary>
			public void publish(List<MarginResult> added = null, HashSet<string> removed = null, List<MarginResult> changed = null)
			{
				int n_added = added == null ? 0 : added.Count;
				int n_modified = changed == null ? 0 : changed.Count;
				int n_removed = removed == null ? 0 : removed.Count;
				// The array is sized for every input, but each add that cancels a removal leaves
				// an unused trailing slot, which is why head and not the array length is passed
				// on.
				var updates = new ApiNativeMethods.StreamUpdate[n_added + n_modified + n_removed];
				int head = 0;
				// not disposed till after api_server_update_table
				var pinned_buffers = new List<GCHandle>(n_added + n_modified);
				try
				{
					if (added != null)
					{
						foreach (var x in added)
						{
							var key = margin_data_key(x);
							bool unremove = removed != null && removed.Contains(key);
							if (unremove)
								removed.Remove(key);
							updates[head++] = pack(x, unremove /* already sent an add, so make it a change */, pinned_buffers);
						}
					}
					if (changed != null)
					{
						foreach (var x in changed)
						{
							updates[head++] = pack(x, true, pinned_buffers);
						}
					}
					if (removed != null)
					{
						foreach (var rm in removed)
						{
							updates[head++] = new ApiNativeMethods.StreamUpdate
							{
								type = ApiNativeMethods.ChangeType.REMOVE,
								key = hash_key(rm),
								buffer_len = 0
							};
						}
					}
					// The pinned buffers stay valid until this call returns; the finally block
					// then unpins them even if it throws.
					ApiNativeMethods.api_server_update_table(_table, updates, head);
				}
				finally
				{
					foreach (var pinned in pinned_buffers)
						pinned.Free();
				}
			}

			/// <summary>
			/// Publishes one row as a plain ADD with no changes or removals.
			/// </summary>
			public void append(MarginResult single)
			{
				publish(added: new List<MarginResult> { single }, removed: null, changed: null);
			}
		}

		/// <summary>
		/// Uses the same batching and key numbering as Margin_dataPublisher, for
		/// ExcessLiquidityReport rows keyed by Account.
		/// </summary>
		protected struct Excess_liquidity_reportPublisher
		{
			readonly IntPtr _table;
			int _next_key;
			Dictionary<string, int> _keys;

			int hash_key(string key)
			{
				lock (_keys)
				{
					if (_keys.TryGetValue(key, out int k))
						return k;
					++_next_key;
					k = _next_key;
					_keys[key] = k;
					return k;
				}
			}

			public Excess_liquidity_reportPublisher(IntPtr table)
			{
				_table = table;
				_next_key = 0;
				_keys = new Dictionary<string, int>();
			}

			ApiNativeMethods.StreamUpdate pack(ExcessLiquidityReport item, bool is_change, List<GCHandle> pinned_buffers)
			{
				var data = item.ToByteArray();
				var handle = GCHandle.Alloc(data, GCHandleType.Pinned);
				pinned_buffers.Add(handle);
				return new ApiNativeMethods.StreamUpdate
				{
					type = is_change ? ApiNativeMethods.ChangeType.ADDCHANGE : ApiNativeMethods.ChangeType.ADD,
					key = hash_key(excess_liquidity_report_key(item)),
					buffer_len = data.Length,
					buffer = handle.AddrOfPinnedObject()
				};
			}

			public void publish(List<ExcessLiquidityReport> added = null, HashSet<string> removed = null, List<ExcessLiquidityReport> changed = null)
			{
				int n_added = added == null ? 0 : added.Count;
				int n_modified = changed == null ? 0 : changed.Count;
				int n_removed = removed == null ? 0 : removed.Count;
				var updates = new ApiNativeMethods.StreamUpdate[n_added + n_modified + n_removed];
				int head = 0;
				// not disposed till after api_server_update_table
				var pinned_buffers = new List<GCHandle>(n_added + n_modified);
				try
				{
					if (added != null)
					{
						foreach (var x in added)
						{
							var key = excess_liquidity_report_key(x);
							// A row that is both added and removed in one batch is sent once as a
							// change and is not removed.
							bool unremove = removed != null && removed.Contains(key);
							if (unremove)
								removed.Remove(key);
							updates[head++] = pack(x, unremove /* already sent an add, so make it a change */, pinned_buffers);
						}
					}
					if (changed != null)
					{
						foreach (var x in changed)
						{
							updates[head++] = pack(x, true, pinned_buffers);
						}
					}
					if (removed != null)
					{
						foreach (var rm in removed)
						{
							updates[head++] = new ApiNativeMethods.StreamUpdate
							{
								type = ApiNativeMethods.ChangeType.REMOVE,
								key = hash_key(rm),
								buffer_len = 0
							};
						}
					}
					ApiNativeMethods.api_server_update_table(_table, updates, head);
				}
				finally
				{
					foreach (var pinned in pinned_buffers)
						pinned.Free();
				}
			}

			public void append(ExcessLiquidityReport single)
			{
				publish(added: new List<ExcessLiquidityReport> { single }, removed: null, changed: null);
			}
		}
		#endregion
	}
}
