/*
 * Adapts an order-book service to a generic call interface: remote calls arrive by method index
 * and go to two abstract operations that a subclass supplies. One is a PIQ subscription, which
 * pushes batches of OrderPIQ records. The other is a one-shot query that returns PositionData for
 * a security. The static constructor builds the method descriptors and the instance constructor
 * hands them to the base class. call_method turns each outcome into Result callbacks, and
 * cancel_call ends a subscription by its request id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using briribex.api;
using System.Threading.Tasks;
using briribex.zalsator;
using briribex.api.core;
using Google.Protobuf;

namespace briribex.md
{
    internal abstract class MBOServiceBlank : briribex.api.core.ServiceBase
    {
        private static readonly MethodDescriptor piq_desc;
        private static readonly MethodDescriptor get_orders_for_security_desc;
        private static readonly MethodDescriptor[] _methods;

        /// <summary>
        /// The index given to each descriptor must match the case labels in call_method and
        /// cancel_call, and its position in _methods.
        /// </summary>
        static MBOServiceBlank()
        {
            piq_desc = new MethodDescriptor();
            piq_desc.name = "piq";
            piq_desc.index = 0;
            piq_desc.param = briribex.api.VoidMessage.Descriptor;
            piq_desc.result = OrderPIQ.Descriptor;
            get_orders_for_security_desc = new MethodDescriptor();
            get_orders_for_security_desc.name = "get_orders_for_security";
            get_orders_for_security_desc.index = 1;
            get_orders_for_security_desc.param = MBOSecurityQuery.Descriptor;
            get_orders_for_security_desc.result = PositionData.Descriptor;
            _methods = new MethodDescriptor[2]
            {
                piq_desc, get_orders_for_security_desc
            };
        }

        protected MBOServiceBlank(ServiceContext sc, string qualifier = "")
            : base(sc, "MBOService", qualifier, _methods)
        {
            // The stream keys rows by OrderId, and piq_is_removed never reports a row as removed.
            _piq_stream = new TableStream<OrderPIQ, uint>(piq_key, piq_is_removed);
        }

        public override void call_method(uint req_id, ServiceKey service, MethodDescriptor method,
            IMessage param, Action<Result> callback)
        {
            // An index other than 0 or 1 matches no case, so the callback is never invoked.
            switch (method.index)
            {
                case 0:
                    {
                        try
                        {
                            // The lambda captures this flag, so the first batch a subscription
                            // delivers is marked First and every later batch is marked Active.
                            bool first = true;
                            subscribe_piq(req_id,
                                param as VoidMessage,
                                (values) => {
                                    var r = new Result()
                                    {
                                        status = ErrorCode.Success,
                                        stream_status = first ? StreamStatus.First : StreamStatus.Active,
                                        values = values.Select(x => (IMessage)x).ToList()
                                    };
                                    first = false;
                                    callback(r);
                                });
                        }
                        catch (Exception e)
                        {
                            // Only exceptions thrown while subscribe_piq itself runs arrive here,
                            // and they end the stream with Last.
                            var r = new Result()
                            {
                                status = ErrorCode.GenericError,
                                stream_status = StreamStatus.Last,
                                error_msg = e.Message
                            };
                            callback(r);
                        }
                        break;
                    }
                case 1:
                    {
                        try
                        {
                            // If param is not an MBOSecurityQuery, the cast yields null and that
                            // null is passed on.
                            get_orders_for_security(param as MBOSecurityQuery)
                              .ContinueWith((Task<PositionData> t) =>
                              {
                                  var r = new Result()
                                  {
                                      status = ErrorCode.Success,
                                      stream_status = StreamStatus.Last,
                                  };
                                  // A faulted task and a canceled task both become GenericError. A
                                  // canceled task carries no exception, so error_msg stays unset,
                                  // and for a fault only the first inner exception's message is
                                  // kept.
                                  if (t.Status == TaskStatus.RanToCompletion)
                                      r.values.Add(t.Result);
                                  else {
                                      r.status = ErrorCode.GenericError;
                                      var ex = t.Exception;
                                      if (ex != null && ex.InnerExceptions.Count > 0)
                                          r.error_msg = ex.InnerExceptions[0].Message;
                                  }
                                  callback(r);
                              });
                        }
                        catch (Exception e)
                        {
                            // Catches exceptions thrown before get_orders_for_security returns its
                            // task.
                            var r = new Result()
                            {
                                status = ErrorCode.GenericError,
                                stream_status = StreamStatus.Last,
                                error_msg = e.Message
                            };
                            callback(r);
                        }
                        break;
                    }
            }
        }

        public override void cancel_call(uint req_id, ServiceKey service, MethodDescriptor method)
        {
            // Only the subscription (index 0) can be cancelled, because the query always completes
            // with a single Last result.
            switch (method.index)
            {
                case 0:
                    {
                        unsubscribe_piq(req_id);
                        break;
                    }
            }
        }

        public abstract Task<PositionData> get_orders_for_security(MBOSecurityQuery request);
        public abstract void subscribe_piq(uint subs_id, VoidMessage request, Action<IEnumerable<OrderPIQ>> sink);
        public abstract void unsubscribe_piq(uint subs_id);
        protected TableStream<OrderPIQ, uint> _piq_stream;

        /// <summary>
        /// Supplies the row key for _piq_stream, so two records with the same OrderId map to one
        /// key.
        /// </summary>
        protected static uint piq_key(OrderPIQ r)
        {
            return r.OrderId;
        }
        protected static bool piq_is_removed(OrderPIQ r)
        {
            return false;
        }
    }
}
