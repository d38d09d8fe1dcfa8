/*
 * Declares a protobuf-net message with one optional license string that reads as "{default}" when
 * unset and is written only once assigned.
 */
using System.ComponentModel;
using ProtoBuf;

namespace briribex.md
{
  [ProtoContract]
  public class OnixsOptions : IExtensible
  {
    /// <summary>
    /// Preserves unknown wire fields across a read-then-write cycle, and is created only on demand.
    /// </summary>
    private IExtension __pbn__extensionData;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
    private string __pbn__onixs_license;
    [ProtoMember(1)]
    [DefaultValue("{default}")]
    public string onixs_license
    {
      get => this.__pbn__onixs_license ?? "{default}";
      set => this.__pbn__onixs_license = value;
    }

    /// <summary>
    /// Assigning null through the setter has the same effect as Resetonixs_license, making this
    /// return false.
    /// </summary>
    public bool ShouldSerializeonixs_license() => this.__pbn__onixs_license != null;

    public void Resetonixs_license() => this.__pbn__onixs_license = (string) null;
  }
}
