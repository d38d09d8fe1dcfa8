/*
 * Protobuf-net contract for a test message with one optional color and a repeated color list that
 * deserialization appends to.
 */
using System.ComponentModel;
using ProtoBuf;

namespace briribex.config.test;

[ProtoContract()]
public class ConsoleColors : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension __pbn__extensionData;
  ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  /// <summary>
  /// An unset color reads as DarkBlue and is written only after it has been set.
  /// </summary>
  private ConsoleColor.Colors? __pbn__color;
  [ProtoMember(1), DefaultValue(ConsoleColor.Colors.DarkBlue)]
  public ConsoleColor.Colors color
  {
    get => __pbn__color ?? ConsoleColor.Colors.DarkBlue;
    set => __pbn__color = value;
  }
  public bool ShouldSerializecolor() => __pbn__color != null;
  public void Resetcolor() => __pbn__color = null;

  private readonly global::System.Collections.Generic.List<ConsoleColor.Colors> _colors = new global::System.Collections.Generic.List<ConsoleColor.Colors>();
  [ProtoMember(2)]
  public global::System.Collections.Generic.List<ConsoleColor.Colors> colors
    => _colors;

}
