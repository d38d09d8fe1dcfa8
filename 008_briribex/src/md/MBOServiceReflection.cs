/*
 * Builds the protobuf reflection descriptor for the md service messages once, when the class is
 * first used, and exposes it through Descriptor. The static constructor decodes an embedded
 * serialized descriptor and links it to the two briribex.api descriptors it depends on. It then
 * binds four message classes to their parsers and property names. Generated message classes reach
 * their metadata through this holder, so both dependency descriptors must load before it can
 * finish.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.md {

  /// <summary>Holder for reflection information generated from lib/api/services/MBOService.proto</summary>
  public static class MBOServiceReflection {
    #region File metadata
    /// <summary>File descriptor for lib/api/services/MBOService.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Reading this property runs the static constructor first, so the field is already set when
      // it is returned.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned once, inside the static constructor, and never changed afterwards.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    static MBOServiceReflection() {
      // The text is a base64 serialized file descriptor; malformed input makes FromBase64String
      // throw, which surfaces as a type initialization failure on first use.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiFsaWIvYXBpL3NlcnZpY2VzL01CT1NlcnZpY2UucHJvdG8SBmJ0cy5tZBop",
            "bGliL2xpYnNwYXJrLWNvcmUvcHJvdG9zL0FwaW9wdGlvbnMucHJvdG8aFWxp",
            "Yi9hcGkvQXBpY29yZS5wcm90byI0CghPcmRlclBJURIWCghvcmRlcl9pZBgB",
            "IAEoDUIEsJMEARIQCghwb3NpdGlvbhgCIAEoDSJTCg1PcmRlclBvc2l0aW9u",
            "EhMKC2V4Y2hhbmdlX2lkGAEgASgEEhAKCG9yZGVyX2lkGAIgASgNEg0KBXBy",
            "aWNlGAogASgBEgwKBHNpemUYCyABKAUiawoMUG9zaXRpb25EYXRhEhMKC3Nl",
            "Y3VyaXR5X2lkGAEgASgNEiIKA2JpZBgKIAMoCzIVLmJ0cy5tZC5PcmRlclBv",
            "c2l0aW9uEiIKA2FzaxgLIAMoCzIVLmJ0cy5tZC5PcmRlclBvc2l0aW9uIksK",
            "EE1CT1NlY3VyaXR5UXVlcnkSEwoLc2VjdXJpdHlfaWQYASABKA0SEwoLcHJp",
            "Y2VfbGV2ZWwYAiABKAESDQoFbGltaXQYAyABKA0yiAEKCk1CT1NlcnZpY2US",
            "LwoDcGlxEhQuYnRzLmFwaS5Wb2lkTWVzc2FnZRoQLmJ0cy5tZC5PcmRlclBJ",
            "UTABEkkKF2dldF9vcmRlcnNfZm9yX3NlY3VyaXR5EhguYnRzLm1kLk1CT1Nl",
            "Y3VyaXR5UXVlcnkaFC5idHMubWQuUG9zaXRpb25EYXRhQgz4AQGqAgZidHMu",
            "bWRiBnByb3RvMw=="));
      // Message entries are matched to the messages in the serialized descriptor by position, and
      // each name array lists the C# properties for that message's fields in field order.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::briribex.api.ApioptionsReflection.Descriptor, global::briribex.api.ApicoreReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.md.OrderPIQ), global::briribex.md.OrderPIQ.Parser, new[]{ "OrderId", "Position" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.md.OrderPosition), global::briribex.md.OrderPosition.Parser, new[]{ "ExchangeId", "OrderId", "Price", "Size" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.md.PositionData), global::briribex.md.PositionData.Parser, new[]{ "SecurityId", "Bid", "Ask" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.md.MBOSecurityQuery), global::briribex.md.MBOSecurityQuery.Parser, new[]{ "SecurityId", "PriceLevel", "Limit" }, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
