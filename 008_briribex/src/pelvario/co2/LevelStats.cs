/*
 * Plain struct of three ushort figures in sequential layout.
 */
namespace pelvario.co2 {
    public struct LevelStats {
        public ushort order_count;
        public ushort order_max;
        public ushort order_stdev;
    }
}
