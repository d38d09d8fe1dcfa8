using System;
using pelvario.config;
using briribex.md;
namespace pelvario.spark
{

    // Manages trading schedule for the day. using config..

    internal class MarketSchedule
    {
        private static readonly double _cme_gen_open_hrs;
        private const string cst_id = "Central Standard Time";
        private static readonly int sod_hh;
        private static readonly int sod_mm;
        private static readonly TimeZoneInfo central_tzi;


        static MarketSchedule()
        {
            sod_hh = 16;
            sod_mm = 18;
            central_tzi = TimeZoneInfo.FindSystemTimeZoneById(cst_id);

            // 8.5 means 8:30, used when settings or hour are missing.
            _cme_gen_open_hrs = Configuration.get<CMETradingSchedule>()?.gen_open_hour ?? 8.5; // default 8.30am

        }

        public static DateTime get_cme_gen_open()
        {
            var now = DateTime.Now;

            // Hours are fractional and read from local time; at or before the open it uses
            // yesterday's open, e.g. 7:00 with 8.5 gives the previous day at 8:30.
            DateTime dt = now.Date.AddHours(now.TimeOfDay.TotalHours > _cme_gen_open_hrs ? _cme_gen_open_hrs : _cme_gen_open_hrs - 24);

            // A weekend date rolls back to Friday's open.
            switch (dt.DayOfWeek)
            {
                case DayOfWeek.Sunday: dt = dt.AddDays(-2); break;
                case DayOfWeek.Saturday: dt = dt.AddDays(-1); break;
            }
            return dt;
        }


        /// <summary>
        /// Returns a start of the current trading day. Default is 4.18pm CST since the TOS/NKD scripts all use it.
        /// </summary>
        /// <param name="target_datetime">Defaults to now.</param>
        public static DateTime get_start_of_trading_day(DateTime? target_datetime = null, DateTimeKind dtk = DateTimeKind.Local)
        {
            if (target_datetime == null) target_datetime = DateTime.Now;


            // Central wall-clock datetime.
            var central_target = TimeZoneInfo.ConvertTime(target_datetime.Value, central_tzi);
            var sod = DateTime.SpecifyKind(central_target.Date.Add(new TimeSpan(sod_hh, sod_mm, 0)), DateTimeKind.Unspecified);
            var tmp = sod;

            // if given datetime, is before start of day // roll back 1 more day.
            if (tmp >= central_target)
                tmp = sod.AddDays(-1);

            // Central wall-clock time becomes machine-local time.
            var dt = TimeZoneInfo.ConvertTime(tmp, central_tzi, TimeZoneInfo.Local);

            return dtk == DateTimeKind.Utc ? dt.ToUniversalTime() : dt;
        }







    }
}
