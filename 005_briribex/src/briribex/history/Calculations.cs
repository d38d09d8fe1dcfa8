/*
 * Holds the settings for a history calculation over a symbol list: the data directory, a
 * cancellation token and a start time fixed at construction.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using briribex.api.core;
using briribex.config;

namespace briribex.history
{
    class Calculations
    {
        readonly LoggerContext _log;
        readonly string _directory_name;
        readonly List<string> _quarevia_symbol_list;
        readonly DateTime _from_utc_time;
        CancellationToken _token;

        public Calculations(List<string> quarevia_symbol_list, string directory_name, int look_back_month, CancellationToken token)
        {
            _log = new LoggerContext(Log.ADBridge, "Calculations", null);
            _directory_name = directory_name;
            _quarevia_symbol_list = quarevia_symbol_list;
            _token = token;

            // Starts at today's UTC midnight moved back by the given number of months; a look-back
            // of 0 keeps today's midnight.
            _from_utc_time = DateTime.UtcNow.Date.AddMonths(-look_back_month);
        }
    }
}
