using System;
using briribex.api;
using briribex.settings;
using pelvario.spark.filters;
using ProtoBuf;

namespace briribex.shell.pnl
{
    /// <summary>
    /// The P&amp;L grid's column filters as saved in PNLSettings. The ProtoMember numbers identify the
    /// fields in saved settings: keep them, and give a new field the next unused number.
    /// </summary>
    [ProtoContract]
    class FilterStates
    {
        [ProtoMember(1)] public uint[] account { get; set; }
        [ProtoMember(2)] public Venue[] exchange { get; set; }
        [ProtoMember(3)] public string symbol { get; set; }
        [ProtoMember(4)] public Security.ContractOneofCase[] security_type { get; set; }
        [ProtoMember(5)] public string security { get; set; }
        [ProtoMember(6)] public string security_key { get; set; }
        [ProtoMember(7)] public DoubleMinMaxState cpp { get; set; }
        [ProtoMember(8)] public DoubleMinMaxState sod_pnl { get; set; }
        [ProtoMember(9)] public DoubleMinMaxState sod_long_pos { get; set; }
        [ProtoMember(10)] public DoubleMinMaxState sod_long_avg_price { get; set; }
        [ProtoMember(11)] public DoubleMinMaxState sod_short_pos { get; set; }
        [ProtoMember(12)] public DoubleMinMaxState sod_short_avg_price { get; set; }
        [ProtoMember(13)] public DoubleMinMaxState sod_net_pos { get; set; }
        [ProtoMember(14)] public DoubleMinMaxState day_pnl { get; set; }
        [ProtoMember(15)] public DoubleMinMaxState day_long_pos { get; set; }
        [ProtoMember(16)] public DoubleMinMaxState day_long_avg_price { get; set; }
        [ProtoMember(17)] public DoubleMinMaxState day_short_pos { get; set; }
        [ProtoMember(18)] public DoubleMinMaxState day_short_avg_price { get; set; }
        [ProtoMember(19)] public DoubleMinMaxState day_net_pos { get; set; }
        [ProtoMember(20)] public bool[] has_day_trades { get; set; }
        [ProtoMember(21)] public DoubleMinMaxState raw_day_long_pos { get; set; }
        [ProtoMember(22)] public DoubleMinMaxState raw_day_short_pos { get; set; }
        [ProtoMember(23)] public DoubleMinMaxState raw_day_net_pos { get; set; }
        [ProtoMember(24)] public DoubleMinMaxState total_pnl { get; set; }
        [ProtoMember(25)] public DoubleMinMaxState total_long_pos { get; set; }
        [ProtoMember(26)] public DoubleMinMaxState total_long_avg_price { get; set; }
        [ProtoMember(27)] public DoubleMinMaxState total_short_pos { get; set; }
        [ProtoMember(28)] public DoubleMinMaxState total_short_avg_price { get; set; }
        [ProtoMember(29)] public DoubleMinMaxState total_net_pos { get; set; }
        [ProtoMember(30)] public DoubleMinMaxState working_long_pos { get; set; }
        [ProtoMember(31)] public DoubleMinMaxState working_long_avg_price { get; set; }
        [ProtoMember(32)] public DoubleMinMaxState working_short_pos { get; set; }
        [ProtoMember(33)] public DoubleMinMaxState working_short_avg_price { get; set; }
        [ProtoMember(34)] public DoubleMinMaxState working_net_pos { get; set; }
        [ProtoMember(35)] public DoubleMinMaxState bid_price { get; set; }
        [ProtoMember(36)] public DoubleMinMaxState ask_price { get; set; }
        [ProtoMember(37)] public DoubleMinMaxState mid_price { get; set; }
        [ProtoMember(38)] public DoubleMinMaxState last_price { get; set; }
        [ProtoMember(39)] public DoubleMinMaxState settlement_price { get; set; }
        [ProtoMember(40)] public DoubleMinMaxState pnl_price { get; set; }

        /// <summary>
        /// The row test of these filters: every filter set must pass.
        /// </summary>
        public Func<PNLRowData, bool> build_predicate()
        {
            var pb = new ColumnPredicateBuilder<PNLRowData>();
            pb.add_discrete_values(account, r => r.key.account_id);
            pb.add_discrete_values(exchange, r => r.exchange);
            pb.add_regex(symbol, r => r.security?.Symbol);
            pb.add_discrete_values(security_type, r => r.security?.ContractCase ?? default(Security.ContractOneofCase));
            pb.add_regex(security, r => r.security?.ToString());
            pb.add_regex(security_key, r => r.key.security_id.ToString());
            pb.add_discrete_values(has_day_trades, r => r.has_day_trades);
            foreach (var (state, get) in new (DoubleMinMaxState, Func<PNLRowData, double>)[] {
                (cpp, r => r.cpp),
                (sod_pnl, r => r.sod_pnl), (sod_long_pos, r => r.sod_long_pos), (sod_long_avg_price, r => r.sod_long_avg_price_raw),
                (sod_short_pos, r => r.sod_short_pos), (sod_short_avg_price, r => r.sod_short_avg_price_raw), (sod_net_pos, r => r.sod_net_pos),
                (day_pnl, r => r.day_pnl), (day_long_pos, r => r.day_long_pos), (day_long_avg_price, r => r.day_long_avg_price_raw),
                (day_short_pos, r => r.day_short_pos), (day_short_avg_price, r => r.day_short_avg_price_raw), (day_net_pos, r => r.day_net_pos),
                (raw_day_long_pos, r => r.raw_day_long_pos), (raw_day_short_pos, r => r.raw_day_short_pos), (raw_day_net_pos, r => r.raw_day_net_pos),
                (total_pnl, r => r.total_pnl), (total_long_pos, r => r.total_long_pos), (total_long_avg_price, r => r.total_long_avg_price_raw),
                (total_short_pos, r => r.total_short_pos), (total_short_avg_price, r => r.total_short_avg_price_raw), (total_net_pos, r => r.total_net_pos),
                (working_long_pos, r => r.working_long_pos), (working_long_avg_price, r => r.working_long_avg_price_raw),
                (working_short_pos, r => r.working_short_pos), (working_short_avg_price, r => r.working_short_avg_price_raw), (working_net_pos, r => r.working_net_pos),
                (bid_price, r => r.bid_price), (ask_price, r => r.ask_price), (mid_price, r => r.mid_price),
                (last_price, r => r.last_price), (settlement_price, r => r.settlement_price), (pnl_price, r => r.pnl_price),
            })
                pb.add_numeric(state, get);
            return pb.to_predicate();
        }
    }

    /// <summary>
    /// A P&amp;L window's saved state: its own settings, or only the flag that it shows the user's
    /// default settings.
    /// </summary>
    [ProtoContract]
    class PNLSaveState
    {
        [ProtoMember(1)] public bool use_defaults { get; set; }
        [ProtoMember(2)] public PNLSettings settings { get; set; }
    }

    /// <summary>
    /// The migration rules of saved P&amp;L settings (exported by PNLWindowFactory, imported by
    /// UserSettingsHub).
    /// </summary>
    internal interface IPNLSettingsMigrationRule : ISettingsMigrationRule<PNLSettings>
    {
    }
}
