/*
 * Server-side skeleton for a service registered as AlgoDefinitionService with five methods. Each
 * incoming call is routed by method index to an abstract handler that a subclass implements. The
 * three request-response handlers return tasks, and each outcome is wrapped into a single result
 * marked Last. The two streaming handlers receive a sink whose batches become results marked
 * First, then Stream. Cancellation reaches only the streaming handlers. Two keyed table streams
 * are available to subclasses for definitions and orders.
 */
using System;
using System.Linq;
using briribex.zalsator;

namespace briribex.api.orderman.algo
{
    abstract class AlgoDefinitionServiceBlank : core.ServiceBase
    {
        public abstract System.Threading.Tasks.Task<Schema> get_schema(VoidMessage request);
        public abstract System.Threading.Tasks.Task<AlgoDefinitionUpdateResponse> save_algo_definition(AlgoDefinitionUpdateRequest request);
        public abstract System.Threading.Tasks.Task<AlgoDefinitionRemoveResponse> remove_algo_definition(AlgoDefinitionRemoveRequest request);
        /// <summary>
        /// subs_id is the incoming request id; cancel_call later passes the same id to the matching
        /// unsubscribe.
        /// </summary>
        public abstract void subscribe_algo_definitions(UInt32 subs_id, VoidMessage request, Action<System.Collections.Generic.IEnumerable<AlgoDefinitionRecord>> sink);
        public abstract void unsubscribe_algo_definitions(UInt32 subs_id);
        public abstract void subscribe_algo_orders(UInt32 subs_id, VoidMessage request, Action<System.Collections.Generic.IEnumerable<AlgoOrderRecord>> sink);
        public abstract void unsubscribe_algo_orders(UInt32 subs_id);

        /// <summary>
        /// Keyed buffers for subclasses: definitions keyed by Key, orders keyed by Name.
        /// </summary>
        protected core.TableStream<AlgoDefinitionRecord, UInt32> _algo_definitions_stream = new core.TableStream<AlgoDefinitionRecord, UInt32>(algo_definitions_key, algo_definitions_is_removed);
        protected core.TableStream<AlgoOrderRecord, string> _algo_orders_stream = new core.TableStream<AlgoOrderRecord, string>(algo_orders_key, algo_orders_is_removed);

        /// <summary>
        /// With the default empty qualifier, the registered full name is just the service name.
        /// </summary>
        protected AlgoDefinitionServiceBlank(core.ServiceContext sc, string qualifier = "")
        :
        base(sc, "AlgoDefinitionService", qualifier, _methods)
        {
        
        
        
        
        
        
        }
        
        protected static UInt32 algo_definitions_key(AlgoDefinitionRecord r) { return r.Key; }
        /// <summary>
        /// Definitions are never treated as removed, so each stays in the table until a record with
        /// the same key replaces it.
        /// </summary>
        protected static bool algo_definitions_is_removed(AlgoDefinitionRecord r) { return false; }
        protected static string algo_orders_key(AlgoOrderRecord r) { return r.Name; }
        /// <summary>
        /// An order leaves the table once a record arrives with Removed set; that record is still
        /// queued for current subscribers.
        /// </summary>
        protected static bool algo_orders_is_removed(AlgoOrderRecord r) { return r.Removed; }

        /// <summary>
        /// Each index is both the descriptor's position in _methods and its case value in
        /// call_method and cancel_call, so all three must stay in step.
        /// </summary>
        static readonly MethodDescriptor get_schema_desc = new MethodDescriptor { name = "get_schema", index = 0, param = VoidMessage.Descriptor, result = Schema.Descriptor };
        static readonly MethodDescriptor save_algo_definition_desc = new MethodDescriptor { name = "save_algo_definition", index = 1, param = AlgoDefinitionUpdateRequest.Descriptor, result = AlgoDefinitionUpdateResponse.Descriptor };
        static readonly MethodDescriptor remove_algo_definition_desc = new MethodDescriptor { name = "remove_algo_definition", index = 2, param = AlgoDefinitionRemoveRequest.Descriptor, result = AlgoDefinitionRemoveResponse.Descriptor };
        static readonly MethodDescriptor algo_definitions_desc = new MethodDescriptor { name = "algo_definitions", index = 3, param = VoidMessage.Descriptor, result = AlgoDefinitionRecord.Descriptor };
        static readonly MethodDescriptor algo_orders_desc = new MethodDescriptor { name = "algo_orders", index = 4, param = VoidMessage.Descriptor, result = AlgoOrderRecord.Descriptor };

        static readonly MethodDescriptor[] _methods = new MethodDescriptor[5]
        {
            get_schema_desc, save_algo_definition_desc, remove_algo_definition_desc, algo_definitions_desc, algo_orders_desc
        };
        /// <summary>
        /// Known one-shot methods report through callback once; known streaming methods report once
        /// per batch. An unknown index returns with no callback at all.
        /// </summary>
        public override void call_method(UInt32 req_id, ServiceKey service, MethodDescriptor method, Google.Protobuf.IMessage param, Action<Result> callback)
        {
            switch (method.index)
            {
            case 0:
                // The try covers only the synchronous part. A handler that throws before
                // returning, or returns a null task so that ContinueWith throws, is reported as
                // GenericError with stream status Last.
                try
                {
                    // A param of another message type arrives at the handler as null rather than
                    // failing here.
                    get_schema(param as VoidMessage).ContinueWith(
                        t =>
                        {
                            // Starts as Success. A faulted or cancelled task turns it into
                            // GenericError; a faulted task also supplies its first inner
                            // exception's message, while a cancelled one has no exception, so no
                            // message is set.
                            Result r = new Result { status = ErrorCode.Success, stream_status = StreamStatus.Last };
                            if (t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
                            {
                                r.values.Add(t.Result);
                            }
                            else
                            {
                                r.status = ErrorCode.GenericError;
                                var exc = t.Exception;
                                if (exc != null && exc.InnerExceptions.Count > 0)
                                    r.error_msg = exc.InnerExceptions[0].Message;
                            }
                            callback(r);
                        }
                        );
                }
                catch (Exception e)
                {
                    var r = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = e.Message };
                    callback(r);
                }
                break;
            case 1:
                try
                {
                    save_algo_definition(param as AlgoDefinitionUpdateRequest).ContinueWith(
                        t =>
                        {
                            Result r = new Result { status = ErrorCode.Success, stream_status = StreamStatus.Last };
                            if (t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
                            {
                                r.values.Add(t.Result);
                            }
                            else
                            {
                                r.status = ErrorCode.GenericError;
                                var exc = t.Exception;
                                if (exc != null && exc.InnerExceptions.Count > 0)
                                    r.error_msg = exc.InnerExceptions[0].Message;
                            }
                            callback(r);
                        }
                        );
                }
                catch (Exception e)
                {
                    var r = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = e.Message };
                    callback(r);
                }
                break;
            case 2:
                try
                {
                    remove_algo_definition(param as AlgoDefinitionRemoveRequest).ContinueWith(
                        t =>
                        {
                            Result r = new Result { status = ErrorCode.Success, stream_status = StreamStatus.Last };
                            if (t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
                            {
                                r.values.Add(t.Result);
                            }
                            else
                            {
                                r.status = ErrorCode.GenericError;
                                var exc = t.Exception;
                                if (exc != null && exc.InnerExceptions.Count > 0)
                                    r.error_msg = exc.InnerExceptions[0].Message;
                            }
                            callback(r);
                        }
                        );
                }
                catch (Exception e)
                {
                    var r = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = e.Message };
                    callback(r);
                }
                break;
            case 3:
                try
                {
                    // Captured once per subscription, so the first sink call is marked First and
                    // every later one Stream. No Last is sent while the subscription succeeds.
                    bool first = true;
                    subscribe_algo_definitions(req_id, param as VoidMessage, values =>
                    {
                        Result r = new Result { status = ErrorCode.Success, stream_status = first ? StreamStatus.First : StreamStatus.Stream, values = new System.Collections.Generic.List<Google.Protobuf.IMessage>(values.Select(x => (Google.Protobuf.IMessage)x)) };
                        first = false;
                        callback(r);
                    });
                }
                catch (Exception e)
                {
                    var r = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = e.Message };
                    callback(r);
                }
                break;
            case 4:
                try
                {
                    bool first = true;
                    subscribe_algo_orders(req_id, param as VoidMessage, values =>
                    {
                        Result r = new Result { status = ErrorCode.Success, stream_status = first ? StreamStatus.First : StreamStatus.Stream, values = new System.Collections.Generic.List<Google.Protobuf.IMessage>(values.Select(x => (Google.Protobuf.IMessage)x)) };
                        first = false;
                        callback(r);
                    });
                }
                catch (Exception e)
                {
                    var r = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = e.Message };
                    callback(r);
                }
                break;
            // For an unknown index no callback is made, so the caller gets no result from here.
            default:
                // Missing method
                break;
            }
        }
        /// <summary>
        /// Only the streaming methods have anything to unsubscribe; cancelling a one-shot call does
        /// nothing.
        /// </summary>
        public override void cancel_call(UInt32 req_id, ServiceKey service, MethodDescriptor method)
        {
            switch (method.index)
            {
            case 3:
                {
                    unsubscribe_algo_definitions(req_id);
                }
                break;
            case 4:
                {
                    unsubscribe_algo_orders(req_id);
                }
                break;
            default:
                // Missing method
                break;
            }
        }
    }
}
