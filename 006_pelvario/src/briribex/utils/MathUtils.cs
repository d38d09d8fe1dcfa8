using System;
using System.Collections.Generic;
using System.Linq;

namespace briribex.utils
{
    internal static class MathUtils
    {
        public const double epsilon = 1e-9;

        public static bool epsilon_equals(double a, double b) => a == b || Math.Abs(a - b) < epsilon;

        public static IEqualityComparer<double> epsilon_eq_comparer { get; } =
            EqualityComparer.Create<double>(epsilon_equals, x => Math.Round(x, 8).GetHashCode());

        /// <summary>
        /// value clamped to [min, max].
        /// </summary>
        public static double within_range(double min, double max, double value) => value < min ? min : value > max ? max : value;

        public static (double min, double max) get_outliers(double a, double b) => a <= b ? (a, b) : (b, a);

        /// <summary>
        /// x in whole units of unit (rounded), e.g. (0.26, 0.25) gives 1.
        /// </summary>
        public static int RoundFractionalUnits(double x, double unit) => (int)Math.Round(x / unit);

        /// <summary>
        /// Divides x by factor while the result stays whole, at most max_steps times: (3200, 10) gives 32.
        /// </summary>
        public static double factor_out(this double x, double factor, int max_steps = int.MaxValue)
        {
            while (x != 0 && max_steps-- > 0)
            {
                var q = x / factor;
                if (Math.Abs(q - Math.Round(q)) > epsilon) break;
                x = Math.Round(q);
            }
            return x;
        }

        public static bool is_int(this double x) => x == Math.Floor(x) && !double.IsInfinity(x);

        public static int GCD(int a, int b) => b == 0 ? Math.Abs(a) : GCD(b, a % b);

        public static double GCD(double a, double b)
        {
            a = Math.Abs(a); b = Math.Abs(b);
            while (b > epsilon) (a, b) = (b, a % b);
            return a;
        }

        public static double GCD(IEnumerable<double> values) => values.Aggregate(0d, GCD);

        public static int LCM(IEnumerable<int> values) => values.Aggregate(1, (a, b) => a / GCD(a, b) * b);
    }
}
