/*
 * Builds the protobuf file descriptor for the API unit-test service schema and links it with the
 * message classes it describes. A static constructor decodes an embedded serialized descriptor and
 * builds it against one dependency, the Apioptions file descriptor. It also registers six message
 * types, each with its parser, property names and any oneof names; TestResult also gets its nested
 * Step enum. The finished descriptor is kept in a static field and read through the Descriptor
 * property.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.test {

  /// <summary>Holder for reflection information generated from lib/api/services/ApiUnitTestService.proto</summary>
  public static class ApiUnitTestServiceReflection {
    #region Descriptor
    /// <summary>File descriptor for lib/api/services/ApiUnitTestService.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the descriptor the static constructor built; the runtime runs that constructor
      // before the first access.
      get { return descriptor; }
    }
    /// <summary>
    /// Set once by the static constructor and never reassigned here.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once per application domain. If decoding or building fails, the type initializer throws
    /// and the type cannot be used.
    /// </summary>
    static ApiUnitTestServiceReflection() {
      // The string pieces are joined before decoding, so the split points do not matter.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CilsaWIvYXBpL3NlcnZpY2VzL0FwaVVuaXRUZXN0U2VydmljZS5wcm90bxIM",
            "YnRzLmFwaS50ZXN0GilsaWIvbGlic3BhcmstY29yZS9wcm90b3MvQXBpb3B0",
            "aW9ucy5wcm90byIOCgxFbXB0eVJlcXVlc3QiPAoOVW5pdFRlc3RSZXN1bHQS",
            "DQoDc3RyGAEgASgJSAASEQoHaW50ZWdlchgCIAEoBUgAQggKBnJlc3VsdCIh",
            "Cg9TaW1wbGVRdWFsaWZpZXISDgoGc3ltYm9sGAEgASgJImUKEENvbXBsZXhR",
            "dWFsaWZpZXISDAoEbmFtZRgBIAEoCRITCgtwcm9iYWJpbGl0eRgCIAMoARIu",
            "CgdzeW1ib2xzGAMgAygLMh0uYnRzLmFwaS50ZXN0LlNpbXBsZVF1YWxpZmll",
            "ciKSAQoRUXVhbGlmaWVyQXJndW1lbnQSDAoEbmFtZRgBIAEoCRIvCgZzaW1w",
            "bGUYCiABKAsyHS5idHMuYXBpLnRlc3QuU2ltcGxlUXVhbGlmaWVySAASMQoH",
            "Y29tcGxleBgLIAEoCzIeLmJ0cy5hcGkudGVzdC5Db21wbGV4UXVhbGlmaWVy",
            "SABCCwoJcXVhbGlmaWVyIrkBCgpUZXN0UmVzdWx0EhEKCXRlc3RfbmFtZRgB",
            "IAEoCRIPCgdtZXNzYWdlGAMgASgJEi0KBnN0YXR1cxgKIAEoDjIdLmJ0cy5h",
            "cGkudGVzdC5UZXN0UmVzdWx0LlN0ZXAiWAoEU3RlcBIJCgVTRVRVUBAAEggK",
            "BFRFU1QQARIMCghURUFSRE9XThACEggKBFBBU1MQAxILCgdUSU1FT1VUEAQS",
            "CQoFQ1JBU0gQBRILCgdJR05PUkVEEAYynAMKDkFwaVRlc3RTZXJ2aWNlEkwK",
            "EHRlc3RfZW1wdHlfcmVwbHkSGi5idHMuYXBpLnRlc3QuRW1wdHlSZXF1ZXN0",
            "GhwuYnRzLmFwaS50ZXN0LlVuaXRUZXN0UmVzdWx0Ek0KEXJ1bl9oZWxsb19z",
            "ZXJ2aWNlEhouYnRzLmFwaS50ZXN0LkVtcHR5UmVxdWVzdBocLmJ0cy5hcGku",
            "dGVzdC5Vbml0VGVzdFJlc3VsdBJOChJzdG9wX2hlbGxvX3NlcnZpY2USGi5i",
            "dHMuYXBpLnRlc3QuRW1wdHlSZXF1ZXN0GhwuYnRzLmFwaS50ZXN0LlVuaXRU",
            "ZXN0UmVzdWx0Ek0KEXJ1bl9zaG91dF9zZXJ2aWNlEhouYnRzLmFwaS50ZXN0",
            "LkVtcHR5UmVxdWVzdBocLmJ0cy5hcGkudGVzdC5Vbml0VGVzdFJlc3VsdBJO",
            "ChJzdG9wX3Nob3V0X3NlcnZpY2USGi5idHMuYXBpLnRlc3QuRW1wdHlSZXF1",
            "ZXN0GhwuYnRzLmFwaS50ZXN0LlVuaXRUZXN0UmVzdWx0Qg+qAgxidHMuYXBp",
            "LnRlc3RiBnByb3RvMw=="));
      // Reading ApioptionsReflection.Descriptor here makes sure the dependency is initialized
      // first. The type list must match the message order in the serialized data. UnitTestResult
      // names the Result oneof and QualifierArgument names the Qualifier oneof.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::briribex.api.ApioptionsReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.test.EmptyRequest), global::briribex.api.test.EmptyRequest.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.test.UnitTestResult), global::briribex.api.test.UnitTestResult.Parser, new[]{ "Str", "Integer" }, new[]{ "Result" }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.test.SimpleQualifier), global::briribex.api.test.SimpleQualifier.Parser, new[]{ "Symbol" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.test.ComplexQualifier), global::briribex.api.test.ComplexQualifier.Parser, new[]{ "Name", "Probability", "Symbols" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.test.QualifierArgument), global::briribex.api.test.QualifierArgument.Parser, new[]{ "Name", "Simple", "Complex" }, new[]{ "Qualifier" }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.test.TestResult), global::briribex.api.test.TestResult.Parser, new[]{ "TestName", "Message", "Status" }, null, new[]{ typeof(global::briribex.api.test.TestResult.Types.Step) }, null)
          }));
    }
    #endregion
  }
}
#endregion Designer generated code
