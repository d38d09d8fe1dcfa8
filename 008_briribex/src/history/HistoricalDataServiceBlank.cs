/*
 * Routes calls for the "HistoricalDataService" to three abstract async handlers and turns each
 * handler's outcome into one Result for the caller's callback. call_method picks the handler by
 * the descriptor's index, and dispatch runs it and converts success or failure into a Result. The
 * static descriptor table is passed to the base constructor and fixes the name, index and message
 * types that tie the two together. Subclasses supply only the three handlers.
 */
using briribex.api.core;
using briribex.zalsator;
using Google.Protobuf;
using System;
using System.Threading.Tasks;

namespace briribex.history
{
    internal abstract class HistoricalDataServiceBlank : ServiceBase
    {
        public abstract Task<Slices> get_trading_slices(SlicesQuery request);
        public abstract Task<TradingDistribution> get_trading_distribution(TradingDistributionQuery request);
        public abstract Task<MDStream> get_md_stream(MDQuery request);

        /// <summary>
        /// The qualifier defaults to empty and is forwarded with the fixed service name and the
        /// descriptor table. Static fields are initialized before this constructor runs, so
        /// _methods is already complete when the base receives it.
        /// </summary>
        protected HistoricalDataServiceBlank(ServiceContext sc, string qualifier = "")
            : base(sc, "HistoricalDataService", qualifier, _methods)
        {
        }

        public override void call_method(uint req_id,
                                         ServiceKey service,
                                         MethodDescriptor method,
                                         IMessage param,
                                         Action<Result> callback)
        {
            // The case labels must equal the index values in the descriptors below. An index with
            // no case falls through the switch, and the callback is not invoked. The "as" casts
            // yield null when param is of another type, and that null is what the handler
            // receives.
            switch (method.index)
            {
                case 0:
                    dispatch(() => get_trading_slices(param as SlicesQuery), callback);
                    break;
                case 1:
                    dispatch(() => get_trading_distribution(param as TradingDistributionQuery), callback);
                    break;
                case 2:
                    dispatch(() => get_md_stream(param as MDQuery), callback);
                    break;
            }
        }

        /// <summary>
        /// Cancellation is not acted on here: a running handler keeps going and still reports
        /// through its callback.
        /// </summary>
        public override void cancel_call(uint req_id,
                                         ServiceKey service,
                                         MethodDescriptor method)
        {
        }

        private static void dispatch<T>(Func<Task<T>> call, Action<Result> callback) where T : IMessage
        {
            try
            {
                // call() runs inside the try, so an exception thrown before a Task is returned
                // ends up in the catch as a GenericError. A null Task ends up there too, because
                // calling ContinueWith on it throws. Faults of a returned Task are handled in the
                // continuation instead.
                call().ContinueWith(t =>
                {
                    // Every reply is a single message, so stream_status is Last whether the call
                    // succeeded or failed.
                    var result = new Result { status = ErrorCode.Success, stream_status = StreamStatus.Last };
                    if (t.Status == TaskStatus.RanToCompletion)
                    {
                        result.values.Add(t.Result);
                    }
                    else
                    {
                        // This branch covers both faulted and canceled tasks. A canceled task
                        // carries no exception, so error_msg stays unset. For a fault, only the
                        // first inner exception's message is kept.
                        result.status = ErrorCode.GenericError;
                        var error = t.Exception;
                        if (error != null && error.InnerExceptions.Count > 0)
                            result.error_msg = error.InnerExceptions[0].Message;
                    }
                    callback(result);
                });
            }
            catch (Exception e)
            {
                callback(new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = e.Message });
            }
        }

        /// <summary>
        /// Each index is both the descriptor's position in _methods and its case label in
        /// call_method. param and result bind the protobuf message types for the method.
        /// </summary>
        private static readonly MethodDescriptor get_trading_slices_desc = new MethodDescriptor
        {
            name = "get_trading_slices",
            index = 0,
            param = SlicesQuery.Descriptor,
            result = Slices.Descriptor
        };

        private static readonly MethodDescriptor get_trading_distribution_desc = new MethodDescriptor
        {
            name = "get_trading_distribution",
            index = 1,
            param = TradingDistributionQuery.Descriptor,
            result = TradingDistribution.Descriptor
        };

        private static readonly MethodDescriptor get_md_stream_desc = new MethodDescriptor
        {
            name = "get_md_stream",
            index = 2,
            param = MDQuery.Descriptor,
            result = MDStream.Descriptor
        };

        /// <summary>
        /// Static initializers run in textual order, so this array must stay below the three
        /// descriptors; declared above them, it would hold nulls.
        /// </summary>
        private static readonly MethodDescriptor[] _methods =
        {
            get_trading_slices_desc,
            get_trading_distribution_desc,
            get_md_stream_desc
        };
    }
}
