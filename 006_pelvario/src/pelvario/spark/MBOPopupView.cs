/*
 * Draws the MBO popup as a lightweight UIElement and keeps it current. While the popup is visible,
 * it polls the model every 250 ms, recomputes the layout and invalidates measure and render. It
 * asks its host to close when a poll fails or returns no orders. Each render draws the background
 * and the header, then one row per order: a right-aligned number, a bar sized by the model's scale
 * and the size text.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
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
	class MBOPopupView : UIElement, IRequestViewClose
	{
		private readonly MBOPopupModel _model;
		private MBOPopupDrawParams _dp;
		private readonly Brush _background = BRIRIBEXColors.LadderSpecial.default_column_background;

		public MBOPopupView(MBOPopupModel model,MBOPopupData p)
		{
			_model = model;
			// The first layout comes from the caller's data, so the first render does not wait for
			// a poll.
			_dp = model.compute_layout(p);
			// This fires on hiding as well as showing. On hiding, the new call's loop condition is
			// already false, so it returns at once.
			this.IsVisibleChanged += (o, _) =>
			{ poll_orders(); };
			
		}

		async void poll_orders()
		{
			while (IsVisible)
			{
				var resp = await _model.load_orders();
				if (resp.success && resp.value.orders.Count > 0)
				{
					Log.Ui.Trace($"MBOpopup got {resp.value.orders.Count} orders");
					_dp = _model.compute_layout(resp.value);
					// Measure is invalidated too, because the height depends on the row count.
					InvalidateMeasure();
					InvalidateVisual();
				}
				else
				{
					// The loop keeps running after the request until the element is hidden.
					RequestClose?.Invoke(this, null);
				}
				await Task.Delay(250);
			}
		}

		public event EventHandler RequestClose; // IRequestViewClose
		static Thickness margin => MBOPopupDrawParams.margin;
	

		protected override Size MeasureCore(Size availableSize) => new Size(_dp.width, _dp.height);
		protected override void OnRender(DrawingContext dc)
		{
			base.OnRender(dc);
			dc.DrawRectangle(_background, null, new Rect(0, 0, _dp.width, _dp.height));
			dc.DrawText(_dp.header, new Point(margin.Left, margin.Top));
			draw_grid(dc, _dp, _dp.header.Height + margin.Top + margin.Bottom);
		}

		static Brush brush_for(Side side,OrderPositionImmutable order)
		{
			// Own orders are black on either side; side 0 falls through to dark gray.
			if (MBOPopupModel.ismine(order)) return Brushes.Black;
			
			if (side == Buy) return BRIRIBEXColors.MarketData.bid_brush;
			if (side == Sell) return BRIRIBEXColors.MarketData.ask_brush;
			return Brushes.DarkGray;
		}

	
		static void draw_grid(DrawingContext dc, MBOPopupDrawParams dp, double offset)
		{
			for (var i = 0; i < dp.data.orders.Count(); i++)
			{
				// draw the order number
				var num = dp.row_numbers[i];
				// This right-aligns the number to numbers_width with the same 5 px gap that
				// compute_layout reserved.
				var x1 = dp.numbers_width - (num.Width + 5);
				dc.DrawText(num, new Point(x1, offset));

				// draw the order bar
				var o = dp.data.orders[i];
				// The bar's width is size times scale; for example, 470 at 0.5 gives 235 px.
				var size_bar = new Rect(dp.numbers_width, offset + (dp.row_height - dp.bar_height) / 2, o.Size * dp.scale, dp.bar_height);
				dc.DrawRectangle(brush_for(dp.data.side, o), null, size_bar);

				// draw the size text after the bar
				var sz = dp.row_labels[i];
				dc.DrawText(sz, new Point(size_bar.Right + margin.Right, offset));
				offset += dp.row_height;
			}
		}
	}
}
