/*
 * Builds range bar transition matrices for each k_range from 2 to 9 and each k_step from 1 up to
 * k_range, 44 pairs in all, and writes the abs and prob matrices of each pair to CSV.
 */
using Google.Protobuf.Collections;
using NUnit.Framework;
using briribex.api;
using briribex.history;

namespace spark_historical_tests
{
    class RangeBarsProbTests
    {
        [SetUp]
        public void Setup()
        {
        }
        
        [Test]
        
        [Explicit("reads the EP range bar recording EP_RB13_20211101_20221102.txt, which the project lacks")]
        public void BuildMatrix()
        {
            for (var k_range = 2; k_range < 10; k_range++)
                for (var k_step = 1; k_step <= k_range; k_step++)
                {
                    // Both parameters are in the file names, so k_range 3 with k_step 2 writes
                    // 3_2_abs.csv and 3_2_prob.csv to the working directory.
                    var fname_abs = $"{k_range}_{k_step}_abs.csv";
                    var fname_prob = $"{k_range}_{k_step}_prob.csv";

                    var rb = new RangeBarsMarkov(k_range, k_step);
                    rb.calc_matrix("EP_RB13_20211101_20221102.txt");
                    var mat_abs = rb.t_matrix;
                    rb.save_matrix_abs(fname_abs);
                    var mat_prob = rb.t_matrix_prob;
                    rb.save_matrix_prob(fname_prob);
                }
        }
    }
}
