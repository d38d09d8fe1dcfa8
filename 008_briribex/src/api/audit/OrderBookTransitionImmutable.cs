/*
 * Gives a read-only struct over the OrderBookTransition protobuf message, which pairs an audit
 * clock with an instruction and a new book state. The public constructor clones its argument; the
 * implicit conversion and with() wrap without copying. Serialization, equality, hashing and text
 * form are handed to the wrapped message. Nested messages come back as their own read-only
 * wrappers, and the Has properties report presence so callers can test before reading.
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
  public readonly struct OrderBookTransitionImmutable : IImmutableMessage {
    private readonly OrderBookTransition _impl;

    public static MessageDescriptor Descriptor => OrderBookTransition.Descriptor;

    MessageDescriptor IImmutableMessage.Descriptor => OrderBookTransition.Descriptor;
      
    public int CalculateSize() {
      return _impl.CalculateSize();
    }
    
    public void WriteTo(CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public OrderBookTransitionImmutable(OrderBookTransition src) {
      if (src == null) {
        throw new NullReferenceException(nameof(OrderBookTransition));
      }
      _impl = src.Clone();
    }
    
    private OrderBookTransitionImmutable(OrderBookTransition src, Boolean clone) {
      if (src == null) {
        throw new NullReferenceException(nameof(OrderBookTransition));
      }
      _impl = clone ? src.Clone() : src;
    }

    public OrderBookTransition CloneToMutable() {
      return _impl.Clone();
    }
    
    public static implicit operator OrderBookTransitionImmutable?(OrderBookTransition other) {
      return other == null ? (OrderBookTransitionImmutable?)null : new OrderBookTransitionImmutable(other, false);
    }
    
    public override Boolean Equals(Object other) {
      return other is OrderBookTransitionImmutable && Equals((OrderBookTransitionImmutable) other);
    }
    
    public Boolean Equals(OrderBookTransitionImmutable other) {
      return _impl.Equals(other._impl);
    }

    public Boolean Equals(OrderBookTransitionImmutable? other) {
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
    
    public static Boolean operator ==(OrderBookTransitionImmutable left, OrderBookTransitionImmutable right) {
      return Object.Equals(left, right);
    }
    
    public static Boolean operator !=(OrderBookTransitionImmutable left, OrderBookTransitionImmutable right) {
      return !(left == right);
    }
    
    
    /// <summary>
    /// Passes the stored clock through unchanged; with() treats 0 as a real value.
    /// </summary>
    public UInt64 AuditClock => _impl.AuditClock;
    

    
    /// <summary>
    /// Throws when the instruction is unset, so check HasInstruction first. The value comes through
    /// the implicit conversion, so it refers to the OrderInstruction stored inside this message
    /// rather than a copy.
    /// </summary>
    public OrderInstructionImmutable Instruction {
      get {
        if (_impl.Instruction == null) {
          throw new NullReferenceException(nameof(Instruction));
        }
        return ((OrderInstructionImmutable?)_impl.Instruction).Value;
      }
    }
    
    public Boolean HasInstruction => _impl.Instruction != null;
    

    
    /// <summary>
    /// Follows the same presence rule as Instruction: it throws if unset, so check HasNewState
    /// first. The stored message is converted through BookMessageImmutable's implicit operator.
    /// </summary>
    public BriribexCo2.BookMessageImmutable NewState {
      get {
        if (_impl.NewState == null) {
          throw new NullReferenceException(nameof(NewState));
        }
        return ((BriribexCo2.BookMessageImmutable?)_impl.NewState).Value;
      }
    }
    
    public Boolean HasNewState => _impl.NewState != null;
    
    
    /// <summary>
    /// A null instruction or new_state keeps the current sub-message, so with() cannot clear either
    /// one.
    /// </summary>
    public OrderBookTransitionImmutable with(
      UInt64? audit_clock = null,
      OrderInstruction instruction = null,
      BriribexCo2.BookMessage new_state = null) {
      var src = new OrderBookTransition();
      src.AuditClock = audit_clock ?? _impl.AuditClock;
      // The kept or passed sub-message is assigned as is; this code does not clone it before
      // wrapping.
      src.Instruction = instruction ?? _impl.Instruction;
      src.NewState = new_state ?? _impl.NewState;
      return new OrderBookTransitionImmutable(src, clone: false);
    } 
  }
} 
