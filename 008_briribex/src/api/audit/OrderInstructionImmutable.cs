/*
 * Gives a read-only struct over the OrderInstruction protobuf message, with its nine fields
 * exposed as get-only properties. The public constructor deep-copies its source, while the
 * implicit conversion and with() wrap an instance without copying. Size calculation, writing,
 * equality, hashing and text form all go to the wrapped message, so two wrappers are equal when
 * their contents match. A default-constructed value holds no message and throws on any member that
 * reads it.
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
  public readonly struct OrderInstructionImmutable : IImmutableMessage {
    private readonly OrderInstruction _impl;

    public static MessageDescriptor Descriptor => OrderInstruction.Descriptor;

    MessageDescriptor IImmutableMessage.Descriptor => OrderInstruction.Descriptor;
      
    public int CalculateSize() {
      return _impl.CalculateSize();
    }
    
    public void WriteTo(CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    /// <summary>
    /// Clones src, so the caller may keep editing its own OrderInstruction. A null src throws
    /// NullReferenceException.
    /// </summary>
    public OrderInstructionImmutable(OrderInstruction src) {
      if (src == null) {
        throw new NullReferenceException(nameof(OrderInstruction));
      }
      _impl = src.Clone();
    }
    
    private OrderInstructionImmutable(OrderInstruction src, Boolean clone) {
      if (src == null) {
        throw new NullReferenceException(nameof(OrderInstruction));
      }
      _impl = clone ? src.Clone() : src;
    }

    public OrderInstruction CloneToMutable() {
      return _impl.Clone();
    }
    
    /// <summary>
    /// Shares other instead of copying it; a null argument gives a null wrapper.
    /// </summary>
    public static implicit operator OrderInstructionImmutable?(OrderInstruction other) {
      return other == null ? (OrderInstructionImmutable?)null : new OrderInstructionImmutable(other, false);
    }
    
    public override Boolean Equals(Object other) {
      return other is OrderInstructionImmutable && Equals((OrderInstructionImmutable) other);
    }
    
    public Boolean Equals(OrderInstructionImmutable other) {
      return _impl.Equals(other._impl);
    }

    public Boolean Equals(OrderInstructionImmutable? other) {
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
    /// Object.Equals reaches the Equals(Object) override, so this compares content.
    /// </summary>
    public static Boolean operator ==(OrderInstructionImmutable left, OrderInstructionImmutable right) {
      return Object.Equals(left, right);
    }
    
    public static Boolean operator !=(OrderInstructionImmutable left, OrderInstructionImmutable right) {
      return !(left == right);
    }
    
    
    public OrderOpCode Opcode => _impl.Opcode;
    

    
    public String AccountName => _impl.AccountName;
    

    
    public String SecurityDesc => _impl.SecurityDesc;
    

    
    public Side Side => _impl.Side;
    

    
    public UInt64 Quantity => _impl.Quantity;
    

    
    public Int64 Mantissa => _impl.Mantissa;
    

    
    public Int32 Exponent => _impl.Exponent;
    

    
    public Boolean Success => _impl.Success;
    

    
    public String Result => _impl.Result;
    
    
    /// <summary>
    /// Each null argument keeps the current value. Because success is Boolean?, passing false is a
    /// real override, while leaving it out keeps the old flag. Example: i.with(success: false,
    /// result: text) gives a copy with Success false and Result set to text, with the other seven
    /// fields taken from i.
    /// </summary>
    public OrderInstructionImmutable with(
      OrderOpCode? opcode = null,
      String account_name = null,
      String security_desc = null,
      Side? side = null,
      UInt64? quantity = null,
      Int64? mantissa = null,
      Int32? exponent = null,
      Boolean? success = null,
      String result = null) {
      // The fresh message receives only these nine fields before it is wrapped without a further
      // clone.
      var src = new OrderInstruction();
      src.Opcode = opcode ?? _impl.Opcode;
      src.AccountName = account_name ?? _impl.AccountName;
      src.SecurityDesc = security_desc ?? _impl.SecurityDesc;
      src.Side = side ?? _impl.Side;
      src.Quantity = quantity ?? _impl.Quantity;
      src.Mantissa = mantissa ?? _impl.Mantissa;
      src.Exponent = exponent ?? _impl.Exponent;
      src.Success = success ?? _impl.Success;
      src.Result = result ?? _impl.Result;
      return new OrderInstructionImmutable(src, clone: false);
    } 
  }
} 
