using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf.WellKnownTypes;
using briribex.api;
using briribex.co2;

namespace briribex.history
{
    /// <summary>
    /// Base of the replay exporters (FileGenerator, MongoGenerator): generate streams the recorded
    /// market data of a symbol, queues every entry per security (send), and a processor task per
    /// queue keeps that security's book and hands each book change or trade to write_book /
    /// write_trade.
    /// </summary>
    abstract class Generator : IDisposable
    {
        public class Operation
        {
            public DateTime dt;
            public string symbol;
            public SecurityType sectype;
            public MarketDataIncrementalRefresh md;
            public MDEntry book_or_trade_entry;
            public int entry_index;
        }

        protected readonly DataStreamer _stream = new DataStreamer();
        protected readonly ConcurrentDictionary<string, BookMessage> _books = new ConcurrentDictionary<string, BookMessage>();
        protected readonly ConcurrentDictionary<string, ConcurrentQueue<Operation>> _mbo_operations = new ConcurrentDictionary<string, ConcurrentQueue<Operation>>();
        protected readonly CancellationTokenSource _cts = new CancellationTokenSource();
        protected readonly ConcurrentBag<Task> _qtask = new ConcurrentBag<Task>();
        protected volatile bool _done_reading;

        public static string table_name(string security_desc) => $"{security_desc}_history";

        /// <summary>Raw FIX lines failing this are not parsed.</summary>
        protected virtual bool line_validator(string line) => true;

        public async Task generate(DateTime start, DateTime end, string symbol, SecurityType st, HistoricalDataOptions o)
        {
            start = DateTime.SpecifyKind(start, DateTimeKind.Utc);
            end = DateTime.SpecifyKind(end, DateTimeKind.Utc);
            var query = new MDQuery { Exchange = Venue.Glbx, Symbol = symbol, SecurityType = st, Begin = start.ToTimestamp(), End = end.ToTimestamp() };
            if (DateTime.TryParse(o.replayskip, out var skip) && skip != DateTime.MinValue)
                query.Skip = DateTime.SpecifyKind(skip, DateTimeKind.Utc).ToTimestamp();
            await _stream.process_md_stream<MarketDataIncrementalRefresh>(query, (dt, sym, sectype, md, line) =>
            {
                if (md.timestamp().ToDateTime() > end) throw new EndOfStreamException();
                if (md.timestamp().ToDateTime() >= start) send(dt, sym, sectype, md);
            }, Comparer<MarketDataIncrementalRefresh>.Create((x, y) => x.timestamp().compare(y.timestamp())), line_validator);
            _done_reading = true;
            await Task.WhenAll(_qtask);
            await post_process();
        }

        protected virtual void send(DateTime dt, string symbol, SecurityType sectype, MarketDataIncrementalRefresh md)
        {
            for (var i = 0; i < md.MdEntries.Count; i++)
            {
                var e = md.MdEntries[i];
                if (!_mbo_operations.TryGetValue(e.security_desc(), out var op))
                {
                    _mbo_operations[e.security_desc()] = op = new ConcurrentQueue<Operation>();
                    start_mbo_processor(e.security_desc()).ContinueWith(t => throw t.Exception, TaskContinuationOptions.OnlyOnFaulted);
                }
                op.Enqueue(new Operation { dt = dt, symbol = symbol, sectype = sectype, md = md, book_or_trade_entry = e, entry_index = i + 1 });
            }
        }

        /// <summary>Writes the queue of the key until reading is done and the queue is empty.</summary>
        protected virtual async Task start_mbo_processor(string key)
        {
            var t = Task.Run(async () =>
            {
                var q = _mbo_operations[key];
                while (!_cts.IsCancellationRequested)
                {
                    bool done = _done_reading;
                    while (q.TryDequeue(out var op))
                        write_book_or_trade_entry(op.dt, op.symbol, op.sectype, op.md, op.book_or_trade_entry, op.entry_index);
                    if (done) break;
                    await Task.Delay(1);
                }
            }, _cts.Token);
            _qtask.Add(t);
            await t;
        }

        protected void write_book_or_trade_entry(DateTime dt, string symbol, SecurityType sectype, MarketDataIncrementalRefresh md, MDEntry entry, int entry_index)
        {
            if (entry.MdEntryType == MDEntryType.Bid || entry.MdEntryType == MDEntryType.Offer)
            {
                var book = _books.GetOrAdd(entry.security_desc(), _ => { var b = new BookMessage(); Utils.init_book(b); return b; });
                Utils.keep_book(book, entry);
                write_book(dt, symbol, sectype, md, entry, book, entry_index, md.OrderIdEntries.ToArray());
            }
            else if (entry.MdEntryType == MDEntryType.Trade)
                write_trade(dt, symbol, sectype, md, entry, MBOUtils.create_trade(md, entry), entry_index, md.OrderIdEntries);
        }

        protected virtual Task post_process() => Task.CompletedTask;

        protected abstract void write_trade(DateTime dt, string sym, SecurityType sectype, MarketDataIncrementalRefresh md, MDEntry entry, TradeMessage tm, int entry_index, IEnumerable<OrderIDEntry> orders);

        protected abstract void write_book(DateTime dt, string sym, SecurityType sectype, MarketDataIncrementalRefresh md, MDEntry entry, BookMessage book, int entry_index, OrderIDEntry[] orders);

        public virtual void Dispose()
        {
            _cts.Cancel();
        }
    }

    static class MBOUtils
    {
        /// <summary>The trade of an MBO trade entry: its security, price, size and aggressor, at the packet's transact time (DateTime ticks).</summary>
        public static TradeMessage create_trade(MarketDataIncrementalRefresh md, MDEntry entry)
        {
            var px = pelvario.co2.IntPrice.from_double(entry.MdEntryPx, 9);
            return new TradeMessage
            {
                Key = entry.SecurityId,
                Time = md.TransactTime.ToDateTime().Ticks,
                Mantissa = px.mantissa,
                Exponent = (int)px.exponent,
                Size = entry.MdEntrySize,
                NumberOfOrders = entry.NumberOfOrders,
                AggressorSide = (AggressorSide)entry.AggressorSide
            };
        }
    }
}
