/*
 * Keeps items ordered by the supplied comparer in a growable array whose first _size slots are
 * live. Add and Remove find positions by binary search over that prefix and shift the tail with
 * Array.Copy, while indexing and enumeration read the prefix in ascending order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace briribex.collections {
    public class SortedList< T > : IEnumerable< T >, IReadOnlyList< T > {
        /// <summary>
        /// Slots 0 to _size-1 hold the ordered items; later slots are spare capacity.
        /// </summary>
        private T[] _items;
        private int _size;
        private readonly IComparer< T > _comparer;

        public SortedList( IComparer< T > comparer ) {
            _comparer = comparer;
            _items    = new T[ 4 ];
            _size     = 0;
        }

        public SortedList( IEnumerable< T > items, IComparer< T > comparer ) {
            _comparer       = comparer;
            // Capacity starts at the item count, at least one, so building from a sequence usually
            // needs no growth.
            var initial_cap = Math.Max( items.Count(), 1 );
            _items          = new T[ initial_cap ];

            foreach ( var item in items )
                Add( item );
        }

        public int Count => _size;

        private bool Contains( T item ) {
            return BinarySearch( item ) >= 0;
        }

        public void Add( T item ) {
            Add( item, out _ );
        }

        public void Add( T item, out int new_pos ) {
            new_pos = BinarySearch( item );
            // Growing before the shift keeps the one-slot move of the tail inside the array.
            if ( _size + 1 >= _items.Length )
                Expand();

            // A miss returns the complement of the insertion point, so -3 becomes 2; a hit inserts
            // at the matched index, next to the equal item.
            if ( new_pos < 0 ) new_pos = ~new_pos;
            // With size 3 and new_pos 1, items 1..2 move to 2..3, freeing slot 1.
            Array.Copy( _items, new_pos, _items, new_pos + 1, _size - new_pos );
            _items[ new_pos ] = item;
            _size += 1;
        }

        public bool Remove( T item ) {
            Remove( item, out var old_pos );
            return old_pos.HasValue;
        }

        public void Remove( T item, out int? old_pos ) {
            var pos = BinarySearch( item );
            if ( pos < 0 || pos > _size ) {
                old_pos = null;
                return;
            }

            old_pos = pos;
            _size -= 1;
            Array.Copy( _items, pos + 1, _items, pos, _size - pos );
            // Resetting the vacated slot drops the array's reference to the removed item.
            _items[ _size ] = default( T );
        }

        public void RemoveAt( int index ) {
            if ( index >= _size )
                throw new IndexOutOfRangeException();
            _size -= 1;
            Array.Copy( _items, index + 1, _items, index, _size - index );
            _items[ _size ] = default( T );
        }

        public void Clear() {
            Array.Clear( _items, 0, _items.Length );
            _size = 0;
        }

        public bool TryGetIndex( T item, out int result ) {
            result = BinarySearch( item );
            return result >= 0;
        }

        public T this[ int index ] => _items[ index ];

        private void Expand() {
            // Doubling capacity, copying only the live prefix.
            var n = new T[ _items.Length * 2 ];
            Array.Copy( _items, n, _size );
            _items = n;
        }

        private int BinarySearch( T item ) {
            // Searching only the live prefix keeps spare default slots out of comparisons.
            return Array.BinarySearch( _items, 0, _size, item, _comparer );
        }

        public IEnumerator<T> GetEnumerator() {
            int i = 0;
            while ( i < _size ) {
                yield return _items[ i ];
                ++i;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }
}
