using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace pelvario.ui
{
  /// <summary>
  /// Read-only view of a ColumnOrder (Settings.Designer.cs), as pelvario_ui.cs has for the other
  /// UISettings messages. It holds its own copy of the message.
  /// </summary>
  public readonly struct ColumnOrderImmutable : briribex.api.IImmutableMessage {
    private readonly ColumnOrder _impl;
    public static pbr::MessageDescriptor Descriptor => ColumnOrder.Descriptor;
    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor => ColumnOrder.Descriptor;
    public int CalculateSize() => _impl.CalculateSize();
    public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

    public ColumnOrderImmutable(ColumnOrder src) {
      if (src == null) { throw new global::System.NullReferenceException("ColumnOrder"); }
      _impl = src.Clone();
    }

    public ColumnOrder CloneToMutable() => _impl.Clone();
    public override bool Equals(object other) => other is ColumnOrderImmutable o && _impl.Equals(o._impl);
    public override int GetHashCode() => _impl.GetHashCode();
    public override string ToString() => _impl.ToString();
  }
}
