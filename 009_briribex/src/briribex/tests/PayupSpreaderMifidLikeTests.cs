/*
 * A system test that places a two-leg spread order through the PayupSpreader algo and checks the
 * price the spreader is expected to derive from the leg markets. It sets up a quoted market on two
 * futures of the same symbol and then hands the legs, quantities, ratios and expected spread price
 * to the shared testInternalSpreaderOrder check.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;

using briribex.api;
using briribex.api.orderman;
using briribex.test;

namespace briribex.tests
{
    using JToken = Newtonsoft.Json.Linq.JToken;

    [TestGroup(ConfigPath = "data_files/test_conf/MifidLike.conf", TestType = TestType.System)]
    public class PayupSpreaderMifidLikeTests : InternalSpreaderTestBase
    {
        // --------- constructors ---------
        public PayupSpreaderMifidLikeTests(Dictionary<string, string> param) : base(algo_name: "PayupSpreader", param: param){}

        // --------- tests ---------
        [Test(Timeout = 240)]
        public async Task test_payup_spreader_simple_buy()
        {
            var sec_leg1 = await MarketDataUtilities.get_security_with_market(_md_service, test_symbols.Item1, SecurityType.Future, 0);
            // Index 0 and index 1 pick two different futures of the same test symbol, so the legs
            // are distinct contracts.
            var sec_leg2 = await MarketDataUtilities.get_security_with_market(_md_service, test_symbols.Item1, SecurityType.Future, 1);

            double leg1_price = 200;
            double leg2_price = 170;
            await setup_leg_markets((sec_leg1, leg1_price+1, leg1_price-1),
                                    (sec_leg2, leg2_price+1, leg2_price-1));

            var leg1_qty = 1;
            var leg1_ratio = 1.0;

            var leg2_qty = -3;
            var leg2_ratio = -3.0;
            // Leg 1 is priced at its +1 side and leg 2, which has a negative ratio, at its -1
            // side. Example: 201 * 1.0 + 169 * -3.0 = 201 - 507 = -306.
            var exp_price = ((leg1_price+1) * leg1_ratio +
                             (leg2_price-1) * leg2_ratio);
            await testInternalSpreaderOrder(exp_price, (leg1_sec:sec_leg1, leg1_qty, leg1_ratio),
                                                       (leg2_sec:sec_leg2, leg2_qty, leg2_ratio));
        }
    }
}
