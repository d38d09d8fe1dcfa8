using System;
using System.Collections.Generic;

namespace briribex.collections {
    /// <summary>
    ///     A LIFO collection of items which also maintains an index of the members, and does not permit duplicates. The index
    ///     is used to quickly remove any item - the item is located as though it were in a list, then the list position
    ///     identifies it in the stack.
    /// </summary>
    /// <typeparam name="T">The type of item contained in the collection.</typeparam>
    internal class SetStack<T> : ISet<T> {
        /// <summary>
        ///     Map from the item to the version it was added to this SetStack at. Versions monotonically increase as items
        ///     are added to the SetStack.
        /// </summary>
        private readonly Dictionary<T, long> _index;

        /// <summary>
        /// The default comparer is passed on, so item equality always goes through the dictionary's
        /// comparer and never through the versioned entries.
        /// </summary>
        public SetStack() : this( EqualityComparer<T>.Default ) {}

        public SetStack( IEqualityComparer<T> comparer ) {
            _index = new Dictionary<T, long>( comparer );
        }

        /// <summary>
        ///     The underlying data structure containing the actual ordered items. The version assigned to each item added
        ///     to the SetStack is used for ordering, so that new items are always appended at the end.
        ///     Items are ordered by a monotonically increasing version that is determined when they are added.
        /// </summary>
        private readonly SortedList< VersionedValue > _stack =
            new SortedList< VersionedValue >( Comparer< VersionedValue >.Default );

        /// <summary>
        ///     The next version to be assigned.
        /// </summary>
        private long _version = long.MinValue;

        public int Count => _stack.Count;
        public bool IsReadOnly => false;

        /// <summary>
        /// Push moves an existing item to the top: it is removed, then added again with a fresh,
        /// higher version. Returns true only if the item was not already present.
        /// </summary>
        public bool Push( T item ) {
            var result = Remove( item );
            Add( item );
            return !result;
        }

        public T Pop() {
            if ( _stack.Count == 0 )
                throw new InvalidOperationException( "No elements to pop." );

            // The highest version sorts last, so the top of the stack is always the final list
            // entry.
            var result = _stack[ _stack.Count - 1 ].value;
            _stack.RemoveAt( _stack.Count - 1 );
            _index.Remove( result );
            return result;
        }

        public T Peek() {
            if ( _stack.Count == 0 )
                throw new InvalidOperationException( "No elements to peek." );

            return _stack[ _stack.Count - 1 ].value;
        }

        /// <inheritdoc cref="ISet{T}.Add"/>
        public bool Add( T item ) {
            if ( _index.ContainsKey( item ) )
                return false;

            // The index and the sorted list must get the same version; every removal rebuilds the
            // entry from the index's version to find it in the list by comparison.
            _index.Add( item, _version );
            _stack.Add( new VersionedValue( item, _version ) );
            // Versions start at long.MinValue and only increase, so new items always sort after
            // every existing one. Clear does not reset the counter.
            _version++;
            return true;
        }

        public void Clear() {
            _index.Clear();
            _stack.Clear();
        }

        public bool Contains( T item ) => _index.ContainsKey( item );

        public void CopyTo( T[] array, int arrayIndex ) {
            for ( var i = 0; i < _stack.Count; i += 1 )
                array[ arrayIndex + i ] = _stack[ i ].value;
        }

        /// <inheritdoc cref="ISet{T}.ExceptWith"/>
        public void ExceptWith( IEnumerable< T > other ) {
            foreach ( var item in other ) {
                // TryPopValue removes the index entry and yields its version in one step, so the
                // list entry can be found by version alone.
                if ( _index.TryPopValue( item, out var version ) )
                    _stack.Remove( new VersionedValue( item, version ) );
            }
        }

        public IEnumerator< T > GetEnumerator() {
            for ( var i = 0; i < _stack.Count; i++ )
                yield return _stack[ i ].value;
        }

        /// <inheritdoc cref="ISet{T}.IntersectWith"/>
        public void IntersectWith( IEnumerable< T > other ) {
            var marked = _mark_common( other );
            // Walk from the top down so that RemoveAt does not shift the positions of entries not
            // yet visited, which the marks refer to.
            for ( var i = _stack.Count - 1; i >= 0; i-- ) {
                if ( !marked.is_marked( i ) ) {
                    _index.Remove( _stack[ i ].value );
                    _stack.RemoveAt( i );
                }
            }
        }

        /// <inheritdoc cref="ISet{T}.IsProperSubsetOf"/>
        public bool IsProperSubsetOf( IEnumerable< T > other ) {
            // A proper subset needs every member of this set matched and at least one other item
            // unmatched.
            _mark_common( other,
                          out var num_marked,
                          out var num_unmarked );
            return num_marked == Count && num_unmarked > 0;
        }

        /// <inheritdoc cref="ISet{T}.IsProperSupersetOf"/>
        public bool IsProperSupersetOf( IEnumerable< T > other ) {
            _mark_common( other,
                          out var num_marked,
                          out var num_unmarked );
            // A proper superset needs some member left unmatched and nothing in other outside this
            // set.
            return num_marked < Count && num_unmarked == 0;
        }

        /// <inheritdoc cref="ISet{T}.IsSubsetOf"/>
        public bool IsSubsetOf( IEnumerable< T > other ) {
            _mark_common( other, out var num_marked, out _ );
            return num_marked == Count;
        }

        /// <inheritdoc cref="ISet{T}.IsSupersetOf"/>
        public bool IsSupersetOf( IEnumerable< T > other ) {
            _mark_common( other,
                          out var num_marked,
                          out var num_unmarked );
            // Every item of other was found here; repeats are not counted as unmatched by the
            // three-count overload.
            return num_unmarked == 0;
        }

        /// <inheritdoc cref="ISet{T}.Overlaps"/>
        public bool Overlaps( IEnumerable< T > other ) {
            foreach ( var item in other )
                if ( _index.ContainsKey( item ) )
                    return true;

            return false;
        }

        public bool Remove( T item ) {
            if ( !_index.TryPopValue( item, out var version ) )
                return false;

            _stack.Remove( new VersionedValue( item, version ) );
            return true;
        }

        /// <inheritdoc cref="ISet{T}.SetEquals"/>
        public bool SetEquals( IEnumerable< T > other ) {
            _mark_common( other,
                          out var num_marked,
                          out var num_unmarked );
            // Equal sets: every member matched and no extra items in other.
            return num_marked == Count && num_unmarked == 0;
        }

        /// <inheritdoc cref="ISet{T}.SymmetricExceptWith"/>
        public void SymmetricExceptWith( IEnumerable< T > other ) {
            // Duplicates in other are collapsed first; otherwise an item listed twice would be
            // removed and then added back.
            var _others = other as ISet< T > ?? new HashSet< T >( other );

            foreach ( var item in _others ) {
                if ( !Remove( item ) ) Add( item );
            }
        }

        /// <inheritdoc cref="ISet{T}.UnionWith"/>
        public void UnionWith( IEnumerable< T > other ) {
            foreach ( var item in other ) Add( item );
        }

        void ICollection< T >.Add( T item ) {
            Add( item );
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        /// <summary>
        ///     Tries to find the given value in the SetStack. The search uses the index.
        /// </summary>
        /// <param name="value">The value to search for.</param>
        /// <param name="i">The index of the value if it is found.</param>
        /// <returns>True if the value could be found, false otherwise.</returns>
        /// <exception cref="InvalidOperationException">
        ///     If the value is found in the index, but the tuple it forms with the
        ///     version can't be found in the SetStack - this condition indicates that the two data-structures are no longer
        ///     in sync, which shouldn't ever happen, but if it does it indicates a major flaw in the algorithm.
        /// </exception>
        private bool _find( T value, out int i ) {
            if ( _index.TryGetValue( value, out var version ) ) {
                // The search compares versions only, so the version from the index alone locates
                // the entry; the value in the probe plays no part.
                if ( !_stack.TryGetIndex( new VersionedValue( value, version ), out i ) )
                    throw new InvalidOperationException( "_stack is out of sync with _index." );

                return true;
            }

            i = -1;
            return false;
        }

        private BitMarker _mark_common( IEnumerable< T > other ) {
            var markers = new BitMarker( _stack.Count );

            foreach ( var item in other ) {
                if ( _find( item, out var index ) )
                    markers.mark( index );
            }

            return markers;
        }

        private BitMarker _mark_common( IEnumerable< T > other, out int num_marked, out int num_unmarked ) {
            num_marked = 0;
            num_unmarked = 0;

            var marker = new BitMarker( _stack.Count );
            foreach ( var item in other ) {
                // An item already marked is not counted again, so each member contributes to
                // num_marked at most once.
                if ( _find( item, out var index ) ) {
                    if ( !marker.is_marked( index ) ) {
                        marker.mark( index );
                        num_marked++;
                    }
                } else {
                    num_unmarked++;
                }
            }

            return marker;
        }

        /// <summary>
        ///     A value with a version.
        /// </summary>
        private struct VersionedValue : IComparable< VersionedValue > {
            public readonly T    value;
            public readonly long version;

            public VersionedValue( T value, long version ) {
                this.value   = value;
                this.version = version;
            }

            /// <summary>
            ///     Compares the versions of the two VersionedValues. The values are ignored.
            /// </summary>
            public int CompareTo( VersionedValue other ) {
                // Versions are unique per SetStack, so this ordering never ties between two live
                // entries.
                return version.CompareTo( other.version );
            }
        }

        private struct BitMarker {
            private const int _bits_per_byte = 8;

            private readonly byte[] _bytes;

            public BitMarker( int size ) {
                // Rounds up to whole bytes, e.g. 9 items need (9 + 7) / 8 = 2 bytes.
                _bytes = new byte[ ( size + _bits_per_byte - 1 ) / _bits_per_byte ];
            }

            public void mark( int i ) {
                // Bit i lives in byte i / 8 at bit i % 8, e.g. index 10 is bit 2 of byte 1.
                _bytes[ i / _bits_per_byte ] |= ( byte )( 1 << ( i % _bits_per_byte ) );
            }

            public bool is_marked( int i ) {
                return ( _bytes[ i / _bits_per_byte ] & ( byte )( 1 << ( i % _bits_per_byte ) ) ) != 0;
            }
        }
    }

    internal static class SetStackExtensions {
        public static bool TryPeek< T >( this SetStack< T > set_stack, out T result ) {
            if ( set_stack.Count > 0 ) {
                result = set_stack.Peek();
                return true;
            }

            result = default( T );
            return false;
        }

        public static bool TryPop< T >( this SetStack< T > set_stack, out T result ) {
            if ( set_stack.Count > 0 ) {
                result = set_stack.Pop();
                return true;
            }

            result = default( T );
            return false;
        }
    }
}
