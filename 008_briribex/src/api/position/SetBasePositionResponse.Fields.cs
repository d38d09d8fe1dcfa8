/*
 * Read-only view of an ok flag and a message text, with a builder that produces a changed copy.
 */
namespace briribex.api.position
{
    public readonly partial struct SetBasePositionResponseImmutable : IImmutableMessage
    {
        public bool Ok => _impl.Ok;
        public string Msg => _impl.Msg;

        public SetBasePositionResponseImmutable @with(bool? ok = null, string msg = null)
        {
            var result = new SetBasePositionResponse();
            result.Ok = ok ?? _impl.Ok;
            result.Msg = msg ?? _impl.Msg;
            return new SetBasePositionResponseImmutable(result, false);
        }
    }
}
