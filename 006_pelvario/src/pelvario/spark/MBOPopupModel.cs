/*
 * Builds the data and the layout for the market-by-order popup of one security. load_orders
 * queries the MBO service and keeps only the side that has orders. compute_layout turns those
 * orders into measured header, row-number and size texts, a bar scale and a height for the view to
 * draw. Formatted texts are cached by text and boldness across calls, and the number-column width
 * and largest order size carry over from one layout to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using briribex;
using briribex.api;
using briribex.api.core;
using briribex.md;
using briribex.zalsator;
using briribex.utils;
using pelvario.config;
using briribex.config;
using pelvario.ui;
using pelvario.ui.utility.text;
using static briribex.api.Side;

namespace pelvario.spark
{
	/// <summary>
	/// As built by load_orders, side is 0 when both sides or neither side had orders, and orders is
	/// then empty.
	/// </summary>
	public struct MBOPopupData
	{
		public readonly Side side;
		public readonly IReadOnlyList<OrderPositionImmutable> orders;

		public MBOPopupData(Side side,IReadOnlyList<OrderPositionImmutable> orders)
		{
			this.side = side;
			this.orders = orders;
		}
	}

	public class MBOPopupModel
	{
		const double font_size = 9.0;
        /// <summary>
        /// Its Limit also sets how many row numbers the constructor pre-formats, whatever query is
        /// passed in.
        /// </summary>
        public static readonly MBOSecurityQueryImmutable default_query = (MBOSecurityQueryImmutable) new MBOSecurityQuery{Limit=Configuration.get<LadderKnobs>().max_mbo_orders};
        private readonly MBOService _mbo;
        private readonly SecurityImmutable _security;
        private readonly MBOSecurityQueryImmutable _query;

        /// <summary>
        /// Starting at 1 keeps the scale division in compute_layout from dividing by zero, and the
        /// value only rises after that.
        /// </summary>
        private int _max_order_size = 1;

		private readonly Dictionary<(string Text, bool Bold), FormattedText> _cache;

        public MBOPopupModel(MBOService mbo, SecurityImmutable security, MBOSecurityQueryImmutable query)
        {
			_mbo = mbo;
            _security = security;
            _query = query;

			// Range(1, 1 + Limit) yields 1 through Limit+1, so a Limit of 50 pre-formats the plain
			// texts "1" to "51". Bold numbers for own orders are left out and get formatted on
			// demand.
			_cache = Enumerable.Range(1,1 + (int) default_query.Limit).AsParallel().Select(i => TextUtils.GetFormattedText(i.ToString(), font_size)).ToDictionary(ft => (ft.Text, false));
		}

		double _height;
        double _number_width;
        FormattedText format_text(string s,bool bold=false)
        {
	        var key = (s, bold);
	        // On a miss the text is formatted once and stored, so later polls reuse the same
	        // FormattedText for an equal text and weight.
	        if(_cache.TryGetValue(key, out var ft)) return ft;
	        ft = bold? TextUtils.GetFormattedTextBold(s, font_size) : TextUtils.GetFormattedText(s, font_size);

	        _cache.TryAdd(key, ft);
	        return ft;
        }

        public async Task<Result<MBOPopupData>> load_orders()
        {
	        // With no service the call returns a NoServer error at once and never queries.
	        if(_mbo == null) 
				return new Result<MBOPopupData>(ApiError.NoServer);
	        var pos_res = await _mbo.get_orders_for_security_async(_query);
	        if (pos_res.success)
	        {
		        var side = pos_res.value.side();
		        // The empty default means side 0 yields an empty list, and the view closes on an
		        // empty list.
		        var orders = Array.Empty<OrderPosition>() as IEnumerable<OrderPosition>;
		        if (side == Buy) orders = pos_res.value.Bid;
		        if (side == Sell) orders = pos_res.value.Ask;
                
		        return new Result<MBOPopupData>(new MBOPopupData(side, orders.Select(o => (OrderPositionImmutable)o).ToList()));
	        }
	        else
		        return new Result<MBOPopupData>(pos_res.code);
        }

        /// <summary>
        /// Lays the orders out: the header names the side and the security, each row its number,
        /// a bar scaled to the largest order seen so far and the size. The number column and the
        /// scale only grow, so the popup does not jitter between polls.
        /// </summary>
        public MBOPopupDrawParams compute_layout(MBOPopupData data)
        {
            var margin = MBOPopupDrawParams.margin;
            var orders = data.orders ?? Array.Empty<OrderPositionImmutable>();
            var dp = new MBOPopupDrawParams
            {
                data = new MBOPopupData(data.side, orders),
                header = format_text($"{buy_sell_text(data.side)} {_security}", true),
                row_numbers = orders.Select(formatted_number).ToList(),
                row_labels = orders.Select(formatted_size).ToList()
            };
            // This takes the widest number plus 5 px, the gap draw_grid leaves before the bars,
            // and never shrinks it.
            _number_width = Math.Max(_number_width, dp.row_numbers.Select(n => n.Width + 5).DefaultIfEmpty(0).Max());
            _max_order_size = (int)Math.Max(_max_order_size, orders.Select(o => o.Size).DefaultIfEmpty(1).Max());
            dp.numbers_width = margin.Left + _number_width;
            var label_width = dp.row_labels.Select(l => l.Width).DefaultIfEmpty(0).Max();
            // Worked example: with width 300, numbers_width 30, label_width 25 and margin.Right 5,
            // the space is 300-30-25-10 = 235. If the largest order is 470, the scale is 0.5 px
            // per unit.
            dp.scale = Math.Max(0, dp.width - dp.numbers_width - label_width - 2 * margin.Right) / _max_order_size;
            // Worked example: with a header 12 px high and 3 rows, each row is 14 px, so the
            // height is 12+10+10+42 = 74.
            _height = dp.header.Height + 2 * margin.Top + 2 * margin.Bottom + orders.Count * dp.row_height;
            dp.height = _height;
            return dp;
        }

        string buy_sell_text(Side side)
        {
            if (side == Buy) return "BUY";
            if (side == Sell) return "SELL";
            return "";
        }

        /// <summary>
        /// A non-zero OrderId marks the user's own order, which is shown in bold, starred and drawn
        /// in black.
        /// </summary>
        public static bool ismine(OrderPositionImmutable op)
        {
            return op.OrderId != 0;
        }
		
        FormattedText formatted_number(OrderPositionImmutable o,int i)
        {
	        // Select passes the zero-based index, so rows are numbered from 1.
	        return format_text((i + 1).ToString(), ismine(o));
        }

        FormattedText formatted_size(OrderPositionImmutable o)
        {
	        return format_text(o.Size + (ismine(o) ? "*" : ""), ismine(o));
        }
    }

    public struct MBOPopupDrawParams
    {
        public MBOPopupData data;
        public double height;
        /// <summary>
        /// Left 10, Top 5, Right 5, Bottom 5.
        /// </summary>
        public static readonly Thickness margin = new Thickness(10, 5, 5, 5);
        public FormattedText header;
        public List<FormattedText> row_numbers;
        public double numbers_width;
        public List<FormattedText> row_labels;

        public double width => 300;

        public double row_height => header.Height + 2;
        /// <summary>
        /// The bar takes 60% of the row, leaving 20% above and below.
        /// </summary>
        public double bar_height => 0.6 * row_height;
        public double scale;
    }
}
