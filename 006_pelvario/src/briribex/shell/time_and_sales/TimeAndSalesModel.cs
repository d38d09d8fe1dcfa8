using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using briribex.api;
using briribex.api.core;
using briribex.api.md;
using briribex.co2;
using pelvario;
using pelvario.co2;
using pelvario.spark;

namespace briribex.shell.time_and_sales
{
    /// <summary>
    /// The trades of the securities the criteria name: every trade on MarketDataService's trades
    /// stream whose security (SparkTags.SecuritiesTag) is in the criteria, emitted oldest first in
    /// the batches the stream brings them. A change of criteria starts over.
    /// </summary>
    internal class TimeAndSalesModel : IDisposable
    {
        public TimeAndSalesModel(IBus bus, IObservable<SecurityCriteria> security_criteria)
            : this(bus, security_criteria, LocatorCache<MarketDataService>.locate_cached("").subscribei_trades()) { }

        public TimeAndSalesModel(IBus bus, IObservable<SecurityCriteria> security_criteria, IObservable<Update<TradeMessageImmutable, uint>> trade_updates)
        {
            var published = security_criteria
                .Select(c => trade_updates.WithLatestFrom(c.subscribe_md(bus).Select(mds => mds.ToDictionary(md => md.security.Id)), _trades))
                .Switch()
                .Where(t => t.Count > 0)
                .Publish();

            trades = published;
            _connection = published.Connect();
        }

        public IObservable<IReadOnlyList<TradeInfo>> trades { get; }

        static IReadOnlyList<TradeInfo> _trades(Update<TradeMessageImmutable, uint> update, Dictionary<uint, SecurityMD> mds) =>
            update.added.Concat(update.changed)
                  .Where(t => mds.ContainsKey(t.Key))
                  .Select(t => new TradeInfo(mds[t.Key].security, t))
                  .OrderBy(t => t.trade.Time).ToList();

        public void Dispose()
        {
            Disposable.dispose(ref _connection);
        }

        IDisposable _connection;
    }
}
