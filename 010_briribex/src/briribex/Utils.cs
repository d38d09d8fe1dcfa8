/*
 * Helpers for console tools: splitting a command string into arguments, and finding a security by
 * description, numeric id or exchange SecurityID. Each lookup subscribes to the security stream of
 * a MarketDataService and blocks until an update adds a match or the timeout passes, printing
 * progress as it goes. On a timeout it prints a hint and returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;

using briribex.api.admin;
using briribex.api.core;
using briribex.api.md;
using briribex.test;

namespace briribex
{
    public static class Utils
    {
        /// <summary>
        /// Splits on whitespace and takes double-quoted text as one token without the quotes: a "b
        /// c" d gives a, b c and d. There is no escaping. An unclosed quote takes the rest of the
        /// string, a closing quote also ends a token so "x"y gives x and y, "" gives an empty
        /// token, and a lone quote at the end adds nothing.
        /// </summary>
        public static string[] ParseCmdLine(string cmd)
        {
            var res = new List<string>();
            int s = 0;
            int len = cmd.Length;
            for (int k = 0; k < len; ++k)
            {
                while (k < len && char.IsWhiteSpace(cmd[k])) k++;
                if (k == len) break;
                if (cmd[k] == '"')
                {
                    s = ++k;
                    if (k == len) break;
                    while (k < len && cmd[k] != '"') k++;
                }
                else
                {
                    s = k;
                    while (k < len && !char.IsWhiteSpace(cmd[k])) k++;
                }
                // k stops on the closing quote or on the whitespace after the token, and the
                // loop's ++k steps past it.
                res.Add(cmd.Substring(s, k - s));
            }
            return res.ToArray();
        }

        public static briribex.api.SecurityImmutable? ResolveSecurity(this MarketDataService mds, string desc)
        {
            Console.WriteLine($"\nResolving security by description {desc}...");

            briribex.api.SecurityImmutable found;
            try
            {
                // Matches on ToString(), so desc must equal the security's text form exactly; the
                // first update that adds any matching security ends the wait, and the match is
                // then taken from that update's added list.
                var update = mds
                    .subscribei_securities()
                    .FirstOrDefaultAsync(u => u.added.Any(sec => sec.ToString() == desc))
                    .Timeout(TimeSpan.FromSeconds(10))
                    .Wait();
                found = update.added.FirstOrDefault(sec => sec.ToString() == desc);
            }
            catch (TimeoutException)
            {
                ConsoleEx.WriteLine($"\nUnable to find security by description {desc}: timeout expired.", ConsoleColor.Red, ConsoleColor.Black);
                Console.WriteLine("Run \"sparkcmd mds --securities\" to explore available securities.");
                return null;
            }

            Console.WriteLine($"Ok.");

            return found;
        }

        public static briribex.api.SecurityImmutable? ResolveSecurity(this MarketDataService mds, long id)
        {
            Console.WriteLine($"\nResolving security by id {id}...");

            briribex.api.SecurityImmutable found;
            try
            {
                // Same wait as the description lookup, matching on Id instead.
                found = mds
                    .subscribei_securities()
                    .FirstOrDefaultAsync(u => u.added.Any(sec => sec.Id == id))
                    .Timeout(TimeSpan.FromSeconds(10))
                    .Wait()
                    .added
                    .FirstOrDefault(sec => sec.Id == id);
            }
            catch (TimeoutException)
            {
                ConsoleEx.WriteLine($"\nUnable to find security by id {id}: timeout expired.", ConsoleColor.Red, ConsoleColor.Black);
                Console.WriteLine("Run \"sparkcmd mds --securities\" to explore available securities.");
                return null;
            }

            Console.WriteLine("Ok.");

            return found;
        }

        public static briribex.api.SecurityImmutable? ResolveCMESecurity(this MarketDataService mds, ulong id, int timeout_sec = 10)
        {
            Console.WriteLine($"\nResolving security by CME SecurityID {id}...");

            briribex.api.SecurityImmutable found;
            try
            {
                // Only securities that carry Glbx data are considered, matched on its ExchangeId;
                // timeout_sec sets the wait, ten seconds by default.
                found = mds
                    .subscribei_securities()
                    .FirstOrDefaultAsync(u => u.added.Any(sec => sec.HasGlbx && sec.Glbx.ExchangeId == id))
                    .Timeout(TimeSpan.FromSeconds(timeout_sec))
                    .Wait()
                    .added
                    .FirstOrDefault(sec => sec.HasGlbx && sec.Glbx.ExchangeId == id);
            }
            catch (TimeoutException)
            {
                ConsoleEx.WriteLine($"\nUnable to find security by CME SecurityID {id}: timeout expired.", ConsoleColor.Red, ConsoleColor.Black);
                Console.WriteLine("Run \"sparkcmd mds --securities\" to explore available securities.");
                return null;
            }

            Console.WriteLine("Ok.");

            return found;
        }
    }
}
