using ProtoBuf;

namespace briribex.shell
{
    /// <summary>
    /// Heads a saved window's state: the name and version of the factory that wrote it, which pick
    /// the factory that reads it back.
    /// </summary>
    [ProtoContract]
    class ShellSerializationHeader
    {
        [ProtoMember(1)] public string name;
        [ProtoMember(2)] public int version;
    }
}
