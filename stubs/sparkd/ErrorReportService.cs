// Stand-in for the back end's ErrorReportService, part of the back-end stand-in sparkd: keeps the error reports users
// send (the support request of the shell) in memory, stamped with the time they came and, when the report names no
// user, the sender's login; each is noted on sparkd's output with its number, user, title and attachments.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.support;
using Google.Protobuf.WellKnownTypes;

namespace sparkd
{
    class ErrorReportService : AuthenticatedErrorReportServiceBase
    {
        readonly Store _store;
        readonly List<ErrorReport> _reports = new List<ErrorReport>();
        public ErrorReportService(ServiceContext context, Store store) : base(context) { _store = store; }

        public override void dispatch(RequestHeader header, System.IO.Stream request, Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch);

        public override Task<ErrorResponse> send_report(AuthTokenImmutable? token, ErrorReport request)
        {
            var report = request.Clone();
            report.Timestamp ??= Timestamp.FromDateTime(DateTime.UtcNow);
            if (report.User == "") report.User = _store.user(token)?.Name ?? "";
            lock (_reports)
            {
                _reports.Add(report);
                Console.WriteLine($"sparkd: error report {_reports.Count} from '{report.User}': {report.ErrorTitle} ({report.Files.Count} files, {report.Files.Sum(f => f.Contents.Length) + report.Image.Length} bytes attached)");
            }
            return Task.FromResult(new ErrorResponse());
        }
    }
}
