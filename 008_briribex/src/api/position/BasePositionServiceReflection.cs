/*
 * Builds the protobuf file descriptor for the position service messages once per process and
 * registers the generated classes GMI_ParseResult, GMI_CSVBlock and Statement against it. The
 * static constructor decodes the embedded Base64 descriptor bytes and links them to the
 * descriptors of the four files they depend on. Reading those four Descriptor properties first
 * runs their static setup before this one completes. Descriptor then returns the cached result.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.position {

  /// <summary>
  /// Holder for reflection information generated from lib/api/services/BasePositionService.proto
  /// </summary>
  public static class BasePositionServiceReflection {
    #region Descriptor
    /// <summary>File descriptor for lib/api/services/BasePositionService.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The first read of this property runs the static constructor, so the descriptor is built
      // before a value is returned.
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static BasePositionServiceReflection() {
      // The text is a serialized descriptor. If it were not valid Base64, FromBase64String would
      // throw FormatException and this class's type initializer would fail on first use.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CipsaWIvYXBpL3NlcnZpY2VzL0Jhc2VQb3NpdGlvblNlcnZpY2UucHJvdG8S",
            "EGJ0cy5hcGkucG9zaXRpb24aFWxpYi9hcGkvQXBpY29yZS5wcm90bxopbGli",
            "L2xpYnNwYXJrLWNvcmUvcHJvdG9zL0FwaW9wdGlvbnMucHJvdG8aJmxpYi9h",
            "cGkvc2VydmljZXMvUG9zaXRpb25TZXJ2aWNlLnByb3RvGh9nb29nbGUvcHJv",
            "dG9idWYvdGltZXN0YW1wLnByb3RvIl4KD0dNSV9QYXJzZVJlc3VsdBIRCgdm",
            "YWlsdXJlGAEgASgJSAASLgoHc3VjY2VzcxgCIAEoCzIbLmJ0cy5hcGkucG9z",
            "aXRpb24uU3RhdGVtZW50SABCCAoGcmVzdWx0IhwKDEdNSV9DU1ZCbG9jaxIM",
            "CgR0ZXh0GAEgASgJIoYBCglTdGF0ZW1lbnQSFwoJc291cmNlX2lkGAEgASgJ",
            "QgSwkwQBEi0KCXRpbWVzdGFtcBgCIAEoCzIaLmdvb2dsZS5wcm90b2J1Zi5U",
            "aW1lc3RhbXASMQoJcG9zaXRpb25zGAMgAygLMh4uYnRzLmFwaS5wb3NpdGlv",
            "bi5CYXNlUG9zaXRpb24ywwIKE0Jhc2VQb3NpdGlvblNlcnZpY2USUgoNcGFy",
            "c2VfZ21pX2NzdhIeLmJ0cy5hcGkucG9zaXRpb24uR01JX0NTVkJsb2NrGiEu",
            "YnRzLmFwaS5wb3NpdGlvbi5HTUlfUGFyc2VSZXN1bHQSQQoKc3RhdGVtZW50",
            "cxIULmJ0cy5hcGkuVm9pZE1lc3NhZ2UaGy5idHMuYXBpLnBvc2l0aW9uLlN0",
            "YXRlbWVudDABGpQBqpMEjwFPYnRhaW5zIGFuIGluaXRpYWwgcG9zaXRpb24g",
            "ZnJvbSBhbiBleHRlcm5hbCBzb3VyY2UgYW5kIGludm9rZXMgdGhlIFBvc2l0",
            "aW9uIFNlcnZpY2Ugd2l0aCBpdC4gQWxzbyBwcm92aWRlcyBvbiBkZW1hbmQg",
            "cGFyc2luZyBvZiB0aGUgR01JIGZvcm1hdEITqgIQYnRzLmFwaS5wb3NpdGlv",
            "bmIGcHJvdG8z"));
      // The dependency array must cover the files this descriptor imports, or linking fails. Each
      // GeneratedClrTypeInfo names a message class, its parser and its property names in field
      // order, and for GMI_ParseResult also the oneof Result, which holds either Failure or
      // Success.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::briribex.api.ApicoreReflection.Descriptor, global::briribex.api.ApioptionsReflection.Descriptor, global::briribex.api.position.PositionServiceReflection.Descriptor, global::Google.Protobuf.WellKnownTypes.TimestampReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.GMI_ParseResult), global::briribex.api.position.GMI_ParseResult.Parser, new[]{ "Failure", "Success" }, new[]{ "Result" }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.GMI_CSVBlock), global::briribex.api.position.GMI_CSVBlock.Parser, new[]{ "Text" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.Statement), global::briribex.api.position.Statement.Parser, new[]{ "SourceId", "Timestamp", "Positions" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
