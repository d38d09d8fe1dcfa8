/*
 * Read-only view of an ok flag and a message text, with a builder in which a null argument keeps
 * the current value.
 */
namespace briribex.api.position
{
    public readonly partial struct SecurityParametersBatchOpResponseImmutable : IImmutableMessage
    {
        public bool Ok => _impl.Ok;
        public string Msg => _impl.Msg;

        public SecurityParametersBatchOpResponseImmutable @with(bool? ok = null, string msg = null)
        {
            var result = new SecurityParametersBatchOpResponse();
            result.Ok = ok ?? _impl.Ok;
            result.Msg = msg ?? _impl.Msg;
            return new SecurityParametersBatchOpResponseImmutable(result, false);
        }
    }
}
