/*
 * Tails a live subscription chosen at run time. The --method argument names a service type and a
 * method, and reflection then locates the service in a ServiceContext, calls its subscribei_
 * method and attaches a generic logger observer. Run copies options into static fields that the
 * logger reads, so the output format and the timestamp setting are shared by every logger
 * instance. tail then blocks forever while updates are printed.
 */
using briribex.api.core;
using briribex.test;
using CommandLine;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Reflection;

namespace briribex
{
    class TailService
    {
        static bool _all = false;
        static PrintFormat _format = PrintFormat.ToString;
        static bool _timestamp = false;

        /// <summary>
        /// Returns -1 unless --method splits into exactly two dot-separated parts: for example,
        /// "X.y" gives service X and method y, while "a.b.c" is rejected.
        /// </summary>
        public static int Run(TailServiceOptions o)
        {
            var parts = o.method.Split('.');
            if (parts.Length != 2)
            {
                Console.WriteLine("Try --method [ServiceName].[Method]");
                return -1;
            }

            if (o.json)
                _format = PrintFormat.Json;

            if (o.time)
                _timestamp = true;

            // Wait blocks this synchronous entry point on the async tail, which returns only when
            // the service type is not found.
            tail(parts[0], parts[1], o).Wait();
            return 0;
        }

        static async Task tail(string service_name, string method_name, TailServiceOptions options)
        {
            var assembly = typeof(ServiceContext).Assembly;



            // find the service by name
            var service_type = assembly.GetExportedTypes().FirstOrDefault(t => t.Name == service_name);
            if (service_type == null)
            {
                Console.WriteLine($"Could not find service type {service_name} in spark_api.dll");
                return;
            }

            // The subscription method name is the given method name prefixed with subscribei_;
            // GetMethod returns null when no public method has that name.
            var subscribe_method = service_type.GetMethod("subscribei_" + method_name);
            using(var ctx = new ServiceContext())
            {
                // Logs in only when --user is given, and passes an empty password when none was
                // supplied.
                if(!string.IsNullOrEmpty(options.user))
                    await ctx.login(options.user, options.pass != null ? options.pass : string.Empty);

                // Closes the generic locate method over the type that was found and invokes it
                // with the qualifier as its single argument.
                var service_fetcher = typeof(ServiceContext).GetMethod("locate").MakeGenericMethod(service_type);
                var service = service_fetcher.Invoke(ctx, new string[] { options.qualifier });
                var observable = subscribe_method.Invoke(service, new object[] { options.method_qualifier });

                // The logger's type argument is the first generic argument of the observable whose
                // name starts with Update.
                var type_param = observable.GetType().GetGenericArguments().First(arg => arg.Name.StartsWith("Update"));
                var observer_type = typeof(SubscriptionLogger<>).MakeGenericType(type_param);
                var logger = Activator.CreateInstance(observer_type);
                // Subscribe is looked up by an exact parameter type, the closed SubscriptionLogger
                // type, and is then invoked with the logger.
                var sub = observable.GetType().GetMethod("Subscribe", new Type[] { observer_type }).Invoke(observable, new object[] { logger });

                while (true)
                    System.Threading.Thread.Sleep(1000);
            }
        }



        /// <summary>
        /// Prints each update, optionally prefixed by the local time to the millisecond, either
        /// through ToString or as JSON built from its added, removed and changed members.
        /// </summary>
        class SubscriptionLogger<T> : IObserver<T>
        {
            public void OnCompleted()
            {
                ConsoleEx.WriteLine("Completed.", ConsoleColor.Yellow, ConsoleColor.Black);
            }

            public void OnError(Exception error)
            {
                ConsoleEx.WriteLine($"Error. '{error}'", ConsoleColor.Red, ConsoleColor.Black);
            }

            public void OnNext(T value)
            {
                if (_timestamp)
                {
                    var now = DateTime.Now;
                    Console.Write(now.ToString("HH:mm:ss.fff"));
                    Console.Write(" ");
                }
                

                switch(_format)
                {
                    case PrintFormat.ToString:
                        Console.WriteLine(value);
                        break;
                    case PrintFormat.Json:
                        // Dynamic binding reads added, removed and changed at run time, so the
                        // Json format works only for update types that expose those members.
                        dynamic update = value;
                        var d = JsonConvert.SerializeObject(new
                        {
                            added = update.added,
                            removed = update.removed,
                            changed = update.changed
                        }, new JsonSerializerSettings { Error = (s, e) => e.ErrorContext.Handled = true }); // an Immutable's absent sub-message throws: left out
                        Console.WriteLine(d);
                        break;
                }
            }
        }
    }
}
