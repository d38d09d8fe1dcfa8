/*
 * Runs test methods one after another on the calling thread and sends one TestResult per test to a
 * report callback supplied by the caller. Ignored tests are reported with the Ignored status and
 * their reason, and they are never set up. Every other test goes through setup, run and teardown.
 * The result's Status records the last step reached, so a failed result shows where it stopped.
 * Asynchronous tests are waited on until they finish, before teardown.
 */
using System.Diagnostics;
using System.Threading.Tasks;
using NUnit.Framework;
using briribex.api.test;
using briribex.collections;
using System.Collections.Generic;
using System;

namespace briribex.test
{
    public static class InProcessTestRunner
    {
        public static void run_tests_synchronously(IEnumerable<TestMethod> tests, Action<TestResult> report, Dictionary<string, string> param)
        {
            foreach (TestMethod test in tests)
            {
                if (test.ignored)
                {
                    TestResult result = new TestResult
                    {
                        TestName = test.full_name,
                        Status = TestResult.Types.Step.Ignored,
                        Message = test.ignored_reason
                    };

                    report(result);
                    continue;
                }
                run_test_synchronously(test, report, param);
            }
        }

        public static void run_test_synchronously(TestMethod test, Action<TestResult> report, Dictionary<string, string> param)
        {
            Console.WriteLine($"Running {test.full_name}...");
            TestResult result = new TestResult
            {
                TestName = test.full_name,
                Status = TestResult.Types.Step.Setup
            };
            try
            {
                using (TestMethod.LiveTest live_test = test.setup(param))
                {
                    result.Status = TestResult.Types.Step.Test;
                    // run returns the method's return value. For a void method this is null, so
                    // the cast gives null and the Wait is skipped. An async method's Task is
                    // blocked on here.
                    using (var task = live_test.run() as Task)
                    {
                        task?.Wait();
                    }
                    result.Status = TestResult.Types.Step.Teardown;
                }
                // Pass is set only after the using block has disposed the instance, so an
                // exception thrown during teardown leaves Status at Teardown.
                result.Status = TestResult.Types.Step.Pass;
            }
            catch (AssertFailure ee)
            {
                result.Message = $"Assertion Failure:\n{ee.Message}\nLocation:{ee._filename}:{ee._line}";
            }
            catch (Exception ee)
            {
                // Exceptions raised through reflection or Task.Wait arrive wrapped, so the inner
                // exception is checked for an assertion failure first.
                AssertFailure cause = ee.InnerException as AssertFailure;
                if (cause != null)
                    result.Message = $"Assertion Failure:\n{cause.Message}\nLocation:{cause._filename}:{cause._line}";
                else if (ee.InnerException != null)
                    result.Message = $"Unexpected error: {ee.InnerException}";
                else
                    result.Message = "Unexpected error: " + ee.Message + "\n\n" + ee.StackTrace;
            }
            finally
            {
                // Reporting from finally means each test that was not ignored produces exactly one
                // result, whether it passed or failed.
                report(result);
            }
        }
    }
}
