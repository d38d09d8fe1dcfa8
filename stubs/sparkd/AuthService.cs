// Stand-in for the back end's AuthService: logs users of the Store in by name and password and hands out a random
// token per login, which the other services of the stand-in check; lists the users; clears the sessions.
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.user;

namespace sparkd
{
    class AuthService : AuthenticatedAuthServiceBase
    {
        readonly Store _store;
        public AuthService(ServiceContext context, Store store) : base(context) { _store = store; }

        /// <summary>A login (method 0) needs no token: one left from an earlier session does not block it.</summary>
        public override void dispatch(RequestHeader header, System.IO.Stream request, System.Action<byte[]> on_response)
        {
            if (header.Method == 0) header.Token = null;
            _store.serve(header, request, on_response, base.dispatch);
        }

        public override Task<AuthenticateLoginResponse> authenticate_login(AuthTokenImmutable? token, AuthenticateLoginRequest request)
        {
            var (user, login_token, reason) = _store.login(request.Login, request.Password);
            return Task.FromResult(new AuthenticateLoginResponse
            {
                IsValid = user != null, Reason = reason, Token = login_token, UserId = user?.Id ?? 0,
                IsWheel = user?.IsWheel ?? false, ServerVersion = _store.version,
            });
        }

        public override Task<GetUsersResponse> get_users(AuthTokenImmutable? token, GetUsersRequest request)
        {
            lock (_store.sync)
            {
                var response = new GetUsersResponse();
                response.Users.AddRange(_store.users.Values.Select(u => new User { Login = u.Name, Id = u.Id }));
                return Task.FromResult(response);
            }
        }

        public override Task<ResultMessage> clear_all_sessions(AuthTokenImmutable? token, VoidMessage request)
        {
            var user = _store.user(token);
            if (user?.IsWheel != true) return Task.FromResult(new ResultMessage { Success = false, ErrorMessage = "only an administrator may clear the sessions" });
            return Task.FromResult(new ResultMessage { Success = true, ErrorMessage = $"cleared {_store.clear_sessions()} sessions" });
        }
    }
}
