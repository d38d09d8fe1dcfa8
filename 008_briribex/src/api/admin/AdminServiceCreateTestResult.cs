/*
 * Holds the result of a create-test operation as a protobuf message: a text message, a test user's
 * name, id and created flag, and a test account's name, id and created flag. Fields follow proto3
 * defaults, so an empty string, zero or false counts as unset. WriteTo and CalculateSize skip such
 * fields, GetHashCode leaves them out, and MergeFrom never copies them over a set value. WriteTo
 * and CalculateSize must walk the same fields with the same tag sizes so the computed size matches
 * the bytes written. MergeFrom(CodedInputStream) reverses WriteTo, and it keeps any tag it does
 * not know in _unknownFields so WriteTo can emit it again.
 */
using pb = global::Google.Protobuf;
using Google.Protobuf.Reflection;

namespace briribex.api.admin
{
  public sealed class AdminServiceCreateTestResult : pb::IMessage<AdminServiceCreateTestResult>, IImmutableMessage
  {
    /// <summary>
    /// Shared parser whose factory builds an empty instance for MergeFrom to fill.
    /// </summary>
    private static readonly pb::MessageParser<AdminServiceCreateTestResult> _parser = new pb::MessageParser<AdminServiceCreateTestResult>(() => new AdminServiceCreateTestResult());
    /// <summary>
    /// Holds data read from input that matches no case in MergeFrom(CodedInputStream). It stays
    /// null until such data arrives, which is why every use checks for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AdminServiceCreateTestResult> Parser {
      get { return _parser; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::Reflection.MessageDescriptor Descriptor {
      get { return AdminServiceReflection.Descriptor.MessageTypes[TestUserIdFieldNumber]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AdminServiceCreateTestResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AdminServiceCreateTestResult(AdminServiceCreateTestResult other) : this() {
      msg_ = other.msg_;
      testUserName_ = other.testUserName_;
      testUserId_ = other.testUserId_;
      testUserCreated_ = other.testUserCreated_;
      testAccountName_ = other.testAccountName_;
      testAccountId_ = other.testAccountId_;
      testAccountCreated_ = other.testAccountCreated_;
      // The unknown-field set is cloned rather than shared, so merging into the copy leaves the
      // original's set untouched.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AdminServiceCreateTestResult Clone() {
      return new AdminServiceCreateTestResult(this);
    }

    /// <summary>Field number for the "msg" field.</summary>
    public const int MsgFieldNumber = 10;
    private string msg_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Msg {
      get { return msg_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, so the string fields are never null
        // and the Length tests elsewhere need no null guard.
        msg_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "test_user_name" field.</summary>
    public const int TestUserNameFieldNumber = 20;
    private string testUserName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TestUserName {
      get { return testUserName_; }
      set {
        testUserName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "test_user_id" field.</summary>
    public const int TestUserIdFieldNumber = 30;
    private uint testUserId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint TestUserId {
      get { return testUserId_; }
      set {
        testUserId_ = value;
      }
    }

    /// <summary>Field number for the "test_user_created" field.</summary>
    public const int TestUserCreatedFieldNumber = 35;
    private bool testUserCreated_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool TestUserCreated {
      get { return testUserCreated_; }
      set {
        testUserCreated_ = value;
      }
    }

    /// <summary>Field number for the "test_account_name" field.</summary>
    public const int TestAccountNameFieldNumber = 40;
    private string testAccountName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TestAccountName {
      get { return testAccountName_; }
      set {
        testAccountName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "test_account_id" field.</summary>
    public const int TestAccountIdFieldNumber = 50;
    private uint testAccountId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint TestAccountId {
      get { return testAccountId_; }
      set {
        testAccountId_ = value;
      }
    }

    /// <summary>Field number for the "test_account_created" field.</summary>
    public const int TestAccountCreatedFieldNumber = 55;
    private bool testAccountCreated_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool TestAccountCreated {
      get { return testAccountCreated_; }
      set {
        testAccountCreated_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The "as" cast yields null for any other type, so such arguments compare false through the
      // null check below.
      return Equals(other as AdminServiceCreateTestResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AdminServiceCreateTestResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Msg != other.Msg) return false;
      if (TestUserName != other.TestUserName) return false;
      if (TestUserId != other.TestUserId) return false;
      if (TestUserCreated != other.TestUserCreated) return false;
      if (TestAccountName != other.TestAccountName) return false;
      if (TestAccountId != other.TestAccountId) return false;
      if (TestAccountCreated != other.TestAccountCreated) return false;
      // Two messages with equal known fields still differ if they carried different unrecognized
      // data.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Default-valued fields add nothing, so a message with all defaults and no unknown fields
      // hashes to 1. Equal messages get equal hashes because the same values feed both methods.
      int hash = 1;
      if (Msg.Length != 0) hash ^= Msg.GetHashCode();
      if (TestUserName.Length != 0) hash ^= TestUserName.GetHashCode();
      if (TestUserId != 0) hash ^= TestUserId.GetHashCode();
      if (TestUserCreated != false) hash ^= TestUserCreated.GetHashCode();
      if (TestAccountName.Length != 0) hash ^= TestAccountName.GetHashCode();
      if (TestAccountId != 0) hash ^= TestAccountId.GetHashCode();
      if (TestAccountCreated != false) hash ^= TestAccountCreated.GetHashCode();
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
      if (Msg.Length != 0) {
        // A tag is the field number shifted left three bits plus the wire type. Field 10 with wire
        // type 2 (length-delimited) gives 10*8+2 = 82, which fits in one varint byte.
        output.WriteRawTag(82);
        output.WriteString(Msg);
      }
      if (TestUserName.Length != 0) {
        // Tags above 127 take two varint bytes. Field 20 gives 20*8+2 = 162, written as its low
        // seven bits 34 with the high bit set (162), followed by 162 >> 7 = 1.
        output.WriteRawTag(162, 1);
        output.WriteString(TestUserName);
      }
      if (TestUserId != 0) {
        // Field 30 with wire type 0 (varint) gives 30*8 = 240, encoded as 240, 1.
        output.WriteRawTag(240, 1);
        output.WriteUInt32(TestUserId);
      }
      if (TestUserCreated != false) {
        // Field 35 as a varint gives 280 = 2*128 + 24, so the bytes are 24|128 = 152 and then 2.
        output.WriteRawTag(152, 2);
        output.WriteBool(TestUserCreated);
      }
      if (TestAccountName.Length != 0) {
        // Field 40 length-delimited gives 322 = 2*128 + 66, which is encoded as 194, 2.
        output.WriteRawTag(194, 2);
        output.WriteString(TestAccountName);
      }
      if (TestAccountId != 0) {
        // Field 50 as a varint gives 400 = 3*128 + 16, which is encoded as 144, 3.
        output.WriteRawTag(144, 3);
        output.WriteUInt32(TestAccountId);
      }
      if (TestAccountCreated != false) {
        // Field 55 as a varint gives 440 = 3*128 + 56, which is encoded as 184, 3.
        output.WriteRawTag(184, 3);
        output.WriteBool(TestAccountCreated);
      }
      // Unknown fields are written last, after the known fields in field-number order.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each term is the tag bytes plus the payload: one tag byte for field 10 and two for every
      // other field, matching the WriteRawTag calls in WriteTo.
      int size = 0;
      if (Msg.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Msg);
      }
      if (TestUserName.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(TestUserName);
      }
      if (TestUserId != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(TestUserId);
      }
      if (TestUserCreated != false) {
        // A bool always encodes as one varint byte, so its size is fixed at two tag bytes plus
        // one.
        size += 2 + 1;
      }
      if (TestAccountName.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(TestAccountName);
      }
      if (TestAccountId != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(TestAccountId);
      }
      if (TestAccountCreated != false) {
        size += 2 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AdminServiceCreateTestResult other) {
      // A null source is ignored rather than thrown on.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a merge cannot reset a field to empty, zero or
      // false. In that case the target keeps its own value.
      if (other.Msg.Length != 0) {
        Msg = other.Msg;
      }
      if (other.TestUserName.Length != 0) {
        TestUserName = other.TestUserName;
      }
      if (other.TestUserId != 0) {
        TestUserId = other.TestUserId;
      }
      if (other.TestUserCreated != false) {
        TestUserCreated = other.TestUserCreated;
      }
      if (other.TestAccountName.Length != 0) {
        TestAccountName = other.TestAccountName;
      }
      if (other.TestAccountId != 0) {
        TestAccountId = other.TestAccountId;
      }
      if (other.TestAccountCreated != false) {
        TestAccountCreated = other.TestAccountCreated;
      }
      // Unknown fields from both messages are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        // Each case matches the whole tag, meaning field number and wire type together. A known
        // field number that arrives with another wire type falls to default and is kept as
        // unknown. A field seen twice keeps the last value read.
        switch (tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // Case values are the decoded tags that WriteTo emits as raw bytes: 162,1 reads back as
          // 162, 152,2 as 280, and so on.
          case 82: {
            Msg = input.ReadString();
            break;
          }
          case 162: {
            TestUserName = input.ReadString();
            break;
          }
          case 240: {
            TestUserId = input.ReadUInt32();
            break;
          }
          case 280: {
            TestUserCreated = input.ReadBool();
            break;
          }
          case 322: {
            TestAccountName = input.ReadString();
            break;
          }
          case 400: {
            TestAccountId = input.ReadUInt32();
            break;
          }
          case 440: {
            TestAccountCreated = input.ReadBool();
            break;
          }
        }
      }
    }

    /// <summary>
    /// Explicit IImmutableMessage implementation that returns the same static descriptor.
    /// </summary>
    pb::Reflection.MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Passes this instance to the AdminServiceCreateTestResultImmutable constructor; that type
    /// decides what it keeps.
    /// </summary>
    public AdminServiceCreateTestResultImmutable immutable() {
      return new AdminServiceCreateTestResultImmutable(this);
    }
  }
}
