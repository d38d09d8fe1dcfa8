/*
 * Holds the protobuf descriptor for the Uds command messages and implements the UdsComboLeg
 * message, a security paired with an integer quantity. The static reflection class builds one file
 * descriptor from embedded bytes and registers the CLR types UdsComboLeg, UdsCombo, UdsCoveredLeg,
 * UdsCovered and UdsTest, where UdsTest also has a oneof named Uds. UdsComboLeg finds its own
 * descriptor in that shared holder by position, so its place in the registration list matters. Its
 * writing, sizing, merging and hashing skip fields left at their defaults, as proto3 does. Unknown
 * fields read from input are kept and written back out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.cmd {

  /// <summary>Holder for reflection information generated from client/sparkcmd/Cmd/UdsCommand.proto</summary>
  public static partial class UdsCommandReflection {

    #region Descriptor
    /// <summary>File descriptor for client/sparkcmd/Cmd/UdsCommand.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    static pbr::FileDescriptor descriptor;

    static UdsCommandReflection() {
      // The descriptor is stored as Base64 text and decoded to bytes here; the property name
      // arrays registered below are matched against the fields it declares, so both must stay in
      // step.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiRjbGllbnQvc3BhcmtjbWQvQ21kL1Vkc0NvbW1hbmQucHJvdG8SC2J0cy5h",
            "cGkuY21kIjEKC1Vkc0NvbWJvTGVnEhAKCHNlY3VyaXR5GAEgASgJEhAKCHF1",
            "YW50aXR5GAIgASgFIjIKCFVkc0NvbWJvEiYKBGxlZ3MYASADKAsyGC5idHMu",
            "YXBpLmNtZC5VZHNDb21ib0xlZyI/Cg1VZHNDb3ZlcmVkTGVnEhAKCHNlY3Vy",
            "aXR5GAEgASgJEg0KBXByaWNlGAIgASgBEg0KBWRlbHRhGAMgASgBIkYKClVk",
            "c0NvdmVyZWQSDgoGb3B0aW9uGAEgASgJEigKBGxlZ3MYAiADKAsyGi5idHMu",
            "YXBpLmNtZC5VZHNDb3ZlcmVkTGVnIqkBCgdVZHNUZXN0EhMKC2Rlc2NyaXB0",
            "aW9uGAEgASgJEg8KB3N1Y2Nlc3MYAiABKAgSDAoEdXNlchgEIAEoCRIPCgdh",
            "Y2NvdW50GAUgASgJEiYKBWNvbWJvGAogASgLMhUuYnRzLmFwaS5jbWQuVWRz",
            "Q29tYm9IABIqCgdjb3ZlcmVkGAsgASgLMhcuYnRzLmFwaS5jbWQuVWRzQ292",
            "ZXJlZEgAQgUKA3Vkc0IOqgILYnRzLmFwaS5jbWRiBnByb3RvMw=="));
      // The empty dependency array means the descriptor imports no other proto files. Each
      // message's Descriptor property looks up MessageTypes by index, so the order of this list
      // has to follow the message order in the descriptor.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.cmd.UdsComboLeg), global::briribex.api.cmd.UdsComboLeg.Parser, new[]{ "Security", "Quantity" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.cmd.UdsCombo), global::briribex.api.cmd.UdsCombo.Parser, new[]{ "Legs" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.cmd.UdsCoveredLeg), global::briribex.api.cmd.UdsCoveredLeg.Parser, new[]{ "Security", "Price", "Delta" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.cmd.UdsCovered), global::briribex.api.cmd.UdsCovered.Parser, new[]{ "Option", "Legs" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.cmd.UdsTest), global::briribex.api.cmd.UdsTest.Parser, new[]{ "Description", "Success", "User", "Account", "Combo", "Covered" }, new[]{ "Uds" }, null, null)
          }));
    }
    #endregion

  }
  #region Messages
  public sealed partial class UdsComboLeg : pb::IMessage<UdsComboLeg>, IImmutableMessage {
    private static readonly pb::MessageParser<UdsComboLeg> _parser = new pb::MessageParser<UdsComboLeg>(() => new UdsComboLeg());
    public static pb::MessageParser<UdsComboLeg> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Index 0 is UdsComboLeg, the first message registered in the reflection holder.
      get { return global::briribex.api.cmd.UdsCommandReflection.Descriptor.MessageTypes[0]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Stays null until parsing meets a tag this message does not know, which is why every use
    /// checks for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    public UdsComboLegImmutable immutable() {
      return new UdsComboLegImmutable(this);
    }

    public UdsComboLeg() {
    }

    /// <summary>
    /// Strings are immutable, so sharing security_ is enough, while the unknown fields are cloned
    /// so that the copy and the source can change independently.
    /// </summary>
    public UdsComboLeg(UdsComboLeg other) : this() {
      security_ = other.security_;
      quantity_ = other.quantity_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    public UdsComboLeg Clone() {
      return new UdsComboLeg(this);
    }

    /// <summary>Field number for the "security" field.</summary>
    public const int SecurityFieldNumber = 1;
    private string security_ = "";
    /// <summary>
    ///Description
    /// </summary>
    public string Security {
      get { return security_; }
      set {
        // Null is rejected here, so Security is never null and the Length checks elsewhere cannot
        // throw.
        security_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "quantity" field.</summary>
    public const int QuantityFieldNumber = 2;
    private int quantity_;
    /// <summary>
    ///Notional trading unit/Size
    /// </summary>
    public int Quantity {
      get { return quantity_; }
      set {
        quantity_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as UdsComboLeg);
    }

    public bool Equals(UdsComboLeg other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Security != other.Security) return false;
      if (Quantity != other.Quantity) return false;
      // Two legs with equal fields still differ if they kept different unknown fields from
      // parsing.
      return Equals(_unknownFields, other._unknownFields);
    }

    public override int GetHashCode() {
      // Fields at their defaults add nothing to the hash, which keeps it consistent with Equals
      // for proto3 defaults.
      int hash = 1;
      if (Security.Length != 0) hash ^= Security.GetHashCode();
      if (Quantity != 0) hash ^= Quantity.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Security.Length != 0) {
        // Tag 10 is field 1 with wire type 2, length-delimited: (1 << 3) | 2.
        output.WriteRawTag(10);
        output.WriteString(Security);
      }
      if (Quantity != 0) {
        // Tag 16 is field 2 with wire type 0, varint: (2 << 3) | 0.
        output.WriteRawTag(16);
        output.WriteInt32(Quantity);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Security.Length != 0) {
        // One byte for the tag, plus the length prefix and the UTF-8 bytes; for example, "ABC"
        // gives 1 + (1 + 3) = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Security);
      }
      if (Quantity != 0) {
        // A quantity of 5 adds 1 + 1 = 2 bytes, while any negative quantity is written as a
        // 10-byte varint.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Quantity);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    public void MergeFrom(UdsComboLeg other) {
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so merging a leg with an empty security or a zero
      // quantity never clears the existing value.
      if (other.Security.Length != 0) {
        Security = other.Security;
      }
      if (other.Quantity != 0) {
        Quantity = other.Quantity;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. A repeated field number
      // simply overwrites the earlier value, so the last value read wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized tags are kept rather than dropped, so WriteTo can emit them again
            // unchanged.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            Security = input.ReadString();
            break;
          }
          case 16: {
            Quantity = input.ReadInt32();
            break;
          }
        }
      }
    }

  }
}

#endregion


#pragma warning restore 1591, 0612, 3021
#endregion Designer generated code
