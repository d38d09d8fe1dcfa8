// Stand-in for the back end (sparkd): the position keeping that its PositionService, MarginService and
// BasePositionService share, part of the Store. A position per (account, security) comes from the Store's fills, the
// manual fills and the start-of-day positions of the latest statement per account; its day P&L is marked at the last
// trade (else the book's mid) against the settlement (else the start-of-day average) and the day's fill prices.
// Margin is a flat share of each position's marked value; excess liquidity is cash times leverage plus day P&L less
// initial margin.
using System;
using System.Collections.Generic;
using System.Linq;
using briribex.api;
using briribex.api.admin;
using briribex.api.orderman;
using briribex.api.position;
using Google.Protobuf.WellKnownTypes;

namespace sparkd
{
    /// <summary>An account's cash balance, leverage factor and whether its margin is enforced.</summary>
    class Cash { public double balance, factor = 1; public bool enforce; }

    partial class Store
    {
        public const double initial_margin_rate = 0.05, maint_margin_rate = 0.04;
        public readonly SortedDictionary<int, ManualFill> manual_fills = new SortedDictionary<int, ManualFill>();
        public readonly Dictionary<uint, CppOverride> cpp_overrides = new Dictionary<uint, CppOverride>();
        public readonly Dictionary<uint, Statement> statements = new Dictionary<uint, Statement>();   // latest per account
        public readonly Dictionary<uint, Cash> cash = new Dictionary<uint, Cash>();
        readonly Dictionary<(uint, uint), int> _position_ids = new Dictionary<(uint, uint), int>();
        int _next_manual_fill = 1;

        /// <summary>Manual fills, security parameters, statements or cash changed.</summary>
        public event Action positions_changed;

        /// <summary>Runs the action (under the lock) now and whenever a position, a price, an account or a cash figure may have changed.</summary>
        public void on_positions(Action action)
        {
            lock (sync)
            {
                filled += _ => action();
                book_changed += _ => action();
                positions_changed += action;
                admin_changed += action;
                action();
            }
        }

        public void changed_positions() { lock (sync) positions_changed?.Invoke(); }

        public BRIRIBEXAccount account(uint id, string name) =>
            id != 0 ? accounts.GetValueOrDefault(id) : accounts.Values.FirstOrDefault(a => a.Name == name);

        public int add_manual_fill(ManualFill f) { lock (sync) { f.RecordId = _next_manual_fill++; manual_fills[f.RecordId] = f; return f.RecordId; } }

        public Cash cash_of(uint account_id) { lock (sync) return cash.TryGetValue(account_id, out var c) ? c : cash[account_id] = new Cash(); }

        public static double price(long mantissa, int exponent) => mantissa * Math.Pow(10, exponent);

        public double last_price(uint security_id) =>
            books.TryGetValue(security_id, out var b) && b.trades.Count > 0 ? price(b.trades[^1].Mantissa, b.trades[^1].Exponent) : 0;

        public (double bid, double ask) best(uint security_id)
        {
            var b = books[security_id];
            return (b.bids.Count > 0 ? b.bids[0].State.Price : 0, b.asks.Count > 0 ? b.asks[0].State.Price : 0);
        }

        /// <summary>The last trade's price, else the book's mid, else 0.</summary>
        public double mark(uint security_id)
        {
            var (bid, ask) = best(security_id);
            var last = last_price(security_id);
            return last != 0 ? last : bid != 0 && ask != 0 ? (bid + ask) / 2 : 0;
        }

        public double cash_per_point(uint security_id) =>
            cpp_overrides.TryGetValue(security_id, out var o) ? o.Value : securities[security_id].ContractSpec?.CashPerPoint ?? 1;

        static PositionEntry entry(IEnumerable<(Side side, double qty, double price)> lots)
        {
            var e = new PositionEntry();
            foreach (var (side, qty, price) in lots)
                if (side == Side.Buy) { e.LongAvgPrice = (e.LongAvgPrice * e.LongPos + price * qty) / (e.LongPos + qty); e.LongPos += qty; }
                else { e.ShortAvgPrice = (e.ShortAvgPrice * e.ShortPos + price * qty) / (e.ShortPos + qty); e.ShortPos += qty; }
            return e;
        }

        static double net(PositionEntry e) => e.LongPos - e.ShortPos;

        /// <summary>Every position with its P&L row and day P&L in cash, by (account id, security id).</summary>
        public List<(PNLUnit unit, double day_pnl)> positions()
        {
            lock (sync)
            {
                var trades = fills.Where(f => f.FillStatus != Fill.Types.FillStatus.Busted && securities.ContainsKey(f.SecurityKey))
                    .Select(f => (f.AccountId, f.SecurityKey, kind: (ManualFill.Types.FillType?)null, lot: (f.Side, f.LastShares, f.LastPrice)))
                    .Concat(manual_fills.Values.Where(m => securities.ContainsKey(m.SecurityKey))
                        .Select(m => (m.AccountId, m.SecurityKey, kind: (ManualFill.Types.FillType?)m.FillType, lot: (m.Side, (double)m.Quantity, m.Price))))
                    .ToList();
                var sods = statements.Values.SelectMany(s => s.Positions).Where(p => securities.ContainsKey(p.SecurityId)).ToList();
                var keys = trades.Select(t => (t.AccountId, t.SecurityKey)).Concat(sods.Select(p => (p.AccountId, p.SecurityId))).Distinct().OrderBy(k => k);
                var result = new List<(PNLUnit, double)>();
                foreach (var (account_id, security_id) in keys)
                {
                    IEnumerable<(Side, double, double)> of(Func<ManualFill.Types.FillType?, bool> kind) =>
                        trades.Where(t => t.AccountId == account_id && t.SecurityKey == security_id && kind(t.kind)).Select(t => t.lot);
                    var base_lots = sods.Where(p => p.AccountId == account_id && p.SecurityId == security_id).Select(p => (p.Side, (double)p.Quantity, p.AvgPrice));
                    var day_lots = of(k => k != ManualFill.Types.FillType.AdminSod).ToList();
                    if (!_position_ids.TryGetValue((account_id, security_id), out var id)) _position_ids[(account_id, security_id)] = id = _position_ids.Count + 1;
                    var pos = new PositionUnit
                    {
                        RecordId = id, AccountId = account_id, Account = accounts.GetValueOrDefault(account_id)?.Name ?? "", SecurityId = security_id,
                        Sod = entry(base_lots.Concat(of(k => k == ManualFill.Types.FillType.AdminSod))), Day = entry(day_lots),
                        RawDay = entry(of(k => k == null)), Local = entry(of(k => k == ManualFill.Types.FillType.Local)),
                        AdminSod = entry(of(k => k == ManualFill.Types.FillType.AdminSod)), AdminDay = entry(of(k => k == ManualFill.Types.FillType.AdminDay)),
                    };
                    (pos.SodLongPos, pos.SodLongAvgPrice, pos.SodShortPos, pos.SodShortAvgPrice) = (pos.Sod.LongPos, pos.Sod.LongAvgPrice, pos.Sod.ShortPos, pos.Sod.ShortAvgPrice);
                    (pos.DayLongPos, pos.DayLongAvgPrice, pos.DayShortPos, pos.DayShortAvgPrice) = (pos.Day.LongPos, pos.Day.LongAvgPrice, pos.Day.ShortPos, pos.Day.ShortAvgPrice);
                    var (bid, ask) = best(security_id);
                    var settle = books[security_id].misc.Settlement;
                    var unit = new PNLUnit
                    {
                        RecordId = id, Pos = pos, CashValue = securities[security_id].ContractSpec?.CashPerPoint ?? 1, CppOverride = cpp_overrides.GetValueOrDefault(security_id)?.Clone(),
                        BidPrice = bid, AskPrice = ask, LastPrice = last_price(security_id), SettlementPrice = settle == null ? 0 : price(settle.Mantissa, settle.Exponent),
                    };
                    var m = mark(security_id);
                    var sod_net = net(pos.Sod);
                    var sod_ref = unit.SettlementPrice != 0 ? unit.SettlementPrice : sod_net > 0 ? pos.Sod.LongAvgPrice : pos.Sod.ShortAvgPrice;
                    var pnl = m == 0 ? 0 : cash_per_point(security_id) * (sod_net * (m - sod_ref) + day_lots.Sum(l => (l.Item1 == Side.Buy ? 1 : -1) * l.Item2 * (m - l.Item3)));
                    result.Add((unit, pnl));
                }
                return result;
            }
        }

        public List<AccountPNL> account_pnls(List<(PNLUnit unit, double day_pnl)> positions) =>
            positions.GroupBy(p => p.unit.Pos.AccountId).Select(g => new AccountPNL
            {
                AccountId = g.Key, AccountName = accounts.GetValueOrDefault(g.Key)?.Name ?? "", DayPnl = g.Sum(p => p.day_pnl),
            }).ToList();

        /// <summary>The account's margin: its positions' marked values (options apart) and flat-rate margins.</summary>
        public MarginResult margin(string account_name)
        {
            lock (sync)
            {
                var a = account(0, account_name);
                var r = new MarginResult
                {
                    Account = account_name, PortfolioId = a?.Id.ToString() ?? "", AsOfTime = DateTime.UtcNow.ToString("O"),
                    CalculationId = $"{account_name}@{fills.Count}.{manual_fills.Count}.{books.Values.Sum(b => (long)b.version)}",
                };
                if (a == null) { r.Status = MarginResult.Types.ResultStatus.Error; return r; }
                foreach (var (unit, _) in positions().Where(p => p.unit.Pos.AccountId == a.Id))
                {
                    var id = unit.Pos.SecurityId;
                    var value = (net(unit.Pos.Sod) + net(unit.Pos.Day)) * mark(id) * cash_per_point(id);
                    if (securities[id].Option != null) r.OptValue += value; else r.NonoptValue += value;
                    r.InitialMargin += Math.Abs(value) * initial_margin_rate;
                    r.MaintMargin += Math.Abs(value) * maint_margin_rate;
                }
                return r;
            }
        }

        public ExcessLiquidityReport excess_liquidity(string account_name)
        {
            lock (sync)
            {
                var margin_result = margin(account_name);
                var a = account(0, account_name);
                var c = a == null ? new Cash() : cash_of(a.Id);
                var pnl = a == null ? null : account_pnls(positions()).FirstOrDefault(p => p.AccountId == a.Id) ?? new AccountPNL { AccountId = a.Id, AccountName = a.Name };
                return new ExcessLiquidityReport
                {
                    Account = account_name, AccountId = a?.Id ?? 0, LeverageFactor = c.factor, CashBalance = c.balance, MarginResult = margin_result,
                    AccountPnl = pnl, ShouldEnforceMargin = c.enforce,
                    ExcessLiquidity = c.balance * c.factor + (pnl?.DayPnl ?? 0) - margin_result.InitialMargin,
                };
            }
        }

        /// <summary>Applies a price correction to the trades of an order (those of its first quantity lots; 0: all), both sides; returns the fills changed.</summary>
        public List<Fill> adjust_fills(Venue venue, string desc, string exchange_order_id, double new_price, uint quantity)
        {
            lock (sync)
            {
                var s = find_security(venue, desc);
                var o = s == null ? null : orders.Values.FirstOrDefault(x => x.Def.SecurityKey == s.Id && x.State.NativeState.ExchangeOrderId == exchange_order_id);
                if (o == null) return null;
                var left = quantity == 0 ? double.MaxValue : quantity;
                var trades = new HashSet<string>();
                foreach (var f in fills.Where(f => f.OrderKey == o.Key && f.FillStatus != Fill.Types.FillStatus.Busted))
                    if (left > 0) { left -= f.LastShares; trades.Add(f.ExecId); }
                var hit = new List<Fill>();
                foreach (var f in fills.Where(f => trades.Contains(f.ExecId)))
                {
                    f.LastPrice = new_price;
                    f.FillStatus = Fill.Types.FillStatus.Corrected;
                    f.Timestamp = Timestamp.FromDateTime(DateTime.UtcNow);
                    hit.Add(f);
                    filled?.Invoke(f);
                }
                return hit;
            }
        }

        /// <summary>Books a fill that did not come from the books (a block trade), for positions and the fills stream.</summary>
        public void add_fill(Fill f) { lock (sync) { fills.Add(f); filled?.Invoke(f); } }
    }
}
