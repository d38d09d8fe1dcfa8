/*
 * Builds the protobuf file descriptor for OrderSink.proto at type load and exposes it through
 * Descriptor. The static constructor turns a base64 string into the serialized descriptor bytes
 * and links them to three descriptors this file depends on. It then binds the OrderEntry message
 * to its CLR type, its parser and its property names.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.order_sink {

  /// <summary>Holder for reflection information generated from lib/order_sink/OrderSink.proto</summary>
  public static partial class OrderSinkReflection {
    #region Descriptor
    /// <summary>
    /// Set once by the static constructor, which runs before any member of this class is first
    /// used, so Descriptor never returns it unset.
    /// </summary>
    static pbr::FileDescriptor descriptor;

    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    #endregion

    #region Constructor
    static OrderSinkReflection() {
      // The concatenated base64 text is the serialized file descriptor; changing any part of it
      // changes or breaks the descriptor.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Ch5saWIvb3JkZXJfc2luay9PcmRlclNpbmsucHJvdG8SDmJ0cy5vcmRlcl9z",
            "aW5rGidsaWIvbGlic3BhcmstY29yZS9wcm90b3MvU2VjdXJpdHkucHJvdG8a",
            "H2dvb2dsZS9wcm90b2J1Zi90aW1lc3RhbXAucHJvdG8aI2xpYi9hcGkvc2Vy",
            "dmljZXMvT3JkZXJTZXJ2aWNlLnByb3RvIvUGCgpPcmRlckVudHJ5Eg8KB2Ns",
            "b3JkaWQYASABKAkSEAoIc2VjX2Rlc2MYAiABKAkSDwoHYWNjb3VudBgDIAEo",
            "CRINCgVvd25lchgEIAEoCRIOCgZ0YXJnZXQYBSABKAkSFQoNc2VuZGVyX3N1",
            "Yl9pZBgGIAEoCRIbCgRzaWRlGAcgASgOMg0uYnRzLmFwaS5TaWRlEjYKC25h",
            "dGl2ZV90eXBlGAggASgOMiEuYnRzLmFwaS5vcmRlcm1hbi5OYXRpdmVPcmRl",
            "clR5cGUSEAoIbWFudGlzc2EYFiABKAMSEAoIZXhwb25lbnQYFyABKBESEAoI",
            "cXVhbnRpdHkYCiABKAMSMwoDbW9pGAsgASgOMiYuYnRzLmFwaS5vcmRlcm1h",
            "bi5NYW51YWxPcmRlckluZGljYXRvchIVCg1vcGVuX3F1YW50aXR5GAwgASgD",
            "EhkKEWV4ZWN1dGVkX3F1YW50aXR5GA0gASgDEhoKEmF2Z19leGVjdXRlZF9w",
            "cmljZRgOIAEoARIbChNsYXN0X2V4ZWN1dGVkX3ByaWNlGA8gASgBEh4KFmxh",
            "c3RfZXhlY3V0ZWRfcXVhbnRpdHkYECABKAMSLwoLY3JlYXRlX3RpbWUYESAB",
            "KAsyGi5nb29nbGUucHJvdG9idWYuVGltZXN0YW1wEjQKEGxhc3RfdXBkYXRl",
            "X3RpbWUYEiABKAsyGi5nb29nbGUucHJvdG9idWYuVGltZXN0YW1wEhAKCHBy",
            "aW9yaXR5GBQgASgEEgoKAmlkGBUgASgEEjQKDXRpbWVfaW5fZm9yY2UYHiAB",
            "KA4yHS5idHMuYXBpLm9yZGVybWFuLlRpbWVJbkZvcmNlEgwKBHRleHQYHyAB",
            "KAkSGQoRaXNfZXhjaGFuZ2Vfb3JkZXIYICABKAgSQQoTYWdncmVzc29yX2lu",
            "ZGljYXRvchghIAEoDjIkLmJ0cy5hcGkub3JkZXJtYW4uQWdncmVzc29ySW5k",
            "aWNhdG9yEg8KB2V4ZWNfaWQYJCABKAkSFwoPcGFyZW50X29yZGVyX2lkGCUg",
            "ASgNEhUKDXN0b3BfbWFudGlzc2EYJyABKAMSFQoNc3RvcF9leHBvbmVudBgo",
            "IAEoEUoECAkQCkoECCIQI0oECCMQJEoECCYQJ1IFcHJpY2VSFG1hcmtldF9v",
            "cmRlcl9yZXRyaWVzQhGqAg5idHMub3JkZXJfc2lua2IGcHJvdG8z"));
      // The dependency descriptors must be listed so that type references inside OrderSink.proto
      // resolve; they are the security, timestamp and order-service descriptors. In the
      // GeneratedClrTypeInfo, the property names bind by position to the OrderEntry message's
      // fields, so their order must match.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::briribex.api.SecurityReflection.Descriptor, global::Google.Protobuf.WellKnownTypes.TimestampReflection.Descriptor, global::briribex.api.orderman.OrderServiceReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.order_sink.OrderEntry), global::briribex.order_sink.OrderEntry.Parser, new[]{ "Clordid", "SecDesc", "Account", "Owner", "Target", "SenderSubId", "Side", "NativeType", "Mantissa", "Exponent", "Quantity", "Moi", "OpenQuantity", "ExecutedQuantity", "AvgExecutedPrice", "LastExecutedPrice", "LastExecutedQuantity", "CreateTime", "LastUpdateTime", "Priority", "Id", "TimeInForce", "Text", "IsExchangeOrder", "AggressorIndicator", "ExecId", "ParentOrderId", "StopMantissa", "StopExponent" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
