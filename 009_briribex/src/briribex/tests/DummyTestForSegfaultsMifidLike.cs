/*
 * Holds three tests that each only await a 100 ms delay. A run therefore does nothing beyond what
 * MifidLikeTestBase, constructed with "VWAP", and the test framework do around each test under
 * MifidLike.conf, and no order is sent.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.orderman;
using briribex.api.core;
using briribex.test;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
    public class DummyTestForSegfaultsMifidLike : MifidLikeTestBase
    {
        public DummyTestForSegfaultsMifidLike(Dictionary<string,string> param) : base("VWAP",param)
        {
        }

        [Test(Timeout = 30 * 1000)]
        public async Task test()
        {
            await Task.Delay(100);
        }

        [Test(Timeout = 30 * 1000)]
        public async Task test1()
        {
            await Task.Delay(100);
        }

        [Test(Timeout = 30 * 1000)]
        public async Task test2()
        {
            await Task.Delay(100);
        }
    }
}
