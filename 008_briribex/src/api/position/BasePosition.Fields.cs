/*
 * Read-only accessors for the five position fields, each read directly from the wrapped message,
 * plus a builder for modified copies. The builder builds a fresh message, so the original wrapper
 * is never touched.
 */
namespace briribex.api.position
{
    public readonly partial struct BasePositionImmutable : IImmutableMessage
    {
        public uint SecurityId => _impl.SecurityId;
        public uint AccountId => _impl.AccountId;
        public double AvgPrice => _impl.AvgPrice;
        public briribex.api.Side Side => _impl.Side;
        public long Quantity => _impl.Quantity;

        public BasePositionImmutable @with(uint? security_id = null, uint? account_id = null, double? avg_price = null, briribex.api.Side? side = null, long? quantity = null)
        {
            var result = new BasePosition();
            result.SecurityId = security_id ?? _impl.SecurityId;
            result.AccountId = account_id ?? _impl.AccountId;
            result.AvgPrice = avg_price ?? _impl.AvgPrice;
            result.Side = side ?? _impl.Side;
            result.Quantity = quantity ?? _impl.Quantity;
            return new BasePositionImmutable(result, false);
        }
    }
}
