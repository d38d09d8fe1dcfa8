using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using briribex;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.api.position;
using briribex.md;
using briribex.shell;
using pelvario.ui.controls;

namespace pelvario.spark
{
    /// <summary>
    /// The shell's model of the user's orders, fills, positions and manual fills, over the back
    /// end's OrderService and PositionService. Each stream is subscribed once, shared by every
    /// window and replays its current table to a late subscriber; rows come joined with their
    /// securities (SecurityStore), and positions and manual fills are limited to the accounts the
    /// user may see (AdminModel). Order actions and fills are written to the activity log
    /// (SparkTags.LogActivity).
    /// </summary>
    [Export]
    partial class OrdersModel : IDisposable
    {
        [ImportingConstructor]
        public OrdersModel(IBus bus, OrderService order_service, PositionService position_service,
                           SecurityStore securities, AdminModel admin_model, MBOService mbo)
        {
            _bus = bus;
            _order_service = order_service;
            _position_service = position_service;
            this.admin_model = admin_model;
            mbo_service = mbo;

            on_orders = securities.join(order_service.subscribei_orders(), o => o.Def.SecurityKey)
                                  .Table().Replay(1).RefCount();
            _on_fills = securities.join(order_service.subscribei_fills(), f => f.SecurityKey)
                                 .Table().Replay(1).RefCount();
            _on_positions = admin_model.permission_filter(
                                securities.join(position_service.subscribei_position_data(), p => p.SecurityId),
                                p => p.t.AccountId)
                            .Table().Replay(1).RefCount();
            on_manual_fill_tuples = admin_model.permission_filter(
                                        securities.join(position_service.subscribei_manual_fills(), f => f.SecurityKey),
                                        f => f.t.AccountId)
                                    .Table()
                                    .LeftJoin(admin_model.all_user_tuples, f => f.t.RecordId, UserTuple.key_fn, f => f.t.UserId,
                                        (f, key, user, user_key) => _manual_fill_tuple(f, user),
                                        (f, key, user_key) => _manual_fill_tuple(f, null),
                                        t => t.man_fill.RecordId)
                                    .Replay(1).RefCount();

            // The last orders table names the security of an order acted on; new fills go to the
            // activity log.
            _dispose = Disposable.Create(
                on_orders.Subscribe(t => _orders_state = t.state),
                _on_fills.Skip(1).Subscribe(t => { foreach (var f in t.added) _log_fill(f.Item1, f.Item2); }));
        }

        public AdminModel admin_model { get; }

        /// <summary>
        /// Builds new orders and lists the algo order types they may use.
        /// </summary>
        [Import] public utilities.OrderFactory factory { get; private set; }

        public MBOService mbo_service { get; }

        /// <summary>
        /// Every order of the user, keyed by order key, with its security (null while unknown).
        /// </summary>
        public IObservable<TableUpdate<(SecurityImmutable? security, OrderRecordImmutable), uint>> on_orders { get; }

        public IObservable<TableUpdate<ManualFillTuple, int>> on_manual_fill_tuples { get; }

        /// <summary>
        /// The orders of one security.
        /// </summary>
        public IObservable<TableUpdate<OrderRecordImmutable, uint>> on_security_orders(uint security_key) =>
            on_orders.Filter(o => o.Item2.Def.SecurityKey == security_key)
                     .Select(o => o.Item2, o => o.Key);

        /// <summary>
        /// The positions held in one security, one per account, keyed by record id.
        /// </summary>
        public IObservable<TableUpdate<(SecurityImmutable?, PositionUnitImmutable), int>> on_security_positions(uint security_key) =>
            _on_positions.Filter(p => p.Item2.SecurityId == security_key);

        /// <summary>
        /// Sends a new order for the security at price and size. True once the back end has
        /// accepted it.
        /// </summary>
        public Task<bool> send_order(SecurityImmutable security, OrderDefinitionImmutable definition, double price, long size)
        {
            var order = definition.CloneToMutable();
            order.SecurityKey = security.Id;
            return _order_action(_order_service.create_order_async(new Create { NewOrder = order, Price = price, Quantity = size }),
                ActivityLogCategory.order, security, $"{order.Side} {size} @ {price}");
        }

        public Task<bool> cancel_order(OrderRecordImmutable order) =>
            _order_action(_order_service.cancel_order_async(new Cancel { OrderKey = order.Key }),
                ActivityLogCategory.cancel, _security_of(order), $"Cancel order {order.Key}");

        /// <summary>
        /// Moves a working order to the price and size given.
        /// </summary>
        public Task<bool> update_order(OrderRecordImmutable order, double price, long size) =>
            _order_action(_order_service.update_order_async(new Update { OrderKey = order.Key, Price = price, Quantity = size }),
                ActivityLogCategory.modify, _security_of(order), $"Modify order {order.Key} to {size} @ {price}");

        /// <summary>The order of that key with its security, as the orders stream last gave it.</summary>
        public (SecurityImmutable? security, OrderRecordImmutable order) order_identity_tuple(uint order_key) => _orders_state[order_key];

        /// <summary>
        /// Puts a new algo (its definition JSON) on a working order, with the price and size given;
        /// a null price keeps the order's price, a null size its quantity.
        /// </summary>
        public Task<bool> replace_order_async((SecurityImmutable? security, OrderRecordImmutable order) t, string algo, double? price, long? size) =>
            _order_action(_order_service.update_order_async(new Update { OrderKey = t.order.Key, Algo = algo, Price = price ?? 0, NoPriceUpdate = price == null, Quantity = size ?? t.order.quantity() }),
                ActivityLogCategory.modify, t.security, $"Replace the algo of order {t.order.Key}");

        public Task<bool> create_manual_fills(IEnumerable<ManualFill> fills) =>
            _manual_fill_action(_position_service.create_manual_fill_async(_batch(fills)), "creating manual fills");

        public Task<bool> update_manual_fills(IEnumerable<ManualFill> fills) =>
            _manual_fill_action(_position_service.update_manual_fill_async(_batch(fills)), "updating manual fills");

        public Task<bool> delete_manual_fills(IEnumerable<ManualFill> fills) =>
            _manual_fill_action(_position_service.remove_manual_fill_async(_batch(fills)), "deleting manual fills");

        public void Dispose() => Disposable.dispose(ref _dispose);

        /// <summary>
        /// Logs the outcome of an order request: the back end's message on a refusal, the order
        /// key on success.
        /// </summary>
        async Task<bool> _order_action(Task<Result<Response>> request, ILogViewerCategory category, SecurityImmutable? security, string what)
        {
            var result = await request;
            var ok = result.success && result.value.ErrorCode == OrderError.Ok;
            var message = ok ? $"{what}: order {result.value.OrderKey}"
                             : $"{what} failed: {(result.success ? $"{result.value.ErrorCode} {result.value.Msg}" : result.error_message)}";
            if (ok) Log.Ui.Info(message);
            else Log.Ui.Warn(message);
            if (security.HasValue)
                _bus.post(SparkTags.LogActivity, new Activity(ok ? category : ActivityLogCategory.warn, security.Value, message));
            return ok;
        }

        async Task<bool> _manual_fill_action(Task<Result<PositionServiceResponse>> request, string what)
        {
            var result = await request;
            var refusals = result.success ? result.value.Response.Where(r => !r.Ok).Select(r => r.Msg).ToList()
                                          : new List<string> { result.error_message };
            if (refusals.Count > 0) Log.Ui.Warn($"Error {what}: {string.Join("; ", refusals)}");
            return refusals.Count == 0;
        }

        void _log_fill(SecurityImmutable? security, FillImmutable fill)
        {
            if (security.HasValue)
                _bus.post(SparkTags.LogActivity, new Activity(ActivityLogCategory.fill, security.Value,
                    $"Filled {fill.Side} {fill.LastShares} @ {fill.LastPrice} (order {fill.OrderKey})"));
        }

        SecurityImmutable? _security_of(OrderRecordImmutable order) =>
            _orders_state != null && _orders_state.TryGetValue(order.Key, out var o) ? o.Item1 : null;

        static ManualFillBatch _batch(IEnumerable<ManualFill> fills) => new ManualFillBatch { ManualFill = { fills } };

        static ManualFillTuple _manual_fill_tuple((SecurityImmutable? security, ManualFillImmutable t) f, UserTuple? user) =>
            new ManualFillTuple(f.t, f.security, new AccountTuple(f.t.AccountId, f.t.AccountName), user);

        readonly IBus _bus;
        readonly OrderService _order_service;
        readonly PositionService _position_service;
        readonly IObservable<TableUpdate<(SecurityImmutable?, PositionUnitImmutable), int>> _on_positions;
        /// <summary>
        /// Every fill of the user's orders, keyed by fill key, with its security.
        /// </summary>
        readonly IObservable<TableUpdate<(SecurityImmutable? security, FillImmutable), string>> _on_fills;
        IReadOnlyDictionary<uint, (SecurityImmutable? security, OrderRecordImmutable)> _orders_state;
        IDisposable _dispose;
    }
}
