using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using briribex.api;
using briribex.co2;
using pelvario;
using pelvario.co2;
using pelvario.spark;

namespace briribex.shell.time_and_sales
{
    /// <summary>
    /// The trades of the securities the criteria name: each poll reads the last trade of every
    /// such security's market data handle (SparkTags.SecuritiesTag) and emits, oldest first, those
    /// that are new since the previous poll. A change of criteria starts over.
    /// </summary>
    internal class TimeAndSalesModel : IDisposable
    {
        public TimeAndSalesModel(IBus bus, IObservable<SecurityCriteria> security_criteria)
            : this(bus, security_criteria, Observable.Interval(TimeSpan.FromSeconds(0.1))) { }

        public TimeAndSalesModel(IBus bus, IObservable<SecurityCriteria> security_criteria, IObservable<long> poll)
        {
            var published = security_criteria
                .Select(c => c.subscribe_md(bus)
                              .CombineLatest(poll, (mds, _) => mds)
                              .Scan((versions: new Dictionary<uint, ulong>(), trades: (IReadOnlyList<TradeInfo>)new TradeInfo[0]),
                                    (state, mds) => (state.versions, _poll(state.versions, mds))))
                .Switch()
                .Select(s => s.trades)
                .Where(t => t.Count > 0)
                .Publish();

            trades = published;
            _connection = published.Connect();
        }

        public IObservable<IReadOnlyList<TradeInfo>> trades { get; }

        static IReadOnlyList<TradeInfo> _poll(Dictionary<uint, ulong> versions, IEnumerable<SecurityMD> mds)
        {
            var news = new List<TradeInfo>();
            foreach (var md in mds)
            {
                if (md.md == null) continue;

                versions.TryGetValue(md.security.Id, out var version);
                if (md.md.get_last_trade(ref version, out _, out _, out _) && md.md.last_trade is TradeMessageImmutable trade)
                {
                    news.Add(new TradeInfo(md.security, trade));
                }
                versions[md.security.Id] = version;
            }

            return news.OrderBy(t => t.trade.Time).ToList();
        }

        public void Dispose()
        {
            Disposable.dispose(ref _connection);
        }

        IDisposable _connection;
    }
}
