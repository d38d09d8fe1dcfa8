/*
 * Inherits all arrival-price tests and runs them unchanged against MifidLikeWithDelay.conf; the
 * constructor only forwards its parameters to the base class.
 */
using System.Collections.Generic;
using briribex.api;
using briribex.api.orderman;
using briribex.api.core;
using briribex.test;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLikeWithDelay.conf")]
    public class ArrivalPriceMifidLikeTestsWithDelay : ArrivalPriceMifidLikeTests
    {
        public ArrivalPriceMifidLikeTestsWithDelay(Dictionary<string,string> param) : base(param)
        {
        }
    }
}
