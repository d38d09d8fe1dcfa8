/*
 * Reuses the inherited RTWAP tests unchanged, with the test group pointed at
 * MifidLikeWithDelay.conf instead of MifidLike.conf.
 */
using System.Collections.Generic;
using briribex.test;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLikeWithDelay.conf")]
    public class RTWAPMifidLikeTestsWithDelay : RTWAPMifidLikeTests
    {
        public RTWAPMifidLikeTestsWithDelay(Dictionary<string, string> param) : base(param) { }
    }
}
