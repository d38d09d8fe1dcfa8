// Stand-in for the back end's IndexService, part of the back-end stand-in sparkd: per security, statistics of the
// Store's books and trades since sparkd started, republished on each change of the security's book or trades on the
// streams optimal_t, realized_distribution and noise_process (qualifier "" for all securities and each product's text,
// as MarketDataService does), computed with the project's analytics (briribex.analytics.AnalyticsInterop):
// - noise_process: the best bid/ask sizes and prices over the book changes: counts of changes, means, variances,
//   mean absolute moves (prices while the side has one), bid/ask covariances and correlations, and the price impact
//   theta (cont_spde_theta);
// - realized_distribution: the mid's changes and the trades' price changes (moments), the session's open/high/low,
//   the last trades, buy/sell counts, sizes and rates, and a daily vol estimate (day_vol_estimate);
// - optimal_t: the trade price's vol per root second (unbiased_realized_var) and, per lot size, the horizon in seconds
//   beyond which waiting costs more than crossing the book now (liquidity_cost, darby_2021_optimal_t).
using System;
using System.Collections.Generic;
using System.Linq;
using briribex.analytics;
using briribex.api;
using briribex.api.core;
using briribex.api.index;
using briribex.co2;
using Google.Protobuf.WellKnownTypes;

namespace sparkd
{
    class IndexService : AuthenticatedIndexServiceBase
    {
        record Sample(DateTime time, double bid, double ask, double bid_size, double ask_size);

        readonly Store _store;
        readonly Dictionary<string, (Optimal_tPublisher optimal, Realized_distributionPublisher realized, Noise_processPublisher noise)> _streams =
            new Dictionary<string, (Optimal_tPublisher, Realized_distributionPublisher, Noise_processPublisher)>();
        readonly Rows<uint> _shown = new Rows<uint>();
        readonly Dictionary<uint, List<Sample>> _samples = new Dictionary<uint, List<Sample>>();

        public IndexService(ServiceContext context, Store store) : base(context)
        {
            _store = store;
            lock (store.sync) store.book_changed += on_book_changed;
        }

        (Optimal_tPublisher optimal, Realized_distributionPublisher realized, Noise_processPublisher noise) streams(string qualifier) =>
            _streams.TryGetValue(qualifier, out var s) ? s
                : _streams[qualifier] = (make_optimal_t_publisher(qualifier), make_realized_distribution_publisher(qualifier), make_noise_process_publisher(qualifier));

        public override void dispatch(RequestHeader header, System.IO.Stream request, Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch, 0, 1, 2);

        void on_book_changed(uint id)
        {
            var s = _store.securities[id];
            var b = _store.books[id];
            var sample = new Sample(DateTime.UtcNow, b.bids.FirstOrDefault()?.State.Price ?? 0, b.asks.FirstOrDefault()?.State.Price ?? 0,
                size(b.bids), size(b.asks));
            if (!_samples.TryGetValue(id, out var samples)) _samples[id] = samples = new List<Sample>();
            if (samples.Count == 0 || samples[^1] with { time = sample.time } != sample) samples.Add(sample);
            var (optimal, realized, noise) = (optimal_t(s, samples), realized_distribution(s, samples), noise_process(s, samples));
            foreach (var q in new[] { "", Store.product_of(s).ToString() })
            {
                var p = streams(q);
                if (_shown.add(q, id)) { p.optimal.append(optimal); p.realized.append(realized); p.noise.append(noise); }
                else { p.optimal.publish(changed: new List<OptimalT> { optimal }); p.realized.publish(changed: new List<RealizedDistribution> { realized }); p.noise.publish(changed: new List<NoiseProcess> { noise }); }
            }
        }

        static double size(List<briribex.api.orderman.OrderRecord> side) =>
            side.TakeWhile(o => o.State.Price == side[0].State.Price).Sum(o => o.State.Quantity - o.State.FilledQuantity);

        static double mid(Sample x) => x.bid != 0 && x.ask != 0 ? (x.bid + x.ask) / 2 : 0;

        static List<double> changes(IEnumerable<double> x) { var l = x.ToList(); return l.Zip(l.Skip(1), (a, b) => b - a).ToList(); }

        static double covariance(IReadOnlyList<double> x, IReadOnlyList<double> y)
        {
            if (x.Count == 0) return 0;
            var (mx, my) = (x.Average(), y.Average());
            return x.Zip(y, (a, b) => (a - mx) * (b - my)).Sum() / x.Count;
        }

        static double kurtosis(IReadOnlyCollection<double> x)
        {
            var (mean, variance, _) = Store.moments(x);
            return variance == 0 ? 0 : x.Sum(v => Math.Pow(v - mean, 4)) / x.Count / (variance * variance);
        }

        NoiseProcess noise_process(Security s, List<Sample> samples)
        {
            var last = samples[^1];
            List<double> of(Func<Sample, double> f) => samples.Select(f).ToList();
            var (bid_size, ask_size) = (of(x => x.bid_size), of(x => x.ask_size));
            var (bid, ask) = (of(x => x.bid).Where(p => p != 0).DefaultIfEmpty(0).ToList(), of(x => x.ask).Where(p => p != 0).DefaultIfEmpty(0).ToList());
            var n = new NoiseProcess
            {
                Symbol = s.Symbol, SecurityKey = s.Id, SecurityDesc = Store.description(s), NBooks = (uint)samples.Count,
                LastBidSize = last.bid_size, LastAskSize = last.ask_size, LastBidPrice = last.bid, LastAskPrice = last.ask,
                NBidSizeChanges = (uint)changes(bid_size).Count(d => d != 0), NAskSizeChanges = (uint)changes(ask_size).Count(d => d != 0),
                NBidPriceChanges = (uint)changes(bid).Count(d => d != 0), NAskPriceChanges = (uint)changes(ask).Count(d => d != 0),
                BidSizeM1 = bid_size.Average(), BidSizeM2 = Store.moments(bid_size).variance, BidSizeM20 = bid_size.Average(v => v * v), BidSizeDx = changes(bid_size).DefaultIfEmpty(0).Average(Math.Abs),
                AskSizeM1 = ask_size.Average(), AskSizeM2 = Store.moments(ask_size).variance, AskSizeM20 = ask_size.Average(v => v * v), AskSizeDx = changes(ask_size).DefaultIfEmpty(0).Average(Math.Abs),
                BidPriceM1 = bid.Average(), BidPriceM2 = Store.moments(bid).variance, BidPriceM20 = bid.Average(v => v * v), BidPriceDx = changes(bid).DefaultIfEmpty(0).Average(Math.Abs),
                AskPriceM1 = ask.Average(), AskPriceM2 = Store.moments(ask).variance, AskPriceM20 = ask.Average(v => v * v), AskPriceDx = changes(ask).DefaultIfEmpty(0).Average(Math.Abs),
                CovarSizeC = covariance(bid_size, ask_size), CovarPriceC = covariance(samples.Where(x => x.bid != 0 && x.ask != 0).Select(x => x.bid).ToList(), samples.Where(x => x.bid != 0 && x.ask != 0).Select(x => x.ask).ToList()),
                FirstUpdateTime = Timestamp.FromDateTime(samples[0].time), LastUpdateTime = Timestamp.FromDateTime(last.time),
            };
            (n.BidSizeSigma, n.AskSizeSigma, n.BidPriceSigma, n.AskPriceSigma) = (Math.Sqrt(n.BidSizeM2), Math.Sqrt(n.AskSizeM2), Math.Sqrt(n.BidPriceM2), Math.Sqrt(n.AskPriceM2));
            n.BidAskSizeRho = n.BidSizeSigma * n.AskSizeSigma == 0 ? 0 : n.CovarSizeC / (n.BidSizeSigma * n.AskSizeSigma);
            n.BidAskPriceRho = n.BidPriceSigma * n.AskPriceSigma == 0 ? 0 : n.CovarPriceC / (n.BidPriceSigma * n.AskPriceSigma);
            var mid_sigma = Math.Sqrt(Store.moments(changes(samples.Select(mid).Where(m => m != 0))).variance);
            var theta = AnalyticsInterop.cont_spde_theta(mid_sigma, n.BidSizeSigma, n.AskSizeSigma, n.BidAskSizeRho);
            n.ImpliedImpactTheta = double.IsFinite(theta) ? theta : 0;
            return n;
        }

        RealizedDistribution realized_distribution(Security s, List<Sample> samples)
        {
            var mids = samples.Where(x => mid(x) != 0).ToList();
            var mid_returns = changes(mids.Select(mid));
            var b = _store.books[s.Id];
            var trades = b.trades.Select(t => (time: Store.time(t), price: Store.price(t.Mantissa, t.Exponent), t.Size, t.AggressorSide)).ToList();
            var trade_returns = changes(trades.Select(t => t.price));
            var (m1, m2, m3) = Store.moments(mid_returns);
            var (d1, d2, d3) = Store.moments(trade_returns);
            var r = new RealizedDistribution
            {
                Symbol = s.Symbol, SecurityKey = s.Id, SecurityDesc = Store.description(s), NMids = (uint)mids.Count, LastMid = mids.Count > 0 ? mid(mids[^1]) : 0,
                LastRet = mid_returns.LastOrDefault(), Open = b.misc.OpenPrice, High = b.misc.SessionHigh, Low = b.misc.SessionLow,
                Settle = b.misc.Settlement == null ? 0 : Store.price(b.misc.Settlement.Mantissa, b.misc.Settlement.Exponent),
                M1 = m1, M2 = m2, M20 = mid_returns.DefaultIfEmpty(0).Average(v => v * v), M3 = m3, M4 = kurtosis(mid_returns),
                DayMean = d1, DayVar = d2, DayZeroMeanVar = trade_returns.DefaultIfEmpty(0).Average(v => v * v), DaySkew = d3, DayKurt = kurtosis(trade_returns),
                Tick = Store.tick(s), TotalSeconds = (samples[^1].time - samples[0].time).TotalSeconds, FirstUpdateTime = Timestamp.FromDateTime(samples[0].time),
                LastMidUpdateTime = mids.Count > 0 ? Timestamp.FromDateTime(mids[^1].time) : null,
                NTrades = (uint)trades.Count, NBuys = (uint)trades.Count(t => t.AggressorSide == AggressorSide.Buy), NSells = (uint)trades.Count(t => t.AggressorSide == AggressorSide.Sell),
            };
            if (trades.Count == 0) return r;
            var (last, prev) = (trades[^1], trades.Count > 1 ? trades[^2] : trades[^1]);
            var seconds = Math.Max(1, (trades[^1].time - trades[0].time).TotalSeconds);
            var buys = trades.Where(t => t.AggressorSide == AggressorSide.Buy).ToList();
            var sells = trades.Where(t => t.AggressorSide == AggressorSide.Sell).ToList();
            (r.LastTradeSize, r.LastTradePrice, r.PrevTradePrice, r.PrevTradeJump, r.LastTradeTime) = ((uint)last.Size, last.price, prev.price, last.price - prev.price, Timestamp.FromDateTime(last.time));
            (r.LastTradeBid, r.LastTradeAsk) = ((uint)samples[^1].bid_size, (uint)samples[^1].ask_size);
            (r.MeanBuySize, r.MeanSellSize) = (buys.Select(t => (double)t.Size).DefaultIfEmpty(0).Average(), sells.Select(t => (double)t.Size).DefaultIfEmpty(0).Average());
            (r.MeanBuyRate, r.MeanSellRate) = (buys.Count / seconds, sells.Count / seconds);
            var window = trades.TakeLast(10).ToList();
            r.TradeWindow.AddRange(window.Select((t, i) => new TradeInfo
            {
                MidReturn = i == 0 ? 0 : t.price - window[i - 1].price, AggressorSide = t.AggressorSide, TradeSize = (uint)t.Size,
                TradePrice = t.price, TradeTime = (ulong)(t.time - DateTime.UnixEpoch).Ticks * 100,
            }));
            (r.WindowTotalVolume, r.WindowTotalSeconds, r.WindowReturn) = (window.Sum(t => t.Size), (window[^1].time - window[0].time).TotalSeconds, window[^1].price - window[0].price);
            if (r.Open > 0 && r.Low > 0) r.BlackVolDailyEstimate = AnalyticsInterop.day_vol_estimate(r.Open, r.High, r.Low, r.Settle > 0 ? r.Settle : last.price);
            return r;
        }

        OptimalT optimal_t(Security s, List<Sample> samples)
        {
            var b = _store.books[s.Id];
            var prices = b.trades.Select(t => Store.price(t.Mantissa, t.Exponent)).ToArray();
            var seconds = b.trades.Count > 1 ? (Store.time(b.trades[^1]) - Store.time(b.trades[0])).TotalSeconds : 0;
            var variance = prices.Length > 2 && seconds > 0 ? AnalyticsInterop.unbiased_realized_var(prices, prices.Length) : double.NaN;
            var o = new OptimalT { SecurityKey = s.Id, Security = s.Clone(), Sigma = double.IsFinite(variance) ? Math.Sqrt(variance / seconds) : 0 };
            var levels = _store.book_message(s.Id).Asks;
            var m = mid(samples[^1]);
            uint horizon(uint lots)
            {
                if (o.Sigma == 0 || levels.Count == 0 || m == 0) return 0;
                double residual = 0;
                var book_prices = levels.Select(l => Store.price(l.Mantissa, l.Exponent)).ToArray();
                var cost = AnalyticsInterop.liquidity_cost(lots, m, book_prices, book_prices.Length, levels.Select(l => (int)l.Size).ToArray(), levels.Count, true, false, ref residual);
                cost += residual * (book_prices[^1] + Store.tick(s) - m);
                var t = AnalyticsInterop.darby_2021_optimal_t(0, 0, cost / lots, true, o.Sigma);
                return double.IsFinite(t) ? (uint)Math.Min(uint.MaxValue, Math.Round(t)) : uint.MaxValue;
            }
            (o.Lotsize1OptimalSeconds, o.Lotsize5OptimalSeconds, o.Lotsize10OptimalSeconds, o.Lotsize50OptimalSeconds) = (horizon(1), horizon(5), horizon(10), horizon(50));
            (o.Lotsize100OptimalSeconds, o.Lotsize200OptimalSeconds, o.Lotsize500OptimalSeconds) = (horizon(100), horizon(200), horizon(500));
            return o;
        }
    }
}
