using System;
using System.Threading.Tasks;
using briribex.api.core;

namespace briribex.api.test {
    /// <summary>
    /// Client of HelloService (lib/api/services/HelloService.proto); each operation number passed to the channel is the method's
    /// position in the service block, streams included.
    /// </summary>
    public sealed class HelloService : IApiClient {
        private readonly ClientChannel _channel;

        private HelloService(ClientChannel channel) {
            _channel = channel;
        }

        public void Dispose() {
            _channel.Dispose();
        }

        public Task<Result<HelloResponse>> say_hello_async(HelloRequest request) {
            return _channel.send<HelloRequest, HelloResponse>(0, request);
        }
        internal Task<Result<HelloResponse>> say_hello_async(HelloRequestImmutable request) {
            return _channel.send<HelloRequestImmutable, HelloResponse>(0, request);
        }

        public HelloResponse say_hello(HelloRequest request) {
            if (_channel.is_sync_call_ok()) {
                return say_hello_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use say_hello_async instead.");
        }
        internal HelloResponse say_hello(HelloRequestImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return say_hello_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use say_hello_async instead.");
        }

        public IObservable<Update<HelloLog, string>> subscribe_greetings(string qualifier = null) {
            return _channel.subscribe<HelloLog, HelloLog>(1, "greetings", qualifier, HelloLog.Parser, a => a)
                .reconstitute(key);
        }

        public IObservable<Update<HelloLogImmutable, string>> subscribei_greetings(string qualifier = null) {
            return _channel.subscribe<HelloLog, HelloLogImmutable>(1, "greetings", qualifier, HelloLog.Parser, a => (HelloLogImmutable)a)
                .reconstitute(key);
        }

        public Task<Result<HelloResponse>> yell_hello_async(HelloRequest request) {
            return _channel.send<HelloRequest, HelloResponse>(2, request);
        }
        internal Task<Result<HelloResponse>> yell_hello_async(HelloRequestImmutable request) {
            return _channel.send<HelloRequestImmutable, HelloResponse>(2, request);
        }

        public HelloResponse yell_hello(HelloRequest request) {
            if (_channel.is_sync_call_ok()) {
                return yell_hello_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use yell_hello_async instead.");
        }
        internal HelloResponse yell_hello(HelloRequestImmutable request) {
            if (_channel.is_sync_call_ok()) {
                return yell_hello_async(request).Result.value;
            }
            throw new ApiException("API blocking call cannot be made on this thread. Please use yell_hello_async instead.");
        }

        public IObservable<Update<HelloName, string>> subscribe_names(string qualifier = null) {
            return _channel.subscribe<HelloName, HelloName>(3, "names", qualifier, HelloName.Parser, a => a)
                .reconstitute(key);
        }

        private static string key(HelloLog row) { return row.Myid; }
        private static string key(HelloLogImmutable row) { return row.Myid; }
        private static string key(HelloName row) { return row.Name; }
    }
}
