/*
 * Declares the three-method AuthService contract and routes generic calls to it, using the same
 * pattern as the test service adapter. Static descriptors listed in _methods are given to
 * ServiceBase, and call_method selects the abstract handler by descriptor index. Each method here
 * has its own request and response types, so each case casts param to a different message class
 * before invoking its handler.
 */
using System;
using System.Threading.Tasks;
using Google.Protobuf;

using briribex.api.core;

namespace briribex.api.user
{
internal abstract class AuthServiceBlank : ServiceBase
{
  /// <summary>
  /// Indices 0 to 2 equal each descriptor's position in _methods and its switch label. param and
  /// result name the protobuf message types for the call.
  /// </summary>
  private static readonly zalsator.MethodDescriptor authenticate_login_desc = new zalsator.MethodDescriptor {
    name = "authenticate_login",
    index = 0,
    param = AuthenticateLoginRequest.Descriptor,
    result = AuthenticateLoginResponse.Descriptor
  };

  private static readonly zalsator.MethodDescriptor get_users_desc = new zalsator.MethodDescriptor {
    name = "get_users",
    index = 1,
    param = GetUsersRequest.Descriptor,
    result = GetUsersResponse.Descriptor
  };

  /// <summary>
  /// clear_all_sessions takes VoidMessage and answers with ResultMessage, unlike the
  /// request/response pairs used by the other two methods.
  /// </summary>
  private static readonly zalsator.MethodDescriptor clear_all_sessions_desc = new zalsator.MethodDescriptor {
    name = "clear_all_sessions",
    index = 2,
    param = VoidMessage.Descriptor,
    result = ResultMessage.Descriptor
  };

  /// <summary>
  /// Subclasses supply these. A null task or a synchronous throw becomes a GenericError Result
  /// instead of escaping call_method.
  /// </summary>
  public abstract Task<AuthenticateLoginResponse> authenticate_login(AuthenticateLoginRequest request);
  public abstract Task<GetUsersResponse> get_users(GetUsersRequest request);
  public abstract Task<ResultMessage> clear_all_sessions(VoidMessage request);

  private static readonly zalsator.MethodDescriptor[] _methods =
  new zalsator.MethodDescriptor[] {
    authenticate_login_desc,
    get_users_desc,
    clear_all_sessions_desc
  };

  /// <summary>
  /// Registers under the fixed name AuthService, with an optional qualifier that defaults to empty.
  /// </summary>
  protected AuthServiceBlank(ServiceContext sc, string qualifier = "")
  : base(sc, "AuthService", qualifier, _methods)
  {}

  public override void call_method(uint req_id, zalsator.ServiceKey service, zalsator.MethodDescriptor method, IMessage param, Action<zalsator.Result> callback) {
    switch(method.index) {
      case 0: {
        try {
          // A null param, or one of another type, becomes null through as, so authenticate_login
          // receives a null request.
          var task = authenticate_login(param as AuthenticateLoginRequest);
          task.ContinueWith( (Task<AuthenticateLoginResponse> t) => {
            var r = new zalsator.Result {
              status = zalsator.ErrorCode.Success,
              stream_status = zalsator.StreamStatus.Last
            };
            // On completion the response object is the Result's single value. Any other task
            // status becomes GenericError.
            if (t.Status == TaskStatus.RanToCompletion) {
              r.values.Add(t.Result);
            }
            else {
              // For a canceled task Exception is null, which leaves error_msg unset. For a fault,
              // only the first inner exception's message survives.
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
      } //end case 0
      case 1: {
        try {
          var task = get_users(param as GetUsersRequest);
          task.ContinueWith( (Task<GetUsersResponse> t) => {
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
          // param is cast to VoidMessage here, so a request of another type reaches
          // clear_all_sessions as null.
          var task = clear_all_sessions(param as VoidMessage);
          task.ContinueWith( (Task<ResultMessage> t) => {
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
            // callback runs inside the continuation, so an exception it throws is not caught by
            // this case's catch block.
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
      default:
        return;
    }//end switch
  }//end call_method()

  public override void cancel_call(uint req_id, zalsator.ServiceKey service, zalsator.MethodDescriptor method) {
  }

}//end class AuthServiceBlank
}
