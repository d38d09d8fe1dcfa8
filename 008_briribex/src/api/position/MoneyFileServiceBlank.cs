/*
 * Routes the generic call with index 0 to the abstract parse_money_csv, casting the parameter to
 * Money_CSVBlock. The task's outcome is reported as one Result with stream status Last, with the
 * same success and error handling as the margin service. There are no streaming methods, so
 * cancellation has nothing to act on.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using briribex.zalsator;
using Google.Protobuf;

namespace briribex.api.position {
internal abstract class MoneyFileServiceBlank : briribex.api.core.ServiceBase {
  public abstract Task<Money_ParseResult> parse_money_csv(Money_CSVBlock request);

  protected MoneyFileServiceBlank(briribex.api.core.ServiceContext sc, string qualifier = "")
      : base(sc, "MoneyFileService", qualifier, _methods) {
  }

  public override void call_method(uint req_id, briribex.zalsator.ServiceKey service, briribex.zalsator.MethodDescriptor method,
      IMessage param, Action<briribex.zalsator.Result> callback) {
    switch(method.index) {
      case 0: {  // parse_money_csv
        try {
          // A parameter of another message type arrives as null; a canceled task yields
          // GenericError without an error message.
          parse_money_csv(param as Money_CSVBlock).ContinueWith(t => {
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
        break;  // parse_money_csv
      }
    }
  }

  /// <summary>
  /// The empty switch means cancelling any call here has no effect; a started parse still runs and
  /// invokes its callback.
  /// </summary>
  public override void cancel_call(uint req_id, briribex.zalsator.ServiceKey service, briribex.zalsator.MethodDescriptor method) {
    switch(method.index) {
    }
  }

  private static readonly MethodDescriptor parse_money_csv_desc = new MethodDescriptor {
    name = "parse_money_csv",
    index = 0,
    param = Money_CSVBlock.Descriptor,
    result = Money_ParseResult.Descriptor
  };

  /// <summary>
  /// Declared after parse_money_csv_desc because static initializers run in textual order.
  /// </summary>
  private static readonly MethodDescriptor[] _methods = new MethodDescriptor[] {
    parse_money_csv_desc
  };
}
}
