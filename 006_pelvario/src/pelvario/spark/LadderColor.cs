using System;

namespace pelvario.spark
{
    /// <summary>
    /// The label palettes of the volume-at-price animation: one per kind of volume it shows.
    /// </summary>
    internal enum LadderColor
    {
        Buy,
        Sell,
        Passive
    }

    /// <summary>
    /// How a favourite algo of the ladder behaves: Sticky keeps it selected after an order is sent,
    /// AutoRevert goes back to it after another algo was used.
    /// </summary>
    [Flags]
    internal enum LadderFavoriteAlgoFlags
    {
        None = 0,
        Sticky = 1,
        AutoRevert = 2
    }
}
