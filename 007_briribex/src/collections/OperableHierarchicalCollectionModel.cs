/*
 * Keeps rows in a sorted parent/child tree and presents them as a flat, optionally filtered list
 * for display. Updates remove, change and insert rows in the tree, then recompute each visible
 * row's depth and whether it has children. The rows property walks root nodes depth first and
 * descends only into expanded rows. With a filter set, the root nodes come from a filtered,
 * re-sorted copy of the tree. That copy is cached until the filter, comparer or data changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace briribex.collections {
	internal class OperableHierarchicalCollectionModel<TRow,T,TKey>
	where TRow:IHierarchicalRow<T>
	where TKey:IEquatable<TKey>
	{
		readonly Func<T,TRow>								_row_factory;
		readonly Func<T,TKey>								_key;
		SortedTree<TRow,TKey>								_tree;
		IComparer<TRow>										_comparer;
		Func<TRow,bool>										_filter;
		/// <summary>
		/// Filtered and sorted root nodes, or null when stale; _root_nodes rebuilds it on demand.
		/// </summary>
		List<INode<TRow>>									_cached_filtered=new List<INode<TRow>>( );

		public OperableHierarchicalCollectionModel( Func<T,TRow> row_factory, Func<T,TKey> key, Func<T,TKey> parent_key, TKey no_parent_key, IComparer<TRow> comparer ) {
			_row_factory	=row_factory;
			_tree			=new SortedTree<TRow,TKey>( _comparer=comparer, el=>key(el.value), el=>parent_key(el.value), no_parent_key, null );
			_key			=key;
        }
		public IComparer<TRow> comparer {
			get => _comparer;
			// Resort returns a new tree ordered by the new comparer; the filtered cache is cleared
			// because its order came from the old comparer.
			set { _tree=_tree.Resort( _comparer=value ); _cached_filtered=null; }
		}
		public Func<TRow,bool> filter {
			get => _filter;
			set { _filter=value; _cached_filtered=null; _refresh_hierarchical_props( ); }
		}
		public IEnumerable<TRow> rows => _root_nodes.SelectMany( hs );
		/// <summary>
		/// Counts rows successfully inserted into the tree minus rows removed, regardless of the
		/// filter or expansion state.
		/// </summary>
		public int				total_row_count { get; private set; }

		IEnumerable<INode<TRow>> _root_nodes {
			get {
				if ( _filter!=null ) {
					var r=_cached_filtered ??
						(_cached_filtered=_tree.RootNodes.filtered( _filter ).sorted_hard( _comparer ));
					return r;
				} else
					return _tree.RootNodes;
			}
		}

		public void	collapse_row( TKey key ) => _toggle_is_expanded( key, false );
		public void	collapse_all( )			 => _toggle_is_expanded( false );
		public void	expand_row( TKey key )	 => _toggle_is_expanded( key, true );
		public void	expand_all( )			 => _toggle_is_expanded( true );

		public bool		try_get_row( TKey key, out TRow row ) {
			if ( _tree.TryGetNode( key, out var node ) ) { row=node.value; return true; } row=default(TRow); return false;
        }
		public TRow get_parent( TKey key ) {
			return try_get_row( key, out var row ) ? _tree.GetParent( row ).value : default(TRow);
		}
		public IEnumerable<TRow>
		get_descendent_rows( TKey key ) {
			if ( _tree.TryGetNode( key, out var node ) ) {
				yield return node.value;
				foreach ( var r in node.inner_values( ) ) yield return r;
            }
        }

		public void
		update( IEnumerable<T> added, IEnumerable<T> changed, IEnumerable<TKey> removed ) {
			// Removals come first and insertions last. Changed values are pushed into the existing
			// rows in place: the callback returns the same row instance.
			foreach ( var key in removed ) {
				if ( _tree.Remove( key ) ) total_row_count--;
			} foreach ( var v in changed ) {
				_tree.TryReplace( _key( v ), r => { r.on_value_changed( v ); return r; } );
			} foreach ( var v in added ) {
				if ( _tree.Insert( _row_factory(v) ) ) total_row_count++;
			}
			_cached_filtered=null;
			_refresh_hierarchical_props( );
		}

		/// <summary>
		/// Depth starts at 0 for root nodes and grows by one per level. A row becomes a parent
		/// exactly when its node has at least one child in the current (possibly filtered) view.
		/// Callbacks fire only when a value actually differs.
		/// </summary>
		void _refresh_hierarchical_props( ) {
			void impl( INode<TRow> n, int depth_level ) {
				if ( n.value.depth_level!=depth_level ) n.value.on_depth_level_changed( depth_level );
				using ( var e=n.inner.GetEnumerator( ) ) {
					if ( e.MoveNext( ) ) {
						if ( !n.value.is_parent ) n.value.on_is_parent_changed( true );
						++depth_level;
						do impl( e.Current, depth_level ); while ( e.MoveNext( ) );
                    } else {
						if ( n.value.is_parent ) n.value.on_is_parent_changed( false );
                    }
                }
            }
			foreach ( var n in _root_nodes ) impl( n, 0 );
        }

		void _toggle_is_expanded( TKey key, bool is_expanded ) {
			_tree.TryReplace( key, r => { if ( r.is_expanded!=is_expanded ) r.on_is_expanded_changed( is_expanded ); return r; } );
		}
		void _toggle_is_expanded( bool is_expanded ) {
			foreach ( var r in _tree ) if ( r.is_expanded!=is_expanded ) r.on_is_expanded_changed( is_expanded );
        }
		T _value_selector( TRow row )
			=> row.value;
		/// <summary>
		/// Yields a row and then, if it is expanded, its descendants in order: with A expanded
		/// holding B, and B collapsed holding C, the result is A, B.
		/// </summary>
		internal static IEnumerable<TRow> hs( INode<TRow> n ) { yield return n.value; if ( n.value.is_expanded ) foreach ( var c in n.inner.SelectMany( hs ) ) yield return c; }
    }
}
