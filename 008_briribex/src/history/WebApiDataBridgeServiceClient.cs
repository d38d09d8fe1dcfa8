using System;
using System.Threading.Tasks;
using briribex.api.core;

namespace briribex.history {
    /// <summary>
    /// Client of WebApiDataBridgeService (lib/api/services/WebApiDataBridgeService.proto); each operation number passed to the channel is the method's
    /// position in the service block, streams included.
    /// </summary>
    public sealed class WebApiDataBridgeService : IApiClient {
        private readonly ClientChannel _channel;

        private WebApiDataBridgeService(ClientChannel channel) {
            _channel = channel;
        }

        public void Dispose() {
            _channel.Dispose();
        }

        public Task<Result<ResolveSymbolsAndFutureResponse>> resolve_symbols_and_futures_async(ResolveSymbolsAndFuturesRequest request) {
            return _channel.send<ResolveSymbolsAndFuturesRequest, ResolveSymbolsAndFutureResponse>(0, request);
        }
        internal Task<Result<ResolveSymbolsAndFutureResponse>> resolve_symbols_and_futures_async(ResolveSymbolsAndFuturesRequestImmutable request) {
            return _channel.send<ResolveSymbolsAndFuturesRequestImmutable, ResolveSymbolsAndFutureResponse>(0, request);
        }

        public ResolveSymbolsAndFutureResponse resolve_symbols_and_futures(ResolveSymbolsAndFuturesRequest request) {
            if (_channel.is_sync_call_ok()) {
                return resolve_symbols_and_futures_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use resolve_symbols_and_futures_async instead.");
        }
        internal ResolveSymbolsAndFutureResponse resolve_symbols_and_futures(ResolveSymbolsAndFuturesRequestImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return resolve_symbols_and_futures_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use resolve_symbols_and_futures_async instead.");
        }

        public Task<Result<WebApiDataBridgeTimeBarsResponse>> get_time_bars_async(WebApiDataBridgeTimeBarsRequest request) {
            return _channel.send<WebApiDataBridgeTimeBarsRequest, WebApiDataBridgeTimeBarsResponse>(1, request);
        }
        internal Task<Result<WebApiDataBridgeTimeBarsResponse>> get_time_bars_async(WebApiDataBridgeTimeBarsRequestImmutable request) {
            return _channel.send<WebApiDataBridgeTimeBarsRequestImmutable, WebApiDataBridgeTimeBarsResponse>(1, request);
        }

        public WebApiDataBridgeTimeBarsResponse get_time_bars(WebApiDataBridgeTimeBarsRequest request) {
            if (_channel.is_sync_call_ok()) {
                return get_time_bars_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use get_time_bars_async instead.");
        }
        internal WebApiDataBridgeTimeBarsResponse get_time_bars(WebApiDataBridgeTimeBarsRequestImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return get_time_bars_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use get_time_bars_async instead.");
        }
    }
}
