/*
 * Runs or lists in-process tests. Options pick a test type and optional test names, and tests are
 * found through a lazily created enumerator. Tests run synchronously with an optional key=value
 * parameter string, and the exit code reports the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommandLine;
using Newtonsoft.Json;
using briribex;

namespace sparkcmd
{
  [Verb("test", HelpText = "Run Tests")]
  public class TestCommandOptions
  {
    [Option('t', "timeout", HelpText = "Timeout unit tets", Default = (uint)0)]
    public uint timeout { get; set; }

    [Option('l', "list", HelpText = "List tests")]
    public bool list { get; set; }

    [Option("type", HelpText = "Run all tests of type [Unit|System|Robot|Tsys]")]
    public briribex.test.TestType type { get; set; }

    [Option("parameters", HelpText = "Send a string dictionary into the test: key1=value;key=value2")]
    public string parameters { get; set; }

    [Value(1, MetaName = "Tests", HelpText = "Test list")]
    public IEnumerable<string> tests { get; set; }
  }

  public static class TestCommand
  {
    /// <summary>
    /// The enumerator is created on first use and then shared by listing and running.
    /// </summary>
    static Lazy<briribex.test.TestEnumerator> _enumerator = new Lazy<briribex.test.TestEnumerator>(() =>
                 new briribex.test.TestEnumerator(new string[] { "spark_test" }));
    static briribex.test.TestEnumerator Enumerator { get { return _enumerator.Value; } }

    public static int Run(TestCommandOptions o)
    {
      try {
        // Initialization for the chosen test type runs before any listing or running.
        SparkTestInit.init(o.type);
        briribex.test.ConsoleEx.WriteLine(JsonConvert.SerializeObject(o), ConsoleColor.DarkGray, ConsoleColor.Black);

        // Listing takes precedence and returns 0. Otherwise named tests are matched, and with no
        // names every test of the type runs.
        if (o.list) {
          list_tests(o.type); return 0;
        } if (o.tests.Count() > 0) {
          return run_tests(o, Enumerator.match(o.type, o.tests));
        } else {
          return run_tests(o, Enumerator.get_of_type(o.type));
        }
      } catch (Exception e) {
        briribex.test.ConsoleEx.WriteLine("Unable to run tests: " + e.Message, foreground: ConsoleColor.Gray); // don't use red
        Log.Testing.error("Unable to run tests: " + e.Message);
        return -99;
      }
    }

    static int run_tests(TestCommandOptions o, IEnumerable<briribex.test.TestMethod> tests)
    {
      using (var listener = new briribex.test.TestResultReceiver(false)) {
        Dictionary<string, string> parameters = null;

        // Parsing 'a=1;;b=2' gives a=1 and b=2. Empty pairs are skipped, later duplicate keys
        // overwrite earlier ones, and parameters stays null when the option is empty.
        if (!String.IsNullOrEmpty(o.parameters)) {
          parameters = parameters ?? new Dictionary<string, string>();

          string[] pairs = o.parameters.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
          foreach (string pair in pairs) {
            // Empty parts are dropped as well, so 'a==1' still splits into a and 1; each pair is
            // asserted to yield exactly two parts.
            string[] keyValue = pair.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
            Log.assert(keyValue.Length == 2);
            parameters[keyValue[0]] = keyValue[1];
          }
        }
        
        briribex.test.InProcessTestRunner.run_tests_synchronously(tests, listener.get_reporter(), parameters);

        listener.print_summary();

        // Zero results means nothing matched. The message shows the first name given, or nothing
        // when no names were given, and the command returns -1.
        if (listener.ResultCount == 0) {
          briribex.test.ConsoleEx.Write("No ", foreground: ConsoleColor.Red); briribex.test.ConsoleEx.Write(o.type.ToString(), foreground: ConsoleColor.Yellow);
          briribex.test.ConsoleEx.WriteLine(" tests matched filter '" + o.tests.FirstOrDefault() + "'", foreground: ConsoleColor.Red);
          return -1;
        }

        // The exit code is the number of failed tests, so 0 means every test passed.
        return listener.ErrorCount;
      }
    }

    static void list_tests(briribex.test.TestType test_type)
    {
      Console.WriteLine("All tests: ");

      // Each group of the type is printed with its methods; ignored methods are marked, with their
      // reason when one is given.
      foreach (var g in Enumerator.get_groups_of_type(test_type)) {
        briribex.test.ConsoleEx.WriteLine(g.name, foreground: ConsoleColor.Green);

        foreach (var m in g.methods) {
          Console.Write("  " + m.name);
          if (m.ignored) {
            if (String.IsNullOrEmpty(m.ignored_reason))
              briribex.test.ConsoleEx.Write(" (ignored)", foreground: ConsoleColor.Yellow);
            else
              briribex.test.ConsoleEx.Write(" (ignored: '" + m.ignored_reason + "')", foreground: ConsoleColor.Yellow);
          }
          Console.WriteLine();
        }
      }
    }
  }
}
