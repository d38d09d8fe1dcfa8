/*
 * Range and probability helpers on Random: NextDouble(2, 5) maps a draw of 0.5 to 3.5, and
 * NextBool(100) is always true.
 */
using System;

namespace pelvario.ui {
	public static class RandomExtensions {
		public static double NextDouble (this Random random, double minValue, double maxValue) => random.NextDouble()*(maxValue-minValue)+minValue;
		public static bool NextBool (this Random random, int truePercentage=50) => random.NextDouble() < (truePercentage/100d);
	}
}
