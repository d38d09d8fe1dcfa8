/*
 * Wraps a Money_ParseResult message in a read-only value type whose members only read from or
 * delegate to the wrapped message. The public constructor copies its source, while the implicit
 * conversion wraps without copying. with() is the only way to get a changed result, and it always
 * works on a fresh clone. Size, serialization, equality, hashing and text all come from the
 * wrapped message.
 */
using briribex.api.position;
using System;
using briribex.api.core;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
using scg=global::System.Collections.Generic;
namespace briribex.api.position {
  #region Messages
  public readonly struct Money_ParseResultImmutable : IImmutableMessage
  {
    private readonly Money_ParseResult _impl;

    public static pbr::MessageDescriptor Descriptor => Money_ParseResult.Descriptor;
    pbr::MessageDescriptor IImmutableMessage.Descriptor => Descriptor;

    public int CalculateSize() => _impl.CalculateSize();


    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

    public Money_ParseResultImmutable(Money_ParseResult src) {
        if (src == null) throw new System.NullReferenceException("Money_ParseResult");
        // Cloning here means later changes to the caller's message are not seen through this
        // wrapper.
        _impl = src.Clone();
    }
    private Money_ParseResultImmutable(Money_ParseResult src, bool clone) {
        if (src == null) throw new System.NullReferenceException("Money_ParseResult");
        _impl = clone ? src.Clone() : src;
    }

    public Money_ParseResult CloneToMutable() => _impl.Clone();

    /// <summary>
    /// A null message converts to a null wrapper. Otherwise the message is wrapped without a copy,
    /// so later changes to it are visible through the wrapper.
    /// </summary>
    public static implicit operator Money_ParseResultImmutable?(Money_ParseResult other)
    {
        if (other == null) return null;
        return new Money_ParseResultImmutable(other, clone:false);
    }

    public override bool Equals(object other) => other is Money_ParseResultImmutable && Equals((Money_ParseResultImmutable)other);
    
    public bool Equals(Money_ParseResultImmutable other) => _impl.Equals(other._impl);

    public bool Equals(Money_ParseResultImmutable? other)
    {
      if (!other.HasValue) return false;
      return _impl.Equals(other.Value._impl);
    }
    
    public override int GetHashCode()
    {
      return _impl.GetHashCode();
    }
    
    public override string ToString()
    {
      return _impl.ToString();
    }

    public static bool operator ==(Money_ParseResultImmutable left, Money_ParseResultImmutable right) {
        return Equals(left, right);
    }

    public static bool operator !=(Money_ParseResultImmutable left, Money_ParseResultImmutable right) => !(left == right);
  
    public string Failure { get => _impl.Failure; }
    public briribex.api.position.CashBalanceBatchImmutable Success {
      get {
        // Check HasSuccess first: reading this when no success value is set throws instead of
        // returning null.
        if (_impl.Success == null) throw new System.NullReferenceException("Success");
        return ((briribex.api.position.CashBalanceBatchImmutable?)_impl.Success).Value;
      }
    }
    public bool HasSuccess { get => _impl.Success != null; }
    public Money_ParseResult.ResultOneofCase ResultCase { get => _impl.ResultCase; }
  
    /// <summary>
    /// A null argument means keep the current value. Both arguments are applied to the clone in
    /// order, failure first and then success.
    /// </summary>
    public Money_ParseResultImmutable with(
      string failure = null, 
      briribex.api.position.CashBalanceBatch success = null)
    {
      var clone = _impl.Clone();
      if (failure != null) clone.Failure = failure;
      if (success != null) clone.Success = success;
      return new Money_ParseResultImmutable(clone, clone:false);
    }
  
  }

}
#endregion
