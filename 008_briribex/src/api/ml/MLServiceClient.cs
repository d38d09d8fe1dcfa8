using System;
using System.Threading.Tasks;
using briribex.api.core;

namespace briribex.api.ml {
    /// <summary>
    /// Client of MLService (lib/api/services/MLService.proto); each operation number passed to the channel is the method's
    /// position in the service block, streams included.
    /// </summary>
    public sealed class MLService : IApiClient {
        private readonly ClientChannel _channel;

        private MLService(ClientChannel channel) {
            _channel = channel;
        }

        public void Dispose() {
            _channel.Dispose();
        }

        public IObservable<Update<FoundationalMLModel, string>> subscribe_foundational_model(string qualifier = null) {
            return _channel.subscribe<FoundationalMLModel, FoundationalMLModel>(0, "foundational_model", qualifier, FoundationalMLModel.Parser, a => a)
                .reconstitute(key);
        }

        public IObservable<Update<FoundationalMLModelImmutable, string>> subscribei_foundational_model(string qualifier = null) {
            return _channel.subscribe<FoundationalMLModel, FoundationalMLModelImmutable>(0, "foundational_model", qualifier, FoundationalMLModel.Parser, a => (FoundationalMLModelImmutable)a)
                .reconstitute(key);
        }

        public IObservable<Update<FineTunedMLModel, string>> subscribe_fine_tuned_model(string qualifier = null) {
            return _channel.subscribe<FineTunedMLModel, FineTunedMLModel>(1, "fine_tuned_model", qualifier, FineTunedMLModel.Parser, a => a)
                .reconstitute(key);
        }

        public IObservable<Update<FineTunedMLModelImmutable, string>> subscribei_fine_tuned_model(string qualifier = null) {
            return _channel.subscribe<FineTunedMLModel, FineTunedMLModelImmutable>(1, "fine_tuned_model", qualifier, FineTunedMLModel.Parser, a => (FineTunedMLModelImmutable)a)
                .reconstitute(key);
        }

        public IObservable<Update<FoundationalMLData, string>> subscribe_foundational_data(string qualifier = null) {
            return _channel.subscribe<FoundationalMLData, FoundationalMLData>(2, "foundational_data", qualifier, FoundationalMLData.Parser, a => a)
                .reconstitute(key);
        }

        public IObservable<Update<FoundationalMLDataImmutable, string>> subscribei_foundational_data(string qualifier = null) {
            return _channel.subscribe<FoundationalMLData, FoundationalMLDataImmutable>(2, "foundational_data", qualifier, FoundationalMLData.Parser, a => (FoundationalMLDataImmutable)a)
                .reconstitute(key);
        }

        private static string key(FoundationalMLModel row) { return row.StreamingKeySecurityDescAndName; }
        private static string key(FoundationalMLModelImmutable row) { return row.StreamingKeySecurityDescAndName; }
        private static string key(FineTunedMLModel row) { return row.StreamingKeySecurityDescAndName; }
        private static string key(FineTunedMLModelImmutable row) { return row.StreamingKeySecurityDescAndName; }
        private static string key(FoundationalMLData row) { return row.StreamingKeyProduct; }
        private static string key(FoundationalMLDataImmutable row) { return row.StreamingKeyProduct; }
    }
}
