/*
 * Describes one update to a security and reads and writes it in the Protocol Buffers binary
 * format. The update has a Security message, an ActionType of New or Del, two depth counts, a
 * signed DisplayFactor and an optional TradeReferencePrice. Security and TradeReferencePrice are
 * nested messages where null means absent. Copying clones them, merging combines them field by
 * field into an existing or newly created instance, and parsing reads into the existing one.
 * WriteTo and CalculateSize apply the same presence checks, and MergeFrom(CodedInputStream) reads
 * back what WriteTo emits.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace briribex.co2 {

  public sealed class IncrementalSecurityUpdate : pb::IMessage<IncrementalSecurityUpdate>, global::briribex.api.IImmutableMessage
  {
    /// <summary>
    /// Shared parser; its factory gives every parse a new empty update with both nested messages
    /// null.
    /// </summary>
    private static readonly pb::MessageParser<IncrementalSecurityUpdate> _parser = new pb::MessageParser<IncrementalSecurityUpdate>(() => new IncrementalSecurityUpdate());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<IncrementalSecurityUpdate> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::Reflection.MessageDescriptor Descriptor {
      // Reads entry 22 of the message types listed in Co2Reflection.Descriptor, the descriptor
      // that the JsonFormatter call in ToString walks.
      get { return global::briribex.co2.Co2Reflection.Descriptor.MessageTypes[22]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IncrementalSecurityUpdate() {
    }

    /// <summary>
    /// Nested messages are cloned rather than shared, so changing the copy's Security or
    /// TradeReferencePrice leaves the source untouched, and a null stays null. The setters used
    /// here only assign, so going through them has no other effect.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IncrementalSecurityUpdate(IncrementalSecurityUpdate other) : this() {
      Security = other.security_ != null ? other.Security.Clone() : null;
      action_ = other.action_;
      marketDepthDirect_ = other.marketDepthDirect_;
      marketDepthImplied_ = other.marketDepthImplied_;
      displayFactor_ = other.displayFactor_;
      TradeReferencePrice = other.tradeReferencePrice_ != null ? other.TradeReferencePrice.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IncrementalSecurityUpdate Clone() {
      return new IncrementalSecurityUpdate(this);
    }

    /// <summary>Field number for the "security" field.</summary>
    public const int SecurityFieldNumber = 1;
    private global::briribex.api.Security security_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.Security Security {
      get { return security_; }
      set {
        security_ = value;
      }
    }

    /// <summary>Field number for the "action" field.</summary>
    public const int ActionFieldNumber = 2;
    /// <summary>
    /// Defaults to New, whose number is 0, so New counts as absent: WriteTo leaves it out, and
    /// MergeFrom never copies it over Del. Merging an update holding New into one holding Del keeps
    /// Del.
    /// </summary>
    private global::briribex.co2.IncrementalSecurityUpdate.Types.ActionType action_ = global::briribex.co2.IncrementalSecurityUpdate.Types.ActionType.New;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.co2.IncrementalSecurityUpdate.Types.ActionType Action {
      get { return action_; }
      set {
        action_ = value;
      }
    }

    /// <summary>Field number for the "market_depth_direct" field.</summary>
    public const int MarketDepthDirectFieldNumber = 3;
    private uint marketDepthDirect_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MarketDepthDirect {
      get { return marketDepthDirect_; }
      set {
        marketDepthDirect_ = value;
      }
    }

    /// <summary>Field number for the "market_depth_implied" field.</summary>
    public const int MarketDepthImpliedFieldNumber = 4;
    private uint marketDepthImplied_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MarketDepthImplied {
      get { return marketDepthImplied_; }
      set {
        marketDepthImplied_ = value;
      }
    }

    /// <summary>Field number for the "display_factor" field.</summary>
    public const int DisplayFactorFieldNumber = 5;
    /// <summary>
    /// Signed and written with WriteInt32, so a negative value is sign-extended to a 10-byte
    /// varint: -1 costs 1 tag byte plus 10.
    /// </summary>
    private int displayFactor_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DisplayFactor {
      get { return displayFactor_; }
      set {
        displayFactor_ = value;
      }
    }

    /// <summary>Field number for the "trade_reference_price" field.</summary>
    public const int TradeReferencePriceFieldNumber = 6;
    /// <summary>
    /// Null until it is set, read or merged. The getter does not create an instance, so callers
    /// must check for null before reading its fields.
    /// </summary>
    private global::briribex.co2.PriceMessage tradeReferencePrice_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.co2.PriceMessage TradeReferencePrice {
      get { return tradeReferencePrice_; }
      set {
        tradeReferencePrice_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as IncrementalSecurityUpdate);
    }

    /// <summary>
    /// object.Equals handles null sub-messages: two nulls are equal, a null and a set message are
    /// not, and two set messages compare by their own Equals.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(IncrementalSecurityUpdate other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Security, other.Security)) return false;
      if (Action != other.Action) return false;
      if (MarketDepthDirect != other.MarketDepthDirect) return false;
      if (MarketDepthImplied != other.MarketDepthImplied) return false;
      if (DisplayFactor != other.DisplayFactor) return false;
      if (!object.Equals(TradeReferencePrice, other.TradeReferencePrice)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Only present fields contribute, matching WriteTo's checks. Action is tested by its number,
    /// so Del (2) adds to the hash and New (0) does not.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (security_ != null) hash ^= Security.GetHashCode();
      if (Action != 0) hash ^= Action.GetHashCode();
      if (MarketDepthDirect != 0) hash ^= MarketDepthDirect.GetHashCode();
      if (MarketDepthImplied != 0) hash ^= MarketDepthImplied.GetHashCode();
      if (DisplayFactor != 0) hash ^= DisplayFactor.GetHashCode();
      if (tradeReferencePrice_ != null) hash ^= TradeReferencePrice.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Each tag is the field number times 8 plus the wire type. Tags 10 and 50 are fields 1 and 6
    /// as length-delimited messages, and 16 to 40 are fields 2 to 5 as varints. A nested message
    /// that is set but empty is still written, as its tag followed by a length of 0.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (security_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Security);
      }
      if (Action != 0) {
        output.WriteRawTag(16);
        output.WriteEnum((int) Action);
      }
      if (MarketDepthDirect != 0) {
        output.WriteRawTag(24);
        output.WriteUInt32(MarketDepthDirect);
      }
      if (MarketDepthImplied != 0) {
        output.WriteRawTag(32);
        output.WriteUInt32(MarketDepthImplied);
      }
      if (DisplayFactor != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(DisplayFactor);
      }
      if (tradeReferencePrice_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(TradeReferencePrice);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Counts 1 byte per tag, since every tag here is below 128. For a nested message,
    /// ComputeMessageSize adds the length prefix to the message's own size, so an empty Security
    /// costs 1 + 1 = 2 bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (security_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Security);
      }
      if (Action != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Action);
      }
      if (MarketDepthDirect != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(MarketDepthDirect);
      }
      if (MarketDepthImplied != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(MarketDepthImplied);
      }
      if (DisplayFactor != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DisplayFactor);
      }
      if (tradeReferencePrice_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TradeReferencePrice);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Scalars and Action follow the zero rule: only non-zero values overwrite. A present nested
    /// message is merged into this one's, after creating an empty one when none is set. So fields
    /// the incoming Security leaves at zero keep this instance's values instead of being cleared.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(IncrementalSecurityUpdate other) {
      if (other == null) {
        return;
      }
      if (other.security_ != null) {
        if (security_ == null) {
          security_ = new global::briribex.api.Security();
        }
        Security.MergeFrom(other.Security);
      }
      if (other.Action != 0) {
        Action = other.Action;
      }
      if (other.MarketDepthDirect != 0) {
        MarketDepthDirect = other.MarketDepthDirect;
      }
      if (other.MarketDepthImplied != 0) {
        MarketDepthImplied = other.MarketDepthImplied;
      }
      if (other.DisplayFactor != 0) {
        DisplayFactor = other.DisplayFactor;
      }
      if (other.tradeReferencePrice_ != null) {
        if (tradeReferencePrice_ == null) {
          tradeReferencePrice_ = new global::briribex.co2.PriceMessage();
        }
        TradeReferencePrice.MergeFrom(other.TradeReferencePrice);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0. Tags 10 and 50 read into the existing nested instance,
    /// creating it on first sight, so a nested message that appears twice in the input ends up as
    /// the merge of both. Unhandled tags go to _unknownFields.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            if (security_ == null) {
              security_ = new global::briribex.api.Security();
            }
            input.ReadMessage(security_);
            break;
          }
          case 16: {
            // The number read is cast straight to ActionType, so a value with no named member,
            // such as 1, is kept as that number. WriteTo then writes it back out, since it is not
            // 0.
            action_ = (global::briribex.co2.IncrementalSecurityUpdate.Types.ActionType) input.ReadEnum();
            break;
          }
          case 24: {
            MarketDepthDirect = input.ReadUInt32();
            break;
          }
          case 32: {
            MarketDepthImplied = input.ReadUInt32();
            break;
          }
          case 40: {
            DisplayFactor = input.ReadInt32();
            break;
          }
          case 50: {
            if (tradeReferencePrice_ == null) {
              tradeReferencePrice_ = new global::briribex.co2.PriceMessage();
            }
            input.ReadMessage(tradeReferencePrice_);
            break;
          }
        }
      }
    }

    pb::Reflection.MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }
    /// <summary>
    /// Every call constructs a new IncrementalSecurityUpdateImmutable from this instance.
    /// </summary>
    public IncrementalSecurityUpdateImmutable immutable()
    {
      return new IncrementalSecurityUpdateImmutable(this);
    }
    #region Nested types
    /// <summary>Container for nested types declared in the IncrementalSecurityUpdate message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// Numbered 0 and 2 with nothing at 1. Because 0 is the default, an update whose input lacks
      /// the action field reads as New.
      /// </summary>
      public enum ActionType {
        [pbr::OriginalName("NEW")] New = 0,
        [pbr::OriginalName("DEL")] Del = 2,
      }

    }
    #endregion

  }

}
