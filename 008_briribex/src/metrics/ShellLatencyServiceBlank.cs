/*
 * Exposes the clock, report and ping calls of a service registered as "ShellLatencyService", and
 * leaves the work of each call to abstract members that a subclass implements. call_method picks
 * the branch from the method's index and turns each outcome into a Result that it passes to the
 * caller's callback. clock is a stream: the subclass pushes batches of Ticks into a sink until
 * cancel_call reaches unsubscribe_clock with the same request id. report and ping return tasks,
 * and each completed task produces one Result marked Last.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Google.Protobuf;
using briribex.api;
using briribex.api.core;
using briribex.zalsator;



namespace briribex.metrics
{
    abstract class ShellLatencyServiceBlank : ServiceBase
    {
        protected Stream<Tick> _clock_stream = new Stream<Tick>();

        /// <summary>
        /// Each index must equal a case label in call_method and cancel_call; for example, a
        /// request whose descriptor has index 2 is routed to ping.
        /// </summary>
        static readonly MethodDescriptor clock_desc = new MethodDescriptor{ name="clock", index=0, param=VoidMessage.Descriptor, result=Tick.Descriptor };
        static readonly MethodDescriptor report_desc = new MethodDescriptor{ name="report", index=1, param=Report.Descriptor, result=VoidMessage.Descriptor };
        static readonly MethodDescriptor ping_desc = new MethodDescriptor{ name="ping", index=2, param=BufferMessage.Descriptor, result=BufferMessage.Descriptor };
        static readonly MethodDescriptor[] _methods = { clock_desc, report_desc, ping_desc };        

        protected ShellLatencyServiceBlank(ServiceContext sc, string qualifier="") : base (sc, "ShellLatencyService", qualifier, _methods) { }
        public override void call_method(uint req_id, ServiceKey service, MethodDescriptor method, IMessage param, Action<Result> callback)
        {
            switch (method.index)
            {
            case 0: // clock
                try
                {
                    // Each call gets its own captured flag, so the first batch sent for this
                    // req_id is tagged First and every later batch is tagged Continue.
                    bool first = true;
                    subscribe_clock(req_id, param as VoidMessage, (IEnumerable<Tick> values) =>
                    {
                        // Ticks are upcast to IMessage to fit Result.values; an empty batch still
                        // produces a Result, just with no values.
                        var result = new Result{ status=ErrorCode.Success, stream_status = first?StreamStatus.First:StreamStatus.Continue, values = values.Select(x=>(IMessage)x).ToList()};
                        first = false;
                        callback(result);
                    });
                }
                catch (Exception e)
                {
                    // Only exceptions thrown synchronously by subscribe_clock land here; they end
                    // the stream with a Last result that carries the message.
                    var result = new Result{ status=ErrorCode.GenericError, stream_status=StreamStatus.Last, error_msg = e.Message};
                    callback(result);
                }
                break;
            case 1: //report
                try
                {
                    // The `as` cast yields null instead of throwing when the message is of another
                    // type, so the implementation receives null.
                    report(param as Report)
                    .ContinueWith( (Task<VoidMessage> t) => {
                        var result = new Result{ status=ErrorCode.Success, stream_status=StreamStatus.Last};
                        // Faulted and canceled tasks both take the else branch; a canceled task
                        // has a null Exception, so error_msg stays unset.
                        if (t.Status == TaskStatus.RanToCompletion) {
                            result.values.Add(t.Result);
                        } else {
                            result.status = ErrorCode.GenericError;
                            var ex = t.Exception;
                            if (ex != null && ex.InnerExceptions.Count > 0) result.error_msg = ex.InnerExceptions[0].Message;
                        }
                        callback(result);
                    });
                }
                catch (Exception e)
                {
                    // Reached if report throws before returning a task, or returns null so that
                    // ContinueWith throws a NullReferenceException.
                    var result = new Result{ status=ErrorCode.GenericError, stream_status=StreamStatus.Last, error_msg = e.Message};
                    callback(result);
                }
                break;
            case 2: //ping
                try
                {
                    ping(param as BufferMessage)
                    .ContinueWith( (Task<BufferMessage> t) => {
                        var result = new Result{ status=ErrorCode.Success, stream_status=StreamStatus.Last};
                        if (t.Status == TaskStatus.RanToCompletion) {
                            result.values.Add(t.Result);
                        } else {
                            result.status = ErrorCode.GenericError;
                            var ex = t.Exception;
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
        public override void cancel_call(uint req_id, ServiceKey service, MethodDescriptor method)
        {
            // Only clock keeps per-request state, so only it is undone; the req_id here is the
            // subs_id that subscribe_clock received.
            switch (method.index)
            {
            case 0: // clock
                unsubscribe_clock(req_id);
                break;
            }
        }

        public abstract Task<VoidMessage> report(Report request); // single result, promise
        public abstract Task<BufferMessage> ping(BufferMessage request); // single result, promise
        public abstract void subscribe_clock(uint subs_id, VoidMessage request, System.Action<IEnumerable<Tick>> sink); // stream
        public abstract void unsubscribe_clock(uint subs_id);
    }
}
