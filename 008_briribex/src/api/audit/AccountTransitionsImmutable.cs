/*
 * Wraps the mutable Trade and Adjustment protobuf messages in read-only structs. Each struct
 * exposes the message fields as get-only properties and hands size calculation, serialization,
 * equality, hashing and text form to the wrapped message. A wrapper is made in one of two ways:
 * the public constructor clones its argument, while the implicit conversion and with() keep the
 * given instance without copying it. with() builds a fresh message from the current values plus
 * any overrides, so a change always yields a new wrapper. CloneToMutable returns a separate copy
 * for callers that need to edit.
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
  /// Read-only view of a Trade. A default-constructed value has a null _impl, so any member that
  /// reads _impl throws NullReferenceException.
  /// </summary>
  public readonly struct TradeImmutable : IImmutableMessage {
    private readonly Trade _impl;

    public static MessageDescriptor Descriptor => Trade.Descriptor;

    MessageDescriptor IImmutableMessage.Descriptor => Trade.Descriptor;
      
    public int CalculateSize() {
      return _impl.CalculateSize();
    }
    
    public void WriteTo(CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    /// <summary>
    /// Deep-copies the argument, so later edits to src do not reach this wrapper. A null src throws
    /// NullReferenceException with the type name as its message.
    /// </summary>
    public TradeImmutable(Trade src) {
      if (src == null) {
        throw new NullReferenceException(nameof(Trade));
      }
      _impl = src.Clone();
    }
    
    /// <summary>
    /// The implicit conversion and with() call this with clone false. In that case the wrapper and
    /// the caller refer to the same Trade object.
    /// </summary>
    private TradeImmutable(Trade src, Boolean clone) {
      if (src == null) {
        throw new NullReferenceException(nameof(Trade));
      }
      _impl = clone ? src.Clone() : src;
    }

    public Trade CloneToMutable() {
      return _impl.Clone();
    }
    
    /// <summary>
    /// No clone is made here, so the result refers to the same Trade as other. A null argument
    /// gives a null wrapper instead of throwing.
    /// </summary>
    public static implicit operator TradeImmutable?(Trade other) {
      return other == null ? (TradeImmutable?)null : new TradeImmutable(other, false);
    }
    
    public override Boolean Equals(Object other) {
      return other is TradeImmutable && Equals((TradeImmutable) other);
    }
    
    /// <summary>
    /// Compares message content through Trade.Equals, not references.
    /// </summary>
    public Boolean Equals(TradeImmutable other) {
      return _impl.Equals(other._impl);
    }

    /// <summary>
    /// A null nullable never equals a wrapper that holds a value.
    /// </summary>
    public Boolean Equals(TradeImmutable? other) {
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
    /// Object.Equals boxes both operands and reaches the Equals(Object) override above, so ==
    /// compares content.
    /// </summary>
    public static Boolean operator ==(TradeImmutable left, TradeImmutable right) {
      return Object.Equals(left, right);
    }
    
    public static Boolean operator !=(TradeImmutable left, TradeImmutable right) {
      return !(left == right);
    }
    
    
    public UInt32 BuyerAccountId => _impl.BuyerAccountId;
    

    
    public UInt32 SellerAccountId => _impl.SellerAccountId;
    

    
    public UInt32 SecurityId => _impl.SecurityId;
    

    
    public Double Price => (Double)_impl.Price;
    

    
    public Int64 Quantity => _impl.Quantity;
    
    
    /// <summary>
    /// Each null argument keeps the current value, and 0 counts as a real override because the
    /// parameters are nullable. Example: t.with(quantity: 0) gives a copy with Quantity 0 and the
    /// other four fields taken from t.
    /// </summary>
    public TradeImmutable with(
      UInt32? buyer_account_id = null,
      UInt32? seller_account_id = null,
      UInt32? security_id = null,
      Double? price = null,
      Int64? quantity = null) {
      // Only the five listed fields are carried over. The new message is wrapped without a second
      // clone because no other reference to it exists.
      var src = new Trade();
      src.BuyerAccountId = buyer_account_id ?? _impl.BuyerAccountId;
      src.SellerAccountId = seller_account_id ?? _impl.SellerAccountId;
      src.SecurityId = security_id ?? _impl.SecurityId;
      src.Price = price ?? _impl.Price;
      src.Quantity = quantity ?? _impl.Quantity;
      return new TradeImmutable(src, clone: false);
    } 
  }
} 

namespace briribex.api.audit {
  /// <summary>
  /// Same wrapper pattern as TradeImmutable, applied to Adjustment's four fields.
  /// </summary>
  public readonly struct AdjustmentImmutable : IImmutableMessage {
    private readonly Adjustment _impl;

    public static MessageDescriptor Descriptor => Adjustment.Descriptor;

    MessageDescriptor IImmutableMessage.Descriptor => Adjustment.Descriptor;
      
    public int CalculateSize() {
      return _impl.CalculateSize();
    }
    
    public void WriteTo(CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public AdjustmentImmutable(Adjustment src) {
      if (src == null) {
        throw new NullReferenceException(nameof(Adjustment));
      }
      _impl = src.Clone();
    }
    
    private AdjustmentImmutable(Adjustment src, Boolean clone) {
      if (src == null) {
        throw new NullReferenceException(nameof(Adjustment));
      }
      _impl = clone ? src.Clone() : src;
    }

    public Adjustment CloneToMutable() {
      return _impl.Clone();
    }
    
    /// <summary>
    /// Wraps without cloning, so the wrapper shares other; null gives null.
    /// </summary>
    public static implicit operator AdjustmentImmutable?(Adjustment other) {
      return other == null ? (AdjustmentImmutable?)null : new AdjustmentImmutable(other, false);
    }
    
    public override Boolean Equals(Object other) {
      return other is AdjustmentImmutable && Equals((AdjustmentImmutable) other);
    }
    
    public Boolean Equals(AdjustmentImmutable other) {
      return _impl.Equals(other._impl);
    }

    public Boolean Equals(AdjustmentImmutable? other) {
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
    
    public static Boolean operator ==(AdjustmentImmutable left, AdjustmentImmutable right) {
      return Object.Equals(left, right);
    }
    
    public static Boolean operator !=(AdjustmentImmutable left, AdjustmentImmutable right) {
      return !(left == right);
    }
    
    
    public UInt32 SourceAccountId => _impl.SourceAccountId;
    

    
    public UInt32 DestinationAccountId => _impl.DestinationAccountId;
    

    
    public String Currency => _impl.Currency;
    

    
    public Double Amount => (Double)_impl.Amount;
    
    
    /// <summary>
    /// currency is a reference type, so null keeps the current currency and no field can be set to
    /// null here. Example: a.with(amount: 5.0) keeps both account ids and the currency of a and
    /// sets Amount to 5.
    /// </summary>
    public AdjustmentImmutable with(
      UInt32? source_account_id = null,
      UInt32? destination_account_id = null,
      String currency = null,
      Double? amount = null) {
      var src = new Adjustment();
      src.SourceAccountId = source_account_id ?? _impl.SourceAccountId;
      src.DestinationAccountId = destination_account_id ?? _impl.DestinationAccountId;
      src.Currency = currency ?? _impl.Currency;
      src.Amount = amount ?? _impl.Amount;
      return new AdjustmentImmutable(src, clone: false);
    } 
  }
} 
