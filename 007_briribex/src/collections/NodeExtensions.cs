using System.Collections.Generic;
using System.Linq;
using briribex.utils;

namespace briribex.collections {
    public static class NodeExtensions {
#region Node Extensions

        /// <summary>
        /// This method recursively traverses the inner of a node, yielding the values in <pre>node<pre>'s
        /// inner.
        /// </summary>
        /// <typeparam name="T"> The value type of the <c>INode<T></c> classes</typeparam>
        /// <param name="node"> The node to traverse the inner from</param>
        /// <returns> An IEnumerable over <pre>node</pre>'s inner's values</returns>
        public static IEnumerable< T > inner_values< T >( this INode< T > node ) {
            foreach ( var child in node.inner ) {
                yield return child.value;
                // Depth-first pre-order: each child's value comes before the values nested under
                // it.
                foreach ( var inner_child in child.inner_values() ) yield return inner_child;
            }
        }

        /// <summary>
        /// This is an extension method on any IEnumerable of INodes. It adjusts the given list of nodes
        /// to only include those values which satisfy the supplied filter, and replaces all the other
        /// nodes with their filtered inner.
        /// </summary>
        /// <param name="root_nodes"> The list of nodes to traverse and filter</param>
        /// <param name="filter"> The method used to filter nodes</param>
        /// <returns> An IEnumerable of nodes who've had their inner filtered by the given method</returns>
        public static IEnumerable< INode< T > > filtered< T >( this IEnumerable< INode< T > > root_nodes,
                                                               System.Func< T, bool >        filter ) {
            foreach ( var node in root_nodes ) {
                if ( filter( node.value ) ) {
                    // Matching nodes are rebuilt with filtered inner, which is lazy and
                    // re-evaluated on each enumeration.
                    yield return new Node< T >( node.value, node.inner.filtered( filter ) );
                } else {
                    // A rejected node is dropped but its matching descendants are lifted up into
                    // its place.
                    foreach ( var child_node in node.inner.filtered( filter ) ) yield return child_node;
                }
            }
        }

        /// <summary>
        /// The simple node class, which stores a value and and IEnumerable of its inner
        /// </summary>
        /// <typeparam name="T"> The type of value this node contains</typeparam>
        private struct Node< T > : INode< T > {
            /// <summary>
            /// Initialize with a value (which shouldn't ever be null), and a IEnumerable of types
            /// Node<T>
            /// </summary>
            public Node( T value, IEnumerable< INode< T > > inner ) {
                this.value = value;
                this.inner = inner;
            }

            /// <summary>
            /// The value this node contains in its inner, and is reported to callers in
            /// other parts of the program
            /// </summary>
            public T value { get; }

            /// <summary>
            /// The inner that hang off of this node.
            /// </summary>
            public IEnumerable< INode< T > > inner { get; }
        }

        /// <summary>
        /// Recursively traverse the list of given nodes, and return a list where each of the nodes is sorted
        /// internally.
        /// </summary>
        public static List< INode< T > > sorted_hard< T >( this IEnumerable< INode< T > > root_nodes,
                                                           IComparer< T >                 comparer ) {
            var node_comp  = CompareUtils.wrap< T, INode< T > >( comparer, n => n.value );
            // Children are sorted first through sorted_inner, then this top level is sorted with
            // the same comparer.
            var new_inner_ = new List< INode< T > >( root_nodes.sorted_inner( node_comp ) );
            new_inner_.Sort( node_comp );
            return new_inner_;
        }

        /// <summary>
        /// Generic utility method create a sorted list of nodes.
        /// </summary>
        private static IEnumerable< INode< T > > sorted_inner< T >( this IEnumerable< INode< T > > nodes,
                                                                    IComparer< INode< T > >        node_comp ) {
            foreach ( var node in nodes ) {
                // Each level's inner is copied into a List, so the result no longer depends on the
                // source nodes' enumerables.
                var new_inner = new List< INode< T > >( node.inner.sorted_inner( node_comp ) );
                new_inner.Sort( node_comp );
                yield return new Node< T >( node.value,
                                            new_inner );
            }
        }

        #endregion
    }
}
