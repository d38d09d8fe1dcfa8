/*
 * Computes the Pearson correlation of the volume series from two web API time-bar files. Both
 * series are cut to the same length first, which is the smallest of the requested length and the
 * two bar counts, and MathNet then compares them index by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using MathNet.Numerics.Statistics;

namespace briribex.history
{
    public static class Correlation
    {
        public static double pearson([NotNull] string file_1, [NotNull] string file_2, int length)
        {
            List<double> volume_of_file_1 =
                FileUtils.load_volumes_web_api_time_bars(file_1, null)
                    .Select(x => (double)x.volume)
                    .ToList();
            List<double> volume_of_file_2 =
                FileUtils.load_volumes_web_api_time_bars(file_2, null)
                    .Select(x => (double)x.volume)
                    .ToList();

            int count1 = volume_of_file_1.Count();
            int count2 = volume_of_file_2.Count();

            // Pearson needs series of equal length, so the longer series is cut. For example,
            // length 500 with 300 and 400 bars uses the first 300 of each.
            int len = Math.Min(length, Math.Min(count1, count2));

            IEnumerable<double> x1 = volume_of_file_1.Take(len);
            IEnumerable<double> x2 = volume_of_file_2.Take(len);
            return MathNet.Numerics.Statistics.Correlation.Pearson(x1, x2);
        }
    }
}
