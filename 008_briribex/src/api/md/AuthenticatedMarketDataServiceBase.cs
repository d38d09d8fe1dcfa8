/*
 * Serves the market data API over a native server. The constructor publishes this object on a
 * ServiceContext under the name MarketDataService and keeps the returned channel. dispatch reads
 * each request's method id, parses the protobuf body, calls the matching handler and passes the
 * result to respond with the original request id. Request handlers are abstract, while the stream
 * access checks authorize everyone by default. Subclasses stream rows through six table
 * publishers, all created from the shared channel, which serialize and pin rows and send one batch
 * of add, change and remove updates per native call.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using briribex.api.core;
using Google.Protobuf;


namespace briribex.api.md {
  /// <summary>
  /// Base for market data servers: a subclass implements the seven request handlers, may override
  /// the allow_ checks, and uses the make_*_publisher helpers to push table rows. Dispose releases
  /// the channel that every table is created from.
  /// </summary>
  abstract class AuthenticatedMarketDataServiceBase : ApiServer, IDisposable {
    /// <summary>
    /// Channel returned by context.publish; every make_*_publisher call and Dispose go through it.
    /// </summary>
    readonly ServerChannel _channel;

    #region abstract methods

    /// <summary>
    /// Request handlers called from dispatch with the token from the request header, which may be
    /// null; whatever the returned task ends with is handed to respond under the request id.
    /// </summary>
    public abstract Task<ProductsResponse> get_products(AuthTokenImmutable? token, ProductsRequest request);
    public abstract Task<SecuritiesResponse> get_securities(AuthTokenImmutable? token, SecuritiesRequest request);
    public abstract Task<MDResponse> get_md(AuthTokenImmutable? token, MDRequest request);
    public abstract Task<TradesResponse> get_trades(AuthTokenImmutable? token, TradesRequest request);
    public abstract Task<EntitlementResponse> is_entitled(AuthTokenImmutable? token, EntitlementRequest request);
    public abstract Task<SearchResponse> search(AuthTokenImmutable? token, SearchRequest request);
    public abstract Task<SubscribeResponse> subscribe(AuthTokenImmutable? token, SubscribeRequest request);
    #endregion

    /// <summary>
    /// Publishes this instance under the fixed name MarketDataService with the given qualifier; the
    /// default here is an empty string, while the table helpers default their qualifier to null.
    /// </summary>
    public AuthenticatedMarketDataServiceBase(ServiceContext context, string qualifier = "") {
      _channel = context.publish(this, "MarketDataService", qualifier);
    }

    /// <summary>
    /// Virtual so subclasses can release their own resources; an override should still call this so
    /// the channel is disposed.
    /// </summary>
    public virtual void Dispose() {
      _channel.Dispose();
    }

    /// <summary>
    /// Asks the channel for the products table on each call, passing a null qualifier through
    /// unchanged, and wraps the returned pointer in a publisher.
    /// </summary>
    protected ProductsPublisher make_products_publisher(string qualifier = null) {
      return new ProductsPublisher(_channel.create_table("products", qualifier: qualifier));
    }
    /// <summary>
    /// Products are keyed by ProductId; publish uses this key both to match added rows against the
    /// removed set and as the key sent to the native table.
    /// </summary>
    protected static uint products_key (ProductEntry row) {
      return row.ProductId;
    }

    /// <summary>
    /// Default check authorizes any caller, including a null token, and ignores the qualifier;
    /// override it to restrict who may open the products stream.
    /// </summary>
    public virtual Task<StreamAccessResponse> allow_products(AuthTokenImmutable? token, string qualifier) {
      return Task.FromResult(new StreamAccessResponse {
        Authorized = true,
      });
    }

    /// <summary>
    /// Same as the products helper but for the securities table.
    /// </summary>
    protected SecuritiesPublisher make_securities_publisher(string qualifier = null) {
      return new SecuritiesPublisher(_channel.create_table("securities", qualifier: qualifier));
    }
    /// <summary>
    /// Securities are keyed by their Id.
    /// </summary>
    protected static uint securities_key (Security row) {
      return row.Id;
    }

    /// <summary>
    /// Default check authorizes every caller of the securities stream.
    /// </summary>
    public virtual Task<StreamAccessResponse> allow_securities(AuthTokenImmutable? token, string qualifier) {
      return Task.FromResult(new StreamAccessResponse {
        Authorized = true,
      });
    }

    protected BooksPublisher make_books_publisher(string qualifier = null) {
      return new BooksPublisher(_channel.create_table("books", qualifier: qualifier));
    }
    /// <summary>
    /// Books are keyed by SecurityKey, so two book rows with the same SecurityKey share one table
    /// key.
    /// </summary>
    protected static uint books_key (BookEntry row) {
      return row.SecurityKey;
    }

    /// <summary>
    /// Default check authorizes every caller of the books stream.
    /// </summary>
    public virtual Task<StreamAccessResponse> allow_books(AuthTokenImmutable? token, string qualifier) {
      return Task.FromResult(new StreamAccessResponse {
        Authorized = true,
      });
    }

    protected TradesPublisher make_trades_publisher(string qualifier = null) {
      return new TradesPublisher(_channel.create_table("trades", qualifier: qualifier));
    }
    /// <summary>
    /// Trades are keyed by the message's own Key field.
    /// </summary>
    protected static uint trades_key (briribex.co2.TradeMessage row) {
      return row.Key;
    }

    /// <summary>
    /// Default check authorizes every caller of the trades stream.
    /// </summary>
    public virtual Task<StreamAccessResponse> allow_trades(AuthTokenImmutable? token, string qualifier) {
      return Task.FromResult(new StreamAccessResponse {
        Authorized = true,
      });
    }

    protected RfqsPublisher make_rfqs_publisher(string qualifier = null) {
      return new RfqsPublisher(_channel.create_table("rfqs", qualifier: qualifier));
    }
    /// <summary>
    /// Quote requests are keyed by the message's own Key field.
    /// </summary>
    protected static uint rfqs_key (briribex.co2.QuoteRequestMessage row) {
      return row.Key;
    }

    /// <summary>
    /// Default check authorizes every caller of the rfqs stream.
    /// </summary>
    public virtual Task<StreamAccessResponse> allow_rfqs(AuthTokenImmutable? token, string qualifier) {
      return Task.FromResult(new StreamAccessResponse {
        Authorized = true,
      });
    }

    protected MiscPublisher make_misc_publisher(string qualifier = null) {
      return new MiscPublisher(_channel.create_table("misc", qualifier: qualifier));
    }
    /// <summary>
    /// Misc rows are keyed by SecurityKey, like books.
    /// </summary>
    protected static uint misc_key (MiscEntry row) {
      return row.SecurityKey;
    }

    /// <summary>
    /// Default check authorizes every caller of the misc stream.
    /// </summary>
    public virtual Task<StreamAccessResponse> allow_misc(AuthTokenImmutable? token, string qualifier) {
      return Task.FromResult(new StreamAccessResponse {
        Authorized = true,
      });
    }

    /// <summary>
    /// Routes one request: the header's method id selects a case, the body is parsed synchronously
    /// from request_stream, and the handler's task is continued with respond so the reply carries
    /// the same RequestId. For most methods this returns before the handler finishes; ping and
    /// unknown ids have their reply ready at once.
    /// </summary>
    public override void dispatch(RequestHeader header, Stream request_stream, Action<byte[]> on_response) {
      switch ((ServiceMethods)header.Method) {
        // Any id not named in ServiceMethods gets only a ResponseHeader with
        // ApiError.MissingMethod, serialized and sent straight to on_response with no body.
        default: var resp = new ResponseHeader();
                 resp.RequestId = header.RequestId;
                 resp.Code = ApiError.MissingMethod;
                 var encoded_resp = ApiUtils.serialize(resp);
                 on_response(encoded_resp);
                 break;
        case ServiceMethods.SYS_PING:
        {
          // Ping echoes the parsed message back as an already completed task, with no handler and
          // no token check.
          var request = PingPong.Parser.ParseFrom(request_stream);
          respond(header.RequestId, Task.FromResult(request), on_response);
          break;
        }
        case ServiceMethods.PRODUCTS:
        {
          // Stream access requests carry only a qualifier; the token comes from the header, not
          // the body.
          var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
          // ContinueWith runs whether the task succeeds, faults or is cancelled, so respond
          // receives every outcome.
          allow_products(header.Token, request.Qualifier).ContinueWith(t => respond(header.RequestId, t, on_response));
          break;
        }
        case ServiceMethods.SECURITIES:
        {
          var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
          allow_securities(header.Token, request.Qualifier).ContinueWith(t => respond(header.RequestId, t, on_response));
          break;
        }
        case ServiceMethods.GET_PRODUCTS:
        {
          // ParseFrom throws out of dispatch itself if the body is not a valid message, before any
          // handler runs and before any reply is sent.
          var request = ProductsRequest.Parser.ParseFrom(request_stream);
          get_products(header.Token, request).ContinueWith(t => respond(header.RequestId, t, on_response));
          break;
        }
        case ServiceMethods.GET_SECURITIES:
        {
          var request = SecuritiesRequest.Parser.ParseFrom(request_stream);
          get_securities(header.Token, request).ContinueWith(t => respond(header.RequestId, t, on_response));
          break;
        }
        case ServiceMethods.GET_MD:
        {
          var request = MDRequest.Parser.ParseFrom(request_stream);
          get_md(header.Token, request).ContinueWith(t => respond(header.RequestId, t, on_response));
          break;
        }
        case ServiceMethods.GET_TRADES:
        {
          var request = TradesRequest.Parser.ParseFrom(request_stream);
          get_trades(header.Token, request).ContinueWith(t => respond(header.RequestId, t, on_response));
          break;
        }
        case ServiceMethods.IS_ENTITLED:
        {
          var request = EntitlementRequest.Parser.ParseFrom(request_stream);
          is_entitled(header.Token, request).ContinueWith(t => respond(header.RequestId, t, on_response));
          break;
        }
        // BOOKS, TRADES, RFQS and MISC follow the PRODUCTS pattern, each mapped to its own allow_
        // check.
        case ServiceMethods.BOOKS:
        {
          var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
          allow_books(header.Token, request.Qualifier).ContinueWith(t => respond(header.RequestId, t, on_response));
          break;
        }
        case ServiceMethods.TRADES:
        {
          var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
          allow_trades(header.Token, request.Qualifier).ContinueWith(t => respond(header.RequestId, t, on_response));
          break;
        }
        case ServiceMethods.RFQS:
        {
          var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
          allow_rfqs(header.Token, request.Qualifier).ContinueWith(t => respond(header.RequestId, t, on_response));
          break;
        }
        case ServiceMethods.MISC:
        {
          var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
          allow_misc(header.Token, request.Qualifier).ContinueWith(t => respond(header.RequestId, t, on_response));
          break;
        }
        case ServiceMethods.SEARCH:
        {
          // Search and subscribe go to their abstract handlers like the other get_ requests.
          var request = SearchRequest.Parser.ParseFrom(request_stream);
          search(header.Token, request).ContinueWith(t => respond(header.RequestId, t, on_response));
          break;
        }
        case ServiceMethods.SUBSCRIBE:
        {
          var request = SubscribeRequest.Parser.ParseFrom(request_stream);
          subscribe(header.Token, request).ContinueWith(t => respond(header.RequestId, t, on_response));
          break;
        }
      }
    }
    /// <summary>
    /// Wraps the native products table pointer; copies of the struct share the same table.
    /// </summary>
    protected struct ProductsPublisher {
      readonly IntPtr _table;

      public ProductsPublisher(IntPtr table) {
        _table = table;
      }
      /// <summary>
      /// Serializes one row, pins the bytes so the garbage collector cannot move them while native
      /// code holds their address, and records the handle so publish can free it.
      /// </summary>
      ApiNativeMethods.StreamUpdate pack(ProductEntry item, bool is_change, List<GCHandle> pinned_buffers) {
        var encoded = item.ToByteArray();
        GCHandle handle = GCHandle.Alloc(encoded, GCHandleType.Pinned);
        pinned_buffers.Add(handle);
        // The uint key is cast to int, so keys above int.MaxValue arrive as negative numbers, for
        // example 3000000000 becomes -1294967296.
        return new ApiNativeMethods.StreamUpdate() {
          type = (is_change ? ApiNativeMethods.ChangeType.CHANGE : ApiNativeMethods.ChangeType.ADD),
          key = (int)products_key(item),
          buffer_len = encoded.Length,
          buffer = handle.AddrOfPinnedObject(),
        };
      }
      /// <summary>
      /// Sends one batch: added rows first, then changed rows, then removals. An added row whose
      /// key is also in removed becomes one CHANGE, and its key is taken out of the caller's
      /// removed set, which this method therefore modifies. Example: added keys 5 and 6, one
      /// changed row with key 8, removed {6, 9}: the array gets 5 slots, the entries are ADD 5,
      /// CHANGE 6, CHANGE 8, REMOVE 9, and count ends at 4.
      /// </summary>
      public void publish(List<ProductEntry> added = null, HashSet<uint> removed = null, List<ProductEntry> changed = null) {
        int added_len = ((added == null) ? 0 : added.Count);
        int updated_len = ((changed == null) ? 0 : changed.Count);
        int deleted_len = ((removed == null) ? 0 : removed.Count);
        // Sized for the case where nothing merges; each merged add and remove pair leaves an
        // unused slot at the end, which is why count rather than the array length goes to the
        // native call.
        var array = new ApiNativeMethods.StreamUpdate[added_len + updated_len + deleted_len];
        int count = 0;
        // Only added and changed rows carry buffers, so this capacity covers every handle pack can
        // create.
        var pinned_buffers = new List<GCHandle>(added_len + updated_len);
        try {
          if(added != null)
            foreach(var item in added) {
              uint key = products_key(item);
              // Checked before removals are emitted, so a merged key is not also sent as REMOVE.
              bool is_change = ((removed != null) && removed.Contains(key));
              if(is_change)
                removed.Remove(key);
              array[count++] = pack(item, is_change, pinned_buffers);
            }
          // Changed rows are always sent as CHANGE without checking removed, and nothing is
          // deduplicated, so a changed key that is also in removed is sent as CHANGE and then
          // REMOVE.
          if(changed != null)
            foreach(var item in changed)
              array[count++] = pack(item, true, pinned_buffers);
          // Whatever remains in removed after merging becomes a REMOVE entry with no buffer.
          if(removed != null)
            foreach(var item in removed)
              array[count++] = new ApiNativeMethods.StreamUpdate {
                type = ApiNativeMethods.ChangeType.REMOVE,
                key = (int)item,
                buffer_len = 0,
              };
          // The pinned addresses stay valid only until the finally block frees them, so they hold
          // for the length of this call; with all three arguments null the call still happens,
          // with count 0.
          ApiNativeMethods.api_server_update_table(_table, array, count);
        } finally {
          // Runs even if serialization or the native call throws, so every handle pinned so far is
          // released.
          foreach (var buffer in pinned_buffers)
            buffer.Free();
        }
      }
      /// <summary>
      /// One-row add; with no removed set it is always sent as ADD.
      /// </summary>
      public void append(ProductEntry single) => publish(added: new List<ProductEntry> { single });
    }
    /// <summary>
    /// Same batching as ProductsPublisher, for Security rows keyed by Id.
    /// </summary>
    protected struct SecuritiesPublisher {
      readonly IntPtr _table;

      public SecuritiesPublisher(IntPtr table) {
        _table = table;
      }
      ApiNativeMethods.StreamUpdate pack(Security item, bool is_change, List<GCHandle> pinned_buffers) {
        var encoded = item.ToByteArray();
        GCHandle handle = GCHandle.Alloc(encoded, GCHandleType.Pinned);
        pinned_buffers.Add(handle);
        return new ApiNativeMethods.StreamUpdate() {
          type = (is_change ? ApiNativeMethods.ChangeType.CHANGE : ApiNativeMethods.ChangeType.ADD),
          key = (int)securities_key(item),
          buffer_len = encoded.Length,
          buffer = handle.AddrOfPinnedObject(),
        };
      }
      public void publish(List<Security> added = null, HashSet<uint> removed = null, List<Security> changed = null) {
        int added_len = ((added == null) ? 0 : added.Count);
        int updated_len = ((changed == null) ? 0 : changed.Count);
        int deleted_len = ((removed == null) ? 0 : removed.Count);
        var array = new ApiNativeMethods.StreamUpdate[added_len + updated_len + deleted_len];
        int count = 0;
        var pinned_buffers = new List<GCHandle>(added_len + updated_len);
        try {
          if(added != null)
            foreach(var item in added) {
              uint key = securities_key(item);
              // Re-adding a security whose Id is in removed turns into one CHANGE and drops the Id
              // from the caller's set.
              bool is_change = ((removed != null) && removed.Contains(key));
              if(is_change)
                removed.Remove(key);
              array[count++] = pack(item, is_change, pinned_buffers);
            }
          if(changed != null)
            foreach(var item in changed)
              array[count++] = pack(item, true, pinned_buffers);
          if(removed != null)
            foreach(var item in removed)
              array[count++] = new ApiNativeMethods.StreamUpdate {
                type = ApiNativeMethods.ChangeType.REMOVE,
                key = (int)item,
                buffer_len = 0,
              };
          ApiNativeMethods.api_server_update_table(_table, array, count);
        } finally {
          foreach (var buffer in pinned_buffers)
            buffer.Free();
        }
      }
      public void append(Security single) => publish(added: new List<Security> { single });
    }
    /// <summary>
    /// Same batching as ProductsPublisher, for BookEntry rows keyed by SecurityKey.
    /// </summary>
    protected struct BooksPublisher {
      readonly IntPtr _table;

      public BooksPublisher(IntPtr table) {
        _table = table;
      }
      ApiNativeMethods.StreamUpdate pack(BookEntry item, bool is_change, List<GCHandle> pinned_buffers) {
        var encoded = item.ToByteArray();
        GCHandle handle = GCHandle.Alloc(encoded, GCHandleType.Pinned);
        pinned_buffers.Add(handle);
        return new ApiNativeMethods.StreamUpdate() {
          type = (is_change ? ApiNativeMethods.ChangeType.CHANGE : ApiNativeMethods.ChangeType.ADD),
          key = (int)books_key(item),
          buffer_len = encoded.Length,
          buffer = handle.AddrOfPinnedObject(),
        };
      }
      public void publish(List<BookEntry> added = null, HashSet<uint> removed = null, List<BookEntry> changed = null) {
        int added_len = ((added == null) ? 0 : added.Count);
        int updated_len = ((changed == null) ? 0 : changed.Count);
        int deleted_len = ((removed == null) ? 0 : removed.Count);
        var array = new ApiNativeMethods.StreamUpdate[added_len + updated_len + deleted_len];
        int count = 0;
        var pinned_buffers = new List<GCHandle>(added_len + updated_len);
        try {
          if(added != null)
            foreach(var item in added) {
              uint key = books_key(item);
              // Replacing a book in one batch by listing its SecurityKey in removed and the new
              // row in added yields a single CHANGE.
              bool is_change = ((removed != null) && removed.Contains(key));
              if(is_change)
                removed.Remove(key);
              array[count++] = pack(item, is_change, pinned_buffers);
            }
          if(changed != null)
            foreach(var item in changed)
              array[count++] = pack(item, true, pinned_buffers);
          if(removed != null)
            foreach(var item in removed)
              array[count++] = new ApiNativeMethods.StreamUpdate {
                type = ApiNativeMethods.ChangeType.REMOVE,
                key = (int)item,
                buffer_len = 0,
              };
          ApiNativeMethods.api_server_update_table(_table, array, count);
        } finally {
          foreach (var buffer in pinned_buffers)
            buffer.Free();
        }
      }
      public void append(BookEntry single) => publish(added: new List<BookEntry> { single });
    }
    /// <summary>
    /// Same batching as ProductsPublisher, for trade messages keyed by Key.
    /// </summary>
    protected struct TradesPublisher {
      readonly IntPtr _table;

      public TradesPublisher(IntPtr table) {
        _table = table;
      }
      ApiNativeMethods.StreamUpdate pack(briribex.co2.TradeMessage item, bool is_change, List<GCHandle> pinned_buffers) {
        var encoded = item.ToByteArray();
        GCHandle handle = GCHandle.Alloc(encoded, GCHandleType.Pinned);
        pinned_buffers.Add(handle);
        return new ApiNativeMethods.StreamUpdate() {
          type = (is_change ? ApiNativeMethods.ChangeType.CHANGE : ApiNativeMethods.ChangeType.ADD),
          key = (int)trades_key(item),
          buffer_len = encoded.Length,
          buffer = handle.AddrOfPinnedObject(),
        };
      }
      public void publish(List<briribex.co2.TradeMessage> added = null, HashSet<uint> removed = null, List<briribex.co2.TradeMessage> changed = null) {
        int added_len = ((added == null) ? 0 : added.Count);
        int updated_len = ((changed == null) ? 0 : changed.Count);
        int deleted_len = ((removed == null) ? 0 : removed.Count);
        var array = new ApiNativeMethods.StreamUpdate[added_len + updated_len + deleted_len];
        int count = 0;
        var pinned_buffers = new List<GCHandle>(added_len + updated_len);
        try {
          if(added != null)
            foreach(var item in added) {
              uint key = trades_key(item);
              bool is_change = ((removed != null) && removed.Contains(key));
              if(is_change)
                removed.Remove(key);
              array[count++] = pack(item, is_change, pinned_buffers);
            }
          if(changed != null)
            foreach(var item in changed)
              array[count++] = pack(item, true, pinned_buffers);
          if(removed != null)
            foreach(var item in removed)
              array[count++] = new ApiNativeMethods.StreamUpdate {
                type = ApiNativeMethods.ChangeType.REMOVE,
                key = (int)item,
                buffer_len = 0,
              };
          // A batch of only added trades whose keys are not in removed goes out as all ADD
          // entries.
          ApiNativeMethods.api_server_update_table(_table, array, count);
        } finally {
          foreach (var buffer in pinned_buffers)
            buffer.Free();
        }
      }
      public void append(briribex.co2.TradeMessage single) => publish(added: new List<briribex.co2.TradeMessage> { single });
    }
    /// <summary>
    /// Same batching as ProductsPublisher, for quote request messages keyed by Key.
    /// </summary>
    protected struct RfqsPublisher {
      readonly IntPtr _table;

      public RfqsPublisher(IntPtr table) {
        _table = table;
      }
      ApiNativeMethods.StreamUpdate pack(briribex.co2.QuoteRequestMessage item, bool is_change, List<GCHandle> pinned_buffers) {
        var encoded = item.ToByteArray();
        GCHandle handle = GCHandle.Alloc(encoded, GCHandleType.Pinned);
        pinned_buffers.Add(handle);
        return new ApiNativeMethods.StreamUpdate() {
          type = (is_change ? ApiNativeMethods.ChangeType.CHANGE : ApiNativeMethods.ChangeType.ADD),
          key = (int)rfqs_key(item),
          buffer_len = encoded.Length,
          buffer = handle.AddrOfPinnedObject(),
        };
      }
      public void publish(List<briribex.co2.QuoteRequestMessage> added = null, HashSet<uint> removed = null, List<briribex.co2.QuoteRequestMessage> changed = null) {
        int added_len = ((added == null) ? 0 : added.Count);
        int updated_len = ((changed == null) ? 0 : changed.Count);
        int deleted_len = ((removed == null) ? 0 : removed.Count);
        var array = new ApiNativeMethods.StreamUpdate[added_len + updated_len + deleted_len];
        int count = 0;
        var pinned_buffers = new List<GCHandle>(added_len + updated_len);
        try {
          if(added != null)
            foreach(var item in added) {
              uint key = rfqs_key(item);
              bool is_change = ((removed != null) && removed.Contains(key));
              if(is_change)
                removed.Remove(key);
              array[count++] = pack(item, is_change, pinned_buffers);
            }
          if(changed != null)
            foreach(var item in changed)
              array[count++] = pack(item, true, pinned_buffers);
          // Quote requests left in removed after merging are sent as REMOVE entries by key alone.
          if(removed != null)
            foreach(var item in removed)
              array[count++] = new ApiNativeMethods.StreamUpdate {
                type = ApiNativeMethods.ChangeType.REMOVE,
                key = (int)item,
                buffer_len = 0,
              };
          ApiNativeMethods.api_server_update_table(_table, array, count);
        } finally {
          foreach (var buffer in pinned_buffers)
            buffer.Free();
        }
      }
      public void append(briribex.co2.QuoteRequestMessage single) => publish(added: new List<briribex.co2.QuoteRequestMessage> { single });
    }
    /// <summary>
    /// Same batching as ProductsPublisher, for MiscEntry rows keyed by SecurityKey.
    /// </summary>
    protected struct MiscPublisher {
      readonly IntPtr _table;

      public MiscPublisher(IntPtr table) {
        _table = table;
      }
      ApiNativeMethods.StreamUpdate pack(MiscEntry item, bool is_change, List<GCHandle> pinned_buffers) {
        var encoded = item.ToByteArray();
        GCHandle handle = GCHandle.Alloc(encoded, GCHandleType.Pinned);
        pinned_buffers.Add(handle);
        return new ApiNativeMethods.StreamUpdate() {
          type = (is_change ? ApiNativeMethods.ChangeType.CHANGE : ApiNativeMethods.ChangeType.ADD),
          key = (int)misc_key(item),
          buffer_len = encoded.Length,
          buffer = handle.AddrOfPinnedObject(),
        };
      }
      public void publish(List<MiscEntry> added = null, HashSet<uint> removed = null, List<MiscEntry> changed = null) {
        int added_len = ((added == null) ? 0 : added.Count);
        int updated_len = ((changed == null) ? 0 : changed.Count);
        int deleted_len = ((removed == null) ? 0 : removed.Count);
        var array = new ApiNativeMethods.StreamUpdate[added_len + updated_len + deleted_len];
        int count = 0;
        var pinned_buffers = new List<GCHandle>(added_len + updated_len);
        try {
          if(added != null)
            foreach(var item in added) {
              uint key = misc_key(item);
              bool is_change = ((removed != null) && removed.Contains(key));
              if(is_change)
                removed.Remove(key);
              array[count++] = pack(item, is_change, pinned_buffers);
            }
          if(changed != null)
            foreach(var item in changed)
              array[count++] = pack(item, true, pinned_buffers);
          if(removed != null)
            foreach(var item in removed)
              array[count++] = new ApiNativeMethods.StreamUpdate {
                type = ApiNativeMethods.ChangeType.REMOVE,
                key = (int)item,
                buffer_len = 0,
              };
          ApiNativeMethods.api_server_update_table(_table, array, count);
        } finally {
          foreach (var buffer in pinned_buffers)
            buffer.Free();
        }
      }
      /// <summary>
      /// Single misc row sent as ADD through the same publish path.
      /// </summary>
      public void append(MiscEntry single) => publish(added: new List<MiscEntry> { single });
    }

    /// <summary>
    /// dispatch casts header.Method to this enum, so these numbers are the method ids requests
    /// carry; any other number falls to the default case.
    /// </summary>
    enum ServiceMethods : int {
      /// <summary>
      /// Ping uses -1, outside the 0 to 12 range of the service methods.
      /// </summary>
      SYS_PING = -1,
      /// <summary>
      /// PRODUCTS, SECURITIES, BOOKS, TRADES, RFQS and MISC are stream access checks answered by
      /// the allow_ methods; the GET_, IS_ENTITLED, SEARCH and SUBSCRIBE ids go to the abstract
      /// handlers.
      /// </summary>
      PRODUCTS = 0,
      SECURITIES = 1,
      GET_PRODUCTS = 2,
      GET_SECURITIES = 3,
      GET_MD = 4,
      GET_TRADES = 5,
      IS_ENTITLED = 6,
      BOOKS = 7,
      TRADES = 8,
      RFQS = 9,
      MISC = 10,
      SEARCH = 11,
      SUBSCRIBE = 12,
    }
  }
}
