/*
 * Wraps one fill tuple with optional market data for display. Venue, symbol and security type come
 * from the security and are null when it is absent. LastShares goes to buy_quantity or
 * sell_quantity by side, and the other is 0.
 */
using pelvario;
using pelvario.co2;
using briribex.api;
using briribex.api.orderman;
using briribex.api.position;

namespace pelvario.spark
{
	internal class PnLData
	{
		private readonly FillTuple _fill_tuple;

		private readonly SecurityMD? _md;

		public PnLData(FillTuple fill_tuple, SecurityMD? md)
		{
			_md = md;
			_fill_tuple = fill_tuple;
		}

		public FillImmutable fill{get{ return _fill_tuple.fill; }}
		public SecurityMD? sec_md{get{ return _md; }}
		public SecurityImmutable? security{get{ return _fill_tuple.security; }}
		public OrderRecordImmutable? order {get{ return _fill_tuple.order; }}
		public string account{get{ return _fill_tuple.account; }}
		public Venue? exchange{get{ return security == null ? null : (Venue?)security.Value.Exchange; }}
		public string symbol{get{ return security == null ? null : security.Value.Symbol; }}
		/// <summary>
		/// A Buy of 100 shares gives buy_quantity 100 and sell_quantity 0; a side that is neither
		/// Buy nor Sell gives 0 to both.
		/// </summary>
		public double buy_quantity { get { return fill.Side == Side.Buy ? fill.LastShares : 0; } }
		public double sell_quantity { get { return fill.Side == Side.Sell ? fill.LastShares : 0; } }
		public SecurityType? security_type { get { return security == null ? null : (SecurityType?)security.Value.security_type(); } }

		public override string ToString()
		{
			return string.Format("Fill: ( {0} {1} {2} buy: {3} sell: {4} ) Security: {5}", account, exchange, security.ToString(), buy_quantity, sell_quantity, security.ToString());
		}
	}
}
