/*
 * Read-only view of a security key and an optional nested override, with a builder for modified
 * copies.
 */
namespace briribex.api.position
{
    public readonly partial struct SecurityParametersImmutable : IImmutableMessage
    {
        public uint SecurityKey => _impl.SecurityKey;
        /// <summary>
        /// Throws NullReferenceException when the override is unset; otherwise it wraps the nested
        /// message without cloning it.
        /// </summary>
        public briribex.api.position.CppOverrideImmutable CppOverride => (_impl.CppOverride == null) ? throw new System.NullReferenceException(nameof(CppOverride)) : (briribex.api.position.CppOverrideImmutable)_impl.CppOverride;
        /// <summary>
        /// Check this before reading CppOverride to avoid the exception.
        /// </summary>
        public bool HasCppOverride => _impl.CppOverride != null;

        /// <summary>
        /// Null keeps the current values, so the override can be replaced but not removed here.
        /// </summary>
        public SecurityParametersImmutable @with(uint? security_key = null, briribex.api.position.CppOverride cpp_override = null)
        {
            var result = new SecurityParameters();
            result.SecurityKey = security_key ?? _impl.SecurityKey;
            result.CppOverride = cpp_override ?? _impl.CppOverride;
            return new SecurityParametersImmutable(result, false);
        }
    }
}
