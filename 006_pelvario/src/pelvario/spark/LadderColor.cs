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
}
