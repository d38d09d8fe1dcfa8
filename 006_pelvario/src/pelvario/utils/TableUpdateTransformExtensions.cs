/*
 * Reactive operators over streams of table updates: filtering, mapping values, turning TableUpdate
 * snapshots of added, removed and changed rows into incremental added/removed dictionaries, and
 * pivoting rows onto a result key. The two pivot classes and distinct_on share one scheme. Each
 * source row is mapped by a selector, keyed by result_key and recorded in a SetMap from result key
 * to source keys. A result row is emitted as added or removed only when that map's adds_key or
 * removes_key returns true. Pivot state passes from update to update through Scan, so each emitted
 * pivot is the seed for the next.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using briribex;
using briribex.api.core;

namespace pelvario.utils
{
	using briribex.collections;

	[Browsable( false )]
	[EditorBrowsable( EditorBrowsableState.Never )]
	static class TableUpdateTransformExtensions
	{
		/// <summary>
		/// Filters only the added and removed rows, while state passes through unfiltered; updates
		/// whose added and removed both end up empty are dropped, so subscribers see no event for
		/// them.
		/// </summary>
		public static IObservable<ITableUpdateTransform<T,TKey>> filter<T,TKey>( this IObservable<ITableUpdateTransform<T,TKey>> source, Func<T,bool> predicate )
			where TKey:IEquatable<TKey> =>
			from u in source
			select new FilteredTableUpdateTransform<T,TKey>( u, predicate )
				into u
				where u.added.Any() || u.removed.Any()
				select u;

		/// <summary>
		/// Maps added and removed values through selector, keeping their keys; ToDictionary copies
		/// both sides eagerly, running selector once per entry.
		/// </summary>
		public static IObservable<IIncrementalUpdate<TResult,TKey>> convert<T,TKey,TResult>( this IObservable<IIncrementalUpdate<T,TKey>> source, Func<T,TResult> selector )
			where TKey:IEquatable<TKey> =>
			source.Select( update => new IncrementalUpdate<TResult,TKey>(
				added: update.added.ToDictionary( kv => kv.Key, kv => selector( kv.Value ) ),
				removed: update.removed.ToDictionary( kv => kv.Key, kv => selector( kv.Value ) ) ) );

		/// <summary>
		/// Rebuilds a keyed TableUpdate of result values from each source snapshot, starting from
		/// the last emitted one, and emits a new snapshot for every source update even when nothing
		/// changed.
		/// </summary>
		public static IObservable<TableUpdate<TResult,TResultKey>> distinct_on<T,TKey,TResult,TResultKey>( this IObservable<TableUpdate<T,TKey>> source, Func<T,TKey> source_key, Func<T,TResult> _selector, Func<TResult,TResultKey> result_key )
			where TKey:IEquatable<TKey>
			where TResultKey:IEquatable<TResultKey> =>
			Observable.Create<TableUpdate<TResult,TResultKey>>( o =>
			{
				// Created per subscription, along with last.
				var key_map = new SetMap<TResultKey,TKey>();
				// Seed table keyed by result_key; each emission replaces it, so the next snapshot
				// is built from it.
				var last = TableUpdate<TResult,TResultKey>.mk_empty( result_key );

				return source.Subscribe( table =>
					{
						// The lock serializes this subscription's handler so key_map and last are
						// updated together.
						lock( key_map )
						{
							var b = last.to_builder();
							// First pass: every removed row and the old side of every change leave
							// the key map, and the result row is dropped when removes_key returns
							// true.
							foreach( var removed in table.removed.Concat( table.changes.Select( ch => ch.Old ) ) )
							{
								var source_k = source_key( removed );
								var value = _selector( removed );
								var key = result_key( value );

								if( key_map.removes_key( key, source_k ) ) b.remove( key );
							}

							foreach( var ch in table.changes )
							{
								var old = _selector( ch.Old );
								var new_value = _selector( ch.New );

								var old_key = result_key( old );
								var new_key = result_key( new_value );

								// Changes whose result key stays the same are skipped here.
								if( old_key.Equals( new_key ) ) continue;

								var old_source_key = source_key( ch.Old );
								var new_source_key = source_key( ch.New );

								if( key_map.removes_key( old_key, old_source_key ) ) b.remove( old_key );
								if( key_map.adds_key( new_key, new_source_key ) ) b.add_or_update( new_key, new_value );
							}

							// Last pass: added rows and the new sides of changes enter the key
							// map, adding or updating the result row when adds_key returns true;
							// because removals ran first, a row whose result key moved is dropped
							// under the old key before it appears under the new one.
							foreach( var added in table.added.Concat( table.changed ) )
							{
								var source_k = source_key( added );
								var value = _selector( added );
								var key = result_key( value );

								if( key_map.adds_key( key, source_k ) ) b.add_or_update( key, value );
							}

							// Assigning last before OnNext makes the next source update start from
							// this snapshot.
							o.OnNext( last = b.to_table() );
						}
					},
					o.OnCompleted );
			} );

		/// <summary>
		/// The seed is created once per subscription, so every subscription to the result has its
		/// own key map.
		/// </summary>
		public static IObservable<ITableUpdateTransform<TResult,TResultKey>> with_respect_to<T,TKey,TResult,TResultKey>( this IObservable<ITableUpdateTransform<T,TKey>> source, Func<T,TResult> selector, Func<TResult,TResultKey> result_key, Func<T,TKey> key )
			where TKey:IEquatable<TKey>
			where TResultKey:IEquatable<TResultKey> =>
			Observable.Defer( () => source.Scan(
				new PivotTableUpdateTransform<T,TKey,TResult,TResultKey>( selector, result_key, key ),
				( pivot, table ) =>
					pivot.update( table ) ) );

		/// <summary>
		/// Same per-subscription pivot as the overload above, for incremental updates whose source
		/// keys are taken from the dictionary keys.
		/// </summary>
		public static IObservable<IIncrementalUpdate<TResult,TResultKey>> with_respect_to<T,TKey,TResult,TResultKey>( this IObservable<IIncrementalUpdate<T,TKey>> source, Func<T,TResult> selector, Func<TResult,TResultKey> result_key, Func<T,TKey> key )
			where TKey:IEquatable<TKey>
			where TResultKey:IEquatable<TResultKey> =>
			Observable.Defer( () => source.Scan(
				new PivotIncrementalUpdate<T,TKey,TResult,TResultKey>( selector, result_key, key ),
				( pivot, table ) =>
					pivot.update( table ) ) );

		/// <summary>
		/// Folds incremental updates into a TableUpdateTransform through its update method; the
		/// seed is built once when table is called, not under Defer, so every subscription starts
		/// from that same object.
		/// </summary>
		public static IObservable<ITableUpdateTransform<T,TKey>> table<T,TKey>( this IObservable<IIncrementalUpdate<T,TKey>> source, Func<T,TKey> key )
			where TKey:IEquatable<TKey> =>
			source.Scan( new TableUpdateTransform<T,TKey>(), ( table, update ) =>
				table.update( update, key ) );

		/// <summary>
		/// Keeps only entries whose value passes predicate on each side, copying them, and drops
		/// updates left with nothing added or removed.
		/// </summary>
		public static IObservable<IIncrementalUpdate<T,TKey>> filter<T,TKey>( this IObservable<IIncrementalUpdate<T,TKey>> source, Func<T,bool> predicate )
			where TKey:IEquatable<TKey> =>
			from u in source
			select new IncrementalUpdate<T,TKey>(
			added: u.added.Where( kv => predicate( kv.Value ) ).ToDictionary( kv => kv.Key, kv => kv.Value ),
			removed: u.removed.Where( kv => predicate( kv.Value ) ).ToDictionary( kv => kv.Key, kv => kv.Value ) )
				into u
				where u.added.Count > 0 || u.removed.Count > 0
				select u;

		public static IIncrementalTableUpdateTransform<T,TKey> as_table<T,TKey>( this IIncrementalUpdate<T,TKey> update )
			where TKey:IEquatable<TKey> =>
			IncrementalTableUpdateTranform<T,TKey>.from_incremental_update( update );

		/// <summary>
		/// Only the new side of each change is yielded; the old sides are not reachable through
		/// this.
		/// </summary>
		public static IEnumerable<T> changed<T,TKey>( this IIncrementalTableUpdateTransform<T,TKey> update )
			where TKey:IEquatable<TKey> =>
			update.changes.Select( ch => ch.New );

		public static IObservable<IIncrementalUpdate<T,TKey>> as_iincremental<T,TKey>( this IObservable<TableUpdate<T,TKey>> src )
			where TKey:IEquatable<TKey> =>
			src.Select( as_iincremental );

		/// <summary>
		/// A change puts its new row in added and its old row in removed, so a change whose key
		/// stays 5 gives added[5] the new row and removed[5] the old one. The indexer overwrites an
		/// earlier row under that key, while ToDictionary throws if update.added or update.removed
		/// holds two rows with one key.
		/// </summary>
		public static IIncrementalUpdate<T,TKey> as_iincremental<T,TKey>( this TableUpdate<T,TKey> update )
			where TKey:IEquatable<TKey>
		{
			var key = update.key_extractor;
			var added = update.added.ToDictionary( key );
			var removed = update.removed.ToDictionary( key );
			foreach( var ch in update.changes )
			{
				added[key( ch.New )] = ch.New;
				removed[key( ch.Old )] = ch.Old;
			}

			return new IncrementalUpdate<T,TKey>( added, removed );
		}

		/// <summary>
		/// Unlike convert, wraps the dictionaries in MappedDictionary instead of copying them with
		/// ToDictionary.
		/// </summary>
		public static IObservable<IIncrementalUpdate<TRes,TKey>> Select<TSrc,TRes,TKey>( this IObservable<IIncrementalUpdate<TSrc,TKey>> src, Func<TSrc,TRes> map ) where TKey:IEquatable<TKey> =>
			from update in src
			select new IncrementalUpdate<TRes,TKey>( new MappedDictionary<TKey,TSrc,TRes>( update.added, map ), new MappedDictionary<TKey,TSrc,TRes>( update.removed, map ) );

		/// <summary>
		/// Unlike filter, wraps the dictionaries in FilteredDictionary and does not drop updates
		/// that end up empty.
		/// </summary>
		public static IObservable<IIncrementalUpdate<T,TKey>> Where<T,TKey>( this IObservable<IIncrementalUpdate<T,TKey>> src, Func<T,bool> @where ) where TKey:IEquatable<TKey> =>
			from update in src
			select new IncrementalUpdate<T,TKey>( new FilteredDictionary<TKey,T>( update.added, @where ), new FilteredDictionary<TKey,T>( update.removed, @where ) );

		/// <summary>
		/// predicate runs once per row at construction, because ToList materializes both sides.
		/// </summary>
		private class FilteredTableUpdateTransform<T,TKey> : ITableUpdateTransform<T,TKey>
			where TKey:IEquatable<TKey>
		{
			internal FilteredTableUpdateTransform( ITableUpdateTransform<T,TKey> source, Func<T,bool> predicate )
			{
				state = source.state;
				added = source.added.Where( predicate ).ToList();
				removed = source.removed.Where( predicate ).ToList();
			}

			public IReadOnlyDictionary<TKey,T> state { get; }
			public IEnumerable<T> added { get; }
			public IEnumerable<T> removed { get; }
		}

		/// <summary>
		/// Pivot step for incremental updates: holds the result state after one batch plus that
		/// batch's added and removed result rows. The SetMap is passed by reference to every
		/// successor, so all pivots in one Scan chain share and mutate it, while each gets its own
		/// state dictionary.
		/// </summary>
		private class PivotIncrementalUpdate<T,TKey,TResult,TResultKey> : IIncrementalUpdate<TResult,TResultKey>
			where TKey:IEquatable<TKey>
			where TResultKey:IEquatable<TResultKey>
		{
			private readonly Dictionary<TResultKey,TResult> _state;
			private readonly SetMap<TResultKey,TKey> _key_map;
			private readonly Func<T,TResult> _selector;
			private readonly Func<TResult,TResultKey> _result_key;
			private readonly Func<T,TKey> _key;

			internal PivotIncrementalUpdate( Func<T,TResult> selector, Func<TResult,TResultKey> result_key, Func<T,TKey> key )
				: this( new Dictionary<TResultKey,TResult>(),
					new Dictionary<TResultKey,TResult>( 0 ),
					new Dictionary<TResultKey,TResult>( 0 ),
					new SetMap<TResultKey,TKey>(),
					selector,
					result_key,
					key ) {}

			private PivotIncrementalUpdate( Dictionary<TResultKey,TResult> state, IReadOnlyDictionary<TResultKey,TResult> added, IReadOnlyDictionary<TResultKey,TResult> removed, SetMap<TResultKey,TKey> key_map, Func<T,TResult> selector, Func<TResult,TResultKey> result_key, Func<T,TKey> key )
			{
				_state = state;
				this.added = added;
				this.removed = removed;
				_key_map = key_map;
				_selector = selector;
				_result_key = result_key;
				_key = key;
			}

			public IReadOnlyDictionary<TResultKey,TResult> state => _state;
			public IReadOnlyDictionary<TResultKey,TResult> added { get; }
			public IReadOnlyDictionary<TResultKey,TResult> removed { get; }

			public PivotIncrementalUpdate<T,TKey,TResult,TResultKey> update( IIncrementalUpdate<T,TKey> table )
			{
				// Removals are handled before additions so the two can cancel: if source row k1 is
				// removed and k2 added, both mapping to result key R, and removes_key and adds_key
				// both return true, the pending removal of R is deleted and neither list gets R.
				var removed = new Dictionary<TResultKey,TResult>();
				var added = new Dictionary<TResultKey,TResult>();
				// Copying keeps the previous pivot's state unchanged.
				var new_state = new Dictionary<TResultKey,TResult>( _state );

				foreach( var kv in table.removed )
				{
					var value = _selector( kv.Value );
					var key = _result_key( value );

					if( _key_map.removes_key( key, kv.Key ) )
						removed.Add( key, value );
				}

				foreach( var kv in table.added )
				{
					var value = _selector( kv.Value );
					var key = _result_key( value );

					if( !_key_map.adds_key( key, kv.Key ) )
					{
						// Do nothing
					}
					else if( removed.Remove( key ) )
					{
						// Do nothing
					}
					else
					{
						added.Add( key, value );
					}
				}

				// Dictionary.Add throws on a key already present, so removals are applied first.
				foreach( var k in removed.Keys )
				{
					new_state.Remove( k );
				}

				foreach( var kv in added )
				{
					new_state.Add( kv.Key, kv.Value );
				}

				return new PivotIncrementalUpdate<T,TKey,TResult,TResultKey>( new_state, added, removed, _key_map, _selector, _result_key, _key );
			}
		}

		/// <summary>
		/// Same pivot as PivotIncrementalUpdate for table transforms, whose rows carry no keys:
		/// source keys come from _key, and added and removed are exposed as lists of result values.
		/// </summary>
		private class PivotTableUpdateTransform<T,TKey,TResult,TResultKey> : ITableUpdateTransform<TResult,TResultKey>
			where TKey:IEquatable<TKey>
			where TResultKey:IEquatable<TResultKey>
		{
			private readonly Dictionary<TResultKey,TResult> _state;
			private readonly SetMap<TResultKey,TKey> _key_map;
			private readonly Func<T,TResult> _selector;
			private readonly Func<TResult,TResultKey> _result_key;
			private readonly Func<T,TKey> _key;

			internal PivotTableUpdateTransform( Func<T,TResult> selector, Func<TResult,TResultKey> result_key, Func<T,TKey> key )
				: this( new Dictionary<TResultKey,TResult>(),
					new List<TResult>( 0 ),
					new List<TResult>( 0 ),
					new SetMap<TResultKey,TKey>(),
					selector,
					result_key,
					key ) {}

			private PivotTableUpdateTransform( Dictionary<TResultKey,TResult> state, IEnumerable<TResult> added, IEnumerable<TResult> removed, SetMap<TResultKey,TKey> key_map, Func<T,TResult> selector, Func<TResult,TResultKey> result_key, Func<T,TKey> key )
			{
				_state = state;
				this.added = added;
				this.removed = removed;
				_key_map = key_map;
				_selector = selector;
				_result_key = result_key;
				_key = key;
			}

			public IReadOnlyDictionary<TResultKey,TResult> state => _state;
			public IEnumerable<TResult> added { get; }
			public IEnumerable<TResult> removed { get; }

			public PivotTableUpdateTransform<T,TKey,TResult,TResultKey> update( ITableUpdateTransform<T,TKey> table )
			{
				var removed = new Dictionary<TResultKey,TResult>();
				var added = new Dictionary<TResultKey,TResult>();
				var new_state = new Dictionary<TResultKey,TResult>( _state );

				foreach( var key_value in table.removed )
				{
					var value = _selector( key_value );
					var key = _result_key( value );

					if( _key_map.removes_key( key, _key( key_value ) ) )
						removed.Add( key, value );
				}

				foreach( var key_value in table.added )
				{
					var value = _selector( key_value );
					var key = _result_key( value );

					if( !_key_map.adds_key( key, _key( key_value ) ) )
					{
						// Do nothing
					}
					else if( removed.Remove( key ) )
					{
						// Do nothing
					}
					else
					{
						added.Add( key, value );
					}
				}

				foreach( var k in removed.Keys )
				{
					new_state.Remove( k );
				}

				foreach( var kv in added )
				{
					new_state.Add( kv.Key, kv.Value );
				}

				return new PivotTableUpdateTransform<T,TKey,TResult,TResultKey>( new_state, added.Values.ToList(), removed.Values.ToList(), _key_map, _selector, _result_key, _key );
			}
		}
	}
}
