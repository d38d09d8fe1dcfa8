/*
 * Server-side skeleton for an "AuthService". The base class registers itself through the service
 * context. Its dispatch reads the method number from each request header, parses the matching
 * message from the stream, calls the abstract handler and returns the result through respond,
 * keyed by request id. A second abstract class lets implementations ignore the caller's token by
 * forwarding the token-taking overloads to token-free ones.
 */
using System;
using System.Collections.Immutable;
using System.IO;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace briribex.api.user
{
	using core;

abstract class AuthenticatedAuthServiceBase : ApiServer, IDisposable
{
    /// <summary>
    /// Returned by context.publish and kept so Dispose can release the registration.
    /// </summary>
    readonly ServerChannel _channel;

    /// <summary>
    /// Values are cast straight from header.Method. SYS_PING is -1, and the rest number implicitly
    /// from 0 in order, so reordering members changes which request maps to which handler.
    /// </summary>
    enum ServiceMethods
    {
        SYS_PING = -1,
        AUTHENTICATE_LOGIN,
        GET_USERS,
        CLEAR_ALL_SESSIONS,
    }
    
    public abstract Task<AuthenticateLoginResponse> authenticate_login(AuthTokenImmutable? token, AuthenticateLoginRequest request);
    public abstract Task<GetUsersResponse> get_users(AuthTokenImmutable? token, GetUsersRequest request);
    public abstract Task<ResultMessage> clear_all_sessions(AuthTokenImmutable? token, VoidMessage request);

    public AuthenticatedAuthServiceBase(ServiceContext context, string qualifier = "")
    {
        // Publishing runs in the base constructor, before any derived constructor body executes.
        _channel = context.publish(this, "AuthService", qualifier);
    }

    public virtual void Dispose()
    {
        _channel.Dispose();
    }

    public override void dispatch(RequestHeader header, Stream request_stream, Action<byte[]> on_response)
    {
        switch ((ServiceMethods) header.Method)
        {
            case ServiceMethods.SYS_PING:
                // Ping calls no handler: the parsed message is echoed back as an already completed
                // task.
                var args_ping_sys_ping = PingPong.Parser.ParseFrom(request_stream);
                respond(header.RequestId, Task.FromResult(args_ping_sys_ping), on_response);
                break;
            case ServiceMethods.AUTHENTICATE_LOGIN:
                var args_authenticate_login = AuthenticateLoginRequest.Parser.ParseFrom(request_stream);
                var task_authenticate_login = authenticate_login(header.Token, args_authenticate_login);
                var id_authenticate_login = header.RequestId;
                // dispatch returns without waiting. ContinueWith fires on completion in any state,
                // faulted or cancelled included, and hands that task to respond with the request
                // id captured beforehand.
                task_authenticate_login.ContinueWith(t => respond(id_authenticate_login, t, on_response));
                break;
            case ServiceMethods.GET_USERS:
                var args_get_users = GetUsersRequest.Parser.ParseFrom(request_stream);
                var task_get_users = get_users(header.Token, args_get_users);
                var id_get_users = header.RequestId;
                task_get_users.ContinueWith(t => respond(id_get_users, t, on_response));
                break;
            case ServiceMethods.CLEAR_ALL_SESSIONS:
                var args_clear_all_sessions = VoidMessage.Parser.ParseFrom(request_stream);
                var task_clear_all_sessions = clear_all_sessions(header.Token, args_clear_all_sessions);
                var id_clear_all_sessions = header.RequestId;
                task_clear_all_sessions.ContinueWith(t => respond(id_clear_all_sessions, t, on_response));
                break;
            default:
                // Unknown method numbers get a header-only reply carrying MissingMethod, and no
                // handler runs.
                var skel_header = new ResponseHeader() { RequestId = header.RequestId, Code = ApiError.MissingMethod };
                var skel_response = ApiUtils.serialize(skel_header);
                on_response(skel_response);
                break;
        }
    }
}
abstract class AuthServiceBase : AuthenticatedAuthServiceBase, IDisposable
{
    public abstract Task<AuthenticateLoginResponse> authenticate_login(AuthenticateLoginRequest request);
    public abstract Task<GetUsersResponse> get_users(GetUsersRequest request);
    public abstract Task<ResultMessage> clear_all_sessions(VoidMessage request);

    public AuthServiceBase(ServiceContext context, string qualifier = "") 
        : base(context, qualifier)
    {
    }
    /// <summary>
    /// The token is discarded here, so subclasses of this class never see it.
    /// </summary>
    public override Task<AuthenticateLoginResponse> authenticate_login(AuthTokenImmutable? token, AuthenticateLoginRequest request) => authenticate_login(request);
    public override Task<GetUsersResponse> get_users(AuthTokenImmutable? token, GetUsersRequest request) => get_users(request);
    public override Task<ResultMessage> clear_all_sessions(AuthTokenImmutable? token, VoidMessage request) => clear_all_sessions(request);
}
}
