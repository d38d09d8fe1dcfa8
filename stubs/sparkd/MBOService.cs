// Stand-in for the back end's MBOService (market by order): the orders resting in the Store's book of a security,
// best price first and by arrival (get_orders_for_security), and each resting order's place in its price's queue, the
// quantity resting ahead of it (the piq stream).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.md;

namespace sparkd
{
    class MBOService : AuthenticatedMBOServiceBase
    {
        readonly Store _store;
        PiqPublisher _piq;
        readonly Dictionary<uint, (uint security, uint ahead)> _places = new Dictionary<uint, (uint, uint)>();

        public MBOService(ServiceContext context, Store store) : base(context)
        {
            _store = store;
            _piq = make_piq_publisher();
            lock (store.sync) store.book_changed += on_book_changed;
        }

        void on_book_changed(uint security_id)
        {
            var b = _store.books[security_id];
            var now = new Dictionary<uint, uint>();
            foreach (var side in new[] { b.bids, b.asks })
                foreach (var level in side.GroupBy(o => o.State.Price))
                {
                    long ahead = 0;
                    foreach (var o in level) { now[o.Key] = (uint)ahead; ahead += o.State.Quantity - o.State.FilledQuantity; }
                }
            var gone = _places.Where(p => p.Value.security == security_id && !now.ContainsKey(p.Key)).Select(p => p.Key).ToHashSet();
            var added = now.Where(p => !_places.ContainsKey(p.Key)).Select(p => new OrderPIQ { OrderId = p.Key, Position = p.Value }).ToList();
            var changed = now.Where(p => _places.TryGetValue(p.Key, out var was) && was.ahead != p.Value).Select(p => new OrderPIQ { OrderId = p.Key, Position = p.Value }).ToList();
            foreach (var k in gone) _places.Remove(k);
            foreach (var p in now) _places[p.Key] = (security_id, p.Value);
            if (added.Count + changed.Count + gone.Count > 0) _piq.publish(added, gone, changed);
        }

        public override void dispatch(RequestHeader header, System.IO.Stream request, System.Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch, 0);

        /// <summary>Both sides' resting orders, only those at price_level when it is a number, at most limit per side when set.</summary>
        public override Task<PositionData> get_orders_for_security(AuthTokenImmutable? token, MBOSecurityQuery request)
        {
            lock (_store.sync)
            {
                var data = new PositionData { SecurityId = request.SecurityId };
                if (!_store.books.TryGetValue(request.SecurityId, out var b)) return Task.FromResult(data);
                IEnumerable<OrderPosition> side(List<OrderRecord> orders) => orders
                    .Where(o => double.IsNaN(request.PriceLevel) || Math.Abs(o.State.Price - request.PriceLevel) < 1e-9)
                    .Take(request.Limit == 0 ? int.MaxValue : (int)request.Limit)
                    .Select(o => new OrderPosition { ExchangeId = o.Key, OrderId = o.Key, Price = o.State.Price, Size = (int)(o.State.Quantity - o.State.FilledQuantity) });
                data.Bid.AddRange(side(b.bids));
                data.Ask.AddRange(side(b.asks));
                return Task.FromResult(data);
            }
        }
    }
}
