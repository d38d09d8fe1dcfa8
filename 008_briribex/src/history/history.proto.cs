/*
 * Declares the protobuf enums for market data updates and bar sizes, plus the interfaces through
 * which history records expose their parts. Those parts are a market data packet, one entry with
 * an index, timestamps, a sequence number, order-by-order updates, and top-of-book, book or trade
 * messages. The composite interfaces inherit IHasMdPacket, and for top book, book and trade they
 * also inherit IHasMdEntry. One object therefore supplies both the packet and an indexed entry.
 */
using System;

namespace briribex.history {

  /// <summary>
  /// New, Change and Del use 48, 49 and 50 rather than 1 to 3. Unset, at zero, is what an unset
  /// field reads as.
  /// </summary>
  public enum MDUpdateAction {
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("MDUpdateAction_UNSET")] Unset = 0,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("NEW")] New = 48,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("CHANGE")] Change = 49,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("DEL")] Del = 50,
  }

  /// <summary>
  /// Numbers 51 and 53 have no member, so such values decode to unnamed enum values.
  /// </summary>
  public enum MDEntryType {
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("MDEntryType_UNSET")] Unset = 0,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("BID")] Bid = 48,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("OFFER")] Offer = 49,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("TRADE")] Trade = 50,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("OPENING_PRICE")] OpeningPrice = 52,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("SETTLEMENT_PRICE")] SettlementPrice = 54,
  }

  /// <summary>
  /// Min is the zero value, so a message with no bar type set reads as Min.
  /// </summary>
  public enum BarType {
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("MIN")] Min = 0,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("HOUR")] Hour = 1,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("DAY")] Day = 2,
  }
}

namespace briribex.history {

  public interface IHasMdPacket {
    MarketDataIncrementalRefresh Md { get; }
  }
  public interface IHasMdEntry {
    MDEntry MdEntry { get; }
    int EntryIndex { get;  }
  }

  public interface IHasTimestamp {
    Google.Protobuf.WellKnownTypes.Timestamp SendingTime { get; set; }
    Google.Protobuf.WellKnownTypes.Timestamp TransactTime { get; set; }
  }

  public interface IHasMsgSeqNum {
    uint MsgSeqNum { get; }
  }
  public interface IHasMBO : IHasMdPacket {
    Google.Protobuf.Collections.RepeatedField<co2.MBOOrderUpdate> MboUpdates { get; }
    Google.Protobuf.Collections.RepeatedField<OrderIDEntry> Orders { get; }
  }

  public interface IHasTopBook : IHasMdEntry, IHasMdPacket {
    co2.TopBookMessage TopBook { get;  set; }
  }

  /// <summary>
  /// Gives settable DateTime counterparts to IHasTimestamp's protobuf Timestamp pair, plus a trade
  /// date.
  /// </summary>
  public interface IHasDateTimeStamp {
    DateTime trade_date { get;  set; }
    DateTime sending_time { get;  set; }
    DateTime transact_time { get;  set; }
  }


  public interface IHasBook : IHasMdEntry, IHasMdPacket {
    co2.BookMessage Book { get;  set; }
  }

  public interface IHasTrade : IHasMdEntry, IHasMdPacket {
    co2.TradeMessage Trade { get;  set; }
  }
}

namespace briribex.history {
  public interface IMBOMessage {
    MDUpdateAction OrderUpdateAction { get; }
    ulong OrderId { get; }
    uint SecurityId { get; }
    string SecurityDesc { get; }
    ulong MdOrderPriority { get; }
    double MdEntryPx { get; }
    uint MdPriceLevel { get; }
    Int64 MdDisplayQty { get; }
    Int64 LastQty { get; }
    MDEntryType MdEntryType { get; }
    uint ReferenceId { get; }
  }

  /// <summary>
  /// clone returns its copy typed as the interface, so callers get an ITradeDetail whatever the
  /// implementing class is.
  /// </summary>
  public interface ITradeDetail {
    ulong OrderId { get;  set; }
    Int64 LastQty { get; set; }
    ITradeDetail clone();
  }
}
