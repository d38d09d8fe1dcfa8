/*
 * Extension operators over observable streams of keyed-table deltas: Change pairs of old and new
 * rows, Update values carrying the full row list plus added, changed and removed rows, and
 * TableUpdate values that also hold an immutable keyed state. reconstitute rebuilds Update values
 * from int-keyed raw updates, and the Table overloads fold Updates or whole dictionaries into
 * TableUpdates with Scan. The filter, map, join, group, buffer, throttle and cache operators then
 * take and return those streams. Most operators keep their running state in closures made inside
 * Observable.Create or Scan, so each subscription has its own. reconstitute and Cache instead
 * create their state once per call, and every subscriber shares it.
 */
using Google.Protobuf;
using ProtoBuf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace briribex.api.core
{
	/// <summary>
	/// Holds no fields, so all memory lives in closures created by the individual operators.
	/// </summary>
	public static class ObservableUpdateExtensions
	{
		#region Changes

		/// <summary>
		/// Lazily yields each change's Old in input order; nothing runs until the result is
		/// enumerated.
		/// </summary>
		public static IEnumerable<T> Old<T>(this IEnumerable<Change<T>> changes)
		{
			foreach (var change in changes) yield return change.Old;
		}

		/// <summary>
		/// Lazily yields each change's New in input order, the counterpart of Old above.
		/// </summary>
		public static IEnumerable<T> New<T>(this IEnumerable<Change<T>> changes)
		{
			foreach (var change in changes) yield return change.New;
		}

		/// <summary>
		/// Drops changes whose New equals Old by IEquatable, so of (1→1, 1→2) only 1→2 is yielded.
		/// </summary>
		public static IEnumerable<Change<T>> Actual<T>(this IEnumerable<Change<T>> changes) where T : IEquatable<T>
		{
			foreach (var ch in changes)
			{
				var n = ch.New;
				if (!n.Equals(ch.Old)) yield return ch;
			}
		}

		/// <summary>
		/// Same filter with a caller-supplied comparer; TableChecked and TableCheckedAutoCorrect
		/// use this overload when they are given a value comparer.
		/// </summary>
		public static IEnumerable<Change<T>> Actual<T>(this IEnumerable<Change<T>> changes, IEqualityComparer<T> comparer)
		{
			foreach (var ch in changes)
			{
				if (!comparer.Equals(ch.New, ch.Old)) yield return ch;
			}
		}

		#endregion

		#region Reconstitute

		/// <summary>
		/// Any() short-circuits, so this stops at the first non-empty sequence among added, changes
		/// and removed.
		/// </summary>
		internal static bool has_changes<T, TKey>(this TableUpdate<T, TKey> table) where TKey : IEquatable<TKey> =>
			table.added.Any() || table.changes.Any() || table.removed.Any();

		/// <summary>
		/// The state dictionary is created once per call, outside the Select lambda, so every
		/// subscription to the returned observable reads and writes the same dictionary without a
		/// lock.
		/// </summary>
		internal static IObservable<Update<T, TKey>> reconstitute<T, TKey>(this IObservable<RawUpdate<T>> source, Func<T, TKey> key_extractor)
			where TKey : IEquatable<TKey>
		{
			Dictionary<int, T> state = new Dictionary<int, T>();

			return source.Select(raw =>
			{
				// A reset reports every known row as removed and empties the state, e.g. state
				// {1:a, 2:b} yields removed [a, b] with an empty all.
				if (raw.is_reset)
				{
					var removed = state.Values.ToList();
					state.Clear();
					return new Update<T, TKey>(
						new T[0],
						new T[0],
						new Change<T>[0],
						removed,
						key_extractor
					);
				}

				// Removals run first, and a key not in state is skipped silently, so an unknown or
				// repeated removal adds nothing to the removed list.
				List<T> del = new List<T>(raw.removed_keys.Count);
				foreach (var k in raw.removed_keys)
				{
					if (state.TryGetValue(k, out var t))
					{
						del.Add(t);
						state.Remove(k);
					}
				}
				// An added row overwrites any row already at its key without reporting the old
				// value, and added_keys is indexed in step with added_items.
				for (int i = 0; i < raw.added_items.Count; i++)
				{
					var k = raw.added_keys[i];
					state[k] = raw.added_items[i];
				}
				// Changes run after adds, so a change to a key added in the same raw update sees
				// the added row as prev: add 5→x then change 5→y gives Change(x, y) and leaves
				// 5:y. A changed key with no row throws KeyNotFoundException from the indexer.
				var ch = new List<Change<T>>(raw.changed_items.Count);
				for (int i = 0; i < raw.changed_items.Count; i++)
				{
					var k = raw.changed_keys[i];
					var prev = state[k];
					state[k] = raw.changed_items[i];
					ch.Add(new Change<T>(prev, raw.changed_items[i]));
				}

				// all is a fresh list of the state after every step, while added is the raw added
				// items even where they replaced an existing row.
				return new Update<T, TKey>(
					all: state.Values.ToList(),
					added: raw.added_items.ToList(),
					changes: ch,
					removed: del,
					key_extractor
				);
			});
		}

		#endregion

		#region Table

		/// <summary>
		/// Scan keeps a separate running table per subscription, starting from an empty state. The
		/// seed's null key_extractor is only ever read if TableUpdate.update reads it from the
		/// previous table.
		/// </summary>
		public static IObservable<TableUpdate<T, TKey>> Table<T, TKey>(this IObservable<Update<T, TKey>> source)
			where TKey : IEquatable<TKey>
		{
			return source.Scan(
				new TableUpdate<T, TKey>(
					state: System.Collections.Immutable.ImmutableDictionary<TKey, T>.Empty,
					added: new T[0],
					changes: new Change<T>[0],
					removed: new T[0],
					key_extractor: null
				),
				(table, update) => TableUpdate<T, TKey>.update(table, update)
			);
		}
		/// <summary>
		/// Uses default equality for row values.
		/// </summary>
		public static IObservable<TableUpdate<T, TKey>> Table<T, TKey>(this IObservable<IReadOnlyDictionary<TKey, T>> source, Func<T, TKey> key)
			where TKey : IEquatable<TKey>
		{
			return source.Table(key, EqualityComparer<T>.Default);
		}
		/// <summary>
		/// Each emitted dictionary is a whole new state, handed together with the previous table
		/// and the value comparer to TableUpdate.update. mk_empty(key) supplies an empty first
		/// table to compare against.
		/// </summary>
		public static IObservable<TableUpdate<T, TKey>> Table<T, TKey>(this IObservable<IReadOnlyDictionary<TKey, T>> source, Func<T, TKey> key, IEqualityComparer<T> value_comparer)
			where TKey : IEquatable<TKey>
		{
			return source.Scan(
				TableUpdate<T, TKey>.mk_empty(key),
				(table, new_state) => TableUpdate<T, TKey>.update(table, new_state, value_comparer)
			);
		}

		/// <summary>
		/// Checks each Update against the current table before applying it as a delta. A null
		/// comparer passes changes through as given, while a non-null one drops changes whose New
		/// equals Old.
		/// </summary>
		public static IObservable<TableUpdate<T, TKey>> TableChecked<T, TKey>(this IObservable<Update<T, TKey>> source, IEqualityComparer<T> value_comparer = null)
			where TKey : IEquatable<TKey>
		{
			return source.Scan(
				new TableUpdate<T, TKey>(
					state: System.Collections.Immutable.ImmutableDictionary<TKey, T>.Empty,
					added: new T[0],
					changes: new Change<T>[0],
					removed: new T[0],
					key_extractor: null
				),
				(table, update) =>
				{
					// No added key may already be present in the table.
					Log.assert(!update.added.Select(update.key).Any(table.state.ContainsKey), "Update - duplicate keys added.");
					Log.assert(update.removed.Select(update.key).All(table.state.ContainsKey), "Update - unknown key removed.");
					// The counts must balance: with 3 rows in the table, adding 2 and removing 1
					// needs all to hold 4, since 4 + 1 − 2 = 3.
					Log.assert(update.all.Count() + update.removed.Count() - update.added.Count() == table.state.Count, "Table is out of sync with Update");

					return TableUpdate<T, TKey>.update(
						table,
						added: update.added,
						changed: value_comparer == null ? update.changes : update.changes.Actual(value_comparer),
						removed: update.removed,
						key: update.key
					);
				}
			);
		}
		/// <summary>
		/// Runs the same three checks as TableChecked but gathers failures into one warning, and
		/// rebuilds the table from update.all instead of applying the delta when any check fails.
		/// </summary>
		public static IObservable<TableUpdate<T, TKey>> TableCheckedAutoCorrect<T, TKey>(this IObservable<Update<T, TKey>> source, IEqualityComparer<T> value_comparer = null)
			where TKey : IEquatable<TKey>
		{
			return source.Scan(
				new TableUpdate<T, TKey>(
					state: System.Collections.Immutable.ImmutableDictionary<TKey, T>.Empty,
					added: new T[0],
					changes: new Change<T>[0],
					removed: new T[0],
					key_extractor: null
				),
				(table, update) =>
				{
					bool had_issue = false;
					var sb = new System.Text.StringBuilder();

					if (update.added.Select(update.key).Any(table.state.ContainsKey))
					{
						sb.Append("\tUpdate - duplicate keys added.");
						had_issue = true;
					}

					if (!update.removed.Select(update.key).All(table.state.ContainsKey))
					{
						// A line break is written only between messages, so the warning has one
						// line per issue and no trailing break.
						if (had_issue) sb.AppendLine();
						sb.Append("\tUpdate - unknown key removed.");
						had_issue = true;
					}

					if (update.all.Count() + update.removed.Count() - update.added.Count() != table.state.Count)
					{
						if (had_issue) sb.AppendLine();
						sb.Append("\tTable is out of sync with Update.");
						had_issue = true;
					}

					if (had_issue)
					{
						sb.Insert(0, "TableUpdate unable to apply incremental update (" + TableUpdateMessages<T, TKey>.TypeDesc + ").  Will attempt to get back on track by performing a full reset.  The following errors were detected:\r\n");
						Log.DataFlow.warn(sb.ToString());
						// The full-state path keys update.all by update.key, and ToDictionary
						// throws ArgumentException if two rows share a key. Here a null comparer
						// falls back to default equality rather than meaning no filtering.
						return TableUpdate<T, TKey>.update(table, update.all.ToDictionary(update.key), value_comparer ?? EqualityComparer<T>.Default);
					}
					else
					{
						return TableUpdate<T, TKey>.update(
							table,
							added: update.added,
							changed: value_comparer == null ? update.changes : update.changes.Actual(value_comparer),
							removed: update.removed,
							key: update.key
						);
					}
				}
			);
		}
		/// <summary>
		/// Passes updates through unchanged while asserting each one against the previous update
		/// this subscription saw. Because last starts empty, the first update must remove nothing,
		/// and its state count must equal its added count.
		/// </summary>
		public static IObservable<TableUpdate<T, TKey>> AssertIncremental<T, TKey>(this IObservable<TableUpdate<T, TKey>> source)
			where TKey : IEquatable<TKey>
		{
			return Observable.Create<TableUpdate<T, TKey>>(o =>
			{
				var last = TableUpdate<T, TKey>.empty;
				return source.Subscribe(update =>
				{
					Log.assert(!update.added.Select(update.key_extractor).Any(last.state.ContainsKey), "TableUpdate - duplicate keys added.");
					Log.assert(update.removed.Select(update.key_extractor).All(last.state.ContainsKey), "TableUpdate - unknown key removed.");
					Log.assert(update.state.Count + update.removed.Count() - update.added.Count() == last.state.Count, "TableUpdate - table is out of sync with Update");

					last = update;
					o.OnNext(update);
				},
				err => o.OnError(err),
				() => o.OnCompleted());
			});
		}

		/// <summary>
		/// Adds checks that the convert_key values are distinct within added, within removed, and
		/// within the state. Two added rows mapping to the same converted key give 1 distinct
		/// against 2 added, and the assertion fires.
		/// </summary>
		public static IObservable<TableUpdate<T, TKey>> AssertIncremental<T, TKey, TOtherKey>(this IObservable<TableUpdate<T, TKey>> source, Func<T, TOtherKey> convert_key)
			where TKey : IEquatable<TKey>
			where TOtherKey : IEquatable<TOtherKey>
		{
			return Observable.Create<TableUpdate<T, TKey>>(o =>
			{
				var last = TableUpdate<T, TKey>.empty;
				return source.Subscribe(update =>
				{
					Log.assert(!update.added.Select(update.key_extractor).Any(last.state.ContainsKey), "TableUpdate - duplicate keys added.");
					Log.assert(update.removed.Select(update.key_extractor).All(last.state.ContainsKey), "TableUpdate - unknown key removed.");

					int count = update.state.Count;
					int removed = update.removed.Count();
					int added = update.added.Count();
					int last_count = last.state.Count;
					Log.assert(count + removed - added == last_count, "TableUpdate - table is out of sync with Update");
					Log.assert(update.added.Select(convert_key).Distinct().Count() == added, "TableUpdate - duplicate converted keys added.");
					Log.assert(update.removed.Select(convert_key).Distinct().Count() == removed, "TableUpdate - unknown converted key removed.");
					Log.assert(update.state.Values.Select(convert_key).Distinct().Count() == update.state.Count, "TableUpdate - table (converted keys) is out of sync with Update");

					last = update;
					o.OnNext(update);
				},
				err => o.OnError(err),
				() => o.OnCompleted());
			});
		}

		/// <summary>
		/// Buffer TableUpdate changes that occur within a specified timespan.
		/// </summary>
		public static IObservable<TableUpdate<T, TKey>> BufferTable<T, TKey>(this IObservable<TableUpdate<T, TKey>> source, TimeSpan throttle)
			where TKey : IEquatable<TKey>
		{
			// Empty windows are dropped, so nothing is emitted for quiet intervals. Each window's
			// updates are merged onto the running table in arrival order, so one output stands for
			// many inputs and carries their net added, changed and removed rows.
			return source
				.Buffer(throttle)
				.Where(updates => updates.Count > 0)
				.Scan(TableUpdate<T, TKey>.empty,
					(table, updates) => updates.Aggregate(new TableUpdate<T, TKey>(table.state, new T[0], new Change<T>[0], new T[0], updates.Last().key_extractor).to_builder(),
						(agg, t) => { agg.merge_table(t, t.key_extractor); return agg; }
					).to_table()
				);
		}

		/// <summary>
		/// Merges updates that arrive between timer ticks with Update.merge, and emits at most one
		/// merged update per tick. Nothing is emitted for ticks with no pending update.
		/// </summary>
		public static IObservable<Update<T, TKey>> Naggle<T, TKey>(this IObservable<Update<T, TKey>> source, TimeSpan interval, IScheduler scheduler)
			where TKey : IEquatable<TKey>
		{
			return Observable.Create<Update<T, TKey>>(observer =>
			{
				// guard serialises the source callback and the timer callback, which may run on
				// different threads.
				var guard = new object();
				Update<T, TKey> cache = null;
				bool finished = false;

				Log.DataFlow.diag($"Create Naggle {typeof(T).Name}");
				var src_subs = source.Subscribe(update => {
					Log.DataFlow.diag($"Naggle source updated {typeof(T).Name}");
					lock (guard)
					{
						// The first update after a flush is stored as-is, and later ones are
						// merged onto it in arrival order.
						if (cache == null) cache = update;
						else cache = cache.merge(update);
					}
				}, () => finished = true);

				var iv_subs = Observable.Interval(interval, scheduler).Subscribe(_ =>
				{
					Update<T, TKey> send;
					// The pending update is swapped out under the lock so that OnNext runs outside
					// it and the source can keep merging meanwhile.
					lock (guard)
					{
						send = cache;
						cache = null;
					}

					if (send != null)
					{
						Log.DataFlow.diag($"Naggle fire {typeof(T).Name}");
						observer.OnNext(send);
					}

					// Completion is only forwarded from a tick, after that tick's flush, so an
					// update pending when the source completes is still sent before OnCompleted.
					if (finished)
						observer.OnCompleted();
				});

				// Disposing stops both the source subscription and the timer.
				return new CompositeDisposable(src_subs, iv_subs);
			});
		}

		/// <summary>
		/// Replay(1) is built once per call, so every subscriber shares one source subscription and
		/// starts from the latest replayed update.
		/// </summary>
		public static IObservable<TableUpdate<T, TKey>> Cache<T, TKey>(this IObservable<TableUpdate<T, TKey>> source)
			where TKey : IEquatable<TKey>
		{
			var inner = source.Replay(1);

			Log.DataFlow.diag($"Create Cache {typeof(T).Name}");

			return Observable.Create<TableUpdate<T, TKey>>(o =>
			{
				// Connecting inside Create delays the shared source subscription until the first
				// subscriber arrives. Later Connect calls on the replayed observable return the
				// existing connection.
				inner.Connect();
				bool first = true;

				Log.DataFlow.diag($"Cache Subscribe {typeof(T).Name}");
				return inner.Subscribe(upd =>
				{
					Log.DataFlow.diag($"Cache Inner: {typeof(T).Name}");
					// Each subscriber's first update, the replayed latest one for late
					// subscribers, is turned into a snapshot with as_snapshot, and later updates
					// pass through unchanged.
					if (first)
					{
						o.OnNext(upd.as_snapshot());
						first = false;
					}
					else
					{
						o.OnNext(upd);
					}
				},
				err => o.OnError(err),
				() => o.OnCompleted());
			});
		}

		/// <summary>
		/// Wraps each TableUpdate in a LegacyTableUpdate.
		/// </summary>
		internal static IObservable<LegacyTableUpdate<T, TKey>> AddRemoveOnly<T, TKey>(this IObservable<TableUpdate<T, TKey>> source)
			where TKey : IEquatable<TKey>
		{
			return source.Select(t => new LegacyTableUpdate<T, TKey>(t));
		}

		#endregion

		#region Filter

		/// <summary>
		/// Filters each Update on its own with no memory between updates, using apply_predicate
		/// below.
		/// </summary>
		public static IObservable<Update<T, TKey>> Filter<T, TKey>(this IObservable<Update<T, TKey>> source, Func<T, bool> predicate)
			where TKey : IEquatable<TKey>
		{
			return source.Select(u =>
			{
				apply_predicate(predicate, u,
					out IReadOnlyCollection<T> all_flt,
					out IEnumerable<T> add_flt,
					out IEnumerable<Change<T>> chg_flt,
					out IEnumerable<T> rem_flt);
				return new Update<T, TKey>(all_flt, add_flt, chg_flt, rem_flt, u.key_extractor);
			});
		}

		/// <summary>
		/// Pairs each source update with the latest predicate via CombineLatest, so nothing is
		/// emitted until both streams have produced a value. The caches live per subscription.
		/// </summary>
		public static IObservable<Update<T, TKey>> Filter<T, TKey>(this IObservable<Update<T, TKey>> source, IObservable<Func<T, bool>> predicate)
			where TKey : IEquatable<TKey>
		{
			return Observable.Create<Update<T, TKey>>(observer =>
			{
				Update<T, TKey> unfiltered_cache = null;
				Update<T, TKey> filtered_cache = null;
				Func<T, bool> pred_cache = null;

				Log.DataFlow.diag($"Create Filter {typeof(T).Name}");
				return source.CombineLatest(predicate, (upd, pred) => (upd: upd, pred: pred)).Subscribe(tup =>
				{
					// A predicate counts as changed only when it differs from a previous one by
					// delegate equality, so the first predicate never triggers the rebuild branch.
					var changed = tup.pred != pred_cache && pred_cache != null;
					pred_cache = tup.pred;
					unfiltered_cache = tup.upd;

					if (changed && filtered_cache != null)
					{
						//  remove all of filtered_cache, then add back in cached unfiltered that pass the predicate
						var update_all_rm = new Update<T, TKey>(new T[0], Enumerable.Empty<T>(), Enumerable.Empty<Change<T>>(), filtered_cache.all, unfiltered_cache.key_extractor);
						// On a predicate change, first everything last reported as passing is
						// removed, using filtered_cache.all.
						observer.OnNext(update_all_rm);

						// Then rows of the latest unfiltered all that pass the new predicate are
						// added back: with all [a, b, c] and a predicate passing a and c, the
						// second update has added and all [a, c].
						var add = unfiltered_cache.all.Where(tup.pred).ToList();
						var update_all_add = new Update<T, TKey>(add, add, Enumerable.Empty<Change<T>>(), Enumerable.Empty<T>(), unfiltered_cache.key_extractor);
						observer.OnNext(update_all_add);

						filtered_cache = update_all_add;
					}
					else
					{
						apply_predicate(tup.pred, tup.upd,
							out IReadOnlyCollection<T> all_flt,
							out IEnumerable<T> add_flt,
							out IEnumerable<Change<T>> chg_flt,
							out IEnumerable<T> rem_flt);
						var update_filtered = new Update<T, TKey>(all_flt, add_flt, chg_flt, rem_flt, tup.upd.key_extractor);
						observer.OnNext(update_filtered);
						filtered_cache = update_filtered;
					}
				},
				() => observer.OnCompleted());
			});
		}

		/// <summary>
		/// The null seed lets the first update supply key_extractor for building the empty filtered
		/// table.
		/// </summary>
		public static IObservable<TableUpdate<T, TKey>> Filter<T, TKey>(this IObservable<TableUpdate<T, TKey>> source, Func<T, bool> predicate)
			where TKey : IEquatable<TKey>
		{
			return source.Scan((TableUpdate<T, TKey>)null, (src, tgt) => _apply_predicate(src ?? TableUpdate<T, TKey>.mk_empty(tgt.key_extractor), tgt, predicate, tgt.key_extractor));
		}

		/// <summary>
		/// Same as the previous overload, but the caller's key selector builds the seed and keys
		/// the filtered table.
		/// </summary>
		public static IObservable<TableUpdate<T, TKey>> Filter<T, TKey>(this IObservable<TableUpdate<T, TKey>> source, Func<T, bool> predicate, Func<T, TKey> key)
			where TKey : IEquatable<TKey>
		{
			return source.Scan(TableUpdate<T, TKey>.mk_empty(key), (src, tgt) => _apply_predicate(src, tgt, predicate, key));
		}

		/// <summary>
		/// Defaults the starting predicate to one that passes every row.
		/// </summary>
		public static IObservable<TableUpdate<T, TKey>> Filter<T, TKey>(this IObservable<TableUpdate<T, TKey>> table_source, IObservable<Func<T, bool>> predicate_source, Func<T, TKey> key)
			where TKey : IEquatable<TKey>
		{
			return Filter(table_source, predicate_source, key, _ => true);
		}

		/// <summary>
		/// Source updates are applied as deltas under the latest predicate by
		/// FilterHelper.on_source_changed. A new predicate makes on_predicate_changed re-evaluate
		/// the latest source state using both the old and the new predicate. An empty table and
		/// init_predicate are handed to the aggregator as the starting latest values.
		/// </summary>
		public static IObservable<TableUpdate<T, TKey>> Filter<T, TKey>(this IObservable<TableUpdate<T, TKey>> table_source, IObservable<Func<T, bool>> predicate_source, Func<T, TKey> key, Func<T, bool> init_predicate)
			where TKey : IEquatable<TKey>
		{
			return AggregateLatest<TableUpdate<T, TKey>, Func<T, bool>, TableUpdate<T, TKey>>(table_source, predicate_source,
				update_left: (tout, tin, pred) => TableUpdate<T, TKey>.FilterHelper.on_source_changed(tout, tin.New.added, tin.New.changes, tin.New.removed, pred),
				update_right: (tout, tin, pred) => TableUpdate<T, TKey>.FilterHelper.on_predicate_changed(tout, tin.state, pred.Old, pred.New),
				seed_factory: () => TableUpdate<T, TKey>.mk_empty(key),
				init_left: TableUpdate<T, TKey>.mk_empty(key),
				init_right: init_predicate
			);
		}
		/// <summary>
		/// Same filtering, but each output also carries the raw input: the new source update on a
		/// source change, or the latest source table on a predicate change. Both halves of the seed
		/// share one empty table.
		/// </summary>
		public static IObservable<(TableUpdate<T, TKey> filtered, TableUpdate<T, TKey> raw)> FilterWithRaw<T, TKey>(this IObservable<TableUpdate<T, TKey>> table_source, IObservable<Func<T, bool>> predicate_source, Func<T, TKey> key, Func<T, bool> init_predicate)
			where TKey : IEquatable<TKey>
		{
			var mt = TableUpdate<T, TKey>.mk_empty(key);
			return AggregateLatest<TableUpdate<T, TKey>, Func<T, bool>, (TableUpdate<T, TKey> filtered, TableUpdate<T, TKey> raw)>(table_source, predicate_source,
				update_left: (tout, tin, pred) => (TableUpdate<T, TKey>.FilterHelper.on_source_changed(tout.filtered, tin.New.added, tin.New.changes, tin.New.removed, pred), tin.New),
				update_right: (tout, tin, pred) => (TableUpdate<T, TKey>.FilterHelper.on_predicate_changed(tout.filtered, tin.state, pred.Old, pred.New), tin),
				seed_factory: () => (mt, mt),
				init_left: mt,
				init_right: init_predicate
			);
		}

		/// <summary>
		/// AggregateLatest provides an improved AggregateLatest function, where the aggregation is defined by 2 functions - one for the left source and one for the right.
		/// </summary>
		public static IObservable<TAggregate> AggregateLatest<TLeft, TRight, TAggregate>
		(
			this IObservable<TLeft> source, IObservable<TRight> right,
			Func<TAggregate, Change<TLeft>, TRight, TAggregate> update_left,
			Func<TAggregate, TLeft, Change<TRight>, TAggregate> update_right,
			Func<TAggregate> seed_factory,
			TLeft init_left = default, TRight init_right = default
		)
		{
			// Each subscription builds its own ConcurrentAggregator with a fresh seed from
			// seed_factory, so subscribers never share an aggregate. Every aggregate the
			// aggregator reports is emitted.
			return Observable.Create<TAggregate>(observer =>
			{
				Log.DataFlow.diag($"Create AggregateLatest (Left: {typeof(TLeft)}, Right: {typeof(TRight)}).");
				var aggregator = new briribex.utils.ConcurrentAggregator<TLeft, TRight, TAggregate>(
					update_left, update_right,
					agg => observer.OnNext(agg),
					seed_factory(),
					init_left, init_right
				);

				// Left is subscribed before right, and disposing the result ends both
				// subscriptions.
				return new CompositeDisposable(
					source.Subscribe(aggregator.on_left),
					right.Subscribe(aggregator.on_right)
				);
			});
		}

		/// <summary>
		/// AggregateLatest provides an improved AggregateLatest function, where the aggregation is defined by 2 functions - one for the left source and one for the right - and a selector function which transforms the aggregation value before exposing in the observable stream.
		/// </summary>
		public static IObservable<TResult> AggregateLatest<TLeft, TRight, TAggregate, TResult>
		(
			this IObservable<TLeft> source, IObservable<TRight> right,
			Func<TAggregate, Change<TLeft>, TRight, TAggregate> update_left,
			Func<TAggregate, TLeft, Change<TRight>, TAggregate> update_right,
			Func<TAggregate> seed_factory, Func<TAggregate, TResult> result_selector,
			TLeft init_left = default, TRight init_right = default
		)
		{
			// Same wiring as the previous overload, except each aggregate goes through
			// result_selector before it is emitted.
			return Observable.Create<TResult>(o =>
			{
				Log.DataFlow.diag($"Create AggregateLatest (Left: {typeof(TLeft)}, Right: {typeof(TRight)}).");
				var aggregator = new briribex.utils.ConcurrentAggregator<TLeft, TRight, TAggregate>(
					update_left, update_right,
					agg => o.OnNext(result_selector(agg)),
					seed_factory(),
					init_left, init_right
				);

				return new CompositeDisposable(
					source.Subscribe(aggregator.on_left),
					right.Subscribe(aggregator.on_right)
				);
			});
		}

		/// <summary>
		/// Applies operate(row, param) to the table. A source update maps its added, changed and
		/// removed rows with the latest parameter, both sides of each change included. A new
		/// parameter reports every row of the last output state as a change from that value to
		/// operate of it with the new parameter.
		/// </summary>
		public static IObservable<TableUpdate<T, TKey>> Operate<T, TKey, TParam>(this IObservable<TableUpdate<T, TKey>> source, IObservable<TParam> param_source, Func<T, TParam, T> operate, TParam init_param = default)
			where TKey : IEquatable<TKey>
		{
			return AggregateLatest<TableUpdate<T, TKey>, TParam, TableUpdate<T, TKey>>(
				source, param_source,
				update_left: (last_output, change, last_param) => TableUpdate<T, TKey>.update(
					last_output,
					change.New.added.Select(v => operate(v, last_param)),
					change.New.changes.Select(ch => new Change<T>(operate(ch.Old, last_param), operate(ch.New, last_param))),
					change.New.removed.Select(v => operate(v, last_param)),
					change.New.key_extractor
				),
				update_right: (last_output, last_input, change) => TableUpdate<T, TKey>.update(
					last_output,
					Enumerable.Empty<T>(),
					last_output.state.Values.Select(v => new Change<T>(v, operate(v, change.New))),
					Enumerable.Empty<T>(),
					last_output.key_extractor
				),
				seed_factory: () => TableUpdate<T, TKey>.empty,
				init_left: TableUpdate<T, TKey>.empty,
				init_right: init_param
			);
		}

		/// <summary>
		/// Maps a source TableUpdate's delta onto the filtered table. A change whose old row passed
		/// and whose new row fails becomes a removal of the old row, and one that newly passes
		/// becomes an addition. A change where both rows fail is dropped.
		/// </summary>
		private static TableUpdate<T, TKey> _apply_predicate<T, TKey>(TableUpdate<T, TKey> tgt_table, TableUpdate<T, TKey> src_table, Func<T, bool> predicate, Func<T, TKey> key)
			where TKey : IEquatable<TKey>
		{
			var add = src_table.added.Where(predicate).ToList();
			// Removed rows are kept only if they pass the predicate, so a row that never reached
			// the filtered table is never reported as removed from it.
			var rem = src_table.removed.Where(predicate).ToList();

			var changed = new List<Change<T>>();

			foreach (var chg in src_table.changes)
			{
				if (predicate(chg.Old))
				{
					if (predicate(chg.New))
					{
						//  pass changed along
						changed.Add(chg);
					}
					else
					{
						//  passing updated version failed, so treat this as a remove
						rem.Add(chg.Old);
					}
				}
				else if (predicate(chg.New))
				{
					//  previously failed, passing updated version, so treat this as an add
					add.Add(chg.New);
				}
			}

			return TableUpdate<T, TKey>.update(tgt_table,
				added: add,
				changed: changed,
				removed: rem,
				key: key
			);
		}

		/// <summary>
		/// Sorts an Update's delta with the same rules as _apply_predicate and also filters all.
		/// For example, a change a→b where only b passes lands in added as b.
		/// </summary>
		private static void apply_predicate<T, TKey>(
			Func<T, bool> predicate, Update<T, TKey> cache,
			out IReadOnlyCollection<T> all,
			out IEnumerable<T> added,
			out IEnumerable<Change<T>> changed,
			out IEnumerable<T> removed)
			where TKey : IEquatable<TKey>
		{
			var add = new List<T>();
			add.AddRange(cache.added.Where(predicate));
			var remove = new List<T>();
			remove.AddRange(cache.removed.Where(predicate));
			var chg = new List<Change<T>>();
			foreach (var ch in cache.changes)
			{
				if (!predicate(ch.Old) && predicate(ch.New))
				{
					//  filter changed to allow
					add.Add(ch.New);
				}
				else if (predicate(ch.Old) && !predicate(ch.New))
				{
					//  filter changed to block
					remove.Add(ch.Old);
				}
				else if (predicate(ch.Old) && predicate(ch.New))
				{
					//  allow through both ways
					chg.Add(ch);
				}
			}

			all = cache.all.Where(predicate).ToList();
			added = add;
			changed = chg;
			removed = remove;
		}

		#endregion

		#region Select

		/// <summary>
		/// Maps every collection lazily, applying map separately to each change's Old and New. map
		/// runs again on every enumeration of the result, and key is applied to mapped values.
		/// </summary>
		public static IObservable<Update<T2, TKey>> Select<T1, T2, TKey>(this IObservable<Update<T1, TKey>> src, Func<T1, T2> map, Func<T2, TKey> key)
			where TKey : IEquatable<TKey>
		{
			return src.Select(update => new Update<T2, TKey>(
				update.all.Select(map),
				update.added.Select(map),
				update.changes.Select(ch => new Change<T2>(map(ch.Old), map(ch.New))),
				update.removed.Select(map),
				key
			));
		}

		/// <summary>
		/// Same mapping, but the result is keyed by a new key type taken from mapped values.
		/// </summary>
		public static IObservable<Update<T2, TKey2>> SelectKeyValue<T1, T2, TKey, TKey2>(this IObservable<Update<T1, TKey>> src, Func<T1, T2> map, Func<T2, TKey2> key)
			where TKey : IEquatable<TKey>
					where TKey2 : IEquatable<TKey2>
		{
			return src.Select(update => new Update<T2, TKey2>(
				update.all.Select(map),
				update.added.Select(map),
				update.changes.Select(ch => new Change<T2>(map(ch.Old), map(ch.New))),
				update.removed.Select(map),
				key
			));
		}

		/// <summary>
		/// Keeps a per-subscription immutable dictionary of mapped rows, built from removals, then
		/// adds, then changes.
		/// </summary>
		public static IObservable<TableUpdate<T2, TKey>> Select<T1, T2, TKey>(this IObservable<TableUpdate<T1, TKey>> src, Func<T1, T2> map, Func<T2, TKey> key)
			where TKey : IEquatable<TKey>
		{
			return Observable.Create<TableUpdate<T2, TKey>>(observer =>
			{
				var cache = System.Collections.Immutable.ImmutableDictionary<TKey, T2>.Empty;
				Func<Change<T1>, Change<T2>> update_mapper = ch => new Change<T2>(map(ch.Old), map(ch.New));
				Func<T2, KeyValuePair<TKey, T2>> instance_key_mapper = t => new KeyValuePair<TKey, T2>(key(t), t);

				return src.Subscribe(update =>
				{
					// These are lazy queries: the builder enumerates them once, and readers of the
					// emitted TableUpdate enumerate them again, calling map each time.
					var add = update.added.Select(map);
					var rem = update.removed.Select(map);
					var chg = update.changes.Select(update_mapper);

					var cb = cache.ToBuilder();
					cb.RemoveRange(rem.Select(key));
					cb.AddRange(add.Select(instance_key_mapper));
					// A change is stored under the key of its mapped old row, replacing that row
					// with the mapped new one.
					foreach ((var o, var n) in chg)
						cb[key(o)] = n;

					// Each update produces a new immutable state, so states already emitted stay
					// as they were.
					cache = cb.ToImmutable();
					observer.OnNext(new TableUpdate<T2, TKey>(cache, add, chg, rem, key));
				},
				err => observer.OnError(err),
				() => observer.OnCompleted());
			});
		}

		/// <summary>
		/// Same as the previous overload, with the cache and output keyed by TKey2.
		/// </summary>
		public static IObservable<TableUpdate<T2, TKey2>> SelectKeyValue<T1, T2, TKey, TKey2>(this IObservable<TableUpdate<T1, TKey>> src, Func<T1, T2> map, Func<T2, TKey2> key)
			where TKey : IEquatable<TKey>
			where TKey2 : IEquatable<TKey2>
		{
			return Observable.Create<TableUpdate<T2, TKey2>>(observer =>
			{
				var cache = System.Collections.Immutable.ImmutableDictionary<TKey2, T2>.Empty;
				Func<Change<T1>, Change<T2>> update_mapper = ch => new Change<T2>(map(ch.Old), map(ch.New));
				Func<T2, KeyValuePair<TKey2, T2>> instance_key_mapper = t => new KeyValuePair<TKey2, T2>(key(t), t);

				return src.Subscribe(update =>
				{
					var add = update.added.Select(map);
					var rem = update.removed.Select(map);
					var chg = update.changes.Select(update_mapper);

					var cb = cache.ToBuilder();
					cb.RemoveRange(rem.Select(key));
					cb.AddRange(add.Select(instance_key_mapper));
					foreach ((var o, var n) in chg)
						cb[key(o)] = n;

					cache = cb.ToImmutable();
					observer.OnNext(new TableUpdate<T2, TKey2>(cache, add, chg, rem, key));
				},
				err => observer.OnError(err),
				() => observer.OnCompleted());
			});
		}

		#endregion

		#region Join

		/// <summary>
		/// Pairs each left row with its right match, or with right_default when there is none.
		/// left_key doubles as the join key, so rows match when their keys are equal.
		/// </summary>
		public static IObservable<TableUpdate<(TLeft, TRight), TKey>> LeftJoin<TLeft, TRight, TKey>
		(
			this IObservable<TableUpdate<TLeft, TKey>> left_source,
			IObservable<TableUpdate<TRight, TKey>> right_source,
			Func<TLeft, TKey> left_key,
			Func<TRight, TKey> right_key,
			TRight right_default = default
		)
			where TKey : IEquatable<TKey>
		{
			return left_source.LeftJoin(right_source, left_key, right_key, left_key,
				(lv, lk, rv, rk) => (lv, rv),
				(lv, lk, rk) => (lv, right_default),
				t => left_key(t.Item1));
		}

		/// <summary>
		/// Adapts the simpler selectors by discarding the right-key argument, and joins on equal
		/// keys.
		/// </summary>
		public static IObservable<TableUpdate<TResult, TKey>> LeftJoin<TLeft, TRight, TResult, TKey>
		(
			this IObservable<TableUpdate<TLeft, TKey>> left_source,
			IObservable<TableUpdate<TRight, TKey>> right_source,
			Func<TLeft, TKey> left_key,
			Func<TRight, TKey> right_key,
			Func<TLeft, TKey, TRight, TResult> result_selector,
			Func<TLeft, TKey, TResult> absent_right_result_selector,
			Func<TResult, TKey> result_key
		)
			where TKey : IEquatable<TKey>
		{
			return left_source.LeftJoin(right_source,
				left_key, right_key, left_key,
				(lv, lk, rv, rrk) => result_selector(lv, lk, rv),
				(lv, lk, rrk) => absent_right_result_selector(lv, lk),
				result_key
			);
		}

		/// <summary>
		/// join_key gives, for each left row, the right key to look up. The join itself is done by
		/// TableUpdateLeftJoin.Create.
		/// </summary>
		public static IObservable<TableUpdate<TResult, TLeftKey>> LeftJoin<TLeft, TLeftKey, TRight, TRightKey, TResult>
		(
			this IObservable<TableUpdate<TLeft, TLeftKey>> left_source,
			IObservable<TableUpdate<TRight, TRightKey>> right_source,
			Func<TLeft, TLeftKey> left_key,
			Func<TRight, TRightKey> right_key,
			Func<TLeft, TRightKey> join_key,
			Func<TLeft, TLeftKey, TRight, TRightKey, TResult> result_selector,
			Func<TLeft, TLeftKey, TRightKey, TResult> absent_right_result_selector,
			Func<TResult, TLeftKey> result_key
		)
			where TLeftKey : IEquatable<TLeftKey>
			where TRightKey : IEquatable<TRightKey>
		{
			return TableUpdateLeftJoin.Create(
				left_source, right_source, left_key, right_key, join_key,
				result_selector, absent_right_result_selector, result_key
			);
		}

		#endregion

		#region FullJoin

		/// <summary>
		/// result_selector handles keys present on both sides, and the two absent selectors handle
		/// keys present on only one side. The work is done by TableUpdateFullJoin.Create.
		/// </summary>
		public static IObservable<TableUpdate<TResult, TKey>> FullJoin<TLeft, TKey, TRight, TResult>
		(
			this IObservable<TableUpdate<TLeft, TKey>> left_source,
			IObservable<TableUpdate<TRight, TKey>> right_source,
			Func<TLeft, TKey> left_key,
			Func<TRight, TKey> right_key,
			Func<TLeft, TRight, TKey, TResult> result_selector,
			Func<TLeft, TKey, TResult> absent_right_result_selector,
			Func<TRight, TKey, TResult> absent_left_result_selector,
			Func<TResult, TKey> result_key
		)
			where TKey : IEquatable<TKey>
		{
			return TableUpdateFullJoin.Create(
				left_source, right_source, left_key, right_key,
				result_selector, absent_right_result_selector, absent_left_result_selector,
				result_key
			);
		}

		#endregion

		#region GroupTable

		/// <summary>
		/// Groups rows by group_key into TableUpdateGrouping rows keyed by group key, via
		/// TableUpdateGroupTable.Create.
		/// </summary>
		public static IObservable<TableUpdate<TableUpdateGrouping<T, TKey, TGroupKey>, TGroupKey>> GroupTable<T, TKey, TGroupKey>
		(
			this IObservable<TableUpdate<T, TKey>> source,
			Func<T, TKey> key,
			Func<T, TGroupKey> group_key
		)
			where TKey : IEquatable<TKey>
			where TGroupKey : IEquatable<TGroupKey>
		{
			return TableUpdateGroupTable.Create(source, key, group_key);
		}

		#endregion
	}
}
