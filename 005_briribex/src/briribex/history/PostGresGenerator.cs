/*
 * Replays market data for one symbol over a time window, keeps an order book for each security,
 * and stores book snapshots and trades as JSON rows in one PostgreSQL table per security. The
 * constructor creates the database and, with TimescaleDB on, its extension, then opens a single
 * connection that every later command shares. generate starts a background loop and feeds the
 * replay into it: thread-pool tasks build insert commands and enqueue them per security behind
 * that security's table setup. Every half second the loop runs up to 100 queued commands in one
 * transaction. Dispose stops the loop, then closes the connection.
 */
using briribex.api;
using briribex.co2;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using ICSharpCode.SharpZipLib.GZip;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;
using Npgsql;
using NpgsqlTypes;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
namespace briribex.history
{
	class PostGresGenerator : IDisposable
	{
		readonly DataStreamer _stream;
		const string _certstring = "MIIEMDCCApigAwIBAgIDWCURMA0GCSqGSIb3DQEBDAUAMDoxODA2BgNVBAMMLzMzZTdhMTgzLTY0YmYtNGVjYi1hOWRiLTFjZjhjZmQyZmY3NSBQcm9qZWN0IENBMB4XDTE5MTEyOTE4MTQzNVoXDTI5MTEyNjE4MTQzNVowOjE4MDYGA1UEAwwvMzNlN2ExODMtNjRiZi00ZWNiLWE5ZGItMWNmOGNmZDJmZjc1IFByb2plY3QgQ0EwggGiMA0GCSqGSIb3DQEBAQUAA4IBjwAwggGKAoIBgQDMZDOJWfSlSYd4Qim73HvT9MyxvOuDBA4HI9dI/4h7/cCFwdFOxygmpiB0naEyaUB/Xz3YK+Z/0sbTXemWXiKkQD/LTRSCGjzs+3iN3COf6QcFe7M/nyIKFW+BwEsF1i4r2gVlJDhC5QfEYH8Vj5VyY6sVavVoyxIiZfgo13JafVOP2D5YbeO1Q7lFcl4Jl+UJCoBVsrsvgG0nmPs3XDdJuQndlYqJGB5i8t6XybAT6PzeEG2GbKOfX3IIaeq0O4fkJMBO2psa7JsublBj6/RhSorU1j+QMC+MMZkr2UYOPdkycAHdIT3GpEJtKx/H3BSewsvEZkDBWlQ6YpdCJculFHuYZGntNxTtFDLnTMVLKH/g8GJZBxomlj1bvRDQW+9MqKldQq/Oe7Lo2IjbMuj/0a9CTEG2jOu6lL0NOFFtslO78PjKTfG6tzbPWKwlti78qG2jvhQjr+CKdqvKN2OehUMMaB0FTNpPAJAWHMexw4YCRIAeF2neVmgkeaunxxMCAwEAAaM/MD0wHQYDVR0OBBYEFMmBSdQd0LEmHanWuSwNlQmj6e9IMA8GA1UdEwQIMAYBAf8CAQAwCwYDVR0PBAQDAgEGMA0GCSqGSIb3DQEBDAUAA4IBgQBJtdspuw62weMuPiOTjm70vjrCn8GZB0BGJ6HK47zUJ2sefdKCjhdn/L359fmln08ykTq7OPuNUAo3YS+QnLKm8tazcF+g7AL1o8sr5inQO2d1kERaWCgYdTT0R3yYc+J/3yxSsxvkbnCK/prs2fzIfUfaybylsvUuiQJqFmpb8h4dO0sXXMMDKyXrTczrYsrNR6r8d1LDofv6CcRVb1I8Ei/51dJEjNahUlARWD44rBwgipwzxADeG8dLkaoq2CK8yvmQ5jtEhEkJKtRZEsAmm8NjXkWuwbXQ8pMVrZbZode39MC4yM1lIp/XW98/34BvxF0kkBbCiPRZrVYK1Ok/7/hDP4Ek9xb3vhQD37T58n5tA2ZROtmSJ/BFxc29lLcfslBPdCmJW4JdcJvsY9rxwi11cHa7Ya8K1M2WVtMX34N3CGpvtScbwiQjOhaqL3S1GO2uYeiNF/qP82zvb2g1r1d7KZC45rst0uHKMyRmw+3tifhjWxkdqFGu65Lg+3c=";
		/// <summary>
		/// Latest book per security description; a missing entry marks a security whose table is
		/// not yet set up.
		/// </summary>
		readonly Dictionary<string, BookMessage> _books = new Dictionary<string, BookMessage>();
		/// <summary>
		/// Latest trade per security description; used only to spot the first trade of a security.
		/// </summary>
		readonly Dictionary<string, TradeMessage> _trades = new Dictionary<string, TradeMessage>();


		public PostGresGenerator(string post_process_db, string post_process_db_host, string post_process_db_port, string user = "postgres", string pass = "enter")
		{
			// _use_timescale is set by its field initializer, which runs before this body, so it
			// is true here and the placeholder password is swapped.
			if (_use_timescale && pass == "enter")
			{
				pass = "password";
			}
			_stream = new DataStreamer();

			var host = $"Host={post_process_db_host}; Port={post_process_db_port}; Username={user}; Password={pass}; sslmode=Prefer;";
			// Connects without a database name so the target database can be created before the
			// real connection is opened.
			var tempconn = new NpgsqlConnection(host);

			tempconn.ProvideClientCertificatesCallback = provide_cert;
			tempconn.UserCertificateValidationCallback = client_cert;

			var createdb = new NpgsqlCommand(
				$"CREATE DATABASE {post_process_db} " +
				@"
               encoding = 'UTF8'
               connection limit = -1;
               ", tempconn);

			tempconn.Open();
			try
			{
				createdb.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				// Only an "already exists" error is swallowed, so rerunning against an existing
				// database works; every other failure propagates.
				if (!ex.Message.Contains("already exists"))
					throw;
			}

			if (_use_timescale)
			{
				var createtimescale = new NpgsqlCommand($"CREATE EXTENSION IF NOT EXISTS timescaledb CASCADE;", tempconn);
				try
				{
					createtimescale.ExecuteNonQuery();
				}
				catch (Exception)
				{

					throw;
				}
			}

			tempconn.Close();

			// The second connection differs from the first only in naming the new database.
			host += $" Database={post_process_db}";
			_sql = new NpgsqlConnection(host);
			_sql.ProvideClientCertificatesCallback = provide_cert;
			_sql.UserCertificateValidationCallback = client_cert;

			_sql.Open();
		}

		/// <summary>
		/// Accepts a server certificate when the platform found no errors. When the only problem is
		/// the chain, it rebuilds the chain with the embedded CA in the extra store and accepts
		/// only if that chain's root has the embedded CA's thumbprint.
		/// </summary>
		bool client_cert(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			if (sslPolicyErrors == SslPolicyErrors.None)
				return true;

			// Any error besides a chain error, such as a name mismatch, rejects outright.
			if (certificate == null ||
				(sslPolicyErrors & ~SslPolicyErrors.RemoteCertificateChainErrors) != SslPolicyErrors.None)
				return false;

			var ca = new X509Certificate2(Convert.FromBase64String(_certstring));
			using (var custom = new X509Chain())
			{
				// Revocation is not checked and an unknown root is allowed at build time; the
				// thumbprint comparison below is what ties the chain to the embedded CA.
				custom.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
				custom.ChainPolicy.VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority;
				custom.ChainPolicy.ExtraStore.Add(ca);
				if (!custom.Build(new X509Certificate2(certificate)))
					return false;

				var root = custom.ChainElements[custom.ChainElements.Count - 1].Certificate;
				return root.Thumbprint == ca.Thumbprint;
			}
		}

		/// <summary>
		/// Offers the embedded certificate as the client certificate on both connections.
		/// </summary>
		void provide_cert(X509CertificateCollection certificates)
		{
			var certificate2 = new X509Certificate(Convert.FromBase64String(_certstring));
			certificates.Add(certificate2);
		}

		readonly CancellationTokenSource _cts = new CancellationTokenSource();
		Task _qtask;
		/// <summary>
		/// A queued SQL command; commit_now makes it the last command of its batch, so table setup
		/// is committed before later inserts run.
		/// </summary>
		class Operation
		{
			public NpgsqlCommand cmd;
			public bool commit_now;
		}
		/// <summary>
		/// One queue per security description, filled from thread-pool tasks and drained by the
		/// transaction loop.
		/// </summary>
		readonly ConcurrentDictionary<string, ConcurrentQueue<Operation>> _operations = new ConcurrentDictionary<string, ConcurrentQueue<Operation>>();

		bool _use_timescale = true;
		readonly NpgsqlConnection _sql;

		public async Task generate(DateTime start, DateTime end, string symbol, SecurityType st, HistoricalDataOptions o)
		{
			start = DateTime.SpecifyKind(start, DateTimeKind.Utc);
			end = DateTime.SpecifyKind(end, DateTimeKind.Utc);

            var query = new MDQuery()
            {
                Exchange = Venue.Glbx,
                Symbol = symbol,
                SecurityType = st,
                Begin = Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(start),
                End = Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(end)
            };

            // A replayskip that fails to parse, or parses to DateTime.MinValue, leaves Skip unset.
            if (DateTime.TryParse(o.replayskip, out var skip) && skip != DateTime.MinValue)
				query.Skip = Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(
						DateTime.SpecifyKind(skip, DateTimeKind.Utc));

            int count = 0;
			var comparable = Comparer<MarketDataIncrementalRefresh>.Create((x, y) =>
				x.timestamp().ToDateTime().CompareTo(y.timestamp().ToDateTime()));

			// Not awaited, so the loop runs alongside the replay; the continuation runs only if
			// the loop faults.
			start_transaction_queue().
					ContinueWith(t => { throw t.Exception; }, TaskContinuationOptions.OnlyOnFaulted);

			await _stream.process_md_stream<MarketDataIncrementalRefresh>(query, (dt, sym, sectype, md, line) =>
			{
				if (++count % 10000 == 1)
					Console.WriteLine($"preprocessed {count} lines, {_operations.Values.Select(x => x.Count).Sum()} write queue length");

				// Only a refresh strictly later than end throws; one stamped exactly at end is
				// still processed.
				if (md.timestamp().ToDateTime() > end)
					throw new System.IO.EndOfStreamException();

				foreach (var entry in md.MdEntries)
				{
					var tname = table_name(entry.security_desc());
					if (entry.MdEntryType == MDEntryType.Bid ||
							entry.MdEntryType == MDEntryType.Offer)
					{
						// The first bid or offer for a security queues its table setup and starts
						// an initialised book.
						if (!_books.TryGetValue(entry.security_desc(), out var book))
						{
							setup_table_and_queue(entry.security_desc());

							book = new BookMessage();
							Utils.init_book(book);
							_books[entry.security_desc()] = book;
						}

						Utils.keep_book(book, entry);
						// The book is updated for every entry but written only when
						// quote_event_done reports the refresh's quote event complete.
						if (Utils.quote_event_done(md))
							write_book(tname, book, entry, md);
					}
					else if (entry.MdEntryType == MDEntryType.Trade)
					{
						var nt = MBOUtils.create_trade(md, entry);
						// setup_table_and_queue itself skips securities that already have a queue,
						// so a security first seen as a book entry is not set up twice.
						if (!_trades.ContainsKey(entry.security_desc()))
						{
							setup_table_and_queue(entry.security_desc());
						}

						_trades[entry.security_desc()] = nt;
						write_trade(tname, nt, entry, md);
					}
				}
			}, comparable);
		}

		/// <summary>
		/// For example "ABC" gives "ABC_history".
		/// </summary>
		private static string table_name(string security_desc)
		{
			return $"{security_desc}_history";
		}

		/// <summary>
		/// Doubles embedded double quotes so the name can sit inside a quoted identifier; null
		/// becomes empty.
		/// </summary>
		private static string quote_ident(string name)
		{
			return (name ?? "").Replace("\"", "\"\"");
		}

		private void setup_table_and_queue(string security_desc)
		{
			if (!_operations.TryGetValue(security_desc, out var queue))
			{
				var tname = table_name(security_desc);
				// The queue is created before its setup commands are enqueued, so those commands
				// come ahead of any insert for the security.
				Log.assert(_operations.TryAdd(security_desc, new ConcurrentQueue<Operation>()));
				var createcmd = new NpgsqlCommand(
					$"CREATE TABLE IF NOT EXISTS \"{quote_ident(tname)}\" (" + $@"
                  seqnum INTEGER NOT NULL, transact_time TIMESTAMPTZ NOT NULL, sending_time TIMESTAMPTZ NOT NULL, 
                  security_desc TEXT NOT NULL, data_type TEXT NOT NULL, data jsonb NOT NULL)", _sql);

				_operations[security_desc].Enqueue(new Operation() { cmd = createcmd, commit_now = true });

				if (_use_timescale)
				{
					var create = new NpgsqlCommand($"SELECT create_hypertable('{tname}', 'sending_time');", _sql);
					_operations[security_desc].Enqueue(new Operation() { cmd = create, commit_now = true });
				}
			}
		}

		async Task start_transaction_queue()
		{
			_qtask = Task.Run(async () =>
			{
				// Each pass waits 500 ms, so at most 100 commands run per half second, plus
				// execution time.
				while (true)
				{
					await Task.Delay(500);
					// Cancellation surfaces as TaskCanceledException, which Dispose expects and
					// swallows.
					if (_cts.IsCancellationRequested)
						throw new TaskCanceledException(_qtask);

					NpgsqlTransaction transaction = _sql.BeginTransaction();

					try
					{
						// The counter is shared across all queues: with three queues of 60, a pass
						// takes 60 from the first and 40 from the second, leaving the third for
						// later passes.
						int i = 0;
						foreach (var ops in _operations.Values)
						{
							while (i < 100 && ops.TryDequeue(out var op))
							{
								// The limit is checked before a command is dequeued, so no
								// command leaves its queue once the limit is reached.
								i++;

								try
								{
									op.cmd.ExecuteNonQuery();
								}
								catch (Exception)
								{
									throw;
								}

								if (op.commit_now)
									i = 100;
							}

							if (i >= 100)
								break;
						}
					}
					finally
					{
						try
						{
							transaction.CommitAsync();
						}
						catch (Exception ex)
						{
							var msg = ex.Message;
						}
					}
				}
			}, _cts.Token);

			await _qtask;
		}

		private void write_trade(string tname, TradeMessage tm, MDEntry entry, MarketDataIncrementalRefresh md)
		{
			// Building the command on the thread pool keeps the replay callback short; inserts
			// from separate tasks can therefore enter the queue out of production order.
			Task.Run(() =>
			{
				var tmstring = JsonFormatter.Default.Format(tm);
				var security_desc = entry.security_desc();
				var quoted = quote_ident(tname);
				var cmd = new NpgsqlCommand($@"INSERT INTO ""{quoted}"" (seqnum, transact_time, sending_time, security_desc, data_type, data ) 
               VALUES ({md.MsgSeqNum}, @transact_time::timestamptz, 
                     @sending_time::timestamptz, @security_desc, 
                     @data_type, @data::jsonb )", _sql);
				// The timestamp text has 'T' replaced by a space and 'Z' by "+00", so
				// 2020-01-02T03:04:05Z becomes 2020-01-02 03:04:05+00 before the timestamptz cast.
				cmd.Parameters.AddWithValue("transact_time", md.TransactTime.ToString().Replace('T', ' ').Replace("Z", "+00"));
				cmd.Parameters.AddWithValue("sending_time", md.SendingTime.ToString().Replace('T', ' ').Replace("Z", "+00"));
				cmd.Parameters.AddWithValue("security_desc", entry.security_desc());
				cmd.Parameters.AddWithValue("data_type", nameof(TradeMessage));
				cmd.Parameters.AddWithValue("data", tmstring);
				_operations[security_desc].Enqueue(new Operation() { cmd = cmd });
			});
		}

		private void write_book(string tname, BookMessage book, MDEntry entry, MarketDataIncrementalRefresh md)
		{
			// A book with no positive size on either side is not stored.
			if (!book.Bids.Any(x => x.Size > 0) && !book.Asks.Any(x => x.Size > 0))
				return;

			// The clone is serialised later on another thread, so later updates to the live book
			// do not reach this row.
			var snapshot = book.Clone();
			Task.Run(() =>
			{
				var bookstring = JsonFormatter.Default.Format(snapshot);
				var security_desc = entry.security_desc();
				var quoted = quote_ident(tname);
				var cmd = new NpgsqlCommand($@"INSERT INTO ""{quoted}"" (seqnum, transact_time, sending_time, security_desc, data_type, data ) 
               VALUES ({md.MsgSeqNum}, @transact_time::timestamptz, 
                     @sending_time::timestamptz, @security_desc, 
                     @data_type, @data::jsonb )", _sql);
				cmd.Parameters.AddWithValue("transact_time", md.TransactTime.ToString().Replace('T', ' ').Replace("Z", "+00"));
				cmd.Parameters.AddWithValue("sending_time", md.SendingTime.ToString().Replace('T', ' ').Replace("Z", "+00"));
				cmd.Parameters.AddWithValue("security_desc", entry.security_desc());
				cmd.Parameters.AddWithValue("data_type", nameof(BookMessage));
				cmd.Parameters.AddWithValue("data", bookstring);
				_operations[security_desc].Enqueue(new Operation() { cmd = cmd });
			});
		}

		/// <summary>
		/// _qtask is null when generate never ran; waiting ends in an AggregateException of
		/// cancellations, which is ignored, while any other failure propagates after the connection
		/// is closed.
		/// </summary>
		public void Dispose()
		{
			_cts.Cancel();
			try
			{
				_qtask?.Wait();
			}
			catch (AggregateException ae) when (ae.InnerExceptions.All(e => e is OperationCanceledException))
			{
			}
			finally
			{
				_sql?.Close();
			}
		}
	}
}
