/*
 * Binds two libspark entry points that fill managed structs, one through an out parameter and one
 * through a ref pair.
 */
using System.Runtime.InteropServices;

namespace pelvario.co2 {

    static class Co2NativeTestMethods {

        [DllImport("libspark")]
        internal static extern void
        co2_get_nan_price_size(out NativePriceSize ps);

        [DllImport("libspark")]
        internal static extern void
        co2_get_sample_datetime(ref utils.LLDateTime now, ref utils.LLDateTime utc_now);
    }
}
