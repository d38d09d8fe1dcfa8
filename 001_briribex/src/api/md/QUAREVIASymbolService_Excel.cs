/*
 * Exposes the two request methods of QUAREVIASymbolService (get_quarevia_contract and
 * get_fungible_commodity) as Excel worksheet functions, each in an awaitable form and a
 * synchronous form. Every function first builds a protobuf request from its cell argument. A lone
 * omitted cell yields a default instance, a lone string is parsed directly by
 * APIDispatch.generate_imessage, and any other range is turned into JSON by
 * JsonFormatter.format_json and then parsed. If building the request fails, the cell gets a
 * message listing the request type's input members. Otherwise the service result is formatted by
 * JsonFormatter and optionally transposed. The async forms resolve the service through
 * LocatorCache with a qualifier and return exception text. The sync forms use one lazily located
 * instance and return a fixed marker on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reactive.Linq;
using System.ComponentModel;
using System.Linq.Dynamic;
using System.Linq.Expressions;

using Google.Protobuf;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

using ExcelDna.Integration;
using ExcelDna.Integration.Rtd;
using ExcelDna.Registration;
using ExcelDna.Registration.Utils;

using briribex.api;
using briribex.api.md;
using briribex.excel;
using briribex.excel.rtd;
using JsonFormatter = briribex.excel.rtd.JsonFormatter;
using briribex.excel.extensions;

namespace briribex.api.md
{
    public class QUAREVIASymbolService_Excel : IDisposable
    {
        private static readonly object _lock = new object();

        /// <summary>
        /// Locator.locate runs on the first read of Value, which happens only in a synchronous
        /// function, and Lazy&lt;T&gt; keeps that single instance afterwards. The async functions
        /// look the service up through LocatorCache instead.
        /// </summary>
        private static readonly Lazy<QUAREVIASymbolService> _service = new Lazy<QUAREVIASymbolService>(
            () => Locator.locate<QUAREVIASymbolService>());

        public void Dispose() 
        {
        }

        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark cqgsymbolservice API Method get_quarevia_contract with parameter briribex.api.md.QUAREVIAContractRequest")]
        public static async Task<object> spark_cqgsymbolservice_get_quarevia_contract_async(
            object[,] parameters,
            string service_qualifier = null,
            bool show_headers = false,
            bool display_vertically = false)
        {
            // The outer try covers the service call and formatting. Its handler traces the
            // exception and returns the full exception text to the cell.
            try
            {
                IMessage request = null;
                QUAREVIAContractRequest in_request = null;
                // The inner try covers only request construction, so input errors get the
                // member-list hint instead of a stack trace.
                try
                {
                    // Only a single-cell argument can take the direct paths. A larger range always
                    // goes to the JSON conversion below.
                    if(parameters.Rank==2 && parameters.GetLength(0)==1 && parameters.GetLength(1)==1)
                    {
                        // Compared by reference against Excel-DNA's marker object for an omitted
                        // argument, which is what an empty call passes here.
                        if(parameters[0,0]==ExcelDna.Integration.ExcelMissing.Value)
                        {
                            //use default instance
                            request = (IMessage)Activator.CreateInstance(typeof(QUAREVIAContractRequest));
                        }
                        else if(parameters[0,0] is string str)
                        {
                            // A single number or boolean cell matches neither branch. It leaves
                            // request null and is handled by the range conversion.
                            request = APIDispatch.generate_imessage(typeof(QUAREVIAContractRequest), str);
                        }
                    }

                    // The fallback turns the worksheet range into JSON, using QUAREVIAContractRequest's
                    // members to name the values, and then parses that JSON.
                    if(request == null)
                    {
                        var sparm = JsonFormatter.format_json(typeof(QUAREVIAContractRequest), parameters);
                        request = APIDispatch.generate_imessage(typeof(QUAREVIAContractRequest), sparm);
                    }
                    // If the parsed message is of another type, this cast throws and the inner
                    // catch reports it as an input error.
                    in_request = (QUAREVIAContractRequest)request;
                }
                catch
                {
                    // The hint lists the request type's member names, leaving out those
                    // DataParser.excluded_member rejects, so the user sees which inputs are
                    // accepted.
                    IEnumerable<string> members = typeof(QUAREVIAContractRequest).get_fields_or_properties().Where(x=>!DataParser.excluded_member(x)).Select(x=>x.Name);
                    return "Error in calling method get_quarevia_contract( briribex.api.md.QUAREVIAContractRequest ), input members are: " + String.Join(",",members.ToArray());
                }
        	    // The awaited result is a wrapper; its value member is what gets formatted on the
        	    // next line.
        	    var result = await LocatorCache<QUAREVIASymbolService>.locate_cached(service_qualifier).get_quarevia_contract_async(in_request);
            	var obj = new JsonFormatter(result.value).format(show_headers);
                return display_vertically ? obj.transpose_keep_dimension() : obj;
            }
            catch(Exception ex)
            {
                Trace.TraceError(ex.ToString());
                // Returning the text rather than rethrowing puts the error details into the cell
                // as well as the trace.
                return ex.ToString();
            }
        }

        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark cqgsymbolservice API Method get_quarevia_contract with parameter briribex.api.md.QUAREVIAContractRequest")]
        public static object spark_cqgsymbolservice_get_quarevia_contract(
            object[,] parameters,
            bool show_headers = false,
            bool display_vertically = false)
        {
            try
            {
                IMessage request = null;
                QUAREVIAContractRequest in_request = null;
                try
                {
                    if(parameters.Rank==2 && parameters.GetLength(0)==1 && parameters.GetLength(1)==1)
                    {
                        if(parameters[0,0]==ExcelDna.Integration.ExcelMissing.Value)
                        {
                            //use default instance
                            request = (IMessage)Activator.CreateInstance(typeof(QUAREVIAContractRequest));
                        }
                        else if(parameters[0,0] is string str)
                        {
                            request = APIDispatch.generate_imessage(typeof(QUAREVIAContractRequest), str);
                        }
                    }

                    if(request == null)
                    {
                        var sparm = JsonFormatter.format_json(typeof(QUAREVIAContractRequest), parameters);
                        request = APIDispatch.generate_imessage(typeof(QUAREVIAContractRequest), sparm);
                    }
                    in_request = (QUAREVIAContractRequest)request;
                }
                catch
                {
                    IEnumerable<string> members = typeof(QUAREVIAContractRequest).get_fields_or_properties().Where(x=>!DataParser.excluded_member(x)).Select(x=>x.Name);
                    return "Error in calling method get_quarevia_contract( briribex.api.md.QUAREVIAContractRequest ), input members are: " + String.Join(",",members.ToArray());
                }
        	    // Reading _service.Value triggers Locator.locate on the first call. Here the
        	    // return value is formatted directly, with no value member to unwrap.
        	    var result = _service.Value.get_quarevia_contract(in_request);
            	var obj = new JsonFormatter(result).format(show_headers);
                return display_vertically ? obj.transpose_keep_dimension() : obj;
            }
            catch(Exception ex)
            {
                // After tracing, control falls through to the constant below, so the cell shows
                // only a marker and the details appear only in trace output.
                Trace.TraceError(ex.ToString());
            }
            return "EXCEPTION";
        }

        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark cqgsymbolservice API Method get_fungible_commodity with parameter briribex.api.md.QUAREVIAFungibleComodityRequest")]
        public static async Task<object> spark_cqgsymbolservice_get_fungible_commodity_async(
            object[,] parameters,
            string service_qualifier = null,
            bool show_headers = false,
            bool display_vertically = false)
        {
            try
            {
                IMessage request = null;
                QUAREVIAFungibleComodityRequest in_request = null;
                try
                {
                    // The same input rules as get_quarevia_contract apply: a missing value gives a
                    // default request, a string is parsed directly, and anything else goes through
                    // the range conversion.
                    if(parameters.Rank==2 && parameters.GetLength(0)==1 && parameters.GetLength(1)==1)
                    {
                        if(parameters[0,0]==ExcelDna.Integration.ExcelMissing.Value)
                        {
                            //use default instance
                            request = (IMessage)Activator.CreateInstance(typeof(QUAREVIAFungibleComodityRequest));
                        }
                        else if(parameters[0,0] is string str)
                        {
                            request = APIDispatch.generate_imessage(typeof(QUAREVIAFungibleComodityRequest), str);
                        }
                    }

                    if(request == null)
                    {
                        // The range's values are named after QUAREVIAFungibleComodityRequest's
                        // members when converted to JSON.
                        var sparm = JsonFormatter.format_json(typeof(QUAREVIAFungibleComodityRequest), parameters);
                        request = APIDispatch.generate_imessage(typeof(QUAREVIAFungibleComodityRequest), sparm);
                    }
                    in_request = (QUAREVIAFungibleComodityRequest)request;
                }
                catch
                {
                    // Member list for the hint comes from QUAREVIAFungibleComodityRequest,
                    // filtered the same way as for the contract request.
                    IEnumerable<string> members = typeof(QUAREVIAFungibleComodityRequest).get_fields_or_properties().Where(x=>!DataParser.excluded_member(x)).Select(x=>x.Name);
                    return "Error in calling method get_fungible_commodity( briribex.api.md.QUAREVIAFungibleComodityRequest ), input members are: " + String.Join(",",members.ToArray());
                }
        	    var result = await LocatorCache<QUAREVIASymbolService>.locate_cached(service_qualifier).get_fungible_commodity_async(in_request);
            	// As with the contract call, the awaited wrapper's value member holds the
            	// formatted data.
            	var obj = new JsonFormatter(result.value).format(show_headers);
                return display_vertically ? obj.transpose_keep_dimension() : obj;
            }
            catch(Exception ex)
            {
                Trace.TraceError(ex.ToString());
                // The exception text goes back to the cell after tracing.
                return ex.ToString();
            }
        }

        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark cqgsymbolservice API Method get_fungible_commodity with parameter briribex.api.md.QUAREVIAFungibleComodityRequest")]
        public static object spark_cqgsymbolservice_get_fungible_commodity(
            object[,] parameters,
            bool show_headers = false,
            bool display_vertically = false)
        {
            try
            {
                IMessage request = null;
                QUAREVIAFungibleComodityRequest in_request = null;
                try
                {
                    if(parameters.Rank==2 && parameters.GetLength(0)==1 && parameters.GetLength(1)==1)
                    {
                        if(parameters[0,0]==ExcelDna.Integration.ExcelMissing.Value)
                        {
                            //use default instance
                            request = (IMessage)Activator.CreateInstance(typeof(QUAREVIAFungibleComodityRequest));
                        }
                        else if(parameters[0,0] is string str)
                        {
                            request = APIDispatch.generate_imessage(typeof(QUAREVIAFungibleComodityRequest), str);
                        }
                    }

                    if(request == null)
                    {
                        var sparm = JsonFormatter.format_json(typeof(QUAREVIAFungibleComodityRequest), parameters);
                        request = APIDispatch.generate_imessage(typeof(QUAREVIAFungibleComodityRequest), sparm);
                    }
                    in_request = (QUAREVIAFungibleComodityRequest)request;
                }
                catch
                {
                    IEnumerable<string> members = typeof(QUAREVIAFungibleComodityRequest).get_fields_or_properties().Where(x=>!DataParser.excluded_member(x)).Select(x=>x.Name);
                    return "Error in calling method get_fungible_commodity( briribex.api.md.QUAREVIAFungibleComodityRequest ), input members are: " + String.Join(",",members.ToArray());
                }
        	    // The first call of either synchronous function triggers the one Locator lookup
        	    // shared through _service.
        	    var result = _service.Value.get_fungible_commodity(in_request);
            	var obj = new JsonFormatter(result).format(show_headers);
                return display_vertically ? obj.transpose_keep_dimension() : obj;
            }
            catch(Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
            // Any exception from the call or formatting ends here as the constant marker string.
            return "EXCEPTION";
        }
    }
}
