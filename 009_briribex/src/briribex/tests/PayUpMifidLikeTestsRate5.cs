/*
 * Reruns every inherited Payup test unchanged, only under the MifidLikeRate5 configuration file
 * named on the class.
 */
using System.Collections.Generic;
using briribex.api;
using briribex.api.orderman;
using briribex.test;
using NLog;
using Newtonsoft.Json.Linq;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLikeRate5.conf")]
    public class PayUpMifidLikeTestsRate5 : PayUpMifidLikeTests
    {
        public PayUpMifidLikeTestsRate5(Dictionary<string, string> param) : base(param) {}
    }
}
