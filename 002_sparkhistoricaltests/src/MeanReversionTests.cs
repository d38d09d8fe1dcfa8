/*
 * Replays one day of ESH1 quotes through two TransitionMatrix instances built with the same
 * argument. The first is fed with update_matrix, and its 4x4 bid and ask matrices are checked row
 * by row. The second is fed with update_matrix_with_test, and the largest error it returns is
 * checked. The quote list is materialised once, so both passes see the same sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using briribex.analytics;
using briribex.history;
using NUnit.Framework;

namespace spark_historical_tests
{
    public class MeanReversionTests
    {
        [SetUp]
        public void Setup()
        {
        }

        [Test]

        [Explicit("reads the ESH1 quotes of 1 March 2021 (QuotesAndTradesByDates), a recording the project lacks")]
        public void TransitionMatrixTest()
        {
            var quotes = Volatility.load_quotes("ESH1", @"QuotesAndTradesByDates\1-March-2021").ToList();
            using (var transition_x = new TransitionMatrix(1000))
            {
                foreach (var quote in quotes)
                {
                    transition_x.update_matrix(quote.bid_mantissa, quote.bid_exponent, quote.ask_mantissa,
                        quote.ask_exponent, quote.time);
                }

                var bid_matrix = transition_x.get_bid_matrix();
                var ask_matrix = transition_x.get_ask_matrix();

                // Each of the four rows must sum to 1 within 0.1 on both sides: row sums of 0.95
                // or 1.08 pass, and 0.89 fails.
                for (var i = 0; i < 4; i++)
                {
                    double a = 0;
                    double b = 0;
                    for (var j = 0; j < 4; j++)
                    {
                        a += ask_matrix[i, j];
                        b += bid_matrix[i, j];
                    }

                    Assert.IsTrue(Math.Abs(b - 1) < 0.1);
                    Assert.IsTrue(Math.Abs(a - 1) < 0.1);
                }

                var errlist = new List<double>();
                using (var transition_test = new TransitionMatrix(1000))
                {
                    foreach (var quote in quotes)
                    {
                        var err = transition_test.update_matrix_with_test(quote.bid_mantissa, quote.bid_exponent,
                            quote.ask_mantissa, quote.ask_exponent, quote.time);
                        // NaN results are dropped, so if every result is NaN the list stays empty
                        // and Max throws InvalidOperationException.
                        if (!double.IsNaN(err)) errlist.Add(err);
                    }

                    Assert.IsTrue(errlist.Max((x) => x) < 1e-8);
                }
            }
        }
    }
}
