/*
 * Builds the protobuf file descriptor for a symbol-service proto file and exposes it through
 * Descriptor. The static constructor decodes a serialized descriptor from base64 text and links it
 * to the descriptors of two files it depends on. It also maps each of five message types to its
 * CLR class, parser and property names. The descriptor is built once, before its first use.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace briribex.api.md {
  /// <summary>Holder for reflection information generated from lib/api/services/QUAREVIASymbolService.proto</summary>
  public static class QUAREVIASymbolServiceReflection {
    #region Descriptor
    /// <summary>File descriptor for lib/api/services/QUAREVIASymbolService.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Always non-null when read, because the static constructor assigns the field before any
      // static member can be used.
      get { return descriptor; }
    }
    /// <summary>
    /// Written only by the static constructor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this once per application domain, before the first access to any static
    /// member of the class.
    /// </summary>
    static QUAREVIASymbolServiceReflection() {
      // The serialized descriptor is stored as base64 split into chunks and joined back into one
      // string before decoding. The decoded bytes must agree with the type information passed
      // below.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CidsaWIvYXBpL3NlcnZpY2VzL0NRR1N5bWJvbFNlcnZpY2UucHJvdG8SCmJ0",
            "cy5hcGkubWQaKWxpYi9saWJzcGFyay1jb3JlL3Byb3Rvcy9BcGlvcHRpb25z",
            "LnByb3RvGidsaWIvbGlic3BhcmstY29yZS9wcm90b3MvU2VjdXJpdHkucHJv",
            "dG8iTwoLQ1FHQ29udHJhY3QSEwoLY29udHJhY3RfaWQYASABKA0SFQoNY29u",
            "dHJhY3RfbmFtZRgCIAEoCRIUCgxwcmljZV9zY2FsYXIYAyABKAEiKgoSQ1FH",
            "Q29udHJhY3RSZXF1ZXN0EhQKDHNlY3VyaXR5X2tleRgBIAEoDSKNAQoTQ1FH",
            "Q29udHJhY3RSZXNwb25zZRIPCgdzdWNjZXNzGAEgASgIEikKCGNvbnRyYWN0",
            "GAIgASgLMhcuYnRzLmFwaS5tZC5DUUdDb250cmFjdBIjCghzZWN1cml0eRgD",
            "IAEoCzIRLmJ0cy5hcGkuU2VjdXJpdHkSFQoNZXJyb3JfbWVzc2FnZRgEIAEo",
            "CSI7ChpDUUdGdW5naWJsZUNvbW9kaXR5UmVxdWVzdBIdChVmdW5naWJsZV9j",
            "b21tb2RpdHlfaWQYASABKA0iQAobQ1FHRnVuZ2libGVDb21vZGl0eVJlc3Bv",
            "bnNlEiEKB3Byb2R1Y3QYASADKAsyEC5idHMuYXBpLlByb2R1Y3Qy4wIKEENR",
            "R1N5bWJvbFNlcnZpY2USeAoQZ2V0X2NxZ19jb250cmFjdBIeLmJ0cy5hcGku",
            "bWQuQ1FHQ29udHJhY3RSZXF1ZXN0Gh8uYnRzLmFwaS5tZC5DUUdDb250cmFj",
            "dFJlc3BvbnNlIiO6kwQfR2V0IGluZm9ybWF0aW9uIG9uIENRRyBjb250cmFj",
            "dBKrAQoWZ2V0X2Z1bmdpYmxlX2NvbW1vZGl0eRImLmJ0cy5hcGkubWQuQ1FH",
            "RnVuZ2libGVDb21vZGl0eVJlcXVlc3QaJy5idHMuYXBpLm1kLkNRR0Z1bmdp",
            "YmxlQ29tb2RpdHlSZXNwb25zZSJAupMEPEdldCBsaXN0IG9mIHByb2R1Y3Rz",
            "IGNvcnJlc3BvbmRpbmcgdG8gQ1FHIGZ1bmdpYmxlIGNvbW1vZGl0eRonqpME",
            "I1Byb3ZpZGVzIGluZm9ybWF0aW9uIG9uIENRRyBzeW1ib2xzQg2qAgpidHMu",
            "YXBpLm1kYgZwcm90bzM="));
      // Linking resolves the bytes' imports against the two dependency descriptors given here. The
      // list of message entries follows the order of the messages in the descriptor. Each name
      // array lists that message's properties in field order. The three trailing nulls on each
      // entry mean it has no oneofs, nested enums or nested messages, and the leading null means
      // the file declares no top-level enums.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::briribex.api.ApioptionsReflection.Descriptor, global::briribex.api.SecurityReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.md.QUAREVIAContract), global::briribex.api.md.QUAREVIAContract.Parser, new[]{ "ContractId", "ContractName", "PriceScalar" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.md.QUAREVIAContractRequest), global::briribex.api.md.QUAREVIAContractRequest.Parser, new[]{ "SecurityKey" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.md.QUAREVIAContractResponse), global::briribex.api.md.QUAREVIAContractResponse.Parser, new[]{ "Success", "Contract", "Security", "ErrorMessage" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.md.QUAREVIAFungibleComodityRequest), global::briribex.api.md.QUAREVIAFungibleComodityRequest.Parser, new[]{ "FungibleCommodityId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.md.QUAREVIAFungibleComodityResponse), global::briribex.api.md.QUAREVIAFungibleComodityResponse.Parser, new[]{ "Product" }, null, null, null)
          }));
    }
    #endregion
  }
}
#endregion Messages
#endregion Designer generated code
