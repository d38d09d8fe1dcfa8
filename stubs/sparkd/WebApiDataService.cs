// Stand-in for the back end's WebApiDataService, part of the back-end stand-in sparkd: resolves a symbol to a vendor
// contract name (a contract name or description as it is; a product symbol to its front-month future), and computes
// from the Store's securities and trades a security's OHLC of its latest trading day with trades (settlement: the
// close once that session has ended), its session schedule for the coming week and its intraday volume distribution
// (half-hour slices of the Globex session over the last time_horizon_days trading days, 20 when unset). Sessions and
// contract names as in Store.Market.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.md;
using Google.Protobuf.WellKnownTypes;

namespace sparkd
{
    class WebApiDataService : AuthenticatedWebApiDataServiceBase
    {
        const int slice_seconds = 1800, default_horizon_days = 20;
        readonly Store _store;
        public WebApiDataService(ServiceContext context, Store store) : base(context) { _store = store; }

        public override void dispatch(RequestHeader header, System.IO.Stream request, Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch);

        Security security(uint key) { lock (_store.sync) return _store.securities.GetValueOrDefault(key); }

        /// <summary>The trading dates with a session, newest first, from the given date back.</summary>
        static IEnumerable<DateTime> trading_dates(Security s, DateTime from) =>
            Enumerable.Range(0, 3660).Select(i => from.AddDays(-i)).Where(d => Store.session(s, d) != null);

        public override Task<VolumeDistributionResponse> get_volume_distribution(AuthTokenImmutable? token, VolumeDistributionRequest request)
        {
            var s = security(request.SecurityKey);
            if (s == null) return Task.FromResult(new VolumeDistributionResponse { ErrorMessage = $"no security {request.SecurityKey}" });
            var horizon = request.TimeHorizonDays == 0 ? default_horizon_days : (int)request.TimeHorizonDays;
            var dates = trading_dates(s, Store.trading_date(DateTime.UtcNow)).Take(horizon).ToList();
            var days = dates.Select(d => (session: Store.session(s, d).Value, trades: _store.trades(s.Id, Store.session(s, d).Value.open, Store.session(s, d).Value.close)))
                .Where(d => d.trades.Count > 0).ToList();
            if (days.Count == 0) return Task.FromResult(new VolumeDistributionResponse { ErrorMessage = $"no trades of {Store.description(s)} in the last {horizon} trading days" });
            int slice_of((DateTime open, DateTime close) session, DateTime t) => (int)((t - session.open).TotalSeconds / slice_seconds);
            var latest = days[0].session;
            var n_slices = (int)Math.Ceiling((latest.close - latest.open).TotalSeconds / slice_seconds);
            var totals = days.Select(d => (double)d.trades.Sum(t => t.size)).ToList();
            var prices = days.SelectMany(d => d.trades.Select(t => t.price)).ToList();
            var (volume_mean, volume_variance, volume_skewness) = Store.moments(totals);
            var (price_mean, price_variance, price_skewness) = Store.moments(prices);
            var distribution = new VolumeDistribution
            {
                VolumeTotal = totals.Sum(), VolumeMean = volume_mean, VolumeVariance = volume_variance, VolumeSkewness = volume_skewness,
                PriceMean = price_mean, PriceVariance = price_variance, PriceSkewness = price_skewness, NumDays = (uint)days.Count,
                SliceDuration = slice_seconds, TradingDayStart = Timestamp.FromDateTime(latest.open), TradingDayEnd = Timestamp.FromDateTime(latest.close),
                QuareviaInstrumentName = Store.contract_name(s),
            };
            for (int i = 0; i < n_slices; i++)
            {
                var volumes = days.Select(d => (double)d.trades.Where(t => slice_of(d.session, t.time) == i).Sum(t => t.size)).OrderBy(v => v).ToList();
                var slice_prices = days.SelectMany(d => d.trades.Where(t => slice_of(d.session, t.time) == i).Select(t => t.price)).ToList();
                var (mean, variance, _) = Store.moments(volumes);
                var (pmean, pvariance, _) = Store.moments(slice_prices);
                distribution.Slices.Add(new AggregatedSlice
                {
                    SliceNumber = (uint)i, VolumeTotal = volumes.Sum(), VolumeMean = mean, VolumeVariance = variance, PriceMean = pmean, PriceVariance = pvariance,
                    VolumeMedian = volumes.Count % 2 == 1 ? volumes[volumes.Count / 2] : (volumes[volumes.Count / 2 - 1] + volumes[volumes.Count / 2]) / 2,
                });
            }
            return Task.FromResult(new VolumeDistributionResponse { Success = true, Distribution = distribution });
        }

        public override Task<SessionScheduleResponse> get_session_schedule(AuthTokenImmutable? token, SessionScheduleRequest request)
        {
            var s = security(request.SecurityKey);
            if (s == null) return Task.FromResult(new SessionScheduleResponse { ErrorMessage = $"no security {request.SecurityKey}" });
            var schedule = new SessionSchedule { QuareviaInstrumentName = Store.contract_name(s), LastUpdateTimestamp = Timestamp.FromDateTime(DateTime.UtcNow) };
            var today = Store.trading_date(DateTime.UtcNow);
            foreach (var d in Enumerable.Range(0, 7).Select(i => today.AddDays(i)))
                if (Store.session(s, d) is var (open, close))
                    schedule.Entries.Add(new SessionScheduleEntry { Name = d.ToString("yyyy-MM-dd"), Open = Timestamp.FromDateTime(open), Close = Timestamp.FromDateTime(close) });
            return Task.FromResult(new SessionScheduleResponse { Success = true, SessionSchedule = schedule });
        }

        public override Task<OHLCSResponse> get_ohlcs(AuthTokenImmutable? token, OHLCSRequest request)
        {
            var s = security(request.SecurityKey);
            if (s == null) return Task.FromResult(new OHLCSResponse { ErrorMessage = $"no security {request.SecurityKey}" });
            var trades = _store.trades(s.Id, DateTime.MinValue, DateTime.MaxValue);
            if (trades.Count == 0) return Task.FromResult(new OHLCSResponse { ErrorMessage = $"no trades of {Store.description(s)}" });
            var date = Store.trading_date(trades[^1].time);
            var day = trades.Where(t => Store.trading_date(t.time) == date).ToList();
            var closed = Store.session(s, date) is var (_, close) && DateTime.UtcNow >= close;
            return Task.FromResult(new OHLCSResponse
            {
                Success = true,
                Ohlcs = new OHLCS
                {
                    OpenPrice = day[0].price, HighPrice = day.Max(t => t.price), LowPrice = day.Min(t => t.price), ClosePrice = day[^1].price,
                    SettlementPrice = closed ? day[^1].price : 0,
                },
            });
        }

        /// <summary>A contract name or description stands as it is; a product symbol gives its front-month (earliest unexpired) future.</summary>
        public override Task<SymbolResolutionResponse> get_symbol(AuthTokenImmutable? token, SymbolResolutionRequest request)
        {
            var s = _store.find_contract(request.Symbol);
            lock (_store.sync)
                s ??= _store.securities.Values.Where(x => x.Future != null && x.Symbol == request.Symbol && Store.expiry(x) >= DateTime.UtcNow.Date)
                    .OrderBy(Store.expiry).FirstOrDefault();
            return Task.FromResult(s == null
                ? new SymbolResolutionResponse { ErrorMessage = $"no contract for {request.Symbol}" }
                : new SymbolResolutionResponse { Success = true, ContractSymbol = Store.contract_name(s) });
        }
    }
}
