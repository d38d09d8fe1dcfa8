/*
 * Serves the four calls of a service registered as "WebApiDataService" by sending each incoming
 * call to an abstract handler that a subclass must supply. call_method picks the handler from the
 * method descriptor's index. It turns the handler's task into a single Result marked as the last
 * of its stream and passes that Result to the caller's callback. The static descriptor table given
 * to the base constructor fixes which index means which method, so the table and the switch have
 * to agree.
 */
namespace briribex.api.md
{
	using System;
	using System.Threading.Tasks;
	using Google.Protobuf;
	using briribex.api.core;
	using briribex.zalsator;

	
	internal abstract class WebApiDataServiceBlank : ServiceBase
	{
		public abstract Task<VolumeDistributionResponse> get_volume_distribution(VolumeDistributionRequest request);
		public abstract Task<SessionScheduleResponse> get_session_schedule(SessionScheduleRequest request);
		public abstract Task<OHLCSResponse> get_ohlcs(OHLCSRequest request);
		public abstract Task<SymbolResolutionResponse> get_symbol(SymbolResolutionRequest request);

		/// <summary>
		/// Static initializers run in textual order, so _methods must stay declared after the four
		/// descriptor fields it collects, or the array would hold nulls.
		/// </summary>
		protected WebApiDataServiceBlank(ServiceContext sc, string qualifier = "")
			: base(sc, "WebApiDataService", qualifier, _methods) {}

		public override void call_method(uint req_id, ServiceKey service, MethodDescriptor method, IMessage param, Action<Result> callback)
		{
			// Only indexes 0 to 3 are handled; any other index matches no case, so the method
			// returns without calling the callback.
			switch(method.index)
			{
				case 0:
					try
					{
						// The `as` cast gives null when param is of another message type, and that
						// null is what the handler receives.
						get_volume_distribution(param as VolumeDistributionRequest).ContinueWith(t => {
							var response = new Result {
								status = ErrorCode.Success,
								stream_status = StreamStatus.Last
							};
							// Faulted and canceled tasks both land in the else branch. A canceled
							// task has no Exception, so its Result carries GenericError with no
							// error_msg, and a fault keeps only the first inner exception's
							// message.
							if(t.Status == TaskStatus.RanToCompletion)
							{
								response.values.Add(t.Result);
							}
							else
							{
								response.status = ErrorCode.GenericError;
								var aggregateException = t.Exception;
								if(aggregateException != null && aggregateException.InnerExceptions.Count > 0)
								{
									response.error_msg = aggregateException.InnerExceptions[0].Message;
								}
							}
							callback(response);
						});
					}
					catch(Exception e)
					{
						// Reached only when the handler throws before returning a task, for
						// example a non-async override; exceptions inside an async handler surface
						// through the task instead.
						var response = new Result {
							status = ErrorCode.GenericError,
							stream_status = StreamStatus.Last,
							error_msg = e.Message
						};
						callback(response);
					}
					break;
				// Same pattern as case 0: one Result per call, success carries the handler's
				// response as the only value.
				case 1:
					try
					{
						get_session_schedule(param as SessionScheduleRequest).ContinueWith(t => {
							var response = new Result {
								status = ErrorCode.Success,
								stream_status = StreamStatus.Last
							};
							if(t.Status == TaskStatus.RanToCompletion)
							{
								response.values.Add(t.Result);
							}
							else
							{
								response.status = ErrorCode.GenericError;
								var aggregateException = t.Exception;
								if(aggregateException != null && aggregateException.InnerExceptions.Count > 0)
								{
									response.error_msg = aggregateException.InnerExceptions[0].Message;
								}
							}
							callback(response);
						});
					}
					catch(Exception e)
					{
						var response = new Result {
							status = ErrorCode.GenericError,
							stream_status = StreamStatus.Last,
							error_msg = e.Message
						};
						callback(response);
					}
					break;
				case 2:
					try
					{
						get_ohlcs(param as OHLCSRequest).ContinueWith(t => {
							var response = new Result {
								status = ErrorCode.Success,
								stream_status = StreamStatus.Last
							};
							if(t.Status == TaskStatus.RanToCompletion)
							{
								response.values.Add(t.Result);
							}
							else
							{
								response.status = ErrorCode.GenericError;
								var aggregateException = t.Exception;
								if(aggregateException != null && aggregateException.InnerExceptions.Count > 0)
								{
									response.error_msg = aggregateException.InnerExceptions[0].Message;
								}
							}
							callback(response);
						});
					}
					catch(Exception e)
					{
						var response = new Result {
							status = ErrorCode.GenericError,
							stream_status = StreamStatus.Last,
							error_msg = e.Message
						};
						callback(response);
					}
					break;
				case 3:
					try
					{
						get_symbol(param as SymbolResolutionRequest).ContinueWith(t => {
							var response = new Result {
								status = ErrorCode.Success,
								stream_status = StreamStatus.Last
							};
							if(t.Status == TaskStatus.RanToCompletion)
							{
								response.values.Add(t.Result);
							}
							else
							{
								response.status = ErrorCode.GenericError;
								var aggregateException = t.Exception;
								if(aggregateException != null && aggregateException.InnerExceptions.Count > 0)
								{
									response.error_msg = aggregateException.InnerExceptions[0].Message;
								}
							}
							callback(response);
						});
					}
					catch(Exception e)
					{
						var response = new Result {
							status = ErrorCode.GenericError,
							stream_status = StreamStatus.Last,
							error_msg = e.Message
						};
						callback(response);
					}
					break;
			}
		}
		
		/// <summary>
		/// Cancellation is ignored, so a running handler still completes and still invokes its
		/// callback.
		/// </summary>
		public override void cancel_call(uint req_id, ServiceKey service, MethodDescriptor method)
		{}
		
		static readonly MethodDescriptor get_volume_distribution_desc = new MethodDescriptor {
			name = "get_volume_distribution", index = 0,
			param = VolumeDistributionRequest.Descriptor,
			result = VolumeDistributionResponse.Descriptor,
		};
		static readonly MethodDescriptor get_session_schedule_desc = new MethodDescriptor {
			name = "get_session_schedule", index = 1,
			param = SessionScheduleRequest.Descriptor,
			result = SessionScheduleResponse.Descriptor,
		};
		static readonly MethodDescriptor get_ohlcs_desc = new MethodDescriptor {
			name = "get_ohlcs", index = 2,
			param = OHLCSRequest.Descriptor,
			result = OHLCSResponse.Descriptor,
		};
		static readonly MethodDescriptor get_symbol_desc = new MethodDescriptor {
			name = "get_symbol", index = 3,
			param = SymbolResolutionRequest.Descriptor,
			result = SymbolResolutionResponse.Descriptor,
		};
		/// <summary>
		/// Position in this array must equal each descriptor's index, which is also the case label
		/// used in call_method.
		/// </summary>
		static readonly MethodDescriptor[] _methods = new[] {
			get_volume_distribution_desc,
			get_session_schedule_desc,
			get_ohlcs_desc,
			get_symbol_desc,
		};
	}
}
