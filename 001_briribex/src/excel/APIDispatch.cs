/*
 * Calls a service method named from Excel. spark_api_call resolves the service type from its name
 * and takes the first token of its parameters as JSON. That JSON is parsed into the request
 * message typed by the method's first parameter. A service instance comes from the shared
 * ServiceContext through its generic locate method, the method is invoked by reflection, and the
 * result is laid out as a cell array. A null result comes back as #N/A, whether it stems from an
 * unknown type, an unknown method or the call itself.
 */
using briribex.api.core;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using briribex.excel.extensions;
using Newtonsoft.Json;
using ExcelDna.Integration;

namespace briribex.excel
{
  public class APIDispatch
  {
    #region Invocation

    /// <summary>
    /// Created on the first use of Value and then shared by every lookup; both locate_method and
    /// locate_service read it.
    /// </summary>
    public static Lazy<ServiceContext> service_context = new Lazy<ServiceContext>(() => new ServiceContext());
    static MethodInfo _locate_meth; 
    /// <summary>
    /// Resolves the generic locate method once by reflection on the context's runtime type, keeps
    /// the first match, and reuses it on later calls.
    /// </summary>
    static MethodInfo locate_method {
      get {
        if(_locate_meth == null)
        {
          _locate_meth = service_context.Value.GetType().find_method(a => a.Name == "locate" && a.IsGenericMethod)[0]; 
        }
        return _locate_meth; 
      }
    }

    // NATIVE-FUNCTION
    public static object api_call_internal(Type service_type, string method_name, IMessage parameters)
    {
      object call_ret = null;

      // With no type or no method name, nothing is located and null is returned.
      if(service_type != null && method_name != null)
      { 
        var service = locate_service(service_type);
        call_ret = invoke_service_call(service, method_name, parameters);
      }
      return call_ret; 
    }


    public static object invoke_service_call(object service, string method_name, IMessage request)
    {
      // Looks the method up by name among public instance methods and passes the request as its
      // only argument; a missing method yields null.
      var meth = service.GetType().GetMethod(method_name);
      object ret = null;
      if (meth != null)
      {
        ret = meth.Invoke(service, new[] { request });
      }
      return ret;
    }

    #endregion

    #region Utilities

    private const string descriptor_property_name = "Descriptor";

    /// <summary>
    /// The request type is the first parameter's type; null when the type or method is missing or
    /// the method takes no parameters.
    /// </summary>
    public static Type find_request_type(Type service_type, string method_name)
    {
      if (service_type == null) return null;
      var meth = service_type.GetMethod(method_name); 
      if (meth == null) return null;

      return meth.GetParameters().FirstOrDefault()?.ParameterType;
    }

    /// <summary>
    /// Parses the JSON against the message's static Descriptor. When the type is null or has no
    /// Descriptor, the result is null.
    /// </summary>
    public static IMessage generate_imessage(Type type, string json, bool null_for_empty = false, bool exact_match = true)
    {
      // Without exact_match, JSON members the message does not have are skipped.
      var parser = exact_match ? JsonParser.Default : new JsonParser(JsonParser.Settings.Default.WithIgnoreUnknownFields(true));
      IMessage request = null; 
      var info = type?.get_static_field_or_property(descriptor_property_name);
      if (info != null)
      {
        MessageDescriptor descriptor = (MessageDescriptor)info.get_value(null);

        // Here empty JSON, "{}" or "{ }" yields null rather than an empty message.
        if(null_for_empty)
        {
          if (!string.IsNullOrEmpty(json) &&
              json != "{ }" && json != "{}")
          {
            request = parser.Parse(json, descriptor);
          }
          else
          {
            request = null;
          }
        }
        else
        {
          // Here empty JSON becomes "{}", which gives a message with default fields. On a protobuf
          // parse error, Newtonsoft deserializes the JSON into the descriptor's CLR type instead.
          if (string.IsNullOrEmpty(json)) json = "{}";
          try
          {
            request = parser.Parse(json, descriptor);
          }
          catch (InvalidProtocolBufferException)
          {
            request = (IMessage)JsonConvert.DeserializeObject(json, descriptor.ClrType);
          }
        }
      }
      return request; 
    }

    // Generates a Google.Protobuf.IMessage (e.g. briribex.api.TimePoint) from a json string.
    public static IMessage generate_request(Type service_type, string method_name, string request_json)
    {
      // null_for_empty is true, so an empty request cell gives a null request rather than an empty
      // message.
      return generate_imessage(find_request_type(service_type, method_name), request_json, true);
    }

    /// <summary>
    /// Records each located service as a key; the value stored is always null.
    /// </summary>
    static readonly Dictionary<object, object> _services = new Dictionary<object, object>();
     
    /// <summary>
    /// This resolves the service on this thread and caches it.
    /// </summary>
    public static  object locate_service(Type service_type)
    {
      object service = locate_method?.MakeGenericMethod(service_type).Invoke(service_context.Value, new object[] { "" });   // the qualifier
      if (service != null) _services[service] = null;
      return service;
    }
    #endregion

    #region Excel Interface
    [ExcelFunction]
    public static object spark_api_call(string service_type, string method_name, Object parameters)
    { 
      var services = Utilities.find_full_type_in_all_assemblies(service_type, "^briribex$", null);   // the api is built into assembly briribex 

      // This should *really* be autodetect.
      var request_json = Utilities.get_tokens(parameters).FirstOrDefault(); 

      var sub = generate_request(services, method_name, request_json);
      var ret = api_call_internal(services, method_name, sub);
      if(ret != null)
      {
        return DataParser.scatter_data(ret, true);
      } 

      return ExcelErrorUtil.ToComError(ExcelError.ExcelErrorNA);
    }

    #endregion
     
      

  }
}
