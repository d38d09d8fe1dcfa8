/*
 * Holds one price bar (index, open/high/low/close, open and close times, range, bid and ask volume
 * and four integer signal fields) and defines validity, value equality, hashing and a compact text
 * form over those fields. Fields start unset, with index -1, NaN prices and DateTime.MinValue
 * times, until a producer fills them.
 */
using System;

namespace spark_test.System.Tsys.MarketData
{
    public class Bar
    {
        public int BidVolume { get; set; }

        public int AskVolume { get; set; }

        public int BuyCondition { get; set; }

        public int SellCondition { get; set; }

        public int ExitBuyCondition { get; set; }

        public int ExitSellCondition { get; set; }

        /// <summary>
        /// A bar is valid only if every check passes: index, prices and times differ from the
        /// Constant sentinels, bid plus ask volume is not zero, and Range is not zero. For example,
        /// BidVolume 0 with AskVolume 0 makes it invalid whatever the prices are.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return Index != Constant.InvalidInt
                       && !Open.Equals(Constant.InvalidDbl)
                       && !High.Equals(Constant.InvalidDbl)
                       && !Low.Equals(Constant.InvalidDbl)
                       && !Close.Equals(Constant.InvalidDbl)
                       && BidVolume + AskVolume != 0
                       && OpenTime != Constant.InvalidDateTime
                       && CloseTime != Constant.InvalidDateTime
                       && Range != 0;
            }
        }

        public int Index { get; set; } = -1;
        public double Open { get; set; } = double.NaN;
        public double High { get; set; } = double.NaN;
        public double Low { get; set; } = double.NaN;
        public double Close { get; set; } = double.NaN;
        public DateTime OpenTime { get; set; } = Constant.InvalidDateTime;
        public DateTime CloseTime { get; set; } = Constant.InvalidDateTime;
        public int Range { get; set; }

        /// <summary>
        /// Compares every field, the two times included; double.Equals treats NaN as equal to NaN,
        /// so two freshly created bars compare equal.
        /// </summary>
        protected bool Equals(Bar other)
        {
            return Index == other.Index &&
                   Open.Equals(other.Open) &&
                   High.Equals(other.High) &&
                   Low.Equals(other.Low) &&
                   Close.Equals(other.Close) &&
                   BidVolume == other.BidVolume &&
                   AskVolume == other.AskVolume &&
                   BuyCondition == other.BuyCondition &&
                   SellCondition == other.SellCondition &&
                   ExitBuyCondition == other.ExitBuyCondition &&
                   ExitSellCondition == other.ExitSellCondition &&
                   Range == other.Range &&
                   OpenTime == other.OpenTime &&
                   CloseTime == other.CloseTime;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type match means a subclass instance never equals a plain Bar, even with
            // identical fields.
            if (obj.GetType() != GetType()) return false;
            return Equals((Bar)obj);
        }

        public override int GetHashCode()
        {
            // Hashes the fields Equals compares except the two times, so equal bars always hash
            // alike; bars differing only in time share a hash.
            var hashCode = new HashCode();
            hashCode.Add(Index);
            hashCode.Add(Open);
            hashCode.Add(High);
            hashCode.Add(Low);
            hashCode.Add(Close);
            hashCode.Add(BidVolume);
            hashCode.Add(AskVolume);
            hashCode.Add(BuyCondition);
            hashCode.Add(SellCondition);
            hashCode.Add(ExitBuyCondition);
            hashCode.Add(ExitSellCondition);
            hashCode.Add(Range);
            return hashCode.ToHashCode();
        }

        public override string ToString()
        {
            // Doubled braces emit literal braces; the text shows the open time in round-trip
            // format but leaves out close time and range.
            return $"{{I={Index},T={OpenTime:O},O={Open},H={High},L={Low},C={Close}" +
                   $",BV={BidVolume},AV={AskVolume},B={BuyCondition},S={SellCondition},XB={ExitBuyCondition},XS={ExitSellCondition}}}";
        }
    }
}
