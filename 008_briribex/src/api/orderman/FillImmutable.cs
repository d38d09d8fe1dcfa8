/*
 * Wraps a Fill protobuf message in a read-only struct. The getters read through to the wrapped
 * message, serialization, equality and hashing come from it, and the only way to change anything
 * is @with, which builds a fresh Fill and wraps it. The public constructor clones its argument,
 * but the implicit conversion from Fill wraps the given instance itself. Leg fills are exposed as
 * LegFillImmutable values made by LegFillImmutable's implicit conversion, while @with takes plain
 * LegFill messages for them.
 */
using System;
using System.Collections.Generic;
using Google.Protobuf;
using ProtoBuf;
using Google.Protobuf.Reflection;
using System.Linq;

namespace briribex.api.orderman {
  public readonly struct FillImmutable : IImmutableMessage {
    /// <summary>
    /// This is null only in default(FillImmutable), and every member then throws
    /// NullReferenceException.
    /// </summary>
    private readonly Fill _impl;
    public static MessageDescriptor Descriptor {
      get { return Fill.Descriptor; }
    }
    MessageDescriptor IImmutableMessage.Descriptor {
      get { return Fill.Descriptor; }
    }
    public int CalculateSize() {
      return _impl.CalculateSize();
    }
    public void WriteTo(CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    /// <summary>
    /// Cloning here means the caller can keep changing src without affecting this wrapper.
    /// </summary>
    public FillImmutable(Fill src) {
      if (src == null) {
        throw new NullReferenceException(nameof(Fill));
      }
      _impl = src.Clone();
    }

    private FillImmutable(Fill src, bool clone) {
      if (src == null) {
        throw new NullReferenceException(nameof(Fill));
      }
      _impl = clone ? src.Clone() : src;
    }

    public Fill CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>
    /// Unlike the public constructor, this passes clone false, so the result holds the very Fill
    /// that was converted, not a copy. Null converts to a null wrapper.
    /// </summary>
    public static implicit operator FillImmutable?(Fill other) {
      if (other == null) {
        return null;
      } else {
        return new FillImmutable(other, false);
      }
    }

    /// <summary>
    /// Only a boxed FillImmutable can match here; a Fill passed as object fails the type test and
    /// gives false.
    /// </summary>
    public override bool Equals(object other) {
      return (other is FillImmutable) && Equals((FillImmutable) other);
    }

    public bool Equals(FillImmutable other) {
      return _impl.Equals(other._impl);
    }

    /// <summary>
    /// When the argument is null, null is passed on to the wrapped message's Equals.
    /// </summary>
    public bool Equals(FillImmutable? other) {
      return _impl.Equals(other?._impl);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    /// <summary>
    /// Object.Equals boxes both operands and reaches Equals(FillImmutable), which compares the
    /// wrapped messages by value.
    /// </summary>
    public static bool operator ==(FillImmutable left, FillImmutable right) {
      return Object.Equals(left, right);
    }

    public static bool operator !=(FillImmutable left, FillImmutable right) {
      return !(left == right);
    }



    public uint OrderKey => _impl.OrderKey;
    public uint SecurityKey => _impl.SecurityKey;
    public string ExecId => _impl.ExecId;
    public double LastPrice => _impl.LastPrice;
    public Side Side => _impl.Side;
    public double LastShares => _impl.LastShares;
    public string FillKey => _impl.FillKey;
    /// <summary>
    /// This throws when the timestamp is unset, so check HasTimestamp first.
    /// </summary>
    public Google.Protobuf.WellKnownTypes.Timestamp Timestamp {
      get {
        if (_impl.Timestamp == null) {
          throw new NullReferenceException(nameof(Timestamp));
        }
        return _impl.Timestamp;
      }
    }

    public bool HasTimestamp => _impl.Timestamp != null;
    public uint AccountId => _impl.AccountId;
    public uint UserId => _impl.UserId;
    public Fill.Types.FillKind FillKind => _impl.FillKind;
    public bool IsUds => _impl.IsUds;
    public Fill.Types.FillStatus FillStatus => _impl.FillStatus;
    public AggressorIndicator AggressorIndicator => _impl.AggressorIndicator;
    public bool PossibleDuplicate => _impl.PossibleDuplicate;
    public string FillLinkId => _impl.FillLinkId;
    public string SecondaryExecId => _impl.SecondaryExecId;
    /// <summary>
    /// This throws when the trade date is unset, so check HasTradeDate first.
    /// </summary>
    public Google.Protobuf.WellKnownTypes.Timestamp TradeDate {
      get {
        if (_impl.TradeDate == null) {
          throw new NullReferenceException(nameof(TradeDate));
        }
        return _impl.TradeDate;
      }
    }

    public bool HasTradeDate => _impl.TradeDate != null;
    public uint StrategySecurityKey => _impl.StrategySecurityKey;
    /// <summary>
    /// Select is deferred, so each enumeration wraps the current legs again through
    /// LegFillImmutable's implicit conversion, which does not clone. The cast then unwraps the
    /// nullable result of that conversion.
    /// </summary>
    public IEnumerable<LegFillImmutable> LegFill => _impl.LegFill.Select((t) => (LegFillImmutable)t);

    public PositionEffect PositionEffect => _impl.PositionEffect;
    public SpeculationType SpeculationType => _impl.SpeculationType;
    public string ExternalOrderId => _impl.ExternalOrderId;
    public string CustomNote => _impl.CustomNote;

    /// <summary>
    /// Each nullable parameter left null keeps the field's current value, so an explicit zero,
    /// false or enum value does overwrite it. For example, with(last_shares: 0) gives a fill with
    /// LastShares 0 and every other field carried over.
    /// </summary>
    public FillImmutable @with(uint? order_key = null,
      uint? security_key = null,
      string exec_id = null,
      double? last_price = null,
      Side? side = null,
      double? last_shares = null,
      string fill_key = null,
      Google.Protobuf.WellKnownTypes.Timestamp timestamp = null,
      uint? account_id = null,
      uint? user_id = null,
      Fill.Types.FillKind? fill_kind = null,
      bool? is_uds = null,
      Fill.Types.FillStatus? fill_status = null,
      AggressorIndicator? aggressor_indicator = null,
      bool? possible_duplicate = null,
      string fill_link_id = null,
      string secondary_exec_id = null,
      Google.Protobuf.WellKnownTypes.Timestamp trade_date = null,
      uint? strategy_security_key = null,
      IEnumerable<LegFill> leg_fill = null,
      PositionEffect? position_effect = null,
      SpeculationType? speculation_type = null,
      string external_order_id = null,
      string custom_note = null) {
      var inst = new Fill();
      inst.OrderKey = order_key ?? _impl.OrderKey;
      inst.SecurityKey = security_key ?? _impl.SecurityKey;
      inst.ExecId = exec_id ?? _impl.ExecId;
      inst.LastPrice = last_price ?? _impl.LastPrice;
      inst.Side = side ?? _impl.Side;
      inst.LastShares = last_shares ?? _impl.LastShares;
      inst.FillKey = fill_key ?? _impl.FillKey;
      // Neither Timestamp nor TradeDate can be cleared here, because null falls back to the
      // existing value.
      inst.Timestamp = timestamp ?? _impl.Timestamp;
      inst.AccountId = account_id ?? _impl.AccountId;
      inst.UserId = user_id ?? _impl.UserId;
      inst.FillKind = fill_kind ?? _impl.FillKind;
      inst.IsUds = is_uds ?? _impl.IsUds;
      inst.FillStatus = fill_status ?? _impl.FillStatus;
      inst.AggressorIndicator = aggressor_indicator ?? _impl.AggressorIndicator;
      inst.PossibleDuplicate = possible_duplicate ?? _impl.PossibleDuplicate;
      inst.FillLinkId = fill_link_id ?? _impl.FillLinkId;
      inst.SecondaryExecId = secondary_exec_id ?? _impl.SecondaryExecId;
      inst.TradeDate = trade_date ?? _impl.TradeDate;
      inst.StrategySecurityKey = strategy_security_key ?? _impl.StrategySecurityKey;
      // Legs are replaced as a whole, not merged. Null keeps the current legs, an empty sequence
      // leaves the new fill with no legs, and a sequence of two legs gives exactly those two.
      inst.LegFill.AddRange(leg_fill ?? _impl.LegFill);
      inst.PositionEffect = position_effect ?? _impl.PositionEffect;
      inst.SpeculationType = speculation_type ?? _impl.SpeculationType;
      inst.ExternalOrderId = external_order_id ?? _impl.ExternalOrderId;
      inst.CustomNote = custom_note ?? _impl.CustomNote;
      // inst was created in this method and is referenced nowhere else, so it is wrapped without
      // cloning.
      return new FillImmutable(inst, false);
    }
  }
}
