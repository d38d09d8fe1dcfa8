/*
 * Wraps a ClientChannel so that each order-management operation becomes a numbered request, and
 * two record streams become keyed subscriptions. Every unary operation has an async form that
 * returns the channel's Task<Result<T>> and a blocking form that waits on that task only when the
 * channel allows a synchronous call. Mutable and immutable request types share one call number, so
 * both overloads reach the same remote operation. The order and fill streams use numbers 9 and 10
 * and pass through reconstitute with a per-row key. The instance holds one channel for all calls
 * and disposes it in Dispose.
 */
using System;
using System.Reactive.Linq;
using briribex.api.core;
using Google.Protobuf.WellKnownTypes;

namespace briribex.api.orderman
{
    public sealed class TestOrderService : IApiClient, IDisposable
    {
        /// <summary>
        /// The single channel behind every request and subscription of this instance; Dispose
        /// releases it, so nothing here may be used afterwards.
        /// </summary>
        private readonly ClientChannel _channel;
        /// <summary>
        /// The constructor is private, so code outside this class cannot create an instance with
        /// new. The channel is stored without a null check, so a null channel fails only at the
        /// first call or at Dispose.
        /// </summary>
        private TestOrderService(ClientChannel channel)
        {
            _channel = channel;
        }

        /// <summary>
        /// Forwards disposal to the channel. Calling Dispose twice forwards twice, and later calls
        /// reach a disposed channel.
        /// </summary>
        public void Dispose()
        {
            _channel.Dispose();
        }

        /// <summary>
        /// Call number 0 selects this operation on the channel. The public VoidMessage overload
        /// below sends the same number, so the two request types differ only in their C# type.
        /// </summary>
        internal System.Threading.Tasks.Task<Result<Response>> wait_until_ready_async(VoidMessageImmutable request)
        {
            
            
            return _channel.send<VoidMessageImmutable, Response>(0, request);
        }
        public System.Threading.Tasks.Task<Result<Response>> wait_until_ready_async(VoidMessage request)
        {
            
            return _channel.send<VoidMessage, Response>(0, request);
            
        }
        
        /// <summary>
        /// Asks the channel first whether blocking is allowed on the current thread. If so, .Result
        /// blocks until the task completes and .value unwraps the payload. If the task faults,
        /// .Result rethrows wrapped in an AggregateException. Otherwise an ApiException tells the
        /// caller to use the async form, which avoids blocking a thread the channel has refused.
        /// </summary>
        internal Response wait_until_ready(VoidMessageImmutable request)
        {
            if(_channel.is_sync_call_ok())
                return wait_until_ready_async(request).Result.value;
            throw new ApiException($"API blocking call cannot be made on this thread. Please use wait_until_ready_async instead.");
        }
        /// <summary>
        /// Same guard-then-block pattern as the internal overload, taking the mutable VoidMessage.
        /// Every blocking method below repeats this pattern with its own async partner.
        /// </summary>
        public Response wait_until_ready (VoidMessage request)
        {
            if(_channel.is_sync_call_ok())
                return wait_until_ready_async(request).Result.value;
            throw new ApiException($"API blocking call cannot be made on this thread. Please use wait_until_ready_async instead.");
        }
        

        /// <summary>
        /// Call number 1. The unary operations use numbers 0 through 8 in the order they appear,
        /// and each number must match between its two overloads.
        /// </summary>
        internal System.Threading.Tasks.Task<Result<Response>> create_order_async(CreateImmutable request)
        {
            
            
            return _channel.send<CreateImmutable, Response>(1, request);
        }
        public System.Threading.Tasks.Task<Result<Response>> create_order_async(Create request)
        {
            
            return _channel.send<Create, Response>(1, request);
            
        }
        
        /// <summary>
        /// Blocking create: it throws ApiException instead of waiting when is_sync_call_ok returns
        /// false.
        /// </summary>
        internal Response create_order(CreateImmutable request)
        {
            if(_channel.is_sync_call_ok())
                return create_order_async(request).Result.value;
            throw new ApiException($"API blocking call cannot be made on this thread. Please use create_order_async instead.");
        }
        public Response create_order (Create request)
        {
            if(_channel.is_sync_call_ok())
                return create_order_async(request).Result.value;
            throw new ApiException($"API blocking call cannot be made on this thread. Please use create_order_async instead.");
        }
        

        /// <summary>
        /// Call number 2, shared with the mutable Cancel overload.
        /// </summary>
        internal System.Threading.Tasks.Task<Result<Response>> cancel_order_async(CancelImmutable request)
        {
            
            
            return _channel.send<CancelImmutable, Response>(2, request);
        }
        public System.Threading.Tasks.Task<Result<Response>> cancel_order_async(Cancel request)
        {
            
            return _channel.send<Cancel, Response>(2, request);
            
        }
        
        /// <summary>
        /// Blocks on cancel_order_async only when the channel permits it on this thread.
        /// </summary>
        internal Response cancel_order(CancelImmutable request)
        {
            if(_channel.is_sync_call_ok())
                return cancel_order_async(request).Result.value;
            throw new ApiException($"API blocking call cannot be made on this thread. Please use cancel_order_async instead.");
        }
        public Response cancel_order (Cancel request)
        {
            if(_channel.is_sync_call_ok())
                return cancel_order_async(request).Result.value;
            throw new ApiException($"API blocking call cannot be made on this thread. Please use cancel_order_async instead.");
        }
        

        /// <summary>
        /// Call number 3. This Update is the request message type used with _channel.send, not the
        /// generic Update&lt;,&gt; type returned by the stream subscriptions.
        /// </summary>
        internal System.Threading.Tasks.Task<Result<Response>> update_order_async(UpdateImmutable request)
        {
            
            
            return _channel.send<UpdateImmutable, Response>(3, request);
        }
        public System.Threading.Tasks.Task<Result<Response>> update_order_async(Update request)
        {
            
            return _channel.send<Update, Response>(3, request);
            
        }
        
        /// <summary>
        /// Waits for the update reply when permitted. Otherwise it throws and names
        /// update_order_async as the alternative.
        /// </summary>
        internal Response update_order(UpdateImmutable request)
        {
            if(_channel.is_sync_call_ok())
                return update_order_async(request).Result.value;
            throw new ApiException($"API blocking call cannot be made on this thread. Please use update_order_async instead.");
        }
        public Response update_order (Update request)
        {
            if(_channel.is_sync_call_ok())
                return update_order_async(request).Result.value;
            throw new ApiException($"API blocking call cannot be made on this thread. Please use update_order_async instead.");
        }
        

        /// <summary>
        /// Call number 4, returning the same Response type as the create, cancel and update calls.
        /// </summary>
        internal System.Threading.Tasks.Task<Result<Response>> detach_order_async(DetachImmutable request)
        {
            
            
            return _channel.send<DetachImmutable, Response>(4, request);
        }
        public System.Threading.Tasks.Task<Result<Response>> detach_order_async(Detach request)
        {
            
            return _channel.send<Detach, Response>(4, request);
            
        }
        
        /// <summary>
        /// Blocking detach, guarded by is_sync_call_ok in the same way.
        /// </summary>
        internal Response detach_order(DetachImmutable request)
        {
            if(_channel.is_sync_call_ok())
                return detach_order_async(request).Result.value;
            throw new ApiException($"API blocking call cannot be made on this thread. Please use detach_order_async instead.");
        }
        public Response detach_order (Detach request)
        {
            if(_channel.is_sync_call_ok())
                return detach_order_async(request).Result.value;
            throw new ApiException($"API blocking call cannot be made on this thread. Please use detach_order_async instead.");
        }
        

        /// <summary>
        /// Call number 5. Unlike numbers 1 to 4, the reply type is RFQResponse, so the channel is
        /// asked to decode a different message.
        /// </summary>
        internal System.Threading.Tasks.Task<Result<RFQResponse>> send_rfq_async(RequestForQuoteImmutable request)
        {
            
            
            return _channel.send<RequestForQuoteImmutable, RFQResponse>(5, request);
        }
        public System.Threading.Tasks.Task<Result<RFQResponse>> send_rfq_async(RequestForQuote request)
        {
            
            return _channel.send<RequestForQuote, RFQResponse>(5, request);
            
        }
        
        /// <summary>
        /// Returns the RFQResponse payload after blocking, or throws when sync calls are not
        /// allowed here.
        /// </summary>
        internal RFQResponse send_rfq(RequestForQuoteImmutable request)
        {
            if(_channel.is_sync_call_ok())
                return send_rfq_async(request).Result.value;
            throw new ApiException($"API blocking call cannot be made on this thread. Please use send_rfq_async instead.");
        }
        public RFQResponse send_rfq (RequestForQuote request)
        {
            if(_channel.is_sync_call_ok())
                return send_rfq_async(request).Result.value;
            throw new ApiException($"API blocking call cannot be made on this thread. Please use send_rfq_async instead.");
        }
        

        /// <summary>
        /// Call number 6, sending a SecurityDefinitionRequest and decoding a UDSResponse.
        /// </summary>
        internal System.Threading.Tasks.Task<Result<UDSResponse>> create_uds_async(SecurityDefinitionRequestImmutable request)
        {
            
            
            return _channel.send<SecurityDefinitionRequestImmutable, UDSResponse>(6, request);
        }
        public System.Threading.Tasks.Task<Result<UDSResponse>> create_uds_async(SecurityDefinitionRequest request)
        {
            
            return _channel.send<SecurityDefinitionRequest, UDSResponse>(6, request);
            
        }
        
        /// <summary>
        /// Blocking form of create_uds_async with the usual thread guard.
        /// </summary>
        internal UDSResponse create_uds(SecurityDefinitionRequestImmutable request)
        {
            if(_channel.is_sync_call_ok())
                return create_uds_async(request).Result.value;
            throw new ApiException($"API blocking call cannot be made on this thread. Please use create_uds_async instead.");
        }
        public UDSResponse create_uds (SecurityDefinitionRequest request)
        {
            if(_channel.is_sync_call_ok())
                return create_uds_async(request).Result.value;
            throw new ApiException($"API blocking call cannot be made on this thread. Please use create_uds_async instead.");
        }
        

        /// <summary>
        /// Call number 7. It takes the empty VoidMessage as its request, like wait_until_ready and
        /// get_routes, and decodes RegisteredDynamicOrderTypes.
        /// </summary>
        internal System.Threading.Tasks.Task<Result<RegisteredDynamicOrderTypes>> get_registered_dynamic_order_types_async(VoidMessageImmutable request)
        {
            
            
            return _channel.send<VoidMessageImmutable, RegisteredDynamicOrderTypes>(7, request);
        }
        public System.Threading.Tasks.Task<Result<RegisteredDynamicOrderTypes>> get_registered_dynamic_order_types_async(VoidMessage request)
        {
            
            return _channel.send<VoidMessage, RegisteredDynamicOrderTypes>(7, request);
            
        }
        
        /// <summary>
        /// Blocks for the registered types when the channel permits; otherwise it throws
        /// ApiException.
        /// </summary>
        internal RegisteredDynamicOrderTypes get_registered_dynamic_order_types(VoidMessageImmutable request)
        {
            if(_channel.is_sync_call_ok())
                return get_registered_dynamic_order_types_async(request).Result.value;
            throw new ApiException($"API blocking call cannot be made on this thread. Please use get_registered_dynamic_order_types_async instead.");
        }
        public RegisteredDynamicOrderTypes get_registered_dynamic_order_types (VoidMessage request)
        {
            if(_channel.is_sync_call_ok())
                return get_registered_dynamic_order_types_async(request).Result.value;
            throw new ApiException($"API blocking call cannot be made on this thread. Please use get_registered_dynamic_order_types_async instead.");
        }
        

        /// <summary>
        /// Call number 8, the last unary number, returning Routes for a VoidMessage request.
        /// </summary>
        internal System.Threading.Tasks.Task<Result<Routes>> get_routes_async(VoidMessageImmutable request)
        {
            
            
            return _channel.send<VoidMessageImmutable, Routes>(8, request);
        }
        public System.Threading.Tasks.Task<Result<Routes>> get_routes_async(VoidMessage request)
        {
            
            return _channel.send<VoidMessage, Routes>(8, request);
            
        }
        
        /// <summary>
        /// Blocking wrapper for get_routes_async with the same guard.
        /// </summary>
        internal Routes get_routes(VoidMessageImmutable request)
        {
            if(_channel.is_sync_call_ok())
                return get_routes_async(request).Result.value;
            throw new ApiException($"API blocking call cannot be made on this thread. Please use get_routes_async instead.");
        }
        public Routes get_routes (VoidMessage request)
        {
            if(_channel.is_sync_call_ok())
                return get_routes_async(request).Result.value;
            throw new ApiException($"API blocking call cannot be made on this thread. Please use get_routes_async instead.");
        }
        

        /// <summary>
        /// Subscribes with number 9 and the stream name, passing qualifier through unchanged (null
        /// by default). Rows are parsed with OrderRecord.Parser and kept as-is by the identity
        /// projection. reconstitute then receives the key method group, which resolves to the
        /// OrderRecord overload returning a uint, so updates are keyed by the record's Key.
        /// </summary>
        public IObservable<Update<OrderRecord, uint>> subscribe_test_orders_stream(string qualifier = null)
        {
            return _channel.subscribe<OrderRecord, OrderRecord>(9, "test_orders_stream", qualifier, OrderRecord.Parser, (a) => a)
                .reconstitute(key);
        }
        /// <summary>
        /// Same stream, number and parser as above, but each parsed OrderRecord is converted to
        /// OrderRecordImmutable by an explicit cast. The key method group therefore resolves to the
        /// immutable overload.
        /// </summary>
        public IObservable<Update<OrderRecordImmutable, uint>> subscribei_test_orders_stream(string qualifier = null)
        {
            return _channel.subscribe<OrderRecord, OrderRecordImmutable>(9, "test_orders_stream", qualifier, OrderRecord.Parser, (a) => (OrderRecordImmutable)a)
                .reconstitute(key);
        }
        /// <summary>
        /// Key selectors for reconstitute. Overload resolution on the row type picks the matching
        /// one, and both read the same uint Key.
        /// </summary>
        private static uint key(OrderRecord row) => row.Key;
private static uint key(OrderRecordImmutable row) => row.Key;

        /// <summary>
        /// Subscribes with number 10 and the fills stream name, parsing rows with Fill.Parser.
        /// Updates are keyed by the string FillKey rather than a number, which is why the second
        /// type argument is string.
        /// </summary>
        public IObservable<Update<Fill, string>> subscribe_test_fills_stream(string qualifier = null)
        {
            return _channel.subscribe<Fill, Fill>(10, "test_fills_stream", qualifier, Fill.Parser, (a) => a)
                .reconstitute(key);
        }
        /// <summary>
        /// Immutable view of the fills stream. Each parsed Fill is cast to FillImmutable before
        /// reconstitute keys it.
        /// </summary>
        public IObservable<Update<FillImmutable, string>> subscribei_test_fills_stream(string qualifier = null)
        {
            return _channel.subscribe<Fill, FillImmutable>(10, "test_fills_stream", qualifier, Fill.Parser, (a) => (FillImmutable)a)
                .reconstitute(key);
        }
        /// <summary>
        /// String key selectors for fills. Fill and FillImmutable both use FillKey, so both
        /// subscriptions key rows the same way.
        /// </summary>
        private static string key(Fill row) => row.FillKey;
private static string key(FillImmutable row) => row.FillKey;

    }
}
