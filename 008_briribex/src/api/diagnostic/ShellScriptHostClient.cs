using System;
using System.Threading.Tasks;
using briribex.api.core;

namespace briribex.api.diagnostic {
    /// <summary>
    /// Client of ShellScriptHost (lib/api/services/ShellDiagnosticService.proto); each operation number passed to the channel is the method's
    /// position in the service block, streams included.
    /// </summary>
    public sealed class ShellScriptHost : IApiClient {
        private readonly ClientChannel _channel;

        private ShellScriptHost(ClientChannel channel) {
            _channel = channel;
        }

        public void Dispose() {
            _channel.Dispose();
        }

        public Task<Result<ScriptResultMessage>> run_async(ScriptLines request) {
            return _channel.send<ScriptLines, ScriptResultMessage>(0, request);
        }
        internal Task<Result<ScriptResultMessage>> run_async(ScriptLinesImmutable request) {
            return _channel.send<ScriptLinesImmutable, ScriptResultMessage>(0, request);
        }

        public ScriptResultMessage run(ScriptLines request) {
            if (_channel.is_sync_call_ok()) {
                return run_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use run_async instead.");
        }
        internal ScriptResultMessage run(ScriptLinesImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return run_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use run_async instead.");
        }

        public Task<Result<global::briribex.api.VoidMessage>> dispose_async(global::briribex.api.VoidMessage request) {
            return _channel.send<global::briribex.api.VoidMessage, global::briribex.api.VoidMessage>(1, request);
        }
        internal Task<Result<global::briribex.api.VoidMessage>> dispose_async(global::briribex.api.VoidMessageImmutable request) {
            return _channel.send<global::briribex.api.VoidMessageImmutable, global::briribex.api.VoidMessage>(1, request);
        }

        public global::briribex.api.VoidMessage dispose(global::briribex.api.VoidMessage request) {
            if (_channel.is_sync_call_ok()) {
                return dispose_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use dispose_async instead.");
        }
        internal global::briribex.api.VoidMessage dispose(global::briribex.api.VoidMessageImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return dispose_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use dispose_async instead.");
        }

        public IObservable<Update<ScriptLines, int>> subscribe_output(string qualifier = null) {
            return _channel.subscribe<ScriptLines, ScriptLines>(2, "output", qualifier, ScriptLines.Parser, a => a)
                .reconstitute(key);
        }

        public IObservable<Update<ScriptLinesImmutable, int>> subscribei_output(string qualifier = null) {
            return _channel.subscribe<ScriptLines, ScriptLinesImmutable>(2, "output", qualifier, ScriptLines.Parser, a => (ScriptLinesImmutable)a)
                .reconstitute(key);
        }

        private static int key(ScriptLines row) { return row.Id; }
        private static int key(ScriptLinesImmutable row) { return row.Id; }
    }
}
