/*
 * Holds one summary grid row for a key made of account, venue, symbol, security, market data and
 * security type. Quantities, raw positions and weighted averages are fixed at construction.
 * update_pnl recomputes the start, day and total PnL cells and the price cell from the current bid
 * and offer. It prices each fill, or, without fills, the position unit's Sod averages and this
 * row's day averages. It then fires invalidated once if any cell changed. Each PnL cell formats to
 * two decimals, blank for NaN, and caches a brush chosen from _brushes by its value.
 */
using pelvario;
using briribex.api;
using briribex.api.orderman;
using Description = System.ComponentModel.DescriptionAttribute;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.converters;
using pelvario.ui.shell;
using pelvario.co2;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Windows.Media;
using static pelvario.ui.controls.DIYGrid;
using pelvario.spark;
using briribex.api.position;

namespace pelvario.spark
{
	internal class PnLSummaryRow : ViewModelBase, IEquatable<PnLSummaryRow>, IRowVM
	{

		#region crap

		/// <summary>
		/// Raised by raise_invalidated, which update_pnl calls only when a cell changed.
		/// </summary>
		public event Action invalidated;

		/// <summary>
		/// Set once by the constructor; exchange and security_type are nullable here, and their
		/// getters return the enum default when absent.
		/// </summary>
		private (string account, Venue? exchange, string symbol, SecurityImmutable? security, SecurityMD? sec_md, SecurityType? security_type) key;

		public string account
		{
			get { return key.account; }
		}

		public Venue exchange
		{
			get { return key.exchange.GetValueOrDefault(); }
		}

		public string exchange_string
		{
			get { return exchange.ToString(); }
		}

		public string symbol
		{
			get { return key.symbol; }
		}

		public SecurityImmutable? security
		{
			get { return key.security; }
		}

		public SecurityType security_type
		{
			get { return key.security_type.GetValueOrDefault(); }
		}

		public string security_text
		{
			get { return SparkUtils.display_name( security ); }
		}

		public long start_net_position { get; }

		public long total_net_position { get; }

		public long day_long_quantity { get; }

		public long day_short_quantity { get; }

		public double raw_day_long_position { get; }

		public double raw_day_short_position { get; }

		/// <summary>
		/// Long minus short: 300 long and 120 short give 180.
		/// </summary>
		public double raw_day_net_position
		{
			get { return raw_day_long_position - raw_day_short_position; }
		}

		// text, background (positive, negative, zero)
		private readonly PnLDoubleBrushCell _start_pnl;

		public double start_pnl
		{
			get { return _start_pnl.value; }
		}

		public string start_pnl_text
		{
			get { return _start_pnl.text; }
		}

		public Brush start_pnl_background
		{
			get { return _start_pnl.background; }
		}

		private readonly PnLDoubleBrushCell _day_pnl;

		public double day_pnl
		{
			get { return _day_pnl.value; }
		}

		public string day_pnl_text
		{
			get { return _day_pnl.text; }
		}

		public Brush day_pnl_background
		{
			get { return _day_pnl.background; }
		}

		private readonly PnLDoubleBrushCell _total_pnl;

		public double total_pnl
		{
			get { return _total_pnl.value; }
		}

		public string total_pnl_text
		{
			get { return _total_pnl.text; }
		}

		public Brush total_pnl_background
		{
			get { return _total_pnl.background; }
		}

		/// <summary>
		/// Holds the driver price of the last update, or NaN in bid_or_ask mode.
		/// </summary>
		private readonly CellProperty<double> _pnl_price;

		public double pnl_price
		{
			get { return _pnl_price.value; }
		}

		public string pnl_price_text
		{
			get { return _pnl_price.text; }
		}

		private readonly CellProperty<double> _weighted_average_buy;

		public double weighted_average_buy
		{
			get { return _weighted_average_buy.value; }
		}

		public string weighted_average_buy_text
		{
			get { return _weighted_average_buy.text; }
		}

		private readonly CellProperty<double> _weighted_average_sell;

		public double weighted_average_sell
		{
			get { return _weighted_average_sell.value; }
		}

		public string weighted_average_sell_text
		{
			get { return _weighted_average_sell.text; }
		}

		/// <summary>
		/// True when either day quantity is nonzero.
		/// </summary>
		public bool has_day_trades
		{
			get { return day_long_quantity != 0 || day_short_quantity != 0; }
		}

		public string has_day_trades_text
		{
			get { return has_day_trades ? "Yes" : "No"; }
		}

		#endregion

		/// <summary>
		/// Either fills or pu feeds the PnL, and fills win when both are given. The PnL cells start
		/// at NaN and pnl_price at 0.0 until update_pnl runs.
		/// </summary>
		public PnLSummaryRow( pnl_calc_type calc_type, (string account, Venue? exchange, string symbol, SecurityImmutable? security, SecurityMD? sec_md, SecurityType? security_type) key, long day_buy_quant, long day_sell_quant, long net_pos, long sod_pos, double raw_day_long, double raw_day_short, double wavg_buy, double wavg_sell, IEnumerable<FillImmutable> fills, PositionUnitImmutable? pu )
		{
			this.key = key;

			// The cells must exist before update_pnl at the end writes into them.
			_start_pnl = new PnLDoubleBrushCell( this , "start_pnl" );
			_day_pnl = new PnLDoubleBrushCell( this , "day_pnl" );
			_total_pnl = new PnLDoubleBrushCell( this , "total_pnl" );

			day_long_quantity = day_buy_quant;

			day_short_quantity = day_sell_quant;

			total_net_position = net_pos;

			start_net_position = sod_pos;

			raw_day_long_position = raw_day_long;

			raw_day_short_position = raw_day_short;
			
			// The formatter reads security each time it formats, falling back to a default spec.
			_pnl_price = new CellProperty<double>( this, "pnl_price", price => TickUtils.format(TickUtils.spec_or_default(security), price), 0.0 );

			_weighted_average_buy = new CellProperty<double>( this, "weighted_average_buy", price => TickUtils.format(TickUtils.spec_or_default(security), price), wavg_buy );

			_weighted_average_sell = new CellProperty<double>( this, "weighted_average_sell", price => TickUtils.format(TickUtils.spec_or_default(security), price), wavg_sell );

			_fills = fills;
			_pu = pu;

			update_pnl(calc_type);
		}

		public void update_pnl( pnl_calc_type pnl_request )
		{
			// Without market data nothing is computed and every cell keeps its value.
			if( key.sec_md.HasValue )
			{
				var raised = false;
				// Requires security to be set whenever sec_md is, since .Value throws on null. A
				// NaN cpp, from an unknown symbol or spread legs with differing values, makes
				// every PnL NaN.
				var cpp = key.security.Value.get_cpp();

				ulong time = 0;
				NativePriceSize bid, ask;

				// If get_bbo returns false, no cell is touched and invalidated is not raised.
				if (key.sec_md.Value.md.get_bbo(ref time, out bid, out ask))
				{
					var bid_price = bid.price;
					var ask_price = ask.price;

					// we only need the bid or ask for this calc type
					if (pnl_request.HasFlag( pnl_calc_type.bid_or_ask ))
					{
						double total_pnl = 0, start_pnl = 0, day_pnl = 0;
						if(_fills != null)
						{
							foreach (var f in _fills)
							{
								// Buys are priced at the bid and sells at the ask. A buy of 10 at
								// 99.5 with bid 100 and cpp 50 gives (100 - 99.5) * 10 * 50 = 250.
								// Sod fills add to start_pnl, all others to day_pnl, and both add
								// to total.
								var pnl = f.get_pnl(bid_price, ask_price, cpp);
								total_pnl += pnl;

								if (f.FillKind != Fill.Types.FillKind.Sod)
								{
									day_pnl += pnl;
								}
								else
								{
									start_pnl += pnl;
								}
							}
						}
						else if( _pu != null )
						{
							// Day PnL uses this row's weighted averages and day quantities, and
							// start PnL uses the unit's Sod averages and positions. A zero
							// quantity contributes 0 even when its price is NaN.
							day_pnl = PnLHelper.get_long_pnl( bid_price, weighted_average_buy, day_long_quantity, cpp ) + PnLHelper.get_short_pnl( ask_price, weighted_average_sell, day_short_quantity, cpp );
							
							start_pnl = PnLHelper.get_long_pnl( bid_price, _pu.Value.SodLongAvgPrice, _pu.Value.SodLongPos, cpp ) + PnLHelper.get_short_pnl( ask_price, _pu.Value.SodShortAvgPrice, _pu.Value.SodShortPos, cpp );

							total_pnl = day_pnl + start_pnl;
						}
						_total_pnl.on_next_distinct(total_pnl, ref raised);
						_day_pnl.on_next_distinct(day_pnl, ref raised);
						_start_pnl.on_next_distinct(start_pnl, ref raised);
						// This mode has no single driver price, so the price cell is set to NaN.
						_pnl_price.on_next_distinct(double.NaN, ref raised);
					}
					else if( PnLHelper.get_driver( key.sec_md.Value, pnl_request, ref _driver, bid_price, ask_price ) )
					{
						// get_driver has just written _driver; if it returned false, this branch
						// is skipped and the cells keep their old values.
						double total_pnl = 0, start_pnl = 0, day_pnl = 0;
						if(_fills != null)
						{
							foreach (var f in _fills)
							{
								// Every fill is priced against the same driver: a sell of 4 at 102
								// with driver 101 and cpp 10 gives (102 - 101) * 4 * 10 = 40.
								var pnl = f.get_pnl(_driver, cpp);
								total_pnl += pnl;

								if (f.FillKind != Fill.Types.FillKind.Sod)
								{
									day_pnl += pnl;
								}
								else
								{
									start_pnl += pnl;
								}
							}
						}
						else if( _pu != null )
						{
							day_pnl =  PnLHelper.get_long_pnl( _driver, weighted_average_buy, day_long_quantity, cpp ) + PnLHelper.get_short_pnl( _driver, weighted_average_sell, day_short_quantity, cpp );

							start_pnl =  PnLHelper.get_long_pnl( _driver, _pu.Value.SodLongAvgPrice, _pu.Value.SodLongPos, cpp ) + PnLHelper.get_short_pnl( _driver, _pu.Value.SodShortAvgPrice, _pu.Value.SodShortPos, cpp );

							total_pnl = day_pnl + start_pnl;
						}
						_total_pnl.on_next_distinct(total_pnl, ref raised);
						_day_pnl.on_next_distinct(day_pnl, ref raised);
						_start_pnl.on_next_distinct(start_pnl, ref raised);
						_pnl_price.on_next_distinct(_driver, ref raised);
					}
				}

				// raised goes by ref through all four on_next_distinct calls, so listeners get at
				// most one notification per update.
				if (raised)
				{
					raise_invalidated();
				}
			}
		}
		
		/// <summary>
		/// Compares key fields, day quantities, raw positions and total_pnl, but not sec_md or
		/// security_type. double.Equals treats two NaN totals as equal.
		/// </summary>
		public bool Equals(PnLSummaryRow other)
		{
			return other != null && key.account == other.account && key.exchange == other.exchange && key.security == other.security && key.symbol == other.symbol &&					
				day_long_quantity == other.day_long_quantity && day_short_quantity == other.day_short_quantity && raw_day_long_position.Equals(other.raw_day_long_position) && raw_day_short_position.Equals(other.raw_day_short_position) && total_pnl.Equals(other.total_pnl);
		}

		/// <summary>
		/// XORs the present key parts into a seed of 1, skipping null or empty ones; PnL and
		/// quantities are not included.
		/// </summary>
		public override int GetHashCode()
		{
			int hash = 1;
			if (!string.IsNullOrEmpty(key.account))
				hash ^= key.account.GetHashCode();
			if (key.exchange != null)
				hash ^= key.exchange.GetHashCode();
			if (key.security != null)
				hash ^= key.security.GetHashCode();
			if (!string.IsNullOrEmpty(key.symbol))
				hash ^= key.symbol.GetHashCode();
			return hash;
		}


		public override string ToString()
		{
			return string.Format("account: {0} exchange: {1} symbol: {2} security: {3} buy_quantity: {4} sell_quantity: {5} pnl: {6}", account, exchange_string, symbol, security_text, day_long_quantity, day_short_quantity, total_pnl);
		}

		public void raise_invalidated()
		{
			invalidated?.Invoke();
		}

		#region private stuff

		/// <summary>
		/// Written by get_driver through ref on each driver-mode update and kept between calls.
		/// </summary>
		double _driver;
		PositionUnitImmutable? _pu;
		/// <summary>
		/// With both _fills and _pu null, update_pnl writes 0 to all three PnL cells.
		/// </summary>
		IEnumerable<FillImmutable> _fills;

		/// <summary>
		/// Shared by every row: green, black, red and black, each at 0.33 opacity and frozen.
		/// </summary>
		static readonly SignedDataStore<Brush> _brushes;
		static PnLSummaryRow()
		{
			Brush mk_brush(Color c) {
				return new SolidColorBrush(c) { Opacity = 0.33 }.frozen();
			}
			_brushes = new SignedDataStore<Brush>( mk_brush(Colors.Green), mk_brush(Colors.Black), mk_brush(Colors.Red), mk_brush(Colors.Black) );
		}

		class PnLDoubleBrushCell : CellProperty<double>
		{
			private Brush _background;

			public Brush background
			{
				// Looks up the brush on first read and caches it; the _value_set handler clears
				// the cache whenever a new value is stored.
				get { return _background ?? ( _background = _brushes.get(value) ); }
			}

			/// <summary>
			/// Text uses N2 in the current culture, and NaN shows as empty; the starting value is
			/// NaN.
			/// </summary>
			public PnLDoubleBrushCell( PnLSummaryRow owner, string prop ) : base( owner, prop, d => double.IsNaN(d) ? string.Empty : d.ToString("N2"), double.NaN )
			{
				_value_set += _ => _background = null;
			}
		}

		#endregion
	}
}
