#pragma warning disable CS1591, CS0612, CS3021, IDE1006
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.api.persistence {
  public static class PersistenceServiceReflection {
    #region Descriptor
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;
    static PersistenceServiceReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CilsaWIvYXBpL3NlcnZpY2VzL1BlcnNpc3RlbmNlU2VydmljZS5wcm90bxIT",
            "YnRzLmFwaS5wZXJzaXN0ZW5jZRopbGliL2xpYnNwYXJrLWNvcmUvcHJvdG9z",
            "L0FwaW9wdGlvbnMucHJvdG8iKgoGUmVjb3JkEhEKA2tleRgBIAEoCUIEsJME",
            "ARINCgV2YWx1ZRgCIAEoDCJHCgxTdG9yZVJlcXVlc3QSCgoCbnMYASABKAkS",
            "KwoGcmVjb3JkGAIgAygLMhsuYnRzLmFwaS5wZXJzaXN0ZW5jZS5SZWNvcmQi",
            "jAEKDVN0b3JlUmVzcG9uc2USOQoGcmVzdWx0GAEgASgOMikuYnRzLmFwaS5w",
            "ZXJzaXN0ZW5jZS5TdG9yZVJlc3BvbnNlLlJlc3VsdCJACgZSZXN1bHQSBgoC",
            "T0sQABIMCghFTVBUWV9OUxABEg0KCUVNUFRZX0tFWRACEhEKDURVUExJQ0FU",
            "RV9LRVkQAyIoCg1SZW1vdmVSZXF1ZXN0EgoKAm5zGAEgASgJEgsKA2tleRgC",
            "IAMoCSIeChBSZW1vdmVBbGxSZXF1ZXN0EgoKAm5zGAEgASgJIq8BCg5SZW1v",
            "dmVSZXNwb25zZRI6CgZyZXN1bHQYASABKA4yKi5idHMuYXBpLnBlcnNpc3Rl",
            "bmNlLlJlbW92ZVJlc3BvbnNlLlJlc3VsdCJhCgZSZXN1bHQSBgoCT0sQABIM",
            "CghFTVBUWV9OUxABEg0KCUVNUFRZX0tFWRACEg4KCk5PX1NVQ0hfTlMQAxIP",
            "CgtOT19TVUNIX0tFWRAEEhEKDURVUExJQ0FURV9LRVkQBSIqCg9SZXRyaWV2",
            "ZVJlcXVlc3QSCgoCbnMYASABKAkSCwoDa2V5GAIgAygJIiAKElJldHJpZXZl",
            "QWxsUmVxdWVzdBIKCgJucxgBIAEoCSLgAQoQUmV0cmlldmVSZXNwb25zZRI8",
            "CgZyZXN1bHQYASABKA4yLC5idHMuYXBpLnBlcnNpc3RlbmNlLlJldHJpZXZl",
            "UmVzcG9uc2UuUmVzdWx0EisKBnJlY29yZBgCIAMoCzIbLmJ0cy5hcGkucGVy",
            "c2lzdGVuY2UuUmVjb3JkImEKBlJlc3VsdBIGCgJPSxAAEgwKCEVNUFRZX05T",
            "EAESDQoJRU1QVFlfS0VZEAISDgoKTk9fU1VDSF9OUxADEg8KC05PX1NVQ0hf",
            "S0VZEAQSEQoNRFVQTElDQVRFX0tFWRAFIh4KEE5hbWVzcGFjZVN1YkFyZ3MS",
            "CgoCbnMYASABKAkywAYKElBlcnNpc3RlbmNlU2VydmljZRKMAQoIcmV0cmll",
            "dmUSJC5idHMuYXBpLnBlcnNpc3RlbmNlLlJldHJpZXZlUmVxdWVzdBolLmJ0",
            "cy5hcGkucGVyc2lzdGVuY2UuUmV0cmlldmVSZXNwb25zZSIzupMEL1JldHJp",
            "ZXZlIHJlY29yZHMgd2l0aCBzcGVjaWZpYyBrZXkgaW4gbmFtZXNwYWNlEoUB",
            "CgxyZXRyaWV2ZV9hbGwSJy5idHMuYXBpLnBlcnNpc3RlbmNlLlJldHJpZXZl",
            "QWxsUmVxdWVzdBolLmJ0cy5hcGkucGVyc2lzdGVuY2UuUmV0cmlldmVSZXNw",
            "b25zZSIlupMEIVJldHJpZXZlIGFsbCByZWNvcmRzIGluIG5hbWVzcGFjZRKF",
            "AQoGcmVtb3ZlEiIuYnRzLmFwaS5wZXJzaXN0ZW5jZS5SZW1vdmVSZXF1ZXN0",
            "GiMuYnRzLmFwaS5wZXJzaXN0ZW5jZS5SZW1vdmVSZXNwb25zZSIyupMELlJl",
            "bW92ZSByZWNvcmRzIHdpdGggc3BlY2lmaWMga2V5cyBpbiBuYW1lc3BhY2US",
            "fQoKcmVtb3ZlX2FsbBIlLmJ0cy5hcGkucGVyc2lzdGVuY2UuUmVtb3ZlQWxs",
            "UmVxdWVzdBojLmJ0cy5hcGkucGVyc2lzdGVuY2UuUmVtb3ZlUmVzcG9uc2Ui",
            "I7qTBB9SZW1vdmUgYWxsIHJlY29yZHMgaW4gbmFtZXNwYWNlEm4KBXN0b3Jl",
            "EiEuYnRzLmFwaS5wZXJzaXN0ZW5jZS5TdG9yZVJlcXVlc3QaIi5idHMuYXBp",
            "LnBlcnNpc3RlbmNlLlN0b3JlUmVzcG9uc2UiHrqTBBpTdG9yZSByZWNvcmRz",
            "IGluIG5hbWVzcGFjZRJoCgJucxIlLmJ0cy5hcGkucGVyc2lzdGVuY2UuTmFt",
            "ZXNwYWNlU3ViQXJncxobLmJ0cy5hcGkucGVyc2lzdGVuY2UuUmVjb3JkIhy6",
            "kwQYU3RyZWFtIG9mIHJlY29yZCB1cGRhdGVzMAEaMqqTBC5JbXBsZW1lbnRz",
            "IGEga2V5IHZhbHVlIHN0b3JlIHdpdGggbGl2ZSB1cGRhdGVzQhaqAhNidHMu",
            "YXBpLnBlcnNpc3RlbmNlYgZwcm90bzM="));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { ApioptionsReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.persistence.Record), global::briribex.api.persistence.Record.Parser, new[]{ "Key", "Value" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.persistence.StoreRequest), global::briribex.api.persistence.StoreRequest.Parser, new[]{ "Ns", "Record" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.persistence.StoreResponse), global::briribex.api.persistence.StoreResponse.Parser, new[]{ "Result" }, null, new[]{ typeof(global::briribex.api.persistence.StoreResponse.Types.Result) }, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.persistence.RemoveRequest), global::briribex.api.persistence.RemoveRequest.Parser, new[]{ "Ns", "Key" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.persistence.RemoveAllRequest), global::briribex.api.persistence.RemoveAllRequest.Parser, new[]{ "Ns" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.persistence.RemoveResponse), global::briribex.api.persistence.RemoveResponse.Parser, new[]{ "Result" }, null, new[]{ typeof(global::briribex.api.persistence.RemoveResponse.Types.Result) }, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.persistence.RetrieveRequest), global::briribex.api.persistence.RetrieveRequest.Parser, new[]{ "Ns", "Key" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.persistence.RetrieveAllRequest), global::briribex.api.persistence.RetrieveAllRequest.Parser, new[]{ "Ns" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.persistence.RetrieveResponse), global::briribex.api.persistence.RetrieveResponse.Parser, new[]{ "Result", "Record" }, null, new[]{ typeof(global::briribex.api.persistence.RetrieveResponse.Types.Result) }, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.persistence.NamespaceSubArgs), global::briribex.api.persistence.NamespaceSubArgs.Parser, new[]{ "Ns" }, null, null, null)
          }));
    }
    #endregion
  }
}
