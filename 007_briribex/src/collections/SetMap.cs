/*
 * Groups elements into sets under keys, keeping a dictionary from key to a hash set that also
 * carries its key. It can be used directly, enumerated as grouping sets, or treated as a read-only
 * dictionary of element sequences. Keys appear on demand when elements are added and vanish when a
 * remove empties their set. The static helpers build a map from a sequence and report whether an
 * add created a key or a remove dropped one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace briribex.collections {
	public class SetMap<TKey,TElement> : IEnumerable<IGroupingSet<TKey,TElement>>, ICollection, IReadOnlyDictionary<TKey,IEnumerable<TElement>> {
		readonly IEqualityComparer<TKey>		_key_comparer;
		readonly IEqualityComparer<TElement>	_element_comparer;
		/// <summary>
		/// Each value is the live set for its key; returned sets are not copies, so changes made
		/// through them change the map.
		/// </summary>
		readonly Dictionary<TKey,InternalGroupSet>
												_dictionary;

		public SetMap( ) : this( EqualityComparer<TKey>.Default ) { }
		public SetMap( IEqualityComparer<TKey> key_comparer )
			: this( key_comparer, EqualityComparer<TElement>.Default ) {
		}
		public SetMap( IEqualityComparer<TKey> key_comparer, IEqualityComparer<TElement> element_comparer )
			: this( new Dictionary<TKey,InternalGroupSet>( key_comparer ), key_comparer, element_comparer ) {
        }
		SetMap( Dictionary<TKey,InternalGroupSet> dictionary, IEqualityComparer<TKey> key_comparer, IEqualityComparer<TElement> element_comparer ) {
			_dictionary		 =dictionary;
			_key_comparer	 =key_comparer;
			_element_comparer=element_comparer;
		}
		public int                    Count                   => _dictionary.Count;
		public Object                 SyncRoot                => null;
		public bool                   IsSynchronized          => false;

		public IEnumerable<TKey>                Keys => _dictionary.Keys;
		public IEnumerable<IEnumerable<TElement>>
												Values => _dictionary.Values;
		/// <summary>
		/// Like the public indexer, this throws for a missing key because it reads the dictionary
		/// indexer directly.
		/// </summary>
		IEnumerable<TElement> IReadOnlyDictionary<TKey,IEnumerable<TElement>>.this[ TKey key ] => _dictionary[key];

		public ISet<TElement>  this[ TKey key ]	=> _dictionary[key];

		/// <summary>
		/// Copies the dictionary's key/set entries, not the individual elements.
		/// </summary>
		public void						CopyTo( Array array, int index ) => ((ICollection)_dictionary).CopyTo( array, index );

		public IEnumerator<IGroupingSet<TKey,TElement>>
										GetEnumerator( ) => (IEnumerator<IGroupingSet<TKey,TElement>>)_dictionary.Values.GetEnumerator( );

		IEnumerator IEnumerable.GetEnumerator( ) => GetEnumerator( );

		public bool
		add( TKey key, TElement value ) {
			// Returns true only when the element was not already in the key's set; a new key is
			// created even when that is false.
			if ( !_dictionary.TryGetValue( key, out var set ) ) _dictionary.Add( key, set=new InternalGroupSet( key, _element_comparer ) );
			return set.Add( value );
		}
		public void
		add( TKey key, IEnumerable<TElement> values ) {
			if ( !_dictionary.TryGetValue( key, out var set ) ) _dictionary.Add( key, set=new InternalGroupSet( key, _element_comparer ) );
			set.AddRange( values );
		}
		public bool
		add( TKey key, out ISet<TElement>  values ) {
			// Returns true when the key was new, handing back its empty set; the empty set stays
			// in the map until something removes the key.
			if ( !_dictionary.TryGetValue( key, out var set ) ) { _dictionary.Add( key, set=new InternalGroupSet( key, _element_comparer ) ); values=set; return true; }
			values=set; return false;
		}
		public bool
		set( TKey key, TElement value ) {
			// When an equal element is already present, it is removed and added again so the
			// stored instance becomes the one passed in, and the result is false. A new key or new
			// element returns true.
			if ( !_dictionary.TryGetValue( key, out var set ) ) _dictionary[ key ]=set=new InternalGroupSet( key, _element_comparer );
			else if ( set.Remove( value ) ) { set.Add( value ); return false; }
			set.Add( value );
			return true;
		}
		public bool
		remove( TKey key, TElement value ) {
			if ( _dictionary.TryGetValue( key, out var set ) ) {
				var r=set.Remove( value );
				// The key is dropped whenever its set ends up empty, even if the value was absent,
				// for example after add with out left an empty set.
				if ( set.Count==0 ) _dictionary.Remove( key );
				return r;
			}
			return false;
		}

		public bool
		remove( TKey key ) => _dictionary.Remove( key );

		public void
		clear( ) => _dictionary.Clear( );

		public bool
		try_pop( TKey key, out ISet<TElement> value ) {
			// The returned set is detached from the map but stays usable.
			if ( try_lookup( key, out value ) ) { remove( key ); return true; }
			return false;
		}

		public bool
		try_lookup( TKey key, out ISet<TElement>  value ) {
			if ( _dictionary.TryGetValue( key, out var set ) ) { value=set; return true; }
			value=null; return false;
		}

		public SetMap<TKey,TResult>
		convert<TResult>( Func<TElement,TResult> selector ) => convert<TResult>( selector, EqualityComparer<TResult>.Default );

		public SetMap<TKey,TResult>
		convert<TResult>( Func<TElement,TResult> selector, IEqualityComparer<TResult> result_comparer )
			=> new SetMap<TKey,TResult>( _dictionary.ToDictionary( kv => kv.Key, kv => new SetMap<TKey,TResult>.InternalGroupSet( kv.Key, kv.Value.Select( selector ), result_comparer ), _key_comparer ), _key_comparer, result_comparer );

		public SetMap<TKey,TElement>
		clone( ) => new SetMap<TKey,TElement>( _dictionary.ToDictionary( kv => kv.Key, kv => new InternalGroupSet( kv.Key, kv.Value, _element_comparer ), _key_comparer ), _key_comparer, _element_comparer );

		public bool                         ContainsKey( TKey key )                           => _dictionary.ContainsKey( key );
		public bool                         TryGetValue( TKey key, out IEnumerable<TElement> value ) {
			if ( _dictionary.TryGetValue( key, out var set ) ) { value=set; return true; }
			value=null;
			return false;
		}

		IEnumerator<KeyValuePair<TKey,IEnumerable<TElement>>> IEnumerable<KeyValuePair<TKey,IEnumerable<TElement>>>.GetEnumerator( ) {
			foreach ( var kv in _dictionary ) yield return new KeyValuePair<TKey,IEnumerable<TElement>>( kv.Key, kv.Value );
		}

		/// <summary>
		/// A hash set that remembers its key, so the values can be enumerated directly as grouping
		/// sets.
		/// </summary>
		class InternalGroupSet : HashSet<TElement>, IGroupingSet<TKey,TElement> {
			public TKey Key { get; }

			public InternalGroupSet( TKey key, IEqualityComparer<TElement> comparer )
				: base( comparer ) {
				Key=key;
			}
			public InternalGroupSet( TKey key, IEnumerable<TElement> values, IEqualityComparer<TElement> comparer )
				: base( values, comparer ) {
				Key=key;
			}
		}
	}
	public static class SetMap
	{
		public static SetMap<TKey,TValue> create<TKey,TElement,TValue>( IEnumerable<TElement> source, Func<TElement,TKey> key_selector, Func<TElement,TValue> value_selector )
			=> create( source, key_selector, value_selector, EqualityComparer<TKey>.Default, EqualityComparer<TValue>.Default );

		public static SetMap<TKey,TValue>
		create<TKey,TElement,TValue>( IEnumerable<TElement> source, Func<TElement,TKey> key_selector, Func<TElement,TValue> value_selector,
									  IEqualityComparer<TKey> key_comparer, IEqualityComparer<TValue> value_comparer) {
			var r=new SetMap<TKey,TValue>( key_comparer, value_comparer );
			foreach ( var e in source ) r.add( key_selector( e ), value_selector( e ) );
			return r;
		}

		public static bool
		removes_key<TKey,TElement>( this SetMap<TKey,TElement> set_map, TKey key, TElement element ) {
			var n=set_map.Count;
			// True only when the element was removed and that emptied its set, dropping the key.
			return set_map.remove( key, element ) && set_map.Count<n;
		}
		public static bool
		adds_key<TKey,TElement>( this SetMap<TKey,TElement> set_map, TKey key, TElement element ) {
			var n=set_map.Count;
			// True only when the element was added under a key that did not exist before the call.
			return set_map.add( key, element ) && set_map.Count>n;
		}
	}
}
