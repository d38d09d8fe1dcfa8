/*
 * Reruns every inherited Payup test unchanged, only under the MifidLikeWithDelay configuration
 * file named on the class.
 */
using System.Collections.Generic;
using briribex.api;
using briribex.api.orderman;
using briribex.test;
using NLog;
using Newtonsoft.Json.Linq;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLikeWithDelay.conf")]
    public class PayUpMifidLikeTestsWithDelay : PayUpMifidLikeTests
    {
        public PayUpMifidLikeTestsWithDelay(Dictionary<string, string> param) : base(param) {}
    }
}
