/*
 * Represents an interval between two protobuf Timestamps. Times are compared as nanosecond offsets
 * from ref_secs, the start of the current local year counted from the Unix epoch, computed once
 * when the type is initialized.
 */
using Google.Protobuf.WellKnownTypes;
using System;
using System.Collections.Generic;

namespace briribex.history
{
    class Timerange
    {
        public readonly Timestamp t1;
        public readonly Timestamp t2;
        public static ulong ref_secs 
            = Convert.ToUInt64((new DateTime(DateTime.Now.Year,1,1) - new DateTime(1970, 1, 1)).TotalSeconds);

        public Timerange(Timestamp t1_a, Timestamp t2_a)
        {
            t1 = t1_a;
            t2 = t2_a;
        }

        public long period_ns()
        {
            return unchecked((long)(_from_ref_ns(t2) - _from_ref_ns(t1)));
        }

        public bool illformed()
        {
            return this.period_ns() < 0;
        }

        /// <summary>
        /// LEFT means tr ends strictly before this range starts, and RIGHT means this range ends
        /// strictly before tr starts. Shared endpoints count as an intersection.
        /// </summary>
        public TimerangeIntersection intersection(Timerange tr)
        {
            if(is_before(tr.t2, t1))
            {
                return TimerangeIntersection.LEFT_NOINTERSECTION;
            }
            if (is_before(t2, tr.t1))
            {
                return TimerangeIntersection.RIGHT_NOINTERSECTION;
            }

            return TimerangeIntersection.INTERSECTION;
        }

        public static Timerange intersection(params Timerange[] ranges)
        {
            // Picks the latest start and the earliest end. If those cross, the result has a
            // negative period and illformed reports true.
            var max_t1 = ranges.MaxElement((r) => unchecked((long)_from_ref_ns(r.t1)));
            var min_t2 = ranges.MinElement((r) => unchecked((long)_from_ref_ns(r.t2)));
            return new Timerange(max_t1.t1, min_t2.t2);
        }

        public static Timestamp max_timestamp()
        {
            // The largest seconds value that still fits the nanosecond arithmetic relative to
            // ref_secs.
            return new Timestamp() { Seconds = (long)ref_secs + long.MaxValue / 1000000000, Nanos = 0 };
        }

        public static bool is_before(Timestamp t1, Timestamp t2)
        {
            return unchecked((long)_from_ref_ns(t1) < (long)_from_ref_ns(t2));
        }

        public static long diff_ns(Timestamp t1, Timestamp t2)
        {
            return unchecked((long)_from_ref_ns(t1) - (long)_from_ref_ns(t2));
        }

        /// <summary>
        /// For example, 1.5 s after ref_secs gives 1,500,000,000, while 1 s before it wraps to 2^64
        /// - 10^9, which reads as -1,000,000,000 when signed.
        /// </summary>
        private static ulong _from_ref_ns(Timestamp ts)
        {
            // Convert.ToUInt64 throws OverflowException for negative seconds, so timestamps before
            // the Unix epoch are rejected here.
            var seconds = Convert.ToUInt64(ts.Seconds);
            var nanos = Convert.ToUInt64(ts.Nanos);
            // Timestamps earlier than ref_secs wrap around; callers read the result back as signed.
            return unchecked((seconds - ref_secs) * 1000000000 + nanos);
        }
    }
}
