// Stand-in for the back end's MarketDataService: the Store's securities and products (from the data file, plus the
// spreads and synthetics defined since), found by filter, description or search text; market data computed from the
// orders resting in the Store's books and the trades between them: snapshots (get_md, by cursor), trades (get_trades)
// and the streams products, securities, books, trades, misc and rfqs. The per-security streams are published under
// the qualifier "" (all securities) and under each product's text (Product.ToString(), the add-in's product text).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.md;
using LevelStatsMessage = briribex.co2.LevelStatsMessage;

namespace sparkd
{
    class MarketDataService : AuthenticatedMarketDataServiceBase
    {
        readonly Store _store;
        ProductsPublisher _products;
        SecuritiesPublisher _securities;
        readonly Dictionary<string, (BooksPublisher books, TradesPublisher trades, MiscPublisher misc, RfqsPublisher rfqs)> _streams =
            new Dictionary<string, (BooksPublisher, TradesPublisher, MiscPublisher, RfqsPublisher)>();
        readonly Rows<uint> _books = new Rows<uint>(), _trades = new Rows<uint>(), _misc = new Rows<uint>(), _rfqs = new Rows<uint>();

        public MarketDataService(ServiceContext context, Store store) : base(context)
        {
            _store = store;
            _products = make_products_publisher();
            _securities = make_securities_publisher();
            lock (store.sync)
            {
                _products.publish(store.products.Select(entry).ToList());
                _securities.publish(store.securities.Values.ToList());
                foreach (var p in store.products) streams(p.ToString());
                store.product_added += p => { _products.append(entry(p)); streams(p.ToString()); };
                store.security_added += s => _securities.append(s);
                store.book_changed += on_book_changed;
                store.traded += (id, t) => each(id, q => put(_trades, q, id, t, _streams[q].trades.append, x => _streams[q].trades.publish(changed: x)));
                store.quote_requested += (id, r) => each(id, q => put(_rfqs, q, id, r, _streams[q].rfqs.append, x => _streams[q].rfqs.publish(changed: x)));
            }
        }

        ProductEntry entry(Product p) => new ProductEntry { ProductId = (uint)_store.products.IndexOf(p) + 1, Product = p };

        (BooksPublisher books, TradesPublisher trades, MiscPublisher misc, RfqsPublisher rfqs) streams(string qualifier)
        {
            if (!_streams.TryGetValue(qualifier, out var s))
                _streams[qualifier] = s = (make_books_publisher(qualifier), make_trades_publisher(qualifier), make_misc_publisher(qualifier), make_rfqs_publisher(qualifier));
            return s;
        }

        /// <summary>Runs the action for the qualifiers a security's rows go to: "" and its product's text.</summary>
        void each(uint security_id, Action<string> action)
        {
            foreach (var q in new[] { "", Store.product_of(_store.securities[security_id]).ToString() }) { streams(q); action(q); }
        }

        static void put<T>(Rows<uint> rows, string qualifier, uint key, T row, Action<T> add, Action<List<T>> change)
        {
            if (rows.add(qualifier, key)) add(row); else change(new List<T> { row });
        }

        void on_book_changed(uint id)
        {
            var book = new BookEntry { SecurityKey = id, Direct = _store.book_message(id) };
            var misc = new MiscEntry { SecurityKey = id, Misc = _store.books[id].misc.Clone() };
            each(id, q =>
            {
                put(_books, q, id, book, _streams[q].books.append, x => _streams[q].books.publish(changed: x));
                put(_misc, q, id, misc, _streams[q].misc.append, x => _streams[q].misc.publish(changed: x));
            });
        }

        public override void dispatch(RequestHeader header, System.IO.Stream request, System.Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch, 0, 1, 7, 8, 9, 10);

        public override Task<ProductsResponse> get_products(AuthTokenImmutable? token, ProductsRequest request)
        {
            lock (_store.sync)
            {
                var response = new ProductsResponse();
                response.Product.AddRange(_store.products.Select(p => p.Clone()));
                return Task.FromResult(response);
            }
        }

        /// <summary>The securities matching every field the request sets (exchange, type, symbol).</summary>
        public override Task<SecuritiesResponse> get_securities(AuthTokenImmutable? token, SecuritiesRequest request)
        {
            lock (_store.sync)
            {
                var response = new SecuritiesResponse();
                response.Security.AddRange(_store.securities.Values.Where(s =>
                    (request.Exchange == Venue.Unset || s.Exchange == request.Exchange) &&
                    (request.Type == SecurityType.Unset || s.security_type() == request.Type) &&
                    (request.Symbol == "" || s.Symbol == request.Symbol)).Select(s => s.Clone()));
                return Task.FromResult(response);
            }
        }

        /// <summary>
        /// One entry per known security asked for, with its book, last trade and session figures when they changed since
        /// the cursor asked with (cursor 0: always); the entry's cursor is the security's current one.
        /// </summary>
        public override Task<MDResponse> get_md(AuthTokenImmutable? token, MDRequest request)
        {
            lock (_store.sync)
            {
                var response = new MDResponse();
                foreach (var id in request.Subject)
                {
                    if (!_store.books.TryGetValue(id.SecurityId, out var b) || (id.Cursor != 0 && id.Cursor >= b.version)) continue;
                    response.Entry.Add(new MDEntry
                    {
                        Id = new MDEntryID { SecurityId = id.SecurityId, Cursor = b.version },
                        FeedStatus = briribex.co2.SecurityStatus.Ok,
                        DirectMbp = _store.book_message(id.SecurityId),
                        LastTrade = b.trades.LastOrDefault()?.Clone(),
                        BidStats = stats(b.bids),
                        AskStats = stats(b.asks),
                        Misc = b.misc.Clone(),
                    });
                }
                return Task.FromResult(response);
            }
        }

        /// <summary>Order count and largest open order at the best price.</summary>
        static LevelStatsMessage stats(List<briribex.api.orderman.OrderRecord> side)
        {
            var best = side.TakeWhile(o => o.State.Price == side[0].State.Price).Select(o => o.State.Quantity - o.State.FilledQuantity).ToList();
            return new LevelStatsMessage { OrderCount = (uint)best.Count, OrderMax = (uint)best.DefaultIfEmpty(0).Max() };
        }

        /// <summary>The security's trades after the cursor (the number of trades already seen).</summary>
        public override Task<TradesResponse> get_trades(AuthTokenImmutable? token, TradesRequest request)
        {
            lock (_store.sync)
            {
                var response = new TradesResponse { SecurityId = request.SecurityId };
                if (_store.books.TryGetValue(request.SecurityId, out var b))
                {
                    response.Trade.AddRange(b.trades.Skip((int)Math.Max(0, request.Cursor)).Select(t => t.Clone()));
                    response.Cursor = b.trades.Count;
                }
                return Task.FromResult(response);
            }
        }

        public override Task<EntitlementResponse> is_entitled(AuthTokenImmutable? token, EntitlementRequest request)
        {
            lock (_store.sync)
                return Task.FromResult(new EntitlementResponse
                {
                    Token = request.Token, Product = request.Product,
                    Entitled = request.Product != null && _store.products.Contains(request.Product) && (request.Token == null || _store.user(request.Token) != null),
                });
        }

        /// <summary>Securities whose description or symbol contains the text (any case), on the venue when one is set.</summary>
        public override Task<SearchResponse> search(AuthTokenImmutable? token, SearchRequest request)
        {
            lock (_store.sync)
            {
                var response = new SearchResponse();
                response.Match.AddRange(_store.securities.Values
                    .Where(s => request.Venue == Venue.Unset || s.Exchange == request.Venue)
                    .Where(s => Store.description(s).Contains(request.SearchString, StringComparison.OrdinalIgnoreCase) || s.Symbol.Contains(request.SearchString, StringComparison.OrdinalIgnoreCase))
                    .Select(s => new SearchResponseMatch { Venue = s.Exchange, SecurityDesc = Store.description(s) }));
                return Task.FromResult(response);
            }
        }

        public override Task<SubscribeResponse> subscribe(AuthTokenImmutable? token, SubscribeRequest request)
        {
            var s = _store.find_security(request.Venue, request.SecurityDesc);
            return Task.FromResult(s == null
                ? new SubscribeResponse { Success = false, ErrorMessage = $"no security {request.SecurityDesc} on {request.Venue}" }
                : new SubscribeResponse { Success = true, Security = s.Clone() });
        }
    }
}
