// Stand-in for the ShellBrowserService (the shell opens the URIs it is sent in its browser; the shell cannot run here),
// part of the back-end stand-in sparkd: takes absolute http, https and file URIs, keeps them in the order sent and
// notes each on sparkd's output; any other URI fails the call.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.browser;
using briribex.api.core;

namespace sparkd
{
    class ShellBrowserService : AuthenticatedShellBrowserServiceBase
    {
        readonly Store _store;
        readonly List<Uri> _opened = new List<Uri>();
        public ShellBrowserService(ServiceContext context, Store store) : base(context) { _store = store; }

        public override void dispatch(RequestHeader header, System.IO.Stream request, Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch);

        public override Task<URIResponse> open(AuthTokenImmutable? token, URIRequest request)
        {
            if (!Uri.TryCreate(request.Uri, UriKind.Absolute, out var uri) || !(uri.Scheme is "http" or "https" or "file"))
                throw new ArgumentException($"not an absolute http, https or file URI: '{request.Uri}'");
            lock (_opened)
            {
                _opened.Add(uri);
                Console.WriteLine($"sparkd: browser page {_opened.Count} opened: {uri}");
            }
            return Task.FromResult(new URIResponse());
        }
    }
}
