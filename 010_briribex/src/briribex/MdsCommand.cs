/*
 * Interactive explorer for market data. It subscribes to either the securities or the products
 * stream and merges every item received into a dictionary until ESC is pressed. Each update is
 * merged under a lock and summarized by exchange and type as it arrives. After ESC, a shared flag
 * makes later callbacks stop and the subscription is disposed. A command loop then parses each
 * typed line as a verb (find, random, summary, quit) and hands the dictionary to the matching
 * handler.
 */
using CommandLine;
using System;
using System.Linq;
using System.Collections.Generic;
using briribex.api;
using briribex.api.core;
using briribex.api.md;
using briribex.test;
using System.Reactive.Linq;
using System.Reactive.Disposables;

namespace briribex
{
    /// <summary>
    /// Parse data service command line parameters and executes corresponding commands.
    /// </summary>
    public static class MdsCommand
    {
        /// <summary>
        /// Securities win when both flags are set, because that branch returns first; with neither
        /// flag set the result is -1.
        /// </summary>
        public static int Run(MdsCommandOptions o)
        {
            if (o.securities)
                return securities();

            if (o.products)
                return products();

            return -1;
        }

        // Securities Repl
        private static int securities()
        {
            Console.WriteLine("\nReading securities stream (press ESC to stop)...");
            var mds = new ServiceContext().locate<MarketDataService>("");
            // Keyed by the security's ToString text, so two securities that render the same text
            // keep only the later one.
            Dictionary<string, SecurityImmutable> all_securities = new Dictionary<string, SecurityImmutable>();
            // Captured by the callback and written under the same lock the callback holds while
            // merging, so once it is true no further items are stored.
            var stopped = false;
            // Runs on each stream update. The exchange and type counts it prints cover only that
            // update's items, because both dictionaries are created anew on each call.
            var sub = mds.subscribei_securities().Subscribe(u =>
            {
                Console.WriteLine($"\nRead {u.all.Count()} securities.");
                Dictionary<Venue, int> exchanges = new Dictionary<Venue, int>();
                Dictionary<SecurityType, int> sectypes = new Dictionary<SecurityType, int>();
                // The lock covers only the merging loop; the summary lines below are printed
                // outside it.
                lock (all_securities)
                foreach (var se in u.all)
                {
                    // Returning leaves the whole callback, so a stopped update also skips its
                    // summary lines.
                    if (stopped) return;
                    all_securities[se.ToString()] = se;
                    var t = se.security_type();
                    // Counts per key: the first item of a type stores 1 and each later one adds 1,
                    // so three futures give Future(3).
                    sectypes[t] = sectypes.ContainsKey(t) ? sectypes[t] + 1: 1;
                    var e = se.Exchange;
                    exchanges[e] = exchanges.ContainsKey(e) ? exchanges[e] + 1 : 1;
                }

                Console.WriteLine($"{exchanges.Keys.Count} exchanges: " + string.Join(", ", exchanges.Select(x => $"{x.Key}({x.Value})")));
                Console.WriteLine($"{sectypes.Keys.Count} security types: " + string.Join(", ", sectypes.Select(x => $"{x.Key}({x.Value})")));
                Console.WriteLine("Press ESC to unsubscribe and explore...");
            });

            ConsoleKeyInfo cki;
            do
            {
                // This blocks the main thread while updates arrive on the subscription. The
                // subscription is disposed after ESC, so the commands below read a settled
                // all_securities.
                cki = Console.ReadKey();
            } 
            while (cki.Key != ConsoleKey.Escape);
            // The main thread can take the lock only while no callback is inside its merging loop.
            // An update already in progress is therefore merged in full, and any update that
            // enters afterwards returns on its first item.
            lock (all_securities)
                stopped = true;
            // Disposed outside the lock: it waits for a running callback, which may be waiting on the lock.
            sub.Dispose();

            // This is the size of the merged snapshot. It can be smaller than the sum of the
            // per-update counts, because repeated keys overwrite.
            Console.WriteLine($"\nRead {all_securities.Count} securities.");
            // An empty snapshot ends the command with -1 without entering the command loop.
            if (all_securities.Count == 0)
                return -1;
            
            // Enum option values are matched case-insensitively, and help or error text is written
            // to the console.
            var pr = new CommandLine.Parser(ps =>
            {
                ps.CaseInsensitiveEnumValues = true;
                ps.HelpWriter = Console.Out;
            });

            var quit = false;
            // Starting with --help makes the first pass print the list of verbs before the first
            // prompt appears.
            var args = new[] { "--help" };
            while(true)
            {
                // Each handler's return value is discarded; only the quit verb changes control
                // flow. Parse errors, including the help request, map to 1 and only print help
                // text.
                pr.ParseArguments<FindSecurityOptions, RandomSecuritiesOptions, SecuritiesSummaryOptions, MdsQuitOtions>(args)
                  .MapResult(
                  (FindSecurityOptions o)  => find_security(all_securities, o),
                  (RandomSecuritiesOptions o)  => random_securities(all_securities, o),
                  (SecuritiesSummaryOptions o) => securities_summary(all_securities, o),
                  (MdsQuitOtions o) => { quit = true; return 0; },
                  errors => 1);
                if (quit)
                    break;

                ConsoleEx.WriteLine("\nPlease enter command:", ConsoleColor.Yellow, ConsoleColor.Black);
                // The next console line is split into an argument array by Utils.ParseCmdLine and
                // parsed on the next pass of the loop.
                args = Utils.ParseCmdLine(Console.ReadLine());
            }

            return 0;
        }

        /// <summary>
        /// Prints the securities that pass every given filter. An unset filter (zero number, empty
        /// string, no type flag) lets every security through.
        /// </summary>
        private static int find_security(Dictionary<string, SecurityImmutable> all_securities, FindSecurityOptions o)
        {
            // Lowercased in place on the options object, so the comparisons below can lowercase
            // only the security side.
            if (!string.IsNullOrEmpty(o.description))
                o.description = o.description.ToLower();

            if (!string.IsNullOrEmpty(o.exchange))
                o.exchange = o.exchange.ToLower();

            var securities = all_securities.Values
                .Where(sec => {
                    // Zero means no filter, both for id (compared with exchange_id()) and for key
                    // (compared with Id).
                    if (o.id != 0 && sec.exchange_id() != o.id)
                        return false;
                    if (o.key != 0 && sec.Id != o.key)
                        return false;
                    // A security passes if its type matches any type flag that is set, or if no
                    // flag is set at all. For example, with -f -o a Future or an Option passes and
                    // an Equity is dropped.
                    if (!(o.futures && sec.security_type() == global::briribex.api.SecurityType.Future
                        || o.options && sec.security_type() == global::briribex.api.SecurityType.Option
                        || o.spreads && sec.security_type() == global::briribex.api.SecurityType.Spread
                        || o.fi && sec.security_type() == global::briribex.api.SecurityType.FixedIncome
                        || o.equities && sec.security_type() == global::briribex.api.SecurityType.Equity
                        || !o.futures && !o.options && !o.spreads && !o.fi && !o.equities))
                        return false;
                    if (!string.IsNullOrEmpty(o.exchange) && sec.Exchange.ToString().ToLower() != o.exchange)
                        return false;
                    // The symbol must match exactly, including case, unlike the exchange and
                    // description filters.
                    if (!string.IsNullOrEmpty(o.symbol) && sec.Symbol != o.symbol)
                        return false;
                    // The description filter is a substring test on the lowercased ToString text.
                    if (!string.IsNullOrEmpty(o.description) && !sec.ToString().ToLower().Contains(o.description))
                        return false;
                    return true; })
                .Select(sec => o.all ? $"{sec.CloneToMutable()}" : $"{sec.ToString()} ({sec.exchange_id()}:{sec.Id})");

            // The query is lazy, so each Count() call and the Join re-run the filter over all
            // securities.
            if(securities.Count() > 0)
                Console.WriteLine(string.Join(o.all ? "\n\n" : ", ", securities));
            Console.WriteLine($"\n{securities.Count()} securities found.");

            return 0;
        }

        /// <summary>
        /// Prints up to count random securities for each selected type; a count of 0 returns -1
        /// before anything is printed.
        /// </summary>
        private static int random_securities(Dictionary<string, SecurityImmutable> all_securities, RandomSecuritiesOptions o)
        {
            if (o.count == 0)
                return -1;

            Console.WriteLine($"{o.count} random securities:");
            // Seed 0 gives an unseeded Random. Any other seed repeats the same picks for the same
            // snapshot and options.
            var random = o.seed == 0 ? new Random() : new Random(o.seed);
            if (!string.IsNullOrEmpty(o.exchange))
                o.exchange = o.exchange.ToLower();

            // When no type flag is set, all five types are handled as if their flags were set.
            if (!o.futures && !o.options && !o.spreads && !o.fi && !o.equities)
                o.futures = o.options = o.spreads = o.fi = o.equities = true;

            // Each type draws its own sample from the same Random, so the picks for later types
            // depend on how many draws earlier types used.
            if (o.futures)
                random_security_type(all_securities, o, random, global::briribex.api.SecurityType.Future);
            if (o.options)
                random_security_type(all_securities, o, random, global::briribex.api.SecurityType.Option);
            if (o.spreads)
                random_security_type(all_securities, o, random, global::briribex.api.SecurityType.Spread);
            if (o.fi)
                random_security_type(all_securities, o, random, global::briribex.api.SecurityType.FixedIncome);
            if (o.equities)
                random_security_type(all_securities, o, random, global::briribex.api.SecurityType.Equity);

            return 0;
        }

        /// <summary>
        /// Lists count random securities of one type. o.exchange arrives already lowercased by the
        /// caller.
        /// </summary>
        private static void random_security_type(Dictionary<string, SecurityImmutable> all_securities, RandomSecuritiesOptions o, Random randomizer, SecurityType sec_type)
        {
            var securities = all_securities.Values
                .Where(sec => sec.security_type() == sec_type && (string.IsNullOrEmpty(o.exchange) || sec.Exchange.ToString().ToLower() == o.exchange))
                .ToList();

            // A count equal to the number of matches takes the else branch, which lists every
            // match and reports the count as too big. For example, count 5 with 5 futures prints
            // all 5 followed by the message.
            if (o.count < securities.Count)
            {
                // Indices 1..N each get a random sort key and the first count are kept. For
                // example, N=10 and count=3 may pick 7, 2, 9, which map to list positions 6, 1, 8.
                var security_list = Enumerable.Range(1, securities.Count).OrderBy(i => randomizer.Next()).Take(o.count).Select(i => securities.ElementAt(i - 1));
                Console.WriteLine($"{sec_type}s: " + string.Join(", ", security_list.Select(x => $"{x.ToString()} ({x.exchange_id()})")));
            }
            else if (securities.Count > 0)
            {
                // Reached only when there is at least one match; a type with no matches prints
                // nothing at all.
                Console.WriteLine($"{sec_type}s: " + string.Join(", ", securities.Select(sec => $"{sec.ToString()} ({sec.exchange_id()})")));
                Console.WriteLine($"{o.count} is too big. " + $"All {securities.Count} {sec_type.ToString().ToLower()} displayed.");
            }
        }

        /// <summary>
        /// Prints the snapshot total, the number of securities per exchange, then the count per
        /// security type within each exchange.
        /// </summary>
        private static int securities_summary(Dictionary<string, SecurityImmutable> all_securities, SecuritiesSummaryOptions o)
        {
            Console.WriteLine($"{all_securities.Count} total securities.");

            // GroupBy is lazy, so the grouping is recomputed for the count, for the join and for
            // the loop.
            var exchange_groups = all_securities.Values.GroupBy(sec => sec.Exchange);
            Console.WriteLine($"{exchange_groups.Count()} exchanges: " + string.Join(", ", exchange_groups.Select(g => $"{g.Key} ({g.Count()})")));
            foreach(var exchange in exchange_groups)
            {
                Console.WriteLine($"{exchange.Key}: " + string.Join(", ", exchange.GroupBy(sec => sec.security_type()).Select(x => $"{x.Key} ({x.Count()})")));
            }

            return 0;
        }

        // ProductDefs Repl
        private static int products()
        {
            var mds = new ServiceContext().locate<MarketDataService>("");
            // Keyed by ProductId, so a product seen again in a later update replaces the stored
            // one.
            Dictionary<uint, ProductImmutable> all_products = new Dictionary<uint, ProductImmutable>();
            Console.WriteLine("\nReading products stream (press ESC to stop)...");
            var stopped = false;
            // Same merge-and-summarize callback as for the securities stream, using each product's
            // Type and Exchange.
            var sub = mds.subscribei_products().Subscribe(p =>
            {
                Console.WriteLine($"\nRead {p.all.Count()} products.");
                Dictionary<Venue, int> exchanges = new Dictionary<Venue, int>();
                Dictionary<SecurityType, int> sectypes = new Dictionary<SecurityType, int>();
                lock (all_products)
                foreach (var product in p.all)
                {
                    // Once stopped is set, a callback that starts later returns here without
                    // storing or printing anything.
                    if (stopped) return;
                    var prod = product.Product;
                    // The stored value is the inner Product; the id is kept only as the dictionary
                    // key.
                    all_products[product.ProductId] = prod;
                    var t = prod.Type;
                    sectypes[t] = sectypes.ContainsKey(t) ? sectypes[t] + 1 : 1;
                    var e = prod.Exchange;
                    exchanges[e] = exchanges.ContainsKey(e) ? exchanges[e] + 1 : 1;
                }

                Console.WriteLine($"{exchanges.Keys.Count} exchanges: " + string.Join(", ", exchanges.Select(x => $"{x.Key}({x.Value})")));
                Console.WriteLine($"{sectypes.Keys.Count} security types: " + string.Join(", ", sectypes.Select(x => $"{x.Key}({x.Value})")));
                Console.WriteLine("Press ESC to unsubscribe and explore...");
            });

            ConsoleKeyInfo cki;
            do
            {
                cki = Console.ReadKey();
            }
            while (cki.Key != ConsoleKey.Escape);
            // Same stop handshake as for securities: the lock waits for a merging callback to
            // finish before the flag is set.
            lock (all_products)
                stopped = true;
            // Disposed outside the lock: it waits for a running callback, which may be waiting on the lock.
            sub.Dispose();

            Console.WriteLine($"\nRead {all_products.Count} products.");
            // When no products were received the command returns -1 and skips the command loop.
            if (all_products.Count == 0)
                return -1;

            var pr = new CommandLine.Parser(ps =>
            {
                ps.CaseInsensitiveEnumValues = true;
                ps.HelpWriter = Console.Out;
            });

            var quit = false;
            var args = new[] { "--help" };
            while (true)
            {
                // Only find, summary and quit are accepted here; random, a securities-only verb,
                // fails to parse and prints help.
                pr.ParseArguments<FindProductOptions, ProductsSummaryOptions, MdsQuitOtions>(args)
                  .MapResult(
                  (FindProductOptions o) => find_product(all_products, o),
                  (ProductsSummaryOptions o) => products_summary(all_products, o),
                  (MdsQuitOtions o) => { quit = true; return 0; },
                  errors => 1);

                if (quit)
                    break;

                ConsoleEx.WriteLine("\nPlease enter command:", ConsoleColor.Yellow, ConsoleColor.Black);
                args = Utils.ParseCmdLine(Console.ReadLine());
            }

            return 0;
        }

        /// <summary>
        /// Same two-level summary as securities_summary: products per exchange, then per type
        /// within each exchange.
        /// </summary>
        private static int products_summary(Dictionary<uint, ProductImmutable> all_products, ProductsSummaryOptions o)
        {
            Console.WriteLine($"{all_products.Count} total products.");

            var exchange_groups = all_products.Values.GroupBy(prod => prod.Exchange);
            Console.WriteLine($"{exchange_groups.Count()} exchanges: " + string.Join(", ", exchange_groups.Select(g => $"{g.Key} ({g.Count()})")));
            foreach (var exchange in exchange_groups)
            {
                Console.WriteLine($"{exchange.Key}: " + string.Join(", ", exchange.GroupBy(prod => prod.Type).Select(x => $"{x.Key} ({x.Count()})")));
            }

            return 0;
        }

        /// <summary>
        /// Filters products by type flags, exchange and partial symbol. Unlike find_security, there
        /// is no id, key or exact-symbol filter.
        /// </summary>
        private static int find_product(Dictionary<uint, ProductImmutable> all_products, FindProductOptions o)
        {
            if (!string.IsNullOrEmpty(o.description))
                o.description = o.description.ToLower();

            if (!string.IsNullOrEmpty(o.exchange))
                o.exchange = o.exchange.ToLower();

            var securities = all_products
                .Where(prod => {
                    // Type filter works as in find_security: any set flag that matches passes, and
                    // with no flags set every type passes.
                    if (!(o.futures && prod.Value.Type == global::briribex.api.SecurityType.Future
                        || o.options && prod.Value.Type == global::briribex.api.SecurityType.Option
                        || o.spreads && prod.Value.Type == global::briribex.api.SecurityType.Spread
                        || o.fi && prod.Value.Type == global::briribex.api.SecurityType.FixedIncome
                        || o.equities && prod.Value.Type == global::briribex.api.SecurityType.Equity
                        || !o.futures && !o.spreads && !o.options && !o.fi && !o.equities))
                        return false;
                    if (!string.IsNullOrEmpty(o.exchange) && prod.Value.Exchange.ToString().ToLower() != o.exchange)
                        return false;
                    // The --product text is searched for in the lowercased Symbol.
                    if (!string.IsNullOrEmpty(o.description) && !prod.Value.Symbol.ToLower().Contains(o.description))
                        return false;
                    return true; })
                .Select(prod => $"{prod.Value.Symbol} ({prod.Value.Type}, id {prod.Key})");

            if (securities.Count() > 0)
                Console.WriteLine(string.Join(", ", securities));
            Console.WriteLine($"\n{securities.Count()} products found.");

            return 0;
        }
    }
}
