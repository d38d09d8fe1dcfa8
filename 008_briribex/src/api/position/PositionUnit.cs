/*
 * Defines a protocol buffers message for one position record: a record id, an account name and id,
 * a security id, eight doubles split into Sod and Day groups of long and short quantities and
 * average prices, and six optional nested PositionEntry messages. WriteTo and CalculateSize encode
 * only fields that differ from their defaults. The stream MergeFrom decodes the same tags and
 * keeps any unrecognised field in _unknownFields, so it is written out again. The
 * message-to-message MergeFrom overlays another instance's non-default values. Clone, Equals,
 * GetHashCode, WriteTo, CalculateSize and both MergeFrom overloads all walk the same field list,
 * so a field added to one must be added to all of them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace briribex.api.position {

  public sealed class PositionUnit : pb::IMessage<PositionUnit>, IImmutableMessage {
    /// <summary>
    /// Shared parser whose factory returns an empty instance for the stream MergeFrom to fill, so
    /// every parsed message starts from all-default fields.
    /// </summary>
    private static readonly pb::MessageParser<PositionUnit> _parser = new pb::MessageParser<PositionUnit>(() => new PositionUnit());
    /// <summary>
    /// Stays null until the stream MergeFrom meets a tag it does not recognise. It is then carried
    /// through cloning, equality, hashing, sizing and writing, so unrecognised data survives a
    /// read-then-write round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PositionUnit> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 selects this message from the generated file descriptor's message list, which
      // follows declaration order, so reordering messages in the schema changes which entry this
      // must name.
      get { return global::briribex.api.position.PositionServiceReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PositionUnit() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PositionUnit(PositionUnit other) : this() {
      // Numbers and the string are copied by assignment, which is enough because .NET strings are
      // immutable.
      recordId_ = other.recordId_;
      account_ = other.account_;
      accountId_ = other.accountId_;
      securityId_ = other.securityId_;
      sodLongPos_ = other.sodLongPos_;
      sodLongAvgPrice_ = other.sodLongAvgPrice_;
      sodShortPos_ = other.sodShortPos_;
      sodShortAvgPrice_ = other.sodShortAvgPrice_;
      dayLongPos_ = other.dayLongPos_;
      dayLongAvgPrice_ = other.dayLongAvgPrice_;
      dayShortPos_ = other.dayShortPos_;
      dayShortAvgPrice_ = other.dayShortAvgPrice_;
      // Nested messages are deep-cloned so that editing the copy's entries leaves the original
      // untouched. A null source stays null, keeping the field absent rather than present but
      // empty, which matters to WriteTo and Equals.
      sod_ = other.sod_ != null ? other.sod_.Clone() : null;
      day_ = other.day_ != null ? other.day_.Clone() : null;
      rawDay_ = other.rawDay_ != null ? other.rawDay_.Clone() : null;
      local_ = other.local_ != null ? other.local_.Clone() : null;
      adminSod_ = other.adminSod_ != null ? other.adminSod_.Clone() : null;
      adminDay_ = other.adminDay_ != null ? other.adminDay_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PositionUnit Clone() {
      return new PositionUnit(this);
    }

    /// <summary>
    /// Each FieldNumber constant is the schema field number. Shifted left by three and combined
    /// with the wire type, it gives the tag that WriteTo emits and the stream MergeFrom matches.
    /// </summary>
    public const int RecordIdFieldNumber = 1;
    private int recordId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RecordId {
      get { return recordId_; }
      set {
        recordId_ = value;
      }
    }

    public const int AccountFieldNumber = 10;
    private string account_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Account {
      get { return account_; }
      set {
        // A null value throws ArgumentNullException. The empty string is this field's default and
        // means "not set", so it is never written.
        account_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int AccountIdFieldNumber = 15;
    private uint accountId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint AccountId {
      get { return accountId_; }
      set {
        accountId_ = value;
      }
    }

    public const int SecurityIdFieldNumber = 20;
    private uint securityId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint SecurityId {
      get { return securityId_; }
      set {
        securityId_ = value;
      }
    }

    public const int SodLongPosFieldNumber = 30;
    private double sodLongPos_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double SodLongPos {
      get { return sodLongPos_; }
      set {
        sodLongPos_ = value;
      }
    }

    public const int SodLongAvgPriceFieldNumber = 40;
    private double sodLongAvgPrice_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double SodLongAvgPrice {
      get { return sodLongAvgPrice_; }
      set {
        sodLongAvgPrice_ = value;
      }
    }

    public const int SodShortPosFieldNumber = 50;
    private double sodShortPos_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double SodShortPos {
      get { return sodShortPos_; }
      set {
        sodShortPos_ = value;
      }
    }

    public const int SodShortAvgPriceFieldNumber = 60;
    private double sodShortAvgPrice_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double SodShortAvgPrice {
      get { return sodShortAvgPrice_; }
      set {
        sodShortAvgPrice_ = value;
      }
    }

    public const int DayLongPosFieldNumber = 70;
    private double dayLongPos_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double DayLongPos {
      get { return dayLongPos_; }
      set {
        dayLongPos_ = value;
      }
    }

    public const int DayLongAvgPriceFieldNumber = 80;
    private double dayLongAvgPrice_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double DayLongAvgPrice {
      get { return dayLongAvgPrice_; }
      set {
        dayLongAvgPrice_ = value;
      }
    }

    public const int DayShortPosFieldNumber = 90;
    private double dayShortPos_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double DayShortPos {
      get { return dayShortPos_; }
      set {
        dayShortPos_ = value;
      }
    }

    public const int DayShortAvgPriceFieldNumber = 100;
    private double dayShortAvgPrice_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double DayShortAvgPrice {
      get { return dayShortAvgPrice_; }
      set {
        dayShortAvgPrice_ = value;
      }
    }

    public const int SodFieldNumber = 110;
    /// <summary>
    /// A null reference means the field is absent. The setter accepts null, so assigning null
    /// clears the entry, and it stores the given instance without copying it.
    /// </summary>
    private global::briribex.api.position.PositionEntry sod_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.position.PositionEntry Sod {
      get { return sod_; }
      set {
        sod_ = value;
      }
    }

    public const int DayFieldNumber = 120;
    private global::briribex.api.position.PositionEntry day_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.position.PositionEntry Day {
      get { return day_; }
      set {
        day_ = value;
      }
    }

    public const int RawDayFieldNumber = 125;
    private global::briribex.api.position.PositionEntry rawDay_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.position.PositionEntry RawDay {
      get { return rawDay_; }
      set {
        rawDay_ = value;
      }
    }

    public const int LocalFieldNumber = 130;
    private global::briribex.api.position.PositionEntry local_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.position.PositionEntry Local {
      get { return local_; }
      set {
        local_ = value;
      }
    }

    public const int AdminSodFieldNumber = 140;
    private global::briribex.api.position.PositionEntry adminSod_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.position.PositionEntry AdminSod {
      get { return adminSod_; }
      set {
        adminSod_ = value;
      }
    }

    public const int AdminDayFieldNumber = 150;
    private global::briribex.api.position.PositionEntry adminDay_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.position.PositionEntry AdminDay {
      get { return adminDay_; }
      set {
        adminDay_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as PositionUnit);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(PositionUnit other) {
      // A null argument is never equal, and the same reference is always equal without comparing
      // fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (RecordId != other.RecordId) return false;
      if (Account != other.Account) return false;
      if (AccountId != other.AccountId) return false;
      if (SecurityId != other.SecurityId) return false;
      // Doubles are compared by their bit patterns, not with ==. For example, two identical NaN
      // values count as equal, while 0.0 and -0.0 count as different.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(SodLongPos, other.SodLongPos)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(SodLongAvgPrice, other.SodLongAvgPrice)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(SodShortPos, other.SodShortPos)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(SodShortAvgPrice, other.SodShortAvgPrice)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(DayLongPos, other.DayLongPos)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(DayLongAvgPrice, other.DayLongAvgPrice)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(DayShortPos, other.DayShortPos)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(DayShortAvgPrice, other.DayShortAvgPrice)) return false;
      // object.Equals treats two nulls as equal. An absent entry and a present but empty
      // PositionEntry are therefore not equal.
      if (!object.Equals(Sod, other.Sod)) return false;
      if (!object.Equals(Day, other.Day)) return false;
      if (!object.Equals(RawDay, other.RawDay)) return false;
      if (!object.Equals(Local, other.Local)) return false;
      if (!object.Equals(AdminSod, other.AdminSod)) return false;
      if (!object.Equals(AdminDay, other.AdminDay)) return false;
      // Unknown fields also take part, so two messages that differ only in unrecognised data are
      // unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Each non-default field's hash is XORed into a seed of 1. Fields still at their default add
      // nothing, so default-valued fields do not affect the result.
      int hash = 1;
      if (RecordId != 0) hash ^= RecordId.GetHashCode();
      if (Account.Length != 0) hash ^= Account.GetHashCode();
      if (AccountId != 0) hash ^= AccountId.GetHashCode();
      if (SecurityId != 0) hash ^= SecurityId.GetHashCode();
      // Since -0.0 compares equal to 0D, a negative zero is skipped here just like an unset value.
      if (SodLongPos != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(SodLongPos);
      if (SodLongAvgPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(SodLongAvgPrice);
      if (SodShortPos != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(SodShortPos);
      if (SodShortAvgPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(SodShortAvgPrice);
      if (DayLongPos != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(DayLongPos);
      if (DayLongAvgPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(DayLongAvgPrice);
      if (DayShortPos != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(DayShortPos);
      if (DayShortAvgPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(DayShortAvgPrice);
      if (sod_ != null) hash ^= Sod.GetHashCode();
      if (day_ != null) hash ^= Day.GetHashCode();
      if (rawDay_ != null) hash ^= RawDay.GetHashCode();
      if (local_ != null) hash ^= Local.GetHashCode();
      if (adminSod_ != null) hash ^= AdminSod.GetHashCode();
      if (adminDay_ != null) hash ^= AdminDay.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as diagnostic JSON through the library formatter.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field number. Each one is skipped while it holds its
      // default, which keeps default-only messages empty on the wire.
      if (RecordId != 0) {
        // Tag 8 is field 1 shifted left by three with wire type 0 (varint).
        output.WriteRawTag(8);
        output.WriteInt32(RecordId);
      }
      if (Account.Length != 0) {
        // Tag 82 is field 10 shifted left by three (80) plus wire type 2 (length-delimited).
        output.WriteRawTag(82);
        output.WriteString(Account);
      }
      if (AccountId != 0) {
        output.WriteRawTag(120);
        output.WriteUInt32(AccountId);
      }
      if (SecurityId != 0) {
        // The tag for field 20 as a varint is 160, which needs two bytes: 160 mod 128 is 32, plus
        // the continuation bit gives 160, and 160 divided by 128 gives 1.
        output.WriteRawTag(160, 1);
        output.WriteUInt32(SecurityId);
      }
      if (SodLongPos != 0D) {
        // Field 30 with wire type 1 (fixed 64-bit) gives tag 241, encoded as bytes 241 and 1. A
        // -0.0 value fails the != 0D test, so it is not written and reads back as 0.
        output.WriteRawTag(241, 1);
        output.WriteDouble(SodLongPos);
      }
      if (SodLongAvgPrice != 0D) {
        output.WriteRawTag(193, 2);
        output.WriteDouble(SodLongAvgPrice);
      }
      if (SodShortPos != 0D) {
        output.WriteRawTag(145, 3);
        output.WriteDouble(SodShortPos);
      }
      if (SodShortAvgPrice != 0D) {
        output.WriteRawTag(225, 3);
        output.WriteDouble(SodShortAvgPrice);
      }
      if (DayLongPos != 0D) {
        output.WriteRawTag(177, 4);
        output.WriteDouble(DayLongPos);
      }
      if (DayLongAvgPrice != 0D) {
        output.WriteRawTag(129, 5);
        output.WriteDouble(DayLongAvgPrice);
      }
      if (DayShortPos != 0D) {
        output.WriteRawTag(209, 5);
        output.WriteDouble(DayShortPos);
      }
      if (DayShortAvgPrice != 0D) {
        output.WriteRawTag(161, 6);
        output.WriteDouble(DayShortAvgPrice);
      }
      if (sod_ != null) {
        // Field 110 with wire type 2 gives tag 882. Encoded as a varint, 882 mod 128 is 114, plus
        // the continuation bit gives 242, and 882 divided by 128 gives 6.
        output.WriteRawTag(242, 6);
        output.WriteMessage(Sod);
      }
      if (day_ != null) {
        output.WriteRawTag(194, 7);
        output.WriteMessage(Day);
      }
      if (rawDay_ != null) {
        output.WriteRawTag(234, 7);
        output.WriteMessage(RawDay);
      }
      if (local_ != null) {
        output.WriteRawTag(146, 8);
        output.WriteMessage(Local);
      }
      if (adminSod_ != null) {
        output.WriteRawTag(226, 8);
        output.WriteMessage(AdminSod);
      }
      if (adminDay_ != null) {
        output.WriteRawTag(178, 9);
        output.WriteMessage(AdminDay);
      }
      if (_unknownFields != null) {
        // Unknown fields are appended after all known ones, in the form in which they were read.
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must count exactly the bytes WriteTo emits, using the same skip conditions, because the
      // size is used for length prefixes and buffer sizing.
      int size = 0;
      if (RecordId != 0) {
        // One tag byte, because field numbers below 16 fit in a one-byte varint tag, plus the
        // varint size of the value.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RecordId);
      }
      if (Account.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Account);
      }
      if (AccountId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(AccountId);
      }
      if (SecurityId != 0) {
        // Two tag bytes from here on, because field numbers 16 to 2047 need a two-byte varint tag.
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(SecurityId);
      }
      if (SodLongPos != 0D) {
        // A double is always 8 fixed bytes, so each present double costs 2 + 8 = 10 bytes.
        size += 2 + 8;
      }
      if (SodLongAvgPrice != 0D) {
        size += 2 + 8;
      }
      if (SodShortPos != 0D) {
        size += 2 + 8;
      }
      if (SodShortAvgPrice != 0D) {
        size += 2 + 8;
      }
      if (DayLongPos != 0D) {
        size += 2 + 8;
      }
      if (DayLongAvgPrice != 0D) {
        size += 2 + 8;
      }
      if (DayShortPos != 0D) {
        size += 2 + 8;
      }
      if (DayShortAvgPrice != 0D) {
        size += 2 + 8;
      }
      if (sod_ != null) {
        // ComputeMessageSize covers the nested message's length prefix and its body, so only the
        // two tag bytes are added here.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Sod);
      }
      if (day_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Day);
      }
      if (rawDay_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(RawDay);
      }
      if (local_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Local);
      }
      if (adminSod_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AdminSod);
      }
      if (adminDay_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AdminDay);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(PositionUnit other) {
      // Merging from null leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite. Merging from a message whose RecordId is 0 therefore
      // cannot reset this one to 0, and the same holds for the empty Account and for zero doubles.
      if (other.RecordId != 0) {
        RecordId = other.RecordId;
      }
      if (other.Account.Length != 0) {
        Account = other.Account;
      }
      if (other.AccountId != 0) {
        AccountId = other.AccountId;
      }
      if (other.SecurityId != 0) {
        SecurityId = other.SecurityId;
      }
      if (other.SodLongPos != 0D) {
        SodLongPos = other.SodLongPos;
      }
      if (other.SodLongAvgPrice != 0D) {
        SodLongAvgPrice = other.SodLongAvgPrice;
      }
      if (other.SodShortPos != 0D) {
        SodShortPos = other.SodShortPos;
      }
      if (other.SodShortAvgPrice != 0D) {
        SodShortAvgPrice = other.SodShortAvgPrice;
      }
      if (other.DayLongPos != 0D) {
        DayLongPos = other.DayLongPos;
      }
      if (other.DayLongAvgPrice != 0D) {
        DayLongAvgPrice = other.DayLongAvgPrice;
      }
      if (other.DayShortPos != 0D) {
        DayShortPos = other.DayShortPos;
      }
      if (other.DayShortAvgPrice != 0D) {
        DayShortAvgPrice = other.DayShortAvgPrice;
      }
      // Nested entries are merged recursively rather than replaced. A missing local entry is first
      // created empty, so a field set only in this message's entry survives the merge.
      if (other.sod_ != null) {
        if (sod_ == null) {
          sod_ = new global::briribex.api.position.PositionEntry();
        }
        Sod.MergeFrom(other.Sod);
      }
      if (other.day_ != null) {
        if (day_ == null) {
          day_ = new global::briribex.api.position.PositionEntry();
        }
        Day.MergeFrom(other.Day);
      }
      if (other.rawDay_ != null) {
        if (rawDay_ == null) {
          rawDay_ = new global::briribex.api.position.PositionEntry();
        }
        RawDay.MergeFrom(other.RawDay);
      }
      if (other.local_ != null) {
        if (local_ == null) {
          local_ = new global::briribex.api.position.PositionEntry();
        }
        Local.MergeFrom(other.Local);
      }
      if (other.adminSod_ != null) {
        if (adminSod_ == null) {
          adminSod_ = new global::briribex.api.position.PositionEntry();
        }
        AdminSod.MergeFrom(other.AdminSod);
      }
      if (other.adminDay_ != null) {
        if (adminDay_ == null) {
          adminDay_ = new global::briribex.api.position.PositionEntry();
        }
        AdminDay.MergeFrom(other.AdminDay);
      }
      // Unknown fields from both messages are combined instead of one replacing the other.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads tags until ReadTag returns 0, which marks the end of the input or of the enclosing
      // length-delimited message.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed below is stored as an unknown field. This includes a known field
            // number that arrives with a different wire type, because its tag value then differs.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            RecordId = input.ReadInt32();
            break;
          }
          case 82: {
            // When a field appears more than once in the input, each read overwrites the last, so
            // the final occurrence wins.
            Account = input.ReadString();
            break;
          }
          case 120: {
            AccountId = input.ReadUInt32();
            break;
          }
          case 160: {
            SecurityId = input.ReadUInt32();
            break;
          }
          // Cases match the whole decoded tag value. Here 241 is (30 << 3) | 1, whereas WriteTo
          // emits the same value as its varint bytes 241 and 1.
          case 241: {
            SodLongPos = input.ReadDouble();
            break;
          }
          // 321 is field 40 shifted left by three (320) plus wire type 1.
          case 321: {
            SodLongAvgPrice = input.ReadDouble();
            break;
          }
          case 401: {
            SodShortPos = input.ReadDouble();
            break;
          }
          case 481: {
            SodShortAvgPrice = input.ReadDouble();
            break;
          }
          case 561: {
            DayLongPos = input.ReadDouble();
            break;
          }
          case 641: {
            DayLongAvgPrice = input.ReadDouble();
            break;
          }
          case 721: {
            DayShortPos = input.ReadDouble();
            break;
          }
          case 801: {
            DayShortAvgPrice = input.ReadDouble();
            break;
          }
          // 882 is (110 << 3) | 2. ReadMessage reads into the existing instance, so repeated
          // occurrences of the field merge into one entry rather than replacing it.
          case 882: {
            if (sod_ == null) {
              sod_ = new global::briribex.api.position.PositionEntry();
            }
            input.ReadMessage(sod_);
            break;
          }
          case 962: {
            if (day_ == null) {
              day_ = new global::briribex.api.position.PositionEntry();
            }
            input.ReadMessage(day_);
            break;
          }
          case 1002: {
            if (rawDay_ == null) {
              rawDay_ = new global::briribex.api.position.PositionEntry();
            }
            input.ReadMessage(rawDay_);
            break;
          }
          case 1042: {
            if (local_ == null) {
              local_ = new global::briribex.api.position.PositionEntry();
            }
            input.ReadMessage(local_);
            break;
          }
          case 1122: {
            if (adminSod_ == null) {
              adminSod_ = new global::briribex.api.position.PositionEntry();
            }
            input.ReadMessage(adminSod_);
            break;
          }
          case 1202: {
            if (adminDay_ == null) {
              adminDay_ = new global::briribex.api.position.PositionEntry();
            }
            input.ReadMessage(adminDay_);
            break;
          }
        }
      }
    }
    /// <summary>
    /// Explicit implementation returning the same static descriptor as the public property.
    /// </summary>
    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get {
        return Descriptor;
      }
    }

    /// <summary>
    /// Returns a new PositionUnitImmutable built from this instance.
    /// </summary>
    public PositionUnitImmutable immutable() {
      return new PositionUnitImmutable(this);
    }
  }
}

#endregion Designer generated code
