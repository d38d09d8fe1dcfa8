// Stand-in for the back end's QUAREVIAAuthService, part of the back-end stand-in sparkd: checks a name and password
// against the same users as the AuthService (the Store's), with the same rules (an inactive user is refused).
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.user;

namespace sparkd
{
    class QUAREVIAAuthService : AuthenticatedQUAREVIAAuthServiceBase
    {
        readonly Store _store;
        public QUAREVIAAuthService(ServiceContext context, Store store) : base(context) { _store = store; }

        /// <summary>A login needs no token: one left from an earlier session does not block it.</summary>
        public override void dispatch(RequestHeader header, System.IO.Stream request, System.Action<byte[]> on_response)
        {
            header.Token = null;
            _store.serve(header, request, on_response, base.dispatch);
        }

        public override Task<QUAREVIALoginResponse> authenticate_login(AuthTokenImmutable? token, QUAREVIALoginRequest request)
        {
            var (user, _, reason) = _store.login(request.Username, request.Password);
            return Task.FromResult(new QUAREVIALoginResponse { Success = user != null, ErrorText = user != null ? "" : reason });
        }
    }
}
