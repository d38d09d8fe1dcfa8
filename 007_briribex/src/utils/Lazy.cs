/*
 * Hands out Lazy<T> instances that build T with its parameterless constructor, reusing one cached
 * delegate per T.
 */
using System;

namespace briribex.utils
{
    internal static class Lazy
    {
        public static Lazy<T> create<T>() where T : new() => new Lazy<T>(Lazy._CreateDefault<T>.impl);

        private static class _CreateDefault<T> where T : new()
        {
            public static readonly Func<T> impl = () => new T();
        }
    }
}
