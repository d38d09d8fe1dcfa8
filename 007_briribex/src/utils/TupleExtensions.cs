/*
 * Extends a two-element tuple into a four-element one, keeping its two values and appending the
 * two given.
 */
using System;

namespace briribex.utils
{
    public static class TupleExtensions
    {
        public static (T1 value1, T2 value2, T3 value3, T4 value4) with<T1, T2, T3, T4>(
          this (T1 value1, T2 value2) tuple,
          T3 value3,
          T4 value4)
        {
            return (tuple.value1, tuple.value2, value3, value4);
        }
    }
}
