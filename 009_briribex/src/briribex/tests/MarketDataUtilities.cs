/*
 * Test helpers that find securities and their market data for the system tests. _get_md fetches
 * every security matching a symbol, type and venue and pairs each with its current market-data
 * snapshot. The public lookups then filter and order those pairs: by a predicate or by traded
 * volume, with earlier expiry as the tie-break, and pick the entry at a given index. Two polling
 * helpers retry once a second until a deadline, one for a two-sided book and one for a contract
 * description. All lookups report problems through Assert as well as by returning null or default
 * values.
 */
using briribex.api.md;
using briribex.api;
using briribex.co2;
using MDRequest = briribex.api.md.MDRequest;
using briribex.test;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace briribex.tests
{
    class MarketDataUtilities
    {
        const string _MD_HOST = "system_test";

        /// <summary>
        /// Pairs a security with the snapshot fetched for it; md stays a blank MDEntry when the
        /// market-data request fails or returns nothing for that id.
        /// </summary>
        public class SecurityAndSnapshot
        {
            public SecurityImmutable security;
            public MDEntry md;
        }

        /// <summary>
        /// Gives a sort key for expiry. For synthetics and spreads it recurses into the legs and
        /// takes the latest leg expiry. Contract kinds not handled here get DateTime.MaxValue, so
        /// they sort after every dated contract.
        /// </summary>
        static DateTime expiration_date_safe(SecurityImmutable security)
        {
            switch (security.ContractCase)
            {
                case Security.ContractOneofCase.Future:
                    return briribex.api.SecurityHelper.expiration_date(security.Future);
                case Security.ContractOneofCase.Option:
                    return briribex.api.SecurityHelper.expiration_date(security.Option);
                case Security.ContractOneofCase.Synthetic:
                    // synthetic MD will be expiration of far leg
                    return security.Synthetic.Legs.Select(l => expiration_date_safe(l.Security)).MaxOrDefault();
                case Security.ContractOneofCase.Spread:
                    // spread MD will be expiration of far leg
                    return security.Spread.Legs.Select(l => expiration_date_safe(l.Security)).MaxOrDefault();
            }
            return DateTime.MaxValue;
        }



        /// <summary>
        /// Makes two round trips: first the security list, then one market-data request covering
        /// all returned ids with cursor 0. Each snapshot is written into the dictionary by security
        /// id.
        /// </summary>
        static async Task<Dictionary<uint, SecurityAndSnapshot>> _get_md(MarketDataService md_service, string symbol, SecurityType security_type, Venue venue)
        {
            var req = new SecuritiesRequest() { Type = security_type, Exchange = venue, Symbol = symbol };
            var res = await md_service.get_securities_async(req);
            Assert.IsTrue(res.success, res.error_message);
            // On a failed security request the result is null, and the callers below dereference
            // it directly.
            if (!res.success) return null;

            var securities = res.value.Security.Select(x => new SecurityAndSnapshot() { security = new SecurityImmutable(x), md = new MDEntry() });
            // ToDictionary throws ArgumentException if two returned securities share an Id.
            var dict_securities = securities.ToDictionary(x => x.security.Id);

            MDRequest md_req = new MDRequest();
            md_req.Subject.AddRange(dict_securities.Keys.Select((x) => new MDEntryID() { SecurityId = x, Cursor = 0 }));
            var response = await md_service.get_md_async(md_req);
            // A failed market-data request is not asserted. Every security is still returned, with
            // its blank MDEntry.
            if (response.success)
            {
                foreach (var md in response.value.Entry)
                {
                    dict_securities[md.Id.SecurityId].md = md;
                }
            }
            return dict_securities;
        }

        /// <summary>
        /// idx selects among the matches after sorting by expiry. For example, with matches
        /// expiring Mar, Jun and Sep, idx 1 gives Jun. If there are not idx+1 matches,
        /// ElementAtOrDefault yields null.
        /// </summary>
        public static async Task<SecurityImmutable?> get_security(MarketDataService md_service, string symbol, SecurityType security_type, Func<SecurityAndSnapshot, bool> match, Venue v = Venue.Glbx, int idx = 0)
        {
            return (await _get_md(md_service, symbol, security_type, v))
                .Values
                .Where(match)
                .OrderBy(x => expiration_date_safe(x.security)) // get the contract closest to expiry
                .Select(x => (SecurityImmutable?)x.security)
                .ElementAtOrDefault(idx);
        }

        public static async Task<SecurityImmutable?> get_security_ordered_by_liquidity(MarketDataService md_service, string symbol, SecurityType security_type, Venue v = Venue.Glbx, int idx = 0)
        {
            // Only the upper bound is clamped. A negative idx still reaches ElementAtOrDefault,
            // which returns null.
            if (idx > 3)
                idx = 3; // grab the default contract if we are asking for too far within the quarterly cycle
            // Orders by last-trade total volume, highest first, with no trade counting as 0.
            // Earlier expiry breaks ties. For example, Mar and Jun both at 500 and Sep at 900
            // gives Sep, Mar, Jun.
            return (await _get_md(md_service, symbol, security_type, v))
                .Values
                .OrderByDescending(x => x.md.LastTrade?.TotalVolume ?? 0)
                .ThenBy(x => expiration_date_safe(x.security)) // get the contract closest to expiry
                .Select(x => (SecurityImmutable?)x.security)
                .ElementAtOrDefault(idx);
        }

        public static async Task<SecurityImmutable?> getSecurityWithNoMarket(MarketDataService md_service, string symbol, SecurityType securityType)
        {
            // "No market" means there is no direct book or both sides are empty. A one-sided book
            // matches neither this predicate nor the one in get_security_with_market.
            SecurityImmutable? security = await get_security(md_service, symbol, securityType, (e) => e.md.DirectMbp == null || (e.md.DirectMbp.Asks.Count == 0 && e.md.DirectMbp.Bids.Count == 0));
            Assert.IsTrue(security.HasValue, "Could not find a security with no market");
            return security;
        }

        public static async Task<SecurityImmutable?> get_security_with_market(MarketDataService md_service, string symbol, SecurityType securityType, int idx = 0)
        {
            return await get_security(md_service, symbol, securityType, (e) => e.md.DirectMbp != null && e.md.DirectMbp.Asks.Count > 0 && e.md.DirectMbp.Bids.Count > 0, Venue.Glbx, idx);
        }

        public static async Task<IEnumerable<SecurityImmutable>> get_multiple_securities(MarketDataService md_service, IEnumerable<Product> products, SecurityType security_type, Venue v = Venue.Glbx)
        {
            var securities_and_snapshot = await _get_md(md_service, "", security_type, v);
            // Symbols are filtered locally after one fetch. Duplicate product symbols make
            // ToDictionary throw.
            var symbols = products.Select((p) => p.Symbol).ToDictionary((s) => s);
            return securities_and_snapshot.Values.Where(x => symbols.ContainsKey(x.security.Symbol)).Select(x => x.security);
        }

        public static Task<IEnumerable<SecurityImmutable>> get_multiple_securities(MarketDataService md_service, string symbol, SecurityType security_type, Venue v = Venue.Glbx)
        {
            // Wraps the single symbol in one Product so both overloads share the same filtering.
            return get_multiple_securities(md_service, new List<Product>() { new Product() { Symbol = symbol, Exchange = v, Type = security_type } }, security_type, v);
        }

        /// <summary>
        /// Polls once per second until timeoutSeconds elapse. It accepts only a response with
        /// exactly one entry and a book with both sides non-empty, then returns the first bid and
        /// ask levels.
        /// </summary>
        public static async Task<(PriceSizeMessageImmutable bid, PriceSizeMessageImmutable ask)> get_best_bid_best_ask_for_security_with_market(MarketDataService md_service, SecurityImmutable security, int timeoutSeconds = 30)
        {
            // The seconds argument is normalised by TimeSpan, so 120 becomes two minutes.
            var timeout = new TimeSpan(0, 0, timeoutSeconds);
            var start_time = DateTime.UtcNow;
            while (start_time + timeout > DateTime.UtcNow)
            {
                var md_req = new MDRequest();
                md_req.Subject.Add(new MDEntryID() { SecurityId = security.Id, Cursor = 0 });
                var md_response = await md_service.get_md_async(md_req);
                if (md_response.success && md_response.value.Entry.Count == 1)
                {
                    var book = md_response.value.Entry[0].DirectMbp;
                    if (book != null)
                    {
                        if (book.Bids.Count > 0 && book.Asks.Count > 0)
                        {
                            return (book.Bids[0].immutable(), book.Asks[0].immutable());
                        }
                    }
                }
                await Task.Delay(1000);
            }
            Assert.Failure($"No market for ${SecurityHelper.security_desc(security)} during {timeoutSeconds} seconds");
            // This default pair is what comes back to any caller that continues after the failure
            // is reported.
            return (default(PriceSizeMessageImmutable), default(PriceSizeMessageImmutable));

        }

        /// <summary>
        /// Retries each second until timeout_sec elapses, because the security list may be empty or
        /// may not yet contain the wanted description.
        /// </summary>
        public static async Task<SecurityImmutable?> get_security_by_desc(MarketDataService md_service, string security_desc, string symbol, SecurityType security_type, Venue venue = Venue.Glbx, int timeout_sec = 120)
        {
            var timeout = new TimeSpan(0, 0, timeout_sec);
            var start_time = DateTime.UtcNow;

            while (start_time + timeout > DateTime.UtcNow)
            {
                var all_securities = (await get_multiple_securities(md_service, symbol, security_type, venue)).ToList();
                if (!all_securities.Any())
                {
                    await Task.Delay(1000);
                    continue;
                }

                try
                {
                    // The match needs Glbx data and an exact, case-sensitive SecurityDesc. First
                    // throws InvalidOperationException when nothing matches, which the catch turns
                    // into another wait.
                    return all_securities.First(s => s.HasGlbx && s.Glbx.SecurityDesc.Equals(security_desc));
                }
                catch (InvalidOperationException)
                {
                    await Task.Delay(1000);
                }
            }

            Assert.Failure($"No market for ${security_desc} during {timeout_sec} seconds");
            return null;
        }
    }
}
