/*
 * Provides helpers for doubles that treat NaN as missing: sums and differences that skip NaN
 * operands, rounding to decimal with NaN mapped to zero, and an equality test with a small
 * absolute tolerance.
 */
using System;
using System.Linq;

namespace pelvario.ui.controls
{
    static class DoubleUtil
    {
        public const int API_DECIMAL_PRECISION = 9;
        public const double MIN_SCROLL_DELTA = 1.5E-05;

        const double EPSILON      = 2.220446049250313E-16;
        const double BIG_EPSILON  = 2.220446049250313E-15;

        static public double nan_to_zero(double value)
        {
            return double.IsNaN(value) ? 0 : value;
        }

        /// <summary>
        /// Returns NaN only if both values are NaN. For example, (NaN, 3) gives 3 and (2, 3) gives
        /// 5.
        /// </summary>
        static public double nan_to_zero_sum(double v1, double v2)
        {
            return double.IsNaN(v1) ?
                    (double.IsNaN(v2) ? double.NaN : v2) :
                    (double.IsNaN(v2) ? v1 : v1 + v2);
        }

        /// <summary>
        /// Unlike the two-argument form, this returns 0 rather than NaN when every value is NaN or
        /// the array is empty.
        /// </summary>
        static public double nan_to_zero_sum(params double[] values)
        {
            return values.Aggregate(0.0, (sum, d) => double.IsNaN(d) ? sum : (sum + d));
        }

        /// <summary>
        /// A NaN left operand counts as zero, so (NaN, 4) gives -4. Both NaN gives NaN.
        /// </summary>
        static public double nan_to_zero_diff(double left, double right)
        {
            return double.IsNaN(left) ?
                    (double.IsNaN(right) ?  double.NaN : -right) :
                    (double.IsNaN(right) ? left : left - right);
        }

        /// <summary>
        /// Rounds midpoints away from zero, so 2.5 with 0 decimals gives 3. The decimal cast throws
        /// for infinities or values outside decimal's range.
        /// </summary>
        static public decimal round_to_decimal(this double value, int decimals = API_DECIMAL_PRECISION)
        {
            return double.IsNaN(value) ? decimal.Zero : (decimal)Math.Round(value, decimals, MidpointRounding.AwayFromZero);
        }

        internal static bool AreClose(double v1, double v2)
        {
            // The exact-equality check lets equal infinities match, because their difference is
            // NaN and would fail the tolerance test.
            if (v1 == v2)
            {
                return true;
            }

            // The tolerance is absolute, not relative. For example, 1.0 and 1.0 + 1e-16 match,
            // while large values that differ only in their last bits may not.
            return Math.Abs(v1 - v2) < BIG_EPSILON;
        }
    }
}
