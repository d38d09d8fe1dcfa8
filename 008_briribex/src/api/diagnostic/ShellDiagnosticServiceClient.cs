using System;
using System.Threading.Tasks;
using briribex.api.core;

namespace briribex.api.diagnostic {
    /// <summary>
    /// Client of ShellDiagnosticService (lib/api/services/ShellDiagnosticService.proto); each operation number passed to the channel is the method's
    /// position in the service block, streams included.
    /// </summary>
    public sealed class ShellDiagnosticService : IApiClient {
        private readonly ClientChannel _channel;

        private ShellDiagnosticService(ClientChannel channel) {
            _channel = channel;
        }

        public void Dispose() {
            _channel.Dispose();
        }

        public Task<Result<ShellScriptHostHandle>> create_async(global::briribex.api.VoidMessage request) {
            return _channel.send<global::briribex.api.VoidMessage, ShellScriptHostHandle>(0, request);
        }
        internal Task<Result<ShellScriptHostHandle>> create_async(global::briribex.api.VoidMessageImmutable request) {
            return _channel.send<global::briribex.api.VoidMessageImmutable, ShellScriptHostHandle>(0, request);
        }

        public ShellScriptHostHandle create(global::briribex.api.VoidMessage request) {
            if (_channel.is_sync_call_ok()) {
                return create_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use create_async instead.");
        }
        internal ShellScriptHostHandle create(global::briribex.api.VoidMessageImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return create_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use create_async instead.");
        }
    }
}
