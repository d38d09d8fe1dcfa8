// Stand-in for the back end's WebApiDataBridgeService (no class of the project serves it), part of the back-end stand-in
// sparkd: resolves base symbols to their futures' vendor contract names (nearest expiry first) and computes time bars
// (open, high, low, close, volume per minute, hour or trading day, only where there were trades) from the Store's
// trades of a contract named by its vendor contract name or description. Served under the qualifiers "" (the add-in)
// and "history" (the project's history code).
using System;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.history;
using Google.Protobuf.WellKnownTypes;

namespace sparkd
{
    class WebApiDataBridgeService : AuthenticatedWebApiDataBridgeServiceBase
    {
        readonly Store _store;
        public WebApiDataBridgeService(ServiceContext context, Store store) : this(context, store, "") { }
        protected WebApiDataBridgeService(ServiceContext context, Store store, string qualifier) : base(context, qualifier) { _store = store; }

        public override void dispatch(RequestHeader header, System.IO.Stream request, Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch);

        public override Task<ResolveSymbolsAndFutureResponse> resolve_symbols_and_futures(AuthTokenImmutable? token, ResolveSymbolsAndFuturesRequest request)
        {
            var response = new ResolveSymbolsAndFutureResponse();
            lock (_store.sync)
                foreach (var name in request.Name)
                {
                    var group = new ContractsByBaseSymbol { Symbol = name };
                    group.Contract.AddRange(_store.securities.Values.Where(s => s.Future != null && s.Symbol == name).OrderBy(Store.expiry).Select(Store.contract_name));
                    response.ContractsByBaseSymbol.Add(group);
                }
            return Task.FromResult(response);
        }

        public override Task<WebApiDataBridgeTimeBarsResponse> get_time_bars(AuthTokenImmutable? token, WebApiDataBridgeTimeBarsRequest request)
        {
            var response = new WebApiDataBridgeTimeBarsResponse();
            var s = _store.find_contract(request.ContractName);
            if (s == null) return Task.FromResult(response);
            var to = request.ToUtcTime == null ? DateTime.MaxValue : request.ToUtcTime.ToDateTime();
            Func<DateTime, DateTime> bucket = request.BarType switch
            {
                BarType.Hour => t => t.Date.AddHours(t.Hour),
                BarType.Day => Store.trading_date,
                _ => t => t.Date.AddHours(t.Hour).AddMinutes(t.Minute),
            };
            foreach (var bar in _store.trades(s.Id, request.FromUtcTime?.ToDateTime() ?? DateTime.MinValue, to).GroupBy(t => bucket(t.time)))
                response.Values.Add(new HistoryTimeBar
                {
                    TimeStamp = Timestamp.FromDateTime(DateTime.SpecifyKind(bar.Key, DateTimeKind.Utc)), Open = bar.First().price, High = bar.Max(t => t.price),
                    Low = bar.Min(t => t.price), Close = bar.Last().price, Volume = bar.Sum(t => t.size),
                });
            return Task.FromResult(response);
        }
    }

    /// <summary>The same service under the qualifier "history", where the project's history code finds it.</summary>
    class HistoryWebApiDataBridgeService : WebApiDataBridgeService
    {
        public HistoryWebApiDataBridgeService(ServiceContext context, Store store) : base(context, store, "history") { }
    }
}
