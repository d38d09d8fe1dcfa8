/*
 * Defines the position API's Money_ParseResult message and the reflection class that loads the
 * descriptor for the money file service schema. The reflection class parses an embedded serialized
 * descriptor once, in its static constructor, and links it to the two descriptors it depends on.
 * It also maps the schema's message types to the CLR types Money_ParseResult and Money_CSVBlock.
 * Money_ParseResult stores a oneof named result that is either a Failure string or a Success
 * CashBalanceBatch, tracked by a case field. It reads, writes, copies, merges and compares itself
 * according to that case.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using wkt = global::Google.Protobuf.WellKnownTypes;

namespace briribex.api.position {

// ReSharper disable all
public static class MoneyFileServiceReflection {

  #region Descriptor
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// Runs once before the class is first used, so descriptor is set before Descriptor is read.
  /// </summary>
  static MoneyFileServiceReflection() {
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "CidsaWIvYXBpL3NlcnZpY2VzL01vbmV5RmlsZVNlcnZpY2UucHJvdG8SEGJ0",
          "cy5hcGkucG9zaXRpb24aKWxpYi9saWJzcGFyay1jb3JlL3Byb3Rvcy9BcGlv",
          "cHRpb25zLnByb3RvGiRsaWIvYXBpL3NlcnZpY2VzL01hcmdpblNlcnZpY2Uu",
          "cHJvdG8iZwoRTW9uZXlfUGFyc2VSZXN1bHQSEQoHZmFpbHVyZRgBIAEoCUgA",
          "EjUKB3N1Y2Nlc3MYAiABKAsyIi5idHMuYXBpLnBvc2l0aW9uLkNhc2hCYWxh",
          "bmNlQmF0Y2hIAEIICgZyZXN1bHQiHgoOTW9uZXlfQ1NWQmxvY2sSDAoEdGV4",
          "dBgBIAEoCTL9AQoQTW9uZXlGaWxlU2VydmljZRJYCg9wYXJzZV9tb25leV9j",
          "c3YSIC5idHMuYXBpLnBvc2l0aW9uLk1vbmV5X0NTVkJsb2NrGiMuYnRzLmFw",
          "aS5wb3NpdGlvbi5Nb25leV9QYXJzZVJlc3VsdBqOAaqTBIkBT2J0YWlucyBj",
          "YXNoIGJhbGFuY2VzIGZyb20gYW4gZXh0ZXJuYWwgc291cmNlIGFuZCBpbnZv",
          "a2VzIHRoZSBtYXJnaW4gc2VydmljZSB3aXRoIHRoZW0uIEFsc28gcHJvdmlk",
          "ZXMgb24gZGVtYW5kIHBhcnNpbmcgb2YgdGhlIG1vbmV5IGZpbGVCE6oCEGJ0",
          "cy5hcGkucG9zaXRpb25iBnByb3RvMw=="));
    // For each type, the listed property names are matched to the fields and oneofs of that
    // message: Money_ParseResult has the oneof Result over Failure and Success, and Money_CSVBlock
    // has only Text.
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { ApioptionsReflection.Descriptor, MarginServiceReflection.Descriptor, },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(Money_ParseResult), Money_ParseResult.Parser, new[]{ "Failure", "Success" }, new[]{ "Result" }, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(Money_CSVBlock), Money_CSVBlock.Parser, new[]{ "Text" }, null, null, null)
        }));
  }
  #endregion
}
#region Messages
public sealed class Money_ParseResult : pb::IMessage<Money_ParseResult>, IImmutableMessage {
  private static readonly pb::MessageParser<Money_ParseResult> _parser = new pb::MessageParser<Money_ParseResult>(() => new Money_ParseResult());
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCode]
  public static pb::MessageParser<Money_ParseResult> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public static pbr::MessageDescriptor Descriptor {
    // Index 0 because Money_ParseResult is the first type registered in the reflection class.
    get { return MoneyFileServiceReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public Money_ParseResult() {
  }

  /// <summary>
  /// Copies by case: the string is reused because strings cannot change, while the batch is
  /// deep-cloned so the copy owns its own batch.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCode]
  public Money_ParseResult(Money_ParseResult other) : this() {
    switch (other.ResultCase) {
      case ResultOneofCase.Failure:
        Failure = other.Failure;
        break;
      case ResultOneofCase.Success:
        Success = other.Success.Clone();
        break;
    }

    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public Money_ParseResult Clone() {
    return new Money_ParseResult(this);
  }

  /// <summary>Field number for the "failure" field.</summary>
  public const int FailureFieldNumber = 1;
  [global::System.Diagnostics.DebuggerNonUserCode]
  public string Failure {
    // Returns an empty string, not null, when another case is active, so this value alone cannot
    // tell an unset result from an empty failure text; ResultCase tells them apart.
    get { return resultCase_ == ResultOneofCase.Failure ? (string) result_ : ""; }
    set {
      // Rejects null and switches the oneof to Failure, which drops any batch held in result_.
      result_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      resultCase_ = ResultOneofCase.Failure;
    }
  }

  /// <summary>Field number for the "success" field.</summary>
  public const int SuccessFieldNumber = 2;
  [global::System.Diagnostics.DebuggerNonUserCode]
  public global::briribex.api.position.CashBalanceBatch Success {
    get { return resultCase_ == ResultOneofCase.Success ? (global::briribex.api.position.CashBalanceBatch) result_ : null; }
    set {
      result_ = value;
      // Assigning null clears the oneof to None rather than leaving Success active with no batch.
      resultCase_ = value == null ? ResultOneofCase.None : ResultOneofCase.Success;
    }
  }

  /// <summary>
  /// Holds a string or a CashBalanceBatch according to resultCase_; every setter changes both
  /// fields together.
  /// </summary>
  private object result_;
  /// <summary>Enum of possible cases for the "result" oneof.</summary>
  public enum ResultOneofCase {
    None = 0,
    Failure = 1,
    Success = 2,
  }
  private ResultOneofCase resultCase_ = ResultOneofCase.None;
  [global::System.Diagnostics.DebuggerNonUserCode]
  public ResultOneofCase ResultCase {
    get { return resultCase_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public void ClearResult() {
    resultCase_ = ResultOneofCase.None;
    result_ = null;
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public override bool Equals(object other) {
    return Equals(other as Money_ParseResult);
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public bool Equals(Money_ParseResult other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // ResultCase must be compared too: a message whose Failure was set to "" and an empty message
    // both read Failure as "" and Success as null, and only their cases (Failure versus None)
    // differ.
    if (Failure != other.Failure) return false;
    if (!object.Equals(Success, other.Success)) return false;
    if (ResultCase != other.ResultCase) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public override int GetHashCode() {
    int hash = 1;
    if (resultCase_ == ResultOneofCase.Failure) hash ^= Failure.GetHashCode();
    if (resultCase_ == ResultOneofCase.Success) hash ^= Success.GetHashCode();
    // Mixing in the case value (0, 1 or 2) separates messages whose field values read the same,
    // such as an empty Failure and no result.
    hash ^= (int) resultCase_;
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public void WriteTo(pb::CodedOutputStream output) {
    if (resultCase_ == ResultOneofCase.Failure) {
      // Tag 10 is field 1 with the length-delimited wire type (1 << 3 | 2); 18 below is field 2
      // with the same wire type.
      output.WriteRawTag(10);
      output.WriteString(Failure);
    }
    if (resultCase_ == ResultOneofCase.Success) {
      output.WriteRawTag(18);
      output.WriteMessage(Success);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public int CalculateSize() {
    int size = 0;
    if (resultCase_ == ResultOneofCase.Failure) {
      // One byte for the tag plus the length-prefixed string size.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Failure);
    }
    if (resultCase_ == ResultOneofCase.Success) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Success);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public void MergeFrom(Money_ParseResult other) {
    if (other == null) {
      return;
    }
    // When other holds None nothing changes here; a Failure in other overwrites, and a Success is
    // merged into this batch, or into a new one if this held none.
    switch (other.ResultCase) {
      case ResultOneofCase.Failure:
        Failure = other.Failure;
        break;
      case ResultOneofCase.Success:
        if (Success == null) {
          Success = new global::briribex.api.position.CashBalanceBatch();
        }
        Success.MergeFrom(other.Success);
        break;
    }

    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop; unrecognized tags go into
    // _unknownFields, so WriteTo writes them back out.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          Failure = input.ReadString();
          break;
        }
        case 18: {
          global::briribex.api.position.CashBalanceBatch subBuilder = new global::briribex.api.position.CashBalanceBatch();
          // A repeated field 2 merges into the batch already read, and the merged result replaces
          // Success as a new object.
          if (resultCase_ == ResultOneofCase.Success) {
            subBuilder.MergeFrom(Success);
          }
          input.ReadMessage(subBuilder);
          Success = subBuilder;
          break;
        }
      }
    }
  }

  pbr::MessageDescriptor IImmutableMessage.Descriptor {
    get { return Descriptor; }
  }

  public Money_ParseResultImmutable immutable() {
    return new Money_ParseResultImmutable(this);
  }
}

#endregion

}

#endregion Designer generated code
