/*
 * Builds and exposes the Protocol Buffers file descriptor that describes the margin service
 * messages, so the protobuf runtime can reflect over them. The static constructor joins an
 * embedded base64 text, decodes it to serialized descriptor bytes, and hands them to the protobuf
 * library together with three dependency descriptors and the CLR types of eight generated
 * messages. Callers only read Descriptor; the runtime runs the constructor before that first read,
 * so no call order is needed. Reading each dependency's Descriptor runs that class's own static
 * setup first.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.position {

  /// <summary>Holder for reflection information generated from lib/api/services/MarginService.proto</summary>
  public static class MarginServiceReflection {
    #region Descriptor
    /// <summary>File descriptor for lib/api/services/MarginService.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the field filled by the static constructor. If building the descriptor throws,
      // type initialization fails and every access to this property throws
      // TypeInitializationException instead of returning null.
      get { return descriptor; }
    }
    /// <summary>
    /// Only the static constructor in this class assigns this field, once per application domain.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The CLR runs this constructor exactly once and blocks other threads until it finishes, so
    /// concurrent first reads of Descriptor all see the same finished object.
    /// </summary>
    static MarginServiceReflection() {
      // The base64 text is split into chunks and joined at run time before decoding.
      // FromBase64String throws FormatException if the joined text is not valid base64, and that
      // failure surfaces as a type initialization error.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiRsaWIvYXBpL3NlcnZpY2VzL01hcmdpblNlcnZpY2UucHJvdG8SEGJ0cy5h",
            "cGkucG9zaXRpb24aKWxpYi9saWJzcGFyay1jb3JlL3Byb3Rvcy9BcGlvcHRp",
            "b25zLnByb3RvGhVsaWIvYXBpL0FwaWNvcmUucHJvdG8aJmxpYi9hcGkvc2Vy",
            "dmljZXMvUG9zaXRpb25TZXJ2aWNlLnByb3RvIuoCCgxNYXJnaW5SZXN1bHQS",
            "FQoHYWNjb3VudBgKIAEoCUIEsJMEARI7CgZzdGF0dXMYDCABKA4yKy5idHMu",
            "YXBpLnBvc2l0aW9uLk1hcmdpblJlc3VsdC5SZXN1bHRTdGF0dXMSFAoMcG9y",
            "dGZvbGlvX2lkGA8gASgJEhgKEHNldHRsZV9pbmRpY2F0b3IYFCABKAkSGAoQ",
            "c2V0dGxlX3F1YWxpZmllchgeIAEoCRISCgphc19vZl90aW1lGCggASgJEhYK",
            "DmNhbGN1bGF0aW9uX2lkGDIgASgJEhEKCW9wdF92YWx1ZRhkIAEoARIUCgxu",
            "b25vcHRfdmFsdWUYbiABKAESFAoMbWFpbnRfbWFyZ2luGHggASgBEhcKDmlu",
            "aXRpYWxfbWFyZ2luGIIBIAEoASI4CgxSZXN1bHRTdGF0dXMSDAoITmV3VmFs",
            "aWQQABIPCgtDYWNoZWRWYWxpZBABEgkKBUVycm9yEAIilAIKFUV4Y2Vzc0xp",
            "cXVpZGl0eVJlcG9ydBIVCgdhY2NvdW50GAogASgJQgSwkwQBEhIKCmFjY291",
            "bnRfaWQYCyABKA0SFwoPbGV2ZXJhZ2VfZmFjdG9yGBQgASgBEhQKDGNhc2hf",
            "YmFsYW5jZRgeIAEoARI1Cg1tYXJnaW5fcmVzdWx0GCggASgLMh4uYnRzLmFw",
            "aS5wb3NpdGlvbi5NYXJnaW5SZXN1bHQSMQoLYWNjb3VudF9wbmwYMiABKAsy",
            "HC5idHMuYXBpLnBvc2l0aW9uLkFjY291bnRQTkwSHQoVc2hvdWxkX2VuZm9y",
            "Y2VfbWFyZ2luGDwgASgIEhgKEGV4Y2Vzc19saXF1aWRpdHkYZCABKAEiIAoN",
            "TWFyZ2luUmVxdWVzdBIPCgdhY2NvdW50GAogASgJIjwKEENhc2hGYWN0b3JV",
            "cGRhdGUSDwoHYWNjb3VudBgKIAEoCRIXCg9sZXZlcmFnZV9mYWN0b3IYFCAB",
            "KAEiOgoRQ2FzaEJhbGFuY2VVcGRhdGUSDwoHYWNjb3VudBgKIAEoCRIUCgxj",
            "YXNoX2JhbGFuY2UYFCABKAEiOwoPQ2FzaEJhbGFuY2VJdGVtEhIKCmFjY291",
            "bnRfaWQYASABKAUSFAoMY2FzaF9iYWxhbmNlGAIgASgBIksKEENhc2hCYWxh",
            "bmNlQmF0Y2gSNwoMY2FzaF9iYWxhbmNlGAEgAygLMiEuYnRzLmFwaS5wb3Np",
            "dGlvbi5DYXNoQmFsYW5jZUl0ZW0iPwoNRW5mb3JjZVVwZGF0ZRIPCgdhY2Nv",
            "dW50GAogASgJEh0KFXNob3VsZF9lbmZvcmNlX21hcmdpbhgUIAEoCDLnBQoN",
            "TWFyZ2luU2VydmljZRJNCgpnZXRfbWFyZ2luEh8uYnRzLmFwaS5wb3NpdGlv",
            "bi5NYXJnaW5SZXF1ZXN0Gh4uYnRzLmFwaS5wb3NpdGlvbi5NYXJnaW5SZXN1",
            "bHQSZwobZ2V0X2V4Y2Vzc19saXF1aWRpdHlfcmVwb3J0Eh8uYnRzLmFwaS5w",
            "b3NpdGlvbi5NYXJnaW5SZXF1ZXN0GicuYnRzLmFwaS5wb3NpdGlvbi5FeGNl",
            "c3NMaXF1aWRpdHlSZXBvcnQSVAoZc2V0X3Nob3VsZF9lbmZvcmNlX21hcmdp",
            "bhIfLmJ0cy5hcGkucG9zaXRpb24uRW5mb3JjZVVwZGF0ZRoWLmJ0cy5hcGku",
            "UmVzdWx0TWVzc2FnZRJNCg9zZXRfY2FzaF9mYWN0b3ISIi5idHMuYXBpLnBv",
            "c2l0aW9uLkNhc2hGYWN0b3JVcGRhdGUaFi5idHMuYXBpLlJlc3VsdE1lc3Nh",
            "Z2USTwoQc2V0X2Nhc2hfYmFsYW5jZRIjLmJ0cy5hcGkucG9zaXRpb24uQ2Fz",
            "aEJhbGFuY2VVcGRhdGUaFi5idHMuYXBpLlJlc3VsdE1lc3NhZ2USVAoWc2V0",
            "X2Nhc2hfYmFsYW5jZV9iYXRjaBIiLmJ0cy5hcGkucG9zaXRpb24uQ2FzaEJh",
            "bGFuY2VCYXRjaBoWLmJ0cy5hcGkuUmVzdWx0TWVzc2FnZRJFCgttYXJnaW5f",
            "ZGF0YRIULmJ0cy5hcGkuVm9pZE1lc3NhZ2UaHi5idHMuYXBpLnBvc2l0aW9u",
            "Lk1hcmdpblJlc3VsdDABEloKF2V4Y2Vzc19saXF1aWRpdHlfcmVwb3J0EhQu",
            "YnRzLmFwaS5Wb2lkTWVzc2FnZRonLmJ0cy5hcGkucG9zaXRpb24uRXhjZXNz",
            "TGlxdWlkaXR5UmVwb3J0MAEaL6qTBCtQcm92aWRlcyBDTUUgTWFyZ2luIElu",
            "Zm9ybWF0aW9uIHBlciBhY2NvdW50QhOqAhBidHMuYXBpLnBvc2l0aW9uYgZw",
            "cm90bzM="));
      // The dependency array must list descriptors in the same order the serialized data declares
      // its imports, or the library cannot resolve cross-file message types. The leading null
      // means the file declares no top-level enums. Each inner GeneratedClrTypeInfo pairs one
      // message class with its parser and its property names, listed in field declaration order,
      // and these entries must follow the message order in the descriptor. For example,
      // MarginResult maps eleven names from Account through InitialMargin and registers its nested
      // ResultStatus enum. ExcessLiquidityReport maps eight names, and MarginRequest maps only
      // Account.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::briribex.api.ApioptionsReflection.Descriptor, global::briribex.api.ApicoreReflection.Descriptor, global::briribex.api.position.PositionServiceReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.MarginResult), global::briribex.api.position.MarginResult.Parser, new[]{ "Account", "Status", "PortfolioId", "SettleIndicator", "SettleQualifier", "AsOfTime", "CalculationId", "OptValue", "NonoptValue", "MaintMargin", "InitialMargin" }, null, new[]{ typeof(global::briribex.api.position.MarginResult.Types.ResultStatus) }, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.ExcessLiquidityReport), global::briribex.api.position.ExcessLiquidityReport.Parser, new[]{ "Account", "AccountId", "LeverageFactor", "CashBalance", "MarginResult", "AccountPnl", "ShouldEnforceMargin", "ExcessLiquidity" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.MarginRequest), global::briribex.api.position.MarginRequest.Parser, new[]{ "Account" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.CashFactorUpdate), global::briribex.api.position.CashFactorUpdate.Parser, new[]{ "Account", "LeverageFactor" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.CashBalanceUpdate), global::briribex.api.position.CashBalanceUpdate.Parser, new[]{ "Account", "CashBalance" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.CashBalanceItem), global::briribex.api.position.CashBalanceItem.Parser, new[]{ "AccountId", "CashBalance" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.CashBalanceBatch), global::briribex.api.position.CashBalanceBatch.Parser, new[]{ "CashBalance" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.position.EnforceUpdate), global::briribex.api.position.EnforceUpdate.Parser, new[]{ "Account", "ShouldEnforceMargin" }, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
