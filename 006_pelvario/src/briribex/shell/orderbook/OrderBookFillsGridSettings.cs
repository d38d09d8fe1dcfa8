using System.Collections.Generic;
using briribex.shell.fills;
using pelvario.ui;
using pelvario.ui.settings;
using ProtoBuf;

namespace briribex.shell.orderbook
{
    /// <summary>
    /// The fills grid inside the order book: its sorting, filters and look.
    /// </summary>
    [ProtoContract]
    internal class OrderBookFillsGridSettings
    {
        [ProtoMember(1)] public List<SortingCriteria> sorting_criterion { get; set; }
        [ProtoMember(2)] public FillsFilterStates filters { get; set; }
        [ProtoMember(3)] public GridSettings general { get; set; }
    }
}
