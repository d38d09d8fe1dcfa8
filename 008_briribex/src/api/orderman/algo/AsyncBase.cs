/*
 * Registers a service on a server channel under "AlgoDefinitionService" and routes each incoming
 * request by its method number to a handler. The handlers are abstract or can be overridden. The
 * same class builds publishers that push batches of added, changed and removed records into two
 * native tables, algo definitions and algo orders. For a request, dispatch parses the protobuf
 * body from the stream and calls the handler. When the handler's task finishes, it answers through
 * respond with the original request id. A publisher turns each record into a pinned byte array and
 * hands the whole batch to native code in one call. It then releases the pins. The second class
 * forwards the token-taking handlers to token-free ones, so implementers can ignore
 * authentication.
 */
using System;
using System.Threading.Tasks;
using Google.Protobuf;
using briribex.api.core;

namespace briribex.api.orderman.algo
{
  /// <summary>
  /// Owns the server channel from construction until Dispose. Every table and response for this
  /// service goes through that channel.
  /// </summary>
  abstract class AuthenticatedAlgoDefinitionServiceBase : ApiServer, IDisposable
  {
    /// <summary>
    /// Publishing happens in the constructor, so the service can receive dispatch calls as soon as
    /// it is built.
    /// </summary>
    public AuthenticatedAlgoDefinitionServiceBase(ServiceContext context, string qualifier = "")
    {
      this._channel = context.publish(this, "AlgoDefinitionService", qualifier);
    }
    public virtual void Dispose()
    {
      this._channel.Dispose();
    }
    /// <summary>
    /// Each call asks the channel for a new "algo_definitions" table with the given qualifier, so
    /// calls with different qualifiers give separate tables.
    /// </summary>
    protected Algo_definitionsPublisher make_algo_definitions_publisher(string qualifier = null)
    {
      return new Algo_definitionsPublisher(this._channel.create_table("algo_definitions", qualifier));
    }
    /// <summary>
    /// The uint key is cast to int when packed into a StreamUpdate. Adds and removals of the same
    /// record therefore meet on the same native key.
    /// </summary>
    protected static uint algo_definitions_key(AlgoDefinitionRecord row)
    {
        return row.Key;
    }
    /// <summary>
    /// By default any token and any qualifier is granted access to the stream. A subclass overrides
    /// this to restrict it.
    /// </summary>
    public virtual Task<StreamAccessResponse> allow_algo_definitions(AuthTokenImmutable? token, string qualifier)
    {
      return Task.FromResult(new StreamAccessResponse {Authorized = true});
    }
    protected Algo_ordersPublisher make_algo_orders_publisher(string qualifier = null)
    {
      return new Algo_ordersPublisher(this._channel.create_table("algo_orders", qualifier));
    }
    /// <summary>
    /// Orders are identified by their Name string, which hash_key maps to an int before it reaches
    /// native code.
    /// </summary>
    protected static string algo_orders_key(AlgoOrderRecord row)
    {
        return row.Name;
    }
    public virtual Task<StreamAccessResponse> allow_algo_orders(AuthTokenImmutable? token, string qualifier)
    {
      return Task.FromResult(new StreamAccessResponse {Authorized = true});
    }
    /// <summary>
    /// Each case parses only the message type that its method expects. The response is sent later
    /// from a continuation, so dispatch returns before the handler finishes.
    /// </summary>
    public override void dispatch(RequestHeader header, System.IO.Stream request_stream, Action<byte[]> on_response)
    {
      switch ((ServiceMethods)header.Method)
      {
        case ServiceMethods.SYS_PING:
        {
          var request = PingPong.Parser.ParseFrom(request_stream);
          // Ping echoes the parsed request straight back as an already-completed task.
          respond(header.RequestId, Task.FromResult(request), on_response);
          return;
        }
        case ServiceMethods.GET_SCHEMA:
        {
          var request = VoidMessage.Parser.ParseFrom(request_stream);
          var task = get_schema(token: header.Token, request);
          var id = header.RequestId;
          // ContinueWith with no options also runs when the task faults or is cancelled, so
          // respond always gets the finished task and can report either outcome.
          task.ContinueWith(t => respond(id, t, on_response));
          return;
        }
        case ServiceMethods.SAVE_ALGO_DEFINITION:
        {
          var request = AlgoDefinitionUpdateRequest.Parser.ParseFrom(request_stream);
          var task = save_algo_definition(token: header.Token, request);
          var id = header.RequestId;
          task.ContinueWith(t => respond(id, t, on_response));
          return;
        }
        case ServiceMethods.REMOVE_ALGO_DEFINITION:
        {
          var request = AlgoDefinitionRemoveRequest.Parser.ParseFrom(request_stream);
          var task = remove_algo_definition(token: header.Token, request);
          var id = header.RequestId;
          task.ContinueWith(t => respond(id, t, on_response));
          return;
        }
        case ServiceMethods.ALGO_DEFINITIONS:
        {
          var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
          // The qualifier inside the request body, not the header, selects which stream the access
          // check is about.
          var task = allow_algo_definitions(token: header.Token, qualifier: request.Qualifier);
          var id = header.RequestId;
          task.ContinueWith(t => respond(id, t, on_response));
          return;
        }
        case ServiceMethods.ALGO_ORDERS:
        {
          var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
          var task = allow_algo_orders(token: header.Token, qualifier: request.Qualifier);
          var id = header.RequestId;
          task.ContinueWith(t => respond(id, t, on_response));
          return;
        }
        default:
        {
          // An unrecognised method number gets a header-only reply carrying MissingMethod, and the
          // request stream is never read.
          var response = new ResponseHeader();
          response.RequestId = header.RequestId;
          response.Code = ApiError.MissingMethod;
          var response_bytes = ApiUtils.serialize(response);
          on_response(response_bytes);
          return;
        }
      }
    }
    private readonly ServerChannel _channel;
    /// <summary>
    /// These values are compared directly against header.Method, so they must match the numbers
    /// callers send.
    /// </summary>
    enum ServiceMethods
    {
      SYS_PING = -1,
      GET_SCHEMA = 0,
      SAVE_ALGO_DEFINITION = 1,
      REMOVE_ALGO_DEFINITION = 2,
      ALGO_DEFINITIONS = 3,
      ALGO_ORDERS = 4
    }
    public abstract Task<Schema> get_schema(AuthTokenImmutable? token, VoidMessage request);
    public abstract Task<AlgoDefinitionUpdateResponse> save_algo_definition(AuthTokenImmutable? token, AlgoDefinitionUpdateRequest request);
    public abstract Task<AlgoDefinitionRemoveResponse> remove_algo_definition(AuthTokenImmutable? token, AlgoDefinitionRemoveRequest request);
    protected struct Algo_definitionsPublisher
    {
      private readonly IntPtr _table;
      public Algo_definitionsPublisher(IntPtr table)
      {
        this._table = table;
      }
      /// <summary>
      /// All three arguments are optional, and a null collection counts as empty. The removed set
      /// passed in is modified: keys that are also being added are taken out of it.
      /// </summary>
      public void publish(System.Collections.Generic.List<AlgoDefinitionRecord> added = null, System.Collections.Generic.HashSet<uint> removed = null, System.Collections.Generic.List<AlgoDefinitionRecord> changed = null)
      {
        var added_count = added == null ? 0 : added.Count;
        var changed_count = changed == null ? 0 : changed.Count;
        var removed_count = removed == null ? 0 : removed.Count;
        // The array is sized for every input, but merged keys fill fewer slots. For example, two
        // added records, one of whose keys is also among two removed keys, fill three of four
        // slots, and i ends at 3.
        var updates = new ApiNativeMethods.StreamUpdate[added_count + changed_count + removed_count];
        var i = 0;
        // The pinned_buffers are allocated all in a row, so we need to do allocation per full record before iterating
        var pinned_buffers = new System.Collections.Generic.List<System.Runtime.InteropServices.GCHandle>(added_count + changed_count);
        try
        {
          if (added != null)
          {
            foreach (var item in added)
            {
              var key = AuthenticatedAlgoDefinitionServiceBase.algo_definitions_key(item);
              // Adding a key that is also being removed turns into a single CHANGE, and the
              // separate REMOVE is dropped.
              var is_changed = removed != null && removed.Contains(key);
              if (is_changed)
              {
                removed.Remove(key);
              }
              updates[i++] = pack(item, is_change: is_changed, pinned_buffers);
            }
          }
          if (changed != null)
          {
            foreach (var item in changed)
            {
              updates[i++] = pack(item, is_change: true, pinned_buffers);
            }
          }
          if (removed != null)
          {
            foreach (var key in removed)
            {
              updates[i++] = new briribex.api.core.ApiNativeMethods.StreamUpdate()
              {
                type = ApiNativeMethods.ChangeType.REMOVE, 
                key = (int)key,
                buffer_len = 0
              };
            }
          }
          // Only the first i entries are sent, which skips the unused tail left by merged keys.
          ApiNativeMethods.api_server_update_table(this._table, updates, i);
        }
        finally
        {
          // The pins are released in finally, so they are freed even if packing or the native call
          // throws.
          foreach (var handle in pinned_buffers)
          {
            handle.Free();
          }
        }
      }
      /// <summary>
      /// Sends the single record as an ADD with no removals or changes.
      /// </summary>
      public void append(AlgoDefinitionRecord single)
      {
        publish(new System.Collections.Generic.List<AlgoDefinitionRecord> {single});
      }
      private ApiNativeMethods.StreamUpdate pack(AlgoDefinitionRecord item, bool is_change, System.Collections.Generic.List<System.Runtime.InteropServices.GCHandle> pinned_buffers)
      {
        // The buffer stays pinned until publish frees it after the native call, so the address
        // stored below stays valid while native code reads it.
        var buffer = item.ToByteArray();
        var handle = System.Runtime.InteropServices.GCHandle.Alloc(buffer, System.Runtime.InteropServices.GCHandleType.Pinned);
        pinned_buffers.Add(handle);
        return new ApiNativeMethods.StreamUpdate
        {
          type = is_change ? ApiNativeMethods.ChangeType.CHANGE : ApiNativeMethods.ChangeType.ADD,
          key = (int)AuthenticatedAlgoDefinitionServiceBase.algo_definitions_key(item),
          buffer_len = buffer.Length,
          buffer = handle.AddrOfPinnedObject()
        };
      }
    }
    protected struct Algo_ordersPublisher
    {
      private readonly IntPtr _table;
      /// <summary>
      /// Maps order names to the int keys that the native table uses. A mapping is added on first
      /// use and never removed.
      /// </summary>
      private System.Collections.Generic.Dictionary<string, int> _keys;
      private int _next_key;
      public Algo_ordersPublisher(IntPtr table)
      {
        this._table = table;
        this._next_key = 0;
        this._keys = new System.Collections.Generic.Dictionary<string, int>();
      }
      public void publish(System.Collections.Generic.List<AlgoOrderRecord> added = null, System.Collections.Generic.HashSet<string> removed = null, System.Collections.Generic.List<AlgoOrderRecord> changed = null)
      {
        var added_count = added == null ? 0 : added.Count;
        var changed_count = changed == null ? 0 : changed.Count;
        var removed_count = removed == null ? 0 : removed.Count;
        var updates = new ApiNativeMethods.StreamUpdate[added_count + changed_count + removed_count];
        var i = 0;
        // The pinned_buffers are allocated all in a row, so we need to do allocation per full record before iterating
        var pinned_buffers = new System.Collections.Generic.List<System.Runtime.InteropServices.GCHandle>(added_count + changed_count);
        try
        {
          if (added != null)
          {
            foreach (var item in added)
            {
              var key = AuthenticatedAlgoDefinitionServiceBase.algo_orders_key(item);
              // This is the same add-plus-remove merge as for definitions, but compared on the
              // Name string.
              var is_changed = removed != null && removed.Contains(key);
              if (is_changed)
              {
                removed.Remove(key);
              }
              updates[i++] = pack(item, is_change: is_changed, pinned_buffers);
            }
          }
          if (changed != null)
          {
            foreach (var item in changed)
            {
              updates[i++] = pack(item, is_change: true, pinned_buffers);
            }
          }
          if (removed != null)
          {
            foreach (var key in removed)
            {
              // The removed name goes through hash_key too. A name never seen before therefore
              // gets a new number rather than matching an existing row.
              updates[i++] = new briribex.api.core.ApiNativeMethods.StreamUpdate()
              {
                type = ApiNativeMethods.ChangeType.REMOVE, 
                key = hash_key(key),
                buffer_len = 0
              };
            }
          }
          ApiNativeMethods.api_server_update_table(this._table, updates, i);
        }
        finally
        {
          foreach (var handle in pinned_buffers)
          {
            handle.Free();
          }
        }
      }
      public void append(AlgoOrderRecord single)
      {
        publish(new System.Collections.Generic.List<AlgoOrderRecord> {single});
      }
      private ApiNativeMethods.StreamUpdate pack(AlgoOrderRecord item, bool is_change, System.Collections.Generic.List<System.Runtime.InteropServices.GCHandle> pinned_buffers)
      {
        var buffer = item.ToByteArray();
        var handle = System.Runtime.InteropServices.GCHandle.Alloc(buffer, System.Runtime.InteropServices.GCHandleType.Pinned);
        pinned_buffers.Add(handle);
        return new ApiNativeMethods.StreamUpdate
        {
          type = is_change ? ApiNativeMethods.ChangeType.CHANGE : ApiNativeMethods.ChangeType.ADD,
          key = hash_key(AuthenticatedAlgoDefinitionServiceBase.algo_orders_key(item)),
          buffer_len = buffer.Length,
          buffer = handle.AddrOfPinnedObject()
        };
      }
      /// <summary>
      /// Numbers are handed out in first-seen order starting at 1. For "a", then "b", then "a"
      /// again, the results are 1, 2 and 1. A removed name keeps its number if it is added again
      /// later.
      /// </summary>
      int hash_key(string key)
      {
        int ret;
        // Lookup and assignment happen together under a lock on the dictionary, so two callers
        // cannot give the same new name different numbers.
        lock (_keys)
        {
          if (!this._keys.TryGetValue(key, out ret))
          {
            ret = ++this._next_key;
            this._keys[key] = ret;
          }
        }
        return ret;
      }
    }
  }
  /// <summary>
  /// This variant is for services that ignore authentication. The token overrides drop the token
  /// and call the abstract overloads that take only the request.
  /// </summary>
  abstract class AlgoDefinitionServiceBase : AuthenticatedAlgoDefinitionServiceBase, IDisposable
  {
    public AlgoDefinitionServiceBase(ServiceContext context, string qualifier = "") : base(context, qualifier: qualifier)
    {
    }
    public abstract Task<Schema> get_schema(VoidMessage request);
    public abstract Task<AlgoDefinitionUpdateResponse> save_algo_definition(AlgoDefinitionUpdateRequest request);
    public abstract Task<AlgoDefinitionRemoveResponse> remove_algo_definition(AlgoDefinitionRemoveRequest request);
    /// <summary>
    /// The token is discarded, and the request is passed on unchanged.
    /// </summary>
    public override Task<Schema> get_schema(AuthTokenImmutable? token, VoidMessage request)
    {
      return get_schema(request);
    }
    public override Task<AlgoDefinitionUpdateResponse> save_algo_definition(AuthTokenImmutable? token, AlgoDefinitionUpdateRequest request)
    {
      return save_algo_definition(request);
    }
    public override Task<AlgoDefinitionRemoveResponse> remove_algo_definition(AuthTokenImmutable? token, AlgoDefinitionRemoveRequest request)
    {
      return remove_algo_definition(request);
    }
  }
}
