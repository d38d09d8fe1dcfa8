/*
 * Rebuilds order books from incremental market data and writes each completed book snapshot to
 * disk, one file per security. analyze folds every bid or offer entry into a per-symbol
 * BookMessage through Utils.keep_book. When Utils.quote_event_done reports the packet complete,
 * on_new_book wraps the book with the packet's sequence number and times and appends it as a
 * length-delimited ProcessedBook. Files are opened lazily under a directory fixed at construction
 * and stay open until Dispose closes them, so Dispose must run for the data to be flushed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;

using briribex.analytics;
using briribex.co2;
using briribex.history;
using briribex.api;

namespace briribex.history
{
	internal class BookAnalyzer : IAnalyzer, IDisposable
	{
		/// <summary>
		/// Per-security output file with a running count of snapshots written, which becomes
		/// BookSeqNum.
		/// </summary>
		private class SecData
		{
			public uint n_updates;
			public FileStream str;
			public SecData(FileStream str_a)
			{
				str = str_a;
			}

			public void inc_count()
			{
				n_updates++;
			}
		}

		private IDictionary<string, SecData> _book_stream_map =  new Dictionary<string, SecData>();
		private readonly Dictionary<string, BookMessage> _books = new Dictionary<string, BookMessage>();

		private readonly string _book_path;
		public BookAnalyzer(string symbol, HistoricalDataOptions options)
		{
			// The directory date comes from options.replaystart, so construction throws unless
			// DateTime.Parse can read it. CreateDirectory leaves an existing directory as it is.
			_book_path = get_book_path(symbol, DateTime.Parse(options.replaystart));
			System.IO.Directory.CreateDirectory(_book_path);
		}

		public void pre_analyze(MarketDataIncrementalRefresh md, string debug_fix = null)
		{
		}

		public void analyze(MarketDataIncrementalRefresh md, string debug_fix = null)
		{
			foreach(var entry in md.MdEntries)
			{
				if(entry.MdEntryType == MDEntryType.Bid || entry.MdEntryType == MDEntryType.Offer)
				{
					BookMessage cur_book;
					if(!_books.TryGetValue(entry.Symbol, out cur_book))
					{
						cur_book = new BookMessage();
						Utils.init_book(cur_book);
						_books[entry.Symbol] = cur_book;
					}
					Utils.keep_book(cur_book, entry);

					// Checked per entry, so a packet whose quote event is done writes one snapshot
					// for each bid or offer entry in it, each showing the book as updated so far.
					if(Utils.quote_event_done(md))
					{
						on_new_book(cur_book, entry, md);
					}
				}
			}
		}

		public static string get_book_path(string symbol, DateTime date)
		{
			// Gives data_path + trade_analysis/market_data/<date>/books/<symbol>/. Slashes in the
			// culture's short date become underscores so the date stays one folder. No separator
			// is added after data_path, so it must already end with one.
			return String.Format("{0}{1}/{2}/{3}/{4}/{5}/", pelvario.config.Configuration.get<briribex.config.System>().data_path, "trade_analysis", "market_data", date.ToShortDateString().Replace("/", "_"), "books", symbol);
		}
		public static string get_book_path(string symbol, string sec_name, DateTime date)
		{
			return String.Format("{0}{1}", get_book_path(symbol, date), sec_name);
		}
		public static string get_algo_input_path(string algo_name)
		{
			return String.Format("{0}{1}/{2}/{3}/", pelvario.config.Configuration.get<briribex.config.System>().data_path, "trade_analysis", "algos", algo_name);
		}

		private void on_new_book(BookMessage book, MDEntry entry, MarketDataIncrementalRefresh md_inc)
		{
			ProcessedBook final_book = new ProcessedBook();
			final_book.MsgSeqNum = md_inc.MsgSeqNum;
			final_book.SendingTime = md_inc.SendingTime;
			final_book.TransactTime = md_inc.TransactTime;
			final_book.Security = entry.Symbol;
			final_book.Book = book;

			SecData dl;
			if(!_book_stream_map.TryGetValue(final_book.Security, out dl))
			{
				var sec_name = final_book.Security;
				// Colons in the security name become dots before it is used as a file name.
				// FileMode.Create truncates any file left from an earlier run.
				sec_name = sec_name.Replace(":", ".");
				sec_name = String.Format("{0}{1}", this._book_path, sec_name);

				dl = new SecData(new FileStream(sec_name, FileMode.Create));
				_book_stream_map.Add(final_book.Security, dl);
			}
			// Numbering starts at 0 for each security and rises by one per snapshot.
			final_book.BookSeqNum = dl.n_updates;
			dl.inc_count();
			final_book.WriteDelimitedTo(dl.str);
		}

		/// <summary>Flushes and closes the book files.</summary>
		public void Dispose()
		{
			foreach(var dl in _book_stream_map.Values)
				dl.str.Dispose();
		}
	}
}
