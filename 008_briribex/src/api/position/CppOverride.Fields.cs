/*
 * Exposes the single Value field and builds copies in which a null argument keeps the current
 * Value.
 */
namespace briribex.api.position
{
    public readonly partial struct CppOverrideImmutable : IImmutableMessage
    {
        public double Value => _impl.Value;

        public CppOverrideImmutable @with(double? value = null)
        {
            var result = new CppOverride();
            result.Value = value ?? _impl.Value;
            return new CppOverrideImmutable(result, false);
        }
    }
}
