/*
 * Declares the five-method ApiTestService contract and routes generic calls to it. Each method
 * gets a static descriptor, the descriptors are gathered into _methods and handed to ServiceBase
 * with the service name, and call_method picks the abstract handler by the descriptor's index.
 * Subclasses implement the handlers as Task-returning methods. For each of the five indices,
 * call_method turns the finished task, or a synchronous throw, into one zalsator.Result passed to
 * the callback. Every method takes EmptyRequest and yields UnitTestResult, so the five switch
 * cases differ only in which handler they invoke.
 */
using System;
using System.Threading.Tasks;
using Google.Protobuf;

using briribex.api.core;

namespace briribex.api.test
{
internal abstract class ApiTestServiceBlank : ServiceBase
{
  /// <summary>
  /// Each descriptor's index equals its position in _methods and the case label in call_method that
  /// handles it; changing one without the others sends calls to the wrong handler.
  /// </summary>
  private static readonly zalsator.MethodDescriptor test_empty_reply_desc = new zalsator.MethodDescriptor {
    name = "test_empty_reply",
    index = 0,
    param = EmptyRequest.Descriptor,
    result = UnitTestResult.Descriptor
  };

  private static readonly zalsator.MethodDescriptor run_hello_service_desc = new zalsator.MethodDescriptor {
    name = "run_hello_service",
    index = 1,
    param = EmptyRequest.Descriptor,
    result = UnitTestResult.Descriptor
  };

  private static readonly zalsator.MethodDescriptor stop_hello_service_desc = new zalsator.MethodDescriptor {
    name = "stop_hello_service",
    index = 2,
    param = EmptyRequest.Descriptor,
    result = UnitTestResult.Descriptor
  };

  private static readonly zalsator.MethodDescriptor run_shout_service_desc = new zalsator.MethodDescriptor {
    name = "run_shout_service",
    index = 3,
    param = EmptyRequest.Descriptor,
    result = UnitTestResult.Descriptor
  };

  private static readonly zalsator.MethodDescriptor stop_shout_service_desc = new zalsator.MethodDescriptor {
    name = "stop_shout_service",
    index = 4,
    param = EmptyRequest.Descriptor,
    result = UnitTestResult.Descriptor
  };
  /// <summary>
  /// Subclasses implement these. call_method reports the outcome of a returned task, and also
  /// catches an exception thrown before a task is returned.
  /// </summary>
  public abstract Task<UnitTestResult> test_empty_reply(EmptyRequest request);
  public abstract Task<UnitTestResult> run_hello_service(EmptyRequest request);
  public abstract Task<UnitTestResult> stop_hello_service(EmptyRequest request);
  public abstract Task<UnitTestResult> run_shout_service(EmptyRequest request);
  public abstract Task<UnitTestResult> stop_shout_service(EmptyRequest request);

  private static readonly zalsator.MethodDescriptor[] _methods =
  new zalsator.MethodDescriptor[] {
    test_empty_reply_desc,
    run_hello_service_desc,
    stop_hello_service_desc,
    run_shout_service_desc,
    stop_shout_service_desc
  };

  /// <summary>
  /// qualifier defaults to empty and is passed to ServiceBase along with the fixed name
  /// ApiTestService and the method table.
  /// </summary>
  protected ApiTestServiceBlank(ServiceContext sc, string qualifier = "")
  : base(sc, "ApiTestService", qualifier, _methods)
  {}

  /// <summary>
  /// Dispatches on method.index alone, so the descriptor's name plays no part in routing. The
  /// method returns void, so the outcome reaches the caller only through callback.
  /// </summary>
  public override void call_method(uint req_id, zalsator.ServiceKey service, zalsator.MethodDescriptor method, IMessage param, Action<zalsator.Result> callback) {
    switch(method.index) {
      case 0: {
        try {
          // The as cast yields null when param is null or another message type, and the handler
          // then receives null; no exception is raised here.
          var task = test_empty_reply(param as EmptyRequest);
          // The continuation runs once the task finishes, outside this try block, so an exception
          // thrown by callback inside it is not caught by the catch below.
          task.ContinueWith( (Task<UnitTestResult> t) => {
            var r = new zalsator.Result {
              status = zalsator.ErrorCode.Success,
              stream_status = zalsator.StreamStatus.Last
            };
            // On completion the single value is the handler's UnitTestResult. stream_status is
            // Last in every outcome, so each call yields one final Result.
            if (t.Status == TaskStatus.RanToCompletion) {
              r.values.Add(t.Result);
            }
            else {
              // Faulted and canceled tasks both land here. A fault wraps its errors in an
              // AggregateException, and only the first inner message is kept. A canceled task has
              // a null Exception, so its Result goes out as GenericError with error_msg unset.
              r.status = zalsator.ErrorCode.GenericError;
              var ae = t.Exception;
              if (ae != null && ae.InnerExceptions.Count > 0) {
                r.error_msg = ae.InnerExceptions[0].Message;
              }
            }
            callback(r);
          });
        }
        catch (Exception e) {
          // Reached when the handler throws synchronously, or when it returns a null task and
          // ContinueWith throws NullReferenceException. The callback then gets a GenericError
          // carrying that exception's message.
          var r = new zalsator.Result {
            status = zalsator.ErrorCode.GenericError,
            stream_status = zalsator.StreamStatus.Last,
            error_msg = e.Message
          };
          callback(r);
        }
        break;
      } //end case 0
      // Cases 1 to 4 repeat case 0's pattern, so a change to result handling must be made in all
      // five.
      case 1: {
        try {
          var task = run_hello_service(param as EmptyRequest);
          task.ContinueWith( (Task<UnitTestResult> t) => {
            var r = new zalsator.Result {
              status = zalsator.ErrorCode.Success,
              stream_status = zalsator.StreamStatus.Last
            };
            if (t.Status == TaskStatus.RanToCompletion) {
              r.values.Add(t.Result);
            }
            else {
              r.status = zalsator.ErrorCode.GenericError;
              var ae = t.Exception;
              if (ae != null && ae.InnerExceptions.Count > 0) {
                r.error_msg = ae.InnerExceptions[0].Message;
              }
            }
            callback(r);
          });
        }
        catch (Exception e) {
          var r = new zalsator.Result {
            status = zalsator.ErrorCode.GenericError,
            stream_status = zalsator.StreamStatus.Last,
            error_msg = e.Message
          };
          callback(r);
        }
        break;
      } //end case 1
      case 2: {
        try {
          var task = stop_hello_service(param as EmptyRequest);
          task.ContinueWith( (Task<UnitTestResult> t) => {
            var r = new zalsator.Result {
              status = zalsator.ErrorCode.Success,
              stream_status = zalsator.StreamStatus.Last
            };
            if (t.Status == TaskStatus.RanToCompletion) {
              r.values.Add(t.Result);
            }
            else {
              r.status = zalsator.ErrorCode.GenericError;
              var ae = t.Exception;
              if (ae != null && ae.InnerExceptions.Count > 0) {
                r.error_msg = ae.InnerExceptions[0].Message;
              }
            }
            callback(r);
          });
        }
        catch (Exception e) {
          var r = new zalsator.Result {
            status = zalsator.ErrorCode.GenericError,
            stream_status = zalsator.StreamStatus.Last,
            error_msg = e.Message
          };
          callback(r);
        }
        break;
      } //end case 2
      case 3: {
        try {
          var task = run_shout_service(param as EmptyRequest);
          task.ContinueWith( (Task<UnitTestResult> t) => {
            var r = new zalsator.Result {
              status = zalsator.ErrorCode.Success,
              stream_status = zalsator.StreamStatus.Last
            };
            if (t.Status == TaskStatus.RanToCompletion) {
              r.values.Add(t.Result);
            }
            else {
              r.status = zalsator.ErrorCode.GenericError;
              var ae = t.Exception;
              if (ae != null && ae.InnerExceptions.Count > 0) {
                r.error_msg = ae.InnerExceptions[0].Message;
              }
            }
            callback(r);
          });
        }
        catch (Exception e) {
          var r = new zalsator.Result {
            status = zalsator.ErrorCode.GenericError,
            stream_status = zalsator.StreamStatus.Last,
            error_msg = e.Message
          };
          callback(r);
        }
        break;
      } //end case 3
      // This is the highest index handled. Adding a method needs a new descriptor, an entry in
      // _methods, an abstract handler, and a case here with the matching index.
      case 4: {
        try {
          var task = stop_shout_service(param as EmptyRequest);
          task.ContinueWith( (Task<UnitTestResult> t) => {
            var r = new zalsator.Result {
              status = zalsator.ErrorCode.Success,
              stream_status = zalsator.StreamStatus.Last
            };
            if (t.Status == TaskStatus.RanToCompletion) {
              r.values.Add(t.Result);
            }
            else {
              r.status = zalsator.ErrorCode.GenericError;
              var ae = t.Exception;
              if (ae != null && ae.InnerExceptions.Count > 0) {
                r.error_msg = ae.InnerExceptions[0].Message;
              }
            }
            callback(r);
          });
        }
        catch (Exception e) {
          var r = new zalsator.Result {
            status = zalsator.ErrorCode.GenericError,
            stream_status = zalsator.StreamStatus.Last,
            error_msg = e.Message
          };
          callback(r);
        }
        break;
      } //end case 4
      default:
        return;
    }//end switch
  }//end call_method()

  public override void cancel_call(uint req_id, zalsator.ServiceKey service, zalsator.MethodDescriptor method) {
  }

}//end class ApiTestServiceBlank
}
