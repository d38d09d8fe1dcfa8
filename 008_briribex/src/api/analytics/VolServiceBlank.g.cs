using briribex.api.core;
using briribex.zalsator;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace briribex.api.analytics {
	abstract class VolServiceBlank : ServiceBase {
		protected VolServiceBlank(ServiceContext sc, string qualifier = "")
			: base(sc, "VolService", qualifier, _methods) {
		}

		public abstract Task<ResultMessage> shift_vol(VolShiftQuery request);

		public abstract void subscribe_implied_vol_curve(uint subs_id, ImpliedVolQuery request, Action<System.Collections.Generic.IEnumerable<StrikeVolCurve>> sink);
		public abstract void unsubscribe_implied_vol_curve(uint subs_id);
		protected TableStream<StrikeVolCurve, ulong> _implied_vol_curve_stream
			= new TableStream<StrikeVolCurve, ulong>(implied_vol_curve_key, implied_vol_curve_is_removed);
		protected static ulong implied_vol_curve_key(StrikeVolCurve r) { return r.DateKey; }
		protected static bool implied_vol_curve_is_removed(StrikeVolCurve r) { return false; }

		public abstract Task<ResultMessage> global_shift(VolShiftQuery request);

		public abstract void subscribe_vol_term_structure(uint subs_id, VolTermQuery request, Action<System.Collections.Generic.IEnumerable<VolTermStructure>> sink);
		public abstract void unsubscribe_vol_term_structure(uint subs_id);
		protected TableStream<VolTermStructure, string> _vol_term_structure_stream
			= new TableStream<VolTermStructure, string>(vol_term_structure_key, vol_term_structure_is_removed);
		protected static string vol_term_structure_key(VolTermStructure r) { return r.DriverSymbol; }
		protected static bool vol_term_structure_is_removed(VolTermStructure r) { return false; }

		public override void call_method(uint req_id, ServiceKey service, MethodDescriptor method, 
					global::Google.Protobuf.IMessage param, Action<Result> callback) {
			switch(method.index) {
			case 0://shift_vol
				try {
					shift_vol(param as VolShiftQuery).ContinueWith(t => {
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
			case 1://implied_vol_curve
				try {
					bool first = true;
					subscribe_implied_vol_curve(req_id, param as ImpliedVolQuery, values => {
						Result result = new Result {
							status = ErrorCode.Success,
							stream_status = first ? StreamStatus.First : StreamStatus.Update,
							values = values.Select(x => (global::Google.Protobuf.IMessage)x).ToList()
						};
						first = false;
						callback(result);
					});
				} catch(Exception ex) {
					Result result = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message };
					callback(result);
				}
				break;
			case 2://global_shift
				try {
					global_shift(param as VolShiftQuery).ContinueWith(t => {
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
			case 3://vol_term_structure
				try {
					bool first = true;
					subscribe_vol_term_structure(req_id, param as VolTermQuery, values => {
						Result result = new Result {
							status = ErrorCode.Success,
							stream_status = first ? StreamStatus.First : StreamStatus.Update,
							values = values.Select(x => (global::Google.Protobuf.IMessage)x).ToList()
						};
						first = false;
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
			switch(method.index) {
				case 1://implied_vol_curve
					unsubscribe_implied_vol_curve(req_id);
					break;
				case 3://vol_term_structure
					unsubscribe_vol_term_structure(req_id);
					break;
			}
		}

		private static readonly MethodDescriptor shift_vol_desc = new MethodDescriptor() { name = "shift_vol", index = 0, 
				param = VolShiftQuery.Descriptor, result = ResultMessage.Descriptor };
		private static readonly MethodDescriptor implied_vol_curve_desc = new MethodDescriptor() { name = "implied_vol_curve", index = 1, 
				param = ImpliedVolQuery.Descriptor, result = StrikeVolCurve.Descriptor };
		private static readonly MethodDescriptor global_shift_desc = new MethodDescriptor() { name = "global_shift", index = 2, 
				param = VolShiftQuery.Descriptor, result = ResultMessage.Descriptor };
		private static readonly MethodDescriptor vol_term_structure_desc = new MethodDescriptor() { name = "vol_term_structure", index = 3, 
				param = VolTermQuery.Descriptor, result = VolTermStructure.Descriptor };
		private static readonly MethodDescriptor[] _methods = {shift_vol_desc, implied_vol_curve_desc, global_shift_desc, vol_term_structure_desc };
	}
}
