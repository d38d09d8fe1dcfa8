/*
 * Starts and stops the native library for managed code. init passes the command line to native
 * code, runs its initializer, and once per process sets up spark_lib and registers its teardown.
 * shutdown later runs every registered handler from a shared static stack, newest first.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Text;
using System.Threading;
using briribex.co2;
using briribex.utils;

namespace briribex
{
    public static class BRIRIBEX
    {
        public static void init()
        {
            var cmdline_args = Environment.GetCommandLineArgs();
            BRIRIBEXNativeMethods.provide_command_line(cmdline_args, cmdline_args.Length);

            const int buffer_size = 4096;
            var buffer = new StringBuilder(buffer_size);
            // A false return throws, using whatever message the native side wrote into the
            // 4096-character buffer as the exception text.
            if (!BRIRIBEXNativeMethods.initialize_nothrow(buffer, buffer.Capacity))
            {
                throw new ApplicationException(buffer.ToString());
            }

            // Atomically flips the flag from 0 to 1, so spark_lib is set up once even if init runs
            // again or on two threads at once.
            if (Interlocked.CompareExchange(ref _needs_init_spark_lib, 1, 0) == 0)
            {
                BRIRIBEXNativeMethods.init_spark_lib();
                BRIRIBEX.add_shutdown_handler(BRIRIBEXNativeMethods.finit_spark_lib, "spark_lib");
            }
        }

        public static void shutdown()
        {
            Log.Gen.info($"BRIRIBEX: invoking {_on_shutdown.Count} handlers");
            // Pops until the stack is empty, so a second shutdown runs nothing; a handler that
            // throws leaves the rest on the stack.
            while (_on_shutdown.Count > 0)
            {
                var handler = _on_shutdown.Pop();
                handler.Item1();
            }
        }

        public static void add_shutdown_handler(Action handler, string description)
        {
            _on_shutdown.Push((handler, description));
        }

        public static IEnumerable<string> remove_config_arg(string[] args)
        {
            var skip = 0;

            foreach (var a in args)
            {
                // The match is case-insensitive and drops both the flag and the argument after it,
                // so ["a", "-ConfigServer", "h", "b"] yields "a", "b".
                if (a.ToLower() == "-configserver")
                {
                    skip = 2;
                }

                if (skip > 0)
                {
                    --skip;
                    continue;
                }
                else
                {
                    yield return a;
                }
            }
        }

        private static Stack<(Action, string)> _on_shutdown = new Stack<(Action, string)>();
        private static int _needs_init_spark_lib = 0;
    }
}
