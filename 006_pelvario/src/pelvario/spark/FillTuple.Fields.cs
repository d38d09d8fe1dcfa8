using System;
using briribex.api;
using briribex.api.orderman;

namespace pelvario.spark
{
    // More of FillTuple (FillTuple.cs): equality, and the fill's own fields as the fills filters read them.
    internal partial class FillTuple
    {
        /// <summary>
        /// Equal when the fill, its security and its order pair are equal.
        /// </summary>
        public bool Equals(FillTuple other) =>
            other != null && fill.Equals(other.fill) && Nullable.Equals(security, other.security) && Nullable.Equals(_order_tuple, other._order_tuple);

        public override int GetHashCode() => fill.FillKey.GetHashCode();

        public string fill_key => fill.FillKey;
        public Side side => fill.Side;
        public Fill.Types.FillKind fill_kind => fill.FillKind;
        public Fill.Types.FillStatus status => fill.FillStatus;
        public double qty => fill.LastShares;
        public double price => fill.LastPrice;
    }

    internal static class FillTupleTimeExtensions
    {
        /// <summary>
        /// The fill's time, in UTC.
        /// </summary>
        public static DateTime fill_time(this FillTuple fill_tuple) => fill_tuple.fill.Timestamp.to_utc_time();
    }
}
