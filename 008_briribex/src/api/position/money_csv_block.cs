/*
 * Builds the reflection descriptor for the position service, defines the single-string
 * Money_CSVBlock message with a read-only struct wrapper, and declares the MoneyFileService client
 * and server bases. On the client, a Money_CSVBlock (mutable or wrapped) is sent over a
 * ClientChannel as method 0 and a Money_ParseResult comes back. On the server, the base class
 * publishes itself on a ServiceContext and dispatch decodes each request by method id. It then
 * calls the abstract parse_money_csv handler and returns the finished task through respond.
 * MoneyFileServiceBase lets implementers ignore the auth token.
 */
using briribex.api.position;
using System;
using System.IO;
using System.Threading.Tasks;
using briribex.api.core;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
using scg=global::System.Collections.Generic;
namespace briribex.api.position {
  /// <summary>
  /// Holder for reflection information of the position service
  /// </summary>
  public static class PositionServiceReflection {
    #region Descriptor
    /// <summary>File descriptor for the position service</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned once by the static constructor and only read afterwards through Descriptor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this once, before the first access to Descriptor, so the descriptor is
    /// never seen unset.
    /// </summary>
    static PositionServiceReflection() {
      // The embedded Base64 text is split into chunks, joined, and decoded into the serialized
      // file descriptor bytes.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiZsaWIvYXBpL3NlcnZpY2VzL1Bvc2l0aW9uU2VydmljZS5wcm90bxIQYnRz",
            "LmFwaS5wb3NpdGlvbhopbGliL2xpYnNwYXJrLWNvcmUvcHJvdG9zL0FwaW9w",
            "dGlvbnMucHJvdG8aFWxpYi9hcGkvQXBpY29yZS5wcm90bxonbGliL2xpYnNw",
            "YXJrLWNvcmUvcHJvdG9zL1NlY3VyaXR5LnByb3RvGh9nb29nbGUvcHJvdG9i",
            "dWYvdGltZXN0YW1wLnByb3RvImUKDVBvc2l0aW9uRW50cnkSEAoIbG9uZ19w",
            "b3MYCiABKAESFgoObG9uZ19hdmdfcHJpY2UYFCABKAESEQoJc2hvcnRfcG9z",
            "GB4gASgBEhcKD3Nob3J0X2F2Z19wcmljZRgoIAEoASLWBAoMUG9zaXRpb25V",
            "bml0EhcKCXJlY29yZF9pZBgBIAEoBUIEsJMEARIPCgdhY2NvdW50GAogASgJ",
            "EhIKCmFjY291bnRfaWQYDyABKA0SEwoLc2VjdXJpdHlfaWQYFCABKA0SFAoM",
            "c29kX2xvbmdfcG9zGB4gASgBEhoKEnNvZF9sb25nX2F2Z19wcmljZRgoIAEo",
            "ARIVCg1zb2Rfc2hvcnRfcG9zGDIgASgBEhsKE3NvZF9zaG9ydF9hdmdfcHJp",
            "Y2UYPCABKAESFAoMZGF5X2xvbmdfcG9zGEYgASgBEhoKEmRheV9sb25nX2F2",
            "Z19wcmljZRhQIAEoARIVCg1kYXlfc2hvcnRfcG9zGFogASgBEhsKE2RheV9z",
            "aG9ydF9hdmdfcHJpY2UYZCABKAESLAoDc29kGG4gASgLMh8uYnRzLmFwaS5w",
            "b3NpdGlvbi5Qb3NpdGlvbkVudHJ5EiwKA2RheRh4IAEoCzIfLmJ0cy5hcGku",
            "cG9zaXRpb24uUG9zaXRpb25FbnRyeRIwCgdyYXdfZGF5GH0gASgLMh8uYnRz",
            "LmFwaS5wb3NpdGlvbi5Qb3NpdGlvbkVudHJ5Ei8KBWxvY2FsGIIBIAEoCzIf",
            "LmJ0cy5hcGkucG9zaXRpb24uUG9zaXRpb25FbnRyeRIzCglhZG1pbl9zb2QY",
            "jAEgASgLMh8uYnRzLmFwaS5wb3NpdGlvbi5Qb3NpdGlvbkVudHJ5EjMKCWFk",
            "bWluX2RheRiWASABKAsyHy5idHMuYXBpLnBvc2l0aW9uLlBvc2l0aW9uRW50",
            "cnki7AEKB1BOTFVuaXQSFwoJcmVjb3JkX2lkGAEgASgFQgSwkwQBEisKA3Bv",
            "cxgKIAEoCzIeLmJ0cy5hcGkucG9zaXRpb24uUG9zaXRpb25Vbml0EhIKCmNh",
            "c2hfdmFsdWUYFCABKAESMwoMY3BwX292ZXJyaWRlGBUgASgLMh0uYnRzLmFw",
            "aS5wb3NpdGlvbi5DcHBPdmVycmlkZRIRCgliaWRfcHJpY2UYHiABKAESEQoJ",
            "YXNrX3ByaWNlGCggASgBEhIKCmxhc3RfcHJpY2UYMiABKAESGAoQc2V0dGxl",
            "bWVudF9wcmljZRg8IAEoASJNCgpBY2NvdW50UE5MEhgKCmFjY291bnRfaWQY",
            "ASABKA1CBLCTBAESFAoMYWNjb3VudF9uYW1lGAogASgJEg8KB2RheV9wbmwY",
            "FCABKAEi0gIKCk1hbnVhbEZpbGwSFwoJcmVjb3JkX2lkGAEgASgFQgSwkwQB",
            "EhQKDHNlY3VyaXR5X2tleRgCIAEoDRISCgphY2NvdW50X2lkGAMgASgNEhQK",
            "DGFjY291bnRfbmFtZRgIIAEoCRIPCgd1c2VyX2lkGAQgASgNEhsKBHNpZGUY",
            "BSABKA4yDS5idHMuYXBpLlNpZGUSEAoIcXVhbnRpdHkYBiABKAMSDQoFcHJp",
            "Y2UYByABKAESOAoJZmlsbF90eXBlGAkgASgOMiUuYnRzLmFwaS5wb3NpdGlv",
            "bi5NYW51YWxGaWxsLkZpbGxUeXBlEi0KCXRpbWVzdGFtcBgKIAEoCzIaLmdv",
            "b2dsZS5wcm90b2J1Zi5UaW1lc3RhbXAiMwoIRmlsbFR5cGUSCQoFTE9DQUwQ",
            "ABINCglBRE1JTl9EQVkQARINCglBRE1JTl9TT0QQAiJECg9NYW51YWxGaWxs",
            "QmF0Y2gSMQoLbWFudWFsX2ZpbGwYASADKAsyHC5idHMuYXBpLnBvc2l0aW9u",
            "Lk1hbnVhbEZpbGwiNAoZUG9zaXRpb25TZXJ2aWNlT3BSZXNwb25zZRIKCgJv",
            "axgBIAEoCBILCgNtc2cYAiABKAkiWAoXUG9zaXRpb25TZXJ2aWNlUmVzcG9u",
            "c2USPQoIcmVzcG9uc2UYASADKAsyKy5idHMuYXBpLnBvc2l0aW9uLlBvc2l0",
            "aW9uU2VydmljZU9wUmVzcG9uc2UieQoMQmFzZVBvc2l0aW9uEhMKC3NlY3Vy",
            "aXR5X2lkGAEgASgNEhIKCmFjY291bnRfaWQYAiABKA0SEQoJYXZnX3ByaWNl",
            "GAMgASgBEhsKBHNpZGUYBCABKA4yDS5idHMuYXBpLlNpZGUSEAoIcXVhbnRp",
            "dHkYBiABKAMiMgoXU2V0QmFzZVBvc2l0aW9uUmVzcG9uc2USCgoCb2sYASAB",
            "KAgSCwoDbXNnGAIgASgJInkKEUJhc2VQb3NpdGlvbkJhdGNoEjEKCXBvc2l0",
            "aW9ucxgBIAMoCzIeLmJ0cy5hcGkucG9zaXRpb24uQmFzZVBvc2l0aW9uEjEK",
            "DWN1cnJlbnRfYXNfb2YYCiABKAsyGi5nb29nbGUucHJvdG9idWYuVGltZXN0",
            "YW1wIhwKC0NwcE92ZXJyaWRlEg0KBXZhbHVlGAEgASgBIl8KElNlY3VyaXR5",
            "UGFyYW1ldGVycxIUCgxzZWN1cml0eV9rZXkYASABKA0SMwoMY3BwX292ZXJy",
            "aWRlGAIgASgLMh0uYnRzLmFwaS5wb3NpdGlvbi5DcHBPdmVycmlkZSJUChlT",
            "ZWN1cml0eVBhcmFtZXRlcnNCYXRjaE9wEjcKCW9wX3BhcmFtcxgBIAMoCzIk",
            "LmJ0cy5hcGkucG9zaXRpb24uU2VjdXJpdHlQYXJhbWV0ZXJzIjwKIVNlY3Vy",
            "aXR5UGFyYW1ldGVyc0JhdGNoT3BSZXNwb25zZRIKCgJvaxgBIAEoCBILCgNt",
            "c2cYAiABKAkyjwYKD1Bvc2l0aW9uU2VydmljZRJiChJjcmVhdGVfbWFudWFs",
            "X2ZpbGwSIS5idHMuYXBpLnBvc2l0aW9uLk1hbnVhbEZpbGxCYXRjaBopLmJ0",
            "cy5hcGkucG9zaXRpb24uUG9zaXRpb25TZXJ2aWNlUmVzcG9uc2USYgoSdXBk",
            "YXRlX21hbnVhbF9maWxsEiEuYnRzLmFwaS5wb3NpdGlvbi5NYW51YWxGaWxs",
            "QmF0Y2gaKS5idHMuYXBpLnBvc2l0aW9uLlBvc2l0aW9uU2VydmljZVJlc3Bv",
            "bnNlEmIKEnJlbW92ZV9tYW51YWxfZmlsbBIhLmJ0cy5hcGkucG9zaXRpb24u",
            "TWFudWFsRmlsbEJhdGNoGikuYnRzLmFwaS5wb3NpdGlvbi5Qb3NpdGlvblNl",
            "cnZpY2VSZXNwb25zZRJ+Chp1cGRhdGVfc2VjdXJpdHlfcGFyYW1ldGVycxIr",
            "LmJ0cy5hcGkucG9zaXRpb24uU2VjdXJpdHlQYXJhbWV0ZXJzQmF0Y2hPcBoz",
            "LmJ0cy5hcGkucG9zaXRpb24uU2VjdXJpdHlQYXJhbWV0ZXJzQmF0Y2hPcFJl",
            "c3BvbnNlEkQKDG1hbnVhbF9maWxscxIULmJ0cy5hcGkuVm9pZE1lc3NhZ2Ua",
            "HC5idHMuYXBpLnBvc2l0aW9uLk1hbnVhbEZpbGwwARJHCg1wb3NpdGlvbl9k",
            "YXRhEhQuYnRzLmFwaS5Wb2lkTWVzc2FnZRoeLmJ0cy5hcGkucG9zaXRpb24u",
            "UG9zaXRpb25Vbml0MAESPQoIcG5sX2RhdGESFC5idHMuYXBpLlZvaWRNZXNz",
            "YWdlGhkuYnRzLmFwaS5wb3NpdGlvbi5QTkxVbml0MAESSAoQcG5sX2FjY291",
            "bnRfZGF0YRIULmJ0cy5hcGkuVm9pZE1lc3NhZ2UaHC5idHMuYXBpLnBvc2l0",
            "aW9uLkFjY291bnRQTkwwARo4qpMENFByb3ZpZGVzIFBvc2l0aW9uIGFuZCBQ",
            "TkwsIHBlciBzZWN1cml0eSwgcGVyIGFjY291bnRCE6oCEGJ0cy5hcGkucG9z",
            "aXRpb25iBnByb3RvMw=="));
      // FromGeneratedCode links the bytes against four dependency descriptors, whose static
      // initializers run on access. It maps each declared message, in declaration order, to its
      // CLR type, parser and property names. The order of these entries must match the message
      // order in the serialized data. ManualFill also lists its nested FillType enum.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::briribex.api.ApioptionsReflection.Descriptor, global::briribex.api.ApicoreReflection.Descriptor, global::briribex.api.SecurityReflection.Descriptor, global::Google.Protobuf.WellKnownTypes.TimestampReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.PositionEntry), global::briribex.api.position.PositionEntry.Parser, new[]{ "LongPos", "LongAvgPrice", "ShortPos", "ShortAvgPrice" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.PositionUnit), global::briribex.api.position.PositionUnit.Parser, new[]{ "RecordId", "Account", "AccountId", "SecurityId", "SodLongPos", "SodLongAvgPrice", "SodShortPos", "SodShortAvgPrice", "DayLongPos", "DayLongAvgPrice", "DayShortPos", "DayShortAvgPrice", "Sod", "Day", "RawDay", "Local", "AdminSod", "AdminDay" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.PNLUnit), global::briribex.api.position.PNLUnit.Parser, new[]{ "RecordId", "Pos", "CashValue", "CppOverride", "BidPrice", "AskPrice", "LastPrice", "SettlementPrice" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.AccountPNL), global::briribex.api.position.AccountPNL.Parser, new[]{ "AccountId", "AccountName", "DayPnl" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.ManualFill), global::briribex.api.position.ManualFill.Parser, new[]{ "RecordId", "SecurityKey", "AccountId", "AccountName", "UserId", "Side", "Quantity", "Price", "FillType", "Timestamp" }, null, new[]{ typeof(global::briribex.api.position.ManualFill.Types.FillType) }, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.ManualFillBatch), global::briribex.api.position.ManualFillBatch.Parser, new[]{ "ManualFill" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.PositionServiceOpResponse), global::briribex.api.position.PositionServiceOpResponse.Parser, new[]{ "Ok", "Msg" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.PositionServiceResponse), global::briribex.api.position.PositionServiceResponse.Parser, new[]{ "Response" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.BasePosition), global::briribex.api.position.BasePosition.Parser, new[]{ "SecurityId", "AccountId", "AvgPrice", "Side", "Quantity" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.SetBasePositionResponse), global::briribex.api.position.SetBasePositionResponse.Parser, new[]{ "Ok", "Msg" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.BasePositionBatch), global::briribex.api.position.BasePositionBatch.Parser, new[]{ "Positions", "CurrentAsOf" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.CppOverride), global::briribex.api.position.CppOverride.Parser, new[]{ "Value" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.SecurityParameters), global::briribex.api.position.SecurityParameters.Parser, new[]{ "SecurityKey", "CppOverride" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.SecurityParametersBatchOp), global::briribex.api.position.SecurityParametersBatchOp.Parser, new[]{ "OpParams" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.SecurityParametersBatchOpResponse), global::briribex.api.position.SecurityParametersBatchOpResponse.Parser, new[]{ "Ok", "Msg" }, null, null, null)
          }));
    }
    #endregion

  }
  #region Messages
  /// <summary>
  /// Mutable message with one string field, Text. It also implements IImmutableMessage, and
  /// immutable() turns it into a wrapper that owns its own copy.
  /// </summary>
  public sealed class Money_CSVBlock : pb::IMessage<Money_CSVBlock>, IImmutableMessage
  {
    /// <summary>
    /// One shared parser; its factory starts every parse from an empty instance.
    /// </summary>
    private static readonly pb::MessageParser<Money_CSVBlock> _parser = new pb::MessageParser<Money_CSVBlock>(() => new Money_CSVBlock());
    /// <summary>
    /// Holds fields with unrecognized tags, so they survive a parse and re-serialize. It stays null
    /// until one is seen.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pb::MessageParser<Money_CSVBlock> Parser { get { return _parser; } }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pbr::MessageDescriptor Descriptor {
        // Index 1 selects this message from MoneyFileServiceReflection's descriptor; the index
        // must follow the message's declaration position.
        get { return global::briribex.api.position.MoneyFileServiceReflection.Descriptor.MessageTypes[1]; }
      }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public Money_CSVBlock() {
      // empty implementation
    }
    
    /// <summary>
    /// Strings are immutable, so sharing text_ is enough; unknown fields are cloned so the two
    /// instances stay independent.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public Money_CSVBlock(Money_CSVBlock other) : this() {
      text_ = other.text_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public Money_CSVBlock Clone() {
      return new Money_CSVBlock(this);
    }
    
    /// <summary>Field number for the "text" field.</summary>
    public const int TextFieldNumber = 1;
    /// <summary>
    /// Starts as the empty string, never null, matching the proto3 default for strings.
    /// </summary>
    private string text_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public string Text {
      get { return text_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, keeping the never-null rule for
        // text_.
        text_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override bool Equals(object other) {
      return Equals(other as Money_CSVBlock);
    }

    /// <summary>
    /// Returns false for null and true for the same reference; otherwise it compares Text ordinally
    /// and then unknown fields, where two null sets count as equal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool Equals(Money_CSVBlock other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Text != other.Text) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override int GetHashCode() {
      // Text is mixed in only when non-empty and unknown fields only when present, so messages
      // equal under Equals hash the same.
      int hash = 1;
      if (Text.Length != 0) hash ^= Text.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override string ToString() {
      // Gives a JSON rendering meant for diagnostics, not for parsing back.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void WriteTo(pb::CodedOutputStream output) {
      // Empty Text is skipped, as proto3 leaves default values off the wire. Tag 10 is field 1
      // with wire type 2 (length-delimited): (1 << 3) | 2 = 10.
      if (Text.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Text);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int CalculateSize() {
      int size = 0;
      if (Text.Length != 0) {
        // One tag byte plus the length prefix plus the UTF-8 bytes. For example, "ab" gives 1 + 1
        // + 2 = 4 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Text);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(Money_CSVBlock other) {
      if (other == null) {
        return;
      }
      // Only non-empty text overwrites, so merging a message with empty Text keeps the current
      // value.
      if (other.Text.Length != 0) {
        Text = other.Text;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
              default:
                // Unrecognized tags are kept in _unknownFields rather than dropped.
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 10: {
                // If field 1 appears more than once, the last value read wins.
                Text = input.ReadString();
                break;
              }
            }
      }
    }
    
    pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return Descriptor; } }

    public Money_CSVBlockImmutable immutable() {
      // Goes through the public wrapper constructor, which clones, so later changes to this
      // message do not reach the result.
      return new Money_CSVBlockImmutable(this);
    }

  

  }

  /// <summary>
  /// Read-only value type wrapping a Money_CSVBlock that no member of this struct changes. Use
  /// with() to get a changed copy and CloneToMutable() to get something editable.
  /// </summary>
  public readonly struct Money_CSVBlockImmutable : IImmutableMessage
  {
    private readonly Money_CSVBlock _impl;

    public static pbr::MessageDescriptor Descriptor => Money_CSVBlock.Descriptor;
    pbr::MessageDescriptor IImmutableMessage.Descriptor => Descriptor;

    public int CalculateSize() => _impl.CalculateSize();


    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

    public Money_CSVBlockImmutable(Money_CSVBlock src) {
        if (src == null) throw new System.NullReferenceException("Money_CSVBlock");
        // Clones so the caller keeps sole ownership of src.
        _impl = src.Clone();
    }
    /// <summary>
    /// Lets callers that already hold a fresh message skip a second clone.
    /// </summary>
    private Money_CSVBlockImmutable(Money_CSVBlock src, bool clone) {
        if (src == null) throw new System.NullReferenceException("Money_CSVBlock");
        _impl = clone ? src.Clone() : src;
    }

    /// <summary>
    /// Returns a separate copy; changing it never affects this wrapper.
    /// </summary>
    public Money_CSVBlock CloneToMutable() => _impl.Clone();

    /// <summary>
    /// A null message converts to a null wrapper. Otherwise the message is wrapped without cloning,
    /// so it is shared and later changes to it show through the wrapper.
    /// </summary>
    public static implicit operator Money_CSVBlockImmutable?(Money_CSVBlock other)
    {
        if (other == null) return null;
        return new Money_CSVBlockImmutable(other, clone:false);
    }

    public override bool Equals(object other) => other is Money_CSVBlockImmutable && Equals((Money_CSVBlockImmutable)other);
    
    /// <summary>
    /// Equality is the wrapped messages' field-by-field equality, not reference identity.
    /// </summary>
    public bool Equals(Money_CSVBlockImmutable other) => _impl.Equals(other._impl);

    public bool Equals(Money_CSVBlockImmutable? other)
    {
      if (!other.HasValue) return false;
      return _impl.Equals(other.Value._impl);
    }
    
    public override int GetHashCode()
    {
      return _impl.GetHashCode();
    }
    
    public override string ToString()
    {
      return _impl.ToString();
    }

    public static bool operator ==(Money_CSVBlockImmutable left, Money_CSVBlockImmutable right) {
        // Static object.Equals boxes both sides and routes into the Equals(object) override,
        // ending in message equality.
        return Equals(left, right);
    }

    public static bool operator !=(Money_CSVBlockImmutable left, Money_CSVBlockImmutable right) => !(left == right);
  
    public string Text { get => _impl.Text; }

    /// <summary>
    /// A null text keeps the current value. A new message is built with only Text set, so unknown
    /// fields of the current message are not carried over.
    /// </summary>
    public Money_CSVBlockImmutable with(string text = null)
    {
      var clone = new Money_CSVBlock {
          Text = text ?? _impl.Text
      };
      return new Money_CSVBlockImmutable(clone, clone:false);
    }
  
  }

}
#endregion


#region Designer generated code

namespace briribex.api.position
{
  /// <summary>
  /// Client side of MoneyFileService. Every call goes through the owned ClientChannel as method id
  /// 0, which the server's dispatch maps to PARSE_MONEY_CSV.
  /// </summary>
  public sealed class MoneyFileService: IApiClient
  {
        readonly ClientChannel _channel;

        /// <summary>
        /// With no access modifier this constructor is private, so instances can only be made from
        /// inside this class.
        /// </summary>
        MoneyFileService(ClientChannel channel)  {
          _channel = channel;
        }

        /// <summary>
        /// The client owns the channel, so disposing the client closes it.
        /// </summary>
        public void Dispose() { _channel.Dispose(); }

        public Task<Result<Money_ParseResult>> parse_money_csv_async(Money_CSVBlock request) {
          return _channel.send<Money_CSVBlock, Money_ParseResult>(0, request);
        }

        /// <summary>
        /// Internal overload that sends the wrapped request as is, without converting it back to a
        /// mutable message.
        /// </summary>
        internal Task<Result<Money_ParseResult>> parse_money_csv_async(Money_CSVBlockImmutable request) {
          return _channel.send<Money_CSVBlockImmutable, Money_ParseResult>(0, request);
        }

        public Money_ParseResult parse_money_csv(Money_CSVBlock request) {
          // is_sync_call_ok must allow blocking on this thread. Otherwise the call throws, rather
          // than waiting on .Result, and the caller must use the async form.
          if (!_channel.is_sync_call_ok()) throw new ApiException("API blocking call cannot be made on this thread. Please use parse_money_csv_async instead.");
          return parse_money_csv_async(request).Result.value;
        }

        /// <summary>
        /// Same guard and blocking wait as the public overload, for wrapped requests.
        /// </summary>
        internal Money_ParseResult parse_money_csv(Money_CSVBlockImmutable request) {
          if (!_channel.is_sync_call_ok()) throw new ApiException("API blocking call cannot be made on this thread. Please use parse_money_csv_async instead.");
          return parse_money_csv_async(request).Result.value;
        }
  }

  /// <summary>
  /// Server side of MoneyFileService. The constructor publishes the instance, and dispatch decodes
  /// each request by method id and sends the result through on_response.
  /// </summary>
  abstract class AuthenticatedMoneyFileServiceBase: ApiServer
  {
        readonly ServerChannel _channel;

        /// <summary>
        /// Implementations receive the caller's token, which may be null, along with the parsed
        /// request.
        /// </summary>
        public abstract Task<Money_ParseResult> parse_money_csv(AuthTokenImmutable? token, Money_CSVBlock request);


        public AuthenticatedMoneyFileServiceBase(ServiceContext context, string qualifier = "") {
          // Registers this instance under the name "MoneyFileService" plus the optional qualifier;
          // the returned channel is released by Dispose.
          _channel = context.publish<AuthenticatedMoneyFileServiceBase>(this, "MoneyFileService", qualifier);
        }

        public virtual void Dispose() { _channel.Dispose(); }

        public override void dispatch(RequestHeader header, Stream request_stream, Action<byte[]> on_response) {
          switch ((ServiceMethods)header.Method) {
            case ServiceMethods.SYS_PING: {
              // Ping echoes the parsed request straight back as an already completed task.
              var request = PingPong.Parser.ParseFrom(request_stream);
              respond(header.RequestId, Task.FromResult(request), on_response);
              break;
            }
            case ServiceMethods.PARSE_MONEY_CSV: {
              var request = Money_CSVBlock.Parser.ParseFrom(request_stream);
              // The handler's task is not awaited; dispatch returns at once and the reply is sent
              // when the task completes.
              var task = parse_money_csv(header.Token, request);
              // The request id is copied into a local so the continuation captures that value.
              var id = header.RequestId;
              // ContinueWith runs whether the task succeeded or faulted, and respond is given the
              // task itself.
              task.ContinueWith(t => respond(id, t, on_response));
              break;
            }
            default: {
              // Any other method id gets only a response header with ApiError.MissingMethod, and
              // no body is sent.
              var response_header = new ResponseHeader {
               RequestId = header.RequestId,
               Code = ApiError.MissingMethod,
              };
              var data = ApiUtils.serialize(response_header);
              on_response(data);
              break;
            }
          }
        }

        /// <summary>
        /// These values are the method ids carried on the wire: 0 matches the id used by the
        /// client's send calls, and -1 is the built-in ping.
        /// </summary>
        enum ServiceMethods {SYS_PING = -1, PARSE_MONEY_CSV=0};
  }

  /// <summary>
  /// Base for handlers that do not need the auth token; implement the token-free parse_money_csv
  /// instead.
  /// </summary>
  abstract class MoneyFileServiceBase: AuthenticatedMoneyFileServiceBase
  {
        public abstract Task<Money_ParseResult> parse_money_csv(Money_CSVBlock request);

        public MoneyFileServiceBase(ServiceContext context, string qualifier = "")
              :base(context, qualifier) {
        }

        /// <summary>
        /// Drops the token and forwards the request to the token-free handler.
        /// </summary>
        public override Task<Money_ParseResult> parse_money_csv(AuthTokenImmutable? token, Money_CSVBlock request) => 
                parse_money_csv(request);
  }
}
#endregion
