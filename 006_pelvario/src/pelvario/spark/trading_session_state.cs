/*
 * Named session states with six-bit values. No Flags attribute is applied, although several values
 * share bits.
 */
namespace pelvario.spark
{
    enum trading_session_state
    {
        PreOpen                = 0b010101,
        ReadyToTrade           = 0b010001,
        TradingHalt            = 0b000010,
        NotAvailableForTrading = 0b010010,
        Close                  = 0b000100,
        PostClose              = 0b011010,
    }
}
