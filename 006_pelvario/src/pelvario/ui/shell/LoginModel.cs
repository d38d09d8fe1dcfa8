using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using briribex;
using briribex.api;
using briribex.api.admin;
using briribex.api.core;
using briribex.api.gateway;
using briribex.api.md;
using briribex.api.orderman;
using briribex.api.orderman.algo;
using briribex.api.persistence;
using briribex.api.position;
using briribex.api.synthetic;
using briribex.md;
using briribex.support;
using pelvario.config;

namespace pelvario.ui.shell
{
    /// <summary>
    /// The shell's login. The configuration is read when the model is made; failing that is fatal.
    /// A login goes through the gateway (WSServiceContext) and, once accepted, gives the session
    /// whose context, user and services the shell's composition imports (see SessionExports).
    /// </summary>
    public class LoginModel
    {
        public static LoginModel instance { get; } = new LoginModel();

        LoginModel()
        {
            try
            {
                Configuration.initialize();
            }
            catch (ApplicationException e)
            {
                HasFatalError = true;
                ErrorMessage = e.Message;
            }
        }

        public bool HasFatalError { get; }

        public string ErrorMessage { get; }

        /// <summary>
        /// The model is ready for a login once made, so a handler runs as soon as it is added.
        /// </summary>
        public event Action Ready
        {
            add { value(); }
            remove { }
        }

        /// <summary>
        /// Completes with the first accepted login.
        /// </summary>
        public Task<Session> logged_in => _logged_in.Task;

        /// <summary>
        /// url is ws://host[:port] or wss://host[:port]. A refused connection gives ConnectionFailure,
        /// a refused login AccessDenied and a name the back end does not list BadUser; a refused
        /// attempt closes its connection.
        /// </summary>
        public async Task<ConnectResult> do_login(string url, string name, string workspace_name, string password)
        {
            var uri = new Uri(url);
            var port = uri.Port > 0 ? uri.Port : uri.Scheme == "ws" ? 80 : 443;
            WSServiceContext context;
            try
            {
                // The constructor waits until the socket is open, so it runs off the calling thread.
                context = await Task.Run(() => new WSServiceContext(uri.Host, (uint)port));
            }
            catch (Exception e)
            {
                return new ConnectResult(ConnectResult.Status.ConnectionFailure, e.GetBaseException().Message);
            }

            var is_wheel = false;
            context.on_message_received += m =>
            {
                if (m.ResponseCase == GatewayResponse.ResponseOneofCase.Logon) is_wheel = m.Logon.IsWheel;
            };
            var login = await context.login(name, password);
            if (!login.success)
            {
                context.Dispose();
                return new ConnectResult(ConnectResult.Status.AccessDenied, login.reason);
            }

            // The gateway's login names no user id; the admin data gives it.
            var admin = await context.locate<AdminService>().get_admin_data_async(new VoidMessage());
            if (!admin.success || !admin.value.Users.Where(u => u.Name == name).TryGetSingle(out var user))
            {
                context.Dispose();
                return new ConnectResult(ConnectResult.Status.BadUser,
                    admin.success ? $"No user '{name}' on {uri.Host}" : admin.error_message);
            }

            var session = new Session(context, new UserTuple(user.Id, name,
                is_wheel ? UserTuple.Permissions.Admin : UserTuple.Permissions.Regular), workspace_name);
            Log.Ui.Info($"Logged in to {uri} as {name}.");
            _logged_in.TrySetResult(session);
            return new ConnectResult(ConnectResult.Status.Success, login.reason, context.server_version ?? "");
        }

        readonly TaskCompletionSource<Session> _logged_in = new TaskCompletionSource<Session>();

        /// <summary>
        /// A logged-in connection and the services the shell uses over it, each located once.
        /// </summary>
        public class Session : IDisposable
        {
            public Session(ServiceContext context, UserTuple user, string workspace_name)
            {
                this.context = context;
                this.user = user;
                this.workspace_name = workspace_name;
                settings = context.locate<PersistenceService>("settings");
                mbo = context.locate<MBOService>();
                market_data = context.locate<MarketDataService>();
                admin = context.locate<AdminService>();
                synthetics = context.locate<SyntheticSecurityService>();
                algo_definitions = context.locate<AlgoDefinitionService>();
                orders = context.locate<OrderService>();
                positions = context.locate<PositionService>();
                error_reports = context.locate<ErrorReportService>();
            }

            public ServiceContext context { get; }
            public UserTuple user { get; }
            /// <summary>
            /// The workspace to open after login, null for none.
            /// </summary>
            public string workspace_name { get; }
            public PersistenceService settings { get; }
            public MBOService mbo { get; }
            public MarketDataService market_data { get; }
            public AdminService admin { get; }
            public SyntheticSecurityService synthetics { get; }
            public AlgoDefinitionService algo_definitions { get; }
            public OrderService orders { get; }
            public PositionService positions { get; }
            public ErrorReportService error_reports { get; }

            public void Dispose() => context.Dispose();
        }
    }

    /// <summary>
    /// Exports the logged-in session to the shell's composition. The shell is composed only after
    /// the login, so the session exists whenever these are read.
    /// </summary>
    class SessionExports
    {
        static LoginModel.Session session => LoginModel.instance.logged_in.Result;

        [Export] ServiceContext context => session.context;
        [Export] UserTuple user => session.user;
        [Export(WorkspacesModel.WORKSPACE_NAMESPACE)] string workspace_name => session.workspace_name;
        [Export("settings")] PersistenceService settings => session.settings;
        [Export] MBOService mbo => session.mbo;
        [Export] MarketDataService market_data => session.market_data;
        [Export] AdminService admin => session.admin;
        [Export] SyntheticSecurityService synthetics => session.synthetics;
        [Export] AlgoDefinitionService algo_definitions => session.algo_definitions;
        [Export] OrderService orders => session.orders;
        [Export] PositionService positions => session.positions;
        [Export] ErrorReportService error_reports => session.error_reports;
    }
}
