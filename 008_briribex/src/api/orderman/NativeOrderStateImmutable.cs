/*
 * Wraps a NativeOrderState protobuf message in a read-only struct. Unlike some sibling wrappers,
 * both the public constructor and the implicit conversion clone their input, so a caller's later
 * edits never reach the wrapper. The getters read through to the private copy, serialization,
 * equality, hashing and text come from it, and @with is the only way to get a changed value: it
 * builds a new NativeOrderState field by field and wraps it without a further copy.
 */
using System;
using Google.Protobuf;
using ProtoBuf;
using Google.Protobuf.Reflection;

namespace briribex.api.orderman {
  public readonly struct NativeOrderStateImmutable : IImmutableMessage {
    /// <summary>
    /// This is null only in default(NativeOrderStateImmutable), and every member then throws
    /// NullReferenceException.
    /// </summary>
    private readonly NativeOrderState _impl;
    public static MessageDescriptor Descriptor {
      get { return NativeOrderState.Descriptor; }
    }
    MessageDescriptor IImmutableMessage.Descriptor {
      get { return NativeOrderState.Descriptor; }
    }
    /// <summary>
    /// Size and output bytes come from the wrapped message, so a wrapper serializes the same as its
    /// message.
    /// </summary>
    public int CalculateSize() {
      return _impl.CalculateSize();
    }
    public void WriteTo(CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public NativeOrderStateImmutable(NativeOrderState src) {
      if (src == null) {
        throw new NullReferenceException(nameof(NativeOrderState));
      }
      _impl = src.Clone();
    }

    private NativeOrderStateImmutable(NativeOrderState src, bool clone) {
      if (src == null) {
        throw new NullReferenceException(nameof(NativeOrderState));
      }
      _impl = clone ? src.Clone() : src;
    }

    public NativeOrderState CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>
    /// This clones just as the public constructor does, so the caller can keep changing its
    /// NativeOrderState. Null converts to a null wrapper.
    /// </summary>
    public static implicit operator NativeOrderStateImmutable?(NativeOrderState other) {
      if (other == null) {
        return null;
      } else {
        return new NativeOrderStateImmutable(other, true);
      }
    }

    public override bool Equals(object other) {
      return (other is NativeOrderStateImmutable) && Equals((NativeOrderStateImmutable) other);
    }

    public bool Equals(NativeOrderStateImmutable other) {
      return _impl.Equals(other._impl);
    }

    /// <summary>
    /// When the argument is null, null is handed to the wrapped message's Equals.
    /// </summary>
    public bool Equals(NativeOrderStateImmutable? other) {
      return _impl.Equals(other?._impl);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    /// <summary>
    /// Object.Equals boxes both sides and reaches Equals(NativeOrderStateImmutable), giving value
    /// equality of the wrapped messages.
    /// </summary>
    public static bool operator ==(NativeOrderStateImmutable left, NativeOrderStateImmutable right) {
      return Object.Equals(left, right);
    }

    public static bool operator !=(NativeOrderStateImmutable left, NativeOrderStateImmutable right) {
      return !(left == right);
    }



    public string ExchangeOrderId => _impl.ExchangeOrderId;
    public ulong LastMsgSeqNum => _impl.LastMsgSeqNum;
    public NativeOrderState.Types.SubError SubErrorCode => _impl.SubErrorCode;
    public NativeOrderStatus NativeStatus => _impl.NativeStatus;
    public NativeOrderType NativeType => _impl.NativeType;
    public string LastTransactTime => _impl.LastTransactTime;
    /// <summary>
    /// LastTransactTime and LastTransactTimeUnixNs are read as separate fields; nothing here keeps
    /// them in step.
    /// </summary>
    public ulong LastTransactTimeUnixNs => _impl.LastTransactTimeUnixNs;
    public double StopPx => _impl.StopPx;
    /// <summary>
    /// ExchangeOrderIdU64 and ExchangeOrderId are separate fields, and neither is derived from the
    /// other here.
    /// </summary>
    public ulong ExchangeOrderIdU64 => _impl.ExchangeOrderIdU64;
    public bool LastActionRejectedByExchange => _impl.LastActionRejectedByExchange;
    public double Price => _impl.Price;
    public string LastClordid => _impl.LastClordid;
    public bool StopTriggered => _impl.StopTriggered;
    public long ShowQuantity => _impl.ShowQuantity;

    /// <summary>
    /// Each field is set on its own, so with(exchange_order_id_u64: 5) changes only that field and
    /// leaves ExchangeOrderId as it was. The same holds for the two transact-time fields.
    /// </summary>
    public NativeOrderStateImmutable @with(string exchange_order_id = null,
      ulong? last_msg_seq_num = null,
      NativeOrderState.Types.SubError? sub_error_code = null,
      NativeOrderStatus? native_status = null,
      NativeOrderType? native_type = null,
      string last_transact_time = null,
      ulong? last_transact_time_unix_ns = null,
      double? stop_px = null,
      ulong? exchange_order_id_u64 = null,
      bool? last_action_rejected_by_exchange = null,
      double? price = null,
      string last_clordid = null,
      bool? stop_triggered = null,
      long? show_quantity = null) {
      var inst = new NativeOrderState();
      inst.ExchangeOrderId = exchange_order_id ?? _impl.ExchangeOrderId;
      inst.LastMsgSeqNum = last_msg_seq_num ?? _impl.LastMsgSeqNum;
      inst.SubErrorCode = sub_error_code ?? _impl.SubErrorCode;
      inst.NativeStatus = native_status ?? _impl.NativeStatus;
      inst.NativeType = native_type ?? _impl.NativeType;
      inst.LastTransactTime = last_transact_time ?? _impl.LastTransactTime;
      inst.LastTransactTimeUnixNs = last_transact_time_unix_ns ?? _impl.LastTransactTimeUnixNs;
      inst.StopPx = stop_px ?? _impl.StopPx;
      inst.ExchangeOrderIdU64 = exchange_order_id_u64 ?? _impl.ExchangeOrderIdU64;
      // Only null keeps the current value, so passing false clears a flag that was true; the same
      // applies to stop_triggered.
      inst.LastActionRejectedByExchange = last_action_rejected_by_exchange ?? _impl.LastActionRejectedByExchange;
      inst.Price = price ?? _impl.Price;
      inst.LastClordid = last_clordid ?? _impl.LastClordid;
      inst.StopTriggered = stop_triggered ?? _impl.StopTriggered;
      inst.ShowQuantity = show_quantity ?? _impl.ShowQuantity;
      // inst is referenced only here, so it is wrapped without cloning.
      return new NativeOrderStateImmutable(inst, false);
    }
  }
}
