/*
 * Builds a property accessor for immutable sources from a getter and a setter that returns an
 * updated source, wrapped in a private forwarding implementation.
 */
using System;

namespace briribex.utils{
    internal static class ImmutableProperty
    {
        public static IImmutableProperty<TSource, T> create<TSource, T>(Func<TSource, T> get, Func<TSource, T, TSource> set)
        {
            return new Impl<TSource, T>(get, set);
        }

        private class Impl<TSource, T> : IImmutableProperty<TSource, T>
        {
            private readonly Func<TSource, T>        _get;
            private readonly Func<TSource, T, TSource> _set;

            public Impl(Func<TSource, T> get, Func<TSource, T, TSource> set)
            {
                _get  = get;
                _set = set;
            }

            public T      get(TSource source) => _get(source);
            /// <summary>
            /// Returns whatever source the supplied setter produces. The passed-in source is only
            /// handed to that setter.
            /// </summary>
            public TSource set(TSource source, T value) => _set(source, value);
        }
    }
}
