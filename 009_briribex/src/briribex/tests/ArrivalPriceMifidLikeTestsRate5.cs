/*
 * Reruns every inherited arrival-price test unchanged, using MifidLikeRate5.conf as the
 * configuration instead of MifidLike.conf.
 */
using System.Collections.Generic;
using briribex.api;
using briribex.test;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLikeRate5.conf")]
    public class ArrivalPriceMifidLikeTestsRate5 : ArrivalPriceMifidLikeTests
    {
        public ArrivalPriceMifidLikeTestsRate5(Dictionary<string,string> param) : base(param)
        {
        }
    }
}
