// Stand-in for the back end's AdminService: the Store's user groups, users and accounts as one AdminData row (also a
// stream), their creation, change and removal by a logged-in user, the test user and account the system tests make,
// the working orders per account and user, and cancelling them. Market data entitlements (a row per user and exchange
// of the securities, the exchange's code as its MIC) and permissions (a row per user and symbol of an exchange) are
// streams too, enabled while the user is active, and follow the users and securities.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.admin;
using briribex.api.core;
using briribex.api.orderman;

namespace sparkd
{
    class AdminService : AuthenticatedAdminServiceBase
    {
        readonly Store _store;
        Admin_dataPublisher _admin_data;
        bool _published;
        Md_entitlement_dataPublisher _md_entitlement;
        Md_permissions_dataPublisher _md_permissions;
        readonly Dictionary<string, MDEntitlementReportUnit> _entitlements = new Dictionary<string, MDEntitlementReportUnit>();
        readonly Dictionary<string, UserSymbolMDPermissionUnit> _permissions = new Dictionary<string, UserSymbolMDPermissionUnit>();

        public AdminService(ServiceContext context, Store store) : base(context)
        {
            _store = store;
            _admin_data = make_admin_data_publisher();
            _md_entitlement = make_md_entitlement_data_publisher();
            _md_permissions = make_md_permissions_data_publisher();
            lock (store.sync)
            {
                publish();
                publish_md();
                store.admin_changed += publish;
                store.admin_changed += publish_md;
                store.security_added += _ => publish_md();
            }
        }

        /// <summary>The entitlement and permission rows of the users and securities now, published as changes to the last.</summary>
        void publish_md()
        {
            var venues = _store.securities.Values.Select(s => s.Exchange).Distinct().ToList();
            var symbols = _store.securities.Values.Select(s => (s.Exchange, s.Symbol)).Distinct().ToList();
            var (added, removed, changed) = diff(_entitlements, _store.users.Values.SelectMany(u => venues.Select(v => new MDEntitlementReportUnit
            {
                RecordId = $"{u.Id}/{code(v)}", User = u.Name, UserId = u.Id, Exchange = code(v), Mic = code(v), Enabled = u.IsActive,
            })), r => r.RecordId);
            _md_entitlement.publish(added, removed, changed);
            var (added2, removed2, changed2) = diff(_permissions, _store.users.Values.SelectMany(u => symbols.Select(p => new UserSymbolMDPermissionUnit
            {
                RecordId = $"{u.Id}/{code(p.Exchange)}/{p.Symbol}", UserId = u.Id, Exchange = p.Exchange, Symbol = p.Symbol, Enabled = u.IsActive,
            })), r => r.RecordId);
            _md_permissions.publish(added2, removed2, changed2);
        }

        static string code(Venue v) => v.ToString().ToUpperInvariant();

        /// <summary>Makes rows what now holds: the rows new, gone and changed.</summary>
        static (List<T>, HashSet<string>, List<T>) diff<T>(Dictionary<string, T> rows, IEnumerable<T> now, System.Func<T, string> key)
        {
            var next = now.ToDictionary(key);
            var added = next.Where(r => !rows.ContainsKey(r.Key)).Select(r => r.Value).ToList();
            var changed = next.Where(r => rows.TryGetValue(r.Key, out var old) && !old.Equals(r.Value)).Select(r => r.Value).ToList();
            var removed = rows.Keys.Where(k => !next.ContainsKey(k)).ToHashSet();
            rows.Clear();
            foreach (var r in next) rows[r.Key] = r.Value;
            return (added, removed, changed);
        }

        void publish()
        {
            var row = new System.Collections.Generic.List<AdminData> { _store.admin_data() };
            if (_published) _admin_data.publish(changed: row); else _admin_data.publish(added: row);
            _published = true;
        }

        public override void dispatch(RequestHeader header, System.IO.Stream request, System.Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch, 6, 11, 12);

        static Task<AdminServiceOperationResult> result(string error) =>
            Task.FromResult(new AdminServiceOperationResult { IsSuccess = error == "", ErrorText = error });

        const string LogIn = "log in to change users and accounts";

        public override Task<AdminServiceCreateAccountResult> create_account(AuthTokenImmutable? token, AccountCreateAPIArgument request)
        {
            var (id, error) = _store.user(token) == null ? (0u, LogIn)
                : _store.add_account(new BRIRIBEXAccount { Name = request.AccountName, Description = request.Description, ParentAccountId = request.ParentAccountId });
            return Task.FromResult(new AdminServiceCreateAccountResult { IsSuccess = id != 0, ErrorText = error, NewId = id });
        }

        public override Task<AdminServiceOperationResult> update_account(AuthTokenImmutable? token, AccountUpdateAPIArgument request) =>
            result(_store.user(token) == null ? LogIn : request.CompleteData == null ? "no account data" : _store.update_account(request.CompleteData.Clone()));

        public override Task<AdminServiceOperationResult> delete_account(AuthTokenImmutable? token, IDAPIArgument request) =>
            result(_store.user(token) == null ? LogIn : _store.remove(_store.accounts, request.Id) ? "" : $"no account {request.Id}");

        public override Task<AdminServiceCreateEntityResult> create_user(AuthTokenImmutable? token, UserCreateAPIArgument request)
        {
            var (id, error) = _store.user(token) == null ? (0u, LogIn) : _store.add_user(new_user(request), request.Password);
            return Task.FromResult(new AdminServiceCreateEntityResult { IsSuccess = id != 0, ErrorText = error, NewId = id });
        }

        static BRIRIBEXUser new_user(UserCreateAPIArgument request) => new BRIRIBEXUser
        {
            Name = request.Name, ParentGroupId = request.ParentGroupId, FullName = request.FullName, Company = request.Company,
            LicenseData = request.LicenseData, LicenseEntitlements = request.LicenseEntitlements,
        };

        public override Task<AdminServiceOperationResult> update_user(AuthTokenImmutable? token, UserUpdateAPIArgument request) =>
            result(_store.user(token) == null ? LogIn : request.CompleteData == null ? "no user data" : _store.update_user(request.CompleteData.Clone()));

        public override Task<AdminServiceOperationResult> delete_user(AuthTokenImmutable? token, IDAPIArgument request) =>
            result(_store.user(token) == null ? LogIn : _store.remove(_store.users, request.Id) ? "" : $"no user {request.Id}");

        public override Task<AdminData> get_admin_data(AuthTokenImmutable? token, VoidMessage request) => Task.FromResult(_store.admin_data());

        public override Task<AdminData> get_filtered_admin_data(AuthTokenImmutable? token, FilteredAdminDataRequest request) => Task.FromResult(_store.admin_data());

        public override Task<OrdersSummary> get_order_summary(AuthTokenImmutable? token, VoidMessage request)
        {
            lock (_store.sync)
            {
                var summary = new OrdersSummary();
                summary.Units.AddRange(_store.orders.Values.Where(o => o.State.Status == OrderStatus.Working)
                    .GroupBy(o => (o.Def.Account, o.Def.User))
                    .Select(g => new OrdersSummaryUnit
                    {
                        Account = g.Key.Account, User = g.Key.User, TotalOrders = (uint)g.Count(),
                        TotalContracts = (uint)g.Sum(o => o.State.Quantity - o.State.FilledQuantity),
                    }));
                return Task.FromResult(summary);
            }
        }

        public override Task<VoidMessage> cancel_orders(AuthTokenImmutable? token, OrderCancelRequest request)
        {
            if (_store.user(token) != null) _store.cancel_orders(request.Accounts, request.Users);
            return Task.FromResult(new VoidMessage());
        }

        /// <summary>
        /// The system tests' setup, called before they log in: the user (kept with its password when it exists) and an
        /// account of its own named after it, which it may trade.
        /// </summary>
        public override Task<AdminServiceCreateTestResult> create_test_user_and_account(AuthTokenImmutable? token, UserCreateAPIArgument request)
        {
            lock (_store.sync)
            {
                var result = new AdminServiceCreateTestResult { TestUserName = request.Name, TestAccountName = request.Name + "-account" };
                var user = _store.users.Values.FirstOrDefault(u => u.Name == request.Name);
                if (user == null)
                {
                    var (id, error) = _store.add_user(new_user(request), request.Password);
                    if (id == 0) { result.Msg = error; return Task.FromResult(result); }
                    user = _store.users[id];
                    result.TestUserCreated = true;
                }
                var account = _store.accounts.Values.FirstOrDefault(a => a.Name == result.TestAccountName);
                if (account == null)
                {
                    var (id, error) = _store.add_account(new BRIRIBEXAccount { Name = result.TestAccountName, Description = "test account of " + user.Name });
                    if (id == 0) { result.Msg = error; return Task.FromResult(result); }
                    account = _store.accounts[id];
                    result.TestAccountCreated = true;
                }
                _store.grant(user, account.Id);
                result.TestUserId = user.Id;
                result.TestAccountId = account.Id;
                result.Msg = $"user {user.Name} {(result.TestUserCreated ? "created" : "exists")}, account {account.Name} {(result.TestAccountCreated ? "created" : "exists")}";
                return Task.FromResult(result);
            }
        }
    }
}
