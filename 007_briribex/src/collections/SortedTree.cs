/*
 * Maintains a forest of items linked by an id key and a parent key, with each level of siblings
 * kept in a comparer-ordered list. Every node is reachable by id through _index. A node whose
 * parent is the root key sits in _tree, and one whose parent is indexed sits in that parent's
 * children. One whose parent is absent is parked in _nursery under the missing key and also listed
 * in _tree, so it still enumerates. Insert adopts parked nodes when their parent arrives, Remove
 * parks a removed node's children, and _replace moves a node whose new value names another parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Immutable;

namespace briribex.collections
{
    // maintains a sorted tree structure with multiple roots
    public class SortedTree<T, TKey> : IEnumerable<T> where TKey : IEquatable<TKey>
    {
        /// <summary>
        /// Orders nodes by their values using the caller's comparer; every sibling list and nursery
        /// list is built with it.
        /// </summary>
        readonly IComparer<Node> _comparer;
        readonly Func<T, TKey> id;
        readonly Func<T, TKey> parent;
        /// <summary>
        /// Items whose parent key equals this value are roots; the short constructor uses
        /// default(TKey).
        /// </summary>
        readonly TKey _root_id;

        /// <summary>
        /// Holds the root nodes and also every parked orphan, which stays here until its parent is
        /// inserted.
        /// </summary>
        SortedList<Node> _tree;  // sorted trees of end-nodes
        Dictionary<TKey, Node> _index  // quick access by id
            = new Dictionary<TKey, Node>();
        /// <summary>
        /// Keyed by the missing parent's id. Every node in these lists is also in _tree.
        /// </summary>
        Dictionary<TKey, SortedList<Node>> _nursery  // parking spot for nodes with unknown (yet) parent
            = new Dictionary<TKey, SortedList<Node>>();

        public SortedTree(IComparer<T> comparer, Func<T, TKey> fnid, Func<T, TKey> fnparent, IEnumerable<T> items = null)
            : this(comparer, fnid, fnparent, default, items) { }

        public SortedTree(IComparer<T> comparer, Func<T, TKey> fnid, Func<T, TKey> fnparent, TKey root_id, IEnumerable<T> items = null)
        {
            // Wraps the item comparer so that nodes, whose values can change, sort by their
            // current value.
            _comparer = Comparer<Node>.Create((l, r) => comparer.Compare(l.value, r.value));
            id = fnid;
            parent = fnparent;

            _tree = new SortedList<Node>(_comparer);
            _root_id = root_id;

            // Reset clears the tree first, so construction and later reloads share one loading
            // path.
            Reset(items);
        }

        public IEnumerable<INode<T>> RootNodes { get { return _tree; } }

        // returns true if the item was added
        // returns false if the values was already contained and got replaced, replacing children relationships
        public bool Insert(T item, out IEnumerable<T> children)
        {
            bool a = Insert(item);
            // Read lazily from the inserted node's direct children, which include any orphans it
            // has just adopted.
            children = EnumerateInnerNodes(item).Select(n => n.value);
            return a;
        }

        // returns true if the item was added
        // returns false if the values was already contained and got replaced, replacing children relationships
        public bool Insert(T item)
        {
            TKey h = id(item);
            Node node;

            // An existing id turns the insert into a replacement, which may also move the node
            // under a different parent.
            if (_index.TryGetValue(h, out node)) // it's a replace operation
            {
                _replace(node, item);
                return false;
            }

            SortedList<Node> nurse;
            TKey pk;

            // Orphans parked under this id become the new node's children. The nursery list object
            // itself is reused as the children list, so it keeps the shared comparer.
            if (_nursery.TryPopValue(h, out nurse))
            {
                foreach (Node child in nurse)
                    _assert_remove(_tree, child); // take in all orphans, remove them from the tree

                node = new Node(item, nurse);
            }
            else
                node = new Node(item, _comparer);

            pk = parent(item);
            // Placement rule shared with Reset and _replace: root key goes to _tree, an indexed
            // parent takes the node as a child, and anything else is parked.
            if (EqualityComparer<TKey>.Default.Equals(pk, _root_id))
                _tree.Add(node); // top of the list
            else
                if (_index.TryGetValue(pk, out Node @in))
                @in.children.Add(node); // already found the parent values, add it there
            else  // can't find it, park the child in the nursery and add it to the tree
            {
                // A parent not yet present puts the node both in the nursery under pk and in
                // _tree, so it is enumerated as top-level until that parent arrives.
                if (!_nursery.TryGetValue(pk, out SortedList<Node> nursery))
                    _nursery.Add(pk, nursery = new SortedList<Node>(_comparer));  // prepare the nursery for the children

                nursery.Add(node);
                _tree.Add(node);
            }

            // Indexed only after placement; the replace branch above has already ruled out a
            // duplicate id for Dictionary.Add.
            _index.Add(h, node);
            return true;
        }

        // replaces item in node with key 'k' with item 'replace(item)'
        public bool TryReplace(TKey k, Func<T, T> replace, out IEnumerable<T> children)
        {
            if (!_index.TryGetValue(k, out Node node))
            {
                children = Enumerable.Empty<T>();
                return false;
            }

            _replace(node, replace);
            // Lists the direct children after the replacement; they travel with the node, since
            // only the node itself is re-placed.
            children = node.children.Select(n => n.value);
            return true;
        }

        // replaces item in node with key 'k' with item 'replace(item)'
        public bool TryReplace(TKey k, Func<T, T> replace)
        {
            if (!_index.TryGetValue(k, out Node node))
                return false;

            _replace(node, replace);
            return true;
        }

        public bool Remove(T item)
        {
            return Remove(id(item));
        }

        // returns true if there was anything removed
        public bool Remove(TKey k)
        {
            if (!_index.TryGetValue(k, out Node @out))
                return false;

            // Example: removing B, whose parent is A and whose child is C, takes B out of A's
            // children. It then parks C in the nursery under B's id and lists C in _tree, so
            // re-inserting B later adopts C again.
            _index.Remove(k);

            TKey pk = parent(@out.value);
            if (EqualityComparer<TKey>.Default.Equals(pk, _root_id))
                _tree.Remove(@out);
            else
                if (_index.TryGetValue(pk, out Node @in))
                @in.children.Remove(@out);
            else
                _remove_from_nursery(pk, @out);

            // now here's the fun part - adopt orphans..
            if (@out.children.Count > 0)
            {
                // No nursery entry for k can exist here, because an indexed node has already
                // adopted every orphan parked under its id. The children list itself becomes the
                // nursery list.
                _nursery.Add(k, @out.children);
                foreach (Node n in @out.children)
                    _tree.Add(n);
            }

            return true;
        }

        // returns new collection
        public SortedTree<T, TKey> Resort(IComparer<T> comparer)
        {
            // Builds a new tree by inserting this tree's items in their current enumeration order;
            // this tree is left unchanged.
            return new SortedTree<T, TKey>(comparer, id, parent, this);
        }

        public void Reset(IEnumerable<T> items)
        {
            Clear();
            if (items == null) return;

            // The first pass indexes every item so that the second pass finds parents in any
            // order. items is enumerated twice, and a duplicate id makes Dictionary.Add throw.
            foreach (T item in items)
                _index.Add(id(item), new Node(item, _comparer));

            foreach (T item in items)
            {
                Node node = _index[id(item)];

                if (_nursery.TryPopValue(id(item), out SortedList<Node> lst))
                {
                    foreach (Node n in lst)
                        _tree.Remove(n);

                    if (node.children.Count == 0)
                        node.children = lst;
                    else
                        if (node.children.Count > lst.Count)
                        foreach (Node n in lst)
                            node.children.Add(n);
                    else
                    {
                        foreach (Node n in node.children)
                            lst.Add(n);
                        node.children = lst;
                    }
                }

                // Since every item is already indexed, only parents missing from items send a node
                // to the nursery.
                TKey pk = parent(item);
                if (EqualityComparer<TKey>.Default.Equals(pk, _root_id))
                    _tree.Add(node);
                else
                    if (_index.TryGetValue(pk, out Node @in))
                    @in.children.Add(node);
                else
                {
                    if (!_nursery.TryGetValue(pk, out SortedList<Node> nursery))
                        _nursery.Add(pk, nursery = new SortedList<Node>(_comparer));  // prepare the nursery for the children

                    nursery.Add(node);
                    _tree.Add(node);
                }
            }
        }

        public void Clear()
        {
            // Empties each node's children depth first, so INode views handed out earlier show no
            // children afterwards.
            void clear_node(Node n)
            {
                foreach (Node c in n.children)
                    clear_node(c);

                n.children.Clear();
            }

            foreach (Node n in _tree)
                clear_node(n);

            foreach (SortedList<Node> nursery in _nursery.Values)
            {
                foreach (Node n in nursery)
                    clear_node(n);

                nursery.Clear();
            }

            _tree.Clear();
            _index.Clear();
            _nursery.Clear();
        }

        void _replace(Node node, T new_value)
        {
            _replace(node, _ => new_value);
        }

        void _replace(Node node, Func<T, T> replace_value)
        {
            // The node's current place is found from the parent key of its old value. A key that
            // is neither the root key, an indexed id nor a nursery key throws
            // InvalidOperationException.
            TKey pk = parent(node.value);

            TKey new_pk;
            Node new_parent;
            SortedList<Node> nursery;

            if (EqualityComparer<TKey>.Default.Equals(pk, _root_id))
            {
                // The node leaves its list while still holding its old value, since the lists
                // order by value.
                _assert_remove(_tree, node);
                _assert_replace(ref node, replace_value);

                new_pk = parent(node.value);
                // Same parent: re-adding puts the node where its new value sorts.
                if (EqualityComparer<TKey>.Default.Equals(new_pk, pk)) // easy, doesn't change..
                {
                    _tree.Add(node);
                    return;
                }
            }
            else
                if (_index.TryGetValue(pk, out new_parent))
            {
                _assert_remove(new_parent.children, node);
                _assert_replace(ref node, replace_value);

                new_pk = parent(node.value);
                if (EqualityComparer<TKey>.Default.Equals(new_pk, pk))
                {
                    new_parent.children.Add(node);
                    return;
                }
            }
            else
                if (_nursery.TryGetValue(pk, out nursery))
            {
                // A parked node is in both its nursery list and _tree, so it is removed from both.
                _assert_remove(nursery, node);
                _assert_remove(_tree, node);

                _assert_replace(ref node, replace_value);

                new_pk = parent(node.value);
                if (EqualityComparer<TKey>.Default.Equals(new_pk, pk))
                {
                    nursery.Add(node);
                    _tree.Add(node);
                    return;
                }

                // Drops the nursery entry once its last node has left, so no empty list stays
                // keyed by a parent that never arrived.
                if (nursery.Count == 0)
                    _nursery.Remove(pk);
            }
            else
                throw new InvalidOperationException($"Unknown parent key '{pk}'.");

            //assume it's different now
            if (EqualityComparer<TKey>.Default.Equals(new_pk, _root_id))
            {
                // From here the node is placed by its new parent key the same way Insert places a
                // new node.
                _tree.Add(node);
                return;
            }

            if (_index.TryGetValue(new_pk, out new_parent))
            {
                new_parent.children.Add(node);
                return;
            }

            if (!_nursery.TryGetValue(new_pk, out nursery))
                _nursery.Add(new_pk, nursery = new SortedList<Node>(_comparer));  // prepare the nursery for the children

            nursery.Add(node);
            _tree.Add(node);
        }

        private static void _assert_remove(SortedList<Node> list, Node node)
        {
            if (!list.Remove(node))
                throw new InvalidOperationException("Failed to remove node.");
        }

        void _assert_replace(ref Node node, Func<T, T> replace_value)
        {
            T val = node.value;
            TKey key = id(val);

            node.value = replace_value(val);

            // Compares ids with IEquatable<TKey>.Equals; a replacement may change any part of the
            // value except its id.
            if (!id(node.value).Equals(key))
                throw new InvalidOperationException("Replace op changed Node's id.");
        }

        void _remove_from_nursery(TKey pk, Node node)
        {
            // The predicate removes the node as a side effect and returns true only when that
            // empties the list. TryPopValueIf is therefore asked to drop only an emptied nursery
            // entry.
            _nursery.TryPopValueIf(pk, nl => nl.Remove(node) && nl.Count == 0);
            _tree.Remove(node);
        }

        private IEnumerable<T> iterate(SortedList<Node> nodes)
        {
            // Depth-first pre-order: for A with children B and D, and C under B, it yields A, B,
            // C, D.
            foreach (Node n in nodes)
            {
                yield return n.value;
                foreach (T c in iterate(n.children))
                    yield return c;
            }
        }

        Node parentmost(T item)
        {
            // Climbs while the parent key is indexed and returns the topmost indexed ancestor, so
            // an orphan parked in the nursery counts as its own top.
            if (parent(item) != null && _index.TryGetValue(parent(item), out Node node))
                return parentmost(node.value);

            if (_index.TryGetValue(id(item), out node))
                return node;

            return null;
        }

        public bool TryGetNode(TKey key, out INode<T> node)
        {
            if (_index.TryGetValue(key, out Node n))
            {
                node = n;
                return true;
            }

            node = null;
            return false;
        }

        public INode<T> GetRootNode(TKey key)
        {
            if (!_index.TryGetValue(key, out Node n))
                return null;

            return GetRootNode(n);
        }

        Node GetRootNode(Node node)
        {
            // Same upward walk as parentmost, but starting from a node and stopping at the first
            // node whose parent is not indexed.
            if (parent(node.value) == null || !_index.TryGetValue(parent(node.value), out Node n))
                return node;

            return GetRootNode(n);
        }

        public INode<T> GetParent(T item)
        {
            TKey pk = parent(item);

            // Returns null for root items and for orphans whose parent is not indexed.
            if (pk != null && _index.TryGetValue(pk, out Node n))
                return n;

            return null;
        }

        public IEnumerable<T> EnumerateGroup(T item)
        {
            Node top = parentmost(item);
            if (top != null)
                return EnumerateNode(top);
            return Enumerable.Empty<T>();
        }

        public IEnumerable<T> EnumerateInnerValues(T item)
        {
            // Yields descendants only, without the item itself. An item whose id is not indexed
            // makes the dictionary indexer throw KeyNotFoundException.
            return iterate(_index[id(item)].children);
        }

        public IEnumerable<INode<T>> EnumerateInnerNodes(T item)
        {
            return _index[id(item)].children; // return children of this node
        }

        IEnumerable<T> EnumerateNode(Node node)
        {
            yield return node.value;

            foreach (T c in iterate(node.children))
                yield return c;
        }

        /// <summary>
        /// value can be changed so that _replace updates it in place, and children can be swapped
        /// for an adopted nursery list. Outside code sees only the read-only INode view.
        /// </summary>
        class Node : INode<T>
        {
            public T value;
            public SortedList<Node> children;

            public Node(T i, IComparer<Node> c)
                : this(i, new SortedList<Node>(c))
            { }

            public Node(T i, SortedList<Node> children)
            {
                value = i;
                this.children = children;
            }

            T INode<T>.value { get { return value; } }
            IEnumerable<INode<T>> INode<T>.inner { get { return children; } }
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Top-level order covers roots and parked orphans alike. An orphan is not repeated,
            // because nursery lists are not walked.
            return iterate(_tree).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
