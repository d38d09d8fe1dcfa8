/*
 * Builds composable IPredicate<T> objects: leaf tests (comparison, equality, set membership or any
 * delegate) are joined through and, or, negate and wrap into trees, and a trigger call on the root
 * evaluates its children recursively. Every node type here is a private nested class, reached only
 * through these factory methods. Derived tests reuse fewer primitives, so less_than is a negated
 * greater-or-equal test and each range is an and or an or of two comparisons. Each node defines
 * structural Equals and GetHashCode over its parts, so trees built the same way from equal leaves
 * compare equal. state_transition is the one builder whose result keeps state between calls.
 */
using briribex.utils;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable IDE0060

namespace pelvario
{
    internal static class PredicateBuilder
    {
        /// <summary>
        /// Wraps any delegate. Equality of the result is delegate equality, so two separately
        /// written lambdas with the same body are not equal.
        /// </summary>
        public static IPredicate<T> create<T>(System.Func<T, bool> predicate) {
            return new AnonymousTrigger<T>(predicate);
        }

        /// <summary>
        /// Uses Comparer&lt;T&gt;.Default with the tested value on the left, so trigger(v) is v
        /// &gt; value.
        /// </summary>
        public static IPredicate<T> greater_than<T>(T value) {
            return new GreaterThanTrigger<T>(value, Comparer<T>.Default);
        }

        public static IPredicate<T> greater_than_or_equal_to<T>(T value) {
            return new GreaterThanOrEqualToTrigger<T>(value, Comparer<T>.Default);
        }

        /// <summary>
        /// Built as not (v &gt;= value), which is v &lt; value under a consistent comparer; for
        /// value 5, trigger(4) is true and trigger(5) is false.
        /// </summary>
        public static IPredicate<T> less_than<T>(T value) {
            return greater_than_or_equal_to<T>(value).negate();
        }

        /// <summary>
        /// Built as not (v &gt; value); for value 5, trigger(5) is true and trigger(6) is false.
        /// </summary>
        public static IPredicate<T> less_than_or_equal_to<T>(T value) {
            return greater_than<T>(value).negate();
        }

        /// <summary>
        /// Exclusive at both ends, min &lt; v &lt; max: for (1, 3) only 2 passes among the
        /// integers, and 1 and 3 fail. If minimum is not below maximum, nothing passes.
        /// </summary>
        public static IPredicate<T> inside_range<T>(T minimum, T maximum) {
            return greater_than<T>(minimum).and<T>(less_than<T>(maximum));
        }

        /// <summary>
        /// True for v &lt; min or v &gt; max, so the bounds themselves are neither inside nor
        /// outside; for (1, 3), both 1 and 3 fail this and inside_range alike.
        /// </summary>
        public static IPredicate<T> outside_range<T>(T minimum, T maximum) {
            return less_than<T>(minimum).or<T>(greater_than<T>(maximum));
        }

        public static IPredicate<T> equals<T>(T value) {
            return new EqualsTrigger<T>(value, EqualityComparer<T>.Default);
        }

        /// <summary>
        /// The given comparer decides both matching and the hash; for example,
        /// StringComparer.OrdinalIgnoreCase lets "A" match "a".
        /// </summary>
        public static IPredicate<T> equals<T>(T value, IEqualityComparer<T> eq_comparer) {
            return new EqualsTrigger<T>(value, eq_comparer);
        }

        public static IPredicate<T> not_equals<T>(T value) {
            return equals<T>(value).negate();
        }

        public static IPredicate<T> not_equals<T>(T value, IEqualityComparer<T> eq_comparer) {
            return equals<T>(value, eq_comparer).negate();
        }

        /// <summary>
        /// Copies the items into a new HashSet&lt;T&gt; with the default comparer, so duplicates
        /// collapse and later changes to the source sequence do not reach the predicate.
        /// </summary>
        public static IPredicate<T> in_set<T>(IEnumerable<T> set) {
            return in_set<T>(new HashSet<T>(set));
        }

        /// <summary>
        /// Keeps the caller's set by reference: membership uses that set's own Contains and
        /// comparer, and later additions or removals change what passes. A HashSet argument binds
        /// to this overload rather than the IEnumerable one.
        /// </summary>
        public static IPredicate<T> in_set<T>(ISet<T> set) {
            return new InSetTrigger<T>(set);
        }

        /// <summary>
        /// Takes the same snapshot copy as in_set and passes values that are absent from the copy.
        /// </summary>
        public static IPredicate<T> not_in_set<T>(IEnumerable<T> set) {
            return not_in_set<T>(new HashSet<T>(set));
        }

        public static IPredicate<T> not_in_set<T>(ISet<T> set) {
            return in_set<T>(set).negate();
        }

        /// <summary>
        /// And that tolerates null: a null side is dropped and the other side is returned as is, so
        /// two nulls give null. A null seed folded through this with several optional predicates
        /// yields just their conjunction.
        /// </summary>
        public static IPredicate<T> and_safe<T>(this IPredicate<T> first, IPredicate<T> second) {
            if (first == null) {
                return second;
            }
            if (second == null) {
                return first;
            }
            return first.and<T>(second);
        }

        /// <summary>
        /// Short-circuits: second is not evaluated when first returns false, so any state in second
        /// (such as a state_transition predicate) does not update on those calls.
        /// </summary>
        public static IPredicate<T> and<T>(this IPredicate<T> first, IPredicate<T> second) {
            return new AndTrigger<T>(first, second);
        }

        /// <summary>
        /// Joins predicates over two types into one over a tuple: first tests Item1 and second
        /// tests Item2, with the same short-circuit as the single-type and.
        /// </summary>
        public static IPredicate<(T1, T2)> and<T1, T2>(this IPredicate<T1> first, IPredicate<T2> second) {
            return new AndTrigger<T1, T2>(first, second);
        }

        /// <summary>
        /// Short-circuits: second runs only when first returns false, so stateful predicates in
        /// second miss those calls.
        /// </summary>
        public static IPredicate<T> or<T>(this IPredicate<T> first, IPredicate<T> second) {
            return new OrTrigger<T>(first, second);
        }

        /// <summary>
        /// Tuple form: true when Item1 passes first or Item2 passes second; Item2 is not tested
        /// once Item1 passes.
        /// </summary>
        public static IPredicate<(T1, T2)> or<T1, T2>(this IPredicate<T1> first, IPredicate<T2> second) {
            return new OrTrigger<T1, T2>(first, second);
        }

        /// <summary>
        /// Each call adds a node. Negating twice gives a double-negation node, not the original
        /// instance, and it is not Equals to the original.
        /// </summary>
        public static IPredicate<T> negate<T>(this IPredicate<T> trigger) {
            return new NegateTrigger<T>(trigger);
        }

        /// <summary>
        /// Turns a predicate on TResult into one on T by running selector first, so wrap(p,
        /// s).trigger(v) is p.trigger(s(v)). Equality needs the same selector delegate.
        /// </summary>
        public static IPredicate<T> wrap<T, TResult>(this IPredicate<TResult> trigger, System.Func<T, TResult> selector) {
            return new WrapperTrigger<T, TResult>(trigger, selector);
        }

        /// <summary>
        /// Edge detector that fires only when the predicate's result goes from false to true.
        /// last_result starts true, so an initial true does not fire: inputs true, false, true,
        /// true give false, false, true, false. Each call of this method captures its own flag, so
        /// each returned predicate keeps its own history and its output depends on the order of
        /// calls.
        /// </summary>
        public static IPredicate<T> state_transition<T>(System.Func<T, bool> predicate) {
            var last_result = true;
            return create((T v) => {
                var result = predicate(v);
                if (last_result == result) {
                    return false;
                }
                // Stores and returns the new result in one step: a change to false returns false
                // and a change to true returns true.
                return last_result = result;
            });
        }
        #region impl
        /// <summary>
        /// Matches values equal to the stored one under its comparer, which also supplies the hash.
        /// </summary>
        private class EqualsTrigger<T>: IPredicate<T>, System.IEquatable<EqualsTrigger<T>> {
            private readonly T _value;
            private readonly IEqualityComparer<T> _eq_comparer;
            public EqualsTrigger(T value, IEqualityComparer<T> eq_comparer) {
                _value = value;
                _eq_comparer = eq_comparer;
            }

            public bool trigger(T value) {
                return _eq_comparer.Equals(value, _value);
            }

            public override string ToString() {
                return $"EqualsTrigger ({typeof(T)})";
            }

            /// <summary>
            /// Checks the stored values with both triggers' comparers, so triggers with different
            /// comparers are equal only when both comparers say the values match.
            /// </summary>
            public bool Equals(EqualsTrigger<T> other) {
                return other != null &&
                    _eq_comparer.Equals(_value, other._value) &&
                    other._eq_comparer.Equals(_value, other._value);
            }

            public override bool Equals(object obj) {
                return Equals(obj as EqualsTrigger<T>);
            }

            public override int GetHashCode() {
                return _eq_comparer.GetHashCode(_value);
            }
        }

        /// <summary>
        /// Conjunction node. Equality is ordered, so and(a, b) is not Equals to and(b, a).
        /// </summary>
        private class AndTrigger<T>: IPredicate<T>, System.IEquatable<AndTrigger<T>> {
            private readonly IPredicate<T> _first;
            private readonly IPredicate<T> _second;

            public AndTrigger(IPredicate<T> first, IPredicate<T> second) {
                _first = first;
                _second = second;
            }

            public bool trigger(T value) {
                return _first.trigger(value) && _second.trigger(value);
            }

            public bool Equals(AndTrigger<T> other) {
                return other != null &&
                    _first.Equals(other._first) &&
                    _second.Equals(other._second);
            }

            public override string ToString() {
                return $"AndTrigger ({_first}, {_second})";
            }

            public override bool Equals(object obj) {
                return Equals(obj as AndTrigger<T>);
            }

            public override int GetHashCode() {
                return EqualityComparer.aggregate_hash(_first.GetHashCode(), _second.GetHashCode());
            }
        }

        /// <summary>
        /// Tuple conjunction, in which each child sees only its own item of the pair.
        /// </summary>
        private class AndTrigger<T1, T2>: IPredicate<(T1, T2)>, System.IEquatable<AndTrigger<T1, T2>> {
            private readonly IPredicate<T1> _first;
            private readonly IPredicate<T2> _second;

            public AndTrigger(IPredicate<T1> first, IPredicate<T2> second) {
                _first = first;
                _second = second;
            }

            public bool trigger((T1, T2) value) {
                return _first.trigger(value.Item1) && _second.trigger(value.Item2);
            }

            public bool Equals(AndTrigger<T1, T2> other) {
                return other != null &&
                    _first.Equals(other._first) &&
                    _second.Equals(other._second);
            }

            public override bool Equals(object obj) {
                return Equals(obj as AndTrigger<T1, T2>);
            }

            public override int GetHashCode() {
                return EqualityComparer.aggregate_hash(_first.GetHashCode(), _second.GetHashCode());
            }

            public override string ToString() {
                return $"AndTrigger ({_first}, {_second})";
            }
        }

        /// <summary>
        /// Disjunction node, with ordered equality like AndTrigger.
        /// </summary>
        private class OrTrigger<T>: IPredicate<T>, System.IEquatable<OrTrigger<T>> {
            private readonly IPredicate<T> _first;
            private readonly IPredicate<T> _second;

            public OrTrigger(IPredicate<T> first, IPredicate<T> second) {
                _first = first;
                _second = second;
            }

            public bool trigger(T value) {
                return _first.trigger(value) || _second.trigger(value);
            }

            public bool Equals(OrTrigger<T> other) {
                return other != null &&
                    _first.Equals(other._first) &&
                    _second.Equals(other._second);
            }

            public override bool Equals(object obj) {
                return Equals(obj as OrTrigger<T>);
            }

            public override int GetHashCode() {
                return EqualityComparer.aggregate_hash(_first.GetHashCode(), _second.GetHashCode());
            }

            public override string ToString() {
                return $"OrTrigger ({_first}, {_second})";
            }
        }
        private class OrTrigger<T1, T2>: IPredicate<(T1, T2)>, System.IEquatable<OrTrigger<T1, T2>> {
            private readonly IPredicate<T1> _first;
            private readonly IPredicate<T2> _second;

            public OrTrigger(IPredicate<T1> first, IPredicate<T2> second) {
                _first = first;
                _second = second;
            }

            public bool trigger((T1, T2) value) {
                return _first.trigger(value.Item1) || _second.trigger(value.Item2);
            }

            public bool Equals(OrTrigger<T1, T2> other) {
                return other != null &&
                    _first.Equals(other._first) &&
                    _second.Equals(other._second);
            }

            public override bool Equals(object obj) {
                return Equals(obj as OrTrigger<T1, T2>);
            }

            public override int GetHashCode() {
                return EqualityComparer.aggregate_hash(_first.GetHashCode(), _second.GetHashCode());
            }

            public override string ToString() {
                return $"OrTrigger ({_first}, {_second})";
            }
        }
        /// <summary>
        /// Strict test v &gt; stored value under the given comparer.
        /// </summary>
        private class GreaterThanTrigger<T>: IPredicate<T>, System.IEquatable<GreaterThanTrigger<T>> {
            private readonly T _value;
            private readonly IComparer<T> _comparer;

            public GreaterThanTrigger(T value, IComparer<T> comparer) {
                _value = value;
                _comparer = comparer;
            }

            public bool trigger(T value) {
                return _comparer.Compare(value, _value) > 0;
            }

            /// <summary>
            /// Equal when the comparers are Equals and the stored values compare as zero under this
            /// trigger's comparer.
            /// </summary>
            public bool Equals(GreaterThanTrigger<T> other) {
                return other != null &&
                    _comparer.Equals(other._comparer) &&
                    _comparer.Compare(_value, other._value) == 0;
            }

            public override bool Equals(object obj) {
                return Equals(obj as GreaterThanTrigger<T>);
            }

            public override int GetHashCode() {
                return _value.GetHashCode();
            }

            public override string ToString() {
                return $"GreaterThanTrigger ({_value})";
            }
        }

        /// <summary>
        /// Inclusive test v &gt;= stored value. less_than is built by negating this.
        /// </summary>
        private class GreaterThanOrEqualToTrigger<T>: IPredicate<T>, System.IEquatable<GreaterThanOrEqualToTrigger<T>> {
            private readonly T _value;
            private readonly IComparer<T> _comparer;

            public GreaterThanOrEqualToTrigger(T value, IComparer<T> comparer) {
                _value = value;
                _comparer = comparer;
            }

            public bool trigger(T value) {
                return _comparer.Compare(value, _value) >= 0;
            }

            public bool Equals(GreaterThanOrEqualToTrigger<T> other) {
                return other != null &&
                    _comparer.Equals(other._comparer) &&
                    _comparer.Compare(_value, other._value) == 0;
            }

            public override bool Equals(object obj) {
                return Equals(obj as GreaterThanOrEqualToTrigger<T>);
            }

            public override int GetHashCode() {
                return _value.GetHashCode();
            }

            public override string ToString() {
                return $"GreaterThanTrigger ({_value})";
            }
        }

        /// <summary>
        /// Tests membership in the held set. Equality is set equality, independent of element
        /// order.
        /// </summary>
        private class InSetTrigger<T>: IPredicate<T>, System.IEquatable<InSetTrigger<T>> {
            private readonly ISet<T> _set;

            public InSetTrigger(ISet<T> set) {
                _set = set;
            }

            public bool trigger(T value) {
                return _set.Contains(value);
            }

            /// <summary>
            /// SetEquals runs once with each set's comparer, so both sets must agree that they hold
            /// the same elements.
            /// </summary>
            public bool Equals(InSetTrigger<T> other) {
                return other != null &&
                    _set.SetEquals(other._set) &&
                    other._set.SetEquals(_set);
            }

            public override bool Equals(object obj) {
                return obj is InSetTrigger<T> t && _set.SetEquals(t._set);
            }

            /// <summary>
            /// Every element feeds the hash in any order, so sets that are equal hash alike.
            /// </summary>
            public override int GetHashCode() {
                // The count is the seed: two items hashing to 3 and 5 give 2 ^ 3 ^ 5 = 4, and null
                // items add 0.
                return _set.Aggregate(_set.Count, (hash, item) => hash ^ (item?.GetHashCode() ?? 0));
            }

            public override string ToString() {
                return $"InSetTrigger (Count: {_set.Count}, type: {typeof(T)})";
            }
        }

        /// <summary>
        /// Passes the selector's output to the inner predicate. Equality requires the same selector
        /// delegate and an equal inner predicate.
        /// </summary>
        private class WrapperTrigger<TOuter, TInner>: IPredicate<TOuter>, System.IEquatable<WrapperTrigger<TOuter, TInner>> {
            private readonly IPredicate<TInner> _inner_trigger;
            private readonly System.Func<TOuter, TInner> _selector;

            public WrapperTrigger(IPredicate<TInner> inner_trigger, System.Func<TOuter, TInner> selector) {
                _inner_trigger = inner_trigger;
                _selector = selector;
            }

            public bool trigger(TOuter value) {
                return _inner_trigger.trigger(_selector(value));
            }

            public bool Equals(WrapperTrigger<TOuter, TInner> other) {
                return other != null &&
                    _selector.Equals(other._selector) &&
                    _inner_trigger.Equals(other._inner_trigger);
            }

            public override bool Equals(object obj) {
                return Equals(obj as WrapperTrigger<TOuter, TInner>);
            }

            public override int GetHashCode() {
                return EqualityComparer.aggregate_hash(_inner_trigger.GetHashCode(), _selector.GetHashCode());
            }

            public override string ToString() {
                return $"WrapperTrigger (outer-type {typeof(TOuter)}, inner-trigger: {_inner_trigger})";
            }
        }

        /// <summary>
        /// Inverts the inner result. Its hash is the negated inner hash, so 7 becomes -7.
        /// </summary>
        private class NegateTrigger<T>: IPredicate<T>, System.IEquatable<NegateTrigger<T>> {
            private readonly IPredicate<T> _trigger;
            public NegateTrigger(IPredicate<T> trigger) {
                _trigger = trigger;
            }

            public bool trigger(T value) {
                return !_trigger.trigger(value);
            }

            public bool Equals(NegateTrigger<T> other) {
                return other != null && _trigger.Equals(other._trigger);
            }

            public override bool Equals(object obj) {
                return Equals(obj as NegateTrigger<T>);
            }

            public override int GetHashCode() {
                return -_trigger.GetHashCode();
            }

            public override string ToString() {
                return $"NegateTrigger ({_trigger})";
            }
        }

        /// <summary>
        /// Leaf around a delegate whose equality and hash come from the delegate, so only delegates
        /// with the same target and method compare equal.
        /// </summary>
        private class AnonymousTrigger<T>: IPredicate<T>, System.IEquatable<AnonymousTrigger<T>> {
            private readonly System.Func<T, bool> _trigger;

            public AnonymousTrigger(System.Func<T, bool> trigger) {
                _trigger = trigger;
            }

            public bool Equals(AnonymousTrigger<T> other) {
                return other != null && _trigger.Equals(other._trigger);
            }

            public override bool Equals(object obj) {
                return Equals(obj as AnonymousTrigger<T>);
            }

            public override int GetHashCode() {
                return _trigger.GetHashCode();
            }

            public bool trigger(T value) {
                return _trigger(value);
            }

            public override string ToString() {
                return $"AnonymousTrigger ({typeof(T)})";
            }
        }
        #endregion
    }
}
