/*
 * Sentinel values for unset fields: the lowest int, that same number as a double, and
 * DateTime.MinValue.
 */
using System;

namespace spark_test.System.Tsys.MarketData
{
    public static class Constant
    {
        public const int InvalidInt = int.MinValue;
        public const double InvalidDbl = int.MinValue;
        public static readonly DateTime InvalidDateTime = DateTime.MinValue;
    }
}
