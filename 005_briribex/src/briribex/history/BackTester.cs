/*
 * Replays historical market data for one symbol over a time window and feeds every message to a
 * set of analyzers. replay builds the query and picks the analyzer, then hands a callback to
 * DataStreamer. The callback routes each message through do_anal to either pre_analyze or analyze,
 * depending on whether the message falls before the start time, and stops the stream once a
 * message reaches the end time. _last carries the previous message between callbacks so each
 * timestamp can be checked as non-decreasing. Analyzers that implement IDisposable are disposed
 * after the stream completes.
 */
using  System;
using System.Collections.Generic;
using System.IO;

using  Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using System.Threading.Tasks;

using briribex.api;
using briribex.co2;

namespace briribex.history
{
	internal class BackTester
	{
		/// <summary>
		/// Created once per BackTester and reused by every replay call.
		/// </summary>
		private readonly DataStreamer _stream;
		/// <summary>
		/// Seeded with empty timestamps so the first ordering assertion in replay has something to
		/// compare against.
		/// </summary>
		private MarketDataIncrementalRefresh _last = new MarketDataIncrementalRefresh()
		{
			SendingTime = new Timestamp(),
			TransactTime = new Timestamp()
		};
		public BackTester()
		{
			_stream = new DataStreamer();
		}

		public async Task replay(DateTime start, DateTime end, string symbol,  SecurityType st,  HistoricalDataOptions o)
		{
			// Marks both bounds as UTC without shifting their values, because
			// Timestamp.FromDateTime rejects DateTime values whose kind is not UTC.
			start = DateTime.SpecifyKind(start, DateTimeKind.Utc);
			end = DateTime.SpecifyKind(end, DateTimeKind.Utc);
			MDQuery query = new MDQuery()
			{
				Exchange = Venue.Glbx,
				Symbol = symbol,
				SecurityType = st,
				Begin = Timestamp.FromDateTime(start),
				End = Timestamp.FromDateTime(end),
			};

			DateTime skip;
			// A null or unparsable replayskip leaves has_skip false, and DateTime.MinValue also
			// counts as no skip, so Skip is set only for a real date.
			bool has_skip = DateTime.TryParse(o.replayskip , out skip);
			if(has_skip && skip != DateTime.MinValue)
			{
				query.Skip = Timestamp.FromDateTime(DateTime.SpecifyKind(skip, DateTimeKind.Utc));
			}

			List<IAnalyzer> anal = new List<IAnalyzer>();

			string secid = o.algo_security ?? String.Empty;
			// The analyzer type is looked up first by the name as given, then inside
			// briribex.history. Either way it needs a constructor taking the single string secid,
			// since CreateInstance passes only that.
			var SecFilterType = System.Type.GetType(o.algo_type);
			if(SecFilterType == null)
			{
				SecFilterType = System.Type.GetType($"briribex.history.{o.algo_type}");
			}
			if(SecFilterType != null)
			{
				anal.Add((IAnalyzer)Activator.CreateInstance(SecFilterType, secid));
			}
			else
			{
				// Falls back to BookAnalyzer when algo_type names no known type.
				anal.Add(new BookAnalyzer(secid, o));
			}
			int count = 0;
			// Orders two messages by their timestamps converted to DateTime; it is handed to the
			// streamer along with the callback.
			Comparer<MarketDataIncrementalRefresh> comp = Comparer<MarketDataIncrementalRefresh>.Create((x, y) => x.timestamp().ToDateTime().CompareTo(y.timestamp().ToDateTime()));
			await _stream.process_md_stream<MarketDataIncrementalRefresh>(query, (dt, sym, sectype, md, line) => {
				if(md.timestamp().ToDateTime() < end)
				{
					// Messages in [start, end) are analyzed. Earlier ones only warm the analyzers
					// up, unless skip_preanalysis sends them to analyze as well.
					bool is_before_analysis_time = md.timestamp().ToDateTime() < start;
					if(o.skip_preanalysis)
						is_before_analysis_time = false;
					if(is_before_analysis_time)
					{
						// count advances only for pre-analysis messages, and a line prints when
						// its value before the increment is 1, 50001, 100001 and so on.
						if(count++ % 50000 == 1)  //this is to just spew output so don't rack up a huge bill
							Console.WriteLine("Pre analysis " + md.timestamp().ToDateTime().ToString());
					}
					do_anal(md, anal, is_before_analysis_time , line);
					// Requires that timestamps never go backwards relative to the previous message
					// seen.
					Log.assert(md.timestamp().greater_or_equal(_last.timestamp()));
					_last = md;
				}
				else
					throw new EndOfStreamException();//note this the simplest way to end the loop b/c 1) very unlikely in real stream, 2) can't unsubscribe from within a packet event from IB source. 3) can we honestly expect to have another stream (eg next morning) as a monolithic sequential stream? 3a) maybe but too complex to isolate out the bits where there's not. 4) In this way only the client making the demand can decide those parameters so they are globally well defined at the end of the streamer
			}, comp);
			foreach(var analyzer in anal)
				(analyzer as IDisposable)?.Dispose();
		}

		/// <summary>
		/// Sends one message to every analyzer in list order, through exactly one of pre_analyze or
		/// analyze. debug_fix carries the streamer's line argument unchanged.
		/// </summary>
		private void do_anal(MarketDataIncrementalRefresh md, IEnumerable<IAnalyzer> anal, bool is_before_analysis_time, string debug_fix = null)
		{
			if(is_before_analysis_time)
			{
				foreach(var analyzer in anal)
				{
					analyzer.pre_analyze(md, debug_fix);
				}
				return;
			}
			foreach(var analyzer in anal)
			{
				analyzer.analyze(md, debug_fix);
			}
		}
	}
}
