/*
 * Routes calls for the "WebApiDataBridgePersisterService" to two abstract async handlers, one that
 * retrieves and one that stores average volume profiles. Each handler's task is wrapped into a
 * one-message Result for the caller's callback. The index carried by the incoming descriptor
 * selects the handler. The static descriptor table given to the base constructor defines those
 * indices and the request and response types.
 */
using briribex.api.core;
using briribex.zalsator;
using Google.Protobuf;
using System;
using System.Threading.Tasks;

namespace briribex.history
{
    internal abstract class WebApiDataBridgePersisterServiceBlank : ServiceBase
    {
        public abstract Task<RetrieveAverageVolumeProfiesResponse> retrieve_average_volume_profiles(RetrieveAverageVolumeProfiesRequest request);
        public abstract Task<StoreAverageVolumeProfiesResponse> store_average_volume_profiles(StoreAverageVolumeProfiesRequest request);

        /// <summary>
        /// _methods is a static field, so it is filled before this constructor passes it to the
        /// base along with the fixed service name and the optional qualifier.
        /// </summary>
        protected WebApiDataBridgePersisterServiceBlank(ServiceContext sc, string qualifier = "")
            : base(sc, "WebApiDataBridgePersisterService", qualifier, _methods)
        {
        }

        public override void call_method(uint req_id,
                                         ServiceKey service,
                                         MethodDescriptor method,
                                         IMessage param,
                                         Action<Result> callback)
        {
            // Case 0 and case 1 mirror the index fields of the two descriptors below; any other
            // index matches no case, and no callback is made. A param of the wrong type reaches
            // the handler as null through the "as" cast.
            switch (method.index)
            {
                case 0:
                    dispatch(() => retrieve_average_volume_profiles(param as RetrieveAverageVolumeProfiesRequest), callback);
                    break;
                case 1:
                    dispatch(() => store_average_volume_profiles(param as StoreAverageVolumeProfiesRequest), callback);
                    break;
            }
        }

        /// <summary>
        /// Nothing is done on cancel; the handler's task still completes and its callback still
        /// fires.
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
                // Both a synchronous throw from the handler and a null task are caught below,
                // because they happen while call() or ContinueWith is being invoked. Faults inside
                // the returned task arrive in the continuation.
                call().ContinueWith(t =>
                {
                    // The reply always has stream_status Last, since each call yields exactly one
                    // Result.
                    var result = new Result { status = ErrorCode.Success, stream_status = StreamStatus.Last };
                    if (t.Status == TaskStatus.RanToCompletion)
                    {
                        result.values.Add(t.Result);
                    }
                    else
                    {
                        // Both faulted and canceled tasks land here. Only a fault has an
                        // Exception, and only its first inner message is copied into error_msg.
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
        /// The index must match both this descriptor's slot in _methods and the case label in
        /// call_method. The Descriptor properties name the protobuf request and response types.
        /// </summary>
        private static readonly MethodDescriptor retrieve_average_volume_profiles_desc = new MethodDescriptor
        {
            name = "retrieve_average_volume_profiles",
            index = 0,
            param = RetrieveAverageVolumeProfiesRequest.Descriptor,
            result = RetrieveAverageVolumeProfiesResponse.Descriptor
        };

        private static readonly MethodDescriptor store_average_volume_profiles_desc = new MethodDescriptor
        {
            name = "store_average_volume_profiles",
            index = 1,
            param = StoreAverageVolumeProfiesRequest.Descriptor,
            result = StoreAverageVolumeProfiesResponse.Descriptor
        };

        /// <summary>
        /// This initializer must come after the two descriptors it reads, because static fields are
        /// initialized in textual order.
        /// </summary>
        private static readonly MethodDescriptor[] _methods =
        {
            retrieve_average_volume_profiles_desc,
            store_average_volume_profiles_desc
        };
    }
}
