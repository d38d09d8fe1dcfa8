/*
 * Runs once before the assembly's NUnit tests: Unit tests get test configuration and return early;
 * every other type gets full initialization.
 */
using briribex.test;
using pelvario.config;
using NUnit.Framework;

[SetUpFixture]
public class SparkTestInit
{
    [OneTimeSetUp]
    public void init()
    {
        init(TestType.System);
    }

    public static void init(TestType type)
    {
        if (type == TestType.Unit)
        {
            Configuration.initialize_for_test("");
            return;
        }

        Configuration.initialize();
    }
}
