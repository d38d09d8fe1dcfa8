using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EqC = briribex.utils.EqualityComparer;

namespace briribex.utils
{
    public static class EqualityComparer
    {
        /// <summary>
        /// Creates an IEqualityComparer from two equality functions.
        /// </summary>
        /// <typeparam name="T">The type to compare.</typeparam>
        /// <param name="equals">Equality function.</param>
        public static IEqualityComparer<T> Create<T>(Func<T, T, bool> equals)
        {
            return new
                AnonymousEqualityComparer<T>(equals);
        }

        public static IEqualityComparer<T> Create<T>(Func<T, T, bool> equals, Func<T, int> get_hash_code)
        {
            return new AnonymousEqualityComparer<T>(equals, get_hash_code);
        }

        public static IEqualityComparer<T> Create<T, TKey>(Func<T, TKey> key_selector)
        {
            return Create
                (key_selector, EqualityComparer<TKey>.Default);
        }

        public static IEqualityComparer<T> Create<T, TKey>(Func<T, TKey> key_selector, IEqualityComparer<TKey> key_comparer)
        {
            return Create<T>
                (
                    (x, y) => key_comparer.Equals(key_selector(x), key_selector(y)),
                    x => key_comparer.GetHashCode(key_selector(x))
                );
        }

        public static IEqualityComparer<T?> CreateNullable<T, TKey>(Func<T, TKey> key_selector)
            where T : struct
        {
            EqualityComparer<TKey> eqc = EqualityComparer<TKey>.Default;
            // Two nulls are equal, and a null and a value are not. Otherwise the selected keys are
            // compared with the default comparer.
            return Create<T?>((x, y) => x.HasValue ? (y.HasValue && eqc.Equals(key_selector(x.Value), key_selector(y.Value))) : !y.HasValue,
                x => x.HasValue ? eqc.GetHashCode(key_selector(x.Value)) : 0);
        }

        ///<summary>Create nullable comparer where nullable equality is based on a given equality function.</summary>
        /// <param name="equals">Equality function (applied after nullable checks)</param>
        public static IEqualityComparer<T?> CreateNullable<T>(Func<T, T, bool> equals) where T : struct
        {
            return new AnonymousEqualityComparer<T?>((x, y) => nullable_equals(x, y, equals));
        }

        /// <summary>
        /// Protects a comparer from being given a null reference. Also supports single path for null reference
        /// comparisons. So that null == non_null_value and non_null_value == null is always false. And that 
        /// null == null is always true.
        /// </summary>
        /// <typeparam name="T">The comparee type.</typeparam>
        /// <param name="comparer">The underlying comparer.</param>
        public static IEqualityComparer<T> null_check_wrapper<T>(IEqualityComparer<T> comparer) where T : class
        {
            // Equality is null-safe, but a null is still passed to the underlying GetHashCode.
            // to_safe instead hashes null as 0.
            return
                new AnonymousEqualityComparer<T>
                (
                    (a, b) => NullCheckEquals(a, b, comparer.Equals),
                    comparer.GetHashCode
                );
        }

        /// <summary>
        /// Protects a comparer from being given a null reference. Also supports single path for null reference
        /// comparisons. So that null == non_null_value and non_null_value == null is always false. And that 
        /// null == null is always true.
        /// </summary>
        /// <typeparam name="T">The comparee type.</typeparam>
        /// <param name="comparer">The underlying comparer.</param>
        public static IEqualityComparer<T> to_safe<T>(this IEqualityComparer<T> comparer) where T : class
        {
            // The struct is boxed when it is returned as the interface.
            return new SafeComparerWrapper<T>(comparer);
        }

        public static bool safe_sequence_equals<T>(IEnumerable<T> source, IEnumerable<T> other)
        {
            // Two null sequences are equal, one null is not, and otherwise the items are compared
            // in order.
            return
                NullCheckEquals(source, other, (a, b) => a.SequenceEqual(b));
        }

        /// <summary>
        /// Convert an IEqualityComparer to a non-generic IEqualityComparer. In some situation that IEqualityComparer is expected.
        /// </summary>
        public static IEqualityComparer to_non_generic<T>(this IEqualityComparer<T> comparer)
        {
            // This shares the generic comparer's Equals and GetHashCode, adding the type checks of
            // the non-generic interface.
            return new AnonymousEqualityComparer<T>(comparer.Equals, comparer.GetHashCode);
        }

        public static bool nullable_equals<T>(T? a, T? b) where T : struct
        {
            return
                a.HasValue
                    ? (b.HasValue && a.Value.Equals(b.Value))
                    : !b.HasValue;
        }

        public static bool nullable_equals<T>(T? a, T? b, Func<T, T, bool> equals) where T : struct
        {
            return a.HasValue
                ? (b.HasValue && equals(a.Value, b.Value))
                : !b.HasValue;
        }

        public static bool null_check_equals<T>(T a, T b)
        {
            // T is unconstrained here, so for value types a != null is always true and this
            // reduces to Equals.
            return (a != null) ? (b != null && a.Equals(b)) : (b == null);
        }

        public static bool NullCheckEquals<T>(T x, T y, Func<T, T, bool> non_null_equals)
            where T : class
        {
            return (x != null) ? (y != null && non_null_equals(x, y)) : (y == null);
        }

        public static bool equals_obj<T>(T value, object obj)
            where T : IEquatable<T>
        {
            // Unfortunate Microsoft lessism. If we used default.Equals, object's Equals method might be used instead to 
            // prevent boxing. And that's just incorrect semantics. But if we just have the cost of the "is Check", so be it.
            if (obj is T)
            {
                var other = (T) obj;
                return value.Equals(other);
            }
            return false;
        }

        public static int safe_get_hash_code<T>(T obj)
            where T : class
        {
            // A null hashes to 0, matching the null-equals-null rule.
            return (obj != null) ? obj.GetHashCode() : 0;
        }

        public static int aggregate_hash(int item1_hash, int item2_hash, int item3_hash)
        {
            // This uses the same seed and multiplier as the int params overload, so both give the
            // same result for the same three hashes in the same order.
            int h = _hash_seed;
            _accumulate_hash(ref h, ref item1_hash);
            _accumulate_hash(ref h, ref item2_hash);
            _accumulate_hash(ref h, ref item3_hash);
            return h;
        }

        public static int aggregate_hash(params object[] items)
        {
            return aggregate_hash<object>(items.AsEnumerable());
        }

        public static int aggregate_hash<T>(params T[] items)
        {
            // The cast selects the sequence overload, so the array is hashed item by item rather
            // than as a single element.
            return aggregate_hash((IEnumerable<T>)(items.AsEnumerable()));
        }

        public static int auto_phase(params int[] hash_codes)
        {
            // Array.AsReadOnly wraps the array, without copying, so the list overload is chosen.
            return auto_phase((IReadOnlyList<int>)(Array.AsReadOnly(hash_codes)));
        }

        public static int auto_phase<T>(IEnumerable<T> items)
        {
            // Take runs before ToList, so at most 16 items are ever enumerated, and an endless
            // sequence still ends. The List binds to the IReadOnlyList overload.
            return
                auto_phase
                    (items
                        .Take(_max_auto_phase_buckets)
                        .ToList()
                    );
        }

        /// <summary>
        /// Item count is capped at 16, and each item's hash is reduced and packed into its own bit
        /// slot. For 4 items, the shift is 8, mod is 128, and each hash fills one 8-bit slot.
        /// </summary>
        public static int auto_phase<T>(IReadOnlyList<T> hash_codes)
        {
            // An empty list returns 0, which also avoids dividing 32 by zero below.
            if (hash_codes.Count == 0) { return 0; }

            int count_limited = Math.Min(hash_codes.Count, _max_auto_phase_buckets);

            int shift_amount = 32 / count_limited;
            // With one item, the shift is 32 and 1 << 31 wraps to int.MinValue, so the single hash
            // passes through almost unchanged.
            int mod = 1 << (shift_amount - 1); // -1 for signed capability

            int result = hash_codes[0].GetHashCode() % mod;

            for (int ai = 1; ai < count_limited; ai++)
            {
                result <<= shift_amount;
                result |= hash_codes[ai].GetHashCode() % mod;
            }

            return result;
        }

        public static int phase_hash(int raw_item_hash, int phase_mult, int mod = 1087)
        {
            // Example: a raw hash of 5000, phase 2 and mod 1087 give 5000 % 1087 + 2174 = 652 +
            // 2174 = 2826.
            return raw_item_hash % mod + mod * phase_mult;
        }

        public static int safe_aggregate_hash<T>(IEnumerable<T> items)
        {
            // A null sequence hashes to 0.
            return (items != null) ? aggregate_hash(items) : 0;
        }

        public static int aggregate_hash<T>(IEnumerable<T> items)
        {
            int result = _hash_seed;
            foreach (var item in items)
            {
                // This is order-dependent, and a null item adds 0. An empty sequence gives the
                // seed 63607, and one item with hash 5 gives 63607 * 6451 + 5 = 410328762.
                result = result* _hash_multiplier + ((item == null) ? 0 : item.GetHashCode());
            }
            return result;
        }

        public static int aggregate_hash(params int[] item_hashes)
        {
            int result = _hash_seed;
            foreach (int item in item_hashes)
            {
                result = result * _hash_multiplier + item;
            }
            return result;
        }

        public static int aggregate_hash_limited<T>(IReadOnlyList<T> items, int max_count = _max_auto_phase_buckets)
        {
            // Lists of max_count or more items hash to just their count and are not enumerated.
            // Any two such lists of equal length collide.
            return (items.Count >= max_count) ? items.Count : aggregate_hash((IEnumerable<T>)items);
        }

        private static void _accumulate_hash(ref int aggregate_hash, ref int item_hash)
        {
            aggregate_hash = (aggregate_hash * _hash_multiplier) + item_hash;
        }

        /// <summary>
        /// Really just for quick one offs. If you're going to be using the comparer several MANY times, it's advisable to create
        /// a non-lambda (traditional class) to contain your comparison functionality for better performance. But this is still very
        /// convenient.
        /// </summary>
        private class AnonymousEqualityComparer<T> : 
            IEqualityComparer<T>,
            IEqualityComparer 
        {
            private readonly Func<T, T, bool> _equals;
            private readonly Func<T, int> _get_hash_code;

            /// <summary>
            /// The default hash calls GetHashCode on the item itself, so a null reference item
            /// throws when hashed.
            /// </summary>
            public AnonymousEqualityComparer(Func<T, T, bool> equals) : this(equals, t => t.GetHashCode())
            {}

            public AnonymousEqualityComparer(Func<T, T, bool> equals, Func<T, int> get_hash_code)
            {
                _equals = equals;
                _get_hash_code = get_hash_code;
            }

            public bool Equals(T x, T y) { return _equals(x, y); }
            public int GetHashCode(T obj) { return _get_hash_code(obj); }
            bool IEqualityComparer.Equals(object x, object y)
            {
                // A null argument is never "is T", so in this path null versus null is false, as
                // is any value of another type.
                return
                    (x is T && y is T)
                    && _equals((T)x, (T)y);
            }
            int IEqualityComparer.GetHashCode(object obj)
            {
                // A null or a value of another type hashes to 0.
                return (obj is T) ? _get_hash_code((T)obj) : 0;
            }
        }

        private struct SafeComparerWrapper<T> : IEqualityComparer<T>
            where T : class
        {
            private readonly IEqualityComparer<T> _comparer;
            public SafeComparerWrapper(IEqualityComparer<T> comparer)
            {
                _comparer = comparer;
            }

            public bool Equals(T x, T y)
            {
                if (x != null) { return y != null && _comparer.Equals(x, y); }
                else { return y == null; }
            }

            public int GetHashCode(T obj)
            {
                return (obj != null) ? _comparer.GetHashCode(obj) : 0;
            }
        }

        private const int _hash_seed = 63607;
        private const int _hash_multiplier = 6451;
        private const int _max_auto_phase_buckets = 16;
    }
}
