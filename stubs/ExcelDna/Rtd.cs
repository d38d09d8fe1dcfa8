// Stand-in for ExcelDna (ExcelDna.Integration.Rtd, ExcelDna.Integration.CustomUI): Excel's real-time data servers,
// created and fed as Excel does through XlCall.RTD.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ExcelDna.Integration.Rtd
{
    public abstract class ExcelRtdServer
    {
        static readonly Dictionary<string, ExcelRtdServer> _servers = new Dictionary<string, ExcelRtdServer>();
        readonly Dictionary<string, Topic> _topics = new Dictionary<string, Topic>();
        int _last_id;

        protected ExcelRtdServer() { }

        protected virtual bool ServerStart() => true;
        protected virtual void ServerTerminate() { }
        protected virtual Topic CreateTopic(int topicId, IList<string> topicInfo) => new Topic(this, topicId);
        protected virtual object ConnectData(Topic topic, IList<string> topicInfo, ref bool newValues) => ExcelError.ExcelErrorNA;
        protected virtual void DisconnectData(Topic topic) { }
        protected virtual int Heartbeat() => 1;

        /// <summary>
        /// XlCall.RTD: the server is the loaded type with that full name, started on first use and stopped when the
        /// process ends; the same topic strings reach the same topic. The value is ConnectData's answer until the
        /// server updates the topic. An unknown server gives #N/A, as in Excel.
        /// </summary>
        internal static object Connect(string progId, string[] topics)
        {
            ExcelRtdServer server;
            lock (_servers)
                if (!_servers.TryGetValue(progId, out server))
                {
                    var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(progId))
                        .FirstOrDefault(t => t != null && typeof(ExcelRtdServer).IsAssignableFrom(t));
                    if (type == null) return ExcelError.ExcelErrorNA;
                    server = (ExcelRtdServer)Activator.CreateInstance(type, true);
                    if (!server.ServerStart()) return ExcelError.ExcelErrorNA;
                    _servers[progId] = server;
                    AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Stop();
                }
            lock (server._topics)
            {
                var key = string.Join("\u0001", topics);
                if (!server._topics.TryGetValue(key, out var topic))
                {
                    topic = server.CreateTopic(++server._last_id, topics);
                    bool newValues = true;
                    var value = server.ConnectData(topic, topics, ref newValues);
                    if (topic._updates == 0) topic._value = value;
                    server._topics[key] = topic;
                }
                return topic._value;
            }
        }

        void Stop()
        {
            lock (_topics)
            {
                foreach (var topic in _topics.Values) DisconnectData(topic);
                _topics.Clear();
            }
            ServerTerminate();
        }

        public class Topic
        {
            internal volatile object _value = ExcelError.ExcelErrorNA;
            internal int _updates;

            public Topic(ExcelRtdServer server, int topicId) { TopicId = topicId; }

            public int TopicId { get; }

            public void UpdateValue(object value)
            {
                _value = value;
                Interlocked.Increment(ref _updates);
            }
        }
    }
}

namespace ExcelDna.Integration.CustomUI
{
    /// <summary>Excel's ribbon. The add-in imports this namespace and uses none of it, so the class has no members.</summary>
    public abstract class ExcelRibbon : ExcelComAddIn { }
}
