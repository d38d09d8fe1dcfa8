/*
 * Sends persistence requests and a namespace subscription through one shared ClientChannel,
 * passing each operation to the channel with a fixed integer: 0 retrieve, 1 retrieve_all, 2
 * remove, 3 remove_all, 4 store, and 5 for the "ns" subscription. Each asynchronous method returns
 * the channel's task unchanged. Each blocking method first asks the channel whether a synchronous
 * call is allowed on the current thread, then waits on that task and unwraps its value, or
 * otherwise throws ApiException. The mutable and immutable request overloads of each operation use
 * the same integer, so both reach the same remote operation.
 */
using System;
using System.Threading.Tasks;
using briribex.api.core;

namespace briribex.api.persistence {
    public sealed class PersistenceService : IApiClient {
        /// <summary>
        /// The only state the service holds; every operation goes through it, and Dispose disposes
        /// it.
        /// </summary>
        private readonly ClientChannel _channel;

        /// <summary>
        /// The constructor is private, so instances can only be created from inside this class.
        /// </summary>
        private PersistenceService(ClientChannel channel) {
            _channel = channel;
        }

        public void Dispose() {
            _channel.Dispose();
        }

        /// <summary>
        /// Operation 0 is shared with the internal immutable overload below, so changing the number
        /// here means changing it there too.
        /// </summary>
        public Task<Result<RetrieveResponse>> retrieve_async(RetrieveRequest request) {
            return _channel.send<RetrieveRequest, RetrieveResponse>(0, request);
        }
        // required internally else automatically using
        // retrieve_async(RetrieveRequestImmutable) during invocation
        internal Task<Result<RetrieveResponse>> retrieve_async(RetrieveRequestImmutable request) {
            return _channel.send<RetrieveRequestImmutable, RetrieveResponse>(0, request);
        }

        public RetrieveResponse retrieve(RetrieveRequest request) {
            // Reading Task.Result blocks the calling thread until the channel completes the call;
            // if the task faults, .NET rethrows the error wrapped in an AggregateException rather
            // than returning.
            if (_channel.is_sync_call_ok()) {
                // Only the value member of the channel's Result wrapper is handed back to the
                // caller.
                return retrieve_async(request).Result.value;
            }
            // The message names the asynchronous method to call instead, for threads where the
            // channel refuses blocking calls.
            throw new ApiException("API blocking call cannot be made on this thread. Please use retrieve_async instead.");
        }

        /// <summary>
        /// Same thread check and blocking wait as the public retrieve, for the immutable request
        /// type.
        /// </summary>
        internal RetrieveResponse retrieve(RetrieveRequestImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return retrieve_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use retrieve_async instead.");
        }

        /// <summary>
        /// Operation 1 replies with the same RetrieveResponse type that single retrieve uses.
        /// </summary>
        public Task<Result<RetrieveResponse>> retrieve_all_async(RetrieveAllRequest request) {
            return _channel.send<RetrieveAllRequest, RetrieveResponse>(1, request);
        }
        // required internally else automatically using
        // retrieve_all_async(RetrieveAllRequestImmutable) during invocation
        internal Task<Result<RetrieveResponse>> retrieve_all_async(RetrieveAllRequestImmutable request) {
            return _channel.send<RetrieveAllRequestImmutable, RetrieveResponse>(1, request);
        }

        public RetrieveResponse retrieve_all(RetrieveAllRequest request) {
            if (_channel.is_sync_call_ok()) {
                return retrieve_all_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use retrieve_all_async instead.");
        }

        internal RetrieveResponse retrieve_all(RetrieveAllRequestImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return retrieve_all_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use retrieve_all_async instead.");
        }

        /// <summary>
        /// Operation 2; the remove_all methods below reply with this same RemoveResponse type.
        /// </summary>
        public Task<Result<RemoveResponse>> remove_async(RemoveRequest request) {
            return _channel.send<RemoveRequest, RemoveResponse>(2, request);
        }
        // required internally else automatically using
        // remove_async(RemoveRequestImmutable) during invocation
        internal Task<Result<RemoveResponse>> remove_async(RemoveRequestImmutable request) {
            return _channel.send<RemoveRequestImmutable, RemoveResponse>(2, request);
        }

        public RemoveResponse remove(RemoveRequest request) {
            if (_channel.is_sync_call_ok()) {
                return remove_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use remove_async instead.");
        }

        internal RemoveResponse remove(RemoveRequestImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return remove_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use remove_async instead.");
        }

        /// <summary>
        /// Operation 3, sharing the RemoveResponse type with remove.
        /// </summary>
        public Task<Result<RemoveResponse>> remove_all_async(RemoveAllRequest request) {
            return _channel.send<RemoveAllRequest, RemoveResponse>(3, request);
        }
        // required internally else automatically using
        // remove_all_async(RemoveAllRequestImmutable) during invocation
        internal Task<Result<RemoveResponse>> remove_all_async(RemoveAllRequestImmutable request) {
            return _channel.send<RemoveAllRequestImmutable, RemoveResponse>(3, request);
        }

        public RemoveResponse remove_all(RemoveAllRequest request) {
            if (_channel.is_sync_call_ok()) {
                return remove_all_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use remove_all_async instead.");
        }

        internal RemoveResponse remove_all(RemoveAllRequestImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return remove_all_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use remove_all_async instead.");
        }

        /// <summary>
        /// Operation 4, the only operation here that replies with StoreResponse.
        /// </summary>
        public Task<Result<StoreResponse>> store_async(StoreRequest request) {
            return _channel.send<StoreRequest, StoreResponse>(4, request);
        }
        // required internally else automatically using
        // store_async(StoreRequestImmutable) during invocation
        internal Task<Result<StoreResponse>> store_async(StoreRequestImmutable request) {
            return _channel.send<StoreRequestImmutable, StoreResponse>(4, request);
        }

        public StoreResponse store(StoreRequest request) {
            if (_channel.is_sync_call_ok()) {
                return store_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use store_async instead.");
        }

        internal StoreResponse store(StoreRequestImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return store_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use store_async instead.");
        }

        /// <summary>
        /// Subscribes with operation 5 to topic "ns", passing the optional qualifier through
        /// unchanged even when null. Each payload is decoded with Record.Parser and passed on as
        /// is, and reconstitute groups the updates by each record's Key string.
        /// </summary>
        public IObservable<Update<Record, string>> subscribe_ns(string qualifier = null) {
            return _channel.subscribe<Record, Record>(5, "ns", qualifier, Record.Parser, a => a)
                .reconstitute(key);
        }

        public IObservable<Update<RecordImmutable, string>> subscribei_ns(string qualifier = null) {
            // Still decodes the wire payload as Record, then converts each one with immutable()
            // before the updates are keyed.
            return _channel.subscribe<Record, RecordImmutable>(5, "ns", qualifier, Record.Parser, a => a.immutable())
                .reconstitute(key);
        }

        /// <summary>
        /// The two key overloads let the method group passed to reconstitute bind to whichever
        /// element type the stream carries.
        /// </summary>
        private static string key(Record row) { return row.Key; }
        private static string key(RecordImmutable row) { return row.Key; }
    }
}
