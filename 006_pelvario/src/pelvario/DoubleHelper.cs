using System;

namespace pelvario
{
    internal static class DoubleHelper
    {
        public static bool IsNaNOrInfinity(this double d) => double.IsNaN(d) || double.IsInfinity(d);

        public static bool IsNaNOrInfinityOr(double d, double other) => IsNaNOrInfinity(d) || d == other;

        /// <summary>
        /// A finite number that is not zero.
        /// </summary>
        public static bool IsRealNonZero(double d) => !IsNaNOrInfinity(d) && d != 0;

        public static bool are_close(double a, double b) => a == b || Math.Abs(a - b) < 1e-9 * Math.Max(1, Math.Max(Math.Abs(a), Math.Abs(b)));

        /// <summary>
        /// The value as a double, NaN when it is not one (e.g. null or UnsetValue).
        /// </summary>
        public static double nan_cast(object value) => value is double d ? d : double.NaN;

        /// <summary>
        /// Rounds to a uint, clamped to its range; NaN gives 0.
        /// </summary>
        public static uint safe_convert_to_uint(double d) => double.IsNaN(d) || d <= 0 ? 0u : d >= uint.MaxValue ? uint.MaxValue : (uint)Math.Round(d);
    }
}
