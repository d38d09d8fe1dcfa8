/*
 * Tests a two-leg buy spread with the LeanSpreader algo in the MiFID-like setup. Each leg gets a
 * book one point either side of a fixed market. The target price is set to the cost of buying one
 * first leg and selling three second legs against that book.
 */
using briribex.api;
using briribex.api.orderman;
using briribex.test;
using MathNet.Numerics.Statistics;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace briribex.tests
{
    /// <summary>
    /// Test for LeanSpreader Algo in an environment where access to MiFID-like (only historical data is allowed) is not available.
    /// </summary>
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
    public class LeanSpreaderMifidLikeTests : InternalSpreaderTestBase
    {
        #region Constructors

        public LeanSpreaderMifidLikeTests(Dictionary<string, string> param) : base("LeanSpreader", param)
        {
        }

        #endregion

        [Test(Timeout = 240)]
        public async Task test_lean_spreader_simple_buy()
        {
            // Both legs are futures on the same symbol; the last argument selects the first or
            // second contract found.
            var leg1 = await MarketDataUtilities.get_security_with_market(_md_service, test_symbols.Item1, SecurityType.Future, 0);
            var leg2 = await MarketDataUtilities.get_security_with_market(_md_service, test_symbols.Item1, SecurityType.Future, 1);

            var leg1_market = 200.0;
            var leg2_market = 170.0;
            await setup_leg_markets((leg1, leg1_market + 1, leg1_market - 1),
                                    (leg2, leg2_market + 1, leg2_market - 1));
            int leg1Size = 1;
            double leg1Ratio = 1;
            int leg2Size = -3;
            double leg2Ratio = -3;
            // The first leg is bought at 201 and three second legs are sold at 169, so 201 + 169 ×
            // (-3) = -306.
            var spreader_rate = (leg1_market + 1) * leg1Ratio + (leg2_market - 1) * leg2Ratio;
            await testInternalSpreaderOrder(spreader_rate, (leg1, leg1Size, leg1Ratio), (leg2, leg2Size, leg2Ratio));
        }
    }
}
