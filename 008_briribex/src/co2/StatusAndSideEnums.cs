/*
 * Declares protobuf enums for three things: a security's data state, its market trading phase, and
 * the side that started a trade. Schema names are kept in OriginalNameAttribute for reflection and
 * JSON, and the integers are the wire values.
 */
namespace briribex.co2 {

  /// <summary>
  /// Ok is the zero value, so a message that never sets this field reports the security as Ok, not
  /// as NoData or Pending. Code cannot tell an explicit Ok apart from an absent status.
  /// </summary>
  public enum SecurityStatus {
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("SECURITYSTATUS_OK")] Ok = 0,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("SECURITYSTATUS_GAP_PARTIAL")] GapPartial = 1,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("SECURITYSTATUS_GAP_FROZEN")] GapFrozen = 2,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("SECURITYSTATUS_NO_DATA")] NoData = 3,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("SECURITYSTATUS_PENDING")] Pending = 4,
  }

  /// <summary>
  /// Number 1 has no member, so a received 1 decodes to an unnamed enum value. Unknown, at zero, is
  /// what an unset field reads as. The rest of the numbers run from 2 to 15 without further gaps.
  /// </summary>
  public enum TradingStatus {
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("TRADINGSTATUS_UNKNOWN")] Unknown = 0,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("TRADINGSTATUS_NORMAL")] Normal = 2,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("TRADINGSTATUS_CLOSED")] Closed = 3,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("TRADINGSTATUS_PRE_OPEN")] PreOpen = 4,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("TRADINGSTATUS_OPENING_ROTATION")] OpeningRotation = 5,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("TRADINGSTATUS_FAST_MARKET")] FastMarket = 6,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("TRADINGSTATUS_SUSPENDED")] Suspended = 7,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("TRADINGSTATUS_HALTED")] Halted = 8,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("TRADINGSTATUS_PRICE_INDICATION")] PriceIndication = 9,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("TRADINGSTATUS_PRE_CROSS")] PreCross = 10,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("TRADINGSTATUS_CROSS")] Cross = 11,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("TRADINGSTATUS_NO_CANCEL")] NoCancel = 12,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("TRADINGSTATUS_POST_CLOSE")] PostClose = 13,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("TRADINGSTATUS_NO_CHANGE")] NoChange = 14,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("TRADINGSTATUS_NOT_AVAILABLE")] NotAvailable = 15,
  }

  /// <summary>
  /// None, at zero, is what a trade with no aggressor side set reports. Buy and Sell are 1 and 2.
  /// </summary>
  public enum AggressorSide {
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("AGGRESSOR_SIDE_NONE")] None = 0,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("AGGRESSOR_SIDE_BUY")] Buy = 1,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("AGGRESSOR_SIDE_SELL")] Sell = 2,
  }
}
