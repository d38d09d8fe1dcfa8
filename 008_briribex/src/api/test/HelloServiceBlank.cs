/*
 * Declares the abstract base for HelloService, which routes each incoming call by method index to
 * one of four abstract handlers and wraps their outcomes in Result messages for the caller's
 * callback. Indices 0 and 2 are one-shot requests whose tasks yield a single Last result. Indices
 * 1 and 3 are subscriptions that push batches until cancel_call passes the same request id to the
 * matching unsubscribe method. The static descriptor table given to the base constructor fixes
 * each method's name, index and message types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using briribex.api.core;
using briribex.zalsator;
using NLog;
using Google.Protobuf;
using Google.Protobuf.Collections;
using static briribex.zalsator.ErrorCode;
using static briribex.zalsator.StreamStatus;

namespace briribex.api.test {
    abstract class HelloServiceBlank : ServiceBase {
        public abstract Task<HelloResponse> say_hello(HelloRequest request);

        public abstract Task<HelloResponse> yell_hello(HelloRequest request);

        /// <summary>
        /// The request id arrives as subs_id, and cancel_call later passes that same id to
        /// unsubscribe_greetings, so implementations can key their subscriptions by it.
        /// </summary>
        public abstract void subscribe_greetings(uint subs_id, HelloSubArgs request, Action<IEnumerable<HelloLog>> sink);

        public abstract void unsubscribe_greetings(uint subs_id);

        public abstract void subscribe_names(uint subs_id, HelloSubArgs request, Action<IEnumerable<HelloName>> sink);

        public abstract void unsubscribe_names(uint subs_id);

        /// <summary>
        /// The service name is fixed to "HelloService" and the qualifier is passed through
        /// unchanged; _methods is already built here because static fields are initialized before
        /// any instance.
        /// </summary>
        protected HelloServiceBlank(ServiceContext sc, string qualifier = "" ) : base(sc, "HelloService", qualifier, _methods) {}

        /// <summary>
        /// Records are keyed by Myid and flagged by Removed; the field is protected so derived
        /// handlers can reach it.
        /// </summary>
        protected TableStream<HelloLog, string> _greetings_stream = new TableStream<HelloLog, string>(greetings_key, greetings_is_removed);

        protected static string greetings_key(HelloLog r){ return r.Myid; }
        protected static bool greetings_is_removed(HelloLog r) { return r.Removed; }

        protected Stream<HelloName> _names_stream = new Stream<HelloName>();

        public override void call_method(uint req_id, ServiceKey service, MethodDescriptor method, IMessage param, Action<Result> callback) {
            // An index with no case here matches nothing, so no callback is made for it.
            switch (method.index) {
                case 0:
                    // This try only catches exceptions thrown before say_hello returns its task;
                    // failures inside the task are handled in the continuation.
                    try {
                        // If the message is of another type, the cast yields null and the handler
                        // receives null.
                        say_hello(param as HelloRequest)
                        .ContinueWith(t => {
                            // Exactly one result is sent, marked Last. A faulted task reports the
                            // first inner exception's message; a cancelled task has no Exception,
                            // so it reports GenericError with no message.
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
                case 1:
                    try {
                        // first is captured per call, so the sink's first batch is tagged First
                        // and every later one Next. Successful batches are never tagged Last; the
                        // stream ends only through cancellation.
                        var first = true;
                        subscribe_greetings(req_id, param as HelloSubArgs, values => {
                            // Each batch becomes one Result, so three HelloLog records arrive as
                            // one Result with three values.
                            var res = new Result { status = Success, stream_status = first ? First : Next, values = values.Select(x => (IMessage) x).ToList() };
                            first = false;
                            callback(res);
                        });
                    } catch (Exception e) {
                        var res = new Result { status = GenericError, stream_status = Last, error_msg = e.Message };
                        callback(res);
                    }
                    break;
                case 2:
                    try {
                        // Same one-shot pattern as say_hello: one Last result, or GenericError
                        // with the first inner message.
                        yell_hello(param as HelloRequest)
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
                case 3:
                    try {
                        var first = true;
                        // Mirrors the greetings branch, with its own first flag for this call.
                        subscribe_names(req_id, param as HelloSubArgs, values => {
                            var res = new Result { status = Success, stream_status = first ? First : Next, values = values.Select(x => (IMessage) x).ToList() };
                            first = false;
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
        /// Only the subscription indices 1 and 3 need cleanup; cancelling a one-shot call does
        /// nothing.
        /// </summary>
        public override void cancel_call(uint req_id, ServiceKey service, MethodDescriptor method) {
            switch (method.index) {
                case 1:
                    unsubscribe_greetings(req_id);
                    break;
                case 3:
                    unsubscribe_names(req_id);
                    break;
            }
        }

        /// <summary>
        /// Each index must equal its case number in call_method and cancel_call and its position in
        /// _methods.
        /// </summary>
        static readonly MethodDescriptor say_hello_desc = new MethodDescriptor { name = "say_hello", index = 0, param = HelloRequest.Descriptor, result = HelloResponse.Descriptor };
        static readonly MethodDescriptor greetings_desc = new MethodDescriptor { name = "greetings", index = 1, param = HelloSubArgs.Descriptor, result = HelloLog.Descriptor };
        static readonly MethodDescriptor yell_hello_desc = new MethodDescriptor { name = "yell_hello", index = 2, param = HelloRequest.Descriptor, result = HelloResponse.Descriptor };
        static readonly MethodDescriptor names_desc = new MethodDescriptor { name = "names", index = 3, param = HelloSubArgs.Descriptor, result = HelloName.Descriptor };
        /// <summary>
        /// This field comes after the descriptors because static initializers run in textual order;
        /// placed earlier, the array would hold nulls.
        /// </summary>
        static readonly MethodDescriptor[] _methods = new[] { say_hello_desc, greetings_desc, yell_hello_desc, names_desc };
    }
}
