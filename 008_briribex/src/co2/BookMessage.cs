/*
 * Holds an order book as two ordered lists of price-and-size entries, bids and asks, and moves it
 * to and from the protobuf wire format. Bids are field 10 and asks field 11, both
 * length-delimited, so the static codecs carry tags 82 and 90, and MergeFrom(CodedInputStream)
 * dispatches on those same tags. Tags it doesn't recognize are kept in _unknownFields and written
 * back out by WriteTo, so they survive a parse-and-write round trip. CalculateSize and WriteTo
 * walk the same fields in the same order, and Equals and GetHashCode both use the two lists plus
 * the unknown fields.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.co2 {

public sealed class BookMessage : pb::IMessage<BookMessage>, briribex.api.IImmutableMessage {
  /// <summary>
  /// Appends the given entries to the end of the existing lists, keeping their order, and returns
  /// this same instance so calls can be chained; nothing is cleared first, so calling it twice with
  /// the same input doubles the entries.
  /// </summary>
  public BookMessage add_bids_and_asks(
      global::System.Collections.Generic.IEnumerable<global::briribex.co2.PriceSizeMessage> bids,
      global::System.Collections.Generic.IEnumerable<global::briribex.co2.PriceSizeMessage> asks) {
    Bids.AddRange(bids);
    Asks.AddRange(asks);
    return this;
  }

  #region Static Publics
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<BookMessage> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Index 11 picks this message's descriptor from the file-level descriptor's message types,
    // which are listed in declaration order.
    get { return global::briribex.co2.Co2Reflection.Descriptor.MessageTypes[11]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor { get { return Descriptor; } }
  #endregion
  #region Instance Fields
  /// <summary>
  /// Stays null until an unrecognized field is parsed or merged in; each use either checks for null
  /// or goes through helpers that accept it.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  private readonly pbc::RepeatedField<global::briribex.co2.PriceSizeMessage> bids_ = new pbc::RepeatedField<global::briribex.co2.PriceSizeMessage>();
  private readonly pbc::RepeatedField<global::briribex.co2.PriceSizeMessage> asks_ = new pbc::RepeatedField<global::briribex.co2.PriceSizeMessage>();
  #endregion

  #region Constructors
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public BookMessage() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public BookMessage(BookMessage other) : this() {
    // Copies the lists, so adding or removing entries on the copy leaves the lists of other
    // untouched.
    bids_ = other.bids_.Clone();
    asks_ = other.asks_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public BookMessage Clone() {
    return new BookMessage(this);
  }
  #endregion

  #region Public Properties
  /// <summary>Field number for the "bids" field.</summary>
  public const int BidsFieldNumber = 10;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::RepeatedField<global::briribex.co2.PriceSizeMessage> Bids {
    get { return bids_; }
  }

  /// <summary>Field number for the "asks" field.</summary>
  public const int AsksFieldNumber = 11;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::RepeatedField<global::briribex.co2.PriceSizeMessage> Asks {
    get { return asks_; }
  }
  #endregion

  #region Public Methods
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as BookMessage);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(BookMessage other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // RepeatedField equality compares element by element in order, so the same levels listed in a
    // different order are not equal.
    if(!bids_.Equals(other.bids_)) return false;
    if(!asks_.Equals(other.asks_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    // Starts at 1 and XORs in each part; unknown fields only count when present, in line with
    // Equals.
    int hash = 1;
    hash ^= bids_.GetHashCode();
    hash ^= asks_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    // Bids are written before asks, in field-number order, and each entry becomes its own
    // length-prefixed record under tag 82 or 90.
    bids_.WriteTo(output, _repeated_bids_codec);
    asks_.WriteTo(output, _repeated_asks_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    // Must add up exactly the parts WriteTo writes, so the two have to change together when a
    // field is added.
    size += bids_.CalculateSize(_repeated_bids_codec);
    size += asks_.CalculateSize(_repeated_asks_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(BookMessage other) {
    if (other == null) {
      return;
    }
    // Appends the entries of other after the existing ones rather than replacing them; a null
    // other leaves this message unchanged.
    bids_.Add(other.bids_);
    asks_.Add(other.asks_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        // 82 is field 10 with wire type 2 (10 << 3 | 2 = 82); each such record adds one bid.
        case 82: {
          bids_.AddEntriesFrom(input, _repeated_bids_codec);
          break;
        }
        // 90 is field 11 with wire type 2 (11 << 3 | 2 = 90); each such record adds one ask.
        case 90: {
          asks_.AddEntriesFrom(input, _repeated_asks_codec);
          break;
        }
      }
    }
  }
  #endregion

  #region implicit interface implementation
  pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor { get { return Descriptor; } }

  public BookMessageImmutable immutable() {
    return new BookMessageImmutable(this);
  }
  #endregion

  #region Static Fields
  /// <summary>
  /// The factory gives each parse a fresh empty message to merge the input into.
  /// </summary>
  private static readonly pb::MessageParser<BookMessage> _parser = new pb::MessageParser<BookMessage>(() => new BookMessage());
  private static readonly pb::FieldCodec<global::briribex.co2.PriceSizeMessage> _repeated_bids_codec
      = pb::FieldCodec.ForMessage(82, global::briribex.co2.PriceSizeMessage.Parser);
  private static readonly pb::FieldCodec<global::briribex.co2.PriceSizeMessage> _repeated_asks_codec
      = pb::FieldCodec.ForMessage(90, global::briribex.co2.PriceSizeMessage.Parser);
  #endregion

}

}
