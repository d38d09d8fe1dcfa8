using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Google.Protobuf;
using briribex.api;
using briribex.config;
using pelvario.config;

namespace briribex.history
{
    /// <summary>
    /// Streams the recorded messages a query asks for, day by day from Begin (or Skip, if later) to
    /// End, out of the market data bucket (see DataDownloader): MBO files (FIX lines, MBOParser) for
    /// MarketDataIncrementalRefresh, TICK2 files (delimited rows, TickParser) for HistoryRow or a
    /// trades-only query. The files of one day (one per mic of the symbol) are merged in the
    /// comparer's order. The callback gets (day, symbol, security type, message, source line); an
    /// EndOfStreamException thrown by it ends the stream.
    /// </summary>
    class DataStreamer
    {
        public const string bucket = "cme-briribex-datamine";

        public Task process_md_stream<T>(MDQuery query, Action<DateTime, string, SecurityType, T, string> on_data,
            IComparer<T> comp = null, Func<string, bool> pre_pred = null) where T : IMessage, new()
        {
            return Task.Run(() =>
            {
                bool ticks = typeof(T) == typeof(HistoryRow) || query.QueryType == MDQuery.Types.MDQueryType.Tick;
                var dl = new DataDownloader(ticks ? TickParser.prefix : MBOParser.prefix, bucket);
                var mics = Configuration.get<CmeSymbolMics>().cme_mic.TryGetValue(query.Symbol.ToUpper(), out var mic)
                    ? new[] { mic } : (CMEMics[])Enum.GetValues(typeof(CMEMics));
                var first = query.Begin.ToDateTime().Date;
                if (query.Skip != null && query.Skip.ToDateTime().Date > first) first = query.Skip.ToDateTime().Date;
                for (var day = first; day <= query.End.ToDateTime().Date; day = day.AddDays(1))
                {
                    var rows = new List<Tuple<T, string>>();
                    foreach (var m in mics)
                    {
                        var key = dl.key(day, m, query.Symbol, query.SecurityType);
                        if (!dl.exists(key)) continue;
                        var data = new MemoryStream();
                        using (var s = dl.download(key).GetAwaiter().GetResult()) s.CopyTo(data);
                        data.Position = 0;
                        using (IParser parser = ticks ? (IParser)new TickParser() : new MBOParser())
                        {
                            parser.init(data);
                            rows.AddRange(parser.next<T>(null, null, pre_pred));
                        }
                    }
                    if (comp != null) rows = rows.OrderBy(r => r.Item1, comp).ToList();
                    try
                    {
                        foreach (var r in rows) on_data(day, query.Symbol, query.SecurityType, r.Item1, r.Item2);
                    }
                    catch (EndOfStreamException)
                    {
                        return;
                    }
                }
            });
        }
    }
}
