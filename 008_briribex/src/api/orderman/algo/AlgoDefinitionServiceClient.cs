using System;
using System.Threading.Tasks;
using briribex.api.core;

namespace briribex.api.orderman.algo {
    /// <summary>
    /// Client of AlgoDefinitionService (lib/api/services/AlgoDefinitionService.proto); each operation number passed to the channel is the method's
    /// position in the service block, streams included.
    /// </summary>
    public sealed class AlgoDefinitionService : IApiClient {
        private readonly ClientChannel _channel;

        private AlgoDefinitionService(ClientChannel channel) {
            _channel = channel;
        }

        public void Dispose() {
            _channel.Dispose();
        }

        public Task<Result<Schema>> get_schema_async(global::briribex.api.VoidMessage request) {
            return _channel.send<global::briribex.api.VoidMessage, Schema>(0, request);
        }
        internal Task<Result<Schema>> get_schema_async(global::briribex.api.VoidMessageImmutable request) {
            return _channel.send<global::briribex.api.VoidMessageImmutable, Schema>(0, request);
        }

        public Schema get_schema(global::briribex.api.VoidMessage request) {
            if (_channel.is_sync_call_ok()) {
                return get_schema_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use get_schema_async instead.");
        }
        internal Schema get_schema(global::briribex.api.VoidMessageImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return get_schema_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use get_schema_async instead.");
        }

        public Task<Result<AlgoDefinitionUpdateResponse>> save_algo_definition_async(AlgoDefinitionUpdateRequest request) {
            return _channel.send<AlgoDefinitionUpdateRequest, AlgoDefinitionUpdateResponse>(1, request);
        }
        internal Task<Result<AlgoDefinitionUpdateResponse>> save_algo_definition_async(AlgoDefinitionUpdateRequestImmutable request) {
            return _channel.send<AlgoDefinitionUpdateRequestImmutable, AlgoDefinitionUpdateResponse>(1, request);
        }

        public AlgoDefinitionUpdateResponse save_algo_definition(AlgoDefinitionUpdateRequest request) {
            if (_channel.is_sync_call_ok()) {
                return save_algo_definition_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use save_algo_definition_async instead.");
        }
        internal AlgoDefinitionUpdateResponse save_algo_definition(AlgoDefinitionUpdateRequestImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return save_algo_definition_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use save_algo_definition_async instead.");
        }

        public Task<Result<AlgoDefinitionRemoveResponse>> remove_algo_definition_async(AlgoDefinitionRemoveRequest request) {
            return _channel.send<AlgoDefinitionRemoveRequest, AlgoDefinitionRemoveResponse>(2, request);
        }
        internal Task<Result<AlgoDefinitionRemoveResponse>> remove_algo_definition_async(AlgoDefinitionRemoveRequestImmutable request) {
            return _channel.send<AlgoDefinitionRemoveRequestImmutable, AlgoDefinitionRemoveResponse>(2, request);
        }

        public AlgoDefinitionRemoveResponse remove_algo_definition(AlgoDefinitionRemoveRequest request) {
            if (_channel.is_sync_call_ok()) {
                return remove_algo_definition_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use remove_algo_definition_async instead.");
        }
        internal AlgoDefinitionRemoveResponse remove_algo_definition(AlgoDefinitionRemoveRequestImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return remove_algo_definition_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use remove_algo_definition_async instead.");
        }

        public IObservable<Update<AlgoDefinitionRecord, uint>> subscribe_algo_definitions(string qualifier = null) {
            return _channel.subscribe<AlgoDefinitionRecord, AlgoDefinitionRecord>(3, "algo_definitions", qualifier, AlgoDefinitionRecord.Parser, a => a)
                .reconstitute(key);
        }

        public IObservable<Update<AlgoDefinitionRecordImmutable, uint>> subscribei_algo_definitions(string qualifier = null) {
            return _channel.subscribe<AlgoDefinitionRecord, AlgoDefinitionRecordImmutable>(3, "algo_definitions", qualifier, AlgoDefinitionRecord.Parser, a => (AlgoDefinitionRecordImmutable)a)
                .reconstitute(key);
        }

        public IObservable<Update<AlgoOrderRecord, string>> subscribe_algo_orders(string qualifier = null) {
            return _channel.subscribe<AlgoOrderRecord, AlgoOrderRecord>(4, "algo_orders", qualifier, AlgoOrderRecord.Parser, a => a)
                .reconstitute(key);
        }

        public IObservable<Update<AlgoOrderRecordImmutable, string>> subscribei_algo_orders(string qualifier = null) {
            return _channel.subscribe<AlgoOrderRecord, AlgoOrderRecordImmutable>(4, "algo_orders", qualifier, AlgoOrderRecord.Parser, a => (AlgoOrderRecordImmutable)a)
                .reconstitute(key);
        }

        private static uint key(AlgoDefinitionRecord row) { return row.Key; }
        private static uint key(AlgoDefinitionRecordImmutable row) { return row.Key; }
        private static string key(AlgoOrderRecord row) { return row.Name; }
        private static string key(AlgoOrderRecordImmutable row) { return row.Name; }
    }
}
