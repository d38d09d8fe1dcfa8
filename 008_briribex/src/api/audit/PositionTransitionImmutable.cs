/*
 * Gives a read-only struct over the PositionTransition protobuf message, exposing its audit clock
 * and account id. The public constructor clones the source. The implicit conversion and with()
 * keep the given instance, and with() first builds a new message from the current values and any
 * overrides. Serialization, equality, hashing and text form are answered by the wrapped message.
 */
using System;

using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

using BriribexCo2 = briribex.co2;

namespace briribex.api.audit {
  /// <summary>
  /// A default value has a null _impl, and every member that reads it throws.
  /// </summary>
  public readonly struct PositionTransitionImmutable : IImmutableMessage {
    private readonly PositionTransition _impl;

    public static MessageDescriptor Descriptor => PositionTransition.Descriptor;

    MessageDescriptor IImmutableMessage.Descriptor => PositionTransition.Descriptor;
      
    public int CalculateSize() {
      return _impl.CalculateSize();
    }
    
    public void WriteTo(CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    /// <summary>
    /// Deep-copies src so the wrapper is isolated from later edits; null throws
    /// NullReferenceException.
    /// </summary>
    public PositionTransitionImmutable(PositionTransition src) {
      if (src == null) {
        throw new NullReferenceException(nameof(PositionTransition));
      }
      _impl = src.Clone();
    }
    
    private PositionTransitionImmutable(PositionTransition src, Boolean clone) {
      if (src == null) {
        throw new NullReferenceException(nameof(PositionTransition));
      }
      _impl = clone ? src.Clone() : src;
    }

    public PositionTransition CloneToMutable() {
      return _impl.Clone();
    }
    
    /// <summary>
    /// Wraps without a copy, so the result and other share one message; null gives null.
    /// </summary>
    public static implicit operator PositionTransitionImmutable?(PositionTransition other) {
      return other == null ? (PositionTransitionImmutable?)null : new PositionTransitionImmutable(other, false);
    }
    
    public override Boolean Equals(Object other) {
      return other is PositionTransitionImmutable && Equals((PositionTransitionImmutable) other);
    }
    
    public Boolean Equals(PositionTransitionImmutable other) {
      return _impl.Equals(other._impl);
    }

    public Boolean Equals(PositionTransitionImmutable? other) {
      if (!other.HasValue) {
        return false;
      }
      return _impl.Equals(other.Value._impl);
    }
    
    public override Int32 GetHashCode() {
      return _impl.GetHashCode();
    }
    
    public override String ToString() {
      return _impl.ToString();
    }
    
    /// <summary>
    /// Reaches the Equals(Object) override through Object.Equals, so this is content equality.
    /// </summary>
    public static Boolean operator ==(PositionTransitionImmutable left, PositionTransitionImmutable right) {
      return Object.Equals(left, right);
    }
    
    public static Boolean operator !=(PositionTransitionImmutable left, PositionTransitionImmutable right) {
      return !(left == right);
    }
    
    
    public UInt64 AuditClock => _impl.AuditClock;
    

    
    public UInt32 AccountId => _impl.AccountId;
    
    
    /// <summary>
    /// Both parameters are nullable, so 0 is a real override and only null keeps the old value.
    /// Example: p.with(account_id: 7) keeps p's AuditClock and sets AccountId to 7.
    /// </summary>
    public PositionTransitionImmutable with(
      UInt64? audit_clock = null,
      UInt32? account_id = null) {
      var src = new PositionTransition();
      src.AuditClock = audit_clock ?? _impl.AuditClock;
      src.AccountId = account_id ?? _impl.AccountId;
      return new PositionTransitionImmutable(src, clone: false);
    } 
  }
} 
