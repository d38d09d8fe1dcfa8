/*
 * Excel worksheet functions that log in to the service and stream market data into cells through
 * ExcelDna's RTD observables. One lazily created MarketDataClient is shared by every function, and
 * a successful login hands it the auth token. The subscription functions then filter the client's
 * combined feed by venue, symbol, security type and contract. md_observable resolves defaults and
 * validates arguments, and each spark_md_* function projects updates into rows that ExcelDna maps
 * to columns named after properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reactive.Linq;
using System.Reactive;

using briribex.api;
using briribex.api.core;
using briribex.md;

using ExcelDna.Integration;
using ExcelDna.Registration;
using ExcelDna.Registration.Utils;

namespace briribex.excel.rtd
{
    public class MDSubscribe
    {
        /// <summary>
        /// Shared across all calls; market_data creates it on first use and never replaces it.
        /// </summary>
        private static MarketDataClient _md = null;

        #region log in

        [ExcelFunction(Category = "spark", Description = "Log in to Spark")]
        public static object spark_login(string login = null, string password = null)
        {
            Locator.init();

            // ObservableRtdUtil keys the stream by function name and arguments, so cells with the
            // same login and password share one subscription.
            return ObservableRtdUtil.Observe("observable_login",
                new object[] { login, password },
                () => observable_login(login, password)
            );
        }

        static IObservable<object> observable_login(string login, string password)
        {
            // Captured by the timer callback and shared by subscribers of this observable; once it
            // is true, later ticks return at once, so only one successful login is made.
            bool logged_in = false;

            login = login ?? String.Empty;
            password = password ?? String.Empty;

            // The first attempt fires five seconds after subscription and repeats every five
            // seconds until it succeeds; disposing the subscription stops the timer.
            return Observable.Create<object>(
                obs =>
                    Observable.Timer(
                        TimeSpan.FromSeconds(5),
                        TimeSpan.FromSeconds(5)
                    ).Subscribe(
                        async (_) =>
                        {
                            if (logged_in)
                                return;

                            var now = System.DateTime.Now.ToShortTimeString();

                            try
                            {
                                var result = await Locator.login(login, password);
                                // A successful result without a token is treated as a failure and
                                // falls through to the error message, so the login is retried on
                                // the next tick.
                                if (result.success)
                                {
                                    if (Locator.token.HasValue)
                                    {
                                        // Hands the token to the shared client used by every
                                        // market-data function.
                                        market_data().set_auth_token(Locator.token);
                                        obs.OnNext("Login Successful " + now);
                                        logged_in = true;
                                        return;
                                    }
                                }

                                obs.OnNext("Login Error: Could not log in check user/pass " + result.reason + " " + now);
                            }
                            catch (Exception e)
                            {
                                // Exceptions are reported as a cell value and not rethrown, so the
                                // timer keeps retrying.
                                obs.OnNext("Login Exception: " + e.ToString() + " " + now);
                            }
                        }
                    )
            );
        }

        public static MarketDataClient market_data()
        {
            if (_md == null)
                _md = new MarketDataClient();

            return _md;
        }

        #endregion

        #region lookups

        /// <summary>
        /// The exchange is only checked for validity; the lookup itself uses the key alone, cast to
        /// a 32-bit unsigned value.
        /// </summary>
        public static object spark_lookup_security_desc(string exchange, long security_key)
        {
            if (!Utilities.parse_venue(exchange, out Venue ven))
                return Observable.Return("Can't Parse Exchange: " + exchange);

            market_data().lookup_security_desc((uint)security_key, out string desc);

            return desc ?? String.Empty;

        }

        #endregion

        #region full depth data

        static IObservable<IEnumerable<object>> md_observable(string contract, string symbol, string security_type, string exchange)
        {
            // Blank arguments default to Future and GLBX; when the symbol is blank it is taken
            // from the contract's first two characters, so contract GCZ8 gives symbol GC.
            security_type = (string.IsNullOrEmpty(security_type)) ? SecurityType.Future.ToString() : security_type;
            exchange = (string.IsNullOrEmpty(exchange)) ? Security.ExchangeDataOneofCase.Glbx.ToString() : exchange;

            symbol = (string.IsNullOrEmpty(symbol) && contract != null && contract.Length >= 2) ? contract.Substring(0, 2) : symbol;

            // The checks run in this order, and the first failure returns a one-element message
            // array instead of subscribing.
            if (!Utilities.parse_venue(exchange, out Venue ven))
                return Observable.Return(new string[] { "Can't Parse Exchange: " + exchange });

            if (!Utilities.parse_security_type(security_type, out SecurityType sectype))
                return Observable.Return(new string[] { "Can't Parse Security Type: " + security_type });

            if (string.IsNullOrEmpty(symbol))
                return Observable.Return(new string[] { "Can't Parse Symbol: " + symbol });

            if (string.IsNullOrEmpty(contract))
                return Observable.Return(new string[] { "Can't Parse Contract: " + contract });

            Func<SecurityImmutable, bool> desc;

            // Only GLBX and ICE can match on the contract description; any other venue accepts
            // every security with the given symbol and type.
            switch (ven)
            {
                case Venue.Glbx:
                    desc = x => x.Glbx.SecurityDesc == contract;
                    break;
                case Venue.Ice:
                    desc = x => x.Ice.SecurityDesc == contract;
                    break;
                default:
                    desc = x => true;
                    break;
            }

            // An update passes only if its venue, symbol and security type all match and the
            // venue's contract test also holds.
            var sub = market_data().subscribe_combined(
                x => x.Exchange == ven && x.Symbol == symbol && x.security_type() == sectype && desc(x)
                );

            return sub;
        }

        [ExcelMapArrayFunction(Category = "spark", Description = "Subscribe to Spark full depth market data")]
        [return: ExcelMapPropertiesToColumnHeaders]
        public static IEnumerable<PriceLevel> spark_md_book(

            [ExcelArgument("Required. The specific contract, GCZ8 or ZNU8-ZNZ8, etc")]
            string contract,
            [ExcelArgument("Required. The symbol, GC or ZN, etc")]
            string symbol,
            [ExcelArgument("Optional. The type, Future or Spread, default = Future")]
            string security_type = null,
            [ExcelArgument("Optional. The exchange, default = GLBX")]
            string exchange = null,
            int rows = 0)
        {
            // Every argument, rows included, forms the RTD key, so changing any one of them opens
            // a separate subscription.
            object[] parameters = new object[] { contract, symbol, security_type, exchange, rows };

            // Observe returns a plain object, so the as-cast gives null whenever the current value
            // is something else, such as the string array from a failed check.
            var result =
               (ObservableRtdUtil.Observe("spark_md_book",
                    parameters,
                    () => md_observable(contract, symbol, security_type, exchange)
                        .Select(data => {
                            // Only the first item of each update is inspected; if it is a book,
                            // its price levels become the rows, otherwise the update yields null.
                            var g = data.FirstOrDefault();
                            return (g != null && g is IMDBook book) ? book.levels : null;
                        })
                )) as IEnumerable<PriceLevel>;

            return (result != null) ? result : null;
        }

        [ExcelMapArrayFunction(Category = "spark", Description = "Subscribe to Spark last trade market data")]
        [return: ExcelMapPropertiesToColumnHeaders]
        public static IEnumerable<IMDLast> spark_md_last(

            [ExcelArgument("Required. The specific contract, GCZ8 or ZNU8-ZNZ8, etc")]
            string contract,
            [ExcelArgument("Required. The symbol, GC or ZN, etc")]
            string symbol,
            [ExcelArgument("Optional. The type, Future or Spread, default = Future")]
            string security_type = null,
            [ExcelArgument("Optional. The exchange, default = GLBX")]
            string exchange = null)
        {
            object[] parameters = new object[] { contract, symbol, security_type, exchange };

            var result =
               (ObservableRtdUtil.Observe("spark_md_last",
                    parameters,
                    () => md_observable(contract, symbol, security_type, exchange)
                        .Select(data => {
                            var g = data.FirstOrDefault();
                            // The whole update passes through when its first item is a last-trade
                            // view, so every item in it becomes a row; otherwise the update yields
                            // null.
                            return (g != null && g is IMDLast) ? data : null;
                        })
                )) as IEnumerable<IMDLast>;

            return (result != null) ? result : null;
        }

        [ExcelMapArrayFunction(Category = "spark", Description = "Subscribe to Spark miscellaneous market data")]
        [return: ExcelMapPropertiesToColumnHeaders]
        public static IEnumerable<IMDMisc> spark_md_misc(

            [ExcelArgument("Required. The specific contract, GCZ8 or ZNU8-ZNZ8, etc")]
            string contract,
            [ExcelArgument("Required. The symbol, GC or ZN, etc")]
            string symbol,
            [ExcelArgument("Optional. The type, Future or Spread, default = Future")]
            string security_type = null,
            [ExcelArgument("Optional. The exchange, default = GLBX")]
            string exchange = null)
        {
            object[] parameters = new object[] { contract, symbol, security_type, exchange };

            var result =
               (ObservableRtdUtil.Observe("spark_md_misc",
                    parameters,
                    () => md_observable(contract, symbol, security_type, exchange)
                        .Select(data => {
                            var g = data.FirstOrDefault();
                            // Same test for the misc view, except that a non-matching update
                            // yields its first item instead of null.
                            return (g != null && g is IMDMisc) ? data : g;
                        })
                )) as IEnumerable<IMDMisc>;

            return (result != null) ? result : null;
        }

        #endregion
    }
}
