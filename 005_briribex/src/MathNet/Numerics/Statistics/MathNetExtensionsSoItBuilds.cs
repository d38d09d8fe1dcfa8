/*
 * Adds two double extensions: an equality test that holds only when the absolute difference is
 * below Double.Epsilon, and a subtraction of Double.Epsilon.
 */
using System;

namespace MathNet.Numerics.Statistics
{
    static class MathNetExtensionsSoItBuilds
    {
        public static bool AlmostEqual(this double val, double other)
        {
            return Math.Abs(val - other) < Double.Epsilon;
        }

        public static double Decrement(this double val)
        {
            return val - Double.Epsilon;
        }
    }
}
