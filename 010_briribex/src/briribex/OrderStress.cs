/*
 * Places a ladder of limit orders on every security that currently shows a price, as a load test
 * of the order service. Run reads credentials from the console, stops on a failed login or a
 * deployment type of PROD, then enumerates all_markets lazily. Each market's best bid and ask come
 * from best, which combines the direct and implied top levels. For each side, mkorder builds depth
 * orders stepped one tick further from the touch, and each order is timed, logged and followed by
 * a pause.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

using CommandLine;
using Google.Protobuf.Collections;

using briribex.api;
using briribex.api.admin;
using briribex.api.core;
using briribex.api.md;
using briribex.api.orderman;
using briribex.co2;
using briribex.config;
using briribex.test;

using pelvario.co2;
using pelvario.config;

namespace briribex
{
    public static class OrderStress
    {
        /// <summary>
        /// Lazy iterator: the requests below run only when Run starts enumerating, and markets are
        /// handed back one at a time as the loop places orders.
        /// </summary>
        static IEnumerable<Market> all_markets(ServiceContext ctx)
        {
            var mds        = ctx.locate<MarketDataService>();
            System.Threading.Thread.Sleep(100);
            // The request uses an empty symbol and Unset venue and type; every returned security
            // then goes into a single get_md call with cursor 0.
            var all_secs   = mds.get_securities(new SecuritiesRequest { Symbol = "", Exchange = Venue.Unset, Type = SecurityType.Unset, });
            var mdr        = new briribex.api.md.MDRequest();
            mdr.Subject.AddRange(all_secs.Security.Select(x => new MDEntryID { SecurityId = x.Id, Cursor = 0 }));
            var all_levels = mds.get_md(mdr);

            // ToDictionary throws on duplicate ids, and the lookup in the loop throws if a data
            // entry names a security missing from this list.
            Dictionary<uint, Security> dsecs = all_secs.Security.ToDictionary(x => x.Id);

            foreach (var e in all_levels.Entry)
            {
                // Despite the variable names, the first value is the bid, the higher of the direct
                // and implied top bids, and the second is the ask, the lower of the two top asks;
                // e.g. direct bid 101 and implied bid 100 give 101.
                var direct_best  = best((a, b) => a > b ? a : b, e.DirectMbp?.Bids?.FirstOrDefault(),  e.ImpliedMbp?.Bids?.FirstOrDefault());
                var implied_best = best((a, b) => a < b ? a : b, e.DirectMbp?.Asks?.FirstOrDefault(),  e.ImpliedMbp?.Asks?.FirstOrDefault());

                // Only securities with no price on either side are skipped; a single missing side
                // still yields a market whose bid or ask is null.
                if (!direct_best.HasValue && !implied_best.HasValue)
                {
                    continue;
                }

                yield return new Market
                {
                    security = dsecs[e.Id.SecurityId].immutable(),
                    bid      = direct_best,
                    ask      = implied_best,
                };
            }
        }

        /// <summary>
        /// Folds the non-null levels with comp after converting each to IntPrice from mantissa and
        /// exponent; returns null when every argument is null, and a lone non-null level unchanged.
        /// </summary>
        static IntPrice? best(Func<IntPrice, IntPrice, IntPrice> comp, params PriceSizeMessage[] ps)
        {
            IntPrice? b = null;
            foreach (var p in ps)
            {
                if (p == null)
                    continue;
                var pp = new IntPrice(p.Mantissa, (sbyte) p.Exponent);
                if (b == null)
                {
                    b = pp;
                }
                else
                {
                    b = comp(b.Value, pp);
                }
            }
            return b;
        }

        /// <summary>
        /// Builds a day limit order marked manual for account 1 and user 1, with the caller's
        /// double price and size.
        /// </summary>
        static Create mkorder(uint security, double price, long size, Side side)
        {
            return new Create
            {
                Price      = price,
                Quantity   = size,
                NewOrder   = new OrderDefinition
                {
                    SecurityKey           = security,
                    Side                  = side,
                    AccountId             = 1,
                    UserId                = 1,
                    Algo                  = "{ \"@type\": \"Limit\" }",
                    TimeInForce           = TimeInForce.Day,
                    ManualOrderIndicator  = ManualOrderIndicator.Yes,
                },
            };
        }

        public static int Run(OrderStressOptions o)
        {
            var ctx = new ServiceContext();

            ConsoleEx.WriteLine("Please log in to Spark", ConsoleColor.Yellow, ConsoleColor.Black);
            ConsoleEx.Write("Username: ", ConsoleColor.Yellow, ConsoleColor.Black);
            var uname    = Console.ReadLine();
            ConsoleEx.Write("Password: ", ConsoleColor.Yellow, ConsoleColor.Black);
            var password = Console.ReadLine();
            // Result blocks until the login task completes.
            var x        = ctx.login(uname, password);

            if (!x.Result.success)
            {
                ConsoleEx.WriteLine("Invalid Credentials", ConsoleColor.Red, ConsoleColor.Black);
                return -1;
            }

            // The deployment type is upper-cased before comparing, so "prod" is refused as well.
            var t = Configuration.get<DeploymentType>().type.ToUpper();
            if (t == "PROD")
            {
                ConsoleEx.WriteLine("Refusing to run on production system", ConsoleColor.Red, ConsoleColor.Black);
                return -1;
            }

            var os = ctx.locate<OrderService>();

            // Each logged time is the Stopwatch's ElapsedTicks divided by this constant.
            long ticks_per_microsecond = 10;

            foreach (var x1 in all_markets(ctx))
            {
                ConsoleEx.WriteLine(x1.security.security_desc(), ConsoleColor.White, ConsoleColor.Black);
                var tick = x1.security.ContractSpec.Tick;
                if (x1.ask != null)
                {
                    // Sells step upward from the best ask: with ask 100, tick 0.25 and depth 3 the
                    // prices are 100, 100.25 and 100.5, so only the first sits at the touch.
                    var best_ask = x1.ask.Value.price();
                    for (int i = 0; i < o.depth; ++i)
                    {
                        var price = best_ask + tick * i;
                        ConsoleEx.WriteLine($"Sell {o.quantity} at {price}", ConsoleColor.Red, ConsoleColor.Black);
                        var sw = new Stopwatch();
                        sw.Start();
                        var res = os.create_order(mkorder(x1.security.Id, price, o.quantity, Side.Sell));
                        sw.Stop();
                        // The stopwatch spans only the create_order call, and the returned key and
                        // error code are logged for every attempt, accepted or not.
                        Log.Api.info($"Order {x1.security.security_desc()}: id {res.OrderKey} {res.ErrorCode} time {sw.ElapsedTicks / ticks_per_microsecond}us");
                        Thread.Sleep(o.sleep);
                    }
                }
                if (x1.bid != null)
                {
                    var best_bid = x1.bid.Value.price();
                    for (int i = 0; i < o.depth; ++i)
                    {
                        // Buys mirror the sells, stepping down from the best bid, e.g. bid 99 and
                        // tick 0.25 give 99, 98.75 and 98.5.
                        var price = best_bid - tick * i;
                        ConsoleEx.WriteLine($"Buy {o.quantity} at {price}", ConsoleColor.Blue, ConsoleColor.Black);
                        var sw = new Stopwatch();
                        sw.Start();
                        var res = os.create_order(mkorder(x1.security.Id, price, o.quantity, Side.Buy));
                        sw.Stop();
                        Log.Api.info($"Order {x1.security.security_desc()}: id {res.OrderKey} {res.ErrorCode} time {sw.ElapsedTicks / ticks_per_microsecond}us");
                        Thread.Sleep(o.sleep);
                    }
                }
            }

            // Finishing the loop returns 3, distinct from the -1 used for a failed login or a
            // production deployment.
            return 3;
        }
    }
}
