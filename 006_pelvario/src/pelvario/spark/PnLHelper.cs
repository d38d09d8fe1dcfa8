using briribex.api;
using briribex.api.orderman;
using briribex.config;
using pelvario.config;
using System.Collections.Generic;
using System.Linq;
using pelvario.co2;

namespace pelvario.spark
{
	static class PnLHelper
	{
		/// <summary>
		/// Read once from configuration when the type is first used. Later configuration changes
		/// are not picked up.
		/// </summary>
		private static readonly Dictionary<string, double> cpp_dict = Configuration.get<CppConfig>().cpp_entry;

		/// <summary>
		/// Unknown symbols give NaN, and that NaN carries through every P&amp;L that uses this
		/// multiplier.
		/// </summary>
		internal static double symbol_cpp(string symbol)
		{
			if (cpp_dict.TryGetValue(symbol, out var cpp))
			{
				return cpp;
			}
			return double.NaN;
		}

		/// <summary>
		/// Every leg of a spread must share one cash-per-point value. Two or more distinct values
		/// give NaN.
		/// </summary>
		public static double get_cpp(this SecurityImmutable s)
		{
			if( s.security_type() == SecurityType.Spread )
			{
				var l = s.Spread.Legs.Select( leg => symbol_cpp( leg.Security.Symbol ) ).Distinct();
				return l.Count() >= 2 ?
					double.NaN :
					l.First();
			}
			else return symbol_cpp( s.Symbol );
		}

		/// <summary>
		/// Picks the price that open positions are marked at. Flags are checked in the order
		/// waterfall, last, midpoint, open, close, settle, and the first set flag wins. _driver is
		/// written through ref only when a price is chosen.
		/// </summary>
		public static bool get_driver(SecurityMD sec_md, pnl_calc_type pnl_request, ref double driver_price, double bid_price, double ask_price)
		{
			ulong time = 0;
			NativePriceSize tPrice;
			System.DateTime tTime;
			long tLegacytime;
			bool found_price = sec_md.md.get_last_trade(ref time, out tPrice, out tTime, out tLegacytime);

			if (!found_price &&
				pnl_request.HasFlag((pnl_calc_type.waterfall |
				pnl_calc_type.last)))
			{
				return false;
			}
			
			// waterfall code
			if (pnl_request.HasFlag(pnl_calc_type.waterfall))
			{
				// is last trade between the bbo
				if (!double.IsNaN(tPrice.price) && tPrice.price >= bid_price && tPrice.price <= ask_price)
				{
					driver_price = tPrice.price;
					return true;
				}

				// mid of bbo tick normalized
				var mid = TickUtils.mid_tick(sec_md.security.ContractSpec, bid_price, ask_price);
				if (!double.IsNaN(mid))
				{
					driver_price = mid;
					return true;
				}

				// last trade and bid, no ask
				if (!double.IsNaN(tPrice.price) && !double.IsNaN(bid_price) && double.IsNaN(ask_price))
				{
					// With only a bid, the bid is a floor. Example: bid 100, last 99 gives 100.
					if (tPrice.price >= bid_price)
					{
						driver_price = tPrice.price;
						return true;
					}
					driver_price = bid_price;
					return true;
				}

				// last trade and ask, no bid
				if (!double.IsNaN(tPrice.price) && !double.IsNaN(ask_price) && double.IsNaN(bid_price))
				{
					// With only an ask, the ask is a ceiling. Example: ask 100, last 101 gives
					// 100.
					if (tPrice.price <= ask_price)
					{
						driver_price = tPrice.price;
						return true;
					}
					driver_price = ask_price;
					return true;
				}

				// no bbo but a last price
				if (!double.IsNaN(tPrice.price))
				{
					driver_price = tPrice.price;
					return true;
				}

				// bbo with a settlement and no last:
				// long pos and a bid is made higher than the settle
				if(!double.IsNaN(bid_price) || !double.IsNaN(ask_price))
				{
					// we need a settle price to proceed
					if (!double.IsNaN(sec_md.md.settlement_price))
					{
						// only bid and it is higher than the settle and no last
						if (!double.IsNaN(bid_price) && double.IsNaN(ask_price) && !double.IsNaN(sec_md.md.settlement_price) && bid_price > sec_md.md.settlement_price)
						{
							driver_price = bid_price;
							return true;
						}

						// only ask and it is lower than the settle and no last
						if (!double.IsNaN(ask_price) && double.IsNaN(bid_price) && !double.IsNaN(sec_md.md.settlement_price) && ask_price < sec_md.md.settlement_price)
						{
							driver_price = ask_price;
							return true;
						}
					}
				}
				
				// no last trade, no bbo, but a settlement price
				if(!double.IsNaN(sec_md.md.settlement_price))
				{
					driver_price = sec_md.md.settlement_price;
					return true;
				}

				// no last trade, no bbo, no settlement: done
				driver_price = sec_md.md.close_price;
				return true;
			}
			
			// last code
			if (pnl_request.HasFlag(pnl_calc_type.last))
			{
				driver_price = tPrice.price;
				return true;
			}
			
			// mid code
			if (pnl_request.HasFlag(pnl_calc_type.midpoint))
			{
				// This is a plain average with no tick normalizing: 99.5 and 100 give 99.75.
				// Either side being NaN gives NaN.
				driver_price = (bid_price + ask_price) / 2;
				return true;
			}
			
			// open code
			if (pnl_request.HasFlag(pnl_calc_type.open))
			{
				driver_price = sec_md.md.open_price;
				return true;
			}
			
			// close code
			if (pnl_request.HasFlag(pnl_calc_type.close))
			{
				driver_price = sec_md.md.close_price;
				return true;
			}
			
			// settle code
			if (pnl_request.HasFlag(pnl_calc_type.settle))
			{
				driver_price = sec_md.md.settlement_price;
				return true;
			}
			
			// nothing
			driver_price = double.NaN;
			return false;
		}

		/// <summary>
		/// A NaN driver, or a side other than Buy or Sell, yields NaN.
		/// </summary>
		public static double get_pnl(this FillImmutable fill, double driver, double cpp)
		{
			if (!(double.IsNaN(driver)))
			{
				var side = fill.Side;

				if (side == Side.Buy)
				{
					return get_long_pnl(driver, fill.LastPrice, fill.LastShares, cpp);
				}
				else if (side == Side.Sell)
				{
					return get_short_pnl(driver, fill.LastPrice, fill.LastShares, cpp);
				}
			}
			return double.NaN;
		}

		/// <summary>
		/// Longs are marked at the bid and shorts at the ask.
		/// </summary>
		public static double get_pnl(this FillImmutable fill, double bid_for_long, double ask_for_short, double cpp)
		{
			var side = fill.Side;

			if (side == Side.Buy)
			{
				return get_pnl(fill, bid_for_long, cpp);
			}
			else if (side == Side.Sell)
			{
				return get_pnl(fill, ask_for_short, cpp);
			}
			return double.NaN;
		}

		/// <summary>
		/// Example: driver 101, price 100, quantity 3, cpp 50 gives 150. A zero quantity gives 0
		/// even when prices are NaN.
		/// </summary>
		public static double get_long_pnl(double driver, double price, double quantity, double cpp)
		{
			return quantity == 0.0? 0d : (driver - price) * quantity * cpp;
		}

		/// <summary>
		/// Example: price 100, driver 101, quantity 3, cpp 50 gives -150.
		/// </summary>
		public static double get_short_pnl(double driver, double price, double quantity, double cpp)
		{
			return quantity == 0.0? 0d : (price - driver) * quantity * cpp;
		}
	}
}
