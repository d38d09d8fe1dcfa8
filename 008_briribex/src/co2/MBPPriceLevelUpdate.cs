#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using bp = global::briribex.api;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.co2 {
#region Messages
/// <summary>
/// Incremental update of MBP order book.
///
/// The MBP at specified `price_level` is replaced by those in the given update.
///
/// Entries at the given price level that are not covered by the update are removed
/// from the MBP order book.
///
/// Specified MBP levels that are not already present in the MBP order book are
/// implicitly add with all available attributes.
///
/// Exception to the replacement policy is the `NumOfOrders` attribute.  Order book
/// levels that are not covered by the update will not have their (optional) `NumOfOrders`
/// attribute deleted.
///
/// All (other) specified MBP attributes are (fully) replaced in the specified
/// MBP order book level.
///
/// Example 1:
///
/// Suppose we have an order book with 3 levels of bid prices.
/// ```
/// Ask-0: 10@0.001
/// Ask-1: 20@0.002
/// Ask-2: 40@0.003
/// Bid-0: 30@0.009
/// Bid-1: 30@0.008
/// Bid-2: 10@0.007
/// ```
/// An update with two specified levels:
/// ```
/// Ask-0: 15@0.001, numOffOrders=2
/// Bid-1: 21@0.008, numOffOrders=3
/// ```
/// Would results in the following order book:
/// ```
/// Ask-0: 15@0.001, numOffOrders=2
/// Ask-1: 20@0.002, numOffOrders= (unset)
/// Ask-2: 40@0.003, numOffOrders= (unset)
/// Bid-0: 30@0.009, numOffOrders= (unset)
/// Bid-1: 21@0.008, numOffOrders=3
/// Bid-2: 10@0.007, numOffOrders= (unset)
/// ```
/// Example 2:
///
/// If the update provided the missing information for Ask-0 by adding a `NumOfOrders`
/// entry, the result would have been:
/// ```
/// Ask-0: 15@0.001, numOffOrders=2
/// Ask-1: 20@0.002, numOffOrders= (unset)
/// Ask-2: 40@0.003, numOffOrders= (unset)
/// Bid-0: 30@0.009, numOffOrders= (unset)
/// Bid-1: 21@0.008, numOffOrders=3
/// Bid-2: 10@0.007, numOffOrders= (unset)
/// ```
/// Example 3:
///
/// An update with one specified level that is not present in the order book:
/// ```
/// Bid-5: 2@0.005
/// ```
/// Results in the following order book:
/// ```
/// Ask-0: 10@0.001, numOffOrders= (unset)
/// Ask-1: 20@0.002, numOffOrders= (unset)
/// Ask-2: 40@0.003, numOffOrders= (unset)
/// Bid-0: 30@0.009, numOffOrders= (unset)
/// Bid-1: 30@0.008, numOffOrders= (unset)
/// Bid-2: 10@0.007, numOffOrders= (unset)
/// Bid-5:  2@0.005, numOffOrders= (unset)
/// ```
/// Example 4:
///
/// This example starts with a valid order book given in example 1.
/// We could also apply this example as an independent update to an *invalid*
/// order book which at the Bid-0 price level specifies a *greater* Ask price
/// than for Bid-1.  An independent update (which begins with a valid, but not all encompassing)
/// valid order book could readily restore order book validity in this case.
///
/// A valid update for the valid order book.
/// ```
/// Ask-0: 10@0.009
/// Ask-1: 20@0.008
/// Ask-2: 40@0.007
/// ```
///
/// Result (which is no longer a valid order book)
/// ```
/// Ask-0: 10@0.009
/// Ask-1: 20@0.008
/// Ask-2: 40@0.007
/// Bid-0: 30@0.009
/// Bid-1: 30@0.008
/// Bid-2: 10@0.007
/// ```
///
/// </summary>
public sealed partial class MBPPriceLevelUpdate : pb::IMessage<MBPPriceLevelUpdate>
    , pb::IMessage
    , bp::IImmutableMessage
{
    /// <summary>
    /// Every field defaults to zero or to the zero enum member, and a field at its default is never
    /// written. A receiver therefore cannot tell a Size of 0 or a New action from an absent field.
    /// An unset NumOfOrders always reads back as 0.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// <code>
    /// grep -e ^= src/mccp2/ccp2_soup/mbp_price_level_update.hxx
    /// specifies the unscaled integer price (mantissa)
    /// </code>
    ///
    /// </summary>
    public const int PriceFieldNumber = 1;
    /// <summary>
    /// Price and Exponent together give the quote as Price × 10^Exponent, so Price 15 with Exponent
    /// -3 is 0.015. Compare quotes only with both parts, since 15 at -3 and 150 at -4 are the same
    /// quote.
    /// </summary>
    private long price_;

    /// <summary>
    /// <code>
    /// the exponent is a negative decadic exponent
    /// For instance, if the price is 1234 and the exponent is -3, then 1.234 is the actual quote
    /// </code>
    ///
    /// </summary>
    public const int ExponentFieldNumber = 2;
    private int exponent_;

    /// <summary>
    /// <code>
    /// Earlier mentioned 'NumberOfOrders' to replace 0 count
    ///
    /// Used in delta updates:
    /// Specifies that the given MBP level is deleted if its size is 0.
    /// One sufficient criterion is, for instance, that no matching order exists
    /// anymore in the SBE snapshot or update time frame.
    /// The size may not be 0 for any valid MBP level.
    ///
    /// Examples for the size of a MBP level:
    /// If one new order with 10 lots is added, the size of the MBP level is 10 whereas
    /// if two separate new orders are added with 1 and 9 lots, the size of the MBP level is 10.
    ///
    /// Again, in the case of a MBP level update, the update of the MBP level does no longer consist
    /// of the delta (10) but replaces the previous size. Say, previous size of the MBP level was 5
    /// and the orders of the delta update are not yet visible in the SBE snapshot, the updated
    /// MBP size will be 10. In this scenario the orders are visible in the market data with update
    /// MsgSeqNum from e.g. 100 to 120 but we receive the InstrumentMessageInterval update already at e.g.
    /// MsgSeqNum 110. Even when the orders are visible in the market data reconstituted via SBE templates,
    /// to be sure not to double count we apply the replacement approach.
    /// The replace works for such updates only if the MBO (market by order) size and the MBP size
    /// match 100% based on the sequentially applied MBO updates.
    /// Instead of replacing the MBP size we could simply substract the historical updates to get
    /// the now current MBP size. That is for instance required if one MILU application starts at n
    /// while an implied order is partially traded with size 1. For being as accurate as possible
    /// solely based on MILU, the historical MILU updates have to be considered.
    /// (Snapshots).
    ///
    /// </summary>
    public const int SizeFieldNumber = 3;
    private long size_;

    /// <summary>
    /// <code>
    /// Attention: this was changed synchronously with the various RptSeq(s) in the following system events to represent them as uint.
    /// Find hints in code with rtk/rptSeq.
    /// </code>
    /// </summary>
    public const int RptSeqFieldNumber = 4;
    private uint rptSeq_;

    /// <summary>
    /// <code>
    /// The default value indicates that no NumOfOrders are delivered by the given update.
    /// </code>
    /// </summary>
    public const int NumOfOrdersFieldNumber = 5;
    private int numOfOrders_;

    /// <summary>
    /// <code>
    /// mbp_price_level, SigT::U32_MBP_PRICE_LEVEL
    /// </code>
    /// </summary>
    public const int PriceLevelFieldNumber = 6;
    private uint priceLevel_;

    /// <summary>
    /// <code>
    /// Note on adding values: valgrind complains about unset values.
    /// </code>
    ///
    /// </summary>
    public const int UpdateActionFieldNumber = 7;
    /// <summary>
    /// New is the zero member, so this initializer changes nothing. A fresh message and one parsed
    /// without field 7 both hold New.
    /// </summary>
    private global::briribex.co2.MBPPriceLevelUpdate.Types.ActionType updateAction_ = global::briribex.co2.MBPPriceLevelUpdate.Types.ActionType.New;

    public const int EntryTypeFieldNumber = 8;
    /// <summary>
    /// Unk is the zero member and is never written; every other EntryType goes out as field 8.
    /// </summary>
    private global::briribex.co2.MBPPriceLevelUpdate.Types.EntryType entryType_ = global::briribex.co2.MBPPriceLevelUpdate.Types.EntryType.Unk;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MBPPriceLevelUpdate> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
        // Index 29 must match this message's position in the file descriptor's message list, which
        // reflection and JSON formatting use.
        get { return global::briribex.co2.Co2Reflection.Descriptor.MessageTypes[29]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MBPPriceLevelUpdate() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MBPPriceLevelUpdate(MBPPriceLevelUpdate other) : this() {
      price_ = other.price_;
      exponent_ = other.exponent_;
      size_ = other.size_;
      rptSeq_ = other.rptSeq_;
      numOfOrders_ = other.numOfOrders_;
      priceLevel_ = other.priceLevel_;
      updateAction_ = other.updateAction_;
      entryType_ = other.entryType_;
      // The other fields are value types, so assigning them copies them fully. The unknown-field
      // set is cloned so that the copy and the original do not share it.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MBPPriceLevelUpdate Clone() {
      return new MBPPriceLevelUpdate(this);
    }

    /// <summary>
    /// <code>
    /// grep -e ^= src/mccp2/ccp2_soup/mbp_price_level_update.hxx
    /// specifies the unscaled integer price (mantissa)
    /// </code>
    ///
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Price {
      get { return price_; }
      set {
        price_ = value;
      }
    }

    /// <summary>
    /// <code>
    /// the exponent is a negative decadic exponent
    /// For instance, if the price is 1234 and the exponent is -3, then 1.234 is the actual quote
    /// </code>
    ///
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Exponent {
      get { return exponent_; }
      set {
        exponent_ = value;
      }
    }

    /// <summary>
    /// <code>
    /// Earlier mentioned 'NumberOfOrders' to replace 0 count
    ///
    /// Used in delta updates:
    /// Specifies that the given MBP level is deleted if its size is 0.
    /// One sufficient criterion is, for instance, that no matching order exists
    /// anymore in the SBE snapshot or update time frame.
    /// The size may not be 0 for any valid MBP level.
    ///
    /// Examples for the size of a MBP level:
    /// If one new order with 10 lots is added, the size of the MBP level is 10 whereas
    /// if two separate new orders are added with 1 and 9 lots, the size of the MBP level is 10.
    ///
    /// Again, in the case of a MBP level update, the update of the MBP level does no longer consist
    /// of the delta (10) but replaces the previous size. Say, previous size of the MBP level was 5
    /// and the orders of the delta update are not yet visible in the SBE snapshot, the updated
    /// MBP size will be 10. In this scenario the orders are visible in the market data with update
    /// MsgSeqNum from e.g. 100 to 120 but we receive the InstrumentMessageInterval update already at e.g.
    /// MsgSeqNum 110. Even when the orders are visible in the market data reconstituted via SBE templates,
    /// to be sure not to double count we apply the replacement approach.
    /// The replace works for such updates only if the MBO (market by order) size and the MBP size
    /// match 100% based on the sequentially applied MBO updates.
    /// Instead of replacing the MBP size we could simply substract the historical updates to get
    /// the now current MBP size. That is for instance required if one MILU application starts at n
    /// while an implied order is partially traded with size 1. For being as accurate as possible
    /// solely based on MILU, the historical MILU updates have to be considered.
    /// (Snapshots).
    ///
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Size {
      get { return size_; }
      set {
        size_ = value;
      }
    }

    /// <summary>
    /// <code>
    /// Attention: this was changed synchronously with the various RptSeq(s) in the following system events to represent them as uint.
    /// Find hints in code with rtk/rptSeq.
    /// </code>
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint RptSeq {
      get { return rptSeq_; }
      set {
        rptSeq_ = value;
      }
    }

    /// <summary>
    /// <code>
    /// The default value indicates that no NumOfOrders are delivered by the given update.
    /// </code>
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NumOfOrders {
      get { return numOfOrders_; }
      set {
        numOfOrders_ = value;
      }
    }

    /// <summary>
    /// <code>
    /// mbp_price_level, SigT::U32_MBP_PRICE_LEVEL
    /// </code>
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint PriceLevel {
      get { return priceLevel_; }
      set {
        priceLevel_ = value;
      }
    }

    /// <summary>
    /// <code>
    /// Note on adding values: valgrind complains about unset values.
    /// </code>
    ///
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.co2.MBPPriceLevelUpdate.Types.ActionType UpdateAction {
      get { return updateAction_; }
      set {
        updateAction_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.co2.MBPPriceLevelUpdate.Types.EntryType EntryType {
      get { return entryType_; }
      set {
        entryType_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The `as` cast yields null for any other type, and the typed Equals returns false for null.
      return Equals(other as MBPPriceLevelUpdate);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MBPPriceLevelUpdate other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Price != other.Price) return false;
      if (Exponent != other.Exponent) return false;
      if (Size != other.Size) return false;
      if (RptSeq != other.RptSeq) return false;
      if (NumOfOrders != other.NumOfOrders) return false;
      if (PriceLevel != other.PriceLevel) return false;
      if (UpdateAction != other.UpdateAction) return false;
      if (EntryType != other.EntryType) return false;
      // Unknown fields take part in equality. Two messages with the same known fields but
      // different unrecognized data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Fields at their default are skipped, as in WriteTo. A message with every field at default
      // and no unknown fields hashes to 1.
      int hash = 1;
      if (Price != 0L) hash ^= Price.GetHashCode();
      if (Exponent != 0) hash ^= Exponent.GetHashCode();
      if (Size != 0L) hash ^= Size.GetHashCode();
      if (RptSeq != 0) hash ^= RptSeq.GetHashCode();
      if (NumOfOrders != 0) hash ^= NumOfOrders.GetHashCode();
      if (PriceLevel != 0) hash ^= PriceLevel.GetHashCode();
      if (UpdateAction != 0) hash ^= UpdateAction.GetHashCode();
      if (EntryType != 0) hash ^= EntryType.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each raw tag is field number × 8 plus wire type 0 (varint): 8 is field 1, 16 is field 2,
      // and so on up to 64 for field 8. A field-number change has to be made here, in
      // CalculateSize and in the parser switch together.
      if (Price != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(Price);
      }
      if (Exponent != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Exponent);
      }
      if (Size != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(Size);
      }
      if (RptSeq != 0) {
        output.WriteRawTag(32);
        output.WriteUInt32(RptSeq);
      }
      if (NumOfOrders != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(NumOfOrders);
      }
      if (PriceLevel != 0) {
        output.WriteRawTag(48);
        output.WriteUInt32(PriceLevel);
      }
      if (UpdateAction != 0) {
        output.WriteRawTag(56);
        output.WriteEnum((int) UpdateAction);
      }
      if (EntryType != 0) {
        output.WriteRawTag(64);
        output.WriteEnum((int) EntryType);
      }
      // Unknown fields are written after all known fields. Re-serializing a parsed message can put
      // its bytes in a different order than the input while keeping the same content.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Price != 0L) {
        // The 1 is the tag byte, since a field number up to 15 with a varint type fits in one
        // byte. Price 1234 needs 11 bits, which is two varint bytes, so the field costs 3 bytes in
        // total.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Price);
      }
      if (Exponent != 0) {
        // A negative int32 such as Exponent -3 is sign-extended to 64 bits on the wire. It always
        // costs 10 varint bytes, 11 with the tag.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Exponent);
      }
      if (Size != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Size);
      }
      if (RptSeq != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(RptSeq);
      }
      if (NumOfOrders != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NumOfOrders);
      }
      if (PriceLevel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(PriceLevel);
      }
      if (UpdateAction != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) UpdateAction);
      }
      if (EntryType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) EntryType);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MBPPriceLevelUpdate other) {
      // A null source leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Only non-default source fields overwrite, so a merge can never reset a field to zero. A
      // source with Size 0 or UpdateAction New leaves the current value in place.
      if (other.Price != 0L) {
        Price = other.Price;
      }
      if (other.Exponent != 0) {
        Exponent = other.Exponent;
      }
      if (other.Size != 0L) {
        Size = other.Size;
      }
      if (other.RptSeq != 0) {
        RptSeq = other.RptSeq;
      }
      if (other.NumOfOrders != 0) {
        NumOfOrders = other.NumOfOrders;
      }
      if (other.PriceLevel != 0) {
        PriceLevel = other.PriceLevel;
      }
      if (other.UpdateAction != 0) {
        UpdateAction = other.UpdateAction;
      }
      if (other.EntryType != 0) {
        EntryType = other.EntryType;
      }
      // Unknown fields from the source are added to this message's own set rather than replacing
      // it.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop. When a field repeats, the last value read wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags not listed below are kept as unknown fields and written back out by WriteTo.
            // This includes a known field number that arrives with another wire type.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            Price = input.ReadInt64();
            break;
          }
          case 16: {
            Exponent = input.ReadInt32();
            break;
          }
          case 24: {
            Size = input.ReadInt64();
            break;
          }
          case 32: {
            RptSeq = input.ReadUInt32();
            break;
          }
          case 40: {
            NumOfOrders = input.ReadInt32();
            break;
          }
          case 48: {
            PriceLevel = input.ReadUInt32();
            break;
          }
          case 56: {
            // The enum number is cast without a range check. A value outside the declared members
            // stays in the field rather than going to unknown fields, and WriteTo writes it back
            // unchanged.
            updateAction_ = (global::briribex.co2.MBPPriceLevelUpdate.Types.ActionType) input.ReadEnum();
            break;
          }
          case 64: {
            entryType_ = (global::briribex.co2.MBPPriceLevelUpdate.Types.EntryType) input.ReadEnum();
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor bp::IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    public global::briribex.co2.MBPPriceLevelUpdateImmutable immutable() {
      // Each call builds a new immutable object from this message.
      return new global::briribex.co2.MBPPriceLevelUpdateImmutable(this);
    }

    #region Nested types
    /// <summary>Container for nested types declared in the MBPPriceLevelUpdate message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static partial class Types {
      /// <summary>
      /// <code>
      /// / CCP2 order book event types
      /// </code>
      ///
      /// </summary>
      public enum ActionType {
        /// <summary>
        /// <code>
        /// specifies a new price level appearing in the order book
        /// </code>
        /// </summary>
        [pbr::OriginalName("NEW")] New = 0,
        /// <summary>
        /// <code>
        /// specifies that an existing price level is updated
        /// </code>
        /// </summary>
        [pbr::OriginalName("CHANGE")] Change = 1,
        /// <summary>
        /// <code>
        /// specifies that the order book price level is removed
        /// </code>
        /// </summary>
        [pbr::OriginalName("DEL")] Del = 2,
      }

      /// <summary>
      /// The numbers are the wire values and need not follow declaration order. Only Unk is the
      /// default, and it is never written.
      /// </summary>
      public enum EntryType {
        [pbr::OriginalName("_UNK")] Unk = 0,
        [pbr::OriginalName("BIDS")] Bids = 48,
        [pbr::OriginalName("ASKS")] Asks = 49,
        [pbr::OriginalName("IMPLIED_BIDS")] ImpliedBids = 69,
        [pbr::OriginalName("IMPLIED_ASKS")] ImpliedAsks = 70,
        [pbr::OriginalName("SESSION_HIGH_BID")] SessionHighBid = 78,
        [pbr::OriginalName("SESSION_LOW_ASK")] SessionLowAsk = 79,
        [pbr::OriginalName("OPENING_PRICE")] OpeningPrice = 52,
        [pbr::OriginalName("SESSION_HIGH_TRADE")] SessionHighTrade = 55,
        [pbr::OriginalName("SESSION_LOW_TRADE")] SessionLowTrade = 56,
        [pbr::OriginalName("FIXING_PRICE")] FixingPrice = 87,
        [pbr::OriginalName("OPEN_INTEREST")] OpenInterest = 67,
        [pbr::OriginalName("SETTLEMENT_PRICE")] SettlementPrice = 54,
      }
    }
    #endregion
    /// <summary>
    /// The factory gives each parse a fresh instance, so parsed messages never share state.
    /// </summary>
    private static readonly pb::MessageParser<MBPPriceLevelUpdate> _parser = new pb::MessageParser<MBPPriceLevelUpdate>(() => new MBPPriceLevelUpdate());
  }

  public sealed partial class MBOOrderEntry : pb::IMessage<MBOOrderEntry>
    , pb::IMessage
    , bp::IImmutableMessage
{
    /// <summary>
    /// A single order entry with field numbers 1, 2 and 5. Data arriving under field 3 or 4 is kept
    /// as unknown and written back out. Fields at zero are not written.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    public const int OrderIdFieldNumber = 1;
    private ulong orderId_;

    public const int PriorityFieldNumber = 2;
    private ulong priority_;

    public const int SizeFieldNumber = 5;
    private long size_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MBOOrderEntry> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 30 must match this message's position in the file descriptor's message list.
      get { return global::briribex.co2.Co2Reflection.Descriptor.MessageTypes[30]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MBOOrderEntry() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MBOOrderEntry(MBOOrderEntry other) : this() {
      orderId_ = other.orderId_;
      priority_ = other.priority_;
      size_ = other.size_;
      // The unknown-field set is cloned so that the copy does not share it with the original.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MBOOrderEntry Clone() {
      return new MBOOrderEntry(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong OrderId {
      get { return orderId_; }
      set {
        orderId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong Priority {
      get { return priority_; }
      set {
        priority_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Size {
      get { return size_; }
      set {
        size_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as MBOOrderEntry);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MBOOrderEntry other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (OrderId != other.OrderId) return false;
      if (Priority != other.Priority) return false;
      if (Size != other.Size) return false;
      // Unknown fields take part in equality as well.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Zero fields add nothing, matching WriteTo. A message with all fields at zero and no
      // unknown fields hashes to 1.
      if (OrderId != 0UL) hash ^= OrderId.GetHashCode();
      if (Priority != 0UL) hash ^= Priority.GetHashCode();
      if (Size != 0L) hash ^= Size.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (OrderId != 0UL) {
        output.WriteRawTag(8);
        // OrderId is an unsigned varint: a value below 128 takes 1 byte, and a value of 2^63 or
        // more takes 10.
        output.WriteUInt64(OrderId);
      }
      if (Priority != 0UL) {
        output.WriteRawTag(16);
        output.WriteUInt64(Priority);
      }
      if (Size != 0L) {
        // Tag 40 is field 5 with a varint type (5 × 8), not the next tag after 16. It has to stay
        // in step with case 40 in the parser and with CalculateSize.
        output.WriteRawTag(40);
        output.WriteInt64(Size);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (OrderId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(OrderId);
      }
      if (Priority != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Priority);
      }
      if (Size != 0L) {
        // A negative Size always costs 10 varint bytes plus the tag byte, 11 in total.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Size);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MBOOrderEntry other) {
      if (other == null) {
        return;
      }
      if (other.OrderId != 0UL) {
        OrderId = other.OrderId;
      }
      if (other.Priority != 0UL) {
        Priority = other.Priority;
      }
      // Only non-zero source fields overwrite, so a merge cannot clear OrderId, Priority or Size.
      if (other.Size != 0L) {
        Size = other.Size;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reading stops when ReadTag returns 0. A repeated field keeps the last value read.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags for fields 3 and 4, and any other unlisted tag, land here and are preserved.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            OrderId = input.ReadUInt64();
            break;
          }
          case 16: {
            Priority = input.ReadUInt64();
            break;
          }
          case 40: {
            Size = input.ReadInt64();
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor bp::IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    public global::briribex.co2.MBOOrderEntryImmutable immutable() {
      return new global::briribex.co2.MBOOrderEntryImmutable(this);
    }

    private static readonly pb::MessageParser<MBOOrderEntry> _parser = new pb::MessageParser<MBOOrderEntry>(() => new MBOOrderEntry());
}
#endregion

}

#endregion Designer generated code
