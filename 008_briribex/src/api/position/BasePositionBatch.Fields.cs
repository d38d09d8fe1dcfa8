/*
 * Read-only view of a batch of base positions and its as-of timestamp, with a builder for modified
 * copies.
 */
using System.Linq;

namespace briribex.api.position
{
    public readonly partial struct BasePositionBatchImmutable : IImmutableMessage
    {
        /// <summary>
        /// Lazy: each enumeration wraps the current elements again, one wrapper per element,
        /// without cloning them.
        /// </summary>
        public System.Collections.Generic.IEnumerable<briribex.api.position.BasePositionImmutable> Positions => _impl.Positions.Select(t => (briribex.api.position.BasePositionImmutable)t);
        /// <summary>
        /// Throws NullReferenceException when no timestamp is set; check HasCurrentAsOf first.
        /// </summary>
        public Google.Protobuf.WellKnownTypes.Timestamp CurrentAsOf => (_impl.CurrentAsOf == null) ? throw new System.NullReferenceException(nameof(CurrentAsOf)) : _impl.CurrentAsOf;
        public bool HasCurrentAsOf => _impl.CurrentAsOf != null;

        /// <summary>
        /// Null arguments keep the current contents. An empty sequence gives an empty Positions
        /// list, and the timestamp cannot be cleared here.
        /// </summary>
        public BasePositionBatchImmutable @with(System.Collections.Generic.IEnumerable<briribex.api.position.BasePosition> positions = null, Google.Protobuf.WellKnownTypes.Timestamp current_as_of = null)
        {
            var result = new BasePositionBatch();
            result.Positions.AddRange(positions ?? _impl.Positions);
            result.CurrentAsOf = current_as_of ?? _impl.CurrentAsOf;
            return new BasePositionBatchImmutable(result, false);
        }
    }
}
