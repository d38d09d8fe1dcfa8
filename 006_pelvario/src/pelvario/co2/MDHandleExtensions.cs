/*
 * Mid price from the best bid and ask is their average, so 99 and 101 give 100; when one side is
 * NO_MARKET, the other side's price is used.
 */
using briribex.co2;

namespace pelvario.co2
{
    internal static class MDHandleExtensions {
        public static double mid(this MDConsumerHandle handle) {
            ulong seqno = 0;
            handle.get_bbo(ref seqno, out var _bid, out var _ask);
            if (_bid == NativePriceSize.NO_MARKET) {
                return _ask.price;
            }
            if (_ask == NativePriceSize.NO_MARKET) {
                return _bid.price;
            }
            return (_ask.price + _bid.price) / 2;
        }
    }
}
