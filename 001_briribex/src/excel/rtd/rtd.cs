/*
 * Excel RTD server that turns worksheet RTD calls into subscriptions on API service streams.
 * CreateTopic builds an APITopic from the service type name, the method name and the request
 * parameters. ConnectData resolves and invokes the service call through APIDispatch and wraps the
 * resulting observable. On every item it stores the object in the static data_store under the
 * topic's Guid and pushes that Guid to the cell, so other functions can fetch the object with
 * retrieve. DisconnectData disposes the subscription and drops the stored object. JsonFormatter
 * and TopicMDFormatter turn objects into cell arrays.
 */
using briribex.api.core;
using briribex.md;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using ExcelDna.Integration.Rtd;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.InteropServices;
using Type = System.Type;

namespace briribex.excel.rtd
{
    [ComVisible(true)]
    public class APIRTDServer : ExcelRtdServer
    {
        /// <summary>
        /// Latest item per topic, keyed by the topic's Guid text; static, so retrieve works without
        /// a server instance.
        /// </summary>
        static readonly ConcurrentDictionary<string, object> data_store = new ConcurrentDictionary<string, object>();
        /// <summary>
        /// Stream per Excel topic id; DisconnectData looks here to decide whether a topic has
        /// anything to tear down.
        /// </summary>
        readonly Dictionary<int, IObservable<object>> _subs = new Dictionary<int, IObservable<object>>();
        /// <summary>
        /// Every live Subscribe handle, disposed together when Excel terminates the server.
        /// </summary>
        readonly List<IDisposable> _disps = new List<IDisposable>();
        /// <summary>
        /// Subscribe handle per topic id, so one topic can be torn down without touching the
        /// others.
        /// </summary>
        readonly Dictionary<int, IDisposable> _topic_disps = new Dictionary<int, IDisposable>();

        public APIRTDServer() : base()
        {
        }

        /// <summary>
        /// Fetches the last item a topic received, keyed by the Guid text that the topic's cell
        /// shows; returns false before the first item or after disconnect.
        /// </summary>
        public static bool retrieve(string key, out object data)
        {
            return data_store.TryGetValue(key, out data);
        }



        protected override bool ServerStart()
        {
            return true;
        }

        /// <summary>
        /// Disposes every Subscribe handle; entries in data_store are left in place.
        /// </summary>
        protected override void ServerTerminate()
        {
            foreach (var d in _disps) d.Dispose();
            _disps.Clear();
            _topic_disps.Clear();
        }

        /// <summary>
        /// topicInfo holds the service type name, then the method name, then the request
        /// parameters; fewer than two entries makes the parameter array size negative and throws.
        /// </summary>
        protected override ExcelRtdServer.Topic CreateTopic(int topicId, IList<string> topicInfo)
        {
            string[] parameters = new string[topicInfo.Count - 2];
            Array.Copy(topicInfo.ToArray(), 2, parameters, 0, parameters.Length);
            return new APITopic(this, topicId, topicInfo[0], topicInfo[1], parameters);
        }

        protected override object ConnectData(Topic topic, IList<string> topicInfo, ref bool newValues)
        {
            //whenever this gets hit it will update the value
            newValues = true;

            // Every topic comes from CreateTopic, so the cast holds.
            TopicBase tb = (TopicBase)topic;

            IObservable<object> stream = null;
            try
            {
                // A null stream means nothing was subscribed, and the status text, an error or an
                // empty string, becomes the cell value.
                var result = subscribe(tb, out stream);

                if (stream == null) return result;
                _subs[topic.TopicId] = stream;
            }
            catch (Exception ex)
            {
                // Any failure while resolving or invoking the call, including a topic with no
                // parameters, is shown in the cell instead of reaching Excel.
                return "PLEASE RESUBSCRIBE! Error: " + ex.ToString();
            }

            //record any subscriptions
            var disp = stream.Subscribe((data) =>
            {
                // The cell value is the topic's Guid, not the data. The object goes into
                // data_store before the update, so a function reading that Guid finds it.
                var id = tb.id.ToString();
                data_store[id] = data;
                tb.UpdateValue(id);
            },
            (error) =>
            {
                // A stream error replaces the cell value with the error text, and the stream
                // delivers no further items.
                topic.UpdateValue(error.ToString());
            },
            () =>
            {
            });

            _disps.Add(disp);
            _topic_disps[topic.TopicId] = disp;


            // The cell shows #N/A until the stream delivers its first item.
            return ExcelErrorUtil.ToComError(ExcelError.ExcelErrorNA);
        }

        protected override void DisconnectData(Topic topic)
        {
            if (_subs.TryGetValue(topic.TopicId, out IObservable<object> o))
            {
                //clean up any subscriptions
                var disp = o as IDisposable;
                // The stored value is the stream itself. Only a stream that also implements
                // IDisposable is disposed here. The Subscribe handle recorded in _disps is
                // disposed and removed from that list.
                if (disp != null) disp.Dispose();
                // The handle is removed from both collections, so ServerTerminate does not dispose
                // it a second time.
                if (_topic_disps.TryGetValue(topic.TopicId, out IDisposable handle))
                {
                    handle.Dispose();
                    _disps.Remove(handle);
                    _topic_disps.Remove(topic.TopicId);
                }
                // Drops the topic's last item, so retrieve stops returning it.
                data_store.TryRemove(((TopicBase)topic).id.ToString(), out _);
                _subs.Remove(topic.TopicId);
            }
        }


        protected override int Heartbeat()
        {
            return base.Heartbeat();
        }


        //create the stream to update the topic
        private string subscribe(TopicBase topic, out IObservable<object> stream)
        {
            if (topic is APITopic api)
            {
                return subscribe(api, out stream);
            }
            else
            {
                stream = null;
                return "Unknown Topic Type";
            }
        }

        /// <summary>
        /// Checks that both types were resolved, then locates the service and builds the request
        /// from the first parameter only. When no service is located, the stream stays null and the
        /// cell shows an empty string.
        /// </summary>
        private string subscribe(APITopic topic, out IObservable<object> stream)
        {
            stream = null;

            if (topic.service_type == null)
            {
                return "Unknown ServiceType: " + topic.service_type_string;
            }

            if (topic.request_type == null)
            {
                return "Unknown MethodName: " + topic.method_name;
            }

            object service_impl = APIDispatch.locate_service(topic.service_type);
            var method_impl = APIDispatch.generate_request(topic.service_type, topic.method_name, topic.parameters[0]);

            if (service_impl != null)
            {
                var result = APIDispatch.invoke_service_call(service_impl, topic.method_name, method_impl);

                // IObservable is covariant, so a stream of any reference type passes this test; a
                // stream of a value type does not and stays unsubscribed.
                stream = result as IObservable<object>;
                if (stream != null)
                {
                    // dynamic lets the Table overload be chosen from the stream's runtime element
                    // type, and the wrapped stream is the one that gets subscribed.
                    dynamic rx = result;
                    result = ObservableUpdateExtensions.Table(rx);
                    stream = result as IObservable<object>;
                }

            }

            return string.Empty;

        }

    }

    /// <summary>
    /// Base topic carrying a new Guid, which names the topic's entry in data_store and is the value
    /// shown in its cell.
    /// </summary>
    class TopicBase : ExcelRtdServer.Topic
    {
        public Guid id { get; protected set; }

        public TopicBase(ExcelRtdServer server, int topicid) : base(server, topicid)
        {
            id = Guid.NewGuid();
        }


    }

    /// <summary>
    /// Topic for one API call. Both types are resolved once in the constructor and stay null when a
    /// name cannot be found, which subscribe reports as an unknown service or method.
    /// </summary>
    class APITopic : TopicBase
    {
        public const string topic_type = "api";
        public Type service_type { get; private set; }
        public Type request_type { get; private set; }
        public string method_name { get; private set; }
        public string[] parameters { get; private set; }
        public string service_type_string { get; private set; }

        public APITopic(ExcelRtdServer server, int topicid, string serv_type, string methodname, string[] param) : base(server, topicid)
        {
            service_type_string = serv_type;
            method_name = methodname;
            // Only types assignable to IApiClient are accepted as services.
            service_type = find_api_type(service_type_string, assignable : typeof(briribex.api.core.IApiClient));
            request_type = APIDispatch.find_request_type(service_type, method_name);

            parameters = param;
        }

        private Type find_api_type(string type, string assem_regex = null, Type assignable = null)
        {
            return Utilities.find_full_type_in_all_assemblies(type, assem_regex, assignable);
        }

        /// <summary>
        /// XOR of both types' hashes and the hash of the concatenated parameters; if either type is
        /// null the nullable chain yields null and the hash is -1.
        /// </summary>
        public override int GetHashCode()
        {
            int? hash = service_type?.GetHashCode() ^ request_type?.GetHashCode() ^ all_params().GetHashCode();
            return hash ?? -1;
        }

        private string all_params()
        {
            if (parameters != null) return parameters.Aggregate((a, b) => a + b);
            return string.Empty;
        }

        /// <summary>
        /// Two topics are equal when both types and the concatenated parameter text match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is APITopic atopic))
                return false;

            return atopic.service_type.Equals(service_type) && atopic.request_type.Equals(request_type) && atopic.all_params().Equals(all_params());
        }

    }

    /// <summary>
    /// Turns an object, or a sequence of objects, into a rectangular cell array by flattening each
    /// object's JSON into key/value pairs. JsonFormatter here names this class; the protobuf
    /// formatter is written fully qualified.
    /// </summary>
    class JsonFormatter : IExcelFormatter
    {
        object _data;
        /// <summary>
        /// Writes default-valued protobuf fields, so every instance of one message type yields the
        /// same keys.
        /// </summary>
        Google.Protobuf.JsonFormatter _protoformatter = new Google.Protobuf.JsonFormatter(Google.Protobuf.JsonFormatter.Settings.Default.WithFormatDefaultValues(true));

        public JsonFormatter(object data)
        {
            _data = data;
        }

        /// <summary>
        /// Reads a key column: column 0 gives the key and each later column overwrites its value,
        /// so the last column wins; a row [a, 1, 2] stores a = 2.
        /// </summary>
        static IDictionary<string, object> parse_dictionary(object[,] range)
        {
            var result = new Dictionary<string, object>();
            if (range.Rank > 1)
            {
                for (var i = 0; i < range.GetLength(0); i++)
                {
                    for (var j = 1; j < range.GetLength(1); j++)
                    {
                        result[range.GetValue(i, 0).ToString()] = range.GetValue(i, j);
                    }
                }
            }
            else
            {
                for (var j = 1; j < range.Length; j++)
                {
                    result[range.GetValue(0).ToString()] = range.GetValue(j);
                }
            }
            return result;
        }

        /// <summary>
        /// Serializes the parsed key/value pairs as one flat JSON object.
        /// </summary>
        public static string format_json(Type type, object[,] range)
        {

            var result = parse_dictionary(range);
            return Newtonsoft.Json.JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// Round-trips through the JSON text, so the result is a Newtonsoft token object rather
        /// than the original cell values.
        /// </summary>
        public static object parse_json_object(Type type, object[,] range)
        {
            var js = format_json(type, range);

            return JsonConvert.DeserializeObject(js);
        }

        /// <summary>
        /// Any IEnumerable in _data becomes one row per element; everything else becomes a single
        /// row.
        /// </summary>
        public object[,] format(bool include_headers = false)
        {
            var enums = _data as IEnumerable;
            if (enums != null)
            {
                return format_many(enums, include_headers);
            }

            return format_one(_data, include_headers);
        }

        private object[,] format_many(IEnumerable data, bool include_headers = false)
        {
            List<SortedDictionary<string, object>> result = new List<SortedDictionary<string, object>>();

            foreach (var ob in data)
            {
                result.Add(to_dictionary(ob));
            }

            return fill_object_array(result, include_headers);

        }


        private object[,] format_one(object data, bool include_headers = false)
        {
            var result = to_dictionary(data);

            return fill_object_array(new[] { result }, include_headers);
        }

        /// <summary>
        /// Serializes to JSON, with protobuf mapping for messages and Newtonsoft otherwise, then
        /// flattens the result into a dictionary sorted by the Alphanum comparer.
        /// </summary>
        private SortedDictionary<string, object> to_dictionary(object data)
        {
            string s = null;
            if (data is IMessage imsg)
            {
                s = _protoformatter.Format(imsg);
            }
            else
            {
                s = JsonConvert.SerializeObject(data);
            }

            JObject jo = JObject.Parse(s);

            SortedDictionary<string, object> ret = new SortedDictionary<string, object>(Alphanum.Alphanum.comparer());

            parse_object(jo, ret);

            return ret;
        }

        //parse out JSON objects which can have internal arrays
        private void parse_object(JObject jo, SortedDictionary<string, object> results)
        {
            foreach (var item in jo)
            {
                if (item.Value is JArray jarray)
                {
                    for (var i = 0; i < jarray.Count; i++)
                        results[$"{item.Key}_{i}"] = jarray[i].ToString() as object;
                }
                else if (item.Value is JValue jvalue)
                {
                    results[item.Key] = jvalue.ToString();
                }
                else if (item.Value.HasValues)
                {
                    parse_object((JObject)item.Value, results);
                }
            }
        }

        /// <summary>
        /// Columns are the union of keys across all rows in sorted order, and a row lacking a key
        /// gets null there. Rows {a,b} and {b,c} give columns a, b and c; with headers the result
        /// is 3x3 and its first row holds the key names.
        /// </summary>
        private object[,] fill_object_array(IEnumerable<SortedDictionary<string, object>> data, bool include_headers = false)
        {
            int count = 0;
            SortedDictionary<string, string> keys = new SortedDictionary<string, string>(Alphanum.Alphanum.comparer());

            foreach (var item in data)
            {
                count++;
                foreach (var kp in item)
                {
                    keys[kp.Key] = null;
                }
            }

            var ret = new object[count + (include_headers == true ? 1 : 0), keys.Count];

            var i = 0;
            var j = 0;

            //headers
            if (include_headers)
            {
                //just headers
                foreach (var key in keys.Keys)
                {
                    ret[i, j++] = key;
                }

                i++;
            }

            //data
            foreach (var item in data)
            {
                j = 0;

                foreach (var key in keys.Keys)
                {
                    item.TryGetValue(key, out object value);
                    ret[i, j++] = value;
                }

                i++;
            }

            return ret;
        }




    }

    /// <summary>
    /// Picks one market-data field from a combined update into a 1x1 array. The topic is matched
    /// case-insensitively; an unknown name, a null update or an empty topic leaves the cell null.
    /// </summary>
    class TopicMDFormatter : IExcelFormatter
    {

        IMDCombined _update;
        string _topic;

        public TopicMDFormatter(IMDCombined upd, string topic)
        {
            _update = upd;
            _topic = topic;
        }

        public object[,] format(bool include_headers = false)
        {
            return format(_update, _topic, include_headers);
        }

        public static object[,] format(IMDCombined update, string topic, bool include_headers = false)
        {
            object[,] ret = new object[1, 1];

            if (update == null || string.IsNullOrEmpty(topic)) return ret;

            switch (topic.ToLower())
            {
                case "bid":
                case "bidprice":
                    // Best bid is the first level in list order with a positive bid size. With no
                    // such level, or no levels at all, the price cases give NaN and the size cases
                    // give 0.
                    ret[0, 0] = update.levels?.FirstOrDefault(x => x.bidsize > 0)?.price ?? double.NaN;
                    break;

                case "ask":
                case "askprice":
                    ret[0, 0] = update.levels?.FirstOrDefault(x => x.asksize > 0)?.price ?? double.NaN;
                    break;

                case "bidsize":
                case "bidqty":
                    ret[0, 0] = update.levels?.FirstOrDefault(x => x.bidsize > 0)?.bidsize ?? 0;
                    break;

                case "asksize":
                case "askqty":
                    ret[0, 0] = update.levels?.FirstOrDefault(x => x.asksize > 0)?.asksize ?? 0;
                    break;

                case "settlement":
                case "settlementprice":
                    ret[0, 0] = update.settlement_price;
                    break;

                case "previoussettlement":
                case "previoussettlementprice":
                    ret[0, 0] = update.previous_settlement_price;
                    break;

                case "open":
                case "openprice":
                    ret[0, 0] = update.open_price;
                    break;

                case "closeprice":
                case "close":
                    ret[0, 0] = update.close_price;
                    break;

                case "high":
                case "highprice":
                    ret[0, 0] = update.session_high;
                    break;

                case "low":
                case "lowprice":
                    ret[0, 0] = update.session_low;
                    break;

                case "last":
                case "lastprice":
                    ret[0, 0] = update?.last_price;
                    break;

                case "lastsize":
                case "lastqty":
                    ret[0, 0] = update?.last_size;
                    break;

            }

            return ret;

        }



    }

}
