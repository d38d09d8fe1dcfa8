/*
 * Declares the protobuf enums carried by order messages: status, error, leg sub-type, self-match
 * handling, position effect, speculation, time in force and volatility model. Each member's
 * OriginalNameAttribute holds the schema name that Google.Protobuf uses for reflection and JSON
 * text, while the integer is what goes on the wire. Because protobuf makes zero an enum field's
 * default, a field that is never set reads as the zero member of its enum.
 */
namespace briribex.api.orderman {

/// <summary>
/// The numbers are wire values, so renumbering a member would change how messages that were already
/// encoded decode. A new state needs an unused number.
/// </summary>
public enum OrderStatus {
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_STATUS_INACTIVE")]
    Inactive = 0,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_STATUS_WORKING")]
    Working = 1,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_STATUS_COMPLETED")]
    Completed = 2,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_STATUS_CANCELED")]
    Canceled = 3,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_STATUS_ERROR")]
    Error = 4,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_STATUS_DISCONNECTED")]
    Disconnected = 5,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_STATUS_PENDING_WORKING")]
    PendingWorking = 6,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_STATUS_REJECTED_BY_SPARK")]
    RejectedBySpark = 7,
}

/// <summary>
/// The zero value is Undefined, not Ok, so a reply without an error field reads as Undefined, and
/// success is the explicit value 9. Numbers 3 and 4 have no member, so a message holding them
/// decodes to an unnamed enum value instead of failing.
/// </summary>
public enum OrderError {
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_ERROR_UNDEFINED")]
    Undefined = 0,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_ERROR_UNSUPPORTED_ORDER_TYPE")]
    UnsupportedOrderType = 1,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_ERROR_GATEWAY_NOT_READY")]
    GatewayNotReady = 2,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_ERROR_UNKNOWN_ORDER")]
    UnknownOrder = 5,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_ERROR_UNKNOWN_SECURITY")]
    UnknownSecurity = 6,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_ERROR_ORDER_NOT_ACK")]
    OrderNotAck = 7,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_ERROR_SERVER_NOT_READY")]
    ServerNotReady = 8,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_ERROR_OK")]
    Ok = 9,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_ERROR_OP_NOT_SUPPORTED")]
    OpNotSupported = 10,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_ERROR_INVALID_OP")]
    InvalidOp = 11,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_ERROR_LIMIT_BREACH")]
    LimitBreach = 12,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_ERROR_MESSAGING_LIMIT_BREACH")]
    MessagingLimitBreach = 13,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_ERROR_UNAUTHORIZED")]
    Unauthorized = 14,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_ERROR_INVALID_ORDER_DEFINITON")]
    InvalidOrderDefiniton = 15,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_ERROR_UNEXPECTED_CHILD_STATE")]
    UnexpectedChildState = 16,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_ERROR_INVALID_PARAMETER")]
    InvalidParameter = 17,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_ERROR_NO_ROUTE")]
    NoRoute = 18,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_ERROR_TOO_LATE_TO_CANCEL")]
    TooLateToCancel = 19,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_ERROR_TOO_LATE_TO_UPDATE")]
    TooLateToUpdate = 20,
}

/// <summary>
/// None, at zero, marks an order that has neither leg role.
/// </summary>
public enum OrderSubType {
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_SUB_TYPE_NONE")]
    None = 0,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_SUB_TYPE_HEDGING_LEG")]
    HedgingLeg = 1,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("ORDER_SUB_TYPE_QUOTING_LEG")]
    QuotingLeg = 2,
}

/// <summary>
/// The non-zero members are declared out of numeric order, 79 before 78. Only the numbers matter on
/// the wire.
/// </summary>
public enum SelfMatchPreventionInstruction {
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("SELF_MATCH_PREVENTION_INSTRUCTION_UNDEFINED")]
    Undefined = 0,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("SELF_MATCH_PREVENTION_INSTRUCTION_CANCEL_RESTING")]
    CancelResting = 79,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("SELF_MATCH_PREVENTION_INSTRUCTION_CANCEL_AGRESSING")]
    CancelAgressing = 78,
}

/// <summary>
/// The members are sparse (67, 79, 80). A sender must use these exact integers, because any other
/// non-zero value decodes to an unnamed enum value.
/// </summary>
public enum PositionEffect {
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("POSITION_EFFECT_UNDEFINED")]
    Undefined = 0,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("POSITION_EFFECT_CLOSE")]
    Close = 67,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("POSITION_EFFECT_OPEN")]
    Open = 79,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("POSITION_EFFECT_CLOSE_PREVIOUS")]
    ClosePrevious = 80,
}

/// <summary>
/// The non-zero numbers 83, 72 and 65 fall in declaration order, so sorting by value reverses the
/// listed order.
/// </summary>
public enum SpeculationType {
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("SPECULATION_TYPE_UNDEFINED")]
    Undefined = 0,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("SPECULATION_TYPE_SPECULATION")]
    Speculation = 83,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("SPECULATION_TYPE_HEDGE")]
    Hedge = 72,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("SPECULATION_TYPE_ARBITRAGE")]
    Arbitrage = 65,
}

/// <summary>
/// Day through Date use 48, 49, 51 and 52, which leaves 50 unnamed. Undefined, at zero, means no
/// time in force was set.
/// </summary>
public enum TimeInForce {
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("TIME_IN_FORCE_UNDEFINED")]
    Undefined = 0,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("TIME_IN_FORCE_DAY")]
    Day = 48,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("TIME_IN_FORCE_GTC")]
    Gtc = 49,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("TIME_IN_FORCE_IOC")]
    Ioc = 51,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("TIME_IN_FORCE_DATE")]
    Date = 52,
}

/// <summary>
/// Here the schema names equal the member names, so JSON text shows Black, Bachelier or Custom. An
/// unset field reads as Black, not as an undefined marker.
/// </summary>
public enum VolModel {
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("Black")]
    Black = 0,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("Bachelier")]
    Bachelier = 1,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("Custom")]
    Custom = 2,
}

}
