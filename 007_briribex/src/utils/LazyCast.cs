/*
 * Defers a cast until the value is first read, through Lazy<T>, so a bad cast throws at first use
 * rather than at construction, and a successful result is cached.
 */
using System;

namespace briribex.utils
{
    internal static class LazyCast
    {
        public static LazyCast<T> create<T>(object obj)
        {
            return new LazyCast<T>(obj);
        }
    }

    internal readonly struct LazyCast<T>
    {
        private readonly Lazy<T> _lazy;

        /// <summary>
        /// Copies of this struct hold the same Lazy&lt;T&gt; reference, so they share one cached
        /// cast result.
        /// </summary>
        public LazyCast(object obj) => this._lazy = new Lazy<T>(() => (T)obj);

        public T value => this._lazy.Value;

        public static implicit operator T(LazyCast<T> lazy_identity) => lazy_identity._lazy.Value;
    }

    internal readonly struct LazyCast<T, TSource>
    {
        private readonly Lazy<T> _lazy;

        /// <summary>
        /// Boxing through object lets the compiler accept a cast between unrelated generic types;
        /// only the runtime check decides whether it succeeds.
        /// </summary>
        public LazyCast(TSource obj) => this._lazy = new Lazy<T>(() => (T)(object)obj);

        public T value => this._lazy.Value;

        public static implicit operator T(LazyCast<T, TSource> lazy_identity) => lazy_identity._lazy.Value;
    }
}
