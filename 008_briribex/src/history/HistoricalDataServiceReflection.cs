#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.history {

  /// <summary>Holder for reflection information generated from lib/api/services/HistoricalDataService.proto</summary>
  public static partial class HistoricalDataServiceReflection {
    #region Descriptor

    /// <summary>File descriptor for lib/api/services/HistoricalDataService.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Because any access to a static member first runs the static constructor, this getter never
      // sees the field unassigned on a normal path. If the constructor threw, for example on a bad
      // base64 piece or a failed cross-link, each later access raises TypeInitializationException
      // instead of returning null. Every caller gets the same FileDescriptor instance.
      get { return descriptor; }
    }
    /// <summary>
    /// Written only by the static constructor, once, and read afterwards only through Descriptor.
    /// Nothing in the shown code reassigns it, so all message types linked below share this one
    /// descriptor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The CLR runs a static constructor at most once per type and blocks other threads until it
    /// completes, so concurrent first reads cannot build two descriptors. Reading each dependency's
    /// Descriptor in the array below triggers that dependency's own static constructor first. This
    /// means every imported file is fully built before this file's descriptor is cross-linked
    /// against it.
    /// </summary>
    static HistoricalDataServiceReflection() {
      // The base64 text is split into many literals and joined by string.Concat before decoding,
      // and only the joined whole has meaning. Convert.FromBase64String throws FormatException if
      // the joined text is not valid base64. That exception surfaces as a type-initialization
      // failure. The decoded bytes are the serialized descriptor, and the CLR type list passed
      // below must stay consistent with them.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CixsaWIvYXBpL3NlcnZpY2VzL0hpc3RvcmljYWxEYXRhU2VydmljZS5wcm90",
            "bxILYnRzLmhpc3RvcnkaKWxpYi9saWJzcGFyay1jb3JlL3Byb3Rvcy9BcGlv",
            "cHRpb25zLnByb3RvGh9nb29nbGUvcHJvdG9idWYvdGltZXN0YW1wLnByb3Rv",
            "Gh5nb29nbGUvcHJvdG9idWYvZHVyYXRpb24ucHJvdG8aJ2xpYi9saWJzcGFy",
            "ay1jb3JlL3Byb3Rvcy9TZWN1cml0eS5wcm90bxoXbGliL21kL3Byb3Rvcy9D",
            "bzIucHJvdG8i7wMKB01ERW50cnkSNgoQbWRfdXBkYXRlX2FjdGlvbhiXAiAB",
            "KA4yGy5idHMuaGlzdG9yeS5NRFVwZGF0ZUFjdGlvbhIwCg1tZF9lbnRyeV90",
            "eXBlGI0CIAEoDjIYLmJ0cy5oaXN0b3J5Lk1ERW50cnlUeXBlEhMKC3NlY3Vy",
            "aXR5X2lkGDAgASgNEg4KBnN5bWJvbBg3IAEoCRIOCgZycHRzZXEYUyABKA0S",
            "FAoLbWRfZW50cnlfcHgYjgIgASgBEhYKDW1kX2VudHJ5X3NpemUYjwIgASgD",
            "EhkKEG51bWJlcl9vZl9vcmRlcnMY2gIgASgNEhcKDm1kX3ByaWNlX2xldmVs",
            "GP8HIAEoDRIfChZvcGVuX2Nsb3NlX3NldHRsZV9mbGFnGJ4CIAEoDRIaChFz",
            "ZXR0bGVfcHJpY2VfdHlwZRjbBSABKAkSFwoOYWdncmVzc29yX3NpZGUYpS0g",
            "ASgNEhsKEW1kX3RyYWRlX2VudHJ5X2lkGM+mAiABKAkSFQoMcmVmZXJlbmNl",
            "X2lkGKFLIAEoDRIQCghsYXN0X3F0eRggIAEoAxIQCghvcmRlcl9pZBglIAEo",
            "BBIbChFtZF9vcmRlcl9wcmlvcml0eRjLpgIgASgEEhgKDm1kX2Rpc3BsYXlf",
            "cXR5GMqmAiABKAMivAEKDE9yZGVySURFbnRyeRIQCghvcmRlcl9pZBglIAEo",
            "BBIYCg5tZF9kaXNwbGF5X3F0eRjKpgIgASgDEhsKEW1kX29yZGVyX3ByaW9y",
            "aXR5GMumAiABKAQSOgoTb3JkZXJfdXBkYXRlX2FjdGlvbhjMpgIgASgOMhsu",
            "YnRzLmhpc3RvcnkuTURVcGRhdGVBY3Rpb24SFQoMcmVmZXJlbmNlX2lkGKFL",
            "IAEoDRIQCghsYXN0X3F0eRggIAEoAyLeAgocTWFya2V0RGF0YUluY3JlbWVu",
            "dGFsUmVmcmVzaBIuCgp0cmFkZV9kYXRlGEsgASgLMhouZ29vZ2xlLnByb3Rv",
            "YnVmLlRpbWVzdGFtcBIdCgttc2dfc2VxX251bRgiIAEoDUII2JMEIuiTBAES",
            "OgoMc2VuZGluZ190aW1lGDQgASgLMhouZ29vZ2xlLnByb3RvYnVmLlRpbWVz",
            "dGFtcEII2JMENOiTBAESMQoNdHJhbnNhY3RfdGltZRg8IAEoCzIaLmdvb2ds",
            "ZS5wcm90b2J1Zi5UaW1lc3RhbXASHgoVbWF0Y2hfZXZlbnRfaW5kaWNhdG9y",
            "GKctIAEoCRIpCgptZF9lbnRyaWVzGIwCIAMoCzIULmJ0cy5oaXN0b3J5Lk1E",
            "RW50cnkSNQoQb3JkZXJfaWRfZW50cmllcxjJpgIgAygLMhkuYnRzLmhpc3Rv",
            "cnkuT3JkZXJJREVudHJ5IuECCgVTbGljZRIpCgViZWdpbhgKIAEoCzIaLmdv",
            "b2dsZS5wcm90b2J1Zi5UaW1lc3RhbXASJwoDZW5kGBQgASgLMhouZ29vZ2xl",
            "LnByb3RvYnVmLlRpbWVzdGFtcBISCgpidXlfdm9sdW1lGB4gASgDEhUKDWF2",
            "Z19idXlfcHJpY2UYKCABKAESEwoLc2VsbF92b2x1bWUYMiABKAMSFgoOYXZn",
            "X3NlbGxfcHJpY2UYPCABKAESFAoMdG90YWxfdm9sdW1lGEYgASgDEhIKCnBy",
            "aWNlX21lYW4YUCABKAESFgoOcHJpY2VfdmFyaWFuY2UYWiABKAESEQoJc2l6",
            "ZV9tZWFuGGQgASgBEhUKDXNpemVfdmFyaWFuY2UYbiABKAESEwoLcmV0dXJu",
            "X21lYW4YeCABKAESGAoPcmV0dXJuX3ZhcmlhbmNlGIIBIAEoARIRCghuc2Ft",
            "cGxlcxiWASABKA0iVwoGU2xpY2VzEiUKCXNsaWNlX3ZlYxgKIAMoCzISLmJ0",
            "cy5oaXN0b3J5LlNsaWNlEiYKA2RfdBg8IAEoCzIZLmdvb2dsZS5wcm90b2J1",
            "Zi5EdXJhdGlvbiKFAgoRU2xpY2VEaXN0cmlidXRpb24SKQoFYmVnaW4YCiAB",
            "KAsyGi5nb29nbGUucHJvdG9idWYuVGltZXN0YW1wEicKA2VuZBgUIAEoCzIa",
            "Lmdvb2dsZS5wcm90b2J1Zi5UaW1lc3RhbXASFAoMdm9sdW1lX3RvdGFsGBkg",
            "ASgBEhMKC3ZvbHVtZV9tZWFuGB4gASgBEhcKD3ZvbHVtZV92YXJpYW5jZRgo",
            "IAEoARISCgpwcmljZV9tZWFuGDIgASgBEhYKDnByaWNlX3ZhcmlhbmNlGDwg",
            "ASgBEhMKC3JldHVybl9tZWFuGEYgASgBEhcKD3JldHVybl92YXJpYW5jZRhQ",
            "IAEoASKKAwoTVHJhZGluZ0Rpc3RyaWJ1dGlvbhIUCgx2b2x1bWVfdG90YWwY",
            "BSABKAESEwoLdm9sdW1lX21lYW4YCiABKAESFwoPdm9sdW1lX3ZhcmlhbmNl",
            "GBQgASgBEhcKD3ZvbHVtZV9za2V3bmVzcxgeIAEoARISCgpwcmljZV9tZWFu",
            "GCggASgBEhYKDnByaWNlX3ZhcmlhbmNlGDIgASgBEhYKDnByaWNlX3NrZXdu",
            "ZXNzGDwgASgBEhMKC3JldHVybl9tZWFuGEYgASgBEhcKD3JldHVybl92YXJp",
            "YW5jZRhQIAEoARIXCg9yZXR1cm5fc2tld25lc3MYWiABKAESLAoIc2xpY2Vf",
            "ZHQYlgEgASgLMhkuZ29vZ2xlLnByb3RvYnVmLkR1cmF0aW9uEhgKD25vcm1h",
            "bGl6ZWRfZGF5cxigASABKAESEQoIbnVtX2RheXMYqgEgASgBEjAKB3hzbGlj",
            "ZXMYyAEgAygLMh4uYnRzLmhpc3RvcnkuU2xpY2VEaXN0cmlidXRpb24igAIK",
            "C1NsaWNlc1F1ZXJ5EiAKCGV4Y2hhbmdlGAogASgOMg4uYnRzLmFwaS5WZW51",
            "ZRIOCgZzeW1ib2wYFCABKAkSLAoNc2VjdXJpdHlfdHlwZRgeIAEoDjIVLmJ0",
            "cy5hcGkuU2VjdXJpdHlUeXBlEhUKDXNlY3VyaXR5X2Rlc2MYIyABKAkSKQoF",
            "YmVnaW4YKCABKAsyGi5nb29nbGUucHJvdG9idWYuVGltZXN0YW1wEicKA2Vu",
            "ZBgyIAEoCzIaLmdvb2dsZS5wcm90b2J1Zi5UaW1lc3RhbXASJgoDZF90GDwg",
            "ASgLMhkuZ29vZ2xlLnByb3RvYnVmLkR1cmF0aW9uIo0CChhUcmFkaW5nRGlz",
            "dHJpYnV0aW9uUXVlcnkSIAoIZXhjaGFuZ2UYCiABKA4yDi5idHMuYXBpLlZl",
            "bnVlEg4KBnN5bWJvbBgUIAEoCRIsCg1zZWN1cml0eV90eXBlGB4gASgOMhUu",
            "YnRzLmFwaS5TZWN1cml0eVR5cGUSFQoNc2VjdXJpdHlfZGVzYxgjIAEoCRIp",
            "CgViZWdpbhgoIAEoCzIaLmdvb2dsZS5wcm90b2J1Zi5UaW1lc3RhbXASJwoD",
            "ZW5kGDIgASgLMhouZ29vZ2xlLnByb3RvYnVmLlRpbWVzdGFtcBImCgNkX3QY",
            "PCABKAsyGS5nb29nbGUucHJvdG9idWYuRHVyYXRpb24iQQoITURTdHJlYW0S",
            "NQoCbWQYCiADKAsyKS5idHMuaGlzdG9yeS5NYXJrZXREYXRhSW5jcmVtZW50",
            "YWxSZWZyZXNoIr8CCgdNRFF1ZXJ5EiAKCGV4Y2hhbmdlGAogASgOMg4uYnRz",
            "LmFwaS5WZW51ZRIOCgZzeW1ib2wYFCABKAkSLAoNc2VjdXJpdHlfdHlwZRge",
            "IAEoDjIVLmJ0cy5hcGkuU2VjdXJpdHlUeXBlEigKBHNraXAYIyABKAsyGi5n",
            "b29nbGUucHJvdG9idWYuVGltZXN0YW1wEikKBWJlZ2luGCggASgLMhouZ29v",
            "Z2xlLnByb3RvYnVmLlRpbWVzdGFtcBInCgNlbmQYMiABKAsyGi5nb29nbGUu",
            "cHJvdG9idWYuVGltZXN0YW1wEjQKCnF1ZXJ5X3R5cGUYPCABKA4yIC5idHMu",
            "aGlzdG9yeS5NRFF1ZXJ5Lk1EUXVlcnlUeXBlIiAKC01EUXVlcnlUeXBlEgcK",
            "A01CTxAAEggKBFRJQ0sQASLVAQoNUHJvY2Vzc2VkQm9vaxIUCgxib29rX3Nl",
            "cV9udW0YASABKA0SEwoLbXNnX3NlcV9udW0YCiABKA0SMAoMc2VuZGluZ190",
            "aW1lGBQgASgLMhouZ29vZ2xlLnByb3RvYnVmLlRpbWVzdGFtcBIxCg10cmFu",
            "c2FjdF90aW1lGB4gASgLMhouZ29vZ2xlLnByb3RvYnVmLlRpbWVzdGFtcBIQ",
            "CghzZWN1cml0eRgoIAEoCRIiCgRib29rGDIgASgLMhQuYnRzLmNvMi5Cb29r",
            "TWVzc2FnZSKOAgoKTUJPTWVzc2FnZRIuCgp0cmFkZV9kYXRlGAUgASgLMhou",
            "Z29vZ2xlLnByb3RvYnVmLlRpbWVzdGFtcBITCgttc2dfc2VxX251bRgKIAEo",
            "DRIwCgxzZW5kaW5nX3RpbWUYFCABKAsyGi5nb29nbGUucHJvdG9idWYuVGlt",
            "ZXN0YW1wEjEKDXRyYW5zYWN0X3RpbWUYHiABKAsyGi5nb29nbGUucHJvdG9i",
            "dWYuVGltZXN0YW1wEiYKCG1kX2VudHJ5GDIgASgLMhQuYnRzLmhpc3Rvcnku",
            "TURFbnRyeRIuCgtvcmRlcl9lbnRyeRg8IAEoCzIZLmJ0cy5oaXN0b3J5Lk9y",
            "ZGVySURFbnRyeSLyBAoKSGlzdG9yeVJvdxIuCgp0cmFkZV9kYXRlGAUgASgL",
            "MhouZ29vZ2xlLnByb3RvYnVmLlRpbWVzdGFtcBITCgttc2dfc2VxX251bRgK",
            "IAEoDRIwCgxzZW5kaW5nX3RpbWUYFCABKAsyGi5nb29nbGUucHJvdG9idWYu",
            "VGltZXN0YW1wEjEKDXRyYW5zYWN0X3RpbWUYHiABKAsyGi5nb29nbGUucHJv",
            "dG9idWYuVGltZXN0YW1wEiMKCHNlY3VyaXR5GCMgASgLMhEuYnRzLmFwaS5T",
            "ZWN1cml0eRIVCg1zZWN1cml0eV9kZXNjGCggASgJEiIKBGJvb2sYMiABKAsy",
            "FC5idHMuY28yLkJvb2tNZXNzYWdlEikKCHRvcF9ib29rGDcgASgLMhcuYnRz",
            "LmNvMi5Ub3BCb29rTWVzc2FnZRIkCgV0cmFkZRg8IAEoCzIVLmJ0cy5jbzIu",
            "VHJhZGVNZXNzYWdlEi4KDm1ib19maXhlZF9ib29rGMgBIAEoCzIVLmJ0cy5j",
            "bzIuTUJPRml4ZWRCb29rEi0KC21ib191cGRhdGVzGKwCIAMoCzIXLmJ0cy5j",
            "bzIuTUJPT3JkZXJVcGRhdGUSNQoCbWQYUCABKAsyKS5idHMuaGlzdG9yeS5N",
            "YXJrZXREYXRhSW5jcmVtZW50YWxSZWZyZXNoEiYKCG1kX2VudHJ5GFogASgL",
            "MhQuYnRzLmhpc3RvcnkuTURFbnRyeRITCgtlbnRyeV9pbmRleBhfIAEoBRIp",
            "CgZvcmRlcnMYZCADKAsyGS5idHMuaGlzdG9yeS5PcmRlcklERW50cnlKBAhG",
            "EEdSBW9yZGVyKkgKDk1EVXBkYXRlQWN0aW9uEhgKFE1EVXBkYXRlQWN0aW9u",
            "X1VOU0VUEAASBwoDTkVXEDASCgoGQ0hBTkdFEDESBwoDREVMEDIqbAoLTURF",
            "bnRyeVR5cGUSFQoRTURFbnRyeVR5cGVfVU5TRVQQABIHCgNCSUQQMBIJCgVP",
            "RkZFUhAxEgkKBVRSQURFEDISEQoNT1BFTklOR19QUklDRRA0EhQKEFNFVFRM",
            "RU1FTlRfUFJJQ0UQNjL/AQoVSGlzdG9yaWNhbERhdGFTZXJ2aWNlEkMKEmdl",
            "dF90cmFkaW5nX3NsaWNlcxIYLmJ0cy5oaXN0b3J5LlNsaWNlc1F1ZXJ5GhMu",
            "YnRzLmhpc3RvcnkuU2xpY2VzEmMKGGdldF90cmFkaW5nX2Rpc3RyaWJ1dGlv",
            "bhIlLmJ0cy5oaXN0b3J5LlRyYWRpbmdEaXN0cmlidXRpb25RdWVyeRogLmJ0",
            "cy5oaXN0b3J5LlRyYWRpbmdEaXN0cmlidXRpb24SPAoNZ2V0X21kX3N0cmVh",
            "bRIULmJ0cy5oaXN0b3J5Lk1EUXVlcnkaFS5idHMuaGlzdG9yeS5NRFN0cmVh",
            "bUIR+AEBqgILYnRzLmhpc3RvcnliBnByb3RvMw=="));
      // FromGeneratedCode parses the bytes, resolves imports against the five dependency
      // descriptors in the given array, and attaches CLR metadata. The first GeneratedClrTypeInfo
      // argument lists the top-level enums MDUpdateAction and MDEntryType. The next array holds
      // fourteen message entries, each with its type, its static Parser, property names, null
      // oneof names, and nested enums (only MDQuery has one, MDQueryType), then null nested
      // messages. Entries pair with descriptor messages by position, and property names pair with
      // fields by position. For example, MDEntry lists eighteen names, so field one maps to
      // MdUpdateAction and field eighteen to MdDisplayQty. Reordering any list breaks that
      // mapping.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::briribex.api.ApioptionsReflection.Descriptor, global::Google.Protobuf.WellKnownTypes.TimestampReflection.Descriptor, global::Google.Protobuf.WellKnownTypes.DurationReflection.Descriptor, global::briribex.api.SecurityReflection.Descriptor, global::briribex.co2.Co2Reflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::briribex.history.MDUpdateAction), typeof(global::briribex.history.MDEntryType), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.history.MDEntry), global::briribex.history.MDEntry.Parser, new[]{ "MdUpdateAction", "MdEntryType", "SecurityId", "Symbol", "Rptseq", "MdEntryPx", "MdEntrySize", "NumberOfOrders", "MdPriceLevel", "OpenCloseSettleFlag", "SettlePriceType", "AggressorSide", "MdTradeEntryId", "ReferenceId", "LastQty", "OrderId", "MdOrderPriority", "MdDisplayQty" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.history.OrderIDEntry), global::briribex.history.OrderIDEntry.Parser, new[]{ "OrderId", "MdDisplayQty", "MdOrderPriority", "OrderUpdateAction", "ReferenceId", "LastQty" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.history.MarketDataIncrementalRefresh), global::briribex.history.MarketDataIncrementalRefresh.Parser, new[]{ "TradeDate", "MsgSeqNum", "SendingTime", "TransactTime", "MatchEventIndicator", "MdEntries", "OrderIdEntries" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.history.Slice), global::briribex.history.Slice.Parser, new[]{ "Begin", "End", "BuyVolume", "AvgBuyPrice", "SellVolume", "AvgSellPrice", "TotalVolume", "PriceMean", "PriceVariance", "SizeMean", "SizeVariance", "ReturnMean", "ReturnVariance", "Nsamples" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.history.Slices), global::briribex.history.Slices.Parser, new[]{ "SliceVec", "DT" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.history.SliceDistribution), global::briribex.history.SliceDistribution.Parser, new[]{ "Begin", "End", "VolumeTotal", "VolumeMean", "VolumeVariance", "PriceMean", "PriceVariance", "ReturnMean", "ReturnVariance" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.history.TradingDistribution), global::briribex.history.TradingDistribution.Parser, new[]{ "VolumeTotal", "VolumeMean", "VolumeVariance", "VolumeSkewness", "PriceMean", "PriceVariance", "PriceSkewness", "ReturnMean", "ReturnVariance", "ReturnSkewness", "SliceDt", "NormalizedDays", "NumDays", "Xslices" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.history.SlicesQuery), global::briribex.history.SlicesQuery.Parser, new[]{ "Exchange", "Symbol", "SecurityType", "SecurityDesc", "Begin", "End", "DT" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.history.TradingDistributionQuery), global::briribex.history.TradingDistributionQuery.Parser, new[]{ "Exchange", "Symbol", "SecurityType", "SecurityDesc", "Begin", "End", "DT" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.history.MDStream), global::briribex.history.MDStream.Parser, new[]{ "Md" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.history.MDQuery), global::briribex.history.MDQuery.Parser, new[]{ "Exchange", "Symbol", "SecurityType", "Skip", "Begin", "End", "QueryType" }, null, new[]{ typeof(global::briribex.history.MDQuery.Types.MDQueryType) }, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.history.ProcessedBook), global::briribex.history.ProcessedBook.Parser, new[]{ "BookSeqNum", "MsgSeqNum", "SendingTime", "TransactTime", "Security", "Book" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.history.MBOMessage), global::briribex.history.MBOMessage.Parser, new[]{ "TradeDate", "MsgSeqNum", "SendingTime", "TransactTime", "MdEntry", "OrderEntry" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.history.HistoryRow), global::briribex.history.HistoryRow.Parser, new[]{ "TradeDate", "MsgSeqNum", "SendingTime", "TransactTime", "Security", "SecurityDesc", "Book", "TopBook", "Trade", "MboFixedBook", "MboUpdates", "Md", "MdEntry", "EntryIndex", "Orders" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
