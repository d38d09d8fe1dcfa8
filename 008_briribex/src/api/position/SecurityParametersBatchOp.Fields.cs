/*
 * Read-only view of a batch of security parameter entries, with a builder that swaps in a new
 * list.
 */
using System.Linq;

namespace briribex.api.position
{
    public readonly partial struct SecurityParametersBatchOpImmutable : IImmutableMessage
    {
        /// <summary>
        /// Lazy: enumerating wraps each current entry again, without cloning.
        /// </summary>
        public System.Collections.Generic.IEnumerable<briribex.api.position.SecurityParametersImmutable> OpParams => _impl.OpParams.Select(t => (briribex.api.position.SecurityParametersImmutable)t);

        /// <summary>
        /// Null keeps the current entries; an empty sequence yields a batch with none.
        /// </summary>
        public SecurityParametersBatchOpImmutable @with(System.Collections.Generic.IEnumerable<briribex.api.position.SecurityParameters> op_params = null)
        {
            var result = new SecurityParametersBatchOp();
            result.OpParams.AddRange(op_params ?? _impl.OpParams);
            return new SecurityParametersBatchOpImmutable(result, false);
        }
    }
}
