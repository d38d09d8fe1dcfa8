using System;
using System.Threading.Tasks;
using briribex.api.core;

namespace briribex.api.orderman {
    /// <summary>
    /// Client of OrderService (lib/api/services/OrderService.proto); each operation number passed to the channel is the method's
    /// position in the service block, streams included.
    /// </summary>
    public sealed class OrderService : IApiClient, IDisposable {
        private readonly ClientChannel _channel;

        private OrderService(ClientChannel channel) {
            _channel = channel;
        }

        public void Dispose() {
            _channel.Dispose();
        }

        public Task<Result<Response>> wait_until_ready_async(global::briribex.api.VoidMessage request) {
            return _channel.send<global::briribex.api.VoidMessage, Response>(0, request);
        }
        internal Task<Result<Response>> wait_until_ready_async(global::briribex.api.VoidMessageImmutable request) {
            return _channel.send<global::briribex.api.VoidMessageImmutable, Response>(0, request);
        }

        public Response wait_until_ready(global::briribex.api.VoidMessage request) {
            if (_channel.is_sync_call_ok()) {
                return wait_until_ready_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use wait_until_ready_async instead.");
        }
        internal Response wait_until_ready(global::briribex.api.VoidMessageImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return wait_until_ready_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use wait_until_ready_async instead.");
        }

        public Task<Result<Response>> create_order_async(Create request) {
            return _channel.send<Create, Response>(1, request);
        }
        internal Task<Result<Response>> create_order_async(CreateImmutable request) {
            return _channel.send<CreateImmutable, Response>(1, request);
        }

        public Response create_order(Create request) {
            if (_channel.is_sync_call_ok()) {
                return create_order_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use create_order_async instead.");
        }
        internal Response create_order(CreateImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return create_order_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use create_order_async instead.");
        }

        public Task<Result<Response>> cancel_order_async(Cancel request) {
            return _channel.send<Cancel, Response>(2, request);
        }
        internal Task<Result<Response>> cancel_order_async(CancelImmutable request) {
            return _channel.send<CancelImmutable, Response>(2, request);
        }

        public Response cancel_order(Cancel request) {
            if (_channel.is_sync_call_ok()) {
                return cancel_order_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use cancel_order_async instead.");
        }
        internal Response cancel_order(CancelImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return cancel_order_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use cancel_order_async instead.");
        }

        public Task<Result<Response>> update_order_async(Update request) {
            return _channel.send<Update, Response>(3, request);
        }
        internal Task<Result<Response>> update_order_async(UpdateImmutable request) {
            return _channel.send<UpdateImmutable, Response>(3, request);
        }

        public Response update_order(Update request) {
            if (_channel.is_sync_call_ok()) {
                return update_order_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use update_order_async instead.");
        }
        internal Response update_order(UpdateImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return update_order_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use update_order_async instead.");
        }

        public Task<Result<Response>> detach_order_async(Detach request) {
            return _channel.send<Detach, Response>(4, request);
        }
        internal Task<Result<Response>> detach_order_async(DetachImmutable request) {
            return _channel.send<DetachImmutable, Response>(4, request);
        }

        public Response detach_order(Detach request) {
            if (_channel.is_sync_call_ok()) {
                return detach_order_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use detach_order_async instead.");
        }
        internal Response detach_order(DetachImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return detach_order_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use detach_order_async instead.");
        }

        public Task<Result<RFQResponse>> send_rfq_async(RequestForQuote request) {
            return _channel.send<RequestForQuote, RFQResponse>(5, request);
        }
        internal Task<Result<RFQResponse>> send_rfq_async(RequestForQuoteImmutable request) {
            return _channel.send<RequestForQuoteImmutable, RFQResponse>(5, request);
        }

        public RFQResponse send_rfq(RequestForQuote request) {
            if (_channel.is_sync_call_ok()) {
                return send_rfq_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use send_rfq_async instead.");
        }
        internal RFQResponse send_rfq(RequestForQuoteImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return send_rfq_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use send_rfq_async instead.");
        }

        public Task<Result<UDSResponse>> create_uds_async(SecurityDefinitionRequest request) {
            return _channel.send<SecurityDefinitionRequest, UDSResponse>(6, request);
        }
        internal Task<Result<UDSResponse>> create_uds_async(SecurityDefinitionRequestImmutable request) {
            return _channel.send<SecurityDefinitionRequestImmutable, UDSResponse>(6, request);
        }

        public UDSResponse create_uds(SecurityDefinitionRequest request) {
            if (_channel.is_sync_call_ok()) {
                return create_uds_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use create_uds_async instead.");
        }
        internal UDSResponse create_uds(SecurityDefinitionRequestImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return create_uds_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use create_uds_async instead.");
        }

        public Task<Result<RegisteredDynamicOrderTypes>> get_registered_dynamic_order_types_async(global::briribex.api.VoidMessage request) {
            return _channel.send<global::briribex.api.VoidMessage, RegisteredDynamicOrderTypes>(7, request);
        }
        internal Task<Result<RegisteredDynamicOrderTypes>> get_registered_dynamic_order_types_async(global::briribex.api.VoidMessageImmutable request) {
            return _channel.send<global::briribex.api.VoidMessageImmutable, RegisteredDynamicOrderTypes>(7, request);
        }

        public RegisteredDynamicOrderTypes get_registered_dynamic_order_types(global::briribex.api.VoidMessage request) {
            if (_channel.is_sync_call_ok()) {
                return get_registered_dynamic_order_types_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use get_registered_dynamic_order_types_async instead.");
        }
        internal RegisteredDynamicOrderTypes get_registered_dynamic_order_types(global::briribex.api.VoidMessageImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return get_registered_dynamic_order_types_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use get_registered_dynamic_order_types_async instead.");
        }

        public Task<Result<Routes>> get_routes_async(global::briribex.api.VoidMessage request) {
            return _channel.send<global::briribex.api.VoidMessage, Routes>(8, request);
        }
        internal Task<Result<Routes>> get_routes_async(global::briribex.api.VoidMessageImmutable request) {
            return _channel.send<global::briribex.api.VoidMessageImmutable, Routes>(8, request);
        }

        public Routes get_routes(global::briribex.api.VoidMessage request) {
            if (_channel.is_sync_call_ok()) {
                return get_routes_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use get_routes_async instead.");
        }
        internal Routes get_routes(global::briribex.api.VoidMessageImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return get_routes_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use get_routes_async instead.");
        }

        public Task<Result<ExeSlots>> get_exe_slots_async(global::briribex.api.VoidMessage request) {
            return _channel.send<global::briribex.api.VoidMessage, ExeSlots>(9, request);
        }
        internal Task<Result<ExeSlots>> get_exe_slots_async(global::briribex.api.VoidMessageImmutable request) {
            return _channel.send<global::briribex.api.VoidMessageImmutable, ExeSlots>(9, request);
        }

        public ExeSlots get_exe_slots(global::briribex.api.VoidMessage request) {
            if (_channel.is_sync_call_ok()) {
                return get_exe_slots_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use get_exe_slots_async instead.");
        }
        internal ExeSlots get_exe_slots(global::briribex.api.VoidMessageImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return get_exe_slots_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use get_exe_slots_async instead.");
        }

        public IObservable<Update<OrderRecord, uint>> subscribe_orders(string qualifier = null) {
            return _channel.subscribe<OrderRecord, OrderRecord>(10, "orders", qualifier, OrderRecord.Parser, a => a)
                .reconstitute(key);
        }

        public IObservable<Update<OrderRecordImmutable, uint>> subscribei_orders(string qualifier = null) {
            return _channel.subscribe<OrderRecord, OrderRecordImmutable>(10, "orders", qualifier, OrderRecord.Parser, a => (OrderRecordImmutable)a)
                .reconstitute(key);
        }

        public IObservable<Update<Fill, string>> subscribe_fills(string qualifier = null) {
            return _channel.subscribe<Fill, Fill>(11, "fills", qualifier, Fill.Parser, a => a)
                .reconstitute(key);
        }

        public IObservable<Update<FillImmutable, string>> subscribei_fills(string qualifier = null) {
            return _channel.subscribe<Fill, FillImmutable>(11, "fills", qualifier, Fill.Parser, a => (FillImmutable)a)
                .reconstitute(key);
        }

        public IObservable<Update<BasePosition, string>> subscribe_base_positions(string qualifier = null) {
            return _channel.subscribe<BasePosition, BasePosition>(12, "base_positions", qualifier, BasePosition.Parser, a => a)
                .reconstitute(key);
        }

        public IObservable<Update<BasePositionImmutable, string>> subscribei_base_positions(string qualifier = null) {
            return _channel.subscribe<BasePosition, BasePositionImmutable>(12, "base_positions", qualifier, BasePosition.Parser, a => (BasePositionImmutable)a)
                .reconstitute(key);
        }

        private static uint key(OrderRecord row) { return row.Key; }
        private static uint key(OrderRecordImmutable row) { return row.Key; }
        private static string key(Fill row) { return row.FillKey; }
        private static string key(FillImmutable row) { return row.FillKey; }
        private static string key(BasePosition row) { return row.Key; }
        private static string key(BasePositionImmutable row) { return row.Key; }
    }
}
