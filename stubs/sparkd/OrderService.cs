// Stand-in for the back end's OrderService: order entry for logged-in users into the Store's price-time books (limit
// and market orders; the algo engine is not rebuilt, so other algos are refused), updates, cancels and detaches; RFQs,
// which go out on the MarketDataService rfqs stream; user-defined spreads (create_uds), which become new securities;
// and the orders and fills streams.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.co2;

namespace sparkd
{
    class OrderService : AuthenticatedOrderServiceBase
    {
        readonly Store _store;
        OrdersPublisher _orders;
        FillsPublisher _fills;
        readonly Rows<uint> _shown = new Rows<uint>();
        uint _next_rfq = 1;

        public OrderService(ServiceContext context, Store store) : base(context)
        {
            _store = store;
            _orders = make_orders_publisher();
            _fills = make_fills_publisher();
            lock (store.sync)
            {
                store.order_changed += o =>
                {
                    var row = new List<OrderRecord> { o.Clone() };
                    if (_shown.add("", o.Key)) _orders.publish(added: row); else _orders.publish(changed: row);
                };
                store.filled += f => _fills.append(f);
            }
        }

        public override void dispatch(RequestHeader header, System.IO.Stream request, System.Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch, 10, 11, 12);

        public override Task<Response> wait_until_ready(AuthTokenImmutable? token, VoidMessage request) =>
            Task.FromResult(new Response { ErrorCode = OrderError.Ok, Msg = $"{_store.securities.Count} securities" });

        public override Task<Response> create_order(AuthTokenImmutable? token, Create request) => Task.FromResult(_store.create_order(_store.user(token), request));

        public override Task<Response> cancel_order(AuthTokenImmutable? token, Cancel request) => Task.FromResult(_store.cancel_order(_store.user(token), request.OrderKey));

        public override Task<Response> update_order(AuthTokenImmutable? token, Update request) => Task.FromResult(_store.update_order(_store.user(token), request));

        public override Task<Response> detach_order(AuthTokenImmutable? token, Detach request) => Task.FromResult(_store.detach_order(_store.user(token), request.OrderKey));

        public override Task<RFQResponse> send_rfq(AuthTokenImmutable? token, RequestForQuote request)
        {
            if (_store.user(token) == null) return Task.FromResult(new RFQResponse { ErrorMsg = "log in to request quotes" });
            if (!_store.securities.ContainsKey(request.SecurityKey)) return Task.FromResult(new RFQResponse { ErrorMsg = $"no security {request.SecurityKey}" });
            if (request.Size <= 0) return Task.FromResult(new RFQResponse { ErrorMsg = "size must be positive" });
            var id = $"Q{_next_rfq++}";
            _store.request_quote(request.SecurityKey, new QuoteRequestMessage
            {
                Key = request.SecurityKey, Time = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() * 1000000, RequestId = id,
                Size = request.Size, Side = (QuoteRequestMessage.Types.Side)(request.Side == RequestForQuote.Types.Side.Cross ? (int)QuoteRequestMessage.Types.Side.Cross : (int)request.Side), Tradable = true,
            });
            return Task.FromResult(new RFQResponse { Success = true, ExchangeQuoteId = id });
        }

        /// <summary>
        /// Defines a user-defined spread from the legs (at least two): a new security, or the existing one with the same legs.
        /// Its tick is the smallest leg tick; its description UD:leg,leg,... with the legs' descriptions, sides and ratios.
        /// </summary>
        public override Task<UDSResponse> create_uds(AuthTokenImmutable? token, SecurityDefinitionRequest request)
        {
            if (_store.user(token) == null) return Task.FromResult(new UDSResponse { ErrorMsg = "log in to define spreads" });
            var legs = _store.resolve_legs(request.Legs, out var error);
            if (legs != null && legs.Count < 2) error = "a spread needs two legs or more";
            if (error != "") return Task.FromResult(new UDSResponse { ErrorMsg = error });
            var desc = "UD:" + string.Join(",", legs.Select(l => $"{(l.Side == Side.Buy ? "+" : "-")}{l.Quantity}{Store.description(l.Security)}"));
            lock (_store.sync)
            {
                var s = _store.find_security(legs[0].Security.Exchange, desc);
                if (s == null)
                {
                    s = new Security
                    {
                        Subscribable = true, Symbol = legs[0].Security.Symbol, Exchange = legs[0].Security.Exchange, Currency = legs[0].Security.Currency,
                        ContractSpec = new ContractSpecification
                        {
                            Tick = legs.Min(l => Store.tick(l.Security)), CashPerPoint = legs[0].Security.ContractSpec?.CashPerPoint ?? 1, PriceMultiplier = 1,
                        },
                        Spread = new SpreadContract { IsUds = true },
                        Glbx = new GLBXExchangeData { ExchangeId = 900000 + (ulong)_store.securities.Count + 1, SecurityDesc = desc },
                    };
                    s.Spread.Legs.AddRange(legs);
                    _store.add_security(s);
                }
                return Task.FromResult(new UDSResponse { Success = true, Security = s.Clone(), ExchangeSecurityId = (uint)s.Glbx.ExchangeId });
            }
        }

        public override Task<RegisteredDynamicOrderTypes> get_registered_dynamic_order_types(AuthTokenImmutable? token, VoidMessage request) =>
            Task.FromResult(new RegisteredDynamicOrderTypes());

        /// <summary>The routes the accounts name as authorized.</summary>
        public override Task<Routes> get_routes(AuthTokenImmutable? token, VoidMessage request)
        {
            lock (_store.sync)
            {
                var routes = new Routes();
                routes.Route.AddRange(_store.accounts.Values.SelectMany(a => a.AuthorizedRoutes?.RouteName ?? Enumerable.Empty<string>()).Distinct().Select(n => new Route { Name = n }));
                return Task.FromResult(routes);
            }
        }

        public override Task<ExeSlots> get_exe_slots(AuthTokenImmutable? token, VoidMessage request)
        {
            lock (_store.sync)
            {
                var working = _store.orders.Values.Where(o => o.State.Status == OrderStatus.Working).ToList();
                var slots = new ExeSlots();
                slots.Slot.Add(new ExeSlot { Id = 0, ActiveOrdersCount = (uint)working.Count, SubscribedSecuritiesCount = (uint)working.Select(o => o.Def.SecurityKey).Distinct().Count() });
                return Task.FromResult(slots);
            }
        }
    }
}
