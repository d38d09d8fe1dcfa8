using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using briribex.api;
using briribex.api.core;
using briribex.support;
using briribex.view.controls;
using Google.Protobuf.WellKnownTypes;
using pelvario;
using pelvario.spark;
using pelvario.ui;

namespace briribex.spark
{
    /// <summary>
    /// Tells the user about failed service calls. A failure is logged and shown in a message box
    /// whose Support button opens a support request, as Help's "Report a Problem" does; the request
    /// goes to the back end's ErrorReportService.
    /// </summary>
    [Export]
    public class ErrorReporter : IDisposable
    {
        [ImportingConstructor]
        public ErrorReporter(IBus bus, ErrorReportService service, UserTuple user)
        {
            _service = service;
            _user = user;
            _dispose = bus.subscribe(SparkTags.Support).OnDispatcher()
                .Subscribe(note => show_support_request("Support request", note));
        }

        /// <summary>
        /// Logs the error and shows it on the application's dispatcher without waiting for the user.
        /// </summary>
        public void report_error(string message, string title, MessageBoxImage icon = MessageBoxImage.Error)
        {
            Log.Ui.Error($"{title}: {message}");
            Application.Current?.Dispatcher.BeginInvoke(new Action(async () =>
            {
                var pressed = await BRIRIBEXMessageBox.ShowAsync(message, title,
                    BRIRIBEXMessageBoxButtons.OK | BRIRIBEXMessageBoxButtons.Support, icon, true);
                if (pressed == BRIRIBEXMessageBoxButtons.Support)
                    show_support_request(title, message);
            }));
        }

        /// <summary>
        /// Runs the call and reports a failure, either of the call itself or one the response tells
        /// of (is_success false, error_message its text). The response is default when the call
        /// failed.
        /// </summary>
        public async Task<(TResponse response, bool success)> safe_execute<TResponse>(Func<Task<Result<TResponse>>> call,
            Func<TResponse, bool> is_success, Func<TResponse, string> error_message, string operation)
        {
            string error;
            var response = default(TResponse);
            try
            {
                var result = await call();
                if (!result.success)
                    error = result.error_message;
                else
                {
                    response = result.value;
                    error = is_success(response) ? null : error_message(response);
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            if (error == null) return (response, true);
            report_error(error, $"Error {operation}");
            return (response, false);
        }

        /// <summary>
        /// As safe_execute, giving what result makes of the response and the success.
        /// </summary>
        public async Task<T> safe_execute<TResponse, T>(Func<Task<Result<TResponse>>> call,
            Func<TResponse, bool> is_success, Func<TResponse, string> error_message,
            Func<TResponse, bool, T> result, string operation)
        {
            var (response, success) = await safe_execute(call, is_success, error_message, operation);
            return result(response, success);
        }

        /// <summary>
        /// Waits for all calls; select gives each call's result or its error text. The errors are
        /// reported together, e.g. "Synthetic: error creating synthetics".
        /// </summary>
        public async Task<(T result, string error)[]> safe_execute_batch<TResponse, T>(IEnumerable<Task<Result<TResponse>>> calls,
            Func<Result<TResponse>, (T result, string error)> select, string context_name, string operation_type)
        {
            var results = await Task.WhenAll(calls.Select(async call =>
            {
                try
                {
                    return select(await call);
                }
                catch (Exception e)
                {
                    return (default(T), e.Message);
                }
            }));
            var errors = results.Where(r => r.Item2 != null).Select(r => r.Item2).ToList();
            if (errors.Count > 0)
                report_error($"{errors.Count} of {results.Length} failed:\n{string.Join("\n", errors)}",
                    $"{context_name}: error {operation_type}");
            return results;
        }

        /// <summary>
        /// The report with the newest log file of this program (its last 256 KB) as its log.
        /// </summary>
        public static ErrorReportImmutable append_logs(ErrorReportImmutable report)
        {
            var name = Process.GetCurrentProcess().ProcessName;
            var newest = new DirectoryInfo(AppData.LogFolder).GetFiles(name + "-*.log")
                .OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault();
            if (newest == null) return report;
            using (var stream = new FileStream(newest.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Seek(Math.Max(0, stream.Length - _log_tail), SeekOrigin.Begin);
                return report.with(log: new StreamReader(stream).ReadToEnd());
            }
        }

        void show_support_request(string title, string message)
        {
            SupportRequestWindow.Show(_service, new ErrorReportImmutable(new ErrorReport
            {
                Timestamp = Timestamp.FromDateTime(DateTime.UtcNow),
                User = _user.name ?? "",
                ErrorTitle = title ?? "",
                ErrorMessage = message ?? ""
            }));
        }

        public void Dispose() => Disposable.dispose(ref _dispose);

        const int _log_tail = 256 * 1024;
        readonly ErrorReportService _service;
        readonly UserTuple _user;
        IDisposable _dispose;
    }
}
