/*
 * Runs the TWAP MiFID-like system tests against two more configurations by subclassing the shared
 * test class with only a different config file in the TestGroup attribute, so every inherited test
 * runs once per configuration.
 */
using NUnit.Framework;
using System.Collections.Generic;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.fix;


using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


using briribex.test;


namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLikeRate5.conf")]
    public class TWAPMifidLikeTestsRate5 : TWAPMifidLikeTests
    {
        public TWAPMifidLikeTestsRate5(Dictionary<string, string> param) : base(param) {}
    }

    /// <summary>
    /// The constructors only pass the parameter dictionary to the base class, so these two classes
    /// differ from each other and from the base only in the attached config path.
    /// </summary>
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLikeWithDelay.conf")]
    public class TWAPMifidLikeTestsWithDelay : TWAPMifidLikeTests
    {
        public TWAPMifidLikeTestsWithDelay(Dictionary<string, string> param) : base(param) {}
    }
}
