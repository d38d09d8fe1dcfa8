/*
 * Read-only view of a response that holds a list of per-operation results, with a builder that
 * produces a changed copy.
 */
using System.Linq;

namespace briribex.api.position
{
    public readonly partial struct PositionServiceResponseImmutable : IImmutableMessage
    {
        /// <summary>
        /// Each enumeration wraps the current elements again, without cloning them.
        /// </summary>
        public System.Collections.Generic.IEnumerable<briribex.api.position.PositionServiceOpResponseImmutable> Response => _impl.Response.Select(t => (briribex.api.position.PositionServiceOpResponseImmutable)t);

        /// <summary>
        /// Null keeps the current list; an empty sequence yields a response with no entries.
        /// </summary>
        public PositionServiceResponseImmutable @with(System.Collections.Generic.IEnumerable<briribex.api.position.PositionServiceOpResponse> response = null)
        {
            var result = new PositionServiceResponse();
            result.Response.AddRange(response ?? _impl.Response);
            return new PositionServiceResponseImmutable(result, false);
        }
    }
}
