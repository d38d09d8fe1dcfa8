/*
 * Builds, once per process, the protobuf FileDescriptor that describes the web API data service's
 * messages, enum and service. It rebuilds the descriptor from a serialized form kept in base64
 * text. It then links that descriptor to the descriptors it depends on and binds the CLR types,
 * their parsers and their property names to it. The message types in this namespace take their own
 * descriptors from this one, so reflection, JSON formatting and type lookup for them rest on this
 * build having succeeded.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.md {

  /// <summary>Holder for reflection information generated from lib/api/services/WebApiDataService.proto</summary>
  public static class WebApiDataServiceReflection {

    #region Descriptor
    /// <summary>File descriptor for lib/api/services/WebApiDataService.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The static constructor runs before this first read, so the value is already set unless
      // building it threw.
      get { return descriptor; }
    }
    /// <summary>
    /// Is assigned only in the static constructor, and stays fixed after it has run.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this at most once per type, before the first member access. An exception
    /// thrown here makes every later use of the class throw TypeInitializationException.
    /// </summary>
    static WebApiDataServiceReflection() {
      // Joins the string pieces and decodes the base64 text into the serialized file descriptor
      // bytes. A malformed piece makes Convert.FromBase64String throw FormatException.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CihsaWIvYXBpL3NlcnZpY2VzL1dlYkFwaURhdGFTZXJ2aWNlLnByb3RvEgpi",
            "dHMuYXBpLm1kGilsaWIvbGlic3BhcmstY29yZS9wcm90b3MvQXBpb3B0aW9u",
            "cy5wcm90bxofZ29vZ2xlL3Byb3RvYnVmL3RpbWVzdGFtcC5wcm90byKuAQoP",
            "QWdncmVnYXRlZFNsaWNlEhQKDHNsaWNlX251bWJlchgBIAEoDRIUCgx2b2x1",
            "bWVfdG90YWwYAiABKAESEwoLdm9sdW1lX21lYW4YAyABKAESFQoNdm9sdW1l",
            "X21lZGlhbhgEIAEoARIXCg92b2x1bWVfdmFyaWFuY2UYBSABKAESEgoKcHJp",
            "Y2VfbWVhbhgGIAEoARIWCg5wcmljZV92YXJpYW5jZRgHIAEoASKbAwoSVm9s",
            "dW1lRGlzdHJpYnV0aW9uEhQKDHZvbHVtZV90b3RhbBgBIAEoARITCgt2b2x1",
            "bWVfbWVhbhgCIAEoARIXCg92b2x1bWVfdmFyaWFuY2UYAyABKAESFwoPdm9s",
            "dW1lX3NrZXduZXNzGAQgASgBEhIKCnByaWNlX21lYW4YBSABKAESFgoOcHJp",
            "Y2VfdmFyaWFuY2UYBiABKAESFgoOcHJpY2Vfc2tld25lc3MYByABKAESEAoI",
            "bnVtX2RheXMYCCABKA0SFgoOc2xpY2VfZHVyYXRpb24YCSABKA0SNQoRdHJh",
            "ZGluZ19kYXlfc3RhcnQYCyABKAsyGi5nb29nbGUucHJvdG9idWYuVGltZXN0",
            "YW1wEjMKD3RyYWRpbmdfZGF5X2VuZBgMIAEoCzIaLmdvb2dsZS5wcm90b2J1",
            "Zi5UaW1lc3RhbXASGwoTY3FnX2luc3RydW1lbnRfbmFtZRgNIAEoCRIrCgZz",
            "bGljZXMYZCADKAsyGy5idHMuYXBpLm1kLkFnZ3JlZ2F0ZWRTbGljZUoECAoQ",
            "CyJhChlWb2x1bWVEaXN0cmlidXRpb25SZXF1ZXN0EhQKDHNlY3VyaXR5X2tl",
            "eRgBIAEoDRITCgtmb3JjZV9yZW5ldxgCIAEoCBIZChF0aW1lX2hvcml6b25f",
            "ZGF5cxgDIAEoDSLLAQoaVm9sdW1lRGlzdHJpYnV0aW9uUmVzcG9uc2USDwoH",
            "c3VjY2VzcxgBIAEoCBI0CgxkaXN0cmlidXRpb24YAiABKAsyHi5idHMuYXBp",
            "Lm1kLlZvbHVtZURpc3RyaWJ1dGlvbhIVCg1lcnJvcl9tZXNzYWdlGAMgASgJ",
            "EjMKBnN0YXR1cxgEIAEoDjIjLmJ0cy5hcGkubWQuV2ViQXBpRGF0YVNlcnZp",
            "Y2VTdGF0dXMSGgoSbmV4dF9yZXF1ZXN0X2RlbGF5GAUgASgNInkKFFNlc3Np",
            "b25TY2hlZHVsZUVudHJ5EgwKBG5hbWUYASABKAkSKAoEb3BlbhgCIAEoCzIa",
            "Lmdvb2dsZS5wcm90b2J1Zi5UaW1lc3RhbXASKQoFY2xvc2UYAyABKAsyGi5n",
            "b29nbGUucHJvdG9idWYuVGltZXN0YW1wIpwBCg9TZXNzaW9uU2NoZWR1bGUS",
            "GwoTY3FnX2luc3RydW1lbnRfbmFtZRgBIAEoCRIxCgdlbnRyaWVzGAIgAygL",
            "MiAuYnRzLmFwaS5tZC5TZXNzaW9uU2NoZWR1bGVFbnRyeRI5ChVsYXN0X3Vw",
            "ZGF0ZV90aW1lc3RhbXAYAyABKAsyGi5nb29nbGUucHJvdG9idWYuVGltZXN0",
            "YW1wIi4KFlNlc3Npb25TY2hlZHVsZVJlcXVlc3QSFAoMc2VjdXJpdHlfa2V5",
            "GAEgASgNIngKF1Nlc3Npb25TY2hlZHVsZVJlc3BvbnNlEg8KB3N1Y2Nlc3MY",
            "ASABKAgSNQoQc2Vzc2lvbl9zY2hlZHVsZRgCIAEoCzIbLmJ0cy5hcGkubWQu",
            "U2Vzc2lvblNjaGVkdWxlEhUKDWVycm9yX21lc3NhZ2UYAyABKAkiJAoMT0hM",
            "Q1NSZXF1ZXN0EhQKDHNlY3VyaXR5X2tleRgBIAEoDSJxCgVPSExDUxISCgpv",
            "cGVuX3ByaWNlGAEgASgBEhIKCmhpZ2hfcHJpY2UYAiABKAESEQoJbG93X3By",
            "aWNlGAMgASgBEhMKC2Nsb3NlX3ByaWNlGAQgASgBEhgKEHNldHRsZW1lbnRf",
            "cHJpY2UYBSABKAEiWQoNT0hMQ1NSZXNwb25zZRIPCgdzdWNjZXNzGAEgASgI",
            "EiAKBW9obGNzGAIgASgLMhEuYnRzLmFwaS5tZC5PSExDUxIVCg1lcnJvcl9t",
            "ZXNzYWdlGAMgASgJIk4KClRyYWRpbmdEYXkSEgoKdHJhZGVfZGF0ZRgBIAEo",
            "BBIWCg5zdGFydF91dGNfdGltZRgCIAEoBBIUCgxlbmRfdXRjX3RpbWUYAyAB",
            "KAQibwoLVHJhZGluZ0RheXMSGwoTY3FnX2luc3RydW1lbnRfbmFtZRgBIAEo",
            "CRIkCgRkYXlzGAIgAygLMhYuYnRzLmFwaS5tZC5UcmFkaW5nRGF5Eh0KFWhp",
            "c3RvcnlfbGltaXRfb25fbG9hZBgDIAEoDSIpChdTeW1ib2xSZXNvbHV0aW9u",
            "UmVxdWVzdBIOCgZzeW1ib2wYASABKAkiWwoYU3ltYm9sUmVzb2x1dGlvblJl",
            "c3BvbnNlEg8KB3N1Y2Nlc3MYASABKAgSFwoPY29udHJhY3Rfc3ltYm9sGAIg",
            "ASgJEhUKDWVycm9yX21lc3NhZ2UYAyABKAkqSAoXV2ViQXBpRGF0YVNlcnZp",
            "Y2VTdGF0dXMSCAoETm9uZRAAEhAKDEluaXRpYWxpemluZxABEhEKDVN5bmNo",
            "cm9uaXppbmcQAjL9BAoRV2ViQXBpRGF0YVNlcnZpY2USlAEKF2dldF92b2x1",
            "bWVfZGlzdHJpYnV0aW9uEiUuYnRzLmFwaS5tZC5Wb2x1bWVEaXN0cmlidXRp",
            "b25SZXF1ZXN0GiYuYnRzLmFwaS5tZC5Wb2x1bWVEaXN0cmlidXRpb25SZXNw",
            "b25zZSIqupMEJkdldCB0cmFkaW5nIGRpc3RyaWJ1dGlvbiBvbiBhIHNlY3Vy",
            "aXR5EosBChRnZXRfc2Vzc2lvbl9zY2hlZHVsZRIiLmJ0cy5hcGkubWQuU2Vz",
            "c2lvblNjaGVkdWxlUmVxdWVzdBojLmJ0cy5hcGkubWQuU2Vzc2lvblNjaGVk",
            "dWxlUmVzcG9uc2UiKrqTBCZSZXF1ZXN0cyBmb3Igc2VjdXJpdHkgc2Vzc2lv",
            "biBzY2hlZHVsZRKAAQoJZ2V0X29obGNzEhguYnRzLmFwaS5tZC5PSExDU1Jl",
            "cXVlc3QaGS5idHMuYXBpLm1kLk9ITENTUmVzcG9uc2UiPrqTBDpSZXF1ZXN0",
            "cyBPSExDUyBwcmljZXMgKE9wZW4sIEhpZ2gsIExvdywgQ2xvc2UsIFNldHRs",
            "ZW1lbnQpEnkKCmdldF9zeW1ib2wSIy5idHMuYXBpLm1kLlN5bWJvbFJlc29s",
            "dXRpb25SZXF1ZXN0GiQuYnRzLmFwaS5tZC5TeW1ib2xSZXNvbHV0aW9uUmVz",
            "cG9uc2UiILqTBBxSZXF1ZXN0cyB0byByZXNvbHZlIGEgc3ltYm9sGkWqkwRB",
            "UHJvdmlkZXMgaGlzdG9yaWNhbCBhbmQgdHJhZGluZyBzZXNzaW9uIHNjaGVk",
            "dWxlIGRhdGEgZnJvbSBXZWJBUElCDaoCCmJ0cy5hcGkubWRiBnByb3RvMw=="));
      // The dependency array reads ApioptionsReflection.Descriptor and
      // TimestampReflection.Descriptor first, so those descriptors are built before this one.
      // Entries in the GeneratedClrTypeInfo are matched by position to the declarations in the
      // bytes. The first array holds the one top-level enum, and the nested list holds fifteen
      // message types from AggregatedSlice to SymbolResolutionResponse. Each property name array
      // follows that message's field order. The three nulls on each message mean it has no oneofs,
      // nested enums or nested messages. Adding, removing or reordering a message or field in the
      // bytes needs the same change here.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::briribex.api.ApioptionsReflection.Descriptor, global::Google.Protobuf.WellKnownTypes.TimestampReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::briribex.api.md.WebApiDataServiceStatus), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.md.AggregatedSlice), global::briribex.api.md.AggregatedSlice.Parser, new[]{ "SliceNumber", "VolumeTotal", "VolumeMean", "VolumeMedian", "VolumeVariance", "PriceMean", "PriceVariance" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.md.VolumeDistribution), global::briribex.api.md.VolumeDistribution.Parser, new[]{ "VolumeTotal", "VolumeMean", "VolumeVariance", "VolumeSkewness", "PriceMean", "PriceVariance", "PriceSkewness", "NumDays", "SliceDuration", "TradingDayStart", "TradingDayEnd", "QuareviaInstrumentName", "Slices" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.md.VolumeDistributionRequest), global::briribex.api.md.VolumeDistributionRequest.Parser, new[]{ "SecurityKey", "ForceRenew", "TimeHorizonDays" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.md.VolumeDistributionResponse), global::briribex.api.md.VolumeDistributionResponse.Parser, new[]{ "Success", "Distribution", "ErrorMessage", "Status", "NextRequestDelay" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.md.SessionScheduleEntry), global::briribex.api.md.SessionScheduleEntry.Parser, new[]{ "Name", "Open", "Close" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.md.SessionSchedule), global::briribex.api.md.SessionSchedule.Parser, new[]{ "QuareviaInstrumentName", "Entries", "LastUpdateTimestamp" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.md.SessionScheduleRequest), global::briribex.api.md.SessionScheduleRequest.Parser, new[]{ "SecurityKey" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.md.SessionScheduleResponse), global::briribex.api.md.SessionScheduleResponse.Parser, new[]{ "Success", "SessionSchedule", "ErrorMessage" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.md.OHLCSRequest), global::briribex.api.md.OHLCSRequest.Parser, new[]{ "SecurityKey" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.md.OHLCS), global::briribex.api.md.OHLCS.Parser, new[]{ "OpenPrice", "HighPrice", "LowPrice", "ClosePrice", "SettlementPrice" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.md.OHLCSResponse), global::briribex.api.md.OHLCSResponse.Parser, new[]{ "Success", "Ohlcs", "ErrorMessage" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.md.TradingDay), global::briribex.api.md.TradingDay.Parser, new[]{ "TradeDate", "StartUtcTime", "EndUtcTime" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.md.TradingDays), global::briribex.api.md.TradingDays.Parser, new[]{ "QuareviaInstrumentName", "Days", "HistoryLimitOnLoad" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.md.SymbolResolutionRequest), global::briribex.api.md.SymbolResolutionRequest.Parser, new[]{ "Symbol" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.md.SymbolResolutionResponse), global::briribex.api.md.SymbolResolutionResponse.Parser, new[]{ "Success", "ContractSymbol", "ErrorMessage" }, null, null, null)
          }));
    }
    #endregion

  }
}
