/*
 * Tests native price/size values and native date-time interop. NativePriceSize values built from
 * scaled integers are compared with their expected prices. Native calls fill structures that are
 * checked against the no-market value and against the current local and UTC clocks.
 */
using briribex.test;
using pelvario.utils;
using System;

namespace pelvario.co2.tests
{
    [TestGroup]
    public class Co2Tests
    {
        [Test]
        public void PriceSizeTest()
        {
            // The assertions expect price to be the first argument times ten to the power of the
            // second: 55 with -1 gives 5.5, and 203000000000 with -8 gives 2030. Size passes
            // through unchanged.
            NativePriceSize pricesize = new NativePriceSize(55, -1, 100);
            Assert.IsTrue(pricesize.price == 5.5);
            Assert.IsTrue(pricesize.size == 100);

            pricesize = new NativePriceSize(75, -1, 100);
            Assert.IsTrue(pricesize.price == 7.5);
            Assert.IsTrue(pricesize.size == 100);

            pricesize = new NativePriceSize(-75, -1, 100);
            Assert.IsTrue(pricesize.price == -7.5);
            Assert.IsTrue(pricesize.size == 100);

            pricesize = new NativePriceSize(203000000000L, -8, 1);
            Assert.AreEqual(pricesize.price, 2030);
            Assert.IsTrue(pricesize.size == 1);

            pricesize = NativePriceSize.NO_MARKET;
            Assert.IsTrue(double.IsNaN(pricesize.price));
            Assert.IsTrue(pricesize.size == 0);

            // Preset to non-NaN values so that the assertions show the native call overwrote all
            // three fields.
            pricesize = new NativePriceSize(100, 100, 100);
            Co2NativeTestMethods.co2_get_nan_price_size(out pricesize);

            Assert.IsTrue(double.IsNaN(pricesize.price));
            Assert.AreEqual(pricesize.size, 0);
            Assert.AreEqual(pricesize.exponent, NativePriceSize.NO_MARKET.exponent);
        }

        [Test]
        public void lldatetime_test()
        {
            LLDateTime ll1 = DateTime.MinValue;
            LLDateTime ll2 = DateTime.MinValue;

            // The native call fills ll1 with a time checked against local now and ll2 with one
            // checked against UTC now.
            Co2NativeTestMethods.co2_get_sample_datetime(ref ll1, ref ll2);

            var dt1 = (DateTime)ll1;
            var dt2 = (DateTime)ll2;

            // Date is known
            Assert.AreEqual(dt1.ToShortDateString(), DateTime.Now.ToShortDateString());
            Assert.AreEqual(dt2.ToShortDateString(), DateTime.UtcNow.ToShortDateString());

            void assert_about_equal(int x, int y)
            {
                // The tolerance is one either way: a native second of 41 passes against 40 or 42
                // but fails against 43.
                Assert.That(Math.Abs(x - y) <= 1);
            }

            // Time could advance during native call, but is known closely
            assert_about_equal(dt1.Hour, DateTime.Now.Hour);
            assert_about_equal(dt1.Minute, DateTime.Now.Minute);
            assert_about_equal(dt1.Second, DateTime.Now.Second);
            assert_about_equal(dt2.Hour, DateTime.UtcNow.Hour);
            assert_about_equal(dt2.Minute, DateTime.UtcNow.Minute);
            assert_about_equal(dt2.Second, DateTime.UtcNow.Second);
        }
    }
}
