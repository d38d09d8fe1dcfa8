using System;
using System.Threading.Tasks;
using briribex.api.core;

namespace briribex.api.position {
    /// <summary>
    /// Client of BasePositionService (lib/api/services/BasePositionService.proto); each operation number passed to the channel is the method's
    /// position in the service block, streams included.
    /// </summary>
    public sealed class BasePositionService : IApiClient {
        private readonly ClientChannel _channel;

        private BasePositionService(ClientChannel channel) {
            _channel = channel;
        }

        public void Dispose() {
            _channel.Dispose();
        }

        public Task<Result<GMI_ParseResult>> parse_gmi_csv_async(GMI_CSVBlock request) {
            return _channel.send<GMI_CSVBlock, GMI_ParseResult>(0, request);
        }
        internal Task<Result<GMI_ParseResult>> parse_gmi_csv_async(GMI_CSVBlockImmutable request) {
            return _channel.send<GMI_CSVBlockImmutable, GMI_ParseResult>(0, request);
        }

        public GMI_ParseResult parse_gmi_csv(GMI_CSVBlock request) {
            if (_channel.is_sync_call_ok()) {
                return parse_gmi_csv_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use parse_gmi_csv_async instead.");
        }
        internal GMI_ParseResult parse_gmi_csv(GMI_CSVBlockImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return parse_gmi_csv_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use parse_gmi_csv_async instead.");
        }

        public IObservable<Update<Statement, string>> subscribe_statements(string qualifier = null) {
            return _channel.subscribe<Statement, Statement>(1, "statements", qualifier, Statement.Parser, a => a)
                .reconstitute(key);
        }

        public IObservable<Update<StatementImmutable, string>> subscribei_statements(string qualifier = null) {
            return _channel.subscribe<Statement, StatementImmutable>(1, "statements", qualifier, Statement.Parser, a => (StatementImmutable)a)
                .reconstitute(key);
        }

        private static string key(Statement row) { return row.SourceId; }
        private static string key(StatementImmutable row) { return row.SourceId; }
    }
}
