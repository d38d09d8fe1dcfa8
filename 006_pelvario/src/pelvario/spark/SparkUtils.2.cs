// More of SparkUtils (SparkUtils.cs): the raw day position as a PositionPriceSize of the P&L data
// (briribex/shell/pnl/PNLDataTypes.cs), apart so that the rest of SparkUtils builds without the P&L.
using briribex.api.position;
using briribex.shell.pnl;

namespace pelvario.spark
{
    static partial class SparkUtils
    {
        public static PositionPriceSize raw_day_pps(this PositionUnitImmutable position_unit)
        {
            if (position_unit.HasRawDay)
            {
                var pps = position_unit.RawDay;
                return new PositionPriceSize(pps.LongPos, pps.LongAvgPrice, pps.ShortPos, pps.ShortAvgPrice);
            }
            return PositionPriceSize.empty;
        }
    }
}
