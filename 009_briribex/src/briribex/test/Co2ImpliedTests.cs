/*
 * Declares a test group holding one test method whose body is empty.
 */
using briribex.api;
using briribex.api.orderman;
using briribex.api.md;
using briribex.collections;
using briribex.api.admin;
namespace briribex.test
{
    [TestGroup]
    class Co2ImpliedTests
    {
        [Test]
        public void co2_test_implied_merge()
        {
        }
    }
}
