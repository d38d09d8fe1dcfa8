/*
 * Declares the abstract base class for a service registered as "OrderService", and routes incoming
 * calls to methods that subclasses implement. Each remote method has a static descriptor giving
 * its name, a numeric index, and its parameter and result message types. call_method switches on
 * that index. One-shot methods await a Task and send back a single Result marked Last.
 * Subscription methods pass a sink that sends each batch as New the first time and Replace after
 * that. cancel_call uses the same request id to unsubscribe streaming calls, so a subclass must
 * key its subscriptions by that id.
 */
using briribex.zalsator;
using Google.Protobuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.IO;

namespace briribex.api.orderman {
	/// <summary>
	/// Subclasses implement the abstract operations below. The protected stream fields are
	/// available to them for holding published records.
	/// </summary>
	internal abstract class OrderServiceBlank : core.ServiceBase {

		/// <summary>
		/// The index in each descriptor must match both its position in _methods and the case
		/// number in call_method and cancel_call; reordering any one of these without the others
		/// sends a call to the wrong handler.
		/// </summary>
		static private readonly MethodDescriptor service_state_desc = new MethodDescriptor{
			name = "service_state",
			index = 0,
			param = orderman.VoidMessage.Descriptor,
			result = orderman.ServiceStateRecord.Descriptor
		};
		/// <summary>
		/// Indices 1 through 8 are request/response calls, each answered by exactly one Result.
		/// </summary>
		static private readonly MethodDescriptor create_order_desc = new MethodDescriptor{
			name = "create_order",
			index = 1,
			param = orderman.Create.Descriptor,
			result = orderman.Response.Descriptor
		};
		static private readonly MethodDescriptor cancel_order_desc = new MethodDescriptor{
			name = "cancel_order",
			index = 2,
			param = orderman.Cancel.Descriptor,
			result = orderman.Response.Descriptor
		};
		static private readonly MethodDescriptor update_order_desc = new MethodDescriptor{
			name = "update_order",
			index = 3,
			param = orderman.Update.Descriptor,
			result = orderman.Response.Descriptor
		};
		static private readonly MethodDescriptor detach_order_desc = new MethodDescriptor{
			name = "detach_order",
			index = 4,
			param = orderman.Detach.Descriptor,
			result = orderman.Response.Descriptor
		};
		static private readonly MethodDescriptor send_rfq_desc = new MethodDescriptor{
			name = "send_rfq",
			index = 5,
			param = orderman.RequestForQuote.Descriptor,
			result = orderman.RFQResponse.Descriptor
		};
		/// <summary>
		/// The parameter is a SecurityDefinitionRequest, and the Result carries a UDSResponse.
		/// </summary>
		static private readonly MethodDescriptor create_uds_desc = new MethodDescriptor{
			name = "create_uds",
			index = 6,
			param = orderman.SecurityDefinitionRequest.Descriptor,
			result = orderman.UDSResponse.Descriptor
		};
		static private readonly MethodDescriptor get_routes_desc = new MethodDescriptor{
			name = "get_routes",
			index = 7,
			param = orderman.VoidMessage.Descriptor,
			result = orderman.Routes.Descriptor
		};
		static private readonly MethodDescriptor get_exe_slots_desc = new MethodDescriptor{
			name = "get_exe_slots",
			index = 8,
			param = orderman.VoidMessage.Descriptor,
			result = orderman.ExeSlots.Descriptor
		};
		/// <summary>
		/// Indices 0, 9, 10 and 11 are streaming calls with a VoidMessage parameter; their result
		/// type describes the records in each batch, not a single reply.
		/// </summary>
		static private readonly MethodDescriptor orders_desc = new MethodDescriptor{
			name = "orders",
			index = 9,
			param = orderman.VoidMessage.Descriptor,
			result = orderman.OrderRecord.Descriptor
		};
		static private readonly MethodDescriptor fills_desc = new MethodDescriptor{
			name = "fills",
			index = 10,
			param = orderman.VoidMessage.Descriptor,
			result = orderman.Fill.Descriptor
		};
		static private readonly MethodDescriptor base_positions_desc = new MethodDescriptor{
			name = "base_positions",
			index = 11,
			param = orderman.VoidMessage.Descriptor,
			result = orderman.BasePosition.Descriptor
		};

		/// <summary>
		/// The array is handed to the base class in this order, so entry n is the descriptor whose
		/// index is n.
		/// </summary>
		static private readonly MethodDescriptor[] _methods = new MethodDescriptor[] { 
			service_state_desc, 
			create_order_desc, 
			cancel_order_desc, 
			update_order_desc, 
			detach_order_desc, 
			send_rfq_desc, 
			create_uds_desc, 
			get_routes_desc, 
			get_exe_slots_desc, 
			orders_desc, 
			fills_desc, 
			base_positions_desc };

		/// <summary>
		/// The service name is fixed as "OrderService". The qualifier defaults to an empty string,
		/// which lets callers construct the service without supplying one.
		/// </summary>
		protected OrderServiceBlank(core.ServiceContext sc, string qualifier = "") : base(sc, "OrderService", qualifier, _methods)
		{

		}


		/// <summary>
		/// Every reply goes through callback; the method itself returns before a Task-based call
		/// completes.
		/// </summary>
		public override void call_method(uint req_id, ServiceKey service, MethodDescriptor method, IMessage param, Action<Result> callback)
		{
			// There is no default case, so a descriptor with an index above 11 produces no
			// callback at all.
			switch (method.index) {
				case 0:
				{
					try {
						// The flag is local to this call, so each subscription starts with its own
						// New batch. Example: batches A then B arrive as A=New, B=Replace.
						bool first = true;
						// The request id doubles as the subscription id, which is how cancel_call
						// later finds this subscription. A parameter of another type arrives here
						// as null because of the as cast.
						subscribe_service_state(req_id, param as VoidMessage, (values) => {
							Result ch;
							// The typed records are re-projected into an IMessage list, because
							// Result.values holds the generic message type.
							ch = new Result() { status = ErrorCode.Success, stream_status = first ? StreamStatus.New : StreamStatus.Replace, values = values.Select<ServiceStateRecord, IMessage>(x => x).ToList() };
							first = false;
							callback(ch);
						});
					}
					catch (Exception ex) {
						// This catches only exceptions thrown synchronously by
						// subscribe_service_state. If the sink had already fired, the caller gets
						// this Last error after a New batch.
						Result r;
						r = new Result() { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message};
						callback(r);
					}
					break;
				}
				case 1:
				{
					try {
						// The continuation runs whether the task succeeds, faults or is canceled,
						// so the caller always gets one Result once the task ends.
						create_order(param as Create).ContinueWith((t) => {
							Result r;
							r = new Result() { status = ErrorCode.Success, stream_status = StreamStatus.Last};
							// Only a task that ran to completion contributes a value. In every
							// other case the Result keeps an empty values list.
							if (t.Status == TaskStatus.RanToCompletion) {
								r.values.Add(t.Result);
							}
							else {
								r.status = ErrorCode.GenericError;
								// A canceled task has a null Exception, so its Result is
								// GenericError with no error_msg. A faulted task reports only the
								// first inner exception's message.
								AggregateException agg = t.Exception;
								if (agg != null && agg.InnerExceptions.Count > 0)
									r.error_msg = agg.InnerExceptions[0].Message;
							}
							callback(r);
						});
					}
					catch (Exception ex) {
						// This handles an exception thrown before a Task is returned, such as one
						// from create_order itself, and reports it with the same Last status.
						Result r;
						r = new Result() { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message};
						callback(r);
					}
					break;
				}
				case 2:
				{
					try {
						// Same completion handling as create_order: Success with the Response, or
						// GenericError with the first inner message.
						cancel_order(param as Cancel).ContinueWith((t) => {
							Result r;
							r = new Result() { status = ErrorCode.Success, stream_status = StreamStatus.Last};
							if (t.Status == TaskStatus.RanToCompletion) {
								r.values.Add(t.Result);
							}
							else {
								r.status = ErrorCode.GenericError;
								AggregateException agg = t.Exception;
								if (agg != null && agg.InnerExceptions.Count > 0)
									r.error_msg = agg.InnerExceptions[0].Message;
							}
							callback(r);
						});
					}
					catch (Exception ex) {
						Result r;
						r = new Result() { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message};
						callback(r);
					}
					break;
				}
				case 3:
				{
					try {
						// update_order follows the identical Task-to-Result pattern.
						update_order(param as Update).ContinueWith((t) => {
							Result r;
							r = new Result() { status = ErrorCode.Success, stream_status = StreamStatus.Last};
							if (t.Status == TaskStatus.RanToCompletion) {
								r.values.Add(t.Result);
							}
							else {
								r.status = ErrorCode.GenericError;
								AggregateException agg = t.Exception;
								if (agg != null && agg.InnerExceptions.Count > 0)
									r.error_msg = agg.InnerExceptions[0].Message;
							}
							callback(r);
						});
					}
					catch (Exception ex) {
						Result r;
						r = new Result() { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message};
						callback(r);
					}
					break;
				}
				case 4:
				{
					try {
						// detach_order follows the identical pattern and also yields a Response.
						detach_order(param as Detach).ContinueWith((t) => {
							Result r;
							r = new Result() { status = ErrorCode.Success, stream_status = StreamStatus.Last};
							if (t.Status == TaskStatus.RanToCompletion) {
								r.values.Add(t.Result);
							}
							else {
								r.status = ErrorCode.GenericError;
								AggregateException agg = t.Exception;
								if (agg != null && agg.InnerExceptions.Count > 0)
									r.error_msg = agg.InnerExceptions[0].Message;
							}
							callback(r);
						});
					}
					catch (Exception ex) {
						Result r;
						r = new Result() { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message};
						callback(r);
					}
					break;
				}
				case 5:
				{
					try {
						// This has the same shape, except the value added is an RFQResponse.
						send_rfq(param as RequestForQuote).ContinueWith((t) => {
							Result r;
							r = new Result() { status = ErrorCode.Success, stream_status = StreamStatus.Last};
							if (t.Status == TaskStatus.RanToCompletion) {
								r.values.Add(t.Result);
							}
							else {
								r.status = ErrorCode.GenericError;
								AggregateException agg = t.Exception;
								if (agg != null && agg.InnerExceptions.Count > 0)
									r.error_msg = agg.InnerExceptions[0].Message;
							}
							callback(r);
						});
					}
					catch (Exception ex) {
						Result r;
						r = new Result() { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message};
						callback(r);
					}
					break;
				}
				case 6:
				{
					try {
						// This has the same shape, with a UDSResponse as the value.
						create_uds(param as SecurityDefinitionRequest).ContinueWith((t) => {
							Result r;
							r = new Result() { status = ErrorCode.Success, stream_status = StreamStatus.Last};
							if (t.Status == TaskStatus.RanToCompletion) {
								r.values.Add(t.Result);
							}
							else {
								r.status = ErrorCode.GenericError;
								AggregateException agg = t.Exception;
								if (agg != null && agg.InnerExceptions.Count > 0)
									r.error_msg = agg.InnerExceptions[0].Message;
							}
							callback(r);
						});
					}
					catch (Exception ex) {
						Result r;
						r = new Result() { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message};
						callback(r);
					}
					break;
				}
				case 7:
				{
					try {
						// get_routes takes a VoidMessage and returns a single Routes message, not
						// a stream.
						get_routes(param as VoidMessage).ContinueWith((t) => {
							Result r;
							r = new Result() { status = ErrorCode.Success, stream_status = StreamStatus.Last};
							if (t.Status == TaskStatus.RanToCompletion) {
								r.values.Add(t.Result);
							}
							else {
								r.status = ErrorCode.GenericError;
								AggregateException agg = t.Exception;
								if (agg != null && agg.InnerExceptions.Count > 0)
									r.error_msg = agg.InnerExceptions[0].Message;
							}
							callback(r);
						});
					}
					catch (Exception ex) {
						Result r;
						r = new Result() { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message};
						callback(r);
					}
					break;
				}
				case 8:
				{
					try {
						// get_exe_slots returns one ExeSlots message per call.
						get_exe_slots(param as VoidMessage).ContinueWith((t) => {
							Result r;
							r = new Result() { status = ErrorCode.Success, stream_status = StreamStatus.Last};
							if (t.Status == TaskStatus.RanToCompletion) {
								r.values.Add(t.Result);
							}
							else {
								r.status = ErrorCode.GenericError;
								AggregateException agg = t.Exception;
								if (agg != null && agg.InnerExceptions.Count > 0)
									r.error_msg = agg.InnerExceptions[0].Message;
							}
							callback(r);
						});
					}
					catch (Exception ex) {
						Result r;
						r = new Result() { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message};
						callback(r);
					}
					break;
				}
				case 9:
				{
					try {
						bool first = true;
						// This is the same New-then-Replace streaming scheme as service_state,
						// here carrying OrderRecord batches keyed by req_id.
						subscribe_orders(req_id, param as VoidMessage, (values) => {
							Result ch;
							ch = new Result() { status = ErrorCode.Success, stream_status = first ? StreamStatus.New : StreamStatus.Replace, values = values.Select<OrderRecord, IMessage>(x => x).ToList() };
							first = false;
							callback(ch);
						});
					}
					catch (Exception ex) {
						Result r;
						r = new Result() { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message};
						callback(r);
					}
					break;
				}
				case 10:
				{
					try {
						bool first = true;
						// Fill batches are streamed the same way, with their own first flag.
						subscribe_fills(req_id, param as VoidMessage, (values) => {
							Result ch;
							ch = new Result() { status = ErrorCode.Success, stream_status = first ? StreamStatus.New : StreamStatus.Replace, values = values.Select<Fill, IMessage>(x => x).ToList() };
							first = false;
							callback(ch);
						});
					}
					catch (Exception ex) {
						Result r;
						r = new Result() { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message};
						callback(r);
					}
					break;
				}
				case 11:
				{
					try {
						bool first = true;
						// BasePosition batches are streamed the same way.
						subscribe_base_positions(req_id, param as VoidMessage, (values) => {
							Result ch;
							ch = new Result() { status = ErrorCode.Success, stream_status = first ? StreamStatus.New : StreamStatus.Replace, values = values.Select<BasePosition, IMessage>(x => x).ToList() };
							first = false;
							callback(ch);
						});
					}
					catch (Exception ex) {
						Result r;
						r = new Result() { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message};
						callback(r);
					}
					break;
				}
			}
		}

		/// <summary>
		/// The service state stream is a plain Stream with no key, while the other three are keyed
		/// tables.
		/// </summary>
		protected core.Stream<ServiceStateRecord> _service_state_stream = new core.Stream<ServiceStateRecord>();
		/// <summary>
		/// Orders are keyed by the UInt32 from OrderRecord.Key. The removal predicate passed in
		/// always returns false.
		/// </summary>
		protected core.TableStream<OrderRecord, UInt32> _orders_stream = new core.TableStream<OrderRecord, UInt32>(orders_key, orders_is_removed);
		/// <summary>
		/// Fills are keyed by the string FillKey.
		/// </summary>
		protected core.TableStream<Fill, string> _fills_stream = new core.TableStream<Fill, string>(fills_key, fills_is_removed);
		/// <summary>
		/// Base positions are keyed by the string BasePosition.Key.
		/// </summary>
		protected core.TableStream<BasePosition, string> _base_positions_stream = new core.TableStream<BasePosition, string>(base_positions_key, base_positions_is_removed);

		/// <summary>
		/// These static functions are the key and removal selectors given to the TableStream
		/// fields. They must be static because they are used in field initializers.
		/// </summary>
		static protected UInt32 orders_key(OrderRecord r) { return r.Key; }
		/// <summary>
		/// No record is ever reported as removed by this predicate. The same holds for the fills
		/// and base_positions predicates.
		/// </summary>
		static protected bool orders_is_removed(OrderRecord r) { return false; }
		static protected string fills_key(Fill r) { return r.FillKey; }
		static protected bool fills_is_removed(Fill r) { return false; }
		static protected string base_positions_key(BasePosition r) { return r.Key; }
		static protected bool base_positions_is_removed(BasePosition r) { return false; }
		/// <summary>
		/// Only the four streaming indices have an unsubscribe. Cancelling any other method index
		/// falls through the switch and does nothing.
		/// </summary>
		public override void cancel_call(uint req_id, ServiceKey service, MethodDescriptor method)
		{
			switch (method.index) {
				case 0:
				{
					// req_id here must be the same value that call_method passed as subs_id when
					// subscribing.
					unsubscribe_service_state(req_id);
					break;
				}
				case 9:
				{
					unsubscribe_orders(req_id);
					break;
				}
				case 10:
				{
					unsubscribe_fills(req_id);
					break;
				}
				case 11:
				{
					unsubscribe_base_positions(req_id);
					break;
				}
			}
		}

		/// <summary>
		/// Implementations return a Task. A fault in that Task, or an exception thrown before it is
		/// returned, becomes a GenericError Result.
		/// </summary>
		abstract public Task<orderman.Response> create_order(orderman.Create request);
		abstract public Task<orderman.Response> cancel_order(orderman.Cancel request);
		abstract public Task<orderman.Response> update_order(orderman.Update request);
		abstract public Task<orderman.Response> detach_order(orderman.Detach request);
		abstract public Task<orderman.RFQResponse> send_rfq(orderman.RequestForQuote request);
		abstract public Task<orderman.UDSResponse> create_uds(orderman.SecurityDefinitionRequest request);
		abstract public Task<orderman.Routes> get_routes(orderman.VoidMessage request);
		abstract public Task<orderman.ExeSlots> get_exe_slots(orderman.VoidMessage request);
		/// <summary>
		/// An implementation should call sink with the full current set each time, since every
		/// batch after the first is marked Replace. It should stop once unsubscribe_service_state
		/// is called with the same subs_id.
		/// </summary>
		abstract public void subscribe_service_state(UInt32 subs_id, orderman.VoidMessage request, Action<IEnumerable<orderman.ServiceStateRecord>> sink);
		abstract public void unsubscribe_service_state(UInt32 subs_id);
		/// <summary>
		/// The orders sink receives OrderRecord batches. It is paired with unsubscribe_orders
		/// through the same subs_id.
		/// </summary>
		abstract public void subscribe_orders(UInt32 subs_id, orderman.VoidMessage request, Action<IEnumerable<orderman.OrderRecord>> sink);
		abstract public void unsubscribe_orders(UInt32 subs_id);
		abstract public void subscribe_fills(UInt32 subs_id, orderman.VoidMessage request, Action<IEnumerable<orderman.Fill>> sink);
		abstract public void unsubscribe_fills(UInt32 subs_id);
		/// <summary>
		/// The base positions sink follows the same subscribe and unsubscribe pairing as orders and
		/// fills.
		/// </summary>
		abstract public void subscribe_base_positions(UInt32 subs_id, orderman.VoidMessage request, Action<IEnumerable<orderman.BasePosition>> sink);
		abstract public void unsubscribe_base_positions(UInt32 subs_id);

	}
}
