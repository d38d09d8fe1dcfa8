/*
 * Builds and exposes the protobuf file descriptor for the API option definitions, and lists
 * numeric option identifiers as two enums. The static constructor decodes an embedded base64
 * descriptor, links it to the standard descriptor.proto descriptor it depends on, and binds the
 * AlgoRequirements message type to it; Descriptor then returns that one shared object. Because the
 * work runs in the type initializer, it happens once, on first access to the class, and an error
 * there surfaces as a TypeInitializationException on every later access.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api {

  /// <summary>Holder for reflection information generated from libspark-core/protos/Apioptions.proto</summary>
  public static class ApioptionsReflection {

    #region Descriptor
    /// <summary>
    /// Set once by the static constructor and never reassigned, so every caller sees the same
    /// descriptor instance.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    public static pbr::FileDescriptor Descriptor {
      // No lazy work here: the static constructor has already filled the field before this getter
      // can run.
      get { return descriptor; }
    }

    static ApioptionsReflection() {
      // The descriptor arrives as base64 text split into chunks and joined before decoding; any
      // edit to a chunk changes the binary descriptor and can make FromGeneratedCode reject it.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CilsaWIvbGlic3BhcmstY29yZS9wcm90b3MvQXBpb3B0aW9ucy5wcm90bxIH",
            "YnRzLmFwaRogZ29vZ2xlL3Byb3RvYnVmL2Rlc2NyaXB0b3IucHJvdG8iigMK",
            "EEFsZ29SZXF1aXJlbWVudHMSOgoGbmF0aXZlGAEgASgIQiqKfSdDYW4gYmUg",
            "dXNlZCB3aXRoIG5hdGl2ZSBzZWN1cml0aWVzIG9ubHkSQQoJc3ludGhldGlj",
            "GAIgASgIQi6KfStDYW4gYmUgdXNlZCB3aXRoIHN5bnRoZXRpY3Mgc2VjdXJp",
            "dGllcyBvbmx5EikKCG11bHRpbGVnGAMgASgIQheKfRRNdWx0aS1sZWcgYWxn",
            "byBvcmRlchI2Cgh0d29zaWRlZBgEIAEoCEIkin0hVHJhZGluZyBvbiBvcHBv",
            "c2l0ZSBzaWRlIG9mIG9yZGVyEioKBmRldGFjaBgFIAEoCEIain0XQ2FuIGRl",
            "dGFjaCBjaGlsZCBvcmRlcnMSKgoIb3ZlcmZpbGwYBiABKAhCGIp9FUNhbiBw",
            "cm9kdWNlIG92ZXJmaWxscxI8CgxleHBlcmltZW50YWwYByABKAhCJop9I0V4",
            "cGVyaW1lbnRhbCBhbGdvL3BhcmFtZXRlci9mZWF0dXJlOj0KE3NlcnZpY2Vf",
            "ZGVzY3JpcHRpb24SHy5nb29nbGUucHJvdG9idWYuU2VydmljZU9wdGlvbnMY",
            "tUIgASgJOjcKDW1lc3NhZ2VfdGl0bGUSHy5nb29nbGUucHJvdG9idWYuTWVz",
            "c2FnZU9wdGlvbnMY0A8gASgJOj0KE21lc3NhZ2VfZGVzY3JpcHRpb24SHy5n",
            "b29nbGUucHJvdG9idWYuTWVzc2FnZU9wdGlvbnMY0Q8gASgJOlYKEWFsZ29f",
            "cmVxdWlyZW1lbnRzEh8uZ29vZ2xlLnByb3RvYnVmLk1lc3NhZ2VPcHRpb25z",
            "GLQQIAEoCzIZLmJ0cy5hcGkuQWxnb1JlcXVpcmVtZW50czo6ChBmaXhfbWVz",
            "c2FnZV90eXBlEh8uZ29vZ2xlLnByb3RvYnVmLk1lc3NhZ2VPcHRpb25zGLlC",
            "IAEoCTo7ChJtZXRob2RfZGVzY3JpcHRpb24SHi5nb29nbGUucHJvdG9idWYu",
            "TWV0aG9kT3B0aW9ucxi3QiABKAk6PgoVc2tpcF9leGNlbF9nZW5lcmF0aW9u",
            "Eh4uZ29vZ2xlLnByb3RvYnVmLk1ldGhvZE9wdGlvbnMYuEIgASgIOjMKC2Zp",
            "ZWxkX3RpdGxlEh0uZ29vZ2xlLnByb3RvYnVmLkZpZWxkT3B0aW9ucxjQDyAB",
            "KAk6OQoRZmllbGRfZGVzY3JpcHRpb24SHS5nb29nbGUucHJvdG9idWYuRmll",
            "bGRPcHRpb25zGNEPIAEoCToxCgltaW5fdmFsdWUSHS5nb29nbGUucHJvdG9i",
            "dWYuRmllbGRPcHRpb25zGNMPIAEoATo1Cg1leGNsdXNpdmVfbWluEh0uZ29v",
            "Z2xlLnByb3RvYnVmLkZpZWxkT3B0aW9ucxjnDyABKAg6MQoJbWF4X3ZhbHVl",
            "Eh0uZ29vZ2xlLnByb3RvYnVmLkZpZWxkT3B0aW9ucxjUDyABKAE6NQoNZXhj",
            "bHVzaXZlX21heBIdLmdvb2dsZS5wcm90b2J1Zi5GaWVsZE9wdGlvbnMY6A8g",
            "ASgIOjEKCXByZWNpc2lvbhIdLmdvb2dsZS5wcm90b2J1Zi5GaWVsZE9wdGlv",
            "bnMY1Q8gASgNOjMKC2NvbnN0X3ZhbHVlEh0uZ29vZ2xlLnByb3RvYnVmLkZp",
            "ZWxkT3B0aW9ucxjWDyABKAk6MQoJbGVnX2FycmF5Eh0uZ29vZ2xlLnByb3Rv",
            "YnVmLkZpZWxkT3B0aW9ucxjaDyABKAg6MAoIbWluX2xlZ3MSHS5nb29nbGUu",
            "cHJvdG9idWYuRmllbGRPcHRpb25zGNsPIAEoDTowCghtYXhfbGVncxIdLmdv",
            "b2dsZS5wcm90b2J1Zi5GaWVsZE9wdGlvbnMY3A8gASgNOlUKEnBhcmFtX3Jl",
            "cXVpcmVtZW50cxIdLmdvb2dsZS5wcm90b2J1Zi5GaWVsZE9wdGlvbnMYtBAg",
            "ASgLMhkuYnRzLmFwaS5BbGdvUmVxdWlyZW1lbnRzOisKA2tleRIdLmdvb2ds",
            "ZS5wcm90b2J1Zi5GaWVsZE9wdGlvbnMYtkIgASgIOi8KB2ZpeF90YWcSHS5n",
            "b29nbGUucHJvdG9idWYuRmllbGRPcHRpb25zGLtCIAEoBTo5ChFmaXhfdGFn",
            "X2lzX2hlYWRlchIdLmdvb2dsZS5wcm90b2J1Zi5GaWVsZE9wdGlvbnMYvUIg",
            "ASgIOjQKDHNraXBfZml4X3RhZxIdLmdvb2dsZS5wcm90b2J1Zi5GaWVsZE9w",
            "dGlvbnMYvkIgASgIOjcKD3BhcmFtZXRlcl9ncm91cBIdLmdvb2dsZS5wcm90",
            "b2J1Zi5GaWVsZE9wdGlvbnMYv0IgASgJOjsKE21sZWdfYWxnb19wYXJhbWV0",
            "ZXISHS5nb29nbGUucHJvdG9idWYuRmllbGRPcHRpb25zGMFCIAEoCDoxCglp",
            "bmNyZW1lbnQSHS5nb29nbGUucHJvdG9idWYuRmllbGRPcHRpb25zGMJCIAEo",
            "ATo4ChBpbmNyZW1lbnRfcG9saWN5Eh0uZ29vZ2xlLnByb3RvYnVmLkZpZWxk",
            "T3B0aW9ucxjDQiABKAk6MwoLaW5pdF9wb2xpY3kSHS5nb29nbGUucHJvdG9i",
            "dWYuRmllbGRPcHRpb25zGMRCIAEoCToyCgpkZXByZWNhdGVkEh0uZ29vZ2xl",
            "LnByb3RvYnVmLkZpZWxkT3B0aW9ucxjFQiABKAg6MAoIaXNfcHJpY2USHS5n",
            "b29nbGUucHJvdG9idWYuRmllbGRPcHRpb25zGMdCIAEoCDo1Cg1leGNsdWRl",
            "X3ZhbHVlEh0uZ29vZ2xlLnByb3RvYnVmLkZpZWxkT3B0aW9ucxjIQiADKAE6",
            "PAoQZW51bV92YWx1ZV90aXRsZRIhLmdvb2dsZS5wcm90b2J1Zi5FbnVtVmFs",
            "dWVPcHRpb25zGNAPIAEoCTpCChZlbnVtX3ZhbHVlX2Rlc2NyaXB0aW9uEiEu",
            "Z29vZ2xlLnByb3RvYnVmLkVudW1WYWx1ZU9wdGlvbnMY0Q8gASgJOjUKCWZp",
            "eF92YWx1ZRIhLmdvb2dsZS5wcm90b2J1Zi5FbnVtVmFsdWVPcHRpb25zGLxC",
            "IAEoCTpZChJ2YWx1ZV9yZXF1aXJlbWVudHMSIS5nb29nbGUucHJvdG9idWYu",
            "RW51bVZhbHVlT3B0aW9ucxi0ECABKAsyGS5idHMuYXBpLkFsZ29SZXF1aXJl",
            "bWVudHM6QQoVZW51bV92YWx1ZV9kZXByZWNhdGVkEiEuZ29vZ2xlLnByb3Rv",
            "YnVmLkVudW1WYWx1ZU9wdGlvbnMYxkIgASgIQgqqAgdidHMuYXBpYgZwcm90",
            "bzM="));
      // FromGeneratedCode needs the dependency list in the order the descriptor declares its
      // imports, and the type info maps the one message type listed here to AlgoRequirements with
      // its Parser. The property name array must follow the message's field order, since
      // reflection pairs fields with accessors by position, so Native, Synthetic, Multileg,
      // Twosided, Detach, Overfill and Experimental must stay in that sequence.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { pbr::FileDescriptor.DescriptorProtoFileDescriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.AlgoRequirements), global::briribex.api.AlgoRequirements.Parser, new[]{ "Native", "Synthetic", "Multileg", "Twosided", "Detach", "Overfill", "Experimental" }, null, null, null)
          }));
    }
    #endregion

    #region Enums
    /// <summary>
    /// Each member carries an explicit value, so the names can be cast to and from those integers;
    /// because of the gaps between values, a new member without an explicit value would take the
    /// previous value plus one, for example 8518 after deprecated.
    /// </summary>
    public enum FieldOptions {
      field_title = 2000,
      min_value = 2003,
      max_value = 2004,
      const_value = 2006,
      fix_tag = 8507,
      fix_tag_is_header = 8509,
      skip_fix_tag = 8510,
      parameter_group = 8511,
      increment = 8514,
      increment_policy = 8515,
      init_policy = 8516,
      deprecated = 8517,
    }

    /// <summary>
    /// These members are kept apart from FieldOptions, yet their values fall inside the range of
    /// the later FieldOptions members, so a value alone does not tell which enum it came from.
    /// </summary>
    public enum EnumValueOptions {
      fix_value = 8508,
      skip_enum_value = 8512,
    }

    #endregion

  }
}

#endregion Designer generated code
