/*
 * Read-only views over one security's market data: book depth, last trade and miscellaneous
 * session values, each tied to a SecurityImmutable. Also defines a combined view exposing all
 * three, plus an internal update hook fed by SecurityMD messages.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using System.Reactive.Linq;

using briribex.api;
using pelvario = briribex.api.Mercury;
using briribex.api.Mercury;

using Google.Protobuf;
using Google.Protobuf.Collections;

namespace briribex.md
{
    interface IMDUpdate
    {
        /// <summary>
        /// last_update_time is passed by reference, so an implementation can both read and change
        /// the caller's timestamp.
        /// </summary>
        bool update(pelvario.SecurityMD smd, ref ulong last_update_time);
    }

    public interface IMDData
    {
        SecurityImmutable security { get; }
    }

    public interface IMDBook : IMDData
    {
        List<PriceLevel> levels { get; }
    }

    public interface IMDLast : IMDData
    {
        double last_price { get; }
        long last_size { get; }
        long total_volume { get; }
        DateTime last_time { get; }
    }

    public interface IMDMisc : IMDData
    {
        long total_volume { get; }

        double settlement_price { get; }
        DateTime settlement_date { get; }

        double previous_settlement_price { get; }
        DateTime previous_settlement_date { get; }

        double open_price { get; }
        DateTime open_date { get; }

        double close_price { get; }
        DateTime close_date { get; }

        double session_high { get; }
        double session_low { get; }

        double fixing_price { get; }
    }

    /// <summary>
    /// Inherits all three views and also exposes the concrete parts, so callers can test for one
    /// interface or take a part directly.
    /// </summary>
    public interface IMDCombined : IMDBook, IMDLast, IMDMisc
    {
        MDBook book { get; }
        MDLast last { get; }
        MDMisc misc { get; }
    }
}
