using briribex.api.core;
using briribex.zalsator;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace briribex.history {
	abstract class WebApiDataBridgeServiceBlank : ServiceBase {
		protected WebApiDataBridgeServiceBlank(ServiceContext sc, string qualifier = "")
			: base(sc, "WebApiDataBridgeService", qualifier, _methods) {
		}

		public abstract Task<ResolveSymbolsAndFutureResponse> resolve_symbols_and_futures(ResolveSymbolsAndFuturesRequest request);

		public abstract Task<WebApiDataBridgeTimeBarsResponse> get_time_bars(WebApiDataBridgeTimeBarsRequest request);

		public override void call_method(uint req_id, ServiceKey service, MethodDescriptor method, 
					global::Google.Protobuf.IMessage param, Action<Result> callback) {
			switch(method.index) {
			case 0://resolve_symbols_and_futures
				try {
					resolve_symbols_and_futures(param as ResolveSymbolsAndFuturesRequest).ContinueWith(t => {
						Result result = new Result { status = ErrorCode.Success, stream_status = StreamStatus.Last };
						if (t.Status == TaskStatus.RanToCompletion) {
							result.values.Add(t.Result);
						} else {
							result.status = ErrorCode.GenericError;
							var ae = t.Exception;
							if (ae != null && ae.InnerExceptions.Count > 0) {
								result.error_msg = ae.InnerExceptions[0].Message;
							}
						}
						callback(result);
					});
				} catch(Exception ex) {
					Result result = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message };
					callback(result);
				}
				break;
			case 1://get_time_bars
				try {
					get_time_bars(param as WebApiDataBridgeTimeBarsRequest).ContinueWith(t => {
						Result result = new Result { status = ErrorCode.Success, stream_status = StreamStatus.Last };
						if (t.Status == TaskStatus.RanToCompletion) {
							result.values.Add(t.Result);
						} else {
							result.status = ErrorCode.GenericError;
							var ae = t.Exception;
							if (ae != null && ae.InnerExceptions.Count > 0) {
								result.error_msg = ae.InnerExceptions[0].Message;
							}
						}
						callback(result);
					});
				} catch(Exception ex) {
					Result result = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message };
					callback(result);
				}
				break;
			}
		}

		public override void cancel_call(uint req_id, ServiceKey service, MethodDescriptor method) {
		}

		private static readonly MethodDescriptor resolve_symbols_and_futures_desc = new MethodDescriptor() { name = "resolve_symbols_and_futures", index = 0, 
				param = ResolveSymbolsAndFuturesRequest.Descriptor, result = ResolveSymbolsAndFutureResponse.Descriptor };
		private static readonly MethodDescriptor get_time_bars_desc = new MethodDescriptor() { name = "get_time_bars", index = 1, 
				param = WebApiDataBridgeTimeBarsRequest.Descriptor, result = WebApiDataBridgeTimeBarsResponse.Descriptor };
		private static readonly MethodDescriptor[] _methods = {resolve_symbols_and_futures_desc, get_time_bars_desc };
	}
}
