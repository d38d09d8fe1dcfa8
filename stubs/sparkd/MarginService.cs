// Stand-in for the back end's MarginService, part of the back-end stand-in sparkd: each account's margin and excess
// liquidity computed from its positions, cash balance and leverage factor (Store.Positions.cs), on request and on the
// streams margin_data and excess_liquidity_report (one row per account, republished when a figure changes); cash
// balances, leverage factors and margin enforcement set by a logged-in user.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.position;

namespace sparkd
{
    class MarginService : AuthenticatedMarginServiceBase
    {
        readonly Store _store;
        Margin_dataPublisher _margins;
        Excess_liquidity_reportPublisher _reports;
        readonly Dictionary<string, ExcessLiquidityReport> _shown = new Dictionary<string, ExcessLiquidityReport>();
        long _calculations;

        public MarginService(ServiceContext context, Store store) : base(context)
        {
            _store = store;
            _margins = make_margin_data_publisher();
            _reports = make_excess_liquidity_report_publisher();
            store.on_positions(publish);
        }

        ExcessLiquidityReport report(string account)
        {
            var r = _store.excess_liquidity(account);
            r.MarginResult.CalculationId = (++_calculations).ToString();
            return r;
        }

        static ExcessLiquidityReport figures(ExcessLiquidityReport r)
        {
            var c = r.Clone();
            c.MarginResult.AsOfTime = c.MarginResult.CalculationId = "";
            return c;
        }

        /// <summary>Publishes the accounts whose figures changed; removes the accounts gone.</summary>
        void publish()
        {
            var names = _store.accounts.Values.Select(a => a.Name).ToList();
            var rows = names.Select(_store.excess_liquidity).Where(r => !_shown.TryGetValue(r.Account, out var old) || !figures(old).Equals(figures(r))).ToList();
            foreach (var r in rows) r.MarginResult.CalculationId = (++_calculations).ToString();
            var added = rows.Where(r => !_shown.ContainsKey(r.Account)).ToList();
            var changed = rows.Except(added).ToList();
            var gone = _shown.Keys.Except(names).ToHashSet();
            if (rows.Count + gone.Count == 0) return;
            _margins.publish(added.Select(r => r.MarginResult).ToList(), gone.ToHashSet(), changed.Select(r => r.MarginResult).ToList());
            _reports.publish(added, gone.ToHashSet(), changed);
            foreach (var a in gone) _shown.Remove(a);
            foreach (var r in rows) _shown[r.Account] = r;
        }

        public override void dispatch(RequestHeader header, System.IO.Stream request, System.Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch, 6, 7);

        public override Task<MarginResult> get_margin(AuthTokenImmutable? token, MarginRequest request)
        {
            lock (_store.sync) return Task.FromResult(report(request.Account).MarginResult);
        }

        public override Task<ExcessLiquidityReport> get_excess_liquidity_report(AuthTokenImmutable? token, MarginRequest request)
        {
            lock (_store.sync) return Task.FromResult(report(request.Account));
        }

        /// <summary>Changes the account's cash figures for a logged-in user; publishes the new figures.</summary>
        Task<ResultMessage> set(AuthTokenImmutable? token, uint account_id, string account_name, Func<Cash, string> change)
        {
            if (_store.user(token) == null) return Task.FromResult(new ResultMessage { ErrorMessage = "log in to change cash and margin settings" });
            lock (_store.sync)
            {
                var a = _store.account(account_id, account_name);
                var error = a == null ? $"no account {(account_id != 0 ? account_id.ToString() : account_name)}" : change(_store.cash_of(a.Id));
                if (error == "") _store.changed_positions();
                return Task.FromResult(new ResultMessage { Success = error == "", ErrorMessage = error });
            }
        }

        public override Task<ResultMessage> set_should_enforce_margin(AuthTokenImmutable? token, EnforceUpdate request) =>
            set(token, 0, request.Account, c => { c.enforce = request.ShouldEnforceMargin; return ""; });

        public override Task<ResultMessage> set_cash_factor(AuthTokenImmutable? token, CashFactorUpdate request) =>
            set(token, 0, request.Account, c =>
            {
                if (request.LeverageFactor <= 0) return "the leverage factor must be positive";
                c.factor = request.LeverageFactor;
                return "";
            });

        public override Task<ResultMessage> set_cash_balance(AuthTokenImmutable? token, CashBalanceUpdate request) =>
            set(token, 0, request.Account, c => { c.balance = request.CashBalance; return ""; });

        /// <summary>Sets every balance of the batch, or none when an account is unknown.</summary>
        public override Task<ResultMessage> set_cash_balance_batch(AuthTokenImmutable? token, CashBalanceBatch request)
        {
            if (_store.user(token) == null) return Task.FromResult(new ResultMessage { ErrorMessage = "log in to change cash and margin settings" });
            lock (_store.sync)
            {
                var unknown = request.CashBalance.Where(i => i.AccountId <= 0 || !_store.accounts.ContainsKey((uint)i.AccountId)).Select(i => i.AccountId.ToString()).ToList();
                if (unknown.Count > 0) return Task.FromResult(new ResultMessage { ErrorMessage = "no account " + string.Join(", ", unknown) });
                foreach (var i in request.CashBalance) _store.cash_of((uint)i.AccountId).balance = i.CashBalance;
                _store.changed_positions();
                return Task.FromResult(new ResultMessage { Success = true, ErrorMessage = $"{request.CashBalance.Count} cash balances set" });
            }
        }
    }
}
