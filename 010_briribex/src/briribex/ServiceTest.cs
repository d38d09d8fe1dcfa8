/*
 * Provides a command-line verb whose boolean switches each run one manual exercise of a remote
 * service: creating a synthetic security, listing users, streaming admin data, timing pings, or
 * counting market-data securities. Run checks the switches in a fixed order and calls each
 * selected test in turn, so several can be combined in one invocation. Each test builds its own
 * ServiceContext and obtains its service through locate<T>. The admin, latency and market-data
 * tests loop forever, so a test checked after one of them in Run is never reached in that
 * invocation.
 */
using briribex.api.core;
using briribex.metrics;
using CommandLine;
using System;
using System.Reactive.Linq;
using System.Threading;
using System.Diagnostics;
using System.Reactive.Concurrency;
using briribex.api;
using briribex.md;

namespace briribex
{
    /// <summary>
    /// Every switch is independent and none is required; with none set, Run does nothing and
    /// returns 0.
    /// </summary>
    [Verb("servicetest", false, HelpText = "Scratch space for testing services")]
    public class ServiceTestOptions
    {
        [Option("synthetic")]
        public bool synthetic { get; set; }

        [Option("user")]
        public bool user { get; set; }

        [Option("admin")]
        public bool admin { get; set; }

        [Option("latency")]
        public bool latency { get; set; }

        /// <summary>
        /// Bound to the --md switch even though the property is named market_data.
        /// </summary>
        [Option("md")]
        public bool market_data { get; set; }
    }

    public class ServiceTest
    {
       
        /// <summary>
        /// Always returns 0, so the exit code never reflects whether a test printed a failure.
        /// </summary>
        public static int Run(ServiceTestOptions o)
        {
            if(o.synthetic)
            {            
                synthetic_test();
            }
            if(o.user)
            {
                user_test();
            }
            if(o.admin)
            {
                admin_test();
            }
            if(o.latency)
            {
                latency_test();
            }
            if(o.market_data)
            {
                market_data();
            }
            

            return 0;
        }

        /// <summary>
        /// Turns the security stream into table updates with Table&lt;Security, uint&gt;() and
        /// prints the size of update.state each time an update arrives.
        /// </summary>
        static void market_data()
        {
            using(var ctx = new ServiceContext())
            {
                var md = ctx.locate<briribex.api.md.MarketDataService>();

                md.subscribe_securities().Table<Security, uint>().Subscribe(update =>
                {
                    Console.WriteLine($"got {update.state.Count} securities");
                });

                // Blocks this thread forever so that the subscription keeps printing; the process
                // has to be stopped from outside.
                while (true)
                    System.Threading.Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Returns the element at index, or an empty string for a negative or out-of-range index
        /// instead of throwing.
        /// </summary>
        static string try_get(string[] args, int index)
        {
            if (index >= 0 && index < args.Length)
                return args[index];
            return "";
        }

        /// <summary>
        /// Sends a fixed two-leg synthetic definition and prints the returned key, or the error
        /// message when the key is 0.
        /// </summary>
        static void synthetic_test()
        {
            using (var ctx = new ServiceContext())
            {
                var request = new briribex.api.Security
                {
                    Symbol = "ES",
                    Exchange = Venue.Glbx,
                    Currency = Currency.Usd,
                    Synthetic = new briribex.api.SyntheticContract
                    {
                        Name = "Synthetic1",
                        PriceCalc = briribex.api.SyntheticContract.Types.PriceCalc.Standard,
                        Legs =
                            {
                                new briribex.api.ContractLeg
                                {
                                    // Each leg refers to an existing security by a hard-coded Id;
                                    // both legs are futures on the same symbol with different
                                    // expirations.
                                    Security = new briribex.api.Security
                                    {
                                        Id = 2,
                                        Symbol = "ES",
                                        Future = new FutureContract
                                        {
                                            ExpirationYear = 2018, ExpirationMonth= 3, ExpirationDay = 16
                                        }
                                        
                                    }
                                },
                                new briribex.api.ContractLeg
                                {
                                    Security = new briribex.api.Security
                                    {
                                        Id = 5,
                                        Symbol = "ES",
                                        Future = new FutureContract
                                        {
                                            ExpirationYear = 2018, ExpirationMonth= 9, ExpirationDay = 21
                                        }

                                    }
                                }
                            }
                    }
                };

                var service = ctx.locate<briribex.api.synthetic.SyntheticSecurityService>();

                try

                {
                    var response = service.create_synthetic(request);
                    // A zero Key counts as failure, and in that case ErrorMessage holds the
                    // reason.
                    if (response.Key != 0)
                    {
                        Console.WriteLine(response.Key);
                    }
                    else
                    {
                        Console.WriteLine("Failed to define synthetic: " + response.ErrorMessage);
                    }
                }
                catch(ApiException e)
                {
                    // Only ApiException is caught here; any other exception propagates out of Run.
                    Console.WriteLine(e.Message);
                }
            }
        }

        /// <summary>
        /// Sends an empty GetUsersRequest and prints the whole response through its ToString.
        /// </summary>
        static void user_test()
        {
            using (var ctx = new ServiceContext())
            {
                var service = ctx.locate<briribex.api.user.AuthService>();
                var request = new briribex.api.user.GetUsersRequest();
                var response = service.get_users(request);

                Console.WriteLine("{0}", response);
            }
        }

        /// <summary>
        /// Streams admin data until the process is stopped; the context is not in a using block,
        /// and the loop below never exits.
        /// </summary>
        static void admin_test()
        {
            var svc = new ServiceContext();
            var admin = svc.locate<briribex.api.admin.AdminService>();
            // Console.WriteLine serves as the OnNext handler, so each admin update is printed
            // through its ToString.
            admin.subscribei_admin_data().Subscribe(Console.WriteLine);

            while (true)
                Thread.Sleep(100);
        }

        /// <summary>
        /// Pings once a second forever, timing each call with a fresh Stopwatch and printing the
        /// sequence echoed back with the elapsed time.
        /// </summary>
        static void latency_test()
        {
            using (var ctx = new ServiceContext())
            {
                var latency = ctx.locate<ShellLatencyService>();

                UInt64 sequence = 0;


                Int64 ticks_per_microsecond = 10;
                while (true)
                {
                    var sw = new Stopwatch();
                    sw.Start();
                    // The sequence is pre-incremented, so the first ping sends 1; the value
                    // printed is the one carried back in the response.
                    var response = latency.ping(new BufferMessage { Sequence = ++sequence, });
                    sw.Stop();

                    // The microsecond figure divides raw ticks by ticks_per_microsecond; it is a microsecond
                    // count only if the Stopwatch frequency is 10 MHz.
                    Console.WriteLine($"{response.Sequence} - {sw.ElapsedMilliseconds}ms -- {sw.ElapsedTicks / ticks_per_microsecond} us");

                    
                    Thread.Sleep(1000);
                }
        
            }
        }

       
    }
}
