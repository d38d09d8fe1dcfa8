/*
 * Adapts a generic dispatch interface to eight typed margin operations that a subclass implements:
 * six request/response calls and two subscriptions. call_method picks an abstract method by the
 * descriptor's index and casts the untyped protobuf parameter to that method's request type. It
 * then turns the outcome into one or more Result messages passed to the caller's callback.
 * cancel_call uses the same index to end a subscription, passing the request id that served as the
 * subscription id when it started. The static descriptor table at the bottom is handed to the base
 * constructor, so a descriptor's index, its array position and its switch case must all agree.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using briribex.zalsator;
using Google.Protobuf;

namespace briribex.api.position {
/// <summary>
/// Subclasses supply the eight abstract operations; everything else in this class is routing and
/// descriptor data.
/// </summary>
internal abstract class MarginServiceBlank : briribex.api.core.ServiceBase {
  public abstract Task<MarginResult> get_margin(MarginRequest request);
  public abstract Task<ExcessLiquidityReport> get_excess_liquidity_report(MarginRequest request);
  public abstract Task<ResultMessage> set_should_enforce_margin(EnforceUpdate request);
  public abstract Task<ResultMessage> set_cash_factor(CashFactorUpdate request);
  public abstract Task<ResultMessage> set_cash_balance(CashBalanceUpdate request);
  public abstract Task<ResultMessage> set_cash_balance_batch(CashBalanceBatch request);
  public abstract void subscribe_margin_data(uint subs_id, VoidMessage request, Action<IEnumerable<MarginResult>> sink);
  public abstract void unsubscribe_margin_data(uint subs_id);
  public abstract void subscribe_excess_liquidity_report(uint subs_id, VoidMessage request, Action<IEnumerable<ExcessLiquidityReport>> sink);
  public abstract void unsubscribe_excess_liquidity_report(uint subs_id);

  /// <summary>
  /// Static fields are initialized before any constructor runs, so _methods is already filled when
  /// it reaches the base; the qualifier defaults to an empty string.
  /// </summary>
  protected MarginServiceBlank(briribex.api.core.ServiceContext sc, string qualifier = "")
      : base(sc, "MarginService", qualifier, _methods) {
  }

  /// <summary>
  /// Keyed by each result's Account, with a removal predicate that returns false for every row; the
  /// field is protected so subclasses can use it, and nothing in this class reads it.
  /// </summary>
  protected briribex.api.core.TableStream<MarginResult, string> _margin_data_stream = 
      new briribex.api.core.TableStream<MarginResult, string>(
          margin_data_key, margin_data_is_removed);

  protected static string margin_data_key(MarginResult r) {
    return r.Account;
  }

  protected static bool margin_data_is_removed(MarginResult r) {
    return false;
  }

  /// <summary>
  /// Same layout as the margin stream, also keyed by Account and with a predicate that returns
  /// false for every report.
  /// </summary>
  protected briribex.api.core.TableStream<ExcessLiquidityReport, string> _excess_liquidity_report_stream = 
      new briribex.api.core.TableStream<ExcessLiquidityReport, string>(
          excess_liquidity_report_key, excess_liquidity_report_is_removed);

  protected static string excess_liquidity_report_key(ExcessLiquidityReport r) {
    return r.Account;
  }

  protected static bool excess_liquidity_report_is_removed(ExcessLiquidityReport r) {
    return false;
  }

  public override void call_method(uint req_id, briribex.zalsator.ServiceKey service, briribex.zalsator.MethodDescriptor method,
      IMessage param, Action<briribex.zalsator.Result> callback) {
    // The index comes from the descriptor the caller resolved; a value outside 0 to 7 matches no
    // case, so nothing happens and the callback is never invoked.
    switch(method.index) {
      case 0: {  // get_margin
        try {
          // The 'as' cast yields null when param is some other message type, and that null is
          // passed to get_margin unchanged. ContinueWith runs once the task has finished in any
          // state, not only on success.
          get_margin(param as MarginRequest).ContinueWith(t => {
            var result = new briribex.zalsator.Result{
              status = briribex.zalsator.ErrorCode.Success,
              stream_status = briribex.zalsator.StreamStatus.Last
            };
            // Anything other than RanToCompletion, whether faulted or canceled, becomes
            // GenericError; a canceled task has a null Exception, so error_msg stays unset in that
            // case.
            if (t.Status == TaskStatus.RanToCompletion) {
              result.values.Add(t.Result);
            } else {
              result.status = briribex.zalsator.ErrorCode.GenericError;
              var exception = t.Exception;
              if (exception != null && exception.InnerExceptions.Count > 0) {
                // Only the first inner exception's message is reported; any others in the
                // AggregateException are dropped.
                result.error_msg = exception.InnerExceptions[0].Message;
              }
            }
            callback.Invoke(result);
          });
        } catch (Exception e) {
          var exception_result = new briribex.zalsator.Result{
            status = briribex.zalsator.ErrorCode.GenericError,
            stream_status = briribex.zalsator.StreamStatus.Last,
            error_msg = e.Message
          };
          callback(exception_result);
        }
        break;  // get_margin
      }
      // Cases 1 to 5 repeat the case 0 pattern, differing only in the method called and the
      // request type it is cast to.
      case 1: {  // get_excess_liquidity_report
        try {
          get_excess_liquidity_report(param as MarginRequest).ContinueWith(t => {
            var result = new briribex.zalsator.Result{
              status = briribex.zalsator.ErrorCode.Success,
              stream_status = briribex.zalsator.StreamStatus.Last
            };
            if (t.Status == TaskStatus.RanToCompletion) {
              result.values.Add(t.Result);
            } else {
              result.status = briribex.zalsator.ErrorCode.GenericError;
              var exception = t.Exception;
              if (exception != null && exception.InnerExceptions.Count > 0) {
                result.error_msg = exception.InnerExceptions[0].Message;
              }
            }
            callback.Invoke(result);
          });
        } catch (Exception e) {
          var exception_result = new briribex.zalsator.Result{
            status = briribex.zalsator.ErrorCode.GenericError,
            stream_status = briribex.zalsator.StreamStatus.Last,
            error_msg = e.Message
          };
          callback(exception_result);
        }
        break;  // get_excess_liquidity_report
      }
      case 2: {  // set_should_enforce_margin
        try {
          set_should_enforce_margin(param as EnforceUpdate).ContinueWith(t => {
            var result = new briribex.zalsator.Result{
              status = briribex.zalsator.ErrorCode.Success,
              stream_status = briribex.zalsator.StreamStatus.Last
            };
            if (t.Status == TaskStatus.RanToCompletion) {
              result.values.Add(t.Result);
            } else {
              result.status = briribex.zalsator.ErrorCode.GenericError;
              var exception = t.Exception;
              if (exception != null && exception.InnerExceptions.Count > 0) {
                result.error_msg = exception.InnerExceptions[0].Message;
              }
            }
            callback.Invoke(result);
          });
        } catch (Exception e) {
          var exception_result = new briribex.zalsator.Result{
            status = briribex.zalsator.ErrorCode.GenericError,
            stream_status = briribex.zalsator.StreamStatus.Last,
            error_msg = e.Message
          };
          callback(exception_result);
        }
        break;  // set_should_enforce_margin
      }
      case 3: {  // set_cash_factor
        try {
          set_cash_factor(param as CashFactorUpdate).ContinueWith(t => {
            var result = new briribex.zalsator.Result{
              status = briribex.zalsator.ErrorCode.Success,
              stream_status = briribex.zalsator.StreamStatus.Last
            };
            if (t.Status == TaskStatus.RanToCompletion) {
              result.values.Add(t.Result);
            } else {
              result.status = briribex.zalsator.ErrorCode.GenericError;
              var exception = t.Exception;
              if (exception != null && exception.InnerExceptions.Count > 0) {
                result.error_msg = exception.InnerExceptions[0].Message;
              }
            }
            callback.Invoke(result);
          });
        } catch (Exception e) {
          var exception_result = new briribex.zalsator.Result{
            status = briribex.zalsator.ErrorCode.GenericError,
            stream_status = briribex.zalsator.StreamStatus.Last,
            error_msg = e.Message
          };
          callback(exception_result);
        }
        break;  // set_cash_factor
      }
      case 4: {  // set_cash_balance
        try {
          set_cash_balance(param as CashBalanceUpdate).ContinueWith(t => {
            var result = new briribex.zalsator.Result{
              status = briribex.zalsator.ErrorCode.Success,
              stream_status = briribex.zalsator.StreamStatus.Last
            };
            if (t.Status == TaskStatus.RanToCompletion) {
              result.values.Add(t.Result);
            } else {
              result.status = briribex.zalsator.ErrorCode.GenericError;
              var exception = t.Exception;
              if (exception != null && exception.InnerExceptions.Count > 0) {
                result.error_msg = exception.InnerExceptions[0].Message;
              }
            }
            callback.Invoke(result);
          });
        } catch (Exception e) {
          var exception_result = new briribex.zalsator.Result{
            status = briribex.zalsator.ErrorCode.GenericError,
            stream_status = briribex.zalsator.StreamStatus.Last,
            error_msg = e.Message
          };
          callback(exception_result);
        }
        break;  // set_cash_balance
      }
      case 5: {  // set_cash_balance_batch
        try {
          set_cash_balance_batch(param as CashBalanceBatch).ContinueWith(t => {
            var result = new briribex.zalsator.Result{
              status = briribex.zalsator.ErrorCode.Success,
              stream_status = briribex.zalsator.StreamStatus.Last
            };
            if (t.Status == TaskStatus.RanToCompletion) {
              result.values.Add(t.Result);
            } else {
              result.status = briribex.zalsator.ErrorCode.GenericError;
              var exception = t.Exception;
              if (exception != null && exception.InnerExceptions.Count > 0) {
                result.error_msg = exception.InnerExceptions[0].Message;
              }
            }
            callback.Invoke(result);
          });
        } catch (Exception e) {
          var exception_result = new briribex.zalsator.Result{
            status = briribex.zalsator.ErrorCode.GenericError,
            stream_status = briribex.zalsator.StreamStatus.Last,
            error_msg = e.Message
          };
          callback(exception_result);
        }
        break;  // set_cash_balance_batch
      }
      case 6: {  // margin_data
        try {
          bool first = true;
          // req_id doubles as the subscription id, which cancel_call later passes to
          // unsubscribe_margin_data. The sink may be called many times, and each call becomes one
          // Result carrying that whole batch.
          subscribe_margin_data(req_id, param as VoidMessage, values => {
            var result = new briribex.zalsator.Result{
              status = briribex.zalsator.ErrorCode.Success,
              stream_status = first ? briribex.zalsator.StreamStatus.First : briribex.zalsator.StreamStatus.Next,
              values = values.Select(x => (IMessage)x).ToList()
            };
            // first is captured by the closure and is separate for each request, so the first
            // batch is tagged First and every later batch Next; this success path never sends
            // Last.
            first = false;
            callback.Invoke(result);
          });
        } catch (Exception e) {
          var exception_result = new briribex.zalsator.Result{
            status = briribex.zalsator.ErrorCode.GenericError,
            stream_status = briribex.zalsator.StreamStatus.Last,
            error_msg = e.Message
          };
          callback(exception_result);
        }
        break;  // margin_data
      }
      case 7: {  // excess_liquidity_report
        try {
          // Same streaming pattern as case 6, with its own first flag for each request.
          bool first = true;
          subscribe_excess_liquidity_report(req_id, param as VoidMessage, values => {
            var result = new briribex.zalsator.Result{
              status = briribex.zalsator.ErrorCode.Success,
              stream_status = first ? briribex.zalsator.StreamStatus.First : briribex.zalsator.StreamStatus.Next,
              values = values.Select(x => (IMessage)x).ToList()
            };
            first = false;
            callback.Invoke(result);
          });
        } catch (Exception e) {
          var exception_result = new briribex.zalsator.Result{
            status = briribex.zalsator.ErrorCode.GenericError,
            stream_status = briribex.zalsator.StreamStatus.Last,
            error_msg = e.Message
          };
          callback(exception_result);
        }
        break;  // excess_liquidity_report
      }
    }
  }

  /// <summary>
  /// Only the two subscription indices have anything to undo; for indices 0 to 5 this does nothing.
  /// </summary>
  public override void cancel_call(uint req_id, briribex.zalsator.ServiceKey service, briribex.zalsator.MethodDescriptor method) {
    switch(method.index) {
      case 6: {  // margin_data
        unsubscribe_margin_data(req_id);
        break;  // margin_data
      }
      case 7: {  // excess_liquidity_report
        unsubscribe_excess_liquidity_report(req_id);
        break;  // excess_liquidity_report
      }
    }
  }

  /// <summary>
  /// Its index must equal its position in _methods and its case number in call_method and
  /// cancel_call.
  /// </summary>
  private static readonly MethodDescriptor get_margin_desc = new MethodDescriptor {
    name = "get_margin",
    index = 0,
    param = MarginRequest.Descriptor,
    result = MarginResult.Descriptor
  };

  private static readonly MethodDescriptor get_excess_liquidity_report_desc = new MethodDescriptor {
    name = "get_excess_liquidity_report",
    index = 1,
    param = MarginRequest.Descriptor,
    result = ExcessLiquidityReport.Descriptor
  };

  private static readonly MethodDescriptor set_should_enforce_margin_desc = new MethodDescriptor {
    name = "set_should_enforce_margin",
    index = 2,
    param = EnforceUpdate.Descriptor,
    result = ResultMessage.Descriptor
  };

  private static readonly MethodDescriptor set_cash_factor_desc = new MethodDescriptor {
    name = "set_cash_factor",
    index = 3,
    param = CashFactorUpdate.Descriptor,
    result = ResultMessage.Descriptor
  };

  private static readonly MethodDescriptor set_cash_balance_desc = new MethodDescriptor {
    name = "set_cash_balance",
    index = 4,
    param = CashBalanceUpdate.Descriptor,
    result = ResultMessage.Descriptor
  };

  private static readonly MethodDescriptor set_cash_balance_batch_desc = new MethodDescriptor {
    name = "set_cash_balance_batch",
    index = 5,
    param = CashBalanceBatch.Descriptor,
    result = ResultMessage.Descriptor
  };

  /// <summary>
  /// Both streaming descriptors take VoidMessage, so starting a subscription carries no parameters.
  /// </summary>
  private static readonly MethodDescriptor margin_data_desc = new MethodDescriptor {
    name = "margin_data",
    index = 6,
    param = VoidMessage.Descriptor,
    result = MarginResult.Descriptor
  };

  private static readonly MethodDescriptor excess_liquidity_report_desc = new MethodDescriptor {
    name = "excess_liquidity_report",
    index = 7,
    param = VoidMessage.Descriptor,
    result = ExcessLiquidityReport.Descriptor
  };

  /// <summary>
  /// Static field initializers run in textual order, so this array must stay below the descriptors
  /// it lists or it would capture nulls.
  /// </summary>
  private static readonly MethodDescriptor[] _methods = new MethodDescriptor[] {
    get_margin_desc,
    get_excess_liquidity_report_desc,
    set_should_enforce_margin_desc,
    set_cash_factor_desc,
    set_cash_balance_desc,
    set_cash_balance_batch_desc,
    margin_data_desc,
    excess_liquidity_report_desc
  };
}
}
