// Stand-in for the back end (sparkd): what its symbol and historical-data services (QUAREVIASymbolService,
// WebApiDataService, WebApiDataBridgeService) compute from the Store's securities and trades, part of the Store:
// vendor-style contract names (F.US.ESH7 for a future, C/P.US.<desc> for a call/put, S.US.<desc> for a spread, X for
// the rest), trading sessions (every venue of the stand-in keeps the Globex hours: 17:00 the evening before to 16:00,
// Chicago time, Monday to Friday, none after expiry) and the trades within a time range.
using System;
using System.Collections.Generic;
using System.Linq;
using briribex.api;
using briribex.co2;

namespace sparkd
{
    partial class Store
    {
        static readonly TimeZoneInfo chicago = TimeZoneInfo.FindSystemTimeZoneById("America/Chicago");

        public static string contract_name(Security s) =>
            (s.Future != null ? "F" : s.Option != null ? (s.Option.CallPut == PutOrCall.Put ? "P" : "C") : s.Spread != null || s.Synthetic != null ? "S" : "X")
            + ".US." + description(s).Replace(" ", "");

        /// <summary>The security with this vendor contract name or description.</summary>
        public Security find_contract(string name)
        {
            lock (sync) return securities.Values.FirstOrDefault(s => contract_name(s) == name || description(s) == name);
        }

        public static DateTime? expiry(Security s) =>
            s.Future != null ? date(s.Future.ExpirationYear, s.Future.ExpirationMonth, s.Future.ExpirationDay)
            : s.Option != null ? date(s.Option.ExpirationYear, s.Option.ExpirationMonth, s.Option.ExpirationDay) : null;

        static DateTime? date(uint y, uint m, uint d) => y == 0 ? null : new DateTime((int)y, (int)Math.Max(m, 1), (int)Math.Max(d, 1), 0, 0, 0, DateTimeKind.Utc);

        /// <summary>The trading date a moment belongs to: from 17:00 Chicago time on, the next day's.</summary>
        public static DateTime trading_date(DateTime utc)
        {
            var local = TimeZoneInfo.ConvertTimeFromUtc(utc, chicago);
            return DateTime.SpecifyKind((local.Hour >= 17 ? local.AddDays(1) : local).Date, DateTimeKind.Utc);
        }

        /// <summary>The session (UTC open and close) of a trading date; null on weekends and after the security's expiry.</summary>
        public static (DateTime open, DateTime close)? session(Security s, DateTime trading_date)
        {
            if (trading_date.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday || trading_date > expiry(s)) return null;
            DateTime utc(DateTime d, int hour) => TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(d.Date.AddHours(hour), DateTimeKind.Unspecified), chicago);
            return (utc(trading_date.AddDays(-1), 17), utc(trading_date, 16));
        }

        /// <summary>Mean, population variance and skewness (0 when the variance is 0).</summary>
        public static (double mean, double variance, double skewness) moments(IReadOnlyCollection<double> x)
        {
            if (x.Count == 0) return (0, 0, 0);
            var mean = x.Average();
            var variance = x.Sum(v => (v - mean) * (v - mean)) / x.Count;
            return (mean, variance, variance == 0 ? 0 : x.Sum(v => Math.Pow(v - mean, 3)) / x.Count / Math.Pow(variance, 1.5));
        }

        public static DateTime time(TradeMessage t) => DateTime.UnixEpoch.AddTicks(t.Time / 100);

        /// <summary>The security's trades from (inclusive) to (exclusive), oldest first: time, price, size.</summary>
        public List<(DateTime time, double price, long size)> trades(uint security_id, DateTime from, DateTime to)
        {
            lock (sync)
                return books.TryGetValue(security_id, out var b)
                    ? b.trades.Select(t => (time: time(t), price: price(t.Mantissa, t.Exponent), t.Size)).Where(t => t.time >= from && t.time < to).ToList()
                    : new List<(DateTime, double, long)>();
        }
    }
}
