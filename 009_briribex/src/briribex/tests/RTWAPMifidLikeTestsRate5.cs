/*
 * Reuses the inherited RTWAP tests unchanged, with the test group pointed at MifidLikeRate5.conf
 * instead of MifidLike.conf.
 */
using System.Collections.Generic;
using briribex.test;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLikeRate5.conf")]
    public class RTWAPMifidLikeTestsRate5 : RTWAPMifidLikeTests
    {
        public RTWAPMifidLikeTestsRate5(Dictionary<string, string> param) : base(param) { }
    }
}
