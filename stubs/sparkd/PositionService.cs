// Stand-in for the back end's PositionService, part of the back-end stand-in sparkd: manual fills (local, admin day
// and admin start-of-day) entered by a logged-in user, per-security cash-per-point overrides, and the streams
// manual_fills, position_data, pnl_data and pnl_account_data, recomputed from the Store (Store.Positions.cs) whenever
// a fill, a book, a manual fill, a statement or a parameter changes.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.admin;
using briribex.api.core;
using briribex.api.position;
using Google.Protobuf.WellKnownTypes;

namespace sparkd
{
    class PositionService : AuthenticatedPositionServiceBase
    {
        readonly Store _store;
        Manual_fillsPublisher _manual_fills;
        Position_dataPublisher _positions;
        Pnl_dataPublisher _pnl;
        Pnl_account_dataPublisher _accounts;
        readonly Dictionary<int, PNLUnit> _shown = new Dictionary<int, PNLUnit>();
        readonly Dictionary<uint, AccountPNL> _shown_accounts = new Dictionary<uint, AccountPNL>();

        public PositionService(ServiceContext context, Store store) : base(context)
        {
            _store = store;
            _manual_fills = make_manual_fills_publisher();
            _positions = make_position_data_publisher();
            _pnl = make_pnl_data_publisher();
            _accounts = make_pnl_account_data_publisher();
            store.on_positions(publish);
        }

        /// <summary>Publishes the rows that differ from those shown (new ones as adds) and removes those gone.</summary>
        void publish()
        {
            var positions = _store.positions();
            var units = positions.Select(p => p.unit).ToList();
            var rows = units.Where(u => !_shown.TryGetValue(u.RecordId, out var old) || !old.Equals(u)).ToList();
            var added = rows.Where(u => !_shown.ContainsKey(u.RecordId)).ToList();
            var changed = rows.Except(added).ToList();
            var gone = _shown.Keys.Except(units.Select(u => u.RecordId)).ToHashSet();
            foreach (var id in gone) _shown.Remove(id);
            foreach (var u in rows) _shown[u.RecordId] = u;
            if (rows.Count + gone.Count > 0)
            {
                _positions.publish(added.Select(u => u.Pos).ToList(), gone.ToHashSet(), changed.Select(u => u.Pos).ToList());
                _pnl.publish(added, gone, changed);
            }
            var accounts = _store.account_pnls(positions);
            var account_rows = accounts.Where(a => !_shown_accounts.TryGetValue(a.AccountId, out var old) || !old.Equals(a)).ToList();
            var accounts_gone = _shown_accounts.Keys.Except(accounts.Select(a => a.AccountId)).ToHashSet();
            if (account_rows.Count + accounts_gone.Count == 0) return;
            _accounts.publish(account_rows.Where(a => !_shown_accounts.ContainsKey(a.AccountId)).ToList(), accounts_gone,
                account_rows.Where(a => _shown_accounts.ContainsKey(a.AccountId)).ToList());
            foreach (var id in accounts_gone) _shown_accounts.Remove(id);
            foreach (var a in account_rows) _shown_accounts[a.AccountId] = a;
        }

        public override void dispatch(RequestHeader header, System.IO.Stream request, System.Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch, 4, 5, 6, 7);

        delegate (bool, string) Op(ManualFill f, BRIRIBEXUser user);

        /// <summary>Runs the op on each fill of the batch under the Store's lock, one answer per fill; publishes what changed.</summary>
        Task<PositionServiceResponse> each(AuthTokenImmutable? token, ManualFillBatch batch, Op op)
        {
            var user = _store.user(token);
            var response = new PositionServiceResponse();
            lock (_store.sync)
            {
                foreach (var f in batch.ManualFill)
                {
                    var (ok, msg) = user == null ? (false, "log in to enter manual fills") : op(f.Clone(), user);
                    response.Response.Add(new PositionServiceOpResponse { Ok = ok, Msg = msg });
                }
                _store.changed_positions();
            }
            return Task.FromResult(response);
        }

        /// <summary>Checks the fill's security, side, quantity and account (the user must be able to trade it); fills in account and user.</summary>
        string check(ManualFill f, BRIRIBEXUser user)
        {
            if (!_store.securities.ContainsKey(f.SecurityKey)) return $"no security {f.SecurityKey}";
            if (f.Side != Side.Buy && f.Side != Side.Sell) return "side must be buy or sell";
            if (f.Quantity <= 0) return "quantity must be positive";
            var a = _store.account(f.AccountId, f.AccountName);
            if (a == null) return $"no account {f.AccountId} {f.AccountName}";
            if (!_store.may_trade(user, a.Id)) return $"{user.Name} may not trade account {a.Name}";
            f.AccountId = a.Id; f.AccountName = a.Name; f.UserId = user.Id;
            f.Timestamp ??= Timestamp.FromDateTime(System.DateTime.UtcNow);
            return "";
        }

        public override Task<PositionServiceResponse> create_manual_fill(AuthTokenImmutable? token, ManualFillBatch request) =>
            each(token, request, (f, user) =>
            {
                var error = check(f, user);
                if (error != "") return (false, error);
                _store.add_manual_fill(f);
                _manual_fills.append(f);
                return (true, $"manual fill {f.RecordId} created");
            });

        public override Task<PositionServiceResponse> update_manual_fill(AuthTokenImmutable? token, ManualFillBatch request) =>
            each(token, request, (f, user) =>
            {
                if (!_store.manual_fills.ContainsKey(f.RecordId)) return (false, $"no manual fill {f.RecordId}");
                var error = check(f, user);
                if (error != "") return (false, error);
                _store.manual_fills[f.RecordId] = f;
                _manual_fills.publish(changed: new List<ManualFill> { f });
                return (true, $"manual fill {f.RecordId} updated");
            });

        public override Task<PositionServiceResponse> remove_manual_fill(AuthTokenImmutable? token, ManualFillBatch request) =>
            each(token, request, (f, user) =>
            {
                if (!_store.manual_fills.TryGetValue(f.RecordId, out var old)) return (false, $"no manual fill {f.RecordId}");
                if (!_store.may_trade(user, old.AccountId)) return (false, $"{user.Name} may not trade account {old.AccountName}");
                _store.manual_fills.Remove(f.RecordId);
                _manual_fills.publish(removed: new HashSet<int> { f.RecordId });
                return (true, $"manual fill {f.RecordId} removed");
            });

        /// <summary>Sets (or, with no override, clears) each security's cash-per-point override.</summary>
        public override Task<SecurityParametersBatchOpResponse> update_security_parameters(AuthTokenImmutable? token, SecurityParametersBatchOp request)
        {
            if (_store.user(token) == null) return Task.FromResult(new SecurityParametersBatchOpResponse { Msg = "log in to change security parameters" });
            lock (_store.sync)
            {
                var unknown = request.OpParams.Where(p => !_store.securities.ContainsKey(p.SecurityKey)).Select(p => p.SecurityKey.ToString()).ToList();
                if (unknown.Count > 0) return Task.FromResult(new SecurityParametersBatchOpResponse { Msg = "no security " + string.Join(", ", unknown) });
                foreach (var p in request.OpParams)
                    if (p.CppOverride == null) _store.cpp_overrides.Remove(p.SecurityKey); else _store.cpp_overrides[p.SecurityKey] = p.CppOverride.Clone();
                _store.changed_positions();
                return Task.FromResult(new SecurityParametersBatchOpResponse { Ok = true, Msg = $"{request.OpParams.Count} securities updated" });
            }
        }
    }
}
