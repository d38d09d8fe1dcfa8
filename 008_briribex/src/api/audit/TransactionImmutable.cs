/*
 * Gives a read-only struct over the Transaction protobuf message: id, timestamp, memo, status,
 * reject text and a data part that holds a Trade or an Adjustment. The public constructor clones;
 * the implicit conversion and with() wrap without copying. The Trade and Adjustment getters return
 * the read-only wrappers for those messages. DataCase and the Has properties tell callers which
 * one is set before they read it. with() rebuilds the message and settles which data part the copy
 * carries.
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
  public readonly struct TransactionImmutable : IImmutableMessage {
    private readonly Transaction _impl;

    public static MessageDescriptor Descriptor => Transaction.Descriptor;

    MessageDescriptor IImmutableMessage.Descriptor => Transaction.Descriptor;
      
    public int CalculateSize() {
      return _impl.CalculateSize();
    }
    
    public void WriteTo(CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public TransactionImmutable(Transaction src) {
      if (src == null) {
        throw new NullReferenceException(nameof(Transaction));
      }
      _impl = src.Clone();
    }
    
    private TransactionImmutable(Transaction src, Boolean clone) {
      if (src == null) {
        throw new NullReferenceException(nameof(Transaction));
      }
      _impl = clone ? src.Clone() : src;
    }

    public Transaction CloneToMutable() {
      return _impl.Clone();
    }
    
    public static implicit operator TransactionImmutable?(Transaction other) {
      return other == null ? (TransactionImmutable?)null : new TransactionImmutable(other, false);
    }
    
    public override Boolean Equals(Object other) {
      return other is TransactionImmutable && Equals((TransactionImmutable) other);
    }
    
    public Boolean Equals(TransactionImmutable other) {
      return _impl.Equals(other._impl);
    }

    public Boolean Equals(TransactionImmutable? other) {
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
    
    public static Boolean operator ==(TransactionImmutable left, TransactionImmutable right) {
      return Object.Equals(left, right);
    }
    
    public static Boolean operator !=(TransactionImmutable left, TransactionImmutable right) {
      return !(left == right);
    }
    
    
    public String Id => _impl.Id;
    

    
    public UInt64 Timestamp => _impl.Timestamp;
    

    
    public String Memo => _impl.Memo;
    

    
    public Transaction.Types.Status Status => _impl.Status;
    

    
    public String RejectText => _impl.RejectText;
    

    
    /// <summary>
    /// Throws when no trade is set, so check HasTrade or DataCase first. The returned wrapper
    /// refers to the stored Trade, not a copy.
    /// </summary>
    public TradeImmutable Trade {
      get {
        if (_impl.Trade == null) {
          throw new NullReferenceException(nameof(Trade));
        }
        return ((TradeImmutable?)_impl.Trade).Value;
      }
    }
    
    public Boolean HasTrade => _impl.Trade != null;
    

    
    /// <summary>
    /// Throws when no adjustment is set; the returned wrapper shares the stored Adjustment.
    /// </summary>
    public AdjustmentImmutable Adjustment {
      get {
        if (_impl.Adjustment == null) {
          throw new NullReferenceException(nameof(Adjustment));
        }
        return ((AdjustmentImmutable?)_impl.Adjustment).Value;
      }
    }
    
    public Boolean HasAdjustment => _impl.Adjustment != null;
    
    /// <summary>
    /// Reports which member of the data oneof is set on the wrapped message.
    /// </summary>
    public Transaction.DataOneofCase DataCase => _impl.DataCase;
    
    /// <summary>
    /// Null arguments keep the current values, so with() cannot clear a string or drop the data
    /// part.
    /// </summary>
    public TransactionImmutable with(
      String id = null,
      UInt64? timestamp = null,
      String memo = null,
      Transaction.Types.Status? status = null,
      String reject_text = null,
      Trade trade = null,
      Adjustment adjustment = null) {
      var src = new Transaction();
      src.Id = id ?? _impl.Id;
      src.Timestamp = timestamp ?? _impl.Timestamp;
      src.Memo = memo ?? _impl.Memo;
      src.Status = status ?? _impl.Status;
      src.RejectText = reject_text ?? _impl.RejectText;
      // A passed trade wins here; otherwise whatever the current Trade getter returns is copied.
      src.Trade = trade ?? _impl.Trade;
      // Adjustment is assigned only when one is passed, or when no trade is passed and the current
      // message has an adjustment. It is written after Trade, so passing both makes the adjustment
      // the later write. Example: on a transaction holding an adjustment, with(trade: t) skips
      // this block, while with() with no arguments keeps the old adjustment.
      if (adjustment != null || trade == null && _impl.Adjustment != null) {
        src.Adjustment = adjustment ?? _impl.Adjustment;
      }
      return new TransactionImmutable(src, clone: false);
    } 
  }
} 
