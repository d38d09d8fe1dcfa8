/*
 * Exercises the SortedTree collection, which keeps items in a parent/child hierarchy keyed by id
 * and ordered by a comparer among siblings. The tests build trees from fixed or shuffled Order
 * lists and compare each tree's enumeration with a reference list. That list is built separately
 * from dictionaries: items ordered by the comparer within each level, each followed by its
 * descendants. Other tests cover parent lookup, group enumeration, replacement through delegates
 * that mutate the stored object, and inserting children before or without their parents. Console
 * helpers print a tree with dash indentation for inspection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using briribex.collections;
using briribex.test;
using briribex.utils;

namespace briribex.tests {

    [TestGroup]
    class SortedTreeTests {

        /// <summary>
        /// Test item whose name and parent can change while its id stays fixed, so replacements can
        /// move it in both sort order and hierarchy.
        /// </summary>
        private class Order {
            /// <summary>
            /// An Order whose parent_id equals this is treated as a root by the cycle check and by
            /// the reference list builder.
            /// </summary>
            public const int no_parent = 0;

            public Order(char name, int id) : this(name, id, 0) { }
            public Order(char name, int id, int parent) {
                this.name = name;
                this.id = id;
                parent_id = parent;
            }
            public char name { get; set; }
            public int id { get; }
            public int parent_id { get; set; }

            /// <summary>
            /// Value equality over all three fields, so assertions match copies as well as the same
            /// instance.
            /// </summary>
            public override bool Equals (object obj) {
                var other = obj as Order;
                return other != null && name == other.name && id == other.id && parent_id == other.parent_id;
            }

            public override int GetHashCode() {
                return HashCode.Combine(name, id, parent_id);
            }

            public override string ToString() {
                return $"{name} {id} {parent_id}";
            }

            /// <summary>
            /// Sorts by name, then by id as a tie-breaker, so distinct orders never compare equal;
            /// 'B' against 'C' gives a negative result.
            /// </summary>
            public static readonly IComparer<Order> name_asc = Comparer<Order>.Create((l, r) => {
                int comp = l.name.CompareTo(r.name);
                return comp != 0 ? comp : l.id.CompareTo(r.id);
            });
            /// <summary>
            /// Mirror of name_asc with both comparisons reversed, giving descending names and, on
            /// equal names, descending ids.
            /// </summary>
            public static readonly IComparer<Order> name_desc = Comparer<Order>.Create((l, r) => {
                int comp = r.name.CompareTo(l.name);
                return comp != 0 ? comp : r.id.CompareTo(l.id);
            });
        }

        /// <summary>
        /// Roots A, D, G, H and I; B and C hang under A, E under D, F under E and J under I. The
        /// entries are already in ascending hierarchical order, so the array is also the expected
        /// enumeration.
        /// </summary>
        Order[] orders = new Order[] {
            new Order('A', 1),
            new Order('B', 2, 1),
            new Order('C', 3, 1),
            new Order('D', 4),
            new Order('E', 5, 4),
            new Order('F', 6, 5),
            new Order('G', 7),
            new Order('H', 8),
            new Order('I', 9),
            new Order('J', 10, 9)
        };

        /// <summary>
        /// The same ten orders in name_desc hierarchical order: roots I, H, G, D, A, each followed
        /// by its descendants in descending name order.
        /// </summary>
        Order[] orders_desc = new Order[] {
            new Order('I', 9),
            new Order('J', 10, 9),
            new Order('H', 8),
            new Order('G', 7),
            new Order('D', 4),
            new Order('E', 5, 4),
            new Order('F', 6, 5),
            new Order('A', 1),
            new Order('C', 3, 1),
            new Order('B', 2, 1)
        };

        /// <summary>
        /// Key and parent-key selectors handed to every SortedTree built here.
        /// </summary>
        private int id(Order order) { return order.id; }
        private int pid(Order order) { return order.parent_id; }

        /// <summary>
        /// Renaming the parent through TryReplace is expected to report its direct children; an
        /// unknown id is expected to fail with no children.
        /// </summary>
        [Test]
        public void test_try_replace_with_returned_children() {
            var orders = new Order[] {
                new Order ('A', 1),
                new Order ('D', 4)
            };
            var comp = Comparer<Order>.Create((l, r) => l.name.CompareTo(r.name));
            var tree = new SortedTree<Order, int>(comp, id, pid, orders.ToList());
            var order_b = new Order('B', 2, 1);
            var order_c = new Order('C', 3, 1);
            IEnumerable<Order> children = new List<Order>();

            tree.Insert(order_b, out children);
            Assert.IsFalse(children.Any());
            tree.Insert(order_c, out children);
            Assert.IsFalse(children.Any());
            // The & operands run left to right, so children is read only after TryReplace has
            // assigned it; Skip(2) being empty caps the count at two.
            Assert.IsTrue(tree.TryReplace(1, o => { o.name = 'Z'; return o; }, out children) &
                          !children.Skip(2).Any()                            &
                           children.Contains(order_b)                        &
                           children.Contains(order_c));
            // No order has id 19.
            Assert.IsTrue(!tree.TryReplace(19, o => { o.name = 'Q'; return o; }, out children) & !children.Any());
        }

        /// <summary>
        /// GetParent is expected to return null for a root and, for a child, a node whose value is
        /// the parent order, even two levels deep (F under E under D).
        /// </summary>
        [Test]
        public void test_parent() {
            var comp    = Comparer<Order>.Create((l, r) => l.name.CompareTo(r.name));
            var input   = orders.ToList();
            var tree    = new SortedTree<Order, int>(comp, id, pid, input);

            var a_order = input[0];
            var a_from  = tree.Where(x => x.name == 'A').FirstOrDefault();
            Assert.AreEqual(a_order, a_from);
            Assert.IsTrue(tree.GetParent(a_from) == null);

            var b_order = input[1];
            var b_from  = tree.Where(x => x.name == 'B').FirstOrDefault();
            Assert.AreEqual(b_order, b_from);
            Assert.AreEqual(tree.GetParent(b_from).value, a_from);

            var e_order = input[4];
            var e_from  = tree.Where(x => x.name == 'E').FirstOrDefault();
            Assert.AreEqual(e_order, e_from);

            var f_order = input[5];
            var f_from  = tree.Where(x => x.name == 'F').FirstOrDefault();
            Assert.AreEqual(f_order, f_from);
            Assert.AreEqual(tree.GetParent(f_from).value, e_from);
        }

        /// <summary>
        /// Shuffled input must still enumerate as the fixed orders array. EnumerateGroup is
        /// expected to yield the whole family under the top-level ancestor, starting at that
        /// ancestor: A and C both give A, B, C, while E and F both give D, E, F.
        /// </summary>
        [Test]
        public void test_enumerate_group() {
            var comp    = Comparer<Order>.Create((l, r) => l.name.CompareTo(r.name));
            var input   = orders.ToList();
            input.Shuffle();
            var tree    = new SortedTree<Order, int>(comp, id, pid, input);
            Assert.SequenceEqual(tree, orders);

            var A_group = tree.EnumerateGroup(orders.First(o => o.name == 'A'));
            var C_group = tree.EnumerateGroup(orders.First(o => o.name == 'C'));

            Assert.AreEqual(3, A_group.Count());
            Assert.AreEqual(3, C_group.Count());
            Assert.SequenceEqual(A_group, C_group);

            var F_group = tree.EnumerateGroup(orders.First(o => o.name == 'F'));
            var E_group = tree.EnumerateGroup(orders.First(o => o.name == 'E'));

            Assert.AreEqual(F_group.First().name, 'D');
            Assert.AreEqual(E_group.First().name, 'D');
            Assert.SequenceEqual(F_group, E_group);

            Assert.SequenceEqual(F_group.Select(o => o.name), new char[] { 'D', 'E', 'F' });
            Assert.SequenceEqual(tree.EnumerateGroup(orders.First(o => o.name == 'G')).Select(o => o.name), new char[] { 'G' });
        }

        /// <summary>
        ///     Building a SortedTree in various ways and then comparing the structure
        ///     to what the 'correct' one would look like.
        /// </summary>
        [Test]
        public void test_sorted_tree_state_transitions() {
            // Ten rounds, each with a new shuffle, so differences in insertion order are
            // exercised.
            for (int i = 0; i < 10; ++i) {
                var input = orders.ToList();
                input.Shuffle();

                // These functions are to account for issues with when the structure is built with an already populated container,
                // in the case where we re-order the input list the order of insertions may be different.
                _for_assert( t => t.Clear() );
                // Removal by object and removal by id must each empty the tree as Clear does.
                _for_assert( t => { foreach (var o in input) { t.Remove(o);    } } );
                _for_assert( t => { foreach (var o in input) { t.Remove(id(o)); } } );

                // Runs every build path for both comparers. Each _assert ends by clearing its
                // tree, so every later step starts from an empty tree.
                void _for_assert(Action<SortedTree<Order, int>> clear_action) {
                    var tree_asc  = new SortedTree<Order, int>(Order.name_asc,  id, pid, input);
                    var tree_desc = new SortedTree<Order, int>(Order.name_desc, id, pid, input);
                    _assert(tree_asc,  input, Order.name_asc,  clear_action);
                    _assert(tree_desc, input, Order.name_desc, clear_action);

                    // The trees were emptied by the previous asserts, so this rebuilds them one
                    // Insert at a time in shuffled order.
                    foreach (var o in input) {
                        tree_asc.Insert(o);
                        tree_desc.Insert(o);
                    }
                    _assert(tree_asc,  input, Order.name_asc,  clear_action);
                    _assert(tree_desc, input, Order.name_desc, clear_action);

                    tree_asc.Reset(input);
                    tree_desc.Reset(input);
                    _assert(tree_asc,  input, Order.name_asc,  clear_action);
                    _assert(tree_desc, input, Order.name_desc, clear_action);

                    tree_asc.Reset(input);
                    tree_desc.Reset(input);
                    // The randomized orders reuse the original ids in a new arrangement, so each
                    // TryReplace by id finds an existing node and swaps in a value with a new name
                    // and parent.
                    var shuffled = _randomize_values(input);
                    foreach (var v in shuffled) {
                        Assert.IsTrue(tree_asc. TryReplace(id(v), _ => v));
                        Assert.IsTrue(tree_desc.TryReplace(id(v), _ => v));
                    }
                    _assert(tree_asc,  shuffled, Order.name_asc,  clear_action);
                    _assert(tree_desc, shuffled, Order.name_desc, clear_action);

                    tree_asc .Reset(shuffled);
                    tree_desc.Reset(shuffled);
                    // Each order's name and parent go through a set of edits: mirror name, mirror
                    // parent, own values, mirror values, then own values again. The net change is
                    // nil, so the final check still expects shuffled.
                    for (int j = 0; j < shuffled.Count; ++j) {
                        var curr = shuffled[j];
                        var mirr = shuffled[shuffled.Count - j - 1];

                        Func<Order, Order> swap_name_and_parent    = _swap_name_and_parent_del(mirr.name, mirr.parent_id);
                        Func<Order, Order> swap_name_and_parent_rev = _swap_name_and_parent_del(curr.name, curr.parent_id);

                        foreach (var tree in new[] { tree_asc, tree_desc }) {
                            Assert.IsTrue(tree.TryReplace(id(curr), _swap_name_del(mirr.name)));
                            Assert.IsTrue(tree.TryReplace(id(curr), _swap_parent_del(mirr.parent_id)));
                            Assert.IsTrue(tree.TryReplace(id(curr), swap_name_and_parent_rev));
                            Assert.IsTrue(tree.TryReplace(id(curr), swap_name_and_parent));
                            Assert.IsTrue(tree.TryReplace(id(curr), swap_name_and_parent_rev));
                        }
                    }
                    _assert(tree_asc,  shuffled, Order.name_asc,  clear_action);
                    _assert(tree_desc, shuffled, Order.name_desc, clear_action);
                }
            }
        }

        [Test]
        public void test_nursery() {
            // Starts from a null initial list, which the test expects to give an empty tree.
            var tree = new SortedTree<Order, int>(Order.name_asc, id, pid, null);
            // Ids start above the largest fixed id (10), so 'a' gets 11, 'b' 12, 'c' 13.
            int order_id = orders.Max(id) + 1;
            var parent = new Order('a', order_id++, 0);
            var nursery = new List<Order> {
                new Order('b', order_id++, parent.id),
                new Order('c', order_id++, parent.id)
            };
            // 'd' is a child of 'b' and 'e' is a child of 'c'.
            nursery.Add(new Order('d', order_id++, id(nursery[0])));
            nursery.Add(new Order('e', order_id++, id(nursery[1])));
            // Both increments run, so 'x' gets id 16 and parent 17, an id no order has.
            nursery.Add(new Order('x', order_id++, order_id++));

            // 'a' itself is never inserted, so 'b', 'c' and 'x' all name an absent parent and
            // become roots in the reference list. Their lowercase names sort after every uppercase
            // root.
            var hierarchical_sorted = _hierarchically_sorted_list(orders.Concat(nursery), Order.name_asc);

            for (int i = 0; i < 10; ++i) {
                for (int j = 0; j < orders.Length; ++j) {
                    var work_list = orders.ToList();
                    work_list.Shuffle();
                    nursery.Shuffle();

                    for (int k = 0; k < work_list.Count; ++k) {
                        // The nursery batch goes in at every position j among the shuffled orders,
                        // and the nursery is itself shuffled, so a child can precede its parent;
                        // the result must not depend on this.
                        if (k == j) {
                            foreach (var order in nursery) {
                                tree.Insert(order);
                            }
                        }
                        tree.Insert(work_list[k]);
                    }
                    Assert.IsTrue(tree.SequenceEqual(hierarchical_sorted));
                    tree.Clear();
                    Assert.IsFalse(tree.Any());
                }
            }
        }

        /// <summary>
        ///     Uses Dictionary containers to build a hierarchically sound sequence.
        /// </summary>
        private List<Order> _hierarchically_sorted_list(IEnumerable<Order> input, IComparer<Order> comp) {
            // ToDictionary throws on a duplicate id, so the input must have unique ids.
            var nodes = input.ToDictionary(id, v => new TestNode(v));
            var tree  = new Dictionary<int, TestNode>();
            // Build dict
            foreach (var v in input) {
                // Parent id 0 marks a root.
                if (pid(v).Equals(0)) {
                    tree.Add(id(v), nodes[id(v)]);
                }
                else {
                    if (nodes.TryGetValue(pid(v), out TestNode node)) {
                        node.inner.Add(id(v), nodes[id(v)]);
                    }
                    // if parent does not exist, just make the value its own node.
                    else {
                        tree.Add(id(v), nodes[id(v)]);
                    }
                }
            }
            // enumerate sorted
            var flat_sorted = new List<Order>();
            // Sorts TestNodes by their wrapped Order, using the supplied comparer.
            var node_comp = comp.wrap((TestNode n) => n.value);
            // Pre-order walk: each level is sorted, and every node is emitted just before its
            // descendants, so A's children give A, B, C.
            void insert_vals(Dictionary<int, TestNode> map) {
                var inner_nodes = map.Values.ToList();
                inner_nodes.Sort(node_comp);
                foreach (var node in inner_nodes) {
                    flat_sorted.Add(node.value);
                    insert_vals(node.inner);
                }
            }
            insert_vals(tree);

            return flat_sorted;
        }

        /// <summary>
        ///     Randomizes values input by setting the id and parent id to new values.
        /// </summary>
        private List<Order> _randomize_values(List<Order> input) {
            // Ids, parent ids and names are shuffled independently, so the new orders mix the
            // three fields freely.
            var ids = input.Select(id).ToList();          ids.Shuffle();
            var parent_ids = input.Select(pid).ToList();  parent_ids.Shuffle();
            var names = input.Select(o => o.name).ToList(); names.Shuffle();

            var output = new List<Order>();
            var rnd = new Random();
            for (int i = 0; i < input.Count; ++i) {
                var new_id = ids[i];
                var new_pid = parent_ids[i];
                // An order may not be its own parent or ancestor. A clashing parent id is redrawn
                // at random from the pool, which includes 0, until no cycle forms.
                while (_creates_cycle(output, new_id, new_pid)) {
                    new_pid = parent_ids[rnd.Next(parent_ids.Count)];
                }
                output.Add(new Order(names[i], new_id, new_pid));
            }
            return output;
        }

        /// <summary>
        /// Follows the parent chain from new_pid through orders already emitted and reports a cycle
        /// if it reaches new_id. Example: output holds (id 3, parent 5); adding id 5 with parent 3
        /// walks 3, then 5, and returns true. The walk stops with false at parent 0 or at an id not
        /// yet emitted. A cycle is always closed by its last-added member, so checking each
        /// addition keeps the whole list acyclic.
        /// </summary>
        private static bool _creates_cycle(List<Order> output, int new_id, int new_pid) {
            var p = new_pid;
            while (p != Order.no_parent) {
                if (p == new_id) return true;
                var curr = p;
                var parent = output.FirstOrDefault(o => o.id == curr);
                if (parent == null) return false;
                p = parent.parent_id;
            }
            return false;
        }

        /// <summary>
        /// Each delegate changes the order it receives in place and returns that same instance.
        /// </summary>
        private Func<Order, Order> _swap_name_del(char name) {
            return o => { o.name = name; return o; };
        }
        private Func<Order, Order> _swap_parent_del(int parent) {
            return o => { o.parent_id = parent; return o; };
        }
        private Func<Order, Order> _swap_name_and_parent_del(char name, int parent) {
            return o => { o.name = name; o.parent_id = parent; return o; };
        }

        /// <summary>
        /// Reference-tree node holding an order and its children keyed by id.
        /// </summary>
        private class TestNode {
            public readonly Dictionary<int, TestNode> inner;
            public TestNode(Order value) : this(value, new Dictionary<int, TestNode>()) { }
            public TestNode(Order value, Dictionary<int, TestNode> inner) {
                this.value = value;
                this.inner = inner;
            }
            public Order value { get; set; }
        }

        /// <summary>
        /// Compares the tree's enumeration with the reference list for the same values and
        /// comparer, then empties the tree through the given action and checks that nothing
        /// remains.
        /// </summary>
        private void _assert(SortedTree<Order, int> tree, IEnumerable<Order> vals,
                             IComparer<Order> comp, Action<SortedTree<Order, int>> clear_action) {
            Assert.IsTrue(tree.SequenceEqual(_hierarchically_sorted_list(vals, comp)));
            clear_action(tree);
            Assert.IsFalse(tree.Any());
        }

        private void _write_tree_to_console(SortedTree<Order, int> tree) {
            var fmt_lines = _fmt_output(tree.RootNodes);
            foreach (var str in fmt_lines) {
                Console.WriteLine(str);
            }
        }

        private IEnumerable<string> _fmt_output(IEnumerable<INode<Order>> nodes) {
            return _fmt_output(nodes, 0);
        }
        /// <summary>
        /// Depth-first print with four dashes per level; F, two levels below D, prints as eight
        /// dashes then "F 6 5".
        /// </summary>
        private IEnumerable<string> _fmt_output(IEnumerable<INode<Order>> en, int depth) {
            foreach (var curr in en) {
                yield return new string('-', depth * 4) + curr.value.ToString();
                var fmt_tree = _fmt_output(curr.inner, depth + 1);
                foreach (var str in fmt_tree) {
                    yield return str;
                }
            }
        }
    }
}
