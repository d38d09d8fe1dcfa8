// Stand-in for the back end's ShellLatencyService: ping answers with the buffer it was sent (the shell measures the
// round trip); report takes a shell's report and keeps the latest per host.
using System.Collections.Generic;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.metrics;

namespace sparkd
{
    class ShellLatencyService : AuthenticatedShellLatencyServiceBase
    {
        readonly Store _store;
        readonly Dictionary<string, Report> _reports = new Dictionary<string, Report>();
        public ShellLatencyService(ServiceContext context, Store store) : base(context) { _store = store; }

        public override void dispatch(RequestHeader header, System.IO.Stream request, System.Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch, 0);

        public override Task<BufferMessage> ping(AuthTokenImmutable? token, BufferMessage request) => Task.FromResult(request.Clone());

        public override Task<VoidMessage> report(AuthTokenImmutable? token, Report request)
        {
            lock (_reports) _reports[request.HostName] = request.Clone();
            return Task.FromResult(new VoidMessage());
        }
    }
}
