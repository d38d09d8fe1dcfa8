/*
 * Exposes an order service as an ApiServer: the constructor publishes the object on a channel, and
 * dispatch maps each request header's method number to a protobuf parser and an abstract handler,
 * then sends the handler's result back through respond. Three nested publisher structs push row
 * changes for the "orders", "fills" and "base_positions" tables to native code through
 * api_server_update_table. Each publisher pins its serialized rows only for the length of that
 * call. OrderServiceBase is a variant whose handlers take no token: it discards the token and
 * forwards each call to a token-less abstract method.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.Immutable;
using ProtoBuf;
using Google.Protobuf;
using Google.Protobuf.Collections;
using briribex.api.core;
namespace briribex.api.orderman{
	/// <summary>
	/// Base for order services that receive the caller's token with every request; subclasses
	/// implement the handlers and may override the allow_* stream checks.
	/// </summary>
	internal abstract class AuthenticatedOrderServiceBase : ApiServer, IDisposable{
	/// <summary>
	/// Channel returned by context.publish; the make_*_publisher methods create their tables from
	/// it, and Dispose releases it.
	/// </summary>
	private readonly ServerChannel _channel;

	/// <summary>
	/// Values must match header.Method on the wire: SYS_PING is -1, WAIT_UNTIL_READY is 0 and each
	/// later member counts up by one, so inserting or reordering members renumbers every method
	/// after that point.
	/// </summary>
	private enum ServiceMethods {
	 	SYS_PING = -1,
	WAIT_UNTIL_READY,
	CREATE_ORDER,
	CANCEL_ORDER,
	UPDATE_ORDER,
	DETACH_ORDER,
	SEND_RFQ,
	CREATE_UDS,
	GET_REGISTERED_DYNAMIC_ORDER_TYPES,
	GET_ROUTES,
	GET_EXE_SLOTS,
	ORDERS,
	FILLS,
	BASE_POSITIONS,
	}

	/// <summary>
	/// Each handler receives header.Token as sent, which may be null; the task's result becomes the
	/// response body.
	/// </summary>
	public abstract Task<Response> wait_until_ready(AuthTokenImmutable? token, VoidMessage request);

	public abstract Task<Response> create_order(AuthTokenImmutable? token, Create request);

	public abstract Task<Response> cancel_order(AuthTokenImmutable? token, Cancel request);

	public abstract Task<Response> update_order(AuthTokenImmutable? token, Update request);

	public abstract Task<Response> detach_order(AuthTokenImmutable? token, Detach request);

	public abstract Task<RFQResponse> send_rfq(AuthTokenImmutable? token, RequestForQuote request);

	public abstract Task<UDSResponse> create_uds(AuthTokenImmutable? token, SecurityDefinitionRequest request);

	public abstract Task<RegisteredDynamicOrderTypes> get_registered_dynamic_order_types(AuthTokenImmutable? token, VoidMessage request);

	public abstract Task<Routes> get_routes(AuthTokenImmutable? token, VoidMessage request);

	public abstract Task<ExeSlots> get_exe_slots(AuthTokenImmutable? token, VoidMessage request);

	/// <summary>
	/// Publication happens inside the base constructor, so the context holds this object before any
	/// derived constructor body has run.
	/// </summary>
	public AuthenticatedOrderServiceBase(ServiceContext context, string qualifier=""){
 		_channel = context.publish(this, "OrderService", qualifier:qualifier);
	}
	
	 public virtual void Dispose(){_channel.Dispose();}

	 /// <summary>
	 /// Pushes order rows to a native table; rows are keyed by their uint Key cast to int, so this
	 /// publisher needs no key map and holds only the table pointer.
	 /// </summary>
	 protected struct OrdersPublisher{
 		private readonly IntPtr _table;
		 public OrdersPublisher(IntPtr table){_table = table;}
				
		/// <summary>
		/// Serializes the row and pins the byte array so native code can read it by address; the
		/// handle goes into pinned_buffers, and the caller must free it after the native call.
		/// </summary>
		private ApiNativeMethods.StreamUpdate pack(OrderRecord item, bool is_change, List<GCHandle> pinned_buffers){
			var buffer   = item.ToByteArray();
			var msg_hndl = GCHandle.Alloc(buffer, GCHandleType.Pinned);
			pinned_buffers.Add(msg_hndl);
			return new ApiNativeMethods.StreamUpdate
			{
				type       = is_change ? ApiNativeMethods.ChangeType.CHANGE : ApiNativeMethods.ChangeType.ADD,
				key        = (int)orders_key(item),
				buffer_len = buffer.Length,
				buffer     = msg_hndl.AddrOfPinnedObject()
			};
		}
	
		/// <summary>
		/// Builds one batch in a fixed order (added, then changed, then removed) and sends it in a
		/// single native call. An added row whose key is also in removed is sent once as a CHANGE,
		/// and the key is taken out of the caller's removed set. Example: added {7}, removed {7, 9}
		/// sends CHANGE 7 and REMOVE 9, and the caller's set is left as {9}.
		/// </summary>
		public void publish(
			List<OrderRecord> added=null, HashSet<uint> removed=null, 
			List<OrderRecord> changed=null
		){
			var added_count	  = added   == null ? 0 : added.Count;
			var changed_count = changed == null ? 0 : changed.Count;
			var removed_count = removed == null ? 0 : removed.Count;
			// Sized for the worst case; each merged add/remove pair leaves one slot at the end
			// unfilled, which is why ndx is passed on as the count instead of the array length.
			var updates       = new ApiNativeMethods.StreamUpdate[added_count+changed_count+removed_count];
				
			var ndx = 0;
			// Only added and changed rows carry a payload, so removals never need a pinned buffer.
			var pinned_buffers = new List<GCHandle>(added_count+changed_count);
			try{
				if (added!=null){
					foreach(var o in added){
						var key = orders_key(o);
						var ch  = removed!=null && removed.Contains(key);
						if (ch) removed.Remove(key);
						updates[ndx++] = pack(o, ch, pinned_buffers);
					}
				}

				if (changed!=null){
					foreach(var o in changed){
						updates[ndx++] = pack(o, true, pinned_buffers);
					}
				}

				if (removed!=null){
					foreach(var k in removed){
						// Order rows are identified by their uint Key, the table key of every entry.
						updates[ndx++] = new ApiNativeMethods.StreamUpdate{
							type       = ApiNativeMethods.ChangeType.REMOVE,
							key        = (int)k,
							buffer_len = 0
						};
					}
				}

				// Native code reads exactly ndx entries; the pinned buffers are still held at this
				// point.
				ApiNativeMethods.api_server_update_table(_table, updates, ndx);
			}finally{
				// Runs even when serialization or the native call throws, so no handle stays
				// pinned.
				foreach(var h in pinned_buffers){h.Free();}
			}
		}
		/// <summary>
		/// Sends one row as an ADD, with nothing changed or removed.
		/// </summary>
		public void append(OrderRecord single){
			publish(new List<OrderRecord>{single});
		}
	 }

	/// <summary>
	/// Each call asks the channel for the "orders" table under the given qualifier and wraps the
	/// returned pointer.
	/// </summary>
	protected OrdersPublisher make_orders_publisher(string qualifier=null){
		return new OrdersPublisher(_channel.create_table("orders", qualifier));
	}

	protected static uint orders_key(OrderRecord row){
		return row.Key;
	}

	/// <summary>
	/// Default grants every caller access to the orders stream whatever the token or qualifier;
	/// override it to restrict access.
	/// </summary>
	public virtual Task<StreamAccessResponse> allow_orders(AuthTokenImmutable? token, string qualifier){
 		return Task.FromResult(new StreamAccessResponse{ Authorized = true });
	}

	 /// <summary>
	 /// Same batching as OrdersPublisher, but fill keys are strings, so each key is mapped to an
	 /// int that this publisher assigns.
	 /// </summary>
	 protected struct FillsPublisher{
 		private readonly IntPtr _table;
		 private int _next_key;
		 private Dictionary<string, int> _keys;
		 /// <summary>
		 /// Returns the number already given to this key, or assigns the next one. Example: "A"
		 /// gets 1, "B" gets 2, and "A" again gets 1. Entries are never removed, and the lock
		 /// serializes lookup and assignment on the shared dictionary.
		 /// </summary>
		 private int hash_key(string key){
 			lock(_keys){
 				if (_keys.TryGetValue(key, out var code)){
					return code;
				}
				// Pre-increment makes the first key 1, so 0 is never issued.
				var next = ++_next_key;
				_keys[key] = next;
				return next;
			}
		 }
		 /// <summary>
		 /// Starts with an empty map; keys are numbered from 1 in the order this publisher first
		 /// sees them.
		 /// </summary>
		 public FillsPublisher(IntPtr table){_table = table; _next_key = 0; _keys = new Dictionary<string, int>(); }
				
		/// <summary>
		/// The int key comes from hash_key, so serializing a row also registers its FillKey if it
		/// is new.
		/// </summary>
		private ApiNativeMethods.StreamUpdate pack(Fill item, bool is_change, List<GCHandle> pinned_buffers){
			var buffer   = item.ToByteArray();
			var msg_hndl = GCHandle.Alloc(buffer, GCHandleType.Pinned);
			pinned_buffers.Add(msg_hndl);
			return new ApiNativeMethods.StreamUpdate
			{
				type       = is_change ? ApiNativeMethods.ChangeType.CHANGE : ApiNativeMethods.ChangeType.ADD,
				key        = hash_key(fills_key(item)),
				buffer_len = buffer.Length,
				buffer     = msg_hndl.AddrOfPinnedObject()
			};
		}
	
		/// <summary>
		/// Same flow and order as the orders publish; removed keys also go through hash_key, so
		/// removing a key never seen before gives it a fresh number.
		/// </summary>
		public void publish(
			List<Fill> added=null, HashSet<string> removed=null, 
			List<Fill> changed=null
		){
			var added_count	  = added   == null ? 0 : added.Count;
			var changed_count = changed == null ? 0 : changed.Count;
			var removed_count = removed == null ? 0 : removed.Count;
			var updates       = new ApiNativeMethods.StreamUpdate[added_count+changed_count+removed_count];
				
			var ndx = 0;
			var pinned_buffers = new List<GCHandle>(added_count+changed_count);
			try{
				if (added!=null){
					foreach(var o in added){
						var key = fills_key(o);
						var ch  = removed!=null && removed.Contains(key);
						if (ch) removed.Remove(key);
						updates[ndx++] = pack(o, ch, pinned_buffers);
					}
				}

				if (changed!=null){
					foreach(var o in changed){
						updates[ndx++] = pack(o, true, pinned_buffers);
					}
				}

				if (removed!=null){
					foreach(var k in removed){
						// Removals carry no payload; only the mapped key and the REMOVE type reach
						// native code.
						updates[ndx++] = new ApiNativeMethods.StreamUpdate{
							type       = ApiNativeMethods.ChangeType.REMOVE,
							key        = hash_key(k),
							buffer_len = 0
						};
					}
				}

				ApiNativeMethods.api_server_update_table(_table, updates, ndx);
			}finally{
				foreach(var h in pinned_buffers){h.Free();}
			}
		}
		/// <summary>
		/// Sends one fill as an ADD.
		/// </summary>
		public void append(Fill single){
			publish(new List<Fill>{single});
		}
	 }

	/// <summary>
	/// Each call asks the channel for the "fills" table under the given qualifier.
	/// </summary>
	protected FillsPublisher make_fills_publisher(string qualifier=null){
		return new FillsPublisher(_channel.create_table("fills", qualifier));
	}

	/// <summary>
	/// A fill's identity is its FillKey string; hash_key turns it into the int table key.
	/// </summary>
	protected static string fills_key(Fill row){
		return row.FillKey;
	}

	/// <summary>
	/// Default grants every caller access to the fills stream.
	/// </summary>
	public virtual Task<StreamAccessResponse> allow_fills(AuthTokenImmutable? token, string qualifier){
 		return Task.FromResult(new StreamAccessResponse{ Authorized = true });
	}

	 /// <summary>
	 /// Same string-keyed scheme as FillsPublisher, applied to BasePosition rows keyed by their
	 /// Key.
	 /// </summary>
	 protected struct Base_positionsPublisher{
 		private readonly IntPtr _table;
		 private int _next_key;
		 private Dictionary<string, int> _keys;
		 /// <summary>
		 /// Same numbering as in FillsPublisher: numbers start at 1 and a key keeps its number for
		 /// the life of this publisher.
		 /// </summary>
		 private int hash_key(string key){
 			lock(_keys){
 				if (_keys.TryGetValue(key, out var code)){
					return code;
				}
				var next = ++_next_key;
				_keys[key] = next;
				return next;
			}
		 }
		 public Base_positionsPublisher(IntPtr table){_table = table; _next_key = 0; _keys = new Dictionary<string, int>(); }
				
		/// <summary>
		/// Pins the serialized position and keys it through hash_key, exactly as the fills pack
		/// does.
		/// </summary>
		private ApiNativeMethods.StreamUpdate pack(BasePosition item, bool is_change, List<GCHandle> pinned_buffers){
			var buffer   = item.ToByteArray();
			var msg_hndl = GCHandle.Alloc(buffer, GCHandleType.Pinned);
			pinned_buffers.Add(msg_hndl);
			return new ApiNativeMethods.StreamUpdate
			{
				type       = is_change ? ApiNativeMethods.ChangeType.CHANGE : ApiNativeMethods.ChangeType.ADD,
				key        = hash_key(base_positions_key(item)),
				buffer_len = buffer.Length,
				buffer     = msg_hndl.AddrOfPinnedObject()
			};
		}
	
		/// <summary>
		/// Batches added, changed, then removed; an added key also found in removed is sent as a
		/// CHANGE and taken out of the caller's set.
		/// </summary>
		public void publish(
			List<BasePosition> added=null, HashSet<string> removed=null, 
			List<BasePosition> changed=null
		){
			var added_count	  = added   == null ? 0 : added.Count;
			var changed_count = changed == null ? 0 : changed.Count;
			var removed_count = removed == null ? 0 : removed.Count;
			var updates       = new ApiNativeMethods.StreamUpdate[added_count+changed_count+removed_count];
				
			var ndx = 0;
			var pinned_buffers = new List<GCHandle>(added_count+changed_count);
			try{
				if (added!=null){
					foreach(var o in added){
						var key = base_positions_key(o);
						var ch  = removed!=null && removed.Contains(key);
						if (ch) removed.Remove(key);
						updates[ndx++] = pack(o, ch, pinned_buffers);
					}
				}

				if (changed!=null){
					foreach(var o in changed){
						updates[ndx++] = pack(o, true, pinned_buffers);
					}
				}

				if (removed!=null){
					foreach(var k in removed){
						updates[ndx++] = new ApiNativeMethods.StreamUpdate{
							type       = ApiNativeMethods.ChangeType.REMOVE,
							key        = hash_key(k),
							buffer_len = 0
						};
					}
				}

				ApiNativeMethods.api_server_update_table(_table, updates, ndx);
			}finally{
				foreach(var h in pinned_buffers){h.Free();}
			}
		}
		/// <summary>
		/// Sends one position as an ADD.
		/// </summary>
		public void append(BasePosition single){
			publish(new List<BasePosition>{single});
		}
	 }

	/// <summary>
	/// Each call asks the channel for the "base_positions" table under the given qualifier.
	/// </summary>
	protected Base_positionsPublisher make_base_positions_publisher(string qualifier=null){
		return new Base_positionsPublisher(_channel.create_table("base_positions", qualifier));
	}

	/// <summary>
	/// The string Key is the row identity and is mapped to an int by hash_key.
	/// </summary>
	protected static string base_positions_key(BasePosition row){
		return row.Key;
	}

	/// <summary>
	/// Default grants every caller access to the base positions stream.
	/// </summary>
	public virtual Task<StreamAccessResponse> allow_base_positions(AuthTokenImmutable? token, string qualifier){
 		return Task.FromResult(new StreamAccessResponse{ Authorized = true });
	}


	/// <summary>
	/// Parses the request body on the calling thread, starts the handler, and returns without
	/// waiting; the continuation calls respond with the request id when the task ends.
	/// </summary>
	public override void dispatch(RequestHeader header, Stream request_stream, Action<byte[]> on_response){
		
		switch(header.Method){
		// Echoes the parsed ping back as an already completed task.
		case (int)ServiceMethods.SYS_PING:{
			var ping = PingPong.Parser.ParseFrom(request_stream);
			respond(header.RequestId, Task.FromResult(ping), on_response);
		}break;
		case (int)ServiceMethods.WAIT_UNTIL_READY:{
			var request = VoidMessage.Parser.ParseFrom(request_stream);
			// ContinueWith runs whether the task succeeds or faults, and respond receives the task
			// itself, so respond alone decides how a failure is reported.
			wait_until_ready(header.Token, request).ContinueWith(t => respond(header.RequestId, t, on_response));
		}break;
		case (int)ServiceMethods.CREATE_ORDER:{
			var request = Create.Parser.ParseFrom(request_stream);
			create_order(header.Token, request).ContinueWith(t => respond(header.RequestId, t, on_response));
		}break;
		case (int)ServiceMethods.CANCEL_ORDER:{
			var request = Cancel.Parser.ParseFrom(request_stream);
			cancel_order(header.Token, request).ContinueWith(t => respond(header.RequestId, t, on_response));
		}break;
		case (int)ServiceMethods.UPDATE_ORDER:{
			var request = Update.Parser.ParseFrom(request_stream);
			update_order(header.Token, request).ContinueWith(t => respond(header.RequestId, t, on_response));
		}break;
		case (int)ServiceMethods.DETACH_ORDER:{
			var request = Detach.Parser.ParseFrom(request_stream);
			detach_order(header.Token, request).ContinueWith(t => respond(header.RequestId, t, on_response));
		}break;
		case (int)ServiceMethods.SEND_RFQ:{
			var request = RequestForQuote.Parser.ParseFrom(request_stream);
			send_rfq(header.Token, request).ContinueWith(t => respond(header.RequestId, t, on_response));
		}break;
		case (int)ServiceMethods.CREATE_UDS:{
			var request = SecurityDefinitionRequest.Parser.ParseFrom(request_stream);
			create_uds(header.Token, request).ContinueWith(t => respond(header.RequestId, t, on_response));
		}break;
		case (int)ServiceMethods.GET_REGISTERED_DYNAMIC_ORDER_TYPES:{
			var request = VoidMessage.Parser.ParseFrom(request_stream);
			get_registered_dynamic_order_types(header.Token, request).ContinueWith(t => respond(header.RequestId, t, on_response));
		}break;
		case (int)ServiceMethods.GET_ROUTES:{
			var request = VoidMessage.Parser.ParseFrom(request_stream);
			get_routes(header.Token, request).ContinueWith(t => respond(header.RequestId, t, on_response));
		}break;
		case (int)ServiceMethods.GET_EXE_SLOTS:{
			var request = VoidMessage.Parser.ParseFrom(request_stream);
			get_exe_slots(header.Token, request).ContinueWith(t => respond(header.RequestId, t, on_response));
		}break;
		// The stream methods share one request type and pass only its Qualifier to the allow_*
		// check.
		case (int)ServiceMethods.ORDERS:{
			var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
			allow_orders(header.Token, request.Qualifier).ContinueWith(t => respond(header.RequestId, t, on_response));
		}break;
		case (int)ServiceMethods.FILLS:{
			var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
			allow_fills(header.Token, request.Qualifier).ContinueWith(t => respond(header.RequestId, t, on_response));
		}break;
		case (int)ServiceMethods.BASE_POSITIONS:{
			var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
			allow_base_positions(header.Token, request.Qualifier).ContinueWith(t => respond(header.RequestId, t, on_response));
		}break;
			// An unknown method number gets only a header with MissingMethod and the request id,
			// and no handler is called.
			default:{
				var resp = new ResponseHeader();
				resp.RequestId = header.RequestId;
				resp.Code      = ApiError.MissingMethod;
				var buffer     = resp.serialize();
				on_response(buffer);
			}break;
		}
	}
	}

	/// <summary>
	/// Variant for services that ignore the caller's token: subclasses implement the token-less
	/// overloads.
	/// </summary>
	internal abstract class OrderServiceBase : AuthenticatedOrderServiceBase, IDisposable{
	public abstract Task<Response> wait_until_ready(VoidMessage request);

	public abstract Task<Response> create_order(Create request);

	public abstract Task<Response> cancel_order(Cancel request);

	public abstract Task<Response> update_order(Update request);

	public abstract Task<Response> detach_order(Detach request);

	public abstract Task<RFQResponse> send_rfq(RequestForQuote request);

	public abstract Task<UDSResponse> create_uds(SecurityDefinitionRequest request);

	public abstract Task<RegisteredDynamicOrderTypes> get_registered_dynamic_order_types(VoidMessage request);

	public abstract Task<Routes> get_routes(VoidMessage request);

	public abstract Task<ExeSlots> get_exe_slots(VoidMessage request);

	/// <summary>
	/// Forwards both arguments, so the base constructor publishes this object as "OrderService"
	/// with the qualifier.
	/// </summary>
	public OrderServiceBase(ServiceContext context, string qualifier="") : base(context, qualifier){
	}

	/// <summary>
	/// Each override drops the token and forwards the request unchanged to the matching token-less
	/// handler.
	/// </summary>
	public override Task<Response> wait_until_ready(AuthTokenImmutable? token, VoidMessage request){
		return wait_until_ready(request);
	}
	public override Task<Response> create_order(AuthTokenImmutable? token, Create request){
		return create_order(request);
	}
	public override Task<Response> cancel_order(AuthTokenImmutable? token, Cancel request){
		return cancel_order(request);
	}
	public override Task<Response> update_order(AuthTokenImmutable? token, Update request){
		return update_order(request);
	}
	public override Task<Response> detach_order(AuthTokenImmutable? token, Detach request){
		return detach_order(request);
	}
	public override Task<RFQResponse> send_rfq(AuthTokenImmutable? token, RequestForQuote request){
		return send_rfq(request);
	}
	public override Task<UDSResponse> create_uds(AuthTokenImmutable? token, SecurityDefinitionRequest request){
		return create_uds(request);
	}
	public override Task<RegisteredDynamicOrderTypes> get_registered_dynamic_order_types(AuthTokenImmutable? token, VoidMessage request){
		return get_registered_dynamic_order_types(request);
	}
	public override Task<Routes> get_routes(AuthTokenImmutable? token, VoidMessage request){
		return get_routes(request);
	}
	public override Task<ExeSlots> get_exe_slots(AuthTokenImmutable? token, VoidMessage request){
		return get_exe_slots(request);
	}
	}
}
