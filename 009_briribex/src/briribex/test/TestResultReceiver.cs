/*
 * Collects test results and writes pass, failure, skip, timeout and crash lines to the console,
 * keeping running counts. A listening process picks a free loopback port and publishes it in an
 * environment variable. It then parses each HTTP POST body as a protobuf TestResult. A process
 * that sees that variable gets a reporter that posts results to the port; any other process prints
 * them itself. With defer set, results are held until print_summary replays them after a separator
 * and writes the totals.
 */
using System;
using System.Collections.Generic;
using briribex.api.test;
using System.Net.Sockets;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using Google.Protobuf;
using System.Threading.Tasks;

namespace briribex.test
{
    /// <summary>
    /// Receives test progress/status messages and prints them to the console. When listen is called, results
    /// posted over HTTP by other test processes are received on a port advertised through the environment.
    /// get_reporter returns a reporter that posts to that port when one is set, or prints directly otherwise.
    /// </summary>
    class TestResultReceiver : IDisposable
    {
        const string BRIRIBEX_UTEST_PORT = "BRIRIBEX_UTEST_PORT";

        private System.Net.HttpListener _listener;
        /// <summary>
        /// Tested once per loop pass, before the wait for the next request.
        /// </summary>
        private bool _running;

        private int _pass;
        private int _skip;
        private int _fail;
        /// <summary>
        /// Timeouts also add to _fail, so the summary counts each timeout once, as a failure.
        /// </summary>
        private int _timeout;
        private bool _defer;

        private readonly List<TestResult> _deferred = new List<TestResult>();

        public TestResultReceiver(bool defer)
        {
            _defer = defer;
        }

        public async Task listen()
        {
            _running = true;
            _listener = new HttpListener();

            var port = get_available_port();
            // Setting the variable in this process lets child processes started afterwards inherit
            // the port, and get_reporter in this process also sees it from then on.
            Environment.SetEnvironmentVariable(BRIRIBEX_UTEST_PORT, port.ToString());

            _listener.Prefixes.Add($"http://localhost:{port}/");
            _listener.Start();

            while (_running)
            {
                var context = await _listener.GetContextAsync();
                // The request body must be a TestResult encoded with protobuf; the response is
                // closed without a body.
                var result = TestResult.Parser.ParseFrom(context.Request.InputStream);
                context.Response.Close();

                print_result(result);
            }
        }

        /// <summary>
        /// Gets a <see cref="TestResult"/> reporter to use in the test. 
        /// </summary>
        /// <returns>The reporter.</returns>
        public Action<TestResult> get_reporter()
        {
            // A value that parses as uint is taken as the listener's port and results go over
            // HTTP; a missing or non-numeric value falls back to printing here.
            if (uint.TryParse(Environment.GetEnvironmentVariable(BRIRIBEX_UTEST_PORT), out var port))
            {
                return r => post_result(port, r);
            }

            return print_result;
        }

        private void post_result(uint port, TestResult result)
        {
            using (var client = new HttpClient())
            {
                var request = new HttpRequestMessage(HttpMethod.Post, $"http://localhost:{port}/");
                // The body is the protobuf encoding of the result, which listen reads back with
                // TestResult.Parser.ParseFrom.
                request.Content = new ByteArrayContent(result.ToByteArray());

                // The send completes before the client is disposed.
                client.SendAsync(request).GetAwaiter().GetResult();
            }
        }

        public void print_result(TestResult result)
        {
            // ResultCount rises on every call, deferred or not, while the pass, fail and skip
            // counters change only when a result is actually printed.
            ResultCount++;

            if (_defer)
            {
                _deferred.Add(result);
                return;
            }

            Console.Write(result.TestName);
            Console.Write(": ");

            const System.ConsoleColor BLACK = System.ConsoleColor.Black;

            // Setup, Teardown and Test name the step that failed, and all three go through
            // print_fail; a status with no case here prints only the name and a newline.
            switch (result.Status)
            {
                case TestResult.Types.Step.Pass:
                    _pass++;
                    ConsoleEx.Write("PASS", System.ConsoleColor.Green, BLACK);
                    break;
                case TestResult.Types.Step.Setup:
                    print_fail("setup");
                    break;
                case TestResult.Types.Step.Teardown:
                    print_fail("teardown");
                    break;
                case TestResult.Types.Step.Test:
                    print_fail("");
                    break;
                case TestResult.Types.Step.Ignored:
                    _skip++;
                    ConsoleEx.Write("IGNORED", System.ConsoleColor.Yellow, BLACK);
                    break;
                case TestResult.Types.Step.Timeout:
                    _timeout++;
                    _fail++;
                    ConsoleEx.Write("TIMEOUT", System.ConsoleColor.DarkYellow, BLACK);
                    break;
                case TestResult.Types.Step.Crash:
                    _fail++;
                    ConsoleEx.Write("CRASH", System.ConsoleColor.Red, BLACK);
                    break;
            }

            Console.WriteLine();

            // A local function, so it can read result and update _fail. An empty type prints a
            // bare FAILED, and a non-empty message follows on its own line.
            void print_fail(string type)
            {
                _fail++;

                ConsoleEx.Write("FAILED", System.ConsoleColor.DarkRed, System.ConsoleColor.Black);
                if (!string.IsNullOrEmpty(type))
                {
                    ConsoleEx.Write(" - " + type, System.ConsoleColor.DarkRed, System.ConsoleColor.Black);
                }
                Console.WriteLine();

                if (!string.IsNullOrEmpty(result.Message))
                {
                    ConsoleEx.Write("==>", System.ConsoleColor.White, System.ConsoleColor.DarkRed);
                    Console.Write(" ");
                    ConsoleEx.WriteLine(result.Message, System.ConsoleColor.DarkRed, System.ConsoleColor.Black);
                }
            }
        }

        public void print_begin()
        {
            Console.WriteLine();
            Console.WriteLine("****************************************");
        }

        public void print_summary()
        {
            if (_defer && _deferred.Count > 0)
            {
                print_begin();
                // Defer is cleared before the replay so each stored result is printed and counted
                // rather than stored again.
                _defer = false;
                foreach (var r in _deferred)
                {
                    print_result(r);
                }
            }

            // The total is pass + fail + skip. For example, 3 passes, 1 timeout and 2 ignored give
            // Total 6, Passed 3, Failed 1, Skipped 2.
            Console.WriteLine($"Total tests: {_pass + _fail + _skip}.  Passed: {_pass}.  Failed: {_fail}.  Skipped: {_skip}.");
        }

        public int ErrorCount { get => _fail; }
        public int ResultCount { get; set; }

        public void Dispose()
        {
            _running = false;
            _listener?.Stop();
            _listener?.Close();
        }

        private int get_available_port()
        {
            // Binding to port 0 lets the OS pick a free loopback port; the port is read back and
            // released before HttpListener binds it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();

            var port = ((IPEndPoint)listener.LocalEndpoint).Port;

            listener.Stop();

            return port;
        }
    }
}
