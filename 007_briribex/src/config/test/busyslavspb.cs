/*
 * Protobuf-net contracts for test settings: a site whose required name is always written, and a
 * holder for an optional port.
 */
using ProtoBuf;

namespace briribex.config.test;

[ProtoContract()]
public class TestSite : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension __pbn__extensionData;
  ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  [ProtoMember(1, IsRequired = true)]
  public string name { get; set; }

}

[ProtoContract()]
public class TestPorts : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension __pbn__extensionData;
  ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  /// <summary>
  /// An unset port reads as 0; ShouldSerializeconfig_port tells that apart from a port explicitly
  /// set to 0.
  /// </summary>
  private int? __pbn__config_port;
  [ProtoMember(1)]
  public int config_port
  {
    get => __pbn__config_port ?? default;
    set => __pbn__config_port = value;
  }
  public bool ShouldSerializeconfig_port() => __pbn__config_port != null;
  public void Resetconfig_port() => __pbn__config_port = null;
}
