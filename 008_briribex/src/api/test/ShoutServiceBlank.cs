/*
 * Declares the abstract base for ShoutService, whose single method, upper, is dispatched at index
 * 0. The outcome of its task is wrapped in one Result, marked Last, and handed to the caller's
 * callback.
 */
using System;
using System.Threading.Tasks;
using briribex.api.core;
using briribex.zalsator;
using NLog;
using Google.Protobuf;
using Google.Protobuf.Collections;
using static briribex.zalsator.ErrorCode;
using static briribex.zalsator.StreamStatus;

namespace briribex.api.test {
    abstract class ShoutServiceBlank : ServiceBase {
        public abstract Task<ShoutResponse> upper(ShoutRequest request);

        /// <summary>
        /// The service is registered as "ShoutService" with the optional qualifier and _methods as
        /// its method table.
        /// </summary>
        protected ShoutServiceBlank(ServiceContext sc, string qualifier = "" ) : base(sc, "ShoutService", qualifier, _methods) {}

        public override void call_method(uint req_id, ServiceKey service, MethodDescriptor method, IMessage param, Action<Result> callback) {
            switch (method.index) {
                case 0:
                    // Synchronous throws from upper are caught below and reported as GenericError.
                    // A faulted task is reported in the continuation with its first inner
                    // exception's message, and a cancelled one with no message.
                    try {
                        upper(param as ShoutRequest)
                        .ContinueWith(t => {
                            var res = new Result { status = Success, stream_status = Last };
                            if(t.Status == TaskStatus.RanToCompletion) {
                                res.values.Add(t.Result);
                            } else {
                                res.status = GenericError;
                                var e = t.Exception;
                                if(e != null && e.InnerExceptions.Count > 0) {
                                    res.error_msg = e.InnerExceptions[0].Message;
                                }
                            }
                            callback(res);
                        });
                    } catch (Exception e) {
                        var res = new Result { status = GenericError, stream_status = Last, error_msg = e.Message };
                        callback(res);
                    }
                    break;
            }
        }

        /// <summary>
        /// Empty because upper is a one-shot call with no subscription to release.
        /// </summary>
        public override void cancel_call(uint req_id, ServiceKey service, MethodDescriptor method) {
        }

        static readonly MethodDescriptor upper_desc = new MethodDescriptor { name = "upper", index = 0, param = ShoutRequest.Descriptor, result = ShoutResponse.Descriptor };
        /// <summary>
        /// upper_desc must sit at position 0 to match its index and the case in call_method. It is
        /// declared after the descriptor so the static initializer finds it already set.
        /// </summary>
        static readonly MethodDescriptor[] _methods = new[] { upper_desc };
    }
}
