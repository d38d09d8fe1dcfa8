// Stand-in for the back end's ShellLatencyService: ping answers with the buffer it was sent (the shell measures the
// round trip); report takes a shell's report and keeps the latest per host. The clock stream holds one Tick, a new one
// (the next key, the libspark clock's time in ns) every second, which a shell echoes back through report.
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
        ClockPublisher _clock;
        readonly System.Threading.Timer _ticker;
        int _tick;

        public ShellLatencyService(ServiceContext context, Store store) : base(context)
        {
            _store = store;
            _clock = make_clock_publisher();
            _ticker = new System.Threading.Timer(_ => tick(), null, 0, 1000);
        }

        void tick()
        {
            lock (_reports)
            {
                _tick++;
                var next = new List<Tick> { new Tick { Key = _tick, Timestamp = briribex.utils.BRIRIBEXNativeMethods.ll_now() } };
                _clock.publish(added: next, removed: _tick > 1 ? new HashSet<int> { _tick - 1 } : null);
            }
        }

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
