using System;
using System.Threading.Tasks;
using briribex.api.core;

namespace briribex.api.md {
    /// <summary>
    /// Client of WebApiDataService (lib/api/services/WebApiDataService.proto); each operation number passed to the channel is the method's
    /// position in the service block, streams included.
    /// </summary>
    public sealed class WebApiDataService : IApiClient {
        private readonly ClientChannel _channel;

        private WebApiDataService(ClientChannel channel) {
            _channel = channel;
        }

        public void Dispose() {
            _channel.Dispose();
        }

        public Task<Result<VolumeDistributionResponse>> get_volume_distribution_async(VolumeDistributionRequest request) {
            return _channel.send<VolumeDistributionRequest, VolumeDistributionResponse>(0, request);
        }
        internal Task<Result<VolumeDistributionResponse>> get_volume_distribution_async(VolumeDistributionRequestImmutable request) {
            return _channel.send<VolumeDistributionRequestImmutable, VolumeDistributionResponse>(0, request);
        }

        public VolumeDistributionResponse get_volume_distribution(VolumeDistributionRequest request) {
            if (_channel.is_sync_call_ok()) {
                return get_volume_distribution_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use get_volume_distribution_async instead.");
        }
        internal VolumeDistributionResponse get_volume_distribution(VolumeDistributionRequestImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return get_volume_distribution_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use get_volume_distribution_async instead.");
        }

        public Task<Result<SessionScheduleResponse>> get_session_schedule_async(SessionScheduleRequest request) {
            return _channel.send<SessionScheduleRequest, SessionScheduleResponse>(1, request);
        }
        internal Task<Result<SessionScheduleResponse>> get_session_schedule_async(SessionScheduleRequestImmutable request) {
            return _channel.send<SessionScheduleRequestImmutable, SessionScheduleResponse>(1, request);
        }

        public SessionScheduleResponse get_session_schedule(SessionScheduleRequest request) {
            if (_channel.is_sync_call_ok()) {
                return get_session_schedule_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use get_session_schedule_async instead.");
        }
        internal SessionScheduleResponse get_session_schedule(SessionScheduleRequestImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return get_session_schedule_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use get_session_schedule_async instead.");
        }

        public Task<Result<OHLCSResponse>> get_ohlcs_async(OHLCSRequest request) {
            return _channel.send<OHLCSRequest, OHLCSResponse>(2, request);
        }
        internal Task<Result<OHLCSResponse>> get_ohlcs_async(OHLCSRequestImmutable request) {
            return _channel.send<OHLCSRequestImmutable, OHLCSResponse>(2, request);
        }

        public OHLCSResponse get_ohlcs(OHLCSRequest request) {
            if (_channel.is_sync_call_ok()) {
                return get_ohlcs_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use get_ohlcs_async instead.");
        }
        internal OHLCSResponse get_ohlcs(OHLCSRequestImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return get_ohlcs_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use get_ohlcs_async instead.");
        }

        public Task<Result<SymbolResolutionResponse>> get_symbol_async(SymbolResolutionRequest request) {
            return _channel.send<SymbolResolutionRequest, SymbolResolutionResponse>(3, request);
        }
        internal Task<Result<SymbolResolutionResponse>> get_symbol_async(SymbolResolutionRequestImmutable request) {
            return _channel.send<SymbolResolutionRequestImmutable, SymbolResolutionResponse>(3, request);
        }

        public SymbolResolutionResponse get_symbol(SymbolResolutionRequest request) {
            if (_channel.is_sync_call_ok()) {
                return get_symbol_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use get_symbol_async instead.");
        }
        internal SymbolResolutionResponse get_symbol(SymbolResolutionRequestImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return get_symbol_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use get_symbol_async instead.");
        }
    }
}
