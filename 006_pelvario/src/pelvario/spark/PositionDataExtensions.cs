/*
 * Derives an order side from a position snapshot: Buy for only bids, Sell for only asks, otherwise
 * 0.
 */
using briribex.api;
using briribex.md;
using static briribex.api.Side;

namespace pelvario.spark
{
	static class PositionDataExtensions
	{
		public static Side side(this PositionData pd)
		{
			var nbids = pd.Bid.Count;
			var nasks = pd.Ask.Count;

			if (nbids > 0 && nasks == 0) return Buy;
			if (nasks > 0 && nbids == 0) return Sell;
			return 0;
		}
	}
}
