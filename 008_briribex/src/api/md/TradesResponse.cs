using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using System;
using System.Threading.Tasks;
using briribex.api.core;
namespace briribex.api.md {
  /// <summary>
  /// Protobuf message holding a security id, a cursor and a list of trades. immutable() converts it
  /// to TradesResponseImmutable.
  /// </summary>
  public sealed class TradesResponse : pb::IMessage<TradesResponse>, IImmutableMessage {
    /// <summary>
    /// Stays null until an unknown field is parsed or merged in. Every use below checks for null
    /// first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>Field number for the "security_id" field.</summary>
    public const int SecurityIdFieldNumber = 1;
    private uint securityId_;

    /// <summary>Field number for the "cursor" field.</summary>
    public const int CursorFieldNumber = 2;
    private long cursor_;

    /// <summary>Field number for the "trade" field.</summary>
    public const int TradeFieldNumber = 3;

    /// <summary>
    /// The factory builds a fresh instance for every parse, so parsed messages never share state.
    /// </summary>
    private static readonly pb::MessageParser<TradesResponse> _parser = new pb::MessageParser<TradesResponse>(() => new TradesResponse());
    /// <summary>
    /// Tag 26 is field 3 with wire type 2, length-delimited (3 &lt;&lt; 3 | 2). It must equal the
    /// case label used in MergeFrom, or trades written here will come back as unknown fields.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.co2.TradeMessage> _repeated_trade_codec
        = pb::FieldCodec.ForMessage(26, global::briribex.co2.TradeMessage.Parser);

    /// <summary>Gets the parser for this message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TradesResponse> Parser { get { return _parser; } }

    /// <summary>Gets the descriptor for this message.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 19 is this message's position among the top-level messages of the generated
      // descriptor. It must be updated if messages are added or reordered ahead of it, or
      // Descriptor will describe a different message.
      get { return MarketDataServiceReflection.Descriptor.MessageTypes[19]; }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// The list is readonly and never null. Callers change trades through the Trade property in
    /// place, since there is no setter.
    /// </summary>
    private readonly pbc::RepeatedField<global::briribex.co2.TradeMessage> trade_ = new pbc::RepeatedField<global::briribex.co2.TradeMessage>();
    /// <summary>
    /// Default constructor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TradesResponse() {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="other"> Message to copy. </param>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TradesResponse(TradesResponse other) : this() {
      securityId_ = other.securityId_;
      cursor_ = other.cursor_;
      // The copy gets its own list instance, so adding or removing trades on the copy leaves the
      // source's list unchanged.
      trade_ = other.trade_.Clone();
      // Clone accepts a null set, which is the usual state when no unknown field was ever read.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Clone method.
    /// </summary>
    /// <returns> Copy of the current message. </returns>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TradesResponse Clone() {
      return new TradesResponse(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint SecurityId {
      get { return securityId_; }
      set {
        securityId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Cursor {
      get { return cursor_; }
      set {
        cursor_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::briribex.co2.TradeMessage> Trade {
      // Returns the live list, not a copy. Changes made through it change this message, its hash
      // code and its serialized form.
      get { return trade_; }
    }
    /// <summary>
    /// Finds out if this and the passed in message are equal.
    /// </summary>
    /// <param name="other"> Message to compare to. </param>
    /// <returns> true if passed in message equals to this instance. </returns>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TradesResponse);
    }

    /// <summary>
    /// Finds out if this and the passed in message are equal.
    /// </summary>
    /// <param name="other"> Message to compare to. </param>
    /// <returns> true if passed in message equals to this instance. </returns>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TradesResponse other) {
      // Null is never equal. A message is always equal to itself without comparing its fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (SecurityId != other.SecurityId) return false;
      if (Cursor != other.Cursor) return false;
      if(!trade_.Equals(other.trade_)) return false;
      // Unknown fields take part in equality. Two messages with the same known fields but
      // different unknown data compare unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Gets the hash code of the message.
    /// </summary>
    /// <returns> Hash code of the current message. </returns>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (SecurityId != 0) {
        hash ^= SecurityId.GetHashCode();
      }
      if (Cursor != 0L) {
        hash ^= Cursor.GetHashCode();
      }
      hash ^= trade_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Returns string representation of this message.
    /// </summary>
    /// <returns> string representation of the message. </returns>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces diagnostic JSON meant for logs, not a format to parse back.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes the given message data to the given output stream.
    /// </summary>
    /// <param name="output"> Coded output stream to write the data to. </param>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Zero values are omitted from the output, as proto3 does for defaults. A reader that sees
      // no field 1 still gets 0, so the round trip is unchanged.
      if (SecurityId != 0) {
        output.WriteRawTag(8);
        output.WriteUInt32(SecurityId);
      }
      if (Cursor != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(Cursor);
      }
      // An empty list writes nothing. Each element is written with its own tag and length prefix.
      trade_.WriteTo(output, _repeated_trade_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Gets the number of bytes required to encode this message.
    /// </summary>
    /// <returns> Number of bytes. </returns>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (SecurityId != 0) {
        // For example, SecurityId = 300 needs a 2-byte varint, so the field adds 3 bytes. This
        // must stay in step with WriteTo or the length prefixes written by enclosing messages will
        // be wrong.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(SecurityId);
      }
      if (Cursor != 0L) {
        // One byte of tag plus the varint length. A negative Cursor is encoded in the full 10
        // bytes, so Cursor = -1 costs 11 bytes while Cursor = 1 costs 2.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Cursor);
      }
      size += trade_.CalculateSize(_repeated_trade_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Merges the given message into this one.
    /// </summary>
    /// <param name="other"> Message to merge into this one. </param>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TradesResponse other) {
      // A null source is ignored rather than rejected.
      if (other == null) {
        return;
      }
      // A zero in the source is treated as "not set" and never overwrites. Merging therefore
      // cannot reset SecurityId or Cursor back to zero.
      if (other.SecurityId != 0) {
        SecurityId = other.SecurityId;
      }
      if (other.Cursor != 0L) {
        Cursor = other.Cursor;
      }
      // Trades are appended, not replaced, and duplicates are kept. Merging the same message twice
      // doubles the list.
      trade_.Add(other.trade_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Merges the data from the given coded input stream. 
    /// </summary>
    /// <param name="input"> Coded input stream to merge the input from. </param>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. A field that appears twice
      // simply overwrites the earlier scalar value, so the last one wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are kept rather than dropped, so a message parsed and written back
            // still carries fields this type does not know.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // Tag 8 is field 1 as a varint (1 << 3 | 0) and tag 16 is field 2 as a varint (2 << 3 |
          // 0). Both must match the raw tags written in WriteTo.
          case 8: {
            SecurityId = input.ReadUInt32();
            break;
          }
          case 16: {
            Cursor = input.ReadInt64();
            break;
          }
          case 26: {
            // Entries are appended, so several tag-26 records, whether packed or spread through
            // the stream, all accumulate in one list.
            trade_.AddEntriesFrom(input, _repeated_trade_codec);
            break;
          }
        }
      }
    }
    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Convert to Immutable
    /// </summary>
    public TradesResponseImmutable immutable() {
      // Builds a new immutable view from the current field values. Later changes to this message
      // are not meant to reach it.
      return new TradesResponseImmutable(this);
    }
  }
  /// <summary>
  /// The first argument of each channel call is the operation number, from 0 to 12. The mutable and
  /// immutable overloads of an operation share the same number and topic name, so the two must be
  /// changed together.
  /// </summary>
  public sealed class MarketDataService : briribex.api.core.IApiClient, IDisposable {
    private readonly briribex.api.core.ClientChannel _channel;
    private MarketDataService(briribex.api.core.ClientChannel channel) { _channel = channel; }
    /// <summary>
    /// The service owns the channel: disposing the service disposes it for every subscription and
    /// request made through this instance.
    /// </summary>
    public void Dispose() { _channel.Dispose(); }
    /// <summary>
    /// real time subscription of product data
    /// </summary>
    public IObservable<briribex.api.core.Update<ProductEntry,uint>> subscribe_products(string qualifier = null) {
      // The key overload is chosen by the stream's row type, here ProductId. Changing which field
      // a key method returns changes the uint each update is keyed by.
      return _channel.subscribe<ProductEntry,ProductEntry>(0, "products", qualifier, ProductEntry.Parser, a => a).reconstitute(key);
    }
    /// <summary>
    /// real time subscription of product data
    /// </summary>
    public IObservable<briribex.api.core.Update<ProductEntryImmutable,uint>> subscribei_products(string qualifier = null) {
      // The immutable stream parses with the same ProductEntry parser and converts each row with
      // an explicit cast afterwards.
      return _channel.subscribe<ProductEntry,ProductEntryImmutable>(0, "products", qualifier, ProductEntry.Parser, a => (ProductEntryImmutable)a).reconstitute(key);
    }
    private static uint key(ProductEntry row) {
      return row.ProductId;
    }
    private static uint key(ProductEntryImmutable row) {
      return row.ProductId;
    }
    /// <summary>
    /// real time subscription of security data
    /// </summary>
    public IObservable<briribex.api.core.Update<Security,uint>> subscribe_securities(string qualifier = null) {
      return _channel.subscribe<Security,Security>(1, "securities", qualifier, Security.Parser, a => a).reconstitute(key);
    }
    /// <summary>
    /// real time subscription of security data
    /// </summary>
    public IObservable<briribex.api.core.Update<SecurityImmutable,uint>> subscribei_securities(string qualifier = null) {
      return _channel.subscribe<Security,SecurityImmutable>(1, "securities", qualifier, Security.Parser, a => (SecurityImmutable)a).reconstitute(key);
    }
    private static uint key(Security row) {
      return row.Id;
    }
    private static uint key(SecurityImmutable row) {
      return row.Id;
    }
    /// <summary>
    /// full snapshot of products
    /// </summary>
    public Task<briribex.api.core.Result<ProductsResponse>> get_products_async(ProductsRequest request) { return _channel.send<ProductsRequest,ProductsResponse>(2, request); }
    /// <summary>
    /// full snapshot of products
    /// </summary>
    internal Task<briribex.api.core.Result<ProductsResponse>> get_products_async(ProductsRequestImmutable request) { return _channel.send<ProductsRequestImmutable,ProductsResponse>(2, request); }
    /// <summary>
    /// full snapshot of products
    /// </summary>
    public ProductsResponse get_products(ProductsRequest request) { return _channel.is_sync_call_ok()
                ? get_products_async(request).Result.value
                : throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use get_products_async instead."); }
    /// <summary>
    /// full snapshot of products
    /// </summary>
    internal ProductsResponse get_products(ProductsRequestImmutable request) { return _channel.is_sync_call_ok()
                ? get_products_async(request).Result.value
                : throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use get_products_async instead."); }
    /// <summary>
    /// full snapshot of securities
    /// </summary>
    public Task<briribex.api.core.Result<SecuritiesResponse>> get_securities_async(SecuritiesRequest request) { return _channel.send<SecuritiesRequest,SecuritiesResponse>(3, request); }
    /// <summary>
    /// full snapshot of securities
    /// </summary>
    internal Task<briribex.api.core.Result<SecuritiesResponse>> get_securities_async(SecuritiesRequestImmutable request) { return _channel.send<SecuritiesRequestImmutable,SecuritiesResponse>(3, request); }
    /// <summary>
    /// full snapshot of securities
    /// </summary>
    public SecuritiesResponse get_securities(SecuritiesRequest request) { return _channel.is_sync_call_ok()
                ? get_securities_async(request).Result.value
                : throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use get_securities_async instead."); }
    /// <summary>
    /// full snapshot of securities
    /// </summary>
    internal SecuritiesResponse get_securities(SecuritiesRequestImmutable request) { return _channel.is_sync_call_ok()
                ? get_securities_async(request).Result.value
                : throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use get_securities_async instead."); }
    /// <summary>
    /// full snapshot of market data
    /// </summary>
    public Task<briribex.api.core.Result<MDResponse>> get_md_async(MDRequest request) { return _channel.send<MDRequest,MDResponse>(4, request); }
    /// <summary>
    /// full snapshot of market data
    /// </summary>
    internal Task<briribex.api.core.Result<MDResponse>> get_md_async(MDRequestImmutable request) { return _channel.send<MDRequestImmutable,MDResponse>(4, request); }
    /// <summary>
    /// full snapshot of market data
    /// </summary>
    public MDResponse get_md(MDRequest request) { return _channel.is_sync_call_ok()
                ? get_md_async(request).Result.value
                : throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use get_md_async instead."); }
    /// <summary>
    /// full snapshot of market data
    /// </summary>
    internal MDResponse get_md(MDRequestImmutable request) { return _channel.is_sync_call_ok()
                ? get_md_async(request).Result.value
                : throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use get_md_async instead."); }
    /// <summary>
    /// incremental snapshot of trades/ticker tape
    /// </summary>
    public Task<briribex.api.core.Result<TradesResponse>> get_trades_async(TradesRequest request) { return _channel.send<TradesRequest,TradesResponse>(5, request); }
    /// <summary>
    /// incremental snapshot of trades/ticker tape
    /// </summary>
    internal Task<briribex.api.core.Result<TradesResponse>> get_trades_async(TradesRequestImmutable request) { return _channel.send<TradesRequestImmutable,TradesResponse>(5, request); }
    /// <summary>
    /// incremental snapshot of trades/ticker tape
    /// </summary>
    public TradesResponse get_trades(TradesRequest request) { return _channel.is_sync_call_ok()
                ? get_trades_async(request).Result.value
                : throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use get_trades_async instead."); }
    /// <summary>
    /// incremental snapshot of trades/ticker tape
    /// </summary>
    internal TradesResponse get_trades(TradesRequestImmutable request) { return _channel.is_sync_call_ok()
                ? get_trades_async(request).Result.value
                : throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use get_trades_async instead."); }
    /// <summary>
    /// is the app allowed to view Security detail?
    /// </summary>
    public Task<briribex.api.core.Result<EntitlementResponse>> is_entitled_async(EntitlementRequest request) { return _channel.send<EntitlementRequest,EntitlementResponse>(6, request); }
    /// <summary>
    /// is the app allowed to view Security detail?
    /// </summary>
    internal Task<briribex.api.core.Result<EntitlementResponse>> is_entitled_async(EntitlementRequestImmutable request) { return _channel.send<EntitlementRequestImmutable,EntitlementResponse>(6, request); }
    /// <summary>
    /// is the app allowed to view Security detail?
    /// </summary>
    public EntitlementResponse is_entitled(EntitlementRequest request) { return _channel.is_sync_call_ok()
                ? is_entitled_async(request).Result.value
                : throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use is_entitled_async instead."); }
    /// <summary>
    /// is the app allowed to view Security detail?
    /// </summary>
    internal EntitlementResponse is_entitled(EntitlementRequestImmutable request) { return _channel.is_sync_call_ok()
                ? is_entitled_async(request).Result.value
                : throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use is_entitled_async instead."); }
    /// <summary>
    /// real time subscription of book entries
    /// </summary>
    public IObservable<briribex.api.core.Update<BookEntry,uint>> subscribe_books(string qualifier = null) {
      return _channel.subscribe<BookEntry,BookEntry>(7, "books", qualifier, BookEntry.Parser, a => a).reconstitute(key);
    }
    /// <summary>
    /// real time subscription of book entries
    /// </summary>
    public IObservable<briribex.api.core.Update<BookEntryImmutable,uint>> subscribei_books(string qualifier = null) {
      return _channel.subscribe<BookEntry,BookEntryImmutable>(7, "books", qualifier, BookEntry.Parser, a => (BookEntryImmutable)a).reconstitute(key);
    }
    /// <summary>
    /// Book rows are keyed by SecurityKey, not by a row id, so each security has one key in the
    /// stream.
    /// </summary>
    private static uint key(BookEntry row) {
      return row.SecurityKey;
    }
    private static uint key(BookEntryImmutable row) {
      return row.SecurityKey;
    }
    /// <summary>
    /// real time subscription of the ticker tape
    /// </summary>
    public IObservable<briribex.api.core.Update<co2.TradeMessage,uint>> subscribe_trades(string qualifier = null) {
      // Same TradeMessage type as the list in TradesResponse. Each streamed trade is keyed by its
      // Key field.
      return _channel.subscribe<co2.TradeMessage,co2.TradeMessage>(8, "trades", qualifier, co2.TradeMessage.Parser, a => a).reconstitute(key);
    }
    /// <summary>
    /// real time subscription of the ticker tape
    /// </summary>
    public IObservable<briribex.api.core.Update<co2.TradeMessageImmutable,uint>> subscribei_trades(string qualifier = null) {
      return _channel.subscribe<co2.TradeMessage,co2.TradeMessageImmutable>(8, "trades", qualifier, co2.TradeMessage.Parser, a => (co2.TradeMessageImmutable)a).reconstitute(key);
    }
    private static uint key(co2.TradeMessage row) {
      return row.Key;
    }
    private static uint key(co2.TradeMessageImmutable row) {
      return row.Key;
    }
    /// <summary>
    /// real time subscription of request-for-quotes
    /// </summary>
    public IObservable<briribex.api.core.Update<co2.QuoteRequestMessage,uint>> subscribe_rfqs(string qualifier = null) {
      return _channel.subscribe<co2.QuoteRequestMessage,co2.QuoteRequestMessage>(9, "rfqs", qualifier, co2.QuoteRequestMessage.Parser, a => a).reconstitute(key);
    }
    /// <summary>
    /// real time subscription of request-for-quotes
    /// </summary>
    public IObservable<briribex.api.core.Update<co2.QuoteRequestMessageImmutable,uint>> subscribei_rfqs(string qualifier = null) {
      return _channel.subscribe<co2.QuoteRequestMessage,co2.QuoteRequestMessageImmutable>(9, "rfqs", qualifier, co2.QuoteRequestMessage.Parser, a => (co2.QuoteRequestMessageImmutable)a).reconstitute(key);
    }
    private static uint key(co2.QuoteRequestMessage row) {
      return row.Key;
    }
    private static uint key(co2.QuoteRequestMessageImmutable row) {
      return row.Key;
    }
    /// <summary>
    /// real time subscription of miscellaneous data
    /// </summary>
    public IObservable<briribex.api.core.Update<MiscEntry,uint>> subscribe_misc(string qualifier = null) {
      return _channel.subscribe<MiscEntry,MiscEntry>(10, "misc", qualifier, MiscEntry.Parser, a => a).reconstitute(key);
    }
    /// <summary>
    /// real time subscription of miscellaneous data
    /// </summary>
    public IObservable<briribex.api.core.Update<MiscEntryImmutable,uint>> subscribei_misc(string qualifier = null) {
      return _channel.subscribe<MiscEntry,MiscEntryImmutable>(10, "misc", qualifier, MiscEntry.Parser, a => (MiscEntryImmutable)a).reconstitute(key);
    }
    private static uint key(MiscEntry row) {
      return row.SecurityKey;
    }
    private static uint key(MiscEntryImmutable row) {
      return row.SecurityKey;
    }
    /// <summary>
    /// search Securities with in supported criteria
    /// </summary>
    public Task<briribex.api.core.Result<SearchResponse>> search_async(SearchRequest request) { return _channel.send<SearchRequest,SearchResponse>(11, request); }
    /// <summary>
    /// search Securities with in supported criteria
    /// </summary>
    internal Task<briribex.api.core.Result<SearchResponse>> search_async(SearchRequestImmutable request) { return _channel.send<SearchRequestImmutable,SearchResponse>(11, request); }
    /// <summary>
    /// search Securities with in supported criteria
    /// </summary>
    public SearchResponse search(SearchRequest request) { return _channel.is_sync_call_ok()
                ? search_async(request).Result.value
                : throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use search_async instead."); }
    /// <summary>
    /// search Securities with in supported criteria
    /// </summary>
    internal SearchResponse search(SearchRequestImmutable request) { return _channel.is_sync_call_ok()
                ? search_async(request).Result.value
                : throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use search_async instead."); }
    /// <summary>
    /// Operation 12 has no subscription stream; it is a plain request and response like the
    /// snapshot calls.
    /// </summary>
    public Task<briribex.api.core.Result<SubscribeResponse>> subscribe_async(SubscribeRequest request) { return _channel.send<SubscribeRequest,SubscribeResponse>(12, request); }
    internal Task<briribex.api.core.Result<SubscribeResponse>> subscribe_async(SubscribeRequestImmutable request) { return _channel.send<SubscribeRequestImmutable,SubscribeResponse>(12, request); }
    /// <summary>
    /// Blocks on Task.Result only when the channel allows sync calls on this thread, and otherwise
    /// throws ApiException. A faulted task surfaces from Result wrapped in an AggregateException.
    /// </summary>
    public SubscribeResponse subscribe(SubscribeRequest request) { return _channel.is_sync_call_ok()
                ? subscribe_async(request).Result.value
                : throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use subscribe_async instead."); }
    internal SubscribeResponse subscribe(SubscribeRequestImmutable request) { return _channel.is_sync_call_ok()
                ? subscribe_async(request).Result.value
                : throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use subscribe_async instead."); }
  }
}
