/*
 * Small extension helpers: first-or-null for value-type sequences, conversion of nanosecond counts
 * to UTC DateTime, string formatting, and a null-or-empty check.
 */
using briribex.utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace pelvario {
    static class APIExtensions {
        const long _offset_ticks = 621355968000000000L;

        public static T? TryFirst<T>(this IEnumerable<T> src)
                where T : struct
        {
            foreach (var item in src)
                return item;
            return null;
        }

        /// <summary>
        /// Divides by 100 to turn nanoseconds into 100-ns ticks, then adds _offset_ticks; for
        /// example 2500 becomes 25 ticks past that base.
        /// </summary>
        public static DateTime lldatetime(this UInt64 ll) => new DateTime((long)ll/100 + _offset_ticks, DateTimeKind.Utc);

        public static DateTime from_linux_nanoseconds(this ulong ll) => new DateTime((long)ll/100 + _offset_ticks, DateTimeKind.Utc);

        public static string fmt(this string input, params object[] vals) => String.Format(input, vals);

        public static void ignore(this Task t)
        {
        }

        public static bool null_or_empty<T>(this IEnumerable<T> source) => source == null || !source.Any();
    }
}
