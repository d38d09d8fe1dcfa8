using System;
using System.Windows.Media;
using briribex.api;
using pelvario.spark.filters;

namespace pelvario.ui.controls
{
    // More of DIYGrid (DIYGrid.cs): a column of buy/sell sides, in the market data bid and ask colours.
    internal partial class DIYGrid
    {
        public class SideColumn<TRow, TKey> : RenderTextColumn<TRow, TKey>
        {
            static readonly Brush _buy = new SolidColorBrush(BRIRIBEXColors.MarketData.bid_color).frozen();
            static readonly Brush _sell = new SolidColorBrush(BRIRIBEXColors.MarketData.ask_color).frozen();

            public SideColumn(TKey key, Func<TRow, Side> get_side, IDataGridColumnFilter filter)
                : base(key, r => get_side(r).ToString(), filter, "EnumValuesTemplate",
                       r => get_side(r) == Side.Buy ? _buy : get_side(r) == Side.Sell ? _sell : null)
            {
                Header = "B/S";
                Width = 47;
            }
        }
    }
}
