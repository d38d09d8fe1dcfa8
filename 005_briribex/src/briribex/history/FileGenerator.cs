/*
 * Turns replayed FIX market-data refreshes into files of length-delimited HistoryRow records, one
 * file per derived file name. _eventtype selects which entries are kept, and Unset keeps them all.
 * send splits each refresh into per-entry operations queued by symbol and security type, starting
 * one processor task per key on first use. write_trade and write_book are overrides that receive
 * individual entries. write_trade keeps each output stream open in _fs across calls, and Dispose
 * closes them all, optionally uploading each through DataUploader first.
 */
using briribex.api;
using Google.Protobuf;
using briribex.co2;
using briribex.config;
using briribex.fix;
using pelvario.config;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using System.IO;
using System.IO.Compression;

namespace briribex.history
{
    class FileGenerator : Generator
    {
        readonly MDEntryType _eventtype;
        /// <summary>
        /// Open output streams keyed by relative file name; they stay open until Dispose.
        /// </summary>
        readonly ConcurrentDictionary< string , FileStream > _fs = new ConcurrentDictionary< string , FileStream >();
        readonly Dictionary< string , CMEMics> _mic_map;

        DataUploader _ul = new DataUploader("cme-briribex-datamine");

        readonly bool _publish_to_aws;

        public FileGenerator( MDEntryType event_types , bool publish_to_aws = false )
        {
            _eventtype = event_types;
            _publish_to_aws = publish_to_aws;
            var cfg = Configuration.get< CmeSymbolMics >();
            _mic_map = cfg.cme_mic;
        }

        /// <summary>
        /// When only trades are wanted, lines whose MDEntryType field is not "2" are rejected; any
        /// other event type accepts every line.
        /// </summary>
        protected override bool line_validator( string line )
            => _eventtype != MDEntryType.Trade
            || ProtoFix.peek_field( line , QuickFix.Fields.Tags.MDEntryType ) == "2";

        protected override void send(
            DateTime dt
        , string symbol
        , SecurityType sectype
        , MarketDataIncrementalRefresh md )
        {
            // Only the first entry's type decides whether the whole refresh is queued.
            if ( md.MdEntries[ 0 ].MdEntryType == _eventtype || _eventtype == MDEntryType.Unset )
            {
                for ( var i = 0; i < md.MdEntries.Count; i++ )
                {
                    var e = md.MdEntries[ i ];
                    var key = symbol + "_" + sectype;
                    // The first refresh for a key creates its queue and starts its processor; the
                    // continuation runs only when that task faults and rethrows its exception.
                    if ( !_mbo_operations.TryGetValue( key , out var op ) )
                    {
                        _mbo_operations[ key ] = op = new ConcurrentQueue< Generator.Operation >();
                        start_mbo_processor( key ).ContinueWith( 
                            t => throw t.Exception 
                        , TaskContinuationOptions.OnlyOnFaulted 
                        );
                    }

                    // Each entry is queued with the whole refresh and a 1-based entry_index, e.g.
                    // the third entry gets 3.
                    op.Enqueue( new Operation
                        { dt = dt
                        , symbol = symbol
                        , sectype = sectype
                        , md = md
                        , book_or_trade_entry = e
                        , entry_index = i + 1
                        }
                    );
                }
            }
        }

        protected override void write_trade(
            DateTime dt
        , string sym
        , SecurityType sectype
        , MarketDataIncrementalRefresh md
        , MDEntry entry
        , TradeMessage tm
        , int entry_index
        , IEnumerable< OrderIDEntry > orders
        )
        {
            if ( _eventtype != MDEntryType.Trade && _eventtype != MDEntryType.Unset ) return;
            var symbol =  table_name( entry.security_desc() );
            _books.TryGetValue( entry.security_desc() , out var book );

            var row = new HistoryRow
            {
                TradeDate = md.TradeDate
              , MsgSeqNum = md.MsgSeqNum
              , SendingTime = md.SendingTime
              , TransactTime = md.TransactTime
              , SecurityDesc = entry.security_desc()
              , Trade = tm
              , Md = md
              , MdEntry = entry
              , EntryIndex = entry_index
            };

            // Top of book is attached only when a book is already tracked for this security in
            // _books.
            if ( book != null ) 
                row.TopBook = new TopBookMessage( ){ Bid = book.Bids?[0] , Ask = book.Asks?[0] };

            CMEMics cme_mic;
            // The upper-cased symbol must map to a MIC in the CmeSymbolMics config; that MIC is
            // part of the file name.
            briribex.Log.assert( _mic_map.TryGetValue( sym.ToUpper() , out cme_mic ) );

            // The downloader's file name is reused with ".gz" removed, since rows here are written
            // without compression.
            var file_name = DataDownloader.data_path_no_config_path(dt) + DataDownloader.file_name("TICK2", dt, cme_mic, sym, sectype).Replace(".gz","");
            var path = DataDownloader.config_data_path + "/" + file_name;
            if ( !_fs.TryGetValue( file_name , out var file_stream ) )
            {
                Directory.CreateDirectory( Path.GetDirectoryName( path ) );
                // FileMode.Create truncates any existing file; this happens once per name per
                // instance, because later rows reuse the cached stream.
                _fs[ file_name ] = file_stream = File.Open( path , FileMode.Create );
            }
            // Each row is prefixed with its length, so readers must use a delimited parse to read
            // it back.
            row.WriteDelimitedTo( file_stream );
        }

        public string get_path( DateTime dt )
        {
            return DataDownloader.data_path(dt);
        }

        protected override void write_book(
            DateTime dt
        , string sym
        , SecurityType sectype
        , MarketDataIncrementalRefresh md
        , MDEntry entry
        , BookMessage book
        , int entry_index
        , OrderIDEntry[] orders
        )
        {
            if ( _eventtype != MDEntryType.Bid && _eventtype != MDEntryType.Offer ) return;
        }

        /// <summary>
        /// Runs base disposal first, then handles each stream in turn: it uploads the stream when
        /// _publish_to_aws is set, blocking until the upload finishes, and then disposes it. An
        /// upload failure throws before that stream and the remaining ones are disposed.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            foreach (var item in _fs)
            {
                Console.WriteLine($"Upload {item.Key} to aws: {_publish_to_aws}");
                if (_publish_to_aws)
                {
                    _ul.upload_s3(item.Key, item.Value).GetAwaiter().GetResult();
                    Console.WriteLine("File " + item.Key + " written to aws s3 " +  _ul.bucket_name + " ");
                }
                   
                item.Value.Dispose();
            }
        }
    }
}
