#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api {

  /// <summary>Holder for reflection information generated from lib/libspark-core/protos/Security.proto</summary>
  public static class SecurityReflection {
    #region Descriptor
    /// <summary>
    /// Stays null until the static constructor finishes. The CLR runs that constructor before any
    /// static member is used, so readers never see null. If building the descriptor throws, the
    /// type initializer fails, and every later use of this class throws TypeInitializationException
    /// instead of retrying.
    /// </summary>
    private static pbr::FileDescriptor descriptor;
    /// <summary>
    /// Gives other code the single FileDescriptor built below. Message and enum descriptors can be
    /// read from it, for example through MessageTypes and EnumTypes. There is no setter, so callers
    /// all share one instance that cannot be replaced from outside.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      // The first read of this property triggers the static constructor, so that read pays the
      // cost of decoding and parsing the descriptor bytes. Every later read only returns the
      // cached reference.
      get { return descriptor; }
    }
    /// <summary>
    /// The CLR runs this constructor exactly once, with its type-initialization locking, so
    /// concurrent first readers do not build two descriptors. The dependency descriptors are read
    /// inside the FromGeneratedCode call. This runs the static constructors of TimestampReflection
    /// and ApioptionsReflection before this file's descriptor is built, so names from those files
    /// can be resolved.
    /// </summary>
    static SecurityReflection() {
      // The pieces are joined into one string before decoding, so a split may fall anywhere and
      // need not line up with the 4-character base64 groups. A malformed character or bad length
      // makes Convert.FromBase64String throw FormatException, which fails the type initializer.
      // The decoded bytes must describe exactly the enums, messages, fields and oneofs that the
      // type table below lists, in the same order. Changing the text without changing that table,
      // or the reverse, breaks descriptor construction or field binding.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CidsaWIvbGlic3BhcmstY29yZS9wcm90b3MvU2VjdXJpdHkucHJvdG8SB2J0",
            "cy5hcGkaH2dvb2dsZS9wcm90b2J1Zi90aW1lc3RhbXAucHJvdG8aKWxpYi9s",
            "aWJzcGFyay1jb3JlL3Byb3Rvcy9BcGlvcHRpb25zLnByb3RvIusBChBHTEJY",
            "RXhjaGFuZ2VEYXRhEhMKC2V4Y2hhbmdlX2lkGAogASgEEhUKDXNlY3VyaXR5",
            "X2Rlc2MYFCABKAkSEAoIY2ZpX2NvZGUYFSABKAkSEgoKY21lX3N5bWJvbBgW",
            "IAEoCRIgChhkb19ub3RfdXNlX21haW5fZnJhY3Rpb24YHiABKA0SHwoXZG9f",
            "bm90X3VzZV9zdWJfZnJhY3Rpb24YHyABKA0SJwofZG9fbm90X3VzZV9wcmlj",
            "ZV9kaXNwbGF5X2Zvcm1hdBggIAEoDRIZChFtYXJrZXRfc2VnbWVudF9pZBgh",
            "IAEoDSJRChBDQk9FRXhjaGFuZ2VEYXRhEhMKC2V4Y2hhbmdlX2lkGAogASgD",
            "EhUKDXNlY3VyaXR5X2Rlc2MYFCABKAkSEQoJY2xhc3Nfa2V5GB4gASgFIlQK",
            "E0NCT0VDRkVFeGNoYW5nZURhdGESEwoLZXhjaGFuZ2VfaWQYCiABKAMSFQoN",
            "c2VjdXJpdHlfZGVzYxgUIAEoCRIRCgljbGFzc19rZXkYHiABKAUipgIKD0lD",
            "RUV4Y2hhbmdlRGF0YRITCgtleGNoYW5nZV9pZBgKIAEoAxIVCg1zZWN1cml0",
            "eV9kZXNjGA8gASgJEhkKEXByaWNlX2Rlbm9taW5hdG9yGBEgASgFEhgKEGRl",
            "YWxfZGVub21pbmF0b3IYFCABKAUSGgoSc2V0dGxlX2Rlbm9taW5hdG9yGB4g",
            "ASgFEhoKEm1hcmtldF9kZXNjcmlwdGlvbhhkIAEoCRIVCg1jbGVhcmVkX2Fs",
            "aWFzGG4gASgJEhQKDHByb2R1Y3RfbmFtZRh4IAEoCRISCglodWJfYWxpYXMY",
            "ggEgASgJEhMKCnN0cmlwX25hbWUYjAEgASgJEhEKCG1pY19jb2RlGJYBIAEo",
            "CRIRCghpc19zdHJpcBigASABKAgiVgoPQ1FHRXhjaGFuZ2VEYXRhEhMKC2V4",
            "Y2hhbmdlX2lkGAogASgDEhUKDXNlY3VyaXR5X2Rlc2MYFCABKAkSFwoPaW5z",
            "dHJ1bWVudF9uYW1lGB4gASgJIkEKE0dlbmVyYWxFeGNoYW5nZURhdGESEwoL",
            "ZXhjaGFuZ2VfaWQYCiABKAMSFQoNc2VjdXJpdHlfZGVzYxgUIAEoCSJ0Cg5G",
            "dXR1cmVDb250cmFjdBIXCg9leHBpcmF0aW9uX3llYXIYFCABKA0SGAoQZXhw",
            "aXJhdGlvbl9tb250aBgeIAEoDRIWCg5leHBpcmF0aW9uX2RheRgoIAEoDRIX",
            "Cg9leHBpcmF0aW9uX3RpbWUYMiABKAQiigIKDk9wdGlvbkNvbnRyYWN0Eg4K",
            "BnN0cmlrZRgBIAEoARIXCg9leHBpcmF0aW9uX3llYXIYAiABKA0SGAoQZXhw",
            "aXJhdGlvbl9tb250aBgDIAEoDRIWCg5leHBpcmF0aW9uX2RheRgEIAEoDRIk",
            "CghjYWxsX3B1dBgFIAEoDjISLmJ0cy5hcGkuUHV0T3JDYWxsEhcKD2V4cGly",
            "YXRpb25fdGltZRgIIAEoBBIuCg5leGVyY2lzZV9zdHlsZRgJIAEoDjIWLmJ0",
            "cy5hcGkuRXhlcmNpc2VTdHlsZRIuChN1bmRlcmx5aW5nX3NlY3VyaXR5GAog",
            "ASgLMhEuYnRzLmFwaS5TZWN1cml0eSLdAQoLQ29udHJhY3RMZWcSIwoIc2Vj",
            "dXJpdHkYCiABKAsyES5idHMuYXBpLlNlY3VyaXR5EhAKCHF1YW50aXR5GBQg",
            "ASgBEhsKBHNpZGUYHiABKA4yDS5idHMuYXBpLlNpZGUSGgoQcHJpY2VfbXVs",
            "dGlwbGllchgoIAEoAUgAEg8KBXByaWNlGC0gASgBSAASEQoJbGVnX2RlbHRh",
            "GDIgASgBEjEKEG1hcmtldF9kYXRhX3R5cGUYPCABKA4yFy5idHMuYXBpLk1h",
            "cmtldERhdGFUeXBlQgcKBVByaWNlIlgKDlNwcmVhZENvbnRyYWN0EhIKCm5v",
            "cm1hbGl6ZWQYASABKAgSDgoGaXNfdWRzGAIgASgIEiIKBGxlZ3MYCiADKAsy",
            "FC5idHMuYXBpLkNvbnRyYWN0TGVnIr4BChFTeW50aGV0aWNDb250cmFjdBIM",
            "CgRuYW1lGAEgASgJEiIKBGxlZ3MYFCADKAsyFC5idHMuYXBpLkNvbnRyYWN0",
            "TGVnEjgKCnByaWNlX2NhbGMYHiABKA4yJC5idHMuYXBpLlN5bnRoZXRpY0Nv",
            "bnRyYWN0LlByaWNlQ2FsYyI9CglQcmljZUNhbGMSFgoSUFJJQ0VDQUxDX1NU",
            "QU5EQVJEEAASGAoUUFJJQ0VDQUxDX05FVF9DSEFOR0UQASJvChNGaXhlZElu",
            "Y29tZUNvbnRyYWN0EhMKC2NvdXBvbl9yYXRlGBQgASgBEhUKDW1hdHVyaXR5",
            "X3llYXIYHiABKA0SFgoObWF0dXJpdHlfbW9udGgYKCABKA0SFAoMbWF0dXJp",
            "dHlfZGF5GDIgASgNIhAKDkVxdWl0eUNvbnRyYWN0IjAKEVZhcmlhYmxlVGlj",
            "a0VudHJ5Eg0KBWJvdW5kGAEgASgBEgwKBHRpY2sYAiABKAEimQIKFUNvbnRy",
            "YWN0U3BlY2lmaWNhdGlvbhIMCgR0aWNrGAogASgBEjcKE3ZhcmlhYmxlX3Rp",
            "Y2tfdGFibGUYIyADKAsyGi5idHMuYXBpLlZhcmlhYmxlVGlja0VudHJ5Eh4K",
            "FmRlcHJlY2F0ZWRfcHJpY2VfYnJlYWsYFCABKAESHAoUZGVwcmVjYXRlZF9o",
            "aWdoX3RpY2sYHiABKAESFgoOY2FzaF9wZXJfcG9pbnQYKCABKAESGAoQcHJp",
            "Y2VfbXVsdGlwbGllchgyIAEoARIVCg1tYWluX2ZyYWN0aW9uGDwgASgNEhQK",
            "DHN1Yl9mcmFjdGlvbhg9IAEoDRIcChRwcmljZV9kaXNwbGF5X2Zvcm1hdBg+",
            "IAEoDSKLBgoIU2VjdXJpdHkSFAoMc3Vic2NyaWJhYmxlGAEgASgIEhAKAmlk",
            "GAogASgNQgSwkwQBEg4KBnN5bWJvbBgLIAEoCRIMCgRwcGlkGA8gASgJEiAK",
            "CGV4Y2hhbmdlGBQgASgOMg4uYnRzLmFwaS5WZW51ZRI1Cg1jb250cmFjdF9z",
            "cGVjGB4gASgLMh4uYnRzLmFwaS5Db250cmFjdFNwZWNpZmljYXRpb24SIwoI",
            "Y3VycmVuY3kYKCABKA4yES5idHMuYXBpLkN1cnJlbmN5EikKBmZ1dHVyZRhk",
            "IAEoCzIXLmJ0cy5hcGkuRnV0dXJlQ29udHJhY3RIABIpCgZvcHRpb24YZSAB",
            "KAsyFy5idHMuYXBpLk9wdGlvbkNvbnRyYWN0SAASKQoGc3ByZWFkGG4gASgL",
            "MhcuYnRzLmFwaS5TcHJlYWRDb250cmFjdEgAEi8KCXN5bnRoZXRpYxh4IAEo",
            "CzIaLmJ0cy5hcGkuU3ludGhldGljQ29udHJhY3RIABI1CgxmaXhlZF9pbmNv",
            "bWUYjAEgASgLMhwuYnRzLmFwaS5GaXhlZEluY29tZUNvbnRyYWN0SAASKgoG",
            "ZXF1aXR5GJYBIAEoCzIXLmJ0cy5hcGkuRXF1aXR5Q29udHJhY3RIABIqCgRn",
            "bGJ4GMgBIAEoCzIZLmJ0cy5hcGkuR0xCWEV4Y2hhbmdlRGF0YUgBEioKBGNi",
            "b2UY0gEgASgLMhkuYnRzLmFwaS5DQk9FRXhjaGFuZ2VEYXRhSAESLAoDY2Zl",
            "GNwBIAEoCzIcLmJ0cy5hcGkuQ0JPRUNGRUV4Y2hhbmdlRGF0YUgBEigKA2lj",
            "ZRjmASABKAsyGC5idHMuYXBpLklDRUV4Y2hhbmdlRGF0YUgBEigKA2NxZxjw",
            "ASABKAsyGC5idHMuYXBpLkNRR0V4Y2hhbmdlRGF0YUgBEjAKB2dlbmVyYWwY",
            "+gEgASgLMhwuYnRzLmFwaS5HZW5lcmFsRXhjaGFuZ2VEYXRhSAFCCgoIQ29u",
            "dHJhY3RCDgoMRXhjaGFuZ2VEYXRhIjMKDFNlY3VyaXR5TGlzdBIjCghzZWN1",
            "cml0eRgBIAMoCzIRLmJ0cy5hcGkuU2VjdXJpdHkiYAoHUHJvZHVjdBIgCghl",
            "eGNoYW5nZRgBIAEoDjIOLmJ0cy5hcGkuVmVudWUSIwoEdHlwZRgCIAEoDjIV",
            "LmJ0cy5hcGkuU2VjdXJpdHlUeXBlEg4KBnN5bWJvbBgDIAEoCSqyAQoFVmVu",
            "dWUSDwoLVkVOVUVfVU5TRVQQABINCglWRU5VRV9CVFMQARINCglWRU5VRV9T",
            "SU0QAhIPCgpWRU5VRV9DQk9FEM0BEhIKDVZFTlVFX0NCT0VDRkUQzwESDwoK",
            "VkVOVUVfR0xCWBCtAhIOCglWRU5VRV9JQ0UQsgISEAoMVkVOVUVfU0lNSUNF",
            "EAMSDQoJVkVOVUVfQ1FHEAQSEwoOVkVOVUVfSU5URVJOQUwQwD4qkwIKDFNl",
            "Y3VyaXR5VHlwZRIWChJTRUNVUklUWVRZUEVfVU5TRVQQABIdChFTRUNVUklU",
            "WVRZUEVfU1BPVBABGgbikwQCQ1MSIAoTU0VDVVJJVFlUWVBFX09QVElPThAC",
            "GgfikwQDT1BUEiAKE1NFQ1VSSVRZVFlQRV9GVVRVUkUQAxoH4pMEA0ZVVBIg",
            "ChNTRUNVUklUWVRZUEVfU1BSRUFEEAQaB+KTBANTUEQSGgoWU0VDVVJJVFlU",
            "WVBFX1NZTlRIRVRJQxAFEiUKGVNFQ1VSSVRZVFlQRV9GSVhFRF9JTkNPTUUQ",
            "BhoG4pMEAkZJEiMKE1NFQ1VSSVRZVFlQRV9FUVVJVFkQBxoK4pMEBkVRVUlU",
            "WSqqAgoIQ3VycmVuY3kSEAoMQ1VSUkVOQ1lfVVNEEAASEAoMQ1VSUkVOQ1lf",
            "RVVSEAESEAoMQ1VSUkVOQ1lfSlBZEAISEAoMQ1VSUkVOQ1lfR0JQEAMSEAoM",
            "Q1VSUkVOQ1lfQ0hGEAQSEAoMQ1VSUkVOQ1lfQ0FEEAUSEAoMQ1VSUkVOQ1lf",
            "QVVEEAYSEAoMQ1VSUkVOQ1lfTlpEEAcSEAoMQ1VSUkVOQ1lfU0VLEAgSEAoM",
            "Q1VSUkVOQ1lfTk9LEAkSEAoMQ1VSUkVOQ1lfUlVCEAoSEAoMQ1VSUkVOQ1lf",
            "U0dEEAsSEAoMQ1VSUkVOQ1lfSEtEEAwSEAoMQ1VSUkVOQ1lfSU5SEA0SEAoM",
            "Q1VSUkVOQ1lfUk1CEA4SEAoMQ1VSUkVOQ1lfQ05IEA8qYgoHQ01FTWljcxIJ",
            "CgVVTlNFVBAAEgcKA0NNRRABEgkKBU5ZTUVYEAISBwoDQ0JUEAMSCQoFQ09N",
            "RVgQBBIHCgNNR0UQBRIHCgNETUUQBhIJCgVOWU1TVxAHEgcKA0ZYUxAIKkUK",
            "B0lDRU1pY3MSDAoISUZfVU5TRVQQABIHCgNJRlUQARIHCgNJRkUQAhIHCgNJ",
            "RkwQAxIHCgNJRkMQBBIICgRJRkVOEAUqRQoEU2lkZRISCg5TSURFX1VOREVG",
            "SU5FRBAAEhMKCFNJREVfQlVZEDEaBeKTBAExEhQKCVNJREVfU0VMTBAyGgXi",
            "kwQBMiqJAQoMUmVsYXRpdmVTaWRlEhoKFlJFTEFUSVZFU0lERV9VTkRFRklO",
            "RUQQABIZChVSRUxBVElWRVNJREVfT1BQT1NJVEUQARIVChFSRUxBVElWRVNJ",
            "REVfU0FNRRACEhQKEFJFTEFUSVZFU0lERV9CVVkQMRIVChFSRUxBVElWRVNJ",
            "REVfU0VMTBAyKjIKCVB1dE9yQ2FsbBIRCg1QVVRPUkNBTExfUFVUEAASEgoO",
            "UFVUT1JDQUxMX0NBTEwQASpACg5NYXJrZXREYXRhVHlwZRIWChJNQVJLRVRf",
            "REFUQV9NRVJHRUQQABIWChJNQVJLRVRfREFUQV9ESVJFQ1QQASqbAQoNRXhl",
            "cmNpc2VTdHlsZRIZChVFWEVSQ0lTRV9TVFlMRV9OT1RTRVQQABIbChdFWEVS",
            "Q0lTRV9TVFlMRV9FVVJPUEVBThABEhsKF0VYRVJDSVNFX1NUWUxFX0FNRVJJ",
            "Q0FOEAISGwoXRVhFUkNJU0VfU1RZTEVfQkVSTVVEQU4QAxIYChRFWEVSQ0lT",
            "RV9TVFlMRV9BU0lBThAEQg34AQGqAgdidHMuYXBpYgZwcm90bzM="));
      // The first GeneratedClrTypeInfo lists 10 top-level enum types, and its array lists 18
      // message types, matched by position with the schema's declarations. Each message entry
      // gives the CLR type, its static Parser, the CLR property names in field order, the oneof
      // names, nested enum types and nested message infos. Null means the message has none of that
      // kind. ContractLeg declares one oneof, Price. Security declares two, Contract and
      // ExchangeData. SyntheticContract carries one nested enum, PriceCalc. EquityContract passes
      // null for its property names because it has no fields. Adding a field means appending its
      // property name at the matching position.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Google.Protobuf.WellKnownTypes.TimestampReflection.Descriptor, global::briribex.api.ApioptionsReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::briribex.api.Venue), typeof(global::briribex.api.SecurityType), typeof(global::briribex.api.Currency), typeof(global::briribex.api.CMEMics), typeof(global::briribex.api.ICEMics), typeof(global::briribex.api.Side), typeof(global::briribex.api.RelativeSide), typeof(global::briribex.api.PutOrCall), typeof(global::briribex.api.MarketDataType), typeof(global::briribex.api.ExerciseStyle), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.GLBXExchangeData), global::briribex.api.GLBXExchangeData.Parser, new[]{ "ExchangeId", "SecurityDesc", "CfiCode", "CmeSymbol", "DoNotUseMainFraction", "DoNotUseSubFraction", "DoNotUsePriceDisplayFormat", "MarketSegmentId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.CBOEExchangeData), global::briribex.api.CBOEExchangeData.Parser, new[]{ "ExchangeId", "SecurityDesc", "ClassKey" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.CBOECFEExchangeData), global::briribex.api.CBOECFEExchangeData.Parser, new[]{ "ExchangeId", "SecurityDesc", "ClassKey" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.ICEExchangeData), global::briribex.api.ICEExchangeData.Parser, new[]{ "ExchangeId", "SecurityDesc", "PriceDenominator", "DealDenominator", "SettleDenominator", "MarketDescription", "ClearedAlias", "ProductName", "HubAlias", "StripName", "MicCode", "IsStrip" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.QUAREVIAExchangeData), global::briribex.api.QUAREVIAExchangeData.Parser, new[]{ "ExchangeId", "SecurityDesc", "InstrumentName" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.GeneralExchangeData), global::briribex.api.GeneralExchangeData.Parser, new[]{ "ExchangeId", "SecurityDesc" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.FutureContract), global::briribex.api.FutureContract.Parser, new[]{ "ExpirationYear", "ExpirationMonth", "ExpirationDay", "ExpirationTime" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.OptionContract), global::briribex.api.OptionContract.Parser, new[]{ "Strike", "ExpirationYear", "ExpirationMonth", "ExpirationDay", "CallPut", "ExpirationTime", "ExerciseStyle", "UnderlyingSecurity" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.ContractLeg), global::briribex.api.ContractLeg.Parser, new[]{ "Security", "Quantity", "Side", "PriceMultiplier", "Price", "LegDelta", "MarketDataType" }, new[]{ "Price" }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.SpreadContract), global::briribex.api.SpreadContract.Parser, new[]{ "Normalized", "IsUds", "Legs" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.SyntheticContract), global::briribex.api.SyntheticContract.Parser, new[]{ "Name", "Legs", "PriceCalc" }, null, new[]{ typeof(global::briribex.api.SyntheticContract.Types.PriceCalc) }, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.FixedIncomeContract), global::briribex.api.FixedIncomeContract.Parser, new[]{ "CouponRate", "MaturityYear", "MaturityMonth", "MaturityDay" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.EquityContract), global::briribex.api.EquityContract.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.VariableTickEntry), global::briribex.api.VariableTickEntry.Parser, new[]{ "Bound", "Tick" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.ContractSpecification), global::briribex.api.ContractSpecification.Parser, new[]{ "Tick", "VariableTickTable", "DeprecatedPriceBreak", "DeprecatedHighTick", "CashPerPoint", "PriceMultiplier", "MainFraction", "SubFraction", "PriceDisplayFormat" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.Security), global::briribex.api.Security.Parser, new[]{ "Subscribable", "Id", "Symbol", "Ppid", "Exchange", "ContractSpec", "Currency", "Future", "Option", "Spread", "Synthetic", "FixedIncome", "Equity", "Glbx", "Cboe", "Cfe", "Ice", "Quarevia", "General" }, new[]{ "Contract", "ExchangeData" }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.SecurityList), global::briribex.api.SecurityList.Parser, new[]{ "Security" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.Product), global::briribex.api.Product.Parser, new[]{ "Exchange", "Type", "Symbol" }, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
