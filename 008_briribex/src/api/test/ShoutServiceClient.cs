using System;
using System.Threading.Tasks;
using briribex.api.core;

namespace briribex.api.test {
    /// <summary>
    /// Client of ShoutService (lib/api/services/HelloService.proto); each operation number passed to the channel is the method's
    /// position in the service block, streams included.
    /// </summary>
    public sealed class ShoutService : IApiClient {
        private readonly ClientChannel _channel;

        private ShoutService(ClientChannel channel) {
            _channel = channel;
        }

        public void Dispose() {
            _channel.Dispose();
        }

        public Task<Result<ShoutResponse>> upper_async(ShoutRequest request) {
            return _channel.send<ShoutRequest, ShoutResponse>(0, request);
        }
        internal Task<Result<ShoutResponse>> upper_async(ShoutRequestImmutable request) {
            return _channel.send<ShoutRequestImmutable, ShoutResponse>(0, request);
        }

        public ShoutResponse upper(ShoutRequest request) {
            if (_channel.is_sync_call_ok()) {
                return upper_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use upper_async instead.");
        }
        internal ShoutResponse upper(ShoutRequestImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return upper_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use upper_async instead.");
        }
    }
}
