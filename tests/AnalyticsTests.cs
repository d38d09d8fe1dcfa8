using System;
using briribex.analytics;
using quick.analytics;
using NUnit.Framework;

namespace tests
{
    public class AnalyticsTests
    {
        [TestCase(100.0, 102.0, 0.01, 4.0, 1.0, 1.2, true)]
        [TestCase(100.0, 95.0, 0.02, 6.5, 0.25, 0.3, false)]
        public void NativeBachelierMatchesManaged(double fwd, double k, double r, double vol, double biz_t, double cal_t, bool call)
        {
            Assert.AreEqual(Bachelier.bach_price(fwd, k, r, vol, biz_t, cal_t, call),
                AnalyticsInterop.bach_price(fwd, k, r, vol, biz_t, cal_t, call), 1e-12);
            Assert.AreEqual(Bachelier.bach_delta(fwd, k, r, vol, biz_t, cal_t, call),
                AnalyticsInterop.bach_delta(fwd, k, r, vol, biz_t, cal_t, call), 1e-12);
        }

        [Test]
        public void NativeImpliedVolInvertsPrice()
        {
            double price = Bachelier.bach_price(100, 103, 0.01, 5.0, 0.5, 0.6, false);
            Assert.AreEqual(5.0, AnalyticsInterop.bach_impvol(100, 103, 0.01, 0.5, 0.6, false, price), 1e-6);
        }

        [Test]
        public void TransitionMatrixRowsSumToOne()
        {
            long[] bids = { 100, 101, 102, 101, 100, 101, 101, 102, 103, 102 };
            var t = new DateTime(2021, 3, 1, 14, 0, 0);
            using (var m = new TransitionMatrix(1000))
            {
                for (int i = 0; i < bids.Length; i++)
                    Assert.Less(m.update_matrix_with_test(bids[i], -2, bids[i] + 1 + i % 2, -2, t.AddMilliseconds(250 * i)), 1e-8);
                foreach (var matrix in new[] { m.get_bid_matrix(), m.get_ask_matrix() })
                    for (int i = 0; i < 4; i++)
                        Assert.AreEqual(1.0, matrix[i, 0] + matrix[i, 1] + matrix[i, 2] + matrix[i, 3], 1e-12);
                // UpUp (row 2) was followed by UpDown twice and by UpUp once on the bid side
                Assert.AreEqual(2.0 / 3, m.get_bid_matrix()[2, 0], 1e-12);
            }
        }
    }
}
