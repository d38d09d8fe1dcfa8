/*
 * Wraps each generated protobuf message of this namespace in a readonly struct that exposes its
 * fields through getters only and produces changed copies through a with method. Each struct holds
 * one mutable message in _impl. The public constructor and CloneToMutable copy that message with
 * Clone, while the implicit conversion and with pass a message to a private constructor that keeps
 * it without copying. Size, serialization, equality, hashing and text all go to _impl, so two
 * wrappers compare by message content, and nested or repeated message fields are wrapped again on
 * every read.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using System.Linq;
namespace briribex.api.md {

  #region Messages

    /// <summary>Immutable version of OHLCSRequest</summary>
  public readonly struct OHLCSRequestImmutable : IImmutableMessage {
    /// <summary>
    /// The wrapped message, which every member reads through. In a default-valued struct no
    /// constructor runs, so it is null and any member call on such a value throws a
    /// NullReferenceException.
    /// </summary>
    private readonly global::briribex.api.md.OHLCSRequest _impl;

    /// <summary>Descriptor for this message.</summary>
    public static pbr::MessageDescriptor Descriptor {
      // Returns the descriptor of the mutable message type, so reflection over the wrapper sees
      // exactly the fields of OHLCSRequest.
      get { return global::briribex.api.md.OHLCSRequest.Descriptor; }
    }
    /// <summary>
    /// Explicit interface form of the same descriptor, reached when the value is held as
    /// IImmutableMessage.
    /// </summary>
    pbr::MessageDescriptor IImmutableMessage.Descriptor {get {return global::briribex.api.md.OHLCSRequest.Descriptor;}}


    /// <summary>
    /// Size and serialization go straight to the wrapped message, so the wire bytes of a wrapper
    /// and of its message are identical.
    /// </summary>
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }


    /// <summary>
    /// Clones the source so that later changes the caller makes to src never show through this
    /// wrapper. A null source raises NullReferenceException carrying the type name, not
    /// ArgumentNullException.
    /// </summary>
    public OHLCSRequestImmutable(global::briribex.api.md.OHLCSRequest src) { if (src is null) throw new System.NullReferenceException("OHLCSRequest"); _impl = src.Clone(); }
    /// <summary>
    /// Used by the conversion operator and by with. When clone is false the message is kept as
    /// given, so whoever passed it must leave it unchanged afterwards or the wrapper changes too.
    /// </summary>
    private OHLCSRequestImmutable(global::briribex.api.md.OHLCSRequest src, bool clone) { if (src is null) throw new System.NullReferenceException("OHLCSRequest"); _impl = clone ? src.Clone() : src; }
    /// <summary>
    /// Returns a fresh copy on each call, so editing the result leaves this wrapper as it was.
    /// </summary>
    public global::briribex.api.md.OHLCSRequest CloneToMutable() { return _impl.Clone(); }
    /// <summary>
    /// Maps a null message to a null nullable struct instead of throwing. Otherwise the message is
    /// wrapped without cloning, so the wrapper keeps reading the caller's instance.
    /// </summary>
    public static implicit operator OHLCSRequestImmutable?(global::briribex.api.md.OHLCSRequest other) { if (other is null) return null; return new global::briribex.api.md.OHLCSRequestImmutable(other, false); }
    /// <summary>
    /// Only a boxed wrapper of the same struct type can be equal; a mutable OHLCSRequest passed
    /// here gives false even with identical fields.
    /// </summary>
    public override bool Equals(object other) { return other is global::briribex.api.md.OHLCSRequestImmutable x && Equals(x); }
    /// <summary>
    /// Compares message content through the message's own Equals, not the references of the two
    /// _impl fields.
    /// </summary>
    public bool Equals(global::briribex.api.md.OHLCSRequestImmutable other) { return _impl.Equals(other._impl); }
    /// <summary>
    /// An empty nullable is never equal to a value.
    /// </summary>
    public bool Equals(global::briribex.api.md.OHLCSRequestImmutable? other) { if (!other.HasValue) return false; return _impl.Equals(other.Value._impl); }
    /// <summary>
    /// The hash comes from message content, matching Equals, so equal wrappers land in the same
    /// dictionary bucket.
    /// </summary>
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { return _impl.ToString(); }
    /// <summary>
    /// object.Equals boxes both operands and reaches the Equals(object) override, so == compares
    /// content rather than identity.
    /// </summary>
    public static bool operator ==(global::briribex.api.md.OHLCSRequestImmutable left, global::briribex.api.md.OHLCSRequestImmutable right) { return object.Equals(left, right); }
    public static bool operator !=(global::briribex.api.md.OHLCSRequestImmutable left, global::briribex.api.md.OHLCSRequestImmutable right) { return !(left == right); }
    
    public uint SecurityKey { get { return _impl.SecurityKey; } }
  
    /// <summary>
    /// A null argument keeps the current value. For example with(7) builds a new message whose
    /// SecurityKey is 7, while with() copies the current key. The new message is referenced nowhere
    /// else, so it is wrapped without a clone.
    /// </summary>
    public OHLCSRequestImmutable with(uint? security_key = default) {
      var msg = new global::briribex.api.md.OHLCSRequest();
      msg.SecurityKey = security_key ?? _impl.SecurityKey;
      return new global::briribex.api.md.OHLCSRequestImmutable(msg, false);
    }
  }
  
  /// <summary>Immutable version of OHLCS</summary>
  public readonly struct OHLCSImmutable : IImmutableMessage {
    /// <summary>
    /// The wrapped price message; null only in a default-valued struct.
    /// </summary>
    private readonly global::briribex.api.md.OHLCS _impl;

    /// <summary>Descriptor for this message.</summary>
    public static pbr::MessageDescriptor Descriptor {
      get { return global::briribex.api.md.OHLCS.Descriptor; }
    }
    pbr::MessageDescriptor IImmutableMessage.Descriptor {get {return global::briribex.api.md.OHLCS.Descriptor;}}


    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }


    /// <summary>
    /// Copies the source, so editing the caller's OHLCS afterwards leaves these prices unchanged.
    /// </summary>
    public OHLCSImmutable(global::briribex.api.md.OHLCS src) { if (src is null) throw new System.NullReferenceException("OHLCS"); _impl = src.Clone(); }
    private OHLCSImmutable(global::briribex.api.md.OHLCS src, bool clone) { if (src is null) throw new System.NullReferenceException("OHLCS"); _impl = clone ? src.Clone() : src; }
    public global::briribex.api.md.OHLCS CloneToMutable() { return _impl.Clone(); }
    /// <summary>
    /// The same non-copying conversion; OHLCSResponseImmutable.Ohlcs uses it to expose the nested
    /// message it holds.
    /// </summary>
    public static implicit operator OHLCSImmutable?(global::briribex.api.md.OHLCS other) { if (other is null) return null; return new global::briribex.api.md.OHLCSImmutable(other, false); }
    public override bool Equals(object other) { return other is global::briribex.api.md.OHLCSImmutable x && Equals(x); }
    public bool Equals(global::briribex.api.md.OHLCSImmutable other) { return _impl.Equals(other._impl); }
    /// <summary>
    /// A null nullable compares unequal instead of throwing.
    /// </summary>
    public bool Equals(global::briribex.api.md.OHLCSImmutable? other) { if (!other.HasValue) return false; return _impl.Equals(other.Value._impl); }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { return _impl.ToString(); }
    public static bool operator ==(global::briribex.api.md.OHLCSImmutable left, global::briribex.api.md.OHLCSImmutable right) { return object.Equals(left, right); }
    public static bool operator !=(global::briribex.api.md.OHLCSImmutable left, global::briribex.api.md.OHLCSImmutable right) { return !(left == right); }
    
    public double OpenPrice { get { return _impl.OpenPrice; } }
    
    public double HighPrice { get { return _impl.HighPrice; } }
    
    public double LowPrice { get { return _impl.LowPrice; } }
    
    public double ClosePrice { get { return _impl.ClosePrice; } }
    
    public double SettlementPrice { get { return _impl.SettlementPrice; } }
  
    /// <summary>
    /// Each null argument keeps the existing price. Given open 100, high 105, low 99, close 104 and
    /// settlement 103.5, with(high_price: 106) returns open 100, high 106, low 99, close 104 and
    /// settlement 103.5. Because null means keep, a price can be set to zero only by passing 0
    /// explicitly.
    /// </summary>
    public OHLCSImmutable with(double? open_price = default, double? high_price = default, double? low_price = default, double? close_price = default, double? settlement_price = default) {
      var msg = new global::briribex.api.md.OHLCS();
      msg.OpenPrice = open_price ?? _impl.OpenPrice;
      msg.HighPrice = high_price ?? _impl.HighPrice;
      msg.LowPrice = low_price ?? _impl.LowPrice;
      msg.ClosePrice = close_price ?? _impl.ClosePrice;
      msg.SettlementPrice = settlement_price ?? _impl.SettlementPrice;
      return new global::briribex.api.md.OHLCSImmutable(msg, false);
    }
  }
  
  /// <summary>Immutable version of OHLCSResponse</summary>
  public readonly struct OHLCSResponseImmutable : IImmutableMessage {
    /// <summary>
    /// The wrapped response; its nested Ohlcs may be unset.
    /// </summary>
    private readonly global::briribex.api.md.OHLCSResponse _impl;

    /// <summary>Descriptor for this message.</summary>
    public static pbr::MessageDescriptor Descriptor {
      get { return global::briribex.api.md.OHLCSResponse.Descriptor; }
    }
    pbr::MessageDescriptor IImmutableMessage.Descriptor {get {return global::briribex.api.md.OHLCSResponse.Descriptor;}}


    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }


    public OHLCSResponseImmutable(global::briribex.api.md.OHLCSResponse src) { if (src is null) throw new System.NullReferenceException("OHLCSResponse"); _impl = src.Clone(); }
    private OHLCSResponseImmutable(global::briribex.api.md.OHLCSResponse src, bool clone) { if (src is null) throw new System.NullReferenceException("OHLCSResponse"); _impl = clone ? src.Clone() : src; }
    public global::briribex.api.md.OHLCSResponse CloneToMutable() { return _impl.Clone(); }
    /// <summary>
    /// Wraps without cloning, so the response and any nested OHLCS it holds stay those of the
    /// caller.
    /// </summary>
    public static implicit operator OHLCSResponseImmutable?(global::briribex.api.md.OHLCSResponse other) { if (other is null) return null; return new global::briribex.api.md.OHLCSResponseImmutable(other, false); }
    public override bool Equals(object other) { return other is global::briribex.api.md.OHLCSResponseImmutable x && Equals(x); }
    public bool Equals(global::briribex.api.md.OHLCSResponseImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(global::briribex.api.md.OHLCSResponseImmutable? other) { if (!other.HasValue) return false; return _impl.Equals(other.Value._impl); }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { return _impl.ToString(); }
    public static bool operator ==(global::briribex.api.md.OHLCSResponseImmutable left, global::briribex.api.md.OHLCSResponseImmutable right) { return object.Equals(left, right); }
    public static bool operator !=(global::briribex.api.md.OHLCSResponseImmutable left, global::briribex.api.md.OHLCSResponseImmutable right) { return !(left == right); }
    
    /// <summary>
    /// Read straight from the message; this code does not tie it to whether Ohlcs is present.
    /// </summary>
    public bool Success { get { return _impl.Success; } }
    
    /// <summary>
    /// Throws NullReferenceException when the nested message is unset, so check HasOhlcs first. The
    /// nested OHLCS is wrapped through the implicit conversion without a clone, so the result reads
    /// the very object this response holds.
    /// </summary>
    public global::briribex.api.md.OHLCSImmutable Ohlcs { get { if (_impl.Ohlcs is null) throw new System.NullReferenceException("Ohlcs"); return (global::briribex.api.md.OHLCSImmutable)_impl.Ohlcs; } }
    
    /// <summary>
    /// Tests only whether the nested reference is non-null; use it to guard the Ohlcs getter.
    /// </summary>
    public bool HasOhlcs { get { return _impl.Ohlcs != null; } }
    
    public string ErrorMessage { get { return _impl.ErrorMessage; } }
  
    /// <summary>
    /// Takes a mutable OHLCS rather than a wrapper, and null keeps the current nested message.
    /// Whichever object is chosen is assigned with no Clone call here. For error_message, null
    /// keeps the old text, while an empty string replaces it.
    /// </summary>
    public OHLCSResponseImmutable with(bool? success = default, global::briribex.api.md.OHLCS ohlcs = default, string error_message = default) {
      var msg = new global::briribex.api.md.OHLCSResponse();
      msg.Success = success ?? _impl.Success;
      msg.Ohlcs = ohlcs ?? _impl.Ohlcs;
      msg.ErrorMessage = error_message ?? _impl.ErrorMessage;
      return new global::briribex.api.md.OHLCSResponseImmutable(msg, false);
    }
  }
  
  /// <summary>Immutable version of TradingDay</summary>
  public readonly struct TradingDayImmutable : IImmutableMessage {
    /// <summary>
    /// The wrapped trading day message.
    /// </summary>
    private readonly global::briribex.api.md.TradingDay _impl;

    /// <summary>Descriptor for this message.</summary>
    public static pbr::MessageDescriptor Descriptor {
      get { return global::briribex.api.md.TradingDay.Descriptor; }
    }
    pbr::MessageDescriptor IImmutableMessage.Descriptor {get {return global::briribex.api.md.TradingDay.Descriptor;}}


    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }


    public TradingDayImmutable(global::briribex.api.md.TradingDay src) { if (src is null) throw new System.NullReferenceException("TradingDay"); _impl = src.Clone(); }
    private TradingDayImmutable(global::briribex.api.md.TradingDay src, bool clone) { if (src is null) throw new System.NullReferenceException("TradingDay"); _impl = clone ? src.Clone() : src; }
    public global::briribex.api.md.TradingDay CloneToMutable() { return _impl.Clone(); }
    /// <summary>
    /// Used by TradingDaysImmutable.Days to wrap each list item without a copy.
    /// </summary>
    public static implicit operator TradingDayImmutable?(global::briribex.api.md.TradingDay other) { if (other is null) return null; return new global::briribex.api.md.TradingDayImmutable(other, false); }
    public override bool Equals(object other) { return other is global::briribex.api.md.TradingDayImmutable x && Equals(x); }
    public bool Equals(global::briribex.api.md.TradingDayImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(global::briribex.api.md.TradingDayImmutable? other) { if (!other.HasValue) return false; return _impl.Equals(other.Value._impl); }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { return _impl.ToString(); }
    public static bool operator ==(global::briribex.api.md.TradingDayImmutable left, global::briribex.api.md.TradingDayImmutable right) { return object.Equals(left, right); }
    public static bool operator !=(global::briribex.api.md.TradingDayImmutable left, global::briribex.api.md.TradingDayImmutable right) { return !(left == right); }
    
    public ulong TradeDate { get { return _impl.TradeDate; } }
    
    public ulong StartUtcTime { get { return _impl.StartUtcTime; } }
    
    public ulong EndUtcTime { get { return _impl.EndUtcTime; } }
  
    /// <summary>
    /// Only the given fields change: with(end_utc_time: 42) keeps TradeDate and StartUtcTime and
    /// replaces EndUtcTime with 42.
    /// </summary>
    public TradingDayImmutable with(ulong? trade_date = default, ulong? start_utc_time = default, ulong? end_utc_time = default) {
      var msg = new global::briribex.api.md.TradingDay();
      msg.TradeDate = trade_date ?? _impl.TradeDate;
      msg.StartUtcTime = start_utc_time ?? _impl.StartUtcTime;
      msg.EndUtcTime = end_utc_time ?? _impl.EndUtcTime;
      return new global::briribex.api.md.TradingDayImmutable(msg, false);
    }
  }
  
  /// <summary>Immutable version of TradingDays</summary>
  public readonly struct TradingDaysImmutable : IImmutableMessage {
    /// <summary>
    /// The wrapped list message.
    /// </summary>
    private readonly global::briribex.api.md.TradingDays _impl;

    /// <summary>Descriptor for this message.</summary>
    public static pbr::MessageDescriptor Descriptor {
      get { return global::briribex.api.md.TradingDays.Descriptor; }
    }
    pbr::MessageDescriptor IImmutableMessage.Descriptor {get {return global::briribex.api.md.TradingDays.Descriptor;}}


    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }


    public TradingDaysImmutable(global::briribex.api.md.TradingDays src) { if (src is null) throw new System.NullReferenceException("TradingDays"); _impl = src.Clone(); }
    private TradingDaysImmutable(global::briribex.api.md.TradingDays src, bool clone) { if (src is null) throw new System.NullReferenceException("TradingDays"); _impl = clone ? src.Clone() : src; }
    public global::briribex.api.md.TradingDays CloneToMutable() { return _impl.Clone(); }
    /// <summary>
    /// Wraps without a copy, so later changes to the caller's list or its items show through the
    /// wrapper.
    /// </summary>
    public static implicit operator TradingDaysImmutable?(global::briribex.api.md.TradingDays other) { if (other is null) return null; return new global::briribex.api.md.TradingDaysImmutable(other, false); }
    public override bool Equals(object other) { return other is global::briribex.api.md.TradingDaysImmutable x && Equals(x); }
    public bool Equals(global::briribex.api.md.TradingDaysImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(global::briribex.api.md.TradingDaysImmutable? other) { if (!other.HasValue) return false; return _impl.Equals(other.Value._impl); }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { return _impl.ToString(); }
    public static bool operator ==(global::briribex.api.md.TradingDaysImmutable left, global::briribex.api.md.TradingDaysImmutable right) { return object.Equals(left, right); }
    public static bool operator !=(global::briribex.api.md.TradingDaysImmutable left, global::briribex.api.md.TradingDaysImmutable right) { return !(left == right); }
    
    public string QuareviaInstrumentName { get { return _impl.QuareviaInstrumentName; } }
    
    /// <summary>
    /// A deferred projection: each enumeration walks the current list again and wraps each
    /// TradingDay through the non-copying conversion, so no list copy is made. Enumerating twice
    /// wraps the items twice.
    /// </summary>
    public scg::IEnumerable<global::briribex.api.md.TradingDayImmutable> Days { get { return _impl.Days.Select(t => (global::briribex.api.md.TradingDayImmutable)t); } }
    
    public uint HistoryLimitOnLoad { get { return _impl.HistoryLimitOnLoad; } }
  
    /// <summary>
    /// The days argument replaces the whole list when given, so with(days: new TradingDay[0])
    /// yields an empty list, while null copies the current entries. The argument is mutable
    /// TradingDay, not the wrapper type.
    /// </summary>
    public TradingDaysImmutable with(string quarevia_instrument_name = default, scg::IEnumerable<global::briribex.api.md.TradingDay> days = default, uint? history_limit_on_load = default) {
      // The name is set in the initializer; null keeps the current name, and an empty string
      // clears it.
      var msg = new global::briribex.api.md.TradingDays() { QuareviaInstrumentName = quarevia_instrument_name ?? _impl.QuareviaInstrumentName };
      // AddRange adds the chosen objects to the new message's list as they are, with no Clone call
      // here.
      msg.Days.AddRange(days ?? _impl.Days);
      // Set after the list, but the order of these assignments does not change the result.
      msg.HistoryLimitOnLoad = history_limit_on_load ?? _impl.HistoryLimitOnLoad;
      return new global::briribex.api.md.TradingDaysImmutable(msg, false);
    }
  }
  
  /// <summary>Immutable version of SymbolResolutionRequest</summary>
  public readonly struct SymbolResolutionRequestImmutable : IImmutableMessage {
    /// <summary>
    /// The wrapped request message.
    /// </summary>
    private readonly global::briribex.api.md.SymbolResolutionRequest _impl;

    /// <summary>Descriptor for this message.</summary>
    public static pbr::MessageDescriptor Descriptor {
      get { return global::briribex.api.md.SymbolResolutionRequest.Descriptor; }
    }
    pbr::MessageDescriptor IImmutableMessage.Descriptor {get {return global::briribex.api.md.SymbolResolutionRequest.Descriptor;}}


    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }


    public SymbolResolutionRequestImmutable(global::briribex.api.md.SymbolResolutionRequest src) { if (src is null) throw new System.NullReferenceException("SymbolResolutionRequest"); _impl = src.Clone(); }
    private SymbolResolutionRequestImmutable(global::briribex.api.md.SymbolResolutionRequest src, bool clone) { if (src is null) throw new System.NullReferenceException("SymbolResolutionRequest"); _impl = clone ? src.Clone() : src; }
    public global::briribex.api.md.SymbolResolutionRequest CloneToMutable() { return _impl.Clone(); }
    /// <summary>
    /// Converts a null message to a null nullable struct, otherwise wraps the caller's instance
    /// uncopied.
    /// </summary>
    public static implicit operator SymbolResolutionRequestImmutable?(global::briribex.api.md.SymbolResolutionRequest other) { if (other is null) return null; return new global::briribex.api.md.SymbolResolutionRequestImmutable(other, false); }
    public override bool Equals(object other) { return other is global::briribex.api.md.SymbolResolutionRequestImmutable x && Equals(x); }
    public bool Equals(global::briribex.api.md.SymbolResolutionRequestImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(global::briribex.api.md.SymbolResolutionRequestImmutable? other) { if (!other.HasValue) return false; return _impl.Equals(other.Value._impl); }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { return _impl.ToString(); }
    public static bool operator ==(global::briribex.api.md.SymbolResolutionRequestImmutable left, global::briribex.api.md.SymbolResolutionRequestImmutable right) { return object.Equals(left, right); }
    public static bool operator !=(global::briribex.api.md.SymbolResolutionRequestImmutable left, global::briribex.api.md.SymbolResolutionRequestImmutable right) { return !(left == right); }
    
    public string Symbol { get { return _impl.Symbol; } }
  
    /// <summary>
    /// with() with no argument gives a value equal to this one, and passing a symbol replaces it.
    /// </summary>
    public SymbolResolutionRequestImmutable with(string symbol = default) {
      var msg = new global::briribex.api.md.SymbolResolutionRequest() { Symbol = symbol ?? _impl.Symbol };
      return new global::briribex.api.md.SymbolResolutionRequestImmutable(msg, false);
    }
  }
  
  /// <summary>Immutable version of SymbolResolutionResponse</summary>
  public readonly struct SymbolResolutionResponseImmutable : IImmutableMessage {
    /// <summary>
    /// The wrapped resolution result.
    /// </summary>
    private readonly global::briribex.api.md.SymbolResolutionResponse _impl;

    /// <summary>Descriptor for this message.</summary>
    public static pbr::MessageDescriptor Descriptor {
      get { return global::briribex.api.md.SymbolResolutionResponse.Descriptor; }
    }
    pbr::MessageDescriptor IImmutableMessage.Descriptor {get {return global::briribex.api.md.SymbolResolutionResponse.Descriptor;}}


    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }


    public SymbolResolutionResponseImmutable(global::briribex.api.md.SymbolResolutionResponse src) { if (src is null) throw new System.NullReferenceException("SymbolResolutionResponse"); _impl = src.Clone(); }
    private SymbolResolutionResponseImmutable(global::briribex.api.md.SymbolResolutionResponse src, bool clone) { if (src is null) throw new System.NullReferenceException("SymbolResolutionResponse"); _impl = clone ? src.Clone() : src; }
    public global::briribex.api.md.SymbolResolutionResponse CloneToMutable() { return _impl.Clone(); }
    /// <summary>
    /// Non-copying conversion, as for the other messages here.
    /// </summary>
    public static implicit operator SymbolResolutionResponseImmutable?(global::briribex.api.md.SymbolResolutionResponse other) { if (other is null) return null; return new global::briribex.api.md.SymbolResolutionResponseImmutable(other, false); }
    public override bool Equals(object other) { return other is global::briribex.api.md.SymbolResolutionResponseImmutable x && Equals(x); }
    public bool Equals(global::briribex.api.md.SymbolResolutionResponseImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(global::briribex.api.md.SymbolResolutionResponseImmutable? other) { if (!other.HasValue) return false; return _impl.Equals(other.Value._impl); }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { return _impl.ToString(); }
    public static bool operator ==(global::briribex.api.md.SymbolResolutionResponseImmutable left, global::briribex.api.md.SymbolResolutionResponseImmutable right) { return object.Equals(left, right); }
    public static bool operator !=(global::briribex.api.md.SymbolResolutionResponseImmutable left, global::briribex.api.md.SymbolResolutionResponseImmutable right) { return !(left == right); }
    
    /// <summary>
    /// Read as stored; this code sets no link between it and the two text fields.
    /// </summary>
    public bool Success { get { return _impl.Success; } }
    
    public string ContractSymbol { get { return _impl.ContractSymbol; } }
    
    public string ErrorMessage { get { return _impl.ErrorMessage; } }
  
    /// <summary>
    /// Each null argument keeps the current field. For example, with(success: false, error_message:
    /// "not found") keeps ContractSymbol from the current value and replaces the other two, and an
    /// empty string replaces a text rather than keeping it.
    /// </summary>
    public SymbolResolutionResponseImmutable with(bool? success = default, string contract_symbol = default, string error_message = default) {
      var msg = new global::briribex.api.md.SymbolResolutionResponse();
      msg.Success = success ?? _impl.Success;
      msg.ContractSymbol = contract_symbol ?? _impl.ContractSymbol;
      msg.ErrorMessage = error_message ?? _impl.ErrorMessage;
      return new global::briribex.api.md.SymbolResolutionResponseImmutable(msg, false);
    }
  }
  
  #endregion

}

#endregion Designer generated code
