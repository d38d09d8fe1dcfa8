using System;
using System.Collections.Generic;
using System.Linq;
using briribex.api.md;
using briribex.co2;

namespace pelvario.co2
{
    /// <summary>
    /// The latest market data of one security, kept up by MDSource's poll (apply_mdentry). Every read
    /// activates the handle, so MDSource keeps polling it while someone looks.
    /// A read returns true, with fresh values, when data came in since the version the caller passes
    /// by ref (and gets back): the book's version sits in the low 32 bits, the last trade's in the
    /// high 32 bits, so one counter can serve both reads. Dates of the misc data are YYYYMMDD.
    /// </summary>
    public class MDConsumerHandle
    {
        private readonly Action<MDConsumerHandle> _activate;
        private readonly object _lock = new object();
        private uint _version, _book_version, _trade_version;
        private BookMessage _direct, _implied;
        private TradeMessage _last_trade;
        private MiscMessage _misc;

        public MDConsumerHandle(uint key, Action<MDConsumerHandle> activate, MarketDataService service)
        {
            this.key = key;
            _activate = activate;
        }

        public uint key { get; }

        /// <summary>Takes in the parts the entry carries; parts it leaves unset keep their last value.</summary>
        internal void apply_mdentry(MDEntry entry)
        {
            lock (_lock)
            {
                ++_version;
                if (entry.DirectMbp != null) { _direct = entry.DirectMbp; _book_version = _version; }
                if (entry.ImpliedMbp != null) { _implied = entry.ImpliedMbp; _book_version = _version; }
                if (entry.LastTrade != null) { _last_trade = entry.LastTrade; _trade_version = _version; }
                if (entry.Misc != null) { _misc = entry.Misc; misc_timestamp = _version; }
            }
        }

        public bool get_bbo(ref ulong version, out NativePriceSize bid, out NativePriceSize ask)
        {
            NativePriceSize[] bids = new NativePriceSize[1], asks = new NativePriceSize[1];
            var changed = get_depth(ref version, ref bids, ref asks, 1);
            bid = bids[0];
            ask = asks[0];
            return changed;
        }

        /// <summary>Direct and implied levels merged by price, best first; levels beyond the book are NO_MARKET.</summary>
        public bool get_depth(ref ulong version, ref NativePriceSize[] bids, ref NativePriceSize[] asks, int levels)
        {
            _activate(this);
            lock (_lock)
            {
                bids = bids ?? new NativePriceSize[levels];
                asks = asks ?? new NativePriceSize[levels];
                _fill(bids, _direct?.Bids, _implied?.Bids, levels, true);
                _fill(asks, _direct?.Asks, _implied?.Asks, levels, false);
                if ((uint)version == _book_version) return false;
                version = (version & 0xFFFFFFFF00000000UL) | _book_version;
                return true;
            }
        }

        public bool get_last_trade(ref ulong version, out NativePriceSize last, out DateTime at, out long volume)
        {
            _activate(this);
            lock (_lock)
            {
                var t = _last_trade;
                last = t == null ? NativePriceSize.NO_MARKET : new NativePriceSize(t.Mantissa, (sbyte)t.Exponent, t.Size);
                at = t == null ? DateTime.MinValue : ((ulong)t.Time).lldatetime();
                volume = t?.TotalVolume ?? 0;
                if (t == null || (uint)(version >> 32) == _trade_version) return false;
                version = ((ulong)_trade_version << 32) | (uint)version;
                return true;
            }
        }

        /// <summary>The last trade itself (null before any), for the trade tape.</summary>
        public TradeMessageImmutable? last_trade { get { lock (_lock) return _last_trade; } }

        /// <summary>The version of the last misc data (0 before any).</summary>
        public ulong misc_timestamp { get; private set; }

        public double settlement_price => _misc?.Settlement == null ? double.NaN : _price(_misc.Settlement.Mantissa, _misc.Settlement.Exponent);
        public DateTime settlement_date => _date(_misc?.SettlementDate);
        public double previous_settlement_price => _misc?.PreviousSettlementPrice == null ? double.NaN : _price(_misc.PreviousSettlementPrice.Mantissa, _misc.PreviousSettlementPrice.Exponent);
        public DateTime previous_settlement_date => _date(_misc?.PreviousSettlementDate);
        public double open_price => _misc?.OpenPrice ?? double.NaN;
        public DateTime open_date => _date(_misc?.OpenDate);
        public double close_price => _misc?.ClosePrice ?? double.NaN;
        public DateTime close_date => _date(_misc?.CloseDate);
        public double session_high => _misc?.SessionHigh ?? double.NaN;
        public double session_low => _misc?.SessionLow ?? double.NaN;
        public double fixing_price => _misc?.FixingPrice ?? double.NaN;
        public long total_volume { get { lock (_lock) return _last_trade?.TotalVolume ?? 0; } }

        private static double _price(long mantissa, int exponent) => NativePriceHelpers.to_double(mantissa, (sbyte)exponent);

        private static DateTime _date(uint? yyyymmdd) =>
            yyyymmdd is uint d && d > 0 ? new DateTime((int)(d / 10000), (int)(d / 100 % 100), (int)(d % 100)) : DateTime.MinValue;

        private static void _fill(NativePriceSize[] into, IList<PriceSizeMessage> direct, IList<PriceSizeMessage> implied, int levels, bool bids)
        {
            var merged = (direct ?? new PriceSizeMessage[0]).Select(p => (p, is_direct: true))
                .Concat((implied ?? new PriceSizeMessage[0]).Select(p => (p, is_direct: false)))
                .Where(x => x.p.Exponent != NativePriceHelpers.COCONUT_NAN_EXPONENT)
                .GroupBy(x => x.p.price())
                .Select(g => new NativePriceSize(new IntPrice(g.First().p.Mantissa, (sbyte)g.First().p.Exponent),
                    g.Where(x => x.is_direct).Sum(x => x.p.Size), g.Where(x => !x.is_direct).Sum(x => x.p.Size)));
            var levels_sorted = (bids ? merged.OrderByDescending(l => l.price) : merged.OrderBy(l => l.price)).ToList();
            for (int i = 0; i < Math.Min(levels, into.Length); ++i)
                into[i] = i < levels_sorted.Count ? levels_sorted[i] : NativePriceSize.NO_MARKET;
        }
    }
}
