/*
 * Three protobuf message classes that read and write the protobuf binary wire format and nest
 * inside each other. The first holds eight scalar fields and a repeated sub-message list. The
 * second holds four counters and two lists of the first class, and parses those entries with the
 * first class's Parser, so a change to that class's wire layout also changes this one's. The third
 * holds a repeated TradeSummary list and one optional TradeSummary. Each class follows the same
 * cycle: Parser or MergeFrom(CodedInputStream) reads tags until ReadTag returns 0, and
 * CalculateSize and WriteTo emit only fields that differ from their default, in field-number
 * order. Unrecognised tags are kept in _unknownFields and written back out. Each class's
 * descriptor is looked up by position in Co2Reflection, and immutable() hands the instance to a
 * companion type's constructor.
 */
using briribex.api;
using System;
using System.Diagnostics;
using System.Collections.Immutable;
using Google.Protobuf;
using Google.Protobuf.Collections;
using static Google.Protobuf.Reflection.FieldDescriptorProto.Types;
using Google.Protobuf.Reflection;

namespace briribex.co2
{
    #region co2_protos
    /// <summary>
    /// Message with eight scalar fields numbered 1 to 8 and a repeated message field numbered 10.
    /// No case handles field 9, so a field-9 tag on input lands in the unknown fields and is
    /// written back unchanged.
    /// </summary>
    public sealed class MBOPriceLevel : IMessage<MBOPriceLevel>, IImmutableMessage {
      /// <summary>
      /// Shared parser whose factory makes a fresh empty MBOPriceLevel for each parse, which
      /// MergeFrom(CodedInputStream) then fills.
      /// </summary>
      private static readonly MessageParser<MBOPriceLevel> _parser = new MessageParser<MBOPriceLevel>(() => new MBOPriceLevel());
      /// <summary>
      /// Holds input fields whose tags match none of the switch cases. It stays null until one
      /// appears, and every method here checks for null before using it.
      /// </summary>
      private UnknownFieldSet _unknownFields;

      [DebuggerNonUserCode]
      public static MessageParser<MBOPriceLevel> Parser { get { return _parser; } }

      [DebuggerNonUserCode]
      public static MessageDescriptor Descriptor {
        // Finds the descriptor by position in the reflection data's message list, so this index
        // must stay in step with that list's order; if the order shifts, this returns another
        // message's descriptor.
        get { return Co2Reflection.Descriptor.MessageTypes[31]; }
      }

      [DebuggerNonUserCode]
      MessageDescriptor IMessage.Descriptor {
        get { return Descriptor; }
      }

      /// <summary>
      /// The explicit IImmutableMessage implementation returns the same static descriptor as the
      /// IMessage one.
      /// </summary>
      MessageDescriptor IImmutableMessage.Descriptor {
        get { return Descriptor; }
      }

      [DebuggerNonUserCode]
      public MBOPriceLevel() {
      }

      [DebuggerNonUserCode]
      public MBOPriceLevel(MBOPriceLevel other) : this() {
        price_ = other.price_;
        exponent_ = other.exponent_;
        orderCount_ = other.orderCount_;
        orderSizeSum_ = other.orderSizeSum_;
        orderSizeAvg_ = other.orderSizeAvg_;
        orderSizeVariance_ = other.orderSizeVariance_;
        orderPriorityMin_ = other.orderPriorityMin_;
        orderPriorityMax_ = other.orderPriorityMax_;
        topOrders_ = other.topOrders_.Clone();
        _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
      }

      [DebuggerNonUserCode]
      public MBOPriceLevel Clone() {
        return new MBOPriceLevel(this);
      }

      /// <summary>
      /// Field numbers 1 to 8 each fit a one-byte tag computed as (number &lt;&lt; 3) | wire type.
      /// Varint fields use wire type 0, so Price's tag is 8 and OrderPriorityMax's is 64.
      /// </summary>
      public const int PriceFieldNumber = 1;
      private long price_;
      [DebuggerNonUserCode]
      public long Price {
        get { return price_; }
        set { price_ = value; }
      }

      public const int ExponentFieldNumber = 2;
      private int exponent_;
      [DebuggerNonUserCode]
      public int Exponent {
        get { return exponent_; }
        set { exponent_ = value; }
      }

      public const int OrderCountFieldNumber = 3;
      private uint orderCount_;
      [DebuggerNonUserCode]
      public uint OrderCount {
        get { return orderCount_; }
        set { orderCount_ = value; }
      }

      public const int OrderSizeSumFieldNumber = 4;
      private long orderSizeSum_;
      [DebuggerNonUserCode]
      public long OrderSizeSum {
        get { return orderSizeSum_; }
        set { orderSizeSum_ = value; }
      }

      public const int OrderSizeAvgFieldNumber = 5;
      private long orderSizeAvg_;
      [DebuggerNonUserCode]
      public long OrderSizeAvg {
        get { return orderSizeAvg_; }
        set { orderSizeAvg_ = value; }
      }

      public const int OrderSizeVarianceFieldNumber = 6;
      private long orderSizeVariance_;
      [DebuggerNonUserCode]
      public long OrderSizeVariance {
        get { return orderSizeVariance_; }
        set { orderSizeVariance_ = value; }
      }

      public const int OrderPriorityMinFieldNumber = 7;
      private ulong orderPriorityMin_;
      [DebuggerNonUserCode]
      public ulong OrderPriorityMin {
        get { return orderPriorityMin_; }
        set { orderPriorityMin_ = value; }
      }

      public const int OrderPriorityMaxFieldNumber = 8;
      private ulong orderPriorityMax_;
      [DebuggerNonUserCode]
      public ulong OrderPriorityMax {
        get { return orderPriorityMax_; }
        set { orderPriorityMax_ = value; }
      }

      public const int TopOrdersFieldNumber = 10;
      /// <summary>
      /// Codec for field 10 with wire type 2 (length-delimited): (10 &lt;&lt; 3) | 2 = 82, the tag
      /// that both WriteTo and MergeFrom(CodedInputStream) use for each entry.
      /// </summary>
      private static readonly FieldCodec<MBOOrderEntry> _repeated_topOrders_codec = FieldCodec.ForMessage(82u, MBOOrderEntry.Parser);
      /// <summary>
      /// Readonly and created once, so the list is changed in place through TopOrders and never
      /// replaced; the property has no setter.
      /// </summary>
      private readonly RepeatedField<MBOOrderEntry> topOrders_ = new RepeatedField<MBOOrderEntry>();
      [DebuggerNonUserCode]
      public RepeatedField<MBOOrderEntry> TopOrders {
        get { return topOrders_; }
      }

      [DebuggerNonUserCode]
      public override bool Equals(object other) {
        return Equals(other as MBOPriceLevel);
      }

      [DebuggerNonUserCode]
      public bool Equals(MBOPriceLevel other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        if (Price != other.Price) return false;
        if (Exponent != other.Exponent) return false;
        if (OrderCount != other.OrderCount) return false;
        if (OrderSizeSum != other.OrderSizeSum) return false;
        if (OrderSizeAvg != other.OrderSizeAvg) return false;
        if (OrderSizeVariance != other.OrderSizeVariance) return false;
        if (OrderPriorityMin != other.OrderPriorityMin) return false;
        if (OrderPriorityMax != other.OrderPriorityMax) return false;
        if (!topOrders_.Equals(other.topOrders_)) return false;
        // Static object.Equals treats two null unknown-field sets as equal, so two messages
        // without unknown fields pass this step.
        return Equals(_unknownFields, other._unknownFields);
      }

      [DebuggerNonUserCode]
      public override int GetHashCode() {
        // Starts at 1 and XORs in only fields that differ from zero, so a field left at its
        // default adds nothing and messages that are equal by Equals get the same hash.
        int hash = 1;
        if (Price != 0L) hash ^= Price.GetHashCode();
        if (Exponent != 0) hash ^= Exponent.GetHashCode();
        if (OrderCount != 0) hash ^= OrderCount.GetHashCode();
        if (OrderSizeSum != 0L) hash ^= OrderSizeSum.GetHashCode();
        if (OrderSizeAvg != 0L) hash ^= OrderSizeAvg.GetHashCode();
        if (OrderSizeVariance != 0L) hash ^= OrderSizeVariance.GetHashCode();
        if (OrderPriorityMin != 0UL) hash ^= OrderPriorityMin.GetHashCode();
        if (OrderPriorityMax != 0UL) hash ^= OrderPriorityMax.GetHashCode();
        hash ^= topOrders_.GetHashCode();
        if (_unknownFields != null) {
          hash ^= _unknownFields.GetHashCode();
        }
        return hash;
      }

      [DebuggerNonUserCode]
      public override string ToString() {
        return JsonFormatter.ToDiagnosticString(this);
      }

      [DebuggerNonUserCode]
      public void WriteTo(CodedOutputStream output) {
        // Zero is the default and is left off the wire; a reader still sees 0 because the field
        // starts at 0.
        if (Price != 0L) {
          output.WriteRawTag(8);
          output.WriteInt64(Price);
        }
        if (Exponent != 0) {
          output.WriteRawTag(16);
          output.WriteInt32(Exponent);
        }
        if (OrderCount != 0) {
          output.WriteRawTag(24);
          output.WriteUInt32(OrderCount);
        }
        if (OrderSizeSum != 0L) {
          output.WriteRawTag(32);
          output.WriteInt64(OrderSizeSum);
        }
        if (OrderSizeAvg != 0L) {
          output.WriteRawTag(40);
          output.WriteInt64(OrderSizeAvg);
        }
        if (OrderSizeVariance != 0L) {
          output.WriteRawTag(48);
          output.WriteInt64(OrderSizeVariance);
        }
        if (OrderPriorityMin != 0UL) {
          output.WriteRawTag(56);
          output.WriteUInt64(OrderPriorityMin);
        }
        if (OrderPriorityMax != 0UL) {
          output.WriteRawTag(64);
          output.WriteUInt64(OrderPriorityMax);
        }
        // Writes one tag-82 record per entry, each a length prefix followed by the entry's bytes;
        // an empty list writes nothing.
        topOrders_.WriteTo(output, _repeated_topOrders_codec);
        if (_unknownFields != null) {
          _unknownFields.WriteTo(output);
        }
      }

      [DebuggerNonUserCode]
      public int CalculateSize() {
        int size = 0;
        if (Price != 0L) {
          size += 1 + CodedOutputStream.ComputeInt64Size(Price);
        }
        if (Exponent != 0) {
          size += 1 + CodedOutputStream.ComputeInt32Size(Exponent);
        }
        if (OrderCount != 0) {
          size += 1 + CodedOutputStream.ComputeUInt32Size(OrderCount);
        }
        if (OrderSizeSum != 0L) {
          size += 1 + CodedOutputStream.ComputeInt64Size(OrderSizeSum);
        }
        if (OrderSizeAvg != 0L) {
          size += 1 + CodedOutputStream.ComputeInt64Size(OrderSizeAvg);
        }
        if (OrderSizeVariance != 0L) {
          size += 1 + CodedOutputStream.ComputeInt64Size(OrderSizeVariance);
        }
        if (OrderPriorityMin != 0UL) {
          size += 1 + CodedOutputStream.ComputeUInt64Size(OrderPriorityMin);
        }
        if (OrderPriorityMax != 0UL) {
          size += 1 + CodedOutputStream.ComputeUInt64Size(OrderPriorityMax);
        }
        // For each entry, adds the tag byte, the length prefix and the entry's own size.
        size += topOrders_.CalculateSize(_repeated_topOrders_codec);
        if (_unknownFields != null) {
          size += _unknownFields.CalculateSize();
        }
        return size;
      }

      [DebuggerNonUserCode]
      public void MergeFrom(MBOPriceLevel other) {
        if (other == null) {
          return;
        }
        if (other.Price != 0L) Price = other.Price;
        if (other.Exponent != 0) Exponent = other.Exponent;
        if (other.OrderCount != 0) OrderCount = other.OrderCount;
        if (other.OrderSizeSum != 0L) OrderSizeSum = other.OrderSizeSum;
        if (other.OrderSizeAvg != 0L) OrderSizeAvg = other.OrderSizeAvg;
        if (other.OrderSizeVariance != 0L) OrderSizeVariance = other.OrderSizeVariance;
        if (other.OrderPriorityMin != 0UL) OrderPriorityMin = other.OrderPriorityMin;
        if (other.OrderPriorityMax != 0UL) OrderPriorityMax = other.OrderPriorityMax;
        topOrders_.Add(other.topOrders_);
        _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
      }

      [DebuggerNonUserCode]
      public void MergeFrom(CodedInputStream input) {
        uint tag;
        while ((tag = input.ReadTag()) != 0) {
          switch (tag) {
            case 8:
              Price = input.ReadInt64();
              break;
            case 16:
              Exponent = input.ReadInt32();
              break;
            case 24:
              OrderCount = input.ReadUInt32();
              break;
            case 32:
              OrderSizeSum = input.ReadInt64();
              break;
            case 40:
              OrderSizeAvg = input.ReadInt64();
              break;
            case 48:
              OrderSizeVariance = input.ReadInt64();
              break;
            case 56:
              OrderPriorityMin = input.ReadUInt64();
              break;
            case 64:
              OrderPriorityMax = input.ReadUInt64();
              break;
            case 82:
              topOrders_.AddEntriesFrom(input, _repeated_topOrders_codec);
              break;
            // Any other tag is saved into _unknownFields so that WriteTo can emit it again. This
            // includes a known field number arriving with a different wire type, since the tag
            // value then differs.
            default:
              _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
              break;
          }
        }
      }

      /// <summary>
      /// Passes this instance to the MBOPriceLevelImmutable constructor and returns the new object.
      /// </summary>
      public MBOPriceLevelImmutable immutable () => new MBOPriceLevelImmutable(this);

    }

    /// <summary>
    /// Message with four uint counters in fields 1 to 4 and two repeated MBOPriceLevel lists, Bids
    /// as field 10 and Asks as field 11.
    /// </summary>
    public sealed class MBOFixedBook : IMessage<MBOFixedBook>, IImmutableMessage {
      private static readonly MessageParser<MBOFixedBook> _parser = new MessageParser<MBOFixedBook>(() => new MBOFixedBook());
      private UnknownFieldSet _unknownFields;

      [DebuggerNonUserCode]
      public static MessageParser<MBOFixedBook> Parser { get { return _parser; } }

      [DebuggerNonUserCode]
      public static MessageDescriptor Descriptor {
        // Index into the reflection data's message list, following the same positional rule as
        // MBOPriceLevel's descriptor.
        get { return Co2Reflection.Descriptor.MessageTypes[32]; }
      }

      [DebuggerNonUserCode]
      MessageDescriptor IMessage.Descriptor {
        get { return Descriptor; }
      }

      MessageDescriptor IImmutableMessage.Descriptor {
        get { return Descriptor; }
      }

      [DebuggerNonUserCode]
      public MBOFixedBook() {
      }

      [DebuggerNonUserCode]
      public MBOFixedBook(MBOFixedBook other) : this() {
        bidsCount_ = other.bidsCount_;
        asksCount_ = other.asksCount_;
        bidsPricelevelCount_ = other.bidsPricelevelCount_;
        asksPricelevelCount_ = other.asksPricelevelCount_;
        bids_ = other.bids_.Clone();
        asks_ = other.asks_.Clone();
        _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
      }

      [DebuggerNonUserCode]
      public MBOFixedBook Clone() {
        return new MBOFixedBook(this);
      }

      public const int BidsCountFieldNumber = 1;
      private uint bidsCount_;
      [DebuggerNonUserCode]
      public uint BidsCount {
        get { return bidsCount_; }
        set { bidsCount_ = value; }
      }

      public const int AsksCountFieldNumber = 2;
      private uint asksCount_;
      [DebuggerNonUserCode]
      public uint AsksCount {
        get { return asksCount_; }
        set { asksCount_ = value; }
      }

      public const int BidsPricelevelCountFieldNumber = 3;
      private uint bidsPricelevelCount_;
      [DebuggerNonUserCode]
      public uint BidsPricelevelCount {
        get { return bidsPricelevelCount_; }
        set { bidsPricelevelCount_ = value; }
      }

      public const int AsksPricelevelCountFieldNumber = 4;
      private uint asksPricelevelCount_;
      [DebuggerNonUserCode]
      public uint AsksPricelevelCount {
        get { return asksPricelevelCount_; }
        set { asksPricelevelCount_ = value; }
      }

      public const int BidsFieldNumber = 10;
      /// <summary>
      /// Bids use tag (10 &lt;&lt; 3) | 2 = 82 and Asks use (11 &lt;&lt; 3) | 2 = 90. If these
      /// codecs were swapped, a reader would put each side's levels on the other list.
      /// </summary>
      private static readonly FieldCodec<MBOPriceLevel> _repeated_bids_codec = FieldCodec.ForMessage(82u, MBOPriceLevel.Parser);
      private readonly RepeatedField<MBOPriceLevel> bids_ = new RepeatedField<MBOPriceLevel>();
      [DebuggerNonUserCode]
      public RepeatedField<MBOPriceLevel> Bids {
        get { return bids_; }
      }

      public const int AsksFieldNumber = 11;
      private static readonly FieldCodec<MBOPriceLevel> _repeated_asks_codec = FieldCodec.ForMessage(90u, MBOPriceLevel.Parser);
      private readonly RepeatedField<MBOPriceLevel> asks_ = new RepeatedField<MBOPriceLevel>();
      [DebuggerNonUserCode]
      public RepeatedField<MBOPriceLevel> Asks {
        get { return asks_; }
      }

      [DebuggerNonUserCode]
      public override bool Equals(object other) {
        return Equals(other as MBOFixedBook);
      }

      [DebuggerNonUserCode]
      public bool Equals(MBOFixedBook other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        if (BidsCount != other.BidsCount) return false;
        if (AsksCount != other.AsksCount) return false;
        if (BidsPricelevelCount != other.BidsPricelevelCount) return false;
        if (AsksPricelevelCount != other.AsksPricelevelCount) return false;
        if (!bids_.Equals(other.bids_)) return false;
        if (!asks_.Equals(other.asks_)) return false;
        return Equals(_unknownFields, other._unknownFields);
      }

      [DebuggerNonUserCode]
      public override int GetHashCode() {
        int hash = 1;
        if (BidsCount != 0) hash ^= BidsCount.GetHashCode();
        if (AsksCount != 0) hash ^= AsksCount.GetHashCode();
        if (BidsPricelevelCount != 0) hash ^= BidsPricelevelCount.GetHashCode();
        if (AsksPricelevelCount != 0) hash ^= AsksPricelevelCount.GetHashCode();
        hash ^= bids_.GetHashCode();
        hash ^= asks_.GetHashCode();
        if (_unknownFields != null) {
          hash ^= _unknownFields.GetHashCode();
        }
        return hash;
      }

      [DebuggerNonUserCode]
      public override string ToString() {
        return JsonFormatter.ToDiagnosticString(this);
      }

      [DebuggerNonUserCode]
      public void WriteTo(CodedOutputStream output) {
        if (BidsCount != 0) {
          output.WriteRawTag(8);
          output.WriteUInt32(BidsCount);
        }
        if (AsksCount != 0) {
          output.WriteRawTag(16);
          output.WriteUInt32(AsksCount);
        }
        if (BidsPricelevelCount != 0) {
          output.WriteRawTag(24);
          output.WriteUInt32(BidsPricelevelCount);
        }
        if (AsksPricelevelCount != 0) {
          output.WriteRawTag(32);
          output.WriteUInt32(AsksPricelevelCount);
        }
        bids_.WriteTo(output, _repeated_bids_codec);
        asks_.WriteTo(output, _repeated_asks_codec);
        if (_unknownFields != null) {
          _unknownFields.WriteTo(output);
        }
      }

      [DebuggerNonUserCode]
      public int CalculateSize() {
        int size = 0;
        if (BidsCount != 0) {
          size += 1 + CodedOutputStream.ComputeUInt32Size(BidsCount);
        }
        if (AsksCount != 0) {
          size += 1 + CodedOutputStream.ComputeUInt32Size(AsksCount);
        }
        if (BidsPricelevelCount != 0) {
          size += 1 + CodedOutputStream.ComputeUInt32Size(BidsPricelevelCount);
        }
        if (AsksPricelevelCount != 0) {
          size += 1 + CodedOutputStream.ComputeUInt32Size(AsksPricelevelCount);
        }
        size += bids_.CalculateSize(_repeated_bids_codec);
        size += asks_.CalculateSize(_repeated_asks_codec);
        if (_unknownFields != null) {
          size += _unknownFields.CalculateSize();
        }
        return size;
      }

      [DebuggerNonUserCode]
      public void MergeFrom(MBOFixedBook other) {
        if (other == null) {
          return;
        }
        if (other.BidsCount != 0) BidsCount = other.BidsCount;
        if (other.AsksCount != 0) AsksCount = other.AsksCount;
        if (other.BidsPricelevelCount != 0) BidsPricelevelCount = other.BidsPricelevelCount;
        if (other.AsksPricelevelCount != 0) AsksPricelevelCount = other.AsksPricelevelCount;
        bids_.Add(other.bids_);
        asks_.Add(other.asks_);
        _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
      }

      [DebuggerNonUserCode]
      public void MergeFrom(CodedInputStream input) {
        uint tag;
        while ((tag = input.ReadTag()) != 0) {
          switch (tag) {
            case 8:
              BidsCount = input.ReadUInt32();
              break;
            case 16:
              AsksCount = input.ReadUInt32();
              break;
            case 24:
              BidsPricelevelCount = input.ReadUInt32();
              break;
            case 32:
              AsksPricelevelCount = input.ReadUInt32();
              break;
            case 82:
              bids_.AddEntriesFrom(input, _repeated_bids_codec);
              break;
            case 90:
              asks_.AddEntriesFrom(input, _repeated_asks_codec);
              break;
            default:
              _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
              break;
          }
        }
      }

      public MBOFixedBookImmutable immutable () => new MBOFixedBookImmutable(this);

    }
    #endregion

    #region core_protos

   /// <summary>
   /// Message with a repeated TradeSummary list (field 1, tag 10) and one optional TradeSummary
   /// (field 2, tag 18); for the single field, null means absent.
   /// </summary>
   public sealed class TradesSummary : IMessage<TradesSummary>,IImmutableMessage {
       private static readonly MessageParser<TradesSummary> _parser = new MessageParser<TradesSummary>(() => new TradesSummary());
       private UnknownFieldSet _unknownFields;

       [DebuggerNonUserCode]
       public static MessageParser<TradesSummary> Parser { get { return _parser; } }

       [DebuggerNonUserCode]
       public static MessageDescriptor Descriptor {
         get { return Co2Reflection.Descriptor.MessageTypes[33]; }
       }

       [DebuggerNonUserCode]
       MessageDescriptor IMessage.Descriptor {
         get { return Descriptor; }
       }

       MessageDescriptor IImmutableMessage.Descriptor {
         get { return Descriptor; }
       }

       [DebuggerNonUserCode]
       public TradesSummary() {
       }

       [DebuggerNonUserCode]
       public TradesSummary(TradesSummary other) : this() {
         tradeSummaries_ = other.tradeSummaries_.Clone();
         // Clones the single sub-message only when it is present, so the copy keeps null for an
         // absent one and never shares that instance with the source.
         lastTradeSummary_ = other.lastTradeSummary_ != null ? other.lastTradeSummary_.Clone() : null;
         _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
       }

       [DebuggerNonUserCode]
       public TradesSummary Clone() {
         return new TradesSummary(this);
       }

       public const int TradeSummariesFieldNumber = 1;
       /// <summary>
       /// (1 &lt;&lt; 3) | 2 = 10, meaning field 1 with the length-delimited wire type.
       /// </summary>
       private static readonly FieldCodec<TradeSummary> _repeated_tradeSummaries_codec = FieldCodec.ForMessage(10u, TradeSummary.Parser);
       private readonly RepeatedField<TradeSummary> tradeSummaries_ = new RepeatedField<TradeSummary>();
       [DebuggerNonUserCode]
       public RepeatedField<TradeSummary> TradeSummaries {
         get { return tradeSummaries_; }
       }

       public const int LastTradeSummaryFieldNumber = 2;
       private TradeSummary lastTradeSummary_;
       [DebuggerNonUserCode]
       public TradeSummary LastTradeSummary {
         get { return lastTradeSummary_; }
         // Assigning null marks the field absent, and WriteTo then writes nothing for it.
         set { lastTradeSummary_ = value; }
       }

       [DebuggerNonUserCode]
       public override bool Equals(object other) {
         return Equals(other as TradesSummary);
       }

       [DebuggerNonUserCode]
       public bool Equals(TradesSummary other) {
         if (ReferenceEquals(other, null)) {
           return false;
         }
         if (ReferenceEquals(other, this)) {
           return true;
         }
         if (!tradeSummaries_.Equals(other.tradeSummaries_)) return false;
         // Static Equals handles the null cases: both absent match, one absent does not, and
         // otherwise TradeSummary's own Equals decides.
         if (!Equals(LastTradeSummary, other.LastTradeSummary)) return false;
         return Equals(_unknownFields, other._unknownFields);
       }

       [DebuggerNonUserCode]
       public override int GetHashCode() {
         int hash = 1;
         hash ^= tradeSummaries_.GetHashCode();
         // The single sub-message adds to the hash only when present.
         if (lastTradeSummary_ != null) hash ^= LastTradeSummary.GetHashCode();
         if (_unknownFields != null) {
           hash ^= _unknownFields.GetHashCode();
         }
         return hash;
       }

       [DebuggerNonUserCode]
       public override string ToString() {
         return JsonFormatter.ToDiagnosticString(this);
       }

       [DebuggerNonUserCode]
       public void WriteTo(CodedOutputStream output) {
         tradeSummaries_.WriteTo(output, _repeated_tradeSummaries_codec);
         if (lastTradeSummary_ != null) {
           output.WriteRawTag(18);
           output.WriteMessage(LastTradeSummary);
         }
         if (_unknownFields != null) {
           _unknownFields.WriteTo(output);
         }
       }

       [DebuggerNonUserCode]
       public int CalculateSize() {
         int size = 0;
         size += tradeSummaries_.CalculateSize(_repeated_tradeSummaries_codec);
         if (lastTradeSummary_ != null) {
           // Tag byte plus ComputeMessageSize, which counts the length prefix as well as the
           // sub-message's bytes.
           size += 1 + CodedOutputStream.ComputeMessageSize(LastTradeSummary);
         }
         if (_unknownFields != null) {
           size += _unknownFields.CalculateSize();
         }
         return size;
       }

       [DebuggerNonUserCode]
       public void MergeFrom(TradesSummary other) {
         if (other == null) {
           return;
         }
         tradeSummaries_.Add(other.tradeSummaries_);
         if (other.lastTradeSummary_ != null) {
           if (lastTradeSummary_ == null) {
             lastTradeSummary_ = new TradeSummary();
           }
           LastTradeSummary.MergeFrom(other.LastTradeSummary);
         }
         _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
       }

       [DebuggerNonUserCode]
       public void MergeFrom(CodedInputStream input) {
         uint tag;
         while ((tag = input.ReadTag()) != 0) {
           switch (tag) {
             case 10:
               tradeSummaries_.AddEntriesFrom(input, _repeated_tradeSummaries_codec);
               break;
             case 18:
               // If the field was already read once, a second tag-18 record merges into the
               // existing instance instead of replacing it, as MergeFrom(TradesSummary) does.
               if (lastTradeSummary_ == null) {
                 lastTradeSummary_ = new TradeSummary();
               }
               input.ReadMessage(lastTradeSummary_);
               break;
             default:
               _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
               break;
           }
         }
       }

       /// <summary>
       /// Passes this instance to the TradesSummaryImmutable constructor and returns the new
       /// object.
       /// </summary>
       public TradesSummaryImmutable immutable () => new TradesSummaryImmutable(this);
   }
   #endregion core_protos
}
