using System.Collections.Generic;
using System.Linq;
using System.Windows;
using pelvario.spark;
using pelvario.ui;
using pelvario.ui.settings;
using ProtoBuf;

namespace briribex.shell
{
    internal partial class MarketViewWindowFactory
    {
        /// <summary>
        /// The saved state of one market view window. The ProtoMember numbers identify fields in
        /// saved layouts.
        /// </summary>
        [ProtoContract]
        internal class StartupData
        {
            [ProtoMember(1)] public SecurityCriteria security_criteria;
            [ProtoMember(2)] public MarketViewFilterStates filters;
            [ProtoMember(3)] public GridSettings grid;
            [ProtoMember(4)] public List<SortingCriteria> sorting_criteria;
            [ProtoMember(5)] public SparkMenuDisplaySettings menu_display;

            public StartupData() { }

            public StartupData(SecurityCriteria security_criteria, MarketViewFilterStates filters, GridSettings grid, IEnumerable<SortingCriteria> sorting_criteria)
            {
                this.security_criteria = security_criteria;
                this.filters = filters;
                this.grid = grid;
                this.sorting_criteria = sorting_criteria?.ToList();
            }

            public static GridSettings DefaultGridSettings => GridSettings.Default.with(
                new[]
                {
                    _col(MarketViewView.Columns.Security, "Security", 120),
                    _col(MarketViewView.Columns.Exchange, "Exchange", 70),
                    _col(MarketViewView.Columns.BidQty, "Bid Qty", 60, HorizontalAlignment.Right),
                    _col(MarketViewView.Columns.Bid, "Bid", 70, HorizontalAlignment.Right),
                    _col(MarketViewView.Columns.Ask, "Ask", 70, HorizontalAlignment.Right),
                    _col(MarketViewView.Columns.AskQty, "Ask Qty", 60, HorizontalAlignment.Right),
                    _col(MarketViewView.Columns.Last, "Last", 70, HorizontalAlignment.Right),
                    _col(MarketViewView.Columns.LastQty, "Last Qty", 60, HorizontalAlignment.Right),
                    _col(MarketViewView.Columns.Volume, "Volume", 70, HorizontalAlignment.Right),
                    _col(MarketViewView.Columns.SecurityKey, "Security Key", 90, is_visible: false)
                },
                new[] { new SortingCriteria(MarketViewView.Columns.Security.ToString(), true) });

            static GridColumnSettings _col(MarketViewView.Columns col, string name, double width,
                                           HorizontalAlignment alignment = HorizontalAlignment.Left, bool is_visible = true) =>
                new GridColumnSettings(col.ToString(), name, is_visible, width: width, horizontal_alignment: alignment);
        }
    }

    /// <summary>
    /// The market view's saved column filters.
    /// </summary>
    [ProtoContract]
    internal class MarketViewFilterStates
    {
        [ProtoMember(1)] public string security;
    }
}
