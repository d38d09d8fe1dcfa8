using System;
using System.Threading.Tasks;
using briribex.api.core;

namespace briribex.api.synthetic {
    /// <summary>
    /// Client of SyntheticSecurityService (lib/api/services/SyntheticSecurityService.proto); each operation number passed to the channel is the method's
    /// position in the service block, streams included.
    /// </summary>
    public sealed class SyntheticSecurityService : IApiClient {
        private readonly ClientChannel _channel;

        private SyntheticSecurityService(ClientChannel channel) {
            _channel = channel;
        }

        public void Dispose() {
            _channel.Dispose();
        }

        public Task<Result<CreateResult>> create_synthetic_async(global::briribex.api.Security request) {
            return _channel.send<global::briribex.api.Security, CreateResult>(0, request);
        }
        internal Task<Result<CreateResult>> create_synthetic_async(global::briribex.api.SecurityImmutable request) {
            return _channel.send<global::briribex.api.SecurityImmutable, CreateResult>(0, request);
        }

        public CreateResult create_synthetic(global::briribex.api.Security request) {
            if (_channel.is_sync_call_ok()) {
                return create_synthetic_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use create_synthetic_async instead.");
        }
        internal CreateResult create_synthetic(global::briribex.api.SecurityImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return create_synthetic_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use create_synthetic_async instead.");
        }
    }
}
