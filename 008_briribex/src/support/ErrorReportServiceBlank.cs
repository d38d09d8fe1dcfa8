/*
 * Exposes one call, send_report, for a service registered as "ErrorReportService", and forwards
 * each request to an abstract send_report that a subclass implements. call_method waits for the
 * returned task to complete and maps it to a single Result marked Last: success carries the
 * ErrorResponse, while a faulted or canceled task gives GenericError. A synchronous throw also
 * gives GenericError, reported through the same callback.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Google.Protobuf;
using briribex.api;
using briribex.api.core;
using briribex.zalsator;
namespace briribex.support
{
    abstract class ErrorReportServiceBlank : ServiceBase
    {
        /// <summary>
        /// The index 0 here is the case label that call_method switches on.
        /// </summary>
        static readonly MethodDescriptor send_report_desc = new MethodDescriptor{ name="send_report", index=0, param=ErrorReport.Descriptor, result=ErrorResponse.Descriptor };
        static readonly MethodDescriptor[] _methods = { send_report_desc };

        protected ErrorReportServiceBlank(ServiceContext sc, string qualifier="") : base (sc, "ErrorReportService", qualifier, _methods) { }
        public override void call_method(uint req_id, ServiceKey service, MethodDescriptor method, IMessage param, Action<Result> callback)
        {
            switch (method.index)
            {
            case 0: //send_report
                try
                {
                    send_report(param as ErrorReport)
                    .ContinueWith( (Task<ErrorResponse> t) => {
                        var result = new Result{ status=ErrorCode.Success, stream_status=StreamStatus.Last};
                        if (t.Status == TaskStatus.RanToCompletion) {
                            result.values.Add(t.Result);
                        } else {
                            result.status = ErrorCode.GenericError;
                            var ex = t.Exception;
                            // Only the first inner exception's message is passed on; a canceled
                            // task leaves error_msg empty.
                            if (ex != null && ex.InnerExceptions.Count > 0) result.error_msg = ex.InnerExceptions[0].Message;
                        }
                        callback(result);
                    });
                }
                catch (Exception e)
                {
                    var result = new Result{ status=ErrorCode.GenericError, stream_status=StreamStatus.Last, error_msg = e.Message};
                    callback(result);
                }
                break;
            }
        }
        /// <summary>
        /// The body is empty, so a cancel request changes nothing; a pending send_report task still
        /// completes and still invokes its callback.
        /// </summary>
        public override void cancel_call(uint req_id, ServiceKey service, MethodDescriptor method)
        {
        }

        public abstract Task<ErrorResponse> send_report(ErrorReport request); // single result, promise
    }
}
