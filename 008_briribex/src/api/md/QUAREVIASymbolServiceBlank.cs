/*
 * Maps two one-shot request/response lookups onto the service dispatcher. call_method selects a
 * subclass's Task-returning method by descriptor index and, once the task finishes, sends exactly
 * one Result tagged Last that carries either the response or an error. Because each call completes
 * on its own, cancel_call takes no action.
 */
using System;
using System.Linq;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Threading.Tasks;
using NLog;
using Google.Protobuf;
using qi = briribex.zalsator;
using briribex.zalsator;

namespace briribex.api.md {
    abstract class QUAREVIASymbolServiceBlank : core.ServiceBase {
        public abstract Task<QUAREVIAContractResponse> get_quarevia_contract(QUAREVIAContractRequest request);
        public abstract Task<QUAREVIAFungibleComodityResponse> get_fungible_commodity(QUAREVIAFungibleComodityRequest request);
        protected QUAREVIASymbolServiceBlank(core.ServiceContext sc, string qualifier = "") : base(sc, "QUAREVIASymbolService", qualifier, _methods) { }

        public override void call_method(uint req_id, ServiceKey service, MethodDescriptor method, IMessage param, Action<Result> callback) {
            switch (method.index) {
                case 0:
                    try {
                        // The continuation runs for every task outcome, faulted and canceled
                        // included, so the callback is invoked once whether the lookup succeeds or
                        // fails.
                        this.get_quarevia_contract(param as QUAREVIAContractRequest).ContinueWith(t => {
                            // The status starts as Success and is overwritten below when the task
                            // did not run to completion.
                            var result = new Result { status = ErrorCode.Success, stream_status = StreamStatus.Last };
                            if (t.Status == TaskStatus.RanToCompletion) result.values.Add(t.Result);
                            else {
                                result.status = ErrorCode.GenericError;
                                // For a canceled task Exception is null, so the result reports
                                // GenericError with no error_msg; a faulted task reports only its
                                // first inner exception's message.
                                var err = t.Exception;
                                if (err != null && err.InnerExceptions.Count > 0) result.error_msg = err.InnerExceptions[0].Message;
                            }
                            callback(result);
                        });
                    }
                    catch (Exception err) {
                        // Covers a throw before a task is returned, for example from the subclass
                        // method itself; this also ends the call with Last.
                        var result = new Result {
                            status = ErrorCode.GenericError,
                            stream_status = StreamStatus.Last,
                            error_msg = err.Message
                        };
                        callback(result);
                    }
                    break;
                case 1:
                    try {
                        this.get_fungible_commodity(param as QUAREVIAFungibleComodityRequest).ContinueWith(t => {
                            var result = new Result { status = ErrorCode.Success, stream_status = StreamStatus.Last };
                            if (t.Status == TaskStatus.RanToCompletion) result.values.Add(t.Result);
                            else {
                                result.status = ErrorCode.GenericError;
                                var err = t.Exception;
                                if (err != null && err.InnerExceptions.Count > 0) result.error_msg = err.InnerExceptions[0].Message;
                            }
                            callback(result);
                        });
                    }
                    catch (Exception err) {
                        var result = new Result {
                            status = ErrorCode.GenericError,
                            stream_status = StreamStatus.Last,
                            error_msg = err.Message
                        };
                        callback(result);
                    }
                    break;

            }
        }

        /// <summary>
        /// Cancellation is ignored, so a pending task still runs and its continuation still invokes
        /// the callback.
        /// </summary>
        public override void cancel_call(uint req_id, ServiceKey service, MethodDescriptor method) { }

        /// <summary>
        /// index must equal the case label in call_method and the descriptor's position in
        /// _methods.
        /// </summary>
        private static readonly MethodDescriptor get_quarevia_contract_desc = new MethodDescriptor() { name = "get_quarevia_contract", index = 0, param = QUAREVIAContractRequest.Descriptor, result = QUAREVIAContractResponse.Descriptor };
        private static readonly MethodDescriptor get_fungible_commodity_desc = new MethodDescriptor() { name = "get_fungible_commodity", index = 1, param = QUAREVIAFungibleComodityRequest.Descriptor, result = QUAREVIAFungibleComodityResponse.Descriptor };
        private static readonly MethodDescriptor[] _methods = { get_quarevia_contract_desc, get_fungible_commodity_desc };
    }
}
