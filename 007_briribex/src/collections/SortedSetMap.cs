using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace briribex.collections {
    /// <summary>
    ///     A SortedSetMap is a sorted array of (unique) keys, and an associated
    ///     set of unique values pointing at each key. This structure is useful for sorting objects into groups, or
    ///     creating dictionaries that map to sets.
    /// </summary>
    /// <typeparam name="TKey">The type of the keys in the map.</typeparam>
    /// <typeparam name="TValue">The type of the values in the map. May or may not be sorted.</typeparam>
    internal class SortedSetMap< TKey, TValue > : IEnumerable< IGroupingSet< TKey, TValue > >, ICollection {
        /// <summary>
        ///     A set of values tied to a single key in a SortedSetMap.
        /// </summary>
        private class InternalGroupSet : HashSet< TValue >, IGroupingSet< TKey, TValue > {
            public InternalGroupSet( TKey key, IEqualityComparer< TValue > comparer ) : base( comparer ) {
                Key = key;
            }

            public InternalGroupSet( TKey key, IEnumerable< TValue > values, IEqualityComparer< TValue > comparer )
                : base( values, comparer ) {
                Key = key;
            }

            public TKey Key { get; }
        }

        public SortedSetMap( int capacity = 4 ) :
            this( Comparer< TKey >.Default, EqualityComparer< TValue >.Default, capacity ) { }

        public SortedSetMap( IComparer< TKey > key_comparer, IEqualityComparer< TValue > value_eq_comparer,
                             int capacity = 4 ) {
            _key_comparer    = key_comparer;
            _value_eq_comparer = value_eq_comparer;
            _key_values      = new InternalGroupSet[ capacity ];
        }

        public int Count => _count;
        public bool IsReadOnly => false;
        public object SyncRoot => null;
        public bool IsSynchronized => false;

        public IEnumerator< IGroupingSet< TKey, TValue > > GetEnumerator() {
            int i = 0;
            while ( i < _count ) {
                yield return _key_values[ i ];
                ++i;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        public void CopyTo( Array array, int index ) {
            Array.Copy( _key_values, 0, array, index, _count );
        }

        public void add( TKey key, TValue value ) {
            var key_pos = _binary_search( key );
            if ( key_pos < 0 ) {
                key_pos = ~key_pos;
                // The count is raised before the shift so that _count - key_pos covers the
                // existing tail, which now ends at old count.
                ++_count;
                // Expands while one spare slot remains, so the shift into key_pos + 1 stays in
                // range.
                if ( _count + 1 >= _key_values.Length )
                    _expand();

                Array.Copy( _key_values, key_pos, _key_values, key_pos + 1, _count - key_pos );

                _key_values[ key_pos ] = new InternalGroupSet( key,
                                                               _value_eq_comparer ) {
                    value
                };
            } else {
                _key_values[ key_pos ].Add( value );
            }
        }

        /// <summary>
        ///     Removes the given value, and the key it is associated with if it is the only value with that key.
        /// </summary>
        /// <param name="key">The key whose value set should contain the given value.</param>
        /// <param name="value">The value to remove.</param>
        /// <returns>True if the item existed within the map. False if it did not.</returns>
        public bool remove( TKey key, TValue value ) {
            var key_pos = _binary_search( key );
            if ( key_pos < 0 || key_pos > _count )
                return false;

            var value_set = _key_values[ key_pos ];
            if ( value_set.Remove( value ) ) {
                if ( value_set.Count == 0 ) {
                    --_count;
                    // An emptied value set is dropped together with its key so no key ever maps to
                    // an empty set.
                    Array.Copy( _key_values, key_pos + 1, _key_values, key_pos, _count - key_pos );
                }

                return true;
            }

            return false;
        }

        /// <summary>
        ///     Removes the given key and its entire value set from the map.
        /// </summary>
        /// <param name="key">The key whose value set should be removed.</param>
        /// <returns>True if the item existed within the map. False if it did not.</returns>
        public bool remove( TKey key ) {
            var key_pos = _binary_search( key );
            if ( key_pos >= 0 && key_pos <= _count ) {
                --_count;
                // The last slot keeps its old reference after the shift; it lies beyond _count and
                // is never read.
                Array.Copy( _key_values, key_pos + 1, _key_values, key_pos, _count - key_pos );
                return true;
            }

            return false;
        }

        public bool contains_key( TKey key ) {
            var key_pos = _binary_search( key );
            return key_pos >= 0;
        }

        public ISet< TValue > this[ TKey key ] {
            get {
                var key_pos = _binary_search( key );
                if ( key_pos < 0 )
                    throw new KeyNotFoundException();
                // The live set is returned, so changes through it alter the map directly.
                return _key_values[ key_pos ];
            }
        }

        public IGroupingSet< TKey, TValue > at_index( int index ) {
            return _key_values[ index ];
        }

        private int _binary_search( TKey key ) {
            var lo      = 0;
            var hi      = _count - 1;
            var result  = 0;
            var key_pos = 0;
            while ( lo <= hi ) {
                // Midpoint written as lo + half the span so the sum cannot overflow.
                key_pos = lo + ( ( hi - lo ) >> 1 );
                result  = _key_comparer.Compare( _key_values[ key_pos ].Key, key );
                if ( result == 0 )
                    return key_pos;
                if ( result < 0 )
                    lo = key_pos + 1;
                else
                    hi = key_pos - 1;
            }

            // Not found gives the complement of the insertion point, always negative, as
            // Array.BinarySearch does.
            return ~lo;
        }

        private void _expand() {
            var new_key_values = new InternalGroupSet[ Math.Max( _key_values.Length * 2, _count + 2 ) ];
            Array.Copy( _key_values, new_key_values, _key_values.Length );
            _key_values = new_key_values;
        }

        private readonly IComparer< TKey > _key_comparer;
        private readonly IEqualityComparer< TValue > _value_eq_comparer;

        private InternalGroupSet[] _key_values;
        private int _count;
    }
}
