using System;
using System.Collections.Generic;
using briribex.api;
using briribex.api.position;
using briribex.utils;

namespace briribex.shell.pnl
{
    /// <summary>
    /// One P&L row's identity: an account and a security. Sorts by account, then by security.
    /// </summary>
    readonly struct PNLKey : IEquatable<PNLKey>, IComparable<PNLKey>
    {
        public readonly uint account_id;
        public readonly uint security_id;

        public PNLKey(uint account_id, uint security_id)
        {
            this.account_id = account_id;
            this.security_id = security_id;
        }

        public int CompareTo(PNLKey other)
        {
            var c = account_id.CompareTo(other.account_id);
            return c != 0 ? c : security_id.CompareTo(other.security_id);
        }

        public bool Equals(PNLKey other) => account_id == other.account_id && security_id == other.security_id;
        public override bool Equals(object obj) => obj is PNLKey k && Equals(k);
        public override int GetHashCode() => EqualityComparer.aggregate_hash((int)account_id, (int)security_id);
        public static bool operator ==(PNLKey a, PNLKey b) => a.Equals(b);
        public static bool operator !=(PNLKey a, PNLKey b) => !a.Equals(b);
        public override string ToString() => $"{account_id}/{security_id}";
    }

    /// <summary>
    /// One P&L row: the back end's PNLUnit for an account and security (start-of-day, day and raw
    /// day positions, market prices and cash per point), the security, the working orders and the
    /// price the P&L is marked at, chosen by calculation_type. A price of 0 from the back end means
    /// none; P&L is NaN while there is no price to mark at. Property names are the ones the
    /// animation rules' expressions use (e.g. "day_pnl &gt; 0").
    /// </summary>
    sealed class PNLRowData : IEquatable<PNLRowData>
    {
        public static readonly Func<PNLRowData, PNLKey> key_fn = d => d.key;
        public static readonly IComparer<PNLRowData> key_comparer = CompareUtils.wrap(Comparer<PNLKey>.Default, (PNLRowData d) => d.key);

        readonly PNLUnitImmutable _unit;

        public PNLRowData(PNLUnitImmutable unit, SecurityImmutable? security, WorkingOrderData working,
                          PNLCalculationType calculation_type = PNLCalculationType.None)
        {
            _unit = unit;
            this.security = security;
            this.working = working;
            this.calculation_type = calculation_type;
            var pos = unit.Pos;
            key = new PNLKey(pos.AccountId, pos.SecurityId);
            account_name = pos.Account;
            sod = _size(pos.HasSod ? pos.Sod : (PositionEntryImmutable?)null);
            day = _size(pos.HasDay ? pos.Day : (PositionEntryImmutable?)null);
            raw_day = _size(pos.HasRawDay ? pos.RawDay : (PositionEntryImmutable?)null);
            cpp = unit.HasCppOverride ? unit.CppOverride.Value : unit.CashValue;
            bid_price = _price(unit.BidPrice);
            ask_price = _price(unit.AskPrice);
            last_price = _price(unit.LastPrice);
            settlement_price = _price(unit.SettlementPrice);
            mid_price = (bid_price + ask_price) / 2;
            pnl_price = _pnl_price();
            sod_pnl = cpp * (sod.long_pos * (pnl_price - sod.long_avg) + sod.short_pos * (sod.short_avg - pnl_price));
            day_pnl = cpp * (day.long_pos * (pnl_price - day.long_avg) + day.short_pos * (day.short_avg - pnl_price));
        }

        /// <summary>
        /// The same row marked by another calculation type.
        /// </summary>
        public PNLRowData with(PNLCalculationType calculation_type) =>
            calculation_type == this.calculation_type ? this : new PNLRowData(_unit, security, working, calculation_type);

        public PNLKey key { get; }
        public string account_name { get; }
        public SecurityImmutable? security { get; }
        public Venue exchange => security?.Exchange ?? default(Venue);
        public string symbol => security?.Symbol ?? "";
        public PNLCalculationType calculation_type { get; }
        public double cpp { get; }

        public PositionPriceSize sod { get; }
        public PositionPriceSize day { get; }
        public PositionPriceSize raw_day { get; }
        public WorkingOrderData working { get; }

        public double bid_price { get; }
        public double ask_price { get; }
        public double mid_price { get; }
        public double last_price { get; }
        public double settlement_price { get; }
        public double pnl_price { get; }

        public double sod_pnl { get; }
        public double sod_long_pos => sod.long_pos;
        public double sod_short_pos => sod.short_pos;
        public double sod_net_pos => sod.net_pos;
        public double sod_long_avg_price_raw => sod.long_avg;
        public double sod_short_avg_price_raw => sod.short_avg;

        public double day_pnl { get; }
        public double day_long_pos => day.long_pos;
        public double day_short_pos => day.short_pos;
        public double day_net_pos => day.net_pos;
        public double day_long_avg_price_raw => day.long_avg;
        public double day_short_avg_price_raw => day.short_avg;
        public bool has_day_trades => raw_day.has_position;

        public double raw_day_long_pos => raw_day.long_pos;
        public double raw_day_short_pos => raw_day.short_pos;
        public double raw_day_net_pos => raw_day.net_pos;

        public double working_long_pos => working.long_data.working_total;
        public double working_short_pos => working.short_data.working_total;
        public double working_net_pos => working_long_pos - working_short_pos;
        public double working_long_avg_price_raw => working.long_data.avg_price;
        public double working_short_avg_price_raw => working.short_data.avg_price;

        public double total_pnl => sod_pnl + day_pnl;
        public double total_long_pos => sod.long_pos + day.long_pos;
        public double total_short_pos => sod.short_pos + day.short_pos;
        public double total_net_pos => total_long_pos - total_short_pos;
        public double total_long_avg_price_raw => _avg(sod.long_pos, sod.long_avg, day.long_pos, day.long_avg);
        public double total_short_avg_price_raw => _avg(sod.short_pos, sod.short_avg, day.short_pos, day.short_avg);

        /// <summary>
        /// Bid, Ask, Last, Mid and Settle mark at that price. Opposite marks a long position at the
        /// bid and a short one at the ask (where it would be closed), Same the other way round; a
        /// flat position marks at the mid. Waterfall (and None) takes the mid, else the last trade,
        /// else the settlement.
        /// </summary>
        double _pnl_price()
        {
            var net = total_net_pos;
            switch (calculation_type)
            {
            case PNLCalculationType.Bid: return bid_price;
            case PNLCalculationType.Ask: return ask_price;
            case PNLCalculationType.Last: return last_price;
            case PNLCalculationType.Mid: return mid_price;
            case PNLCalculationType.Settle: return settlement_price;
            case PNLCalculationType.Opposite: return net > 0 ? bid_price : net < 0 ? ask_price : mid_price;
            case PNLCalculationType.Same: return net > 0 ? ask_price : net < 0 ? bid_price : mid_price;
            default: return !double.IsNaN(mid_price) ? mid_price : !double.IsNaN(last_price) ? last_price : settlement_price;
            }
        }

        static double _price(double p) => p == 0 ? double.NaN : p;

        static PositionPriceSize _size(PositionEntryImmutable? e) =>
            e.HasValue ? new PositionPriceSize(e.Value.LongPos, e.Value.LongAvgPrice, e.Value.ShortPos, e.Value.ShortAvgPrice) : PositionPriceSize.empty;

        static double _avg(double q1, double p1, double q2, double p2) =>
            q1 + q2 == 0 ? double.NaN : ((q1 == 0 ? 0 : q1 * p1) + (q2 == 0 ? 0 : q2 * p2)) / (q1 + q2);

        public bool Equals(PNLRowData other) =>
            other != null && _unit.Equals(other._unit) && Nullable.Equals(security, other.security)
            && calculation_type == other.calculation_type && working.summary == other.working.summary
            && working.top_bid.Equals(other.working.top_bid) && working.top_ask.Equals(other.working.top_ask);

        public override bool Equals(object obj) => Equals(obj as PNLRowData);
        public override int GetHashCode() => key.GetHashCode();
        public override string ToString() => $"{account_name} {security} total pnl {total_pnl}";
    }

    /// <summary>
    /// The summable part of a row (P&L and positions, as decimals so group and total sums add up
    /// exactly), for group rows and the header rows.
    /// </summary>
    readonly struct PNLNormalizedData : IEquatable<PNLNormalizedData>
    {
        public static readonly PNLNormalizedData zero = default(PNLNormalizedData);

        public PNLNormalizedData(decimal day_pnl, decimal day_long_pos, decimal day_short_pos,
                                 decimal raw_day_long_pos, decimal raw_day_short_pos,
                                 decimal sod_pnl, decimal sod_long_pos, decimal sod_short_pos,
                                 decimal working_long_pos, decimal working_short_pos)
        {
            this.day_pnl = day_pnl;
            this.day_long_pos = day_long_pos;
            this.day_short_pos = day_short_pos;
            this.raw_day_long_pos = raw_day_long_pos;
            this.raw_day_short_pos = raw_day_short_pos;
            this.sod_pnl = sod_pnl;
            this.sod_long_pos = sod_long_pos;
            this.sod_short_pos = sod_short_pos;
            this.working_long_pos = working_long_pos;
            this.working_short_pos = working_short_pos;
        }

        public decimal day_pnl { get; }
        public decimal day_long_pos { get; }
        public decimal day_short_pos { get; }
        public decimal day_net_pos => day_long_pos - day_short_pos;
        public decimal raw_day_long_pos { get; }
        public decimal raw_day_short_pos { get; }
        public decimal raw_day_net_pos => raw_day_long_pos - raw_day_short_pos;
        public decimal sod_pnl { get; }
        public decimal sod_long_pos { get; }
        public decimal sod_short_pos { get; }
        public decimal sod_net_pos => sod_long_pos - sod_short_pos;
        public decimal working_long_pos { get; }
        public decimal working_short_pos { get; }
        public decimal working_net_pos => working_long_pos - working_short_pos;
        public decimal total_pnl => sod_pnl + day_pnl;
        public decimal total_long_pos => sod_long_pos + day_long_pos;
        public decimal total_short_pos => sod_short_pos + day_short_pos;
        public decimal total_net_pos => total_long_pos - total_short_pos;

        static PNLNormalizedData _zip(PNLNormalizedData a, PNLNormalizedData b, Func<decimal, decimal, decimal> f) =>
            new PNLNormalizedData(f(a.day_pnl, b.day_pnl), f(a.day_long_pos, b.day_long_pos), f(a.day_short_pos, b.day_short_pos),
                f(a.raw_day_long_pos, b.raw_day_long_pos), f(a.raw_day_short_pos, b.raw_day_short_pos),
                f(a.sod_pnl, b.sod_pnl), f(a.sod_long_pos, b.sod_long_pos), f(a.sod_short_pos, b.sod_short_pos),
                f(a.working_long_pos, b.working_long_pos), f(a.working_short_pos, b.working_short_pos));

        public static PNLNormalizedData operator +(PNLNormalizedData a, PNLNormalizedData b) => _zip(a, b, (x, y) => x + y);
        public static PNLNormalizedData operator -(PNLNormalizedData a, PNLNormalizedData b) => _zip(a, b, (x, y) => x - y);

        public bool Equals(PNLNormalizedData other) =>
            day_pnl == other.day_pnl && day_long_pos == other.day_long_pos && day_short_pos == other.day_short_pos
            && raw_day_long_pos == other.raw_day_long_pos && raw_day_short_pos == other.raw_day_short_pos
            && sod_pnl == other.sod_pnl && sod_long_pos == other.sod_long_pos && sod_short_pos == other.sod_short_pos
            && working_long_pos == other.working_long_pos && working_short_pos == other.working_short_pos;

        public override bool Equals(object obj) => obj is PNLNormalizedData d && Equals(d);
        public override int GetHashCode() => HashCode.Combine(day_pnl, day_long_pos, day_short_pos, sod_pnl, sod_long_pos, sod_short_pos, working_long_pos, working_short_pos);
        public static bool operator ==(PNLNormalizedData a, PNLNormalizedData b) => a.Equals(b);
        public static bool operator !=(PNLNormalizedData a, PNLNormalizedData b) => !a.Equals(b);
    }
}
