/*
 * Sample test group for the runner. It holds a plain passing test, one ignored test, two async
 * tests that yield before asserting, another synchronous assertion test, and a test that sleeps.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace briribex.test
{
    [TestGroup]
    public class SomeTests : IDisposable
    {
        public void Dispose()
        {
        }

        [Test]
        public void test1() { Assert.IsTrue(true); }

        [Test]
        [Ignore("broken")]
        public void test2() { Assert.IsTrue(true); }

        [Test]
        public async Task async_test()
        {
            // Task.Yield makes the method return a Task that is not yet complete, so the runner's
            // Wait path is used.
            await Task.Yield();
            Assert.IsTrue(true);
        }

        [Test]
        public async Task async_fail_test()
        {
            await Task.Yield();
            Assert.IsFalse(false);
        }

        [Test]
        public void fail_test() { Assert.IsFalse(false); }

        [Test]
        public void timeout()
        {
            // Sleeps thirty seconds while the test keeps TestAttribute's default Timeout of 10.
            Thread.Sleep(TimeSpan.FromSeconds(30));
        }
    }
}
