/*
 * Writes parsed market-data history into MongoDB, one collection per security, with one document
 * per book update, trade or MBO message. The static constructor registers BSON class maps once,
 * before any instance exists, so that protobuf-style messages and their repeated fields can
 * round-trip. The base generator calls write_trade and write_book for each entry, while
 * start_mbo_processor drains a per-security queue of operations on a background task. After
 * ingestion, post_process adds time-based indexes to each symbol's collection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using api = briribex.api;
using Google.Protobuf.WellKnownTypes;
using Google.Protobuf.Collections;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;
using MongoDB.Bson.Serialization.Serializers;
using briribex.co2;
using System.Runtime.CompilerServices;

namespace briribex.history
{
    class MongoGenerator : Generator
    {
        /// <summary>
        /// Used to open client sessions in start_mbo_processor; collection access goes through _db
        /// instead.
        /// </summary>
        readonly MongoClient _client;
        readonly IMongoDatabase _db;

        public static void setup_bson()
        {

        }

        /// <summary>
        /// Static constructors run once per process, which matters because
        /// BsonClassMap.RegisterClassMap throws if the same type is registered twice.
        /// </summary>
        static MongoGenerator()
        {
            BsonClassMap.RegisterClassMap<co2.BookMessage>(m =>
            {
                m.AutoMap();
                m.MapProperty(x => x.Bids);
                m.MapProperty(x => x.Asks);
                // On read, the creator rebuilds the object by passing the deserialized Bids and
                // Asks to add_bids_and_asks, so those lists are filled through that method and not
                // by assignment.
                m.MapCreator(x => new BookMessage().add_bids_and_asks(x.Bids, x.Asks));
            });

            BsonClassMap.RegisterClassMap<MarketDataIncrementalRefresh>(m =>
            {
                m.AutoMap();
                m.MapProperty(x => x.MdEntries);
                m.MapProperty(x => x.OrderIdEntries);
                // Same pattern as BookMessage: MdEntries and OrderIdEntries are fed to add_entries
                // when a document is deserialized.
                m.MapCreator(x => new MarketDataIncrementalRefresh().add_entries(x.MdEntries, x.OrderIdEntries));
            });

            BsonClassMap.RegisterClassMap<HistoryRow>(m =>
            {
                m.AutoMap();
                // The lowercase DateTime members are stored as BSON dates read back as UTC.
                m.MapMember(x => x.trade_date).SetSerializer(new DateTimeSerializer(DateTimeKind.Utc, BsonType.DateTime));
                m.MapMember(x => x.sending_time).SetSerializer(new DateTimeSerializer(DateTimeKind.Utc, BsonType.DateTime));
                m.MapMember(x => x.transact_time).SetSerializer(new DateTimeSerializer(DateTimeKind.Utc, BsonType.DateTime));
                //Gotcha Alert--BSON is case sensitive so with AutoMap and ignoreextraelements both Orders and orders wind up getting deserialized 
                //to MessageGenerator.HistoryRow.Orders.
                m.MapProperty(x => x.Orders);
                // The PascalCase TradeDate, SendingTime and TransactTime are dropped from the
                // mapping, so only the lowercase DateTime members reach the document.
                m.UnmapMember(x => x.TradeDate);
                m.UnmapMember(x => x.SendingTime);
                m.UnmapMember(x => x.TransactTime);
                m.MapCreator(x => new HistoryRow().add_orders(x.Orders));
                // Unknown fields in stored documents are skipped instead of throwing on read.
                m.SetIgnoreExtraElements(true);
            });

            BsonClassMap.RegisterClassMap<MBOMessage>(m =>
            {
                m.AutoMap();
                m.SetIgnoreExtraElements(true);
            });
        }

        public MongoGenerator(string post_process_db, string post_process_db_host, string post_process_db_port, string user = "mongo", string pass = "PASSWORD_PLACEHOLDER")
        {
            // User and password are URL-escaped, and null becomes an empty string; credentials are
            // checked against the admin database, while data goes to post_process_db.
            string connstring = "mongodb://" + Uri.EscapeDataString(user ?? "") + ":" + Uri.EscapeDataString(pass ?? "") + "@" + post_process_db_host + ":" + post_process_db_port + "/admin";
            _client = new MongoClient(connstring);
            _db = _client.GetDatabase(post_process_db);
        }

        

        protected override async Task start_mbo_processor(string secdesc)
        {
            // Polls about every millisecond until cancelled; if no queue exists yet for secdesc,
            // it keeps waiting.
            Task t = Task.Run(async () =>
            {
                using (var session = await _client.StartSessionAsync())
                {
                    while (!_cts.IsCancellationRequested)
                    {
                        await Task.Delay(1);

                        ConcurrentQueue<Operation> q;
                        if (_mbo_operations.TryGetValue(secdesc, out q))
                        {
                            int i = 0;
                            session.StartTransaction();
                            do
                            {
                                //to analyze the mbo stream, it has to be done at each point in time when each mbo message is received--there is no availble snapshotting
                                //at the same measured time. analyze replay cannot read both queues at once, therefore we combine them into a unified, time based snapshot here.
                                Operation op;
                                if (!q.TryDequeue(out op)) break;

                                Log.assert(op.book_or_trade_entry != null);
                                write_book_or_trade_entry(op.dt, op.symbol, op.sectype, op.md, op.book_or_trade_entry, op.entry_index);
                                Log.assert(op.book_or_trade_entry.security_desc() == secdesc);
                            } while (i++ <= 50000);
                            session.CommitTransactionAsync();

                            // The loop ends only once reading is flagged done and the queue is
                            // empty; an empty queue alone just starts another polling round.
                            if (_done_reading && q.Count == 0) break;
                        }
                    }
                }
            }, _cts.Token);

            // The task is recorded in _qtask before it is awaited, so other code holding _qtask
            // can also wait on it.
            _qtask.Add(t);
            await t;
        }

        protected override async Task post_process()
        {
            // Each symbol gets three separate ascending single-field indexes, on sending_time,
            // transact_time and trade_date.
            foreach (string symbol in _books.Keys)
            {
                string table_name = Generator.table_name(symbol);
                Console.WriteLine("creating indices " + table_name);

                var table = _db.GetCollection<HistoryRow>(table_name);
                var ib = Builders<HistoryRow>.IndexKeys;
                var ix1 = new CreateIndexModel<HistoryRow>(ib.Ascending(x => x.sending_time));
                await table.Indexes.CreateOneAsync(ix1).ConfigureAwait(false);

                var ix2 = new CreateIndexModel<HistoryRow>(ib.Ascending(x => x.transact_time));
                await table.Indexes.CreateOneAsync(ix2).ConfigureAwait(false);

                var ix3 = new CreateIndexModel<HistoryRow>(ib.Ascending(x => x.trade_date));
                await table.Indexes.CreateOneAsync(ix3).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Inserts one document synchronously for a trade entry, copying header fields from md.
        /// </summary>
        protected override void write_trade(DateTime dt, string sym, api.SecurityType sectype, MarketDataIncrementalRefresh md, MDEntry entry, co2.TradeMessage tm, int entry_index, IEnumerable<OrderIDEntry> orders)
        {
            string table_name = Generator.table_name(entry.security_desc());

            HistoryRow hr = new HistoryRow
            {
                TradeDate = md.TradeDate,
                MsgSeqNum = md.MsgSeqNum,
                SendingTime = md.SendingTime,
                TransactTime = md.TransactTime,
                SecurityDesc = entry.security_desc(),
                Trade = tm,
                Md = md,
                MdEntry = entry,
                EntryIndex = entry_index
            };

            // The order list is attached only when entry_index is 1; for any other index the
            // document is stored without orders.
            if (entry_index == 1) hr.Orders.AddRange(orders);
            _db.GetCollection<HistoryRow>(table_name).InsertOne(hr);
        }

        protected override void write_book(DateTime dt, string sym, api.SecurityType sectype, MarketDataIncrementalRefresh md, MDEntry entry, co2.BookMessage book, int entry_index, OrderIDEntry[] orders)
        {
            string table_name = Generator.table_name(entry.security_desc());

            // A book whose best bid and best ask both have size 0 is skipped. If either side is
            // empty, FirstOrDefault yields null, null == 0 is false, and the row is still written.
            if (book.Bids.FirstOrDefault()?.Size == 0 && book.Asks.FirstOrDefault()?.Size == 0) return;

            HistoryRow hr = new HistoryRow
            {
                TradeDate = md.TradeDate,
                MsgSeqNum = md.MsgSeqNum,
                SendingTime = md.SendingTime,
                TransactTime = md.TransactTime,                
                SecurityDesc = entry.security_desc(),                
                Md = md,
                MdEntry = entry,
                EntryIndex = entry_index,
            };

            hr.Orders.AddRange(orders);

            // Top of book is filled only for price level 1; an empty side leaves its level unset.
            if (entry.MdPriceLevel == 1)
                hr.TopBook = new TopBookMessage { Bid = book.Bids.FirstOrDefault(), Ask = book.Asks.FirstOrDefault() };

            // The full book is stored only once quote_event_done reports the quote event complete;
            // otherwise the document holds only the header, orders and any top of book.
            if (Utils.quote_event_done(md))
                hr.Book = book;

            _db.GetCollection<HistoryRow>(table_name).InsertOne(hr);
        }

        /// <summary>
        /// Inserts one HistoryRow per MBO message, in a single InsertMany. Every row shares md's
        /// header fields, SecurityDesc comes from each message, and the collection is chosen by
        /// secdesc.
        /// </summary>
        void write_mbo(string secdesc, MarketDataIncrementalRefresh md, IEnumerable<MBOMessage> mbo)
        {
            string table_name = Generator.table_name(secdesc);
            var dest = _db.GetCollection<HistoryRow>(table_name);
            var write_source = mbo.Select(x => new HistoryRow { TradeDate = md.TradeDate, MsgSeqNum = md.MsgSeqNum, SendingTime = md.SendingTime, TransactTime = md.TransactTime, SecurityDesc = x.SecurityDesc, Md = md });
            dest.InsertMany(write_source);
        }
    }
}
