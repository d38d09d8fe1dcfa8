/*
 * Exposes a position service to remote callers and publishes its data tables over one shared
 * channel. The constructor gets that channel from `context.publish` under the name
 * "PositionService". `dispatch` reads the method number from each request header and parses the
 * body into the matching protobuf message. It hands the message to an abstract or overridable
 * handler and passes the handler's task to `respond` with the request id. Subclasses build table
 * publishers from the same channel. Each publisher serializes protobuf rows into pinned buffers,
 * sends adds, changes and removals to the native table in one batch, and unpins the buffers
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Google.Protobuf;
using briribex.api.core;

namespace briribex.api.position {
	internal abstract class AuthenticatedPositionServiceBase : ApiServer, IDisposable {
		/// <summary>
		/// The enum values are the method numbers read from the request header. `SYS_PING` is -1,
		/// so the rest count up from 0: `CREATE_MANUAL_FILL` is 0, `POSITION_DATA` is 5 and
		/// `PNL_ACCOUNT_DATA` is 7. Reordering or inserting a member changes the numbers that
		/// callers must send.
		/// </summary>
		private enum ServiceMethods {
            SYS_PING = -1,
            CREATE_MANUAL_FILL,
            UPDATE_MANUAL_FILL,
            REMOVE_MANUAL_FILL,
            UPDATE_SECURITY_PARAMETERS,
            MANUAL_FILLS,
            POSITION_DATA,
            PNL_DATA,
            PNL_ACCOUNT_DATA,
		}

		//////////////////////////////////////////////////
		// IDisosable
		/////////////////////////////////////////////////
		private readonly ServerChannel _channel;

		/// <summary>
		/// The token comes straight from the request header and may be null. Implementations decide
		/// what a missing token means.
		/// </summary>
		public abstract Task<PositionServiceResponse> create_manual_fill (AuthTokenImmutable? token, ManualFillBatch request);
		public abstract Task<PositionServiceResponse> update_manual_fill (AuthTokenImmutable? token, ManualFillBatch request);
		public abstract Task<PositionServiceResponse> remove_manual_fill (AuthTokenImmutable? token, ManualFillBatch request);
		public abstract Task<SecurityParametersBatchOpResponse> update_security_parameters (AuthTokenImmutable? token, SecurityParametersBatchOp request);
		
		/// <summary>
		/// `context.publish` receives `this` before any derived constructor body has run, so
		/// whatever it does with the instance sees a partly built subclass.
		/// </summary>
		public AuthenticatedPositionServiceBase(ServiceContext context, string qualifier = "") {
			_channel = context.publish(this, "PositionService", qualifier);
		}

		/// <summary>
		/// The channel is created once in the constructor and released here. An override must call
		/// this base method or the channel stays open.
		/// </summary>
		public virtual void Dispose() {
			_channel.Dispose();
		}

		///////////////////////////////////
		// Table publishers
		///////////////////////////////////
		protected Manual_fillsPublisher make_manual_fills_publisher(string qualifier = null) { 
			// The table name is fixed. The optional qualifier is passed through unchanged,
			// including null.
			return new Manual_fillsPublisher(_channel.create_table("manual_fills", qualifier));
		}

		/// <summary>
		/// `publish` uses this key to match added rows against the removed set, and sends it as the
		/// key of each update.
		/// </summary>
		protected static int manual_fills_key(ManualFill row) {
			return row.RecordId;
		}
		/// <summary>
		/// By default every caller is authorized, whatever the token and qualifier. Override this
		/// to restrict the stream.
		/// </summary>
		public virtual Task<StreamAccessResponse> allow_manual_fills (AuthTokenImmutable? token, string qualifier) {
			return Task.FromResult(new StreamAccessResponse {
				Authorized = true
			});
		}
		protected Position_dataPublisher make_position_data_publisher(string qualifier = null) { 
			return new Position_dataPublisher(_channel.create_table("position_data", qualifier));
		}

		protected static int position_data_key(PositionUnit row) {
			return row.RecordId;
		}
		public virtual Task<StreamAccessResponse> allow_position_data (AuthTokenImmutable? token, string qualifier) {
			return Task.FromResult(new StreamAccessResponse {
				Authorized = true
			});
		}
		protected Pnl_dataPublisher make_pnl_data_publisher(string qualifier = null) { 
			return new Pnl_dataPublisher(_channel.create_table("pnl_data", qualifier));
		}

		protected static int pnl_data_key(PNLUnit row) {
			return row.RecordId;
		}
		public virtual Task<StreamAccessResponse> allow_pnl_data (AuthTokenImmutable? token, string qualifier) {
			return Task.FromResult(new StreamAccessResponse {
				Authorized = true
			});
		}
		protected Pnl_account_dataPublisher make_pnl_account_data_publisher(string qualifier = null) { 
			return new Pnl_account_dataPublisher(_channel.create_table("pnl_account_data", qualifier));
		}

		/// <summary>
		/// This key is `uint`, unlike the other tables. The publisher casts it to `int` without a
		/// check, so an `AccountId` of 4294967295 is sent as -1.
		/// </summary>
		protected static uint pnl_account_data_key(AccountPNL row) {
			return row.AccountId;
		}
		public virtual Task<StreamAccessResponse> allow_pnl_account_data (AuthTokenImmutable? token, string qualifier) {
			return Task.FromResult(new StreamAccessResponse {
				Authorized = true
			});
		}
		////////////////////////////////////
		/// Dispatch table
		////////////////////////////////////
		public override void dispatch(RequestHeader header, System.IO.Stream request_stream, Action<byte[]> on_response) {
			// Any method number without a matching enum member, such as 8, falls through to the
			// default branch.
			switch (( ServiceMethods)header.Method) {
				case ServiceMethods.SYS_PING:
				{
					// A ping is answered by echoing the parsed request back as an already
					// completed task.
					var request = PingPong.Parser.ParseFrom(request_stream);
					respond(header.RequestId, Task.FromResult(request), on_response);
					break;
				}
				case ServiceMethods.CREATE_MANUAL_FILL:
				{
					// Parsing is synchronous. A malformed body throws out of `dispatch` itself
					// rather than reaching `respond`.
					var request = ManualFillBatch.Parser.ParseFrom(request_stream);
					// `dispatch` returns before the handler finishes. `ContinueWith` then hands
					// the finished task to `respond`, whether it completed, faulted or was
					// canceled.
					create_manual_fill(header.Token, request)
						.ContinueWith(t => respond(header.RequestId, t, on_response));
					break;
				}
				case ServiceMethods.UPDATE_MANUAL_FILL:
				{
					var request = ManualFillBatch.Parser.ParseFrom(request_stream);
					update_manual_fill(header.Token, request)
						.ContinueWith(t => respond(header.RequestId, t, on_response));
					break;
				}
				case ServiceMethods.REMOVE_MANUAL_FILL:
				{
					var request = ManualFillBatch.Parser.ParseFrom(request_stream);
					remove_manual_fill(header.Token, request)
						.ContinueWith(t => respond(header.RequestId, t, on_response));
					break;
				}
				case ServiceMethods.UPDATE_SECURITY_PARAMETERS:
				{
					var request = SecurityParametersBatchOp.Parser.ParseFrom(request_stream);
					update_security_parameters(header.Token, request)
						.ContinueWith(t => respond(header.RequestId, t, on_response));
					break;
				}
				case ServiceMethods.MANUAL_FILLS:
				{
					// A stream-access request contributes only its qualifier to the `allow_`
					// check.
					var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
					allow_manual_fills(header.Token, request.Qualifier)
						.ContinueWith(t => respond(header.RequestId, t, on_response));
					break;
				}
				case ServiceMethods.POSITION_DATA:
				{
					var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
					allow_position_data(header.Token, request.Qualifier)
						.ContinueWith(t => respond(header.RequestId, t, on_response));
					break;
				}
				case ServiceMethods.PNL_DATA:
				{
					var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
					allow_pnl_data(header.Token, request.Qualifier)
						.ContinueWith(t => respond(header.RequestId, t, on_response));
					break;
				}
				case ServiceMethods.PNL_ACCOUNT_DATA:
				{
					var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
					allow_pnl_account_data(header.Token, request.Qualifier)
						.ContinueWith(t => respond(header.RequestId, t, on_response));
					break;
				}
				default: {
					// An unknown method gets a bare response header carrying `MissingMethod`. It
					// is sent synchronously, on the calling thread.
					var response = new ResponseHeader {
						RequestId = header.RequestId,
						Code = ApiError.MissingMethod
					};
					var serialized =  ApiUtils.serialize(response);
					on_response(serialized);
					break;
				}
			}
		}
		
		////////////////////////////
		/// Table publishers
		///////////////////////////
		protected struct Manual_fillsPublisher {
			/// <summary>
			/// This is the native table handle from `create_table`. Copies of the struct share the
			/// same handle.
			/// </summary>
			private readonly IntPtr _table;
			public Manual_fillsPublisher(IntPtr table) {
				_table = table;
			}

			/// <summary>
			/// `pack` serializes the row and pins the bytes so the native side can read them
			/// through a raw pointer. It records the handle in `pinned_buffers`, and the caller
			/// must free that handle after the native call. `is_change` selects `ADD_OR_CHANGE`
			/// instead of `ADD`.
			/// </summary>
			private ApiNativeMethods.StreamUpdate pack(ManualFill item, bool is_change, List<GCHandle> pinned_buffers) {
				var serialized = item.ToByteArray();
				var buffer_handle = GCHandle.Alloc(serialized, GCHandleType.Pinned);
				pinned_buffers.Add(buffer_handle);
				return new ApiNativeMethods.StreamUpdate {
					type = is_change
						? ApiNativeMethods.ChangeType.ADD_OR_CHANGE
						: ApiNativeMethods.ChangeType.ADD,
					key = manual_fills_key(item),
					buffer_len = serialized.Length,
					buffer = buffer_handle.AddrOfPinnedObject()
				};
			}

			/// <summary>
			/// Updates are ordered as adds, then changes, then removals. When a key is both added
			/// and removed, the pair collapses into one `ADD_OR_CHANGE` and the key is deleted from
			/// the caller's own `removed` set. For example, with an added `RecordId` 7 and
			/// `removed` = {7, 9}, the updates are [`ADD_OR_CHANGE` 7, `REMOVE` 9] and `removed`
			/// ends as {9}.
			/// </summary>
			public void publish(List<ManualFill> added = null, HashSet<int> removed = null, List<ManualFill> changed = null) {
				int add_len = added == null ? 0:added.Count;
				int chg_len = changed == null ? 0:changed.Count;
				int del_len = removed == null ? 0:removed.Count;
				// The array is sized before collapsing, so it can be longer than the number of
				// entries actually filled. In the example above it has length 3 but only 2 entries
				// are used.
				var updates = new ApiNativeMethods.StreamUpdate[add_len + chg_len + del_len];
				int i = 0;
				// The capacity covers only adds and changes, because removals carry no buffer.
				var pinned_buffers = new List<GCHandle>(add_len+chg_len);
				try {
					if (added != null) {
						foreach(var item in added) {
							var key = manual_fills_key(item);
							var was_in_removed = removed != null && removed.Contains(key);
							if (was_in_removed) {
								// Both add and remove key, so just change key value
								removed.Remove(key);
							}
							updates[i++] = pack(item, was_in_removed, pinned_buffers);
						}
					}
					if (changed != null) {
						foreach(var item in changed) {
							updates[i++] = pack(item, true, pinned_buffers);
						}
					}
					if (removed != null) {
						foreach(int key in removed) {
							updates[i++] = new ApiNativeMethods.StreamUpdate {
								type = ApiNativeMethods.ChangeType.REMOVE,
								key = key,
								buffer_len = 0
							};
						}
					}
					// Passing `i` rather than `updates.Length` keeps unused trailing slots out of
					// the native call.
					ApiNativeMethods.api_server_update_table(_table, updates, i);
				}
				finally {
					// The `finally` block unpins every buffer even if serialization or the native
					// call throws. The buffer pointers are valid only until this point.
					foreach(var h in pinned_buffers) {
						h.Free();
					}
				}
			}

			/// <summary>
			/// `append` sends a single row with no removal set, so it always goes out as a plain
			/// `ADD`.
			/// </summary>
			public void append(ManualFill single) {
				publish(new List<ManualFill>{ single });
			}
		}
		/// <summary>
		/// This publisher works the same way as the manual-fill publisher, keyed by
		/// `PositionUnit.RecordId`.
		/// </summary>
		protected struct Position_dataPublisher {
			private readonly IntPtr _table;
			public Position_dataPublisher(IntPtr table) {
				_table = table;
			}

			private ApiNativeMethods.StreamUpdate pack(PositionUnit item, bool is_change, List<GCHandle> pinned_buffers) {
				var serialized = item.ToByteArray();
				var buffer_handle = GCHandle.Alloc(serialized, GCHandleType.Pinned);
				pinned_buffers.Add(buffer_handle);
				return new ApiNativeMethods.StreamUpdate {
					type = is_change
						? ApiNativeMethods.ChangeType.ADD_OR_CHANGE
						: ApiNativeMethods.ChangeType.ADD,
					key = position_data_key(item),
					buffer_len = serialized.Length,
					buffer = buffer_handle.AddrOfPinnedObject()
				};
			}

			public void publish(List<PositionUnit> added = null, HashSet<int> removed = null, List<PositionUnit> changed = null) {
				int add_len = added == null ? 0:added.Count;
				int chg_len = changed == null ? 0:changed.Count;
				int del_len = removed == null ? 0:removed.Count;
				var updates = new ApiNativeMethods.StreamUpdate[add_len + chg_len + del_len];
				int i = 0;
				var pinned_buffers = new List<GCHandle>(add_len+chg_len);
				try {
					if (added != null) {
						foreach(var item in added) {
							var key = position_data_key(item);
							var was_in_removed = removed != null && removed.Contains(key);
							if (was_in_removed) {
								// Both add and remove key, so just change key value
								removed.Remove(key);
							}
							updates[i++] = pack(item, was_in_removed, pinned_buffers);
						}
					}
					if (changed != null) {
						foreach(var item in changed) {
							updates[i++] = pack(item, true, pinned_buffers);
						}
					}
					if (removed != null) {
						foreach(int key in removed) {
							updates[i++] = new ApiNativeMethods.StreamUpdate {
								type = ApiNativeMethods.ChangeType.REMOVE,
								key = key,
								buffer_len = 0
							};
						}
					}
					ApiNativeMethods.api_server_update_table(_table, updates, i);
				}
				finally {
					foreach(var h in pinned_buffers) {
						h.Free();
					}
				}
			}

			public void append(PositionUnit single) {
				publish(new List<PositionUnit>{ single });
			}
		}
		/// <summary>
		/// This publisher works the same way, keyed by `PNLUnit.RecordId`.
		/// </summary>
		protected struct Pnl_dataPublisher {
			private readonly IntPtr _table;
			public Pnl_dataPublisher(IntPtr table) {
				_table = table;
			}

			private ApiNativeMethods.StreamUpdate pack(PNLUnit item, bool is_change, List<GCHandle> pinned_buffers) {
				var serialized = item.ToByteArray();
				var buffer_handle = GCHandle.Alloc(serialized, GCHandleType.Pinned);
				pinned_buffers.Add(buffer_handle);
				return new ApiNativeMethods.StreamUpdate {
					type = is_change
						? ApiNativeMethods.ChangeType.ADD_OR_CHANGE
						: ApiNativeMethods.ChangeType.ADD,
					key = pnl_data_key(item),
					buffer_len = serialized.Length,
					buffer = buffer_handle.AddrOfPinnedObject()
				};
			}

			public void publish(List<PNLUnit> added = null, HashSet<int> removed = null, List<PNLUnit> changed = null) {
				int add_len = added == null ? 0:added.Count;
				int chg_len = changed == null ? 0:changed.Count;
				int del_len = removed == null ? 0:removed.Count;
				var updates = new ApiNativeMethods.StreamUpdate[add_len + chg_len + del_len];
				int i = 0;
				var pinned_buffers = new List<GCHandle>(add_len+chg_len);
				try {
					if (added != null) {
						foreach(var item in added) {
							var key = pnl_data_key(item);
							var was_in_removed = removed != null && removed.Contains(key);
							if (was_in_removed) {
								// Both add and remove key, so just change key value
								removed.Remove(key);
							}
							updates[i++] = pack(item, was_in_removed, pinned_buffers);
						}
					}
					if (changed != null) {
						foreach(var item in changed) {
							updates[i++] = pack(item, true, pinned_buffers);
						}
					}
					if (removed != null) {
						foreach(int key in removed) {
							updates[i++] = new ApiNativeMethods.StreamUpdate {
								type = ApiNativeMethods.ChangeType.REMOVE,
								key = key,
								buffer_len = 0
							};
						}
					}
					ApiNativeMethods.api_server_update_table(_table, updates, i);
				}
				finally {
					foreach(var h in pinned_buffers) {
						h.Free();
					}
				}
			}

			public void append(PNLUnit single) {
				publish(new List<PNLUnit>{ single });
			}
		}
		/// <summary>
		/// This publisher works the same way, but its keys are `uint` account ids and are cast to
		/// `int` when sent.
		/// </summary>
		protected struct Pnl_account_dataPublisher {
			private readonly IntPtr _table;
			public Pnl_account_dataPublisher(IntPtr table) {
				_table = table;
			}

			private ApiNativeMethods.StreamUpdate pack(AccountPNL item, bool is_change, List<GCHandle> pinned_buffers) {
				var serialized = item.ToByteArray();
				var buffer_handle = GCHandle.Alloc(serialized, GCHandleType.Pinned);
				pinned_buffers.Add(buffer_handle);
				return new ApiNativeMethods.StreamUpdate {
					type = is_change
						? ApiNativeMethods.ChangeType.ADD_OR_CHANGE
						: ApiNativeMethods.ChangeType.ADD,
					key = (int)pnl_account_data_key(item),
					buffer_len = serialized.Length,
					buffer = buffer_handle.AddrOfPinnedObject()
				};
			}

			/// <summary>
			/// The `Contains` and `Remove` checks compare `uint` keys, and the cast to `int`
			/// happens only when each update is built.
			/// </summary>
			public void publish(List<AccountPNL> added = null, HashSet<uint> removed = null, List<AccountPNL> changed = null) {
				int add_len = added == null ? 0:added.Count;
				int chg_len = changed == null ? 0:changed.Count;
				int del_len = removed == null ? 0:removed.Count;
				var updates = new ApiNativeMethods.StreamUpdate[add_len + chg_len + del_len];
				int i = 0;
				var pinned_buffers = new List<GCHandle>(add_len+chg_len);
				try {
					if (added != null) {
						foreach(var item in added) {
							var key = pnl_account_data_key(item);
							var was_in_removed = removed != null && removed.Contains(key);
							if (was_in_removed) {
								// Both add and remove key, so just change key value
								removed.Remove(key);
							}
							updates[i++] = pack(item, was_in_removed, pinned_buffers);
						}
					}
					if (changed != null) {
						foreach(var item in changed) {
							updates[i++] = pack(item, true, pinned_buffers);
						}
					}
					if (removed != null) {
						foreach(uint key in removed) {
							updates[i++] = new ApiNativeMethods.StreamUpdate {
								type = ApiNativeMethods.ChangeType.REMOVE,
								key = (int)key,
								buffer_len = 0
							};
						}
					}
					ApiNativeMethods.api_server_update_table(_table, updates, i);
				}
				finally {
					foreach(var h in pinned_buffers) {
						h.Free();
					}
				}
			}

			public void append(AccountPNL single) {
				publish(new List<AccountPNL>{ single });
			}
		}
	}
}
