/*
 * Removes many items from an immutable set and returns the resulting set. ImmutableHashSet inputs
 * go through a builder that collects all removals before producing one new set. Other
 * IImmutableSet implementations are reduced one Remove call at a time.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace briribex.collections
{
    public static class ImmutableSetExtensions
    {
        public static IImmutableSet<T> RemoveRange<T>(this IImmutableSet<T> source, IEnumerable<T> values)
        {
            // This check runs before the null checks. A null source does not match the pattern, so
            // it still reaches the ArgumentNullException below.
            if(source is ImmutableHashSet<T> immutableHashSet)
            {
                return immutableHashSet.RemoveRange(values);
            }

            if(source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if(values == null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            foreach(var item in values)
            {
                // Each Remove returns a new set and leaves the previous one unchanged, so the
                // result has to be reassigned. Items that are not in the set leave it as it is.
                source = source.Remove(item);
            }

            return source;
        }

        public static ImmutableHashSet<T> RemoveRange<T>(this ImmutableHashSet<T> source, IEnumerable<T> values)
        {
            if(source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if(values == null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            // A builder collects all the removals, so only one new immutable set is created, at
            // ToImmutable.
            var builder = source.ToBuilder();

            foreach(var value in values)
            {
                builder.Remove(value);
            }

            return builder.ToImmutable();
        }
    }
}
