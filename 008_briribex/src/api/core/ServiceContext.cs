using briribex.api.user;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace briribex.api.core
{
    /// <summary>
    /// This class implements the core of a typical client of the Active Database API.
    /// </summary>
    public class ServiceContext : IDisposable
    {

        /// <summary>
        /// Create a BRIRIBEX ADB application instance. This brings up the BRIRIBEX runtime and
        /// the API quickbus instance.
        /// </summary>
        public ServiceContext()
        {
            // The public constructor always brings up the runtime and a new quickbus through the
            // overridable _init, so a subclass can change that setup.
            _init();
        }

        /// <summary>
        /// Call this method to initialize the service context with different parameters.
        /// </summary>
        protected virtual void _init()
        {
            BRIRIBEX.init();
            _zalsator = ApiNativeMethods.api_create_quickbus(null, 0); //BRIRIBEX will finalize it for us
            // The shutdown handler, not Dispose, destroys the quickbus. Zeroing the handle after
            // destroying it keeps a second run of the handler from destroying it again.
            BRIRIBEX.add_shutdown_handler(() =>
            {
                if (_zalsator != IntPtr.Zero)
                {
                    ApiNativeMethods.api_destroy_quickbus(_zalsator);
                    _zalsator = IntPtr.Zero;
                }
            }, "ZalsaTor");
        }

        /// <summary>
        /// Wraps an existing quickbus handle without calling _init, so this instance registers no
        /// shutdown handler and never destroys the handle itself.
        /// </summary>
        internal ServiceContext(IntPtr zalsator)
        {
            _zalsator = zalsator;
        }

        IntPtr _zalsator;
        internal IntPtr zalsator { get { return _zalsator; } }

        /// <summary>
        /// Obtain a service instance
        /// </summary>
        /// <typeparam name="T">Interface type, called the "service end points"
        /// are defined as code stubs by the BRIRIBEX compiler</typeparam>
        /// <returns></returns>
        public virtual T locate<T>(string qualifier = "") where T : class, IApiClient
        {
            // The channel is named after the interface's short type name only, so stubs with the
            // same name in different namespaces share that name.
            var ch = new QuickbusClientChannel(this, typeof(T).Name, qualifier);
            var constructor_argument_types = new Type[] { typeof(ClientChannel) };
            // Only non-public instance constructors whose one parameter is exactly ClientChannel
            // qualify. First throws InvalidOperationException when T has none.
            var constructor = typeof(T).GetConstructors((System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))
                .First(ci => ci.GetParameters().SingleOrDefault()?.ParameterType == typeof(ClientChannel));
            return (T)constructor.Invoke(new object[] { ch });
        }

        /// <summary>
        /// Serves a service on this context's bus under its type name and qualifier; each request
        /// goes to server.dispatch. The server keeps the channel to open tables and to unpublish.
        /// </summary>
        internal ServerChannel publish(IApiServer server, string type_name, string qualifier)
        {
            return new ServerChannel(this, type_name, qualifier) { on_request = server.dispatch };
        }

        internal ServerChannel publish<TBase>(IApiServer server, string type_name, string qualifier) => publish(server, type_name, qualifier);

        /// <summary>
        /// Authentication token after successful login
        /// </summary>
        protected AuthToken _token;

        /// <summary>
        /// Authentication token after successful login
        /// </summary>
        public AuthTokenImmutable? token { get { return _token == null ? null : (AuthTokenImmutable?)_token; } }

        /// <summary>
        /// The name of the logged in user, or "" if not authenticated yet.
        /// </summary>
        public string user { get; private set; }

        /// <summary>
        /// API server version
        /// </summary>
        public string server_version { get; private set; }

        /// <summary>
        /// The address of the server this context is connected to, "" when it has none.
        /// </summary>
        public virtual string server_url => "";

        /// <summary>
        /// User ID
        /// </summary>
        public uint user_id { get; private set; }

        /// <summary>
        /// Returns true if we are logged in.
        /// </summary>
        public bool is_authenticated { get { return token != null; } }

        /// <summary>
        /// Login to the quickbus using username and password.
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public virtual async Task<LoginResult> login(string username, string password)
        {
            // A null name or password is sent as an empty string.
            var auth_result = await locate<AuthService>().authenticate_login_async(new AuthenticateLoginRequest()
            {
                Login = username ?? "",
                Password = password ?? ""
            });

            // A failed call reports the channel's error message. A completed call with IsValid
            // false reports the server's reason and leaves the current session unchanged.
            if (auth_result.success)
            {
                if (auth_result.value.IsValid)
                {
                    // State is only replaced on a valid login, so a rejected attempt keeps any
                    // earlier token, user and version.
                    _token = auth_result.value.Token;
                    user = username;
                    user_id = auth_result.value.UserId;
                    server_version = auth_result.value.ServerVersion;
                    return new LoginResult(auth_result.value.Reason, true);
                }
                else
                {
                    return new LoginResult(auth_result.value.Reason);
                }
            }
            else
            {
                return new LoginResult(auth_result.error_message);
            }
        }


        /// <summary>
        /// Use an authentication token an already logged in to open an authenticated
        /// session.
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public void login(AuthTokenImmutable token)
        {
            // A token login carries no user details: user becomes empty, user_id becomes zero, and
            // server_version keeps its previous value.
            user = "";
            user_id = 0;
            _token = token.CloneToMutable();
        }

        /// <summary>
        /// Advanced dispose pattern: override this method in a sub class to specialize how
        /// a subclass releases its resources. Do not forget to call your base class method.
        /// Ensure you do not forget to pair it with your destructor.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing) //advanced Dispose pattern
        {
        }

        /// <summary>
        /// Destructor. Leave as-is. Always override the 'Dispose' method instead of this.
        /// </summary>
        ~ServiceContext()
        {
            // Runs with disposing false from the finalizer, when other managed objects this
            // instance refers to may already be finalized.
            Dispose(false);
        }

        /// <summary>
        /// Always override the 'Dispose(Boolean)' method to dispose off your objects' resources,
        /// as opposed to overriding this method. This also ensures your server code is robust as it should.
        /// </summary>
        public void Dispose()
        {
            // Suppressing finalization after cleanup stops the finalizer from running
            // Dispose(false) a second time.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }


    /// <summary>
    /// Stores light details about the login's success.
    /// </summary>
    public class LoginResult
    {
        /// <summary>
        /// Creates a successful login object.
        /// </summary>
        public LoginResult()
        {
            // The reason stays null for this success result.
            success = true;
        }

        /// <summary>
        /// Creates a failed login object.
        /// </summary>
        public LoginResult(string reason)
        {
            success = false;
            this.reason = reason;
        }

        /// <summary>
        /// Creates a login object.
        /// </summary>
        public LoginResult(string reason, bool success)
        {
            this.success = success;
            this.reason = reason;
        }
        /// <summary>
        /// Returns true if the login was a success.
        /// </summary>
        public bool success { get; }

        /// <summary>
        /// Returns the reason of success of failure.
        /// </summary>
        public string reason { get; }
    }

}
