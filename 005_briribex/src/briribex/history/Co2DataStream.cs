using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using ICSharpCode.SharpZipLib.BZip2;
using briribex.api;
using briribex.co2;
using pelvario.config;
using pelvario.utils;

namespace briribex.history
{

    /// <summary>
    /// This class reads the CO2 format market data queue file and presents it as a stream of HistoryRow objects.
    /// It basically converts the recorded data into the 'backtest' format expected by clients.
    /// It is in an IEnumerable of these objects, that you can simply iterate through.
    /// Upon construction you need to specify the name of the file containing the CO2 data,
    /// and the security description of the futures contract for which you want prices.
    /// Optionally you can also specify the SecurityType (if they are mixed) and a minimum DateTime
    /// </summary>
    ///
    public class Co2DataStream : IEnumerable<HistoryRow>, ISecurityOracle
    {
        private readonly string _file;
        private readonly string _security_desc;
        private readonly Dictionary<uint, SecurityImmutable> _dict = new Dictionary<uint, SecurityImmutable>();
        private readonly Dictionary<string, SecurityImmutable> _descmap = new Dictionary<string, SecurityImmutable>();
        private readonly SecurityType _type;
        private readonly DateTime _min_time;

        public Co2DataStream(string file, string security_desc, SecurityType type=SecurityType.Unset, DateTime? min_time=null)
        {
            // Every relative file name is resolved under the configured data path.
            _file = Configuration.get<config.System>().data_path + "//" + file;
            _security_desc = security_desc;
            _type = type;
            // With no minimum time, nothing is filtered out by time.
            _min_time = min_time ?? DateTime.MinValue;
        }

        /// <summary>
        ///  The default file is the 'futures.coconut' file.
        /// </summary>
        public Co2DataStream(string security_desc, SecurityType type = SecurityType.Unset,
            DateTime? min_time = null) : this("futures.coconut", security_desc, type, min_time) { }

        // make the data stream also an 'oracle'
        SecurityImmutable? ISecurityOracle.get_security(uint key)
        {
            if (_dict.TryGetValue(key, out var sec))
                return (SecurityImmutable?)sec;
            return null;
        }

        SecurityImmutable? ISecurityOracle.find_security(string security_desc)
        {
            if (_descmap.TryGetValue(security_desc, out var sec))
                return (SecurityImmutable?)sec;
            return null;
        }

        List<SecurityImmutable> ISecurityOracle.get_securities()
        {
            return _dict.Values.ToList();
        }

        // read the file format header for co2
        static void read_header(BinaryReader reader)
        {
            // The leading int32 is used as the byte length of the header info block, which is read
            // and discarded so that the reader lands on the first data entry.
            int version = reader.ReadInt32();
            byte[] info = reader.ReadBytes(version);
        }

        public static List<string> get_all_securities(string file, string security_desc)
        {
            bool first_pass = true;
            var all = new List<string>();
            string fqname = Configuration.get<config.System>().data_path + "//" + file;
            using (var fs = File.Open(fqname, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var reader = new BinaryReader(fqname.Contains(".bz2") ? (Stream)new BZip2InputStream(fs) : fs))
            {
                read_header(reader);
                // stream is now positioned at the start of the data entries
                while (first_pass)
                {
                    // each data entry now is: int32 length, followed by <length> bytes
                    int length;
                    try { length = reader.ReadInt32(); }
                    catch (EndOfStreamException) { break; }
                    byte[] buf = reader.ReadBytes(length);
                    //
                    // parse the data into an co2.MDReply object
                    //
                    var mdr = MDReply.Parser.ParseFrom(buf);
                    foreach (var channel in mdr.Channels)
                    {
                        var symbol = channel.Channel.Symbol;

                        // bail out if we're not looking at a snapshot, since these are always the firstest first
                        if (channel.Snapshot == null)
                        {
                            first_pass = false;
                            break;
                        }

                        foreach ( var data_entry in channel.Snapshot.Snapshots )
                        {
                            if (data_entry.Security != null)
                            {
                                var desc = data_entry.Security.Glbx.SecurityDesc;
                                // contract descriptions are now prefixed by the exchange
                                var ind = desc.IndexOf(symbol, StringComparison.Ordinal);
                                // A description without the channel symbol becomes empty here and
                                // is removed by the whitespace filter before returning.
                                desc = (ind >= 0) ? desc.Substring(ind) : "";

                                // The pattern is a regular expression, not an exact match; an
                                // unanchored pattern also matches longer descriptions that contain
                                // it.
                                if (Regex.IsMatch(desc, security_desc)) // typically a simple comparison
                                    all.Add(desc);
                            }
                        }
                    }
                }
            }
            // Each contract can show up in several snapshots, so duplicates are removed;
            // first-seen order is kept.
            return all.Where(s => !string.IsNullOrWhiteSpace(s)).Distinct().ToList();
        }

        public static string get_nearest_security(string file, string security_desc = "")
        {
            var ss = get_all_securities(file, security_desc);
            // Orders by the fourth character of each description alone; the sort is stable, so
            // ties keep file order. A description shorter than four characters throws here, and an
            // empty list makes the next line throw.
            ss = ss.OrderBy(r => r[3]).ToList();
            return ss[0];
        }

        public IEnumerator<HistoryRow> GetEnumerator()
        {
            bool first_pass = true;
            using (var fs = File.Open(this._file, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var reader = new BinaryReader(_file.Contains(".bz2") ? (Stream)new BZip2InputStream(fs) : fs))
            {
                read_header(reader);
                // stream is now positioned at the start of the data entries
                while (true)
                {
                    // each data entry now is: int32 length, followed by <length> bytes

                    int length;
                    try { length = reader.ReadInt32(); }
                    catch (EndOfStreamException) { yield break; }
                    var buf = reader.ReadBytes(length);

                    //
                    // parse the data into an co2.MDReply object
                    //
                    MDReply mdr;
                    try { mdr = MDReply.Parser.ParseFrom(buf); }
                    catch (InvalidProtocolBufferException) { yield break; }
                    foreach (var channel in mdr.Channels)
                    {
                        var tstamp = (DateTime)new LLDateTime(channel.Channel.Time);
                        // Channel times are marked as UTC so that the later comparison against the
                        // minimum time and the timestamp conversions treat them as UTC.
                        tstamp = DateTime.SpecifyKind(tstamp, DateTimeKind.Utc);
                        var transact_time = (DateTime)new LLDateTime(channel.Channel.TransactTime);
                        transact_time = DateTime.SpecifyKind(transact_time, DateTimeKind.Utc);
                        var symbol = channel.Channel.Symbol;
                        var type = channel.Channel.Type;

                        // Channels of another type still count as read: a skipped snapshot channel
                        // does not end the snapshot phase, and its securities never reach the caches.
                        // Channels before the minimum time still fill the caches but yield no rows.
                        if (_type != SecurityType.Unset && type != _type)
                            continue;

                        // we always use either the snapshot or the updates, if there is no snapshot since the last one
                        var updates = !first_pass ? channel.Updates :
                            channel.Snapshot == null ? (first_pass=false, channel.Updates).Item2 : channel.Snapshot.Snapshots;

                        foreach ( var data_entry in updates )
                        {
                            uint securityId = data_entry.Key;
                            string desc;
                            SecurityImmutable security;

                            // refresh the security context; we can omit sending the security block every time
                            if (data_entry.Security == null)
                            {
                                // locate the security and skip this update if not already in cache
                                if (!_dict.TryGetValue(securityId, out security) )
                                    continue;
                                desc = security.security_desc();
                            }
                            else
                            {
                                // create a new security object and add/update the caches
                                SecurityImmutable? converted = data_entry.Security;
                                security = converted.Value;
                                desc = security.security_desc();
                                // The caches are filled only while enumerating and keep only the
                                // latest definition per key and per description, so the oracle
                                // methods return nothing before iteration starts.
                                _dict[securityId] = security;
                                // Keyed by the full description before the exchange prefix is cut,
                                // so find_security expects the prefixed form.
                                _descmap[desc] = security;
                            }

                            // contract descriptions are now prefixed by the exchange
                            var di = desc.IndexOf(symbol, StringComparison.Ordinal);
                            // A description that does not contain the channel symbol gets a fixed
                            // warning text, which then only passes a pattern that happens to match
                            // that text.
                            desc = (di >= 0) ? desc.Substring(di) : "Warning. Check security definition.";

                            if (tstamp < _min_time || !Regex.IsMatch(desc, _security_desc)) // typically a simple comparison
                                continue;

                            // A book row is produced only when at least one side has levels; an
                            // entry holding only trades gives no book row.
                            if (data_entry.Direct != null
                                && (data_entry.Direct.Bids?.Count > 0 || data_entry.Direct.Asks?.Count > 0))
                            {
                                // yield data from the 'market book'
                                var row = new HistoryRow();
                                // The book is created empty and then filled from the recorded
                                // levels by the copy below.
                                row.Book = new BookMessage(); // construct but blank
                                row.Security = security.CloneToMutable();
                                row.SecurityDesc = desc;
                                row.sending_time = tstamp;
                                row.transact_time = transact_time;
                                row.trade_date = tstamp.Date;
                                row.MboFixedBook = data_entry.MboFixedBook;
                                row.MdEntry = new MDEntry
                                {
                                    SecurityId = securityId,
                                    Symbol = desc,
                                    MdEntryType = MDEntryType.Bid
                                };
                                row.Md = new MarketDataIncrementalRefresh
                                {
                                    TransactTime = transact_time.ToTimestamp(),
                                    SendingTime = tstamp.ToTimestamp()
                                };
                                // The security fields set above do not depend on the book
                                // contents, so the copy can happen last.
                                Utils.copy_book_with_space(row.Book, data_entry.Direct);
                                row.MboUpdates.AddRange(data_entry.MboIncrements);
                                yield return row;
                            }

                            // yield the 'trades' (if any)
                            if (data_entry.TradesSummary != null && data_entry.TradesSummary.TradeSummaries?.Count > 0)
                            {
                                foreach (var ts in data_entry.TradesSummary.TradeSummaries)
                                {
                                    var row = new HistoryRow();
                                    row.Trade = new TradeMessage(); // construct but blank
                                    row.Security = security.CloneToMutable();
                                    row.SecurityDesc = desc;
                                    row.sending_time = tstamp;
                                    row.transact_time = transact_time;
                                    row.trade_date = tstamp.Date;
                                    row.MdEntry = new MDEntry
                                    {
                                        SecurityId = securityId,
                                        Symbol = desc,
                                        MdEntryType = MDEntryType.Trade
                                    };
                                    row.Md = new MarketDataIncrementalRefresh
                                    {
                                        TransactTime = transact_time.ToTimestamp(),
                                        SendingTime = tstamp.ToTimestamp()
                                    };
                                    foreach (var o in ts.OrderIds)
                                    {
                                        row.Orders.Add(new OrderIDEntry
                                        {
                                            LastQty = o.LastQty,
                                            OrderId = o.OrderId
                                        });
                                    }

                                    row.Trade.Key = security.Id;
                                    // The trade time is stored as DateTime ticks of the transact
                                    // time, not of the sending time.
                                    row.Trade.Time = transact_time.Ticks;
                                    row.Trade.Mantissa = ts.Price;
                                    row.Trade.Exponent = ts.Exponent;
                                    row.Trade.Size = ts.Size;
                                    row.Trade.AggressorSide = ts.AggressorSide;
                                    yield return row;
                                }
                            }
                        }
                    }
                }
            }
        }

        // non-generic version, we always get the objects as IEnumerables
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
