/*
 * Groups elements into sets under keys. A dictionary maps each key to a hash set that also carries
 * its key. Callers can use it directly, enumerate it as a sequence of grouping sets, or treat it
 * as a read-only dictionary of element sequences. Keys are created on demand when elements are
 * added, and a key is dropped when removing an element leaves its set empty. The static helpers
 * build a map from a sequence. They can also report whether an add created a key or a remove
 * dropped one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using briribex.api.core;

namespace briribex.collections {
	using utils;

	/// <summary>
	/// The item at position i of this collection is always built from the model at position i of
	/// _sorted_items, and every change below keeps the two in step.
	/// </summary>
	internal class OperableCollection<T,TModel,TKey> : ObservableCollection<T> where TKey:IEquatable<TKey> {
		readonly Func<TModel,TKey,T>		_factory;
		readonly Func<TModel,TKey>			_key;
		readonly IEqualityComparer<TModel>	_eq_comparer;
		/// <summary>
		/// Holds only the models that pass the current filter, in comparer order.
		/// </summary>
		SortedList<TModel>					_sorted_items;
		Func<TModel,bool>					_filter;
		IComparer<TModel>					_comparer;
		/// <summary>
		/// Latest complete table state, unfiltered, keyed by model key; rebuilds after a filter
		/// change or reset read from here rather than from _sorted_items.
		/// </summary>
		IReadOnlyDictionary<TKey,TModel>	_map=DictionaryHelper.empty<TKey,TModel>( );

		public OperableCollection( Func<TModel,TKey,T> factory, Func<TModel,TKey> key, IComparer<TModel> comparer ) {
			_factory		=factory;
			_key			=key;
			// Models count as equal when their keys match, so the diff in _reset matches entries
			// by key rather than by full value.
			_eq_comparer	=EqualityComparer.Create<TModel,TKey>( key );
			_comparer		=comparer;
			_sorted_items	=new SortedList<TModel>( comparer ?? throw new ArgumentNullException( nameof(comparer) ) );
        }

		public IComparer<TModel>
		comparer { get => _comparer; set => _set_comparer( value ); }

		public Func<TModel,bool>
		filter { get => _filter; set => _set_filter( value ); }

		public void
		reset( IComparer<TModel> comparer, Func<TModel,bool> filter ) {
			_filter	  =filter;
			_comparer =comparer;
			// Unlike the comparer setter, this replaces comparer and filter together and rebuilds
			// once from the full state, giving a single diff instead of two.
			_reset( new SortedList<TModel>( filter==null ? _map.Values : _map.Values.Where( filter ), comparer ) );
		}

		public void
		update( TableUpdate<TModel,TKey> table ) {
			_map	  =table.state;
		
			IEnumerable<TModel> add, remove;
			// A changed model is removed under its old value and added again under its new value,
			// so it moves if its sort position changed and disappears or appears if the change
			// crosses the filter.
			if ( filter==null ) {
			//	update sorted list (TableUpdate added and changed are unfiltered)
				add		=table.added.Concat( table.changed );
				remove	=table.removed.Concat( table.changes.Select( ch => ch.Old ) );
			} else {
			//	update sorted list (TableUpdate added and changed are unfiltered)
				add		=table.added.Where( filter ).Concat( table.changed.Where( filter ) );
				remove	=table.removed.Where( filter ).Concat( table.changes.Select( ch => ch.Old ).Where( filter ) );
			}

			// Removals run before additions so the old version of a changed model leaves before
			// the new one is placed. The index the sorted list reports is also the matching index
			// in this collection.
			foreach ( var m in remove ) {
				_sorted_items.Remove( m, out var idx );
				RemoveAt( idx.Value );
			}
			foreach ( var m in add ) {
				_sorted_items.Add( m, out var idx );
				Insert( idx, _factory( m, _key( m ) ) );
			}
		}

		void _set_comparer( IComparer<TModel> new_comp ) {
			_comparer=new_comp ?? throw new ArgumentNullException( nameof(new_comp) );
			// Re-sorts only the models already shown, so the filter is not re-applied here.
			_reset( new SortedList<TModel>( _sorted_items, new_comp ) );
		}

		void _set_filter( Func<TModel,bool> filter ) {
			_filter	  =filter;
			_reset( new SortedList<TModel>( filter==null ? _map.Values : _map.Values.Where( filter ), comparer ) );
		}

		void _reset( SortedList<TModel> new_sorted_items ) {
			// The diff must be taken before _sorted_items is replaced, because it compares the old
			// order with the new one; apply_diff then edits this collection, building items with
			// the factory for models it inserts.
			var item_diff   =utils.Diff.diff( _sorted_items, new_sorted_items, _eq_comparer ).ToList( );
			_sorted_items   =new_sorted_items;
			utils.Diff.apply_diff( this, _sorted_items, item_diff, m => _factory( m, _key( m ) ) );
		}
	}
	static class ReadOnlyListSubRangeWrapper {
		public static IReadOnlyList<T> Create<T>( IReadOnlyList<T> source, int start, int length ) => new ReadOnlyListSubRangeWrapper<T>( source, start, length );
	}
	internal class ReadOnlyListSubRangeWrapper<T> : IReadOnlyList<T> {
		readonly IReadOnlyList<T>	_source;
		readonly int				_start;
		readonly int				_length;

		public
		ReadOnlyListSubRangeWrapper( IReadOnlyList<T> source, int start, int length ) {
			_source	 =source ?? throw new ArgumentNullException( nameof(source) );
			_start   =start  >=0 ? start  : throw pelvario.utils.ExceptionBuilder.ArgumentOutOfRange.lt_zero( nameof(start) );
			_length  =length >=0 ? length : throw pelvario.utils.ExceptionBuilder.ArgumentOutOfRange.lt_zero( nameof(length) );
		}
		public T		this[ int index ] => _source[ _start+index ];
		/// <summary>
		/// Clamps to the source: with 10 source items, start 8 and length 5 gives min(2,5)=2; start
		/// 12 gives 0.
		/// </summary>
		public int		Count => _start < _source.Count ? Math.Min( _source.Count-_start, _length ) : 0;

		public
		IEnumerator<T>
		GetEnumerator( ) {
			// Count is re-read on every step, so enumeration follows the source's current size.
			for ( int i=0; i < Count; i++ ) yield return _source[ _start+i ];
        }

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator( ) => GetEnumerator( );
	}
}
