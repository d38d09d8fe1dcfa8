// Stand-in for the back end's MLService, part of the back-end stand-in sparkd. No model is trained here: each model
// row is the statistics a model would be bootstrapped from (MLModel.model_bootstrap, an MLStats), digests of the
// Store's trades of a security, republished on each trade:
// - foundational_model: over all the security's trades since sparkd started; fine_tuned_model: over its last 100;
//   each keyed "<security description>|trade_digest";
// - the digests (t-digest style: sorted values merged into centroids of mean m and weight w, no centroid weighing more
//   than 4 n q (1 - q) / compression at its quantile q) of trade size, trade price, orders per trade, and the price;
//   rolling price windows (WStats: the last w prices' mean m, standard deviation s and exponential mean e);
// - foundational_data: per product text, the trade series its foundational models come from.
// Every stream is published under the qualifier "" (all) and the security's product text.
using System;
using System.Collections.Generic;
using System.Linq;
using briribex.api;
using briribex.api.core;
using briribex.api.ml;
using briribex.co2;
using Google.Protobuf.WellKnownTypes;

namespace sparkd
{
    class MLService : AuthenticatedMLServiceBase
    {
        const double compression = 100;
        const int fine_tuned_trades = 100;
        static readonly uint[] windows = { 10, 50 };
        readonly Store _store;
        readonly Dictionary<string, (Foundational_modelPublisher foundational, Fine_tuned_modelPublisher fine_tuned, Foundational_dataPublisher data)> _streams =
            new Dictionary<string, (Foundational_modelPublisher, Fine_tuned_modelPublisher, Foundational_dataPublisher)>();
        readonly Rows<string> _shown = new Rows<string>();

        public MLService(ServiceContext context, Store store) : base(context)
        {
            _store = store;
            lock (store.sync) store.traded += (id, _) => publish(id);
        }

        public override void dispatch(RequestHeader header, System.IO.Stream request, Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch, 0, 1, 2);

        ref (Foundational_modelPublisher foundational, Fine_tuned_modelPublisher fine_tuned, Foundational_dataPublisher data) streams(string q) =>
            ref Store.publisher(_streams, q, x => (make_foundational_model_publisher(x), make_fine_tuned_model_publisher(x), make_foundational_data_publisher(x)));

        static Digest digest(IEnumerable<double> values)
        {
            var x = values.OrderBy(v => v).ToList();
            var d = new Digest { Compression = compression };
            double before = 0;
            foreach (var v in x)
            {
                var last = d.Points.LastOrDefault();
                var q = (before + (last?.W ?? 0) / 2) / x.Count;
                if (last != null && last.W + 1 <= Math.Max(1, 4 * x.Count * q * (1 - q) / compression)) { last.M += (v - last.M) / (last.W + 1); last.W += 1; }
                else { if (last != null) before += last.W; d.Points.Add(new Centroid { M = v, W = 1 }); }
            }
            return d;
        }

        static DigestHolder holder(IEnumerable<double> values) => new DigestHolder { Digests = { digest(values) } };

        static MLStats stats(Security s, List<TradeMessage> trades)
        {
            var prices = trades.Select(t => Store.price(t.Mantissa, t.Exponent)).ToList();
            var st = new MLStats
            {
                Symbol = s.Symbol, StreamingKeySecurityKey = s.Id, SecurityDesc = Store.description(s),
                FirstUpdateTime = Timestamp.FromDateTime(Store.time(trades[0])), LastUpdateTime = Timestamp.FromDateTime(Store.time(trades[^1])),
                LastTradeSizeDigest = holder(trades.Select(t => (double)t.Size)), LastTradePriceDigest = holder(prices),
                LastTradeNumberOfOrdersDigest = holder(trades.Select(t => (double)t.NumberOfOrders)), PriceDigest = digest(prices),
            };
            foreach (var w in windows.Where(w => prices.Count >= w))
            {
                var last = prices.TakeLast((int)w).ToList();
                var (mean, variance, _) = Store.moments(last);
                st.RollingP.Add(new WStats { W = w, M = mean, S = Math.Sqrt(variance), E = last.Aggregate((e, p) => e + (p - e) * 2 / (w + 1)) });
            }
            return st;
        }

        static MLModel model(Security s, List<TradeMessage> trades) => new MLModel
        {
            SecurityDesc = Store.description(s), ModelFramework = MLModelFramework.LightGbm, ModelType = MLModelType.Gbdt, ModelName = "trade_digest",
            ModelBootstrap = stats(s, trades), DataFilename = $"trades/{Store.description(s)}",
        };

        void publish(uint id)
        {
            var s = _store.securities[id];
            var trades = _store.books[id].trades;
            var key = Store.description(s) + "|trade_digest";
            var product = Store.product_of(s).ToString();
            var foundational = new FoundationalMLModel { StreamingKeySecurityDescAndName = key, Model = model(s, trades) };
            var fine_tuned = new FineTunedMLModel { StreamingKeySecurityDescAndName = key, Model = model(s, trades.TakeLast(fine_tuned_trades).ToList()) };
            var data = new FoundationalMLData { StreamingKeyProduct = product };
            data.DataFilenames.AddRange(_store.securities.Values.Where(x => Store.product_of(x).ToString() == product && _store.books[x.Id].trades.Count > 0)
                .Select(x => $"trades/{Store.description(x)}"));
            foreach (var q in new[] { "", product })
            {
                ref var p = ref streams(q);
                if (_shown.add(q, key)) { p.foundational.append(foundational); p.fine_tuned.append(fine_tuned); }
                else { p.foundational.publish(changed: new List<FoundationalMLModel> { foundational }); p.fine_tuned.publish(changed: new List<FineTunedMLModel> { fine_tuned }); }
                if (_shown.add(q, "data:" + product)) p.data.append(data); else p.data.publish(changed: new List<FoundationalMLData> { data });
            }
        }
    }
}
