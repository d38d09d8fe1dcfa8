using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using briribex;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.api.position;
using briribex.md;
using briribex.shell.pnl;
using pelvario.spark.utilities;

namespace pelvario.spark
{
    // More of OrdersModel (OrdersModel.cs): the P&L rows (PositionService).
    partial class OrdersModel
    {
        [Import] SecurityStore _securities { get; set; }

        /// <summary>
        /// One P&amp;L row per account and security the user may see: the back end's P&amp;L unit
        /// (positions, prices, cash per point) with its security and the working orders of that
        /// account in it. An account and security with working orders and no position yet gets a
        /// row too.
        /// </summary>
        public IObservable<TableUpdate<PNLRowData, PNLKey>> security_account_pnl =>
            _security_account_pnl ?? (_security_account_pnl =
                admin_model.permission_filter(
                        _securities.join(_position_service.subscribei_pnl_data(), u => u.HasPos ? u.Pos.SecurityId : 0),
                        u => u.t.HasPos ? u.t.Pos.AccountId : 0)
                    .Table()
                    .CombineLatest(on_orders, (pnl, orders) => _pnl_rows(pnl.state.Values, orders.state.Values))
                    .Table(PNLRowData.key_fn)
                    .Replay(1).RefCount());

        static IReadOnlyDictionary<PNLKey, PNLRowData> _pnl_rows(IEnumerable<(SecurityImmutable? security, PNLUnitImmutable t)> units,
                                                                 IEnumerable<(SecurityImmutable? security, OrderRecordImmutable order)> orders)
        {
            var working = orders.Where(o => o.order.HasDef && o.order.working_quantity() > 0)
                                .GroupBy(o => new PNLKey(o.order.Def.AccountId, o.order.Def.SecurityKey))
                                .ToDictionary(g => g.Key, g => (g.First().security, g.First().order.Def.Account, WorkingOrderData.Create(g.Select(o => o.order))));
            var rows = new Dictionary<PNLKey, PNLRowData>();
            foreach (var (security, unit) in units.Where(u => u.t.HasPos))
            {
                var key = new PNLKey(unit.Pos.AccountId, unit.Pos.SecurityId);
                rows[key] = new PNLRowData(unit, security, working.TryGetValue(key, out var w) ? w.Item3 : WorkingOrderData.Empty);
            }
            foreach (var kv in working.Where(kv => !rows.ContainsKey(kv.Key)))
                rows[kv.Key] = new PNLRowData(
                    new PNLUnitImmutable(new PNLUnit { Pos = new PositionUnit { AccountId = kv.Key.account_id, Account = kv.Value.Account, SecurityId = kv.Key.security_id } }),
                    kv.Value.security, kv.Value.Item3);
            return rows;
        }

        IObservable<TableUpdate<PNLRowData, PNLKey>> _security_account_pnl;
    }
}
