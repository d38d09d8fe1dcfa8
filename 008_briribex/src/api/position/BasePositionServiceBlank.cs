/*
 * Abstract service base that routes incoming calls by method index to abstract handlers and wraps
 * their outcomes in Result messages passed to a callback. Index 0 is a one-shot CSV parse whose
 * task outcome becomes a single Last result. Index 1 is a subscription whose sink invocations
 * become a First result followed by Next results. Cancelling index 1 unsubscribes using the same
 * request id that opened it. Subclasses supply the three abstract members.
 */
using System;
using System.Collections.Generic;
using Google.Protobuf;
using System.Threading.Tasks;
using System.Linq;

using briribex.zalsator;
using briribex.api.core;

namespace briribex.api.position
{
    internal abstract class BasePositionServiceBlank : ServiceBase
    {
        public abstract Task<GMI_ParseResult> parse_gmi_csv(GMI_CSVBlock request);
        public abstract void subscribe_statements(uint subs_id, VoidMessage request, System.Action<IEnumerable<Statement>> sink);
        public abstract void unsubscribe_statements(uint subs_id);

        #region svc_methods
        private static readonly MethodDescriptor parse_gmi_csv_desc = new MethodDescriptor
        {
            name = "parse_gmi_csv",
            index = 0,
            param = GMI_CSVBlock.Descriptor,
            result = GMI_ParseResult.Descriptor
        };
        private static readonly MethodDescriptor statements_desc = new MethodDescriptor
        {
            name = "statements",
            index = 1,
            param = VoidMessage.Descriptor,
            result = Statement.Descriptor
        };
        /// <summary>
        /// The index values in these descriptors are what call_method and cancel_call switch on, so
        /// they must stay in step with those cases.
        /// </summary>
        private static readonly MethodDescriptor[] _methods = { parse_gmi_csv_desc, statements_desc };
        #endregion

        /// <summary>
        /// Rows are keyed by SourceId, and the removal predicate passed here returns false for
        /// every row.
        /// </summary>
        protected TableStream<Statement, string> _statements_stream = new TableStream<Statement, string>(statements_key, statements_is_removed);
        
        protected static string statements_key(Statement r) => r.SourceId;
        protected static bool statements_is_removed(Statement r) => false;

        protected BasePositionServiceBlank(ServiceContext sc, string qualifier = "") :
            base(sc, "BasePositionService", qualifier, _methods)
        {}

        public override void call_method(uint req_id, ServiceKey service, MethodDescriptor method, IMessage param, System.Action<Result> callback)
        {
            switch (method.index)
            {
            case 0:
                try
                {
                    // Both faulted and cancelled tasks land in the else branch as GenericError; a
                    // cancelled task has no exception, so error_msg stays unset.
                    parse_gmi_csv(param as GMI_CSVBlock).ContinueWith(t =>
                    {
                        Result rr = new Result { status = ErrorCode.Success, stream_status = StreamStatus.Last };
                        if (t.Status == TaskStatus.RanToCompletion)
                            rr.values.Add(t.Result);
                        else
                        {
                            rr.status = ErrorCode.GenericError;
                            AggregateException ex = t.Exception;
                            if (ex != null && ex.InnerExceptions.Count > 0)
                                rr.error_msg = ex.InnerExceptions[0].Message;
                        }
                        callback(rr);
                    });
                }
                catch(System.Exception ex)
                {
                    Result r = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message };
                    callback(r);
                }
                break;
            case 1:
                try
                {
                    // Captured by the sink closure, so only the first delivery is marked First:
                    // three sink calls yield First, Next, Next.
                    bool first = true;
                    subscribe_statements(req_id, param as VoidMessage, values =>
                    {
                        Result r = new Result
                        {
                            status = ErrorCode.Success,
                            stream_status = first? StreamStatus.First : StreamStatus.Next,
                            values = values.Select(x => (IMessage)x).ToList()
                        };
                        first = false;
                        callback(r);
                    });
                }
                catch(System.Exception ex)
                {
                    Result r = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message };
                    callback(r);
                }
                break;
            }
        }
        public override void cancel_call(uint req_id, ServiceKey service, MethodDescriptor method)
        {
            // Only the subscription can be cancelled; cancelling a parse call does nothing.
            switch (method.index)
            {
            case 1:
                unsubscribe_statements(req_id);
                break;
            }
        }
    }
}
