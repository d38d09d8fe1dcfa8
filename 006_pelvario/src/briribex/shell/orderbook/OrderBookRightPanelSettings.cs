using System;
using ProtoBuf;

namespace briribex.shell.orderbook
{
    /// <summary>
    /// The order book's right panel: shown or not, its width, and how its parts (order params,
    /// ladder, fills) are laid out: stacked, or as tabs with one selected.
    /// </summary>
    [ProtoContract]
    internal class OrderBookRightPanelSettings
    {
        public enum ViewMode { Stack, Tab }

        [Flags]
        public enum Components { None = 0, Params = 1, Ladder = 2, Fills = 4 }

        [ProtoContract]
        internal class StackSettings
        {
            [ProtoMember(1)] public bool show_order_params { get; set; } = true;
            [ProtoMember(2)] public bool show_ladder { get; set; }
            [ProtoMember(3)] public bool show_fills { get; set; }
            [ProtoMember(4)] public double ladder_height { get; set; } = 350;
            [ProtoMember(5)] public double fills_height { get; set; } = 300;
        }

        [ProtoMember(1)] public bool show { get; set; } = true;
        [ProtoMember(2)] public double width { get; set; } = 400;
        [ProtoMember(3)] public ViewMode mode { get; set; }
        [ProtoMember(4)] public StackSettings stack { get; set; } = new StackSettings();
        /// <summary>The selected tab in Tab mode.</summary>
        [ProtoMember(5)] public Components tab { get; set; } = Components.Params;
    }
}
