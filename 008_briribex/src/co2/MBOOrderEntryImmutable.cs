/*
 * Wraps a mutable MBOOrderEntry in a read-only struct exposing its order id, priority and size.
 * Serialization, equality and text are forwarded to the wrapped message. Callers change a value
 * only through with(), which builds a fresh message and returns a new struct.
 */
using briribex.api;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;

namespace briribex.co2
{
  public readonly struct MBOOrderEntryImmutable
    : IImmutableMessage
  {
    private readonly MBOOrderEntry _impl;

    public static MessageDescriptor Descriptor { get { return MBOOrderEntry.Descriptor; } }

    MessageDescriptor IImmutableMessage.Descriptor => MBOOrderEntry.Descriptor;

    public int CalculateSize()
    {
      return _impl.CalculateSize();
    }

    public void WriteTo(CodedOutputStream output)
    {
      _impl.WriteTo(output);
    }

    public MBOOrderEntryImmutable(MBOOrderEntry src)
    {
      // Copies src so the caller's later edits stay invisible here; null throws
      // NullReferenceException.
      _impl = src?.Clone()
        ?? throw new NullReferenceException(nameof(MBOOrderEntry));
    }

    private MBOOrderEntryImmutable(MBOOrderEntry src, bool clone)
    {
      _impl = src == null
        ? throw new NullReferenceException(nameof(MBOOrderEntry))
        : clone ? src.Clone() : src;
    }

    public MBOOrderEntry CloneToMutable() => _impl.Clone();

    /// <summary>
    /// No copy is made, so the result shares the caller's message; null yields a null struct.
    /// </summary>
    public static implicit operator MBOOrderEntryImmutable?(MBOOrderEntry other)
    {
      return other != null
        ? new MBOOrderEntryImmutable(other, clone: false)
        : (MBOOrderEntryImmutable?)null;
    }

    public override bool Equals(object other) { return other is MBOOrderEntryImmutable ? Equals((MBOOrderEntryImmutable)other) : false; }

    public bool Equals(MBOOrderEntryImmutable other)
    {
      return _impl.Equals(other._impl);
    }

    /// <summary>
    /// A null nullable is never equal; otherwise its value is unwrapped and the messages compared.
    /// </summary>
    public bool Equals(MBOOrderEntryImmutable? other)
    {
      if (other == null) return false;
      return _impl.Equals(((MBOOrderEntryImmutable)other)._impl);
    }

    public override int GetHashCode() => _impl.GetHashCode();

    public override string ToString() => _impl.ToString();

    public static bool operator ==(MBOOrderEntryImmutable left, MBOOrderEntryImmutable right)
    {
      // Goes through object.Equals, which boxes both sides and ends in the wrapped messages'
      // Equals.
      return Equals(left, right);
    }

    public static bool operator !=(MBOOrderEntryImmutable left, MBOOrderEntryImmutable right)
    {
      return !(left == right);
    }

    public UInt64 OrderId
    {
      get { return _impl.OrderId; }
    }

    public UInt64 Priority
    {
      get { return _impl.Priority; }
    }

    public Int64 Size
    {
      get { return _impl.Size; }
    }

    /// <summary>
    /// Omitted or null arguments keep current values; with(size: -3) copies OrderId and Priority
    /// and sets Size to -3.
    /// </summary>
    public MBOOrderEntryImmutable with
    (
      UInt64? order_id = default(UInt64?),
      UInt64? priority = default(UInt64?),
      Int64? size = default(Int64?)
    )
    {
      MBOOrderEntry value = new MBOOrderEntry();
      value.OrderId = order_id != null ? order_id ?? default(UInt64) : _impl.OrderId;
      value.Priority = priority != null ? priority ?? default(UInt64) : _impl.Priority;
      value.Size = size != null ? size ?? default(Int64) : _impl.Size;
      // The freshly built message has no other owner, so it is wrapped without cloning.
      return new MBOOrderEntryImmutable(value, clone: false);
    }
  }
}
