/*
 * Serves a position API: the constructor publishes the instance on a channel, and dispatch decodes
 * each request by its method number and sends the serialized reply back through on_response.
 * Statement rows go to subscribers through StatementsPublisher, which maps each row's SourceId to
 * an integer key and hands pinned protobuf buffers to a native table update.
 * BasePositionServiceBase discards the auth token, so subclasses implement a parse_gmi_csv that
 * takes only the request.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Reactive.Linq;

using System.IO;
using ProtoBuf;
using Google.Protobuf;

using briribex.api.core;

namespace briribex.api.position
{
	internal abstract class AuthenticatedBasePositionServiceBase : ApiServer, IDisposable
	{
		/// <summary>
		/// These values are matched against header.Method, so they must agree with the numbers
		/// clients send.
		/// </summary>
		private enum ServiceMethods : int
		{
			SYS_PING = -1,
			PARSE_GMI_CSV = 0,
			STATEMENTS = 1,
		}

		// member variables
		private readonly ServerChannel _channel;


		public abstract Task<GMI_ParseResult> parse_gmi_csv(AuthTokenImmutable? token, GMI_CSVBlock request);

		// constructor
		public AuthenticatedBasePositionServiceBase(ServiceContext context, string qualifier = "")
		{
			this._channel = context.publish<AuthenticatedBasePositionServiceBase>(this, "BasePositionService", qualifier);
		}
		public virtual void Dispose()
		{
			this._channel.Dispose();
		}

		protected StatementsPublisher make_statements_publisher(string qualifier = null)
		{
			return new StatementsPublisher(this._channel.create_table("statements", qualifier: qualifier));
		}

		protected static string statements_key(Statement row)
		{
			return row.SourceId;
		}

		/// <summary>
		/// By default every caller is granted the statements stream, whatever the token.
		/// </summary>
		public virtual Task<StreamAccessResponse> allow_statements(AuthTokenImmutable? token, string qualifier)
		{
			return Task.FromResult(new StreamAccessResponse()
			{
				Authorized = true
			});
		}


		public override void dispatch(RequestHeader header, System.IO.Stream request_stream, Action<byte[]> on_response)
		{
			switch ((ServiceMethods)header.Method)
			{
			// A ping is answered at once by echoing the parsed message back.
			case ServiceMethods.SYS_PING:
				{
					var request = PingPong.Parser.ParseFrom(request_stream);
					respond(header.RequestId, Task.FromResult(request), on_response);
				};
				break;
			case ServiceMethods.PARSE_GMI_CSV:
				{
					var request = GMI_CSVBlock.Parser.ParseFrom(request_stream);
					// The request id is copied to a local so the continuation captures only the
					// integer.
					int id = header.RequestId;
					var task = parse_gmi_csv(header.Token, request);
					// The reply is sent from a continuation, so respond gets the finished task
					// whether it completed or faulted.
					task.ContinueWith(t => {
						respond(id, t, on_response);
					});
				};
				break;
			case ServiceMethods.STATEMENTS:
				{
					var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
					int id = header.RequestId;
					var task = allow_statements(header.Token, request.Qualifier);
					task.ContinueWith(t => {
						respond(id, t, on_response);
					});
				};
				break;
			// An unknown method number still gets a reply: a header alone with MissingMethod, so
			// the caller's request does not hang.
			default:
				var response_header = new ResponseHeader()
				{
					RequestId = header.RequestId,
					Code = ApiError.MissingMethod
				};
				var response_bytes = ApiUtils.serialize(response_header);
				on_response(response_bytes);
				break;
			}
			
		}

		protected struct StatementsPublisher
		{
			private readonly IntPtr _table;
			private int _next_key;
			private Dictionary<string, int> _keys;
			/// <summary>
			/// Keys are numbered from 1 in first-seen order, e.g. "A" gives 1, "B" gives 2 and "A"
			/// again gives 1. The lock guards the dictionary against concurrent publish calls.
			/// Entries are never dropped, so a removed SourceId keeps its number.
			/// </summary>
			private int hash_key(string key)
			{
				int value;
				lock (this._keys)
				{
					if (this._keys.TryGetValue(key, out value))
					{
						return value;
					}
					else
					{
						this._next_key += 1;
						value = this._next_key;
						this._keys[key] = value;
						return value;
					}

				}
			}
			public StatementsPublisher(IntPtr table)
			{
				this._table = table;
				this._next_key = 0;
				this._keys = new Dictionary<string, int>();
			}
			
			
			
			
			private ApiNativeMethods.StreamUpdate pack(Statement item, bool is_change, List<GCHandle> pinned_buffers)
			{
				var buffer = item.ToByteArray();
				// The buffer is pinned so the garbage collector cannot move it while native code
				// reads it through the raw address.
				var pinned_buffer = GCHandle.Alloc(buffer, GCHandleType.Pinned);
				pinned_buffers.Add(pinned_buffer);

				return new ApiNativeMethods.StreamUpdate
				{
					type = is_change ? ApiNativeMethods.ChangeType.CHANGE : ApiNativeMethods.ChangeType.ADD,
					key = this.hash_key(AuthenticatedBasePositionServiceBase.statements_key(item)),

					buffer_len = buffer.Length,
					buffer = pinned_buffer.AddrOfPinnedObject()
				};
			}

			public void publish(
				List<Statement> added = null,
				HashSet<string> removed = null,
				List<Statement> changed = null)
			{
				// A null argument counts as zero rows.
				var added_count = added == null ? 0 : added.Count;
				var changed_count = changed == null ? 0 : changed.Count;
				var removed_count = removed == null ? 0 : removed.Count;

				var updates = new ApiNativeMethods.StreamUpdate[added_count + changed_count + removed_count];
				int index = 0;

				var pinned_buffers = new List<GCHandle>(added_count + changed_count);

				try
				{
					if (added != null)
					{
						foreach (var item in added)
						{
							var key = AuthenticatedBasePositionServiceBase.statements_key(item);
							// An added row whose key is also in removed is sent as a CHANGE, and
							// the key is taken out of the caller's set. For example, added [X]
							// with removed {X, Y} gives CHANGE X and REMOVE Y.
							var is_change = removed != null && removed.Contains(key);
							if (is_change)
							{
								removed.Remove(key);
							}
							updates[index++] = this.pack(item, is_change, pinned_buffers);
						}
					}

					if (changed != null)
					{
						foreach (var item in changed)
						{
							updates[index++] = this.pack(item, true, pinned_buffers);
						}
					}

					if (removed != null)
					{
						foreach (var key in removed)
						{

							// Removals carry only the key and no buffer.
							updates[index++] = new ApiNativeMethods.StreamUpdate
							{
								type = ApiNativeMethods.ChangeType.REMOVE,
								key = this.hash_key(key),
								buffer_len = 0
							};
						}
					}
					// index is passed instead of updates.Length. In the example above the array
					// has 3 slots but only 2 are filled.
					ApiNativeMethods.api_server_update_table(this._table, updates, index);
				}

				finally
				{
					// The pins are freed even if the native call throws, so no buffer stays
					// pinned.
					foreach (var item in pinned_buffers)
					{
						item.Free();
					}
				}
			}
			/// <summary>
			/// With no removed set, the single row is always sent as an ADD.
			/// </summary>
			public void append(Statement single)
			{
				this.publish(
					  new List<Statement>() { single });
			}


		};
    }

	internal abstract class BasePositionServiceBase : AuthenticatedBasePositionServiceBase, IDisposable
    {
        public BasePositionServiceBase(ServiceContext context, string qualifier = "")
            : base(context, qualifier)
        {
        }
        
        /// <summary>
        /// The token is dropped here, so subclasses never see it.
        /// </summary>
        public override Task<GMI_ParseResult> parse_gmi_csv(AuthTokenImmutable? _,GMI_CSVBlock request)
        {
            return parse_gmi_csv(request);
        }
        public abstract Task<GMI_ParseResult> parse_gmi_csv(GMI_CSVBlock request);
    }
}
