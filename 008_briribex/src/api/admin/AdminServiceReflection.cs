#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.admin {

  /// <summary>Holder for reflection information generated from lib/api/services/AdminService.proto</summary>
  public static class AdminServiceReflection {

    #region Descriptor
    /// <summary>
    /// Holds the one FileDescriptor built by the static constructor, and nothing else in the class
    /// assigns it. C# runs a static constructor at most once and makes other threads wait until it
    /// finishes, so no reader can see the field half-set. If the constructor throws, the field is
    /// never assigned. Every later access to the class then raises TypeInitializationException
    /// instead of returning null.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Gives callers the shared descriptor without locks or lazy checks, because the
    /// type-initializer guarantees described above already make it ready before any read. Every
    /// call returns the same instance, so descriptors fetched at different times compare equal by
    /// reference.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the stored reference as is. FileDescriptor is a class, so all callers share one
      // object rather than receiving separate copies.
      get { return descriptor; }
    }
    #endregion

    #region Constructor
    /// <summary>
    /// Runs its steps in a fixed order: decode the text, then assemble the descriptor. Building the
    /// dependency array reads each imported class's Descriptor property, which first runs that
    /// class's own static constructor. Every dependency therefore exists before this file's
    /// descriptor is put together. A failure in any of those dependency initializers propagates out
    /// of this constructor as well, leaving this class unusable too.
    /// </summary>
    static AdminServiceReflection() {
      // The pieces are joined by string.Concat into one base64 text, and Convert.FromBase64String
      // turns it into the bytes of a serialized file descriptor. The joined text must stay valid
      // base64 as a whole. A stray non-base64 character or a wrong total length makes
      // FromBase64String throw FormatException, which inside a type initializer surfaces as
      // TypeInitializationException. The bytes and the type table passed next describe the same
      // messages, so changing one without the other leaves them out of step.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiNsaWIvYXBpL3NlcnZpY2VzL0FkbWluU2VydmljZS5wcm90bxINYnRzLmFw",
            "aS5hZG1pbhopbGliL2xpYnNwYXJrLWNvcmUvcHJvdG9zL0FwaW9wdGlvbnMu",
            "cHJvdG8aFWxpYi9hcGkvQXBpY29yZS5wcm90bxojbGliL2xpYnNwYXJrLWNv",
            "cmUvcHJvdG9zL1VzZXIucHJvdG8aJ2xpYi9saWJzcGFyay1jb3JlL3Byb3Rv",
            "cy9TZWN1cml0eS5wcm90bxojbGliL2FwaS9zZXJ2aWNlcy9PcmRlclNlcnZp",
            "Y2UucHJvdG8idwoMUHJvZHVjdFNjb3BlEiAKCGV4Y2hhbmdlGAogASgOMg4u",
            "YnRzLmFwaS5WZW51ZRIsCg1zZWN1cml0eV90eXBlGBQgASgOMhUuYnRzLmFw",
            "aS5TZWN1cml0eVR5cGUSFwoPc2VjdXJpdHlfc3ltYm9sGB4gASgJIqMBCglB",
            "ZG1pbkRhdGESEAoCaWQYASABKAVCBLCTBAESMAoLdXNlcl9ncm91cHMYCiAD",
            "KAsyGy5idHMuYXBpLmFkbWluLkJUU1VzZXJHcm91cBIlCgV1c2VycxgUIAMo",
            "CzIWLmJ0cy5hcGkuYWRtaW4uQlRTVXNlchIrCghhY2NvdW50cxgeIAMoCzIZ",
            "LmJ0cy5hcGkuYWRtaW4uQlRTQWNjb3VudCJ5CgxCVFNVc2VyR3JvdXASCgoC",
            "aWQYCiABKA0SFwoPcGFyZW50X2dyb3VwX2lkGBQgASgNEgwKBG5hbWUYHiAB",
            "KAkSNgoJdXNlcl9kYXRhGCggASgLMiMuYnRzLmFwaS5hZG1pbi5CVFNVc2Vy",
            "RGVyaXZhYmxlRGF0YSLtAwoKQlRTQWNjb3VudBISCgppc19wcmVzZW50GAEg",
            "ASgIEgoKAmlkGAogASgNEhYKDmNxZ19hY2NvdW50X2lkGA8gASgNEhkKEXBh",
            "cmVudF9hY2NvdW50X2lkGBQgASgNEgwKBG5hbWUYHiABKAkSEwoLZGVzY3Jp",
            "cHRpb24YKCABKAkSEQoJaXNfYWN0aXZlGDIgASgIEkUKF3Byb2R1Y3RfcG9z",
            "aXRpb25fbGltaXRzGD0gASgLMiQuYnRzLmFwaS5hZG1pbi5Qcm9kdWN0UG9z",
            "aXRpb25MaW1pdHMSLgoLY2xpcF9saW1pdHMYPiABKAsyGS5idHMuYXBpLmFk",
            "bWluLkNsaXBMaW1pdHMSMAoMbWFyZ2luX2xpbWl0GFAgASgLMhouYnRzLmFw",
            "aS5hZG1pbi5NYXJnaW5MaW1pdBJBChVleGNoYW5nZV9hY2NvdW50X2RhdGEY",
            "biABKAsyIi5idHMuYXBpLmFkbWluLkV4Y2hhbmdlQWNjb3VudERhdGESLQoK",
            "bG9zc19saW1pdBiCASABKAsyGC5idHMuYXBpLmFkbWluLkxvc3NMaW1pdBI7",
            "ChFhdXRob3JpemVkX3JvdXRlcxiMASABKAsyHy5idHMuYXBpLmFkbWluLkF1",
            "dGhvcml6ZWRSb3V0ZXMiqAEKFVByb2R1Y3RQb3NpdGlvbkxpbWl0cxIPCgdl",
            "bmZvcmNlGAEgASgIEh8KF2FsbF9wcm9kdWN0c19sb25nX2xpbWl0GAIgASgF",
            "EiAKGGFsbF9wcm9kdWN0c19zaG9ydF9saW1pdBgDIAEoBRI7Cg5wcm9kdWN0",
            "X2xpbWl0cxgEIAMoCzIjLmJ0cy5hcGkuYWRtaW4uUHJvZHVjdFBvc2l0aW9u",
            "TGltaXQibQoUUHJvZHVjdFBvc2l0aW9uTGltaXQSLAoHcHJvZHVjdBgBIAEo",
            "CzIbLmJ0cy5hcGkuYWRtaW4uUHJvZHVjdFNjb3BlEhIKCmxvbmdfbGltaXQY",
            "AiABKAUSEwoLc2hvcnRfbGltaXQYAyABKAUiXwoLTWFyZ2luTGltaXQSFgoO",
            "ZW5mb3JjZV9tYXJnaW4YCiABKAgSFAoMY2FzaF9iYWxhbmNlGBQgASgBEiIK",
            "GmxldmVyYWdlX2ZhY3Rvcl9wZXJjZW50YWdlGB4gASgBImsKCkNsaXBMaW1p",
            "dHMSDwoHZW5mb3JjZRgBIAEoCBIaChJhbGxfcHJvZHVjdHNfbGltaXQYAiAB",
            "KAUSMAoOcHJvZHVjdF9saW1pdHMYAyADKAsyGC5idHMuYXBpLmFkbWluLkNs",
            "aXBMaW1pdCJICglDbGlwTGltaXQSLAoHcHJvZHVjdBgBIAEoCzIbLmJ0cy5h",
            "cGkuYWRtaW4uUHJvZHVjdFNjb3BlEg0KBWxpbWl0GAIgASgFIjYKCUxvc3NM",
            "aW1pdBIPCgdlbmZvcmNlGAogASgIEhgKEHRvdGFsX2xvc3NfbGltaXQYFCAB",
            "KA0iMwoQQXV0aG9yaXplZFJvdXRlcxILCgNhbGwYASABKAgSEgoKcm91dGVf",
            "bmFtZRgCIAMoCSL5AQoTRXhjaGFuZ2VBY2NvdW50RGF0YRI3ChBjbWVfYWNj",
            "b3VudF9kYXRhGAogASgLMh0uYnRzLmFwaS5hZG1pbi5DTUVBY2NvdW50RGF0",
            "YRI3ChBpY2VfYWNjb3VudF9kYXRhGBQgASgLMh0uYnRzLmFwaS5hZG1pbi5J",
            "Q0VBY2NvdW50RGF0YRI3ChBzaW1fYWNjb3VudF9kYXRhGB4gASgLMh0uYnRz",
            "LmFwaS5hZG1pbi5TSU1BY2NvdW50RGF0YRI3ChBjcWdfYWNjb3VudF9kYXRh",
            "GCggASgLMh0uYnRzLmFwaS5hZG1pbi5DUUdBY2NvdW50RGF0YSLUAwoOQ01F",
            "QWNjb3VudERhdGESJgoDY3RpGAogASgOMhkuYnRzLmFwaS5vcmRlcm1hbi5D",
            "VElDb2RlEjAKBm9yaWdpbhgUIAEoDjIgLmJ0cy5hcGkub3JkZXJtYW4uQ3Vz",
            "dG9tZXJPckZpcm0SGAoQY2xlYXJpbmdfYWNjb3VudBgoIAEoCRI+CgltaXNj",
            "X3RhZ3MYeCADKAsyKy5idHMuYXBpLmFkbWluLkNNRUFjY291bnREYXRhLk1p",
            "c2NUYWdzRW50cnkaLwoNTWlzY1RhZ3NFbnRyeRILCgNrZXkYASABKAkSDQoF",
            "dmFsdWUYAiABKAk6AjgBSgQIHhAfSgQIMhAzSgQIPBA9SgQIRhBHSgQIUBBR",
            "SgQIWhBbSgQIZBBlSgQIbhBvUhJ0YWtldXBfbWVtYmVyX2NvZGVSGGRpcmVj",
            "dF9lbGVjdHJvbmljX2FjY2Vzc1IQdHJhZGluZ19jYXBhY2l0eVITbGlxdWlk",
            "aXR5X3Byb3Zpc2lvblIeY29tbW9kaXR5X2Rlcml2YXRpdmVfaW5kaWNhdG9y",
            "UhZpbnZlc3RtZW50X2RlY2lzaW9uX2lkUhVleGVjdXRpb25fZGVjaXNpb25f",
            "aWRSCWNsaWVudF9pZCKEAQoOU0lNQWNjb3VudERhdGESJgoDY3RpGAogASgO",
            "MhkuYnRzLmFwaS5vcmRlcm1hbi5DVElDb2RlEjAKBm9yaWdpbhgUIAEoDjIg",
            "LmJ0cy5hcGkub3JkZXJtYW4uQ3VzdG9tZXJPckZpcm0SGAoQY2xlYXJpbmdf",
            "YWNjb3VudBgoIAEoCSKEAQoOQ1FHQWNjb3VudERhdGESJgoDY3RpGAogASgO",
            "MhkuYnRzLmFwaS5vcmRlcm1hbi5DVElDb2RlEjAKBm9yaWdpbhgUIAEoDjIg",
            "LmJ0cy5hcGkub3JkZXJtYW4uQ3VzdG9tZXJPckZpcm0SGAoQY2xlYXJpbmdf",
            "YWNjb3VudBgoIAEoCSLhBAoOSUNFQWNjb3VudERhdGESJgoDY3RpGAMgASgO",
            "MhkuYnRzLmFwaS5vcmRlcm1hbi5DVElDb2RlEjAKBm9yaWdpbhgFIAEoDjIg",
            "LmJ0cy5hcGkub3JkZXJtYW4uQ3VzdG9tZXJPckZpcm0SFgoNY2xlYXJpbmdf",
            "ZmlybRjIASABKAkSGQoQY2xlYXJpbmdfYWNjb3VudBjSASABKAkSIAoXY3Vz",
            "dG9tZXJfYWNjb3VudF9yZWZfaWQY3AEgASgJEhUKDGFjY291bnRfY29kZRjm",
            "ASABKAkSPwoJbWlzY190YWdzGPQDIAMoCzIrLmJ0cy5hcGkuYWRtaW4uSUNF",
            "QWNjb3VudERhdGEuTWlzY1RhZ3NFbnRyeRovCg1NaXNjVGFnc0VudHJ5EgsK",
            "A2tleRgBIAEoCRINCgV2YWx1ZRgCIAEoCToCOAFKBAgKEAtKBAgUEBVKBAge",
            "EB9KBAgoEClKBAgyEDNKBAg8ED1KBAhGEEdKBAhQEFFKBAhaEFtKBAhkEGVK",
            "BAhuEG9SC255Yml0X2hvdXNlUgl3Y2VfaG91c2VSGWNsZWFyaW5nX2FjY291",
            "bnRfb3ZlcnJpZGVSGGRpcmVjdF9lbGVjdHJvbmljX2FjY2Vzc1IQdHJhZGlu",
            "Z19jYXBhY2l0eVITbGlxdWlkaXR5X3Byb3Zpc2lvblIeY29tbW9kaXR5X2Rl",
            "cml2YXRpdmVfaW5kaWNhdG9yUhZpbnZlc3RtZW50X2RlY2lzaW9uX2lkUhVl",
            "eGVjdXRpb25fZGVjaXNpb25faWRSCWNsaWVudF9pZFIHbWZpZF9pZCJhChFP",
            "cmRlcnNTdW1tYXJ5VW5pdBIPCgdhY2NvdW50GAogASgJEgwKBHVzZXIYFCAB",
            "KAkSFAoMdG90YWxfb3JkZXJzGB4gASgNEhcKD3RvdGFsX2NvbnRyYWN0cxgo",
            "IAEoDSJACg1PcmRlcnNTdW1tYXJ5Ei8KBXVuaXRzGAogAygLMiAuYnRzLmFw",
            "aS5hZG1pbi5PcmRlcnNTdW1tYXJ5VW5pdCIVChNPcmRlclN1bW1hcnlSZXF1",
            "ZXN0IjUKEk9yZGVyQ2FuY2VsUmVxdWVzdBIQCghhY2NvdW50cxgKIAMoCRIN",
            "CgV1c2VycxgUIAMoCSKBAQoXTURFbnRpdGxlbWVudFJlcG9ydFVuaXQSFwoJ",
            "cmVjb3JkX2lkGAEgASgJQgSwkwQBEgwKBHVzZXIYCiABKAkSDwoHdXNlcl9p",
            "ZBgLIAEoDRIQCghleGNoYW5nZRgUIAEoCRILCgNtaWMYHiABKAkSDwoHZW5h",
            "YmxlZBgoIAEoCCKJAQoaVXNlclN5bWJvbE1EUGVybWlzc2lvblVuaXQSFwoJ",
            "cmVjb3JkX2lkGAEgASgJQgSwkwQBEg8KB3VzZXJfaWQYCyABKA0SIAoIZXhj",
            "aGFuZ2UYFCABKA4yDi5idHMuYXBpLlZlbnVlEg4KBnN5bWJvbBgeIAEoCRIP",
            "CgdlbmFibGVkGCggASgIInYKGEFjY291bnRDcmVhdGVBUElBcmd1bWVudBIZ",
            "ChFwYXJlbnRfYWNjb3VudF9pZBgKIAEoDRIUCgxhY2NvdW50X25hbWUYFCAB",
            "KAkSEwoLZGVzY3JpcHRpb24YHiABKAkSFAoMY3JlYXRvcl91c2VyGCggASgJ",
            "IkwKGEFjY291bnRVcGRhdGVBUElBcmd1bWVudBIwCg1jb21wbGV0ZV9kYXRh",
            "GAogASgLMhkuYnRzLmFwaS5hZG1pbi5CVFNBY2NvdW50IugBChVVc2VyQ3Jl",
            "YXRlQVBJQXJndW1lbnQSFwoPcGFyZW50X2dyb3VwX2lkGBQgASgNEgwKBG5h",
            "bWUYHiABKAkSEAoIcGFzc3dvcmQYKCABKAkSEQoJZnVsbF9uYW1lGCogASgJ",
            "Eg8KB2NvbXBhbnkYLCABKAkSMAoMbGljZW5zZV9kYXRhGDIgASgLMhouYnRz",
            "LmFwaS5hZG1pbi5MaWNlbnNlRGF0YRJAChRsaWNlbnNlX2VudGl0bGVtZW50",
            "cxhGIAEoCzIiLmJ0cy5hcGkuYWRtaW4uTGljZW5zZUVudGl0bGVtZW50cyJG",
            "ChVVc2VyVXBkYXRlQVBJQXJndW1lbnQSLQoNY29tcGxldGVfZGF0YRgKIAEo",
            "CzIWLmJ0cy5hcGkuYWRtaW4uQlRTVXNlciIbCg1JREFQSUFyZ3VtZW50EgoK",
            "AmlkGAogASgNIkUKG0FkbWluU2VydmljZU9wZXJhdGlvblJlc3VsdBISCgpp",
            "c19zdWNjZXNzGAogASgIEhIKCmVycm9yX3RleHQYFCABKAkiWAoeQWRtaW5T",
            "ZXJ2aWNlQ3JlYXRlRW50aXR5UmVzdWx0EhIKCmlzX3N1Y2Nlc3MYCiABKAgS",
            "EgoKZXJyb3JfdGV4dBgUIAEoCRIOCgZuZXdfaWQYHiABKA0iWQofQWRtaW5T",
            "ZXJ2aWNlQ3JlYXRlQWNjb3VudFJlc3VsdBISCgppc19zdWNjZXNzGAogASgI",
            "EhIKCmVycm9yX3RleHQYFCABKAkSDgoGbmV3X2lkGB4gASgNIsYBChxBZG1p",
            "blNlcnZpY2VDcmVhdGVUZXN0UmVzdWx0EgsKA21zZxgKIAEoCRIWCg50ZXN0",
            "X3VzZXJfbmFtZRgUIAEoCRIUCgx0ZXN0X3VzZXJfaWQYHiABKA0SGQoRdGVz",
            "dF91c2VyX2NyZWF0ZWQYIyABKAgSGQoRdGVzdF9hY2NvdW50X25hbWUYKCAB",
            "KAkSFwoPdGVzdF9hY2NvdW50X2lkGDIgASgNEhwKFHRlc3RfYWNjb3VudF9j",
            "cmVhdGVkGDcgASgIIhoKGEZpbHRlcmVkQWRtaW5EYXRhUmVxdWVzdDKoCgoM",
            "QWRtaW5TZXJ2aWNlEmkKDmNyZWF0ZV9hY2NvdW50EicuYnRzLmFwaS5hZG1p",
            "bi5BY2NvdW50Q3JlYXRlQVBJQXJndW1lbnQaLi5idHMuYXBpLmFkbWluLkFk",
            "bWluU2VydmljZUNyZWF0ZUFjY291bnRSZXN1bHQSZQoOdXBkYXRlX2FjY291",
            "bnQSJy5idHMuYXBpLmFkbWluLkFjY291bnRVcGRhdGVBUElBcmd1bWVudBoq",
            "LmJ0cy5hcGkuYWRtaW4uQWRtaW5TZXJ2aWNlT3BlcmF0aW9uUmVzdWx0EloK",
            "DmRlbGV0ZV9hY2NvdW50EhwuYnRzLmFwaS5hZG1pbi5JREFQSUFyZ3VtZW50",
            "GiouYnRzLmFwaS5hZG1pbi5BZG1pblNlcnZpY2VPcGVyYXRpb25SZXN1bHQS",
            "YgoLY3JlYXRlX3VzZXISJC5idHMuYXBpLmFkbWluLlVzZXJDcmVhdGVBUElB",
            "cmd1bWVudBotLmJ0cy5hcGkuYWRtaW4uQWRtaW5TZXJ2aWNlQ3JlYXRlRW50",
            "aXR5UmVzdWx0El8KC3VwZGF0ZV91c2VyEiQuYnRzLmFwaS5hZG1pbi5Vc2Vy",
            "VXBkYXRlQVBJQXJndW1lbnQaKi5idHMuYXBpLmFkbWluLkFkbWluU2Vydmlj",
            "ZU9wZXJhdGlvblJlc3VsdBJXCgtkZWxldGVfdXNlchIcLmJ0cy5hcGkuYWRt",
            "aW4uSURBUElBcmd1bWVudBoqLmJ0cy5hcGkuYWRtaW4uQWRtaW5TZXJ2aWNl",
            "T3BlcmF0aW9uUmVzdWx0Ej4KCmFkbWluX2RhdGESFC5idHMuYXBpLlZvaWRN",
            "ZXNzYWdlGhguYnRzLmFwaS5hZG1pbi5BZG1pbkRhdGEwARJACg5nZXRfYWRt",
            "aW5fZGF0YRIULmJ0cy5hcGkuVm9pZE1lc3NhZ2UaGC5idHMuYXBpLmFkbWlu",
            "LkFkbWluRGF0YRJcChdnZXRfZmlsdGVyZWRfYWRtaW5fZGF0YRInLmJ0cy5h",
            "cGkuYWRtaW4uRmlsdGVyZWRBZG1pbkRhdGFSZXF1ZXN0GhguYnRzLmFwaS5h",
            "ZG1pbi5BZG1pbkRhdGESRwoRZ2V0X29yZGVyX3N1bW1hcnkSFC5idHMuYXBp",
            "LlZvaWRNZXNzYWdlGhwuYnRzLmFwaS5hZG1pbi5PcmRlcnNTdW1tYXJ5EkgK",
            "DWNhbmNlbF9vcmRlcnMSIS5idHMuYXBpLmFkbWluLk9yZGVyQ2FuY2VsUmVx",
            "dWVzdBoULmJ0cy5hcGkuVm9pZE1lc3NhZ2USVQoTbWRfZW50aXRsZW1lbnRf",
            "ZGF0YRIULmJ0cy5hcGkuVm9pZE1lc3NhZ2UaJi5idHMuYXBpLmFkbWluLk1E",
            "RW50aXRsZW1lbnRSZXBvcnRVbml0MAESWAoTbWRfcGVybWlzc2lvbnNfZGF0",
            "YRIULmJ0cy5hcGkuVm9pZE1lc3NhZ2UaKS5idHMuYXBpLmFkbWluLlVzZXJT",
            "eW1ib2xNRFBlcm1pc3Npb25Vbml0MAEScQocY3JlYXRlX3Rlc3RfdXNlcl9h",
            "bmRfYWNjb3VudBIkLmJ0cy5hcGkuYWRtaW4uVXNlckNyZWF0ZUFQSUFyZ3Vt",
            "ZW50GisuYnRzLmFwaS5hZG1pbi5BZG1pblNlcnZpY2VDcmVhdGVUZXN0UmVz",
            "dWx0GjWqkwQxUHJvdmlkZXMgYSBtYW5hZ2VtZW50IGludGVyZmFjZSB0byB0",
            "aGUgdXNlciBtb2RlbEIQqgINYnRzLmFwaS5hZG1pbmIGcHJvdG8z"));
      // Parses the bytes and binds C# classes through the outer GeneratedClrTypeInfo, whose null
      // first argument binds no top-level enums. Its inner array is matched to the schema's
      // messages by position, so inserting or reordering an entry shifts every later binding. Each
      // entry gives the class, its static Parser and property names in field order. For
      // ProductScope, "Exchange", "SecurityType" and "SecuritySymbol" go to its first, second and
      // third fields. The trailing nulls bind no oneofs or nested enums. OrderSummaryRequest and
      // FilteredAdminDataRequest bind no properties. The two entries whose lists end in "MiscTags"
      // leave one nested slot without a class.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::briribex.api.ApioptionsReflection.Descriptor, global::briribex.api.ApicoreReflection.Descriptor, global::briribex.api.admin.UserReflection.Descriptor, global::briribex.api.SecurityReflection.Descriptor, global::briribex.api.orderman.OrderServiceReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.ProductScope), global::briribex.api.admin.ProductScope.Parser, new[]{ "Exchange", "SecurityType", "SecuritySymbol" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.AdminData), global::briribex.api.admin.AdminData.Parser, new[]{ "Id", "UserGroups", "Users", "Accounts" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.BRIRIBEXUserGroup), global::briribex.api.admin.BRIRIBEXUserGroup.Parser, new[]{ "Id", "ParentGroupId", "Name", "UserData" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.BRIRIBEXAccount), global::briribex.api.admin.BRIRIBEXAccount.Parser, new[]{ "IsPresent", "Id", "QuareviaAccountId", "ParentAccountId", "Name", "Description", "IsActive", "ProductPositionLimits", "ClipLimits", "MarginLimit", "ExchangeAccountData", "LossLimit", "AuthorizedRoutes" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.ProductPositionLimits), global::briribex.api.admin.ProductPositionLimits.Parser, new[]{ "Enforce", "AllProductsLongLimit", "AllProductsShortLimit", "ProductLimits" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.ProductPositionLimit), global::briribex.api.admin.ProductPositionLimit.Parser, new[]{ "Product", "LongLimit", "ShortLimit" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.MarginLimit), global::briribex.api.admin.MarginLimit.Parser, new[]{ "EnforceMargin", "CashBalance", "LeverageFactorPercentage" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.ClipLimits), global::briribex.api.admin.ClipLimits.Parser, new[]{ "Enforce", "AllProductsLimit", "ProductLimits" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.ClipLimit), global::briribex.api.admin.ClipLimit.Parser, new[]{ "Product", "Limit" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.LossLimit), global::briribex.api.admin.LossLimit.Parser, new[]{ "Enforce", "TotalLossLimit" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.AuthorizedRoutes), global::briribex.api.admin.AuthorizedRoutes.Parser, new[]{ "All", "RouteName" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.ExchangeAccountData), global::briribex.api.admin.ExchangeAccountData.Parser, new[]{ "CmeAccountData", "IceAccountData", "SimAccountData", "QuareviaAccountData" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.CMEAccountData), global::briribex.api.admin.CMEAccountData.Parser, new[]{ "Cti", "Origin", "ClearingAccount", "MiscTags" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.SIMAccountData), global::briribex.api.admin.SIMAccountData.Parser, new[]{ "Cti", "Origin", "ClearingAccount" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.QUAREVIAAccountData), global::briribex.api.admin.QUAREVIAAccountData.Parser, new[]{ "Cti", "Origin", "ClearingAccount" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.ICEAccountData), global::briribex.api.admin.ICEAccountData.Parser, new[]{ "Cti", "Origin", "ClearingFirm", "ClearingAccount", "CustomerAccountRefId", "AccountCode", "MiscTags" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.OrdersSummaryUnit), global::briribex.api.admin.OrdersSummaryUnit.Parser, new[]{ "Account", "User", "TotalOrders", "TotalContracts" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.OrdersSummary), global::briribex.api.admin.OrdersSummary.Parser, new[]{ "Units" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.OrderSummaryRequest), global::briribex.api.admin.OrderSummaryRequest.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.OrderCancelRequest), global::briribex.api.admin.OrderCancelRequest.Parser, new[]{ "Accounts", "Users" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.MDEntitlementReportUnit), global::briribex.api.admin.MDEntitlementReportUnit.Parser, new[]{ "RecordId", "User", "UserId", "Exchange", "Mic", "Enabled" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.UserSymbolMDPermissionUnit), global::briribex.api.admin.UserSymbolMDPermissionUnit.Parser, new[]{ "RecordId", "UserId", "Exchange", "Symbol", "Enabled" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.AccountCreateAPIArgument), global::briribex.api.admin.AccountCreateAPIArgument.Parser, new[]{ "ParentAccountId", "AccountName", "Description", "CreatorUser" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.AccountUpdateAPIArgument), global::briribex.api.admin.AccountUpdateAPIArgument.Parser, new[]{ "CompleteData" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.UserCreateAPIArgument), global::briribex.api.admin.UserCreateAPIArgument.Parser, new[]{ "ParentGroupId", "Name", "Password", "FullName", "Company", "LicenseData", "LicenseEntitlements" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.UserUpdateAPIArgument), global::briribex.api.admin.UserUpdateAPIArgument.Parser, new[]{ "CompleteData" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.IDAPIArgument), global::briribex.api.admin.IDAPIArgument.Parser, new[]{ "Id" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.AdminServiceOperationResult), global::briribex.api.admin.AdminServiceOperationResult.Parser, new[]{ "IsSuccess", "ErrorText" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.AdminServiceCreateEntityResult), global::briribex.api.admin.AdminServiceCreateEntityResult.Parser, new[]{ "IsSuccess", "ErrorText", "NewId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.AdminServiceCreateAccountResult), global::briribex.api.admin.AdminServiceCreateAccountResult.Parser, new[]{ "IsSuccess", "ErrorText", "NewId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.AdminServiceCreateTestResult), global::briribex.api.admin.AdminServiceCreateTestResult.Parser, new[]{ "Msg", "TestUserName", "TestUserId", "TestUserCreated", "TestAccountName", "TestAccountId", "TestAccountCreated" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.FilteredAdminDataRequest), global::briribex.api.admin.FilteredAdminDataRequest.Parser, null, null, null, null)
          }));
    }
    #endregion

  }
}
#endregion Designer generated code
