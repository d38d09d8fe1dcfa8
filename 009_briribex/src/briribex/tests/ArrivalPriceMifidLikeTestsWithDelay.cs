using System.Collections.Generic;
using briribex.api;
using Log = spark_core.Log;
using briribex.api.orderman;
using briribex.api.core;
using spark_core;
using briribex.test;
using Boost.Collections;

namespace briribex.tests
{
    /// <summary>
    /// Runs the inherited ArrivalPrice tests unchanged, under the WithDelay configuration; only the
    /// config path differs.
    /// </summary>
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLikeWithDelay.conf")]
    public class ArrivalPriceMifidLikeTestsWithDelay : ArrivalPriceMifidLikeTests
    {
        public ArrivalPriceMifidLikeTestsWithDelay(Dictionary<string,string> param) : base(param)
        {
        }
    }
}
